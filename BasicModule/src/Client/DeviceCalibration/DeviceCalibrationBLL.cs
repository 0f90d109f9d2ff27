/*
 * Runs calibration-record work on background tasks: looking up one record by device, calibration
 * time, type and verify time, adding a record unless an identical one exists, and loading one page
 * of records. Each task gets the IDeviceCalibration repository from RepositoryContainer, converts
 * between Model.DeviceCalibration and DeviceCalibrationAPIModel with ToolManager.ModelCopy, and
 * reports through IServerCallback. Failures are logged and reported as
 * StateUtils.ERRCODE_SYS_ERROR. LoadAllDeviceCalibrations sets _deviceCalibrationList, _totalCount
 * and _pageSize, which the three getters read, so they should be read after its callback fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DataSync.Repository;
using Tool;
using Model;
using Model.IRepository;
using Utils;

namespace BasicModule.Client.DeviceCalibration
{
    public class DeviceCalibrationBLL
    {


        /// <summary>
        /// Static, so one lock is shared by every instance; it is held only while a task is
        /// started, not while it runs.
        /// </summary>
        private static readonly object obj = new object();
        internal List<DeviceCalibrationAPIModel> _deviceCalibrationList;
        internal long _totalCount;
        private int _pageSize;

        #region Calibration records

        /// <summary>
        ///  查找
        /// </summary>
        /// <param name="parames"></param>
        /// <param name="serverCallBack"></param>
        internal void  LoadDeviceCalibration(Dictionary<String, Object> parames, IServerCallback serverCallBack)
        {
            // Built unstarted so that it can be started inside the lock below.
            Task createTask = new Task(() =>
            {
                IDeviceCalibration calibrationRepository = RepositoryContainer.GetRepository<IDeviceCalibration>();
                // These reads come before the try, so a missing key or a non-numeric value ends
                // the task without any callback.
                string deviceSn = parames["deviceSn"].ToString();
                long calibrationTime = long.Parse(parames["calibrationTime"].ToString());
                int deviceType = int.Parse(parames["deviceType"].ToString());
                long? verifyTime = null;
                // A null "verifyTime" entry passes null to the query rather than a parsed time.
                if (parames["verifyTime"] != null)
                {
                    verifyTime = long.Parse(parames["verifyTime"].ToString());
                }

                try
                {

                    DeviceCalibrationAPIModel calibrationApiModel = null;
                    Model.DeviceCalibration calibration = calibrationRepository.GetDeviceCalibrationByDeviceSnAndCalibrationTimeAndDeviceTypeAndVerifyTime(deviceSn,calibrationTime,deviceType,verifyTime);
                    // When nothing matches, CallBackCorrect still fires, with a null model.
                    if (calibration != null)
                    {
                        calibrationApiModel = new DeviceCalibrationAPIModel();
                        ToolManager.ModelCopy<Model.DeviceCalibration, DeviceCalibrationAPIModel>(calibration, calibrationApiModel);
                    }
                    serverCallBack.CallBackCorrect(calibrationApiModel, null);
                }
                catch (Exception e)
                {
                    ToolManager.WriteLog(e.Message);
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
                
            });
            lock (obj)
            {
                createTask.Start();
            }
        }

        /// <summary>
        /// 添加一条标定记录
        /// 已存在相同记录时不重复添加
        /// </summary>
        /// <param name="model"></param>
        /// <param name="serverCallBack"></param>
        internal void AddDeviceCalibration(DeviceCalibrationAPIModel model, IServerCallback serverCallBack)
        {
            Task createTask = new Task(() =>
            {
                try
                {
                    IDeviceCalibration calibrationRepository = RepositoryContainer.GetRepository<IDeviceCalibration>();
                    // Both ids come from the current account, so a non-numeric account id lands in
                    // the catch below.
                    model.CreateId = Int32.Parse(GlobalAttributes.AccounrId);
                    model.UpdateId = Int32.Parse(GlobalAttributes.AccounrId);
                    model.ReportTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                    long upSortIdCount = calibrationRepository.CountByCreateId(model.CreateId);
                    // The serial is one more than this creator's stored row count, padded to five
                    // digits: with 41 existing rows the number ends in "-00042".
                    model.SheetNumber = "C" + GlobalAttributes.Code + "-" + (upSortIdCount + 1).ToString("00000");

                    Model.DeviceCalibration newCalibration = new Model.DeviceCalibration();
                    // Copied after the id, report time and sheet number are set, so the stored row
                    // carries them.
                    ToolManager.ModelCopy<DeviceCalibrationAPIModel, Model.DeviceCalibration>(model, newCalibration);
                    // The count variable is reused here for the duplicate check on device serial,
                    // calibration time, device type and verify time.
                    upSortIdCount = calibrationRepository.CountByDeviceSnAndCalibrationTimeAndDeviceTypeAndVerifyTime(model.DeviceSn,model.CalibrationTime,model.DeviceType,model.VerifyTime);
                    if (upSortIdCount == 0)
                    {

                        int result = calibrationRepository.AddDeviceCalibration(newCalibration);
                        if (result > 0)
                        {
                            // The new Id is read back from the entity after the insert.
                            model.Id = newCalibration.Id;
                            // Keeps the cached total, and so the page count, in step without
                            // reloading.
                            _totalCount++;
                            serverCallBack.CallBackCorrect(model, null);
                        }
                        else
                        {            //---异常
                            ToolManager.WriteLog("add DeviceCalibration to database fail");
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        }
                    }
                    else
                    {
                        // For a duplicate, success is still reported, and nothing is written.
                        serverCallBack.CallBackCorrect(model, null);
                    }
                }
                catch (Exception e)
                {
                    ToolManager.WriteLog(e.Message);
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
                
            });
            lock (obj)
            {
                createTask.Start();
            }
        }

        /// <summary>
        /// 查找-标定记录列表
        /// </summary>
        /// <param name="parames"></param>
        /// <param name="serverCallBack"></param>
        internal void LoadAllDeviceCalibrations(Dictionary<String, Object> parames, IServerCallback serverCallBack)
        {
            List<DeviceCalibrationAPIModel> pageList = new List<DeviceCalibrationAPIModel>();
            // The empty list is published before the task fills it, so GetAllDeviceCalibrations
            // can see it partly filled until the callback fires.
            _deviceCalibrationList = pageList;
            Task createTask = new Task(() =>
            {
                // pageNum is 1-based, so page 3 becomes index 2.
                int pageNum = int.Parse(parames["pageNum"].ToString()) - 1;//转换为索引号，从0开始的整数;
                _pageSize = int.Parse(parames["pageSize"].ToString());
                try
                {
                    IDeviceCalibration calibrationRepository = RepositoryContainer.GetRepository<IDeviceCalibration>();
                    _totalCount = calibrationRepository.Count();

                    // Newest calibration first, with ties ordered by verify time; page index 2
                    // with size 10 gives "limit 20,10", rows 21 to 30.
                    string sql = "select * from " + calibrationRepository.GetTableName() + " where sys_state = 0 order by calibration_time desc, verify_time desc limit " + (pageNum * _pageSize) + "," + _pageSize + " ";

                    List<Model.DeviceCalibration> calibrationList = calibrationRepository.GetByOriginalSql(sql);
                    for (int i = 0; i < calibrationList.Count; i++)
                    {
                        Model.DeviceCalibration needUpSyncModel = calibrationList[i];
                        DeviceCalibrationAPIModel apiModel = new DeviceCalibrationAPIModel();
                        ToolManager.ModelCopy<Model.DeviceCalibration, DeviceCalibrationAPIModel>(needUpSyncModel, apiModel);
                        pageList.Add(apiModel);

                    }
                    
                    // Unlike the other callbacks, this one hands the request parameters back.
                    serverCallBack.CallBackCorrect(pageList,parames);
                }
                catch (Exception e)
                {
                    ToolManager.WriteLog(e.Message);
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
            });
            lock (obj)
            {
                createTask.Start();
            }
        }

        /// <summary>
        /// Returns the list from the latest LoadAllDeviceCalibrations call, or null if none has
        /// run.
        /// </summary>
        internal List<DeviceCalibrationAPIModel> GetAllDeviceCalibrations()
        {
            return _deviceCalibrationList;
        }

        internal int GetAllDeviceCalibrationsTotalCount()
        {
            return (int)_totalCount;
        }

        internal int GetAllDeviceCalibrationsTotalPage()
        {
            // Rounds up: 25 records at size 10 give 24/10+1 = 3 pages, 20 give 2, and 0 give 1. It
            // needs _pageSize set by a prior load.
            return  (int)((_totalCount - 1 )/ _pageSize +1 );
        }

        #endregion


    }
}
