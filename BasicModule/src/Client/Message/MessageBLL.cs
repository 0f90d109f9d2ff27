/*
 * Counts a user's remark updates for a given read state on a started task, reports the count or a
 * failure through the IServerCallback, and keeps the count so GetRemarkUpdatesCount can return it
 * later.
 */
using System;
using System.Windows.Forms;
using Model.IRepository;
using DataSync.Repository;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BasicModule.Client.Message
{
    public class MessageBLL
    {
        /// <summary>
        /// 上次检索Message
        /// </summary>
        private int _isRead = -1;
        internal int _messageCount = 0;
       internal int _remarkUpdatesCount = 0;

       private static readonly Object _obj = new Object();

        internal void LoadRemarkUpdatesCount(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            // 开辟一个新线程
            Task t1 = new Task(() =>
            {
            IRemarkUpdatesRepository remarkUpdatesRepository = RepositoryContainer.GetRepository<IRemarkUpdatesRepository>();
            //获取业务参数
            _isRead = int.Parse(parames["isRead"].ToString());
            // parames must hold isRead and userId; each is parsed from its ToString, so a boxed 3
            // and the string "3" both give 3.
            int _userId = int.Parse(parames["userId"].ToString());
            
            try
            {
                //存储远端发过来的新数据
                _remarkUpdatesCount = (int)remarkUpdatesRepository.CountByUserIdAndIsRead(_userId, _isRead);
                serverCallBack.CallBackCorrect(_remarkUpdatesCount, parames);
            }
            catch (Exception e)
            {
                // The failure callback gets null rather than the parames passed in, unlike the
                // success callback.
                Tool.ToolManager.WriteLog(e.Message);
                //处理端结果
                serverCallBack.CallBackFail(null);
            }
            });

            //多线程的同步显示数据
            lock (_obj)
            {
                // Start returns without waiting, so the method returns before the count is read.
                t1.Start();
            }
        }

       internal int GetRemarkUpdatesCount() {
            return _remarkUpdatesCount;
        }
    }
}
