using System;

namespace Pfm680Driver.Data
{
    /// <summary>
    /// 数据同步信息类
    /// </summary>
    public class DataSyncInfo
    {
        /// <summary>
        /// 身份标识
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 性别。0-男；1-女
        /// </summary>
        public int Sex { get; set; }
        /// <summary>
        /// 出生日期
        /// </summary>
        public long Birth { get; set; }
        /// <summary>
        /// 身高
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// 体重
        /// </summary>
        public int Weight { get; set; }
        /// <summary>
        /// 数据类型。0-FVC；1-VC；2-MVV
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 预测数据的时间戳
        /// </summary>
        public long Time { get; set; }

        /// <summary>
        /// 外部Id类型
        /// </summary>
        public int UidType { get; set; }
        /// <summary>
        /// Only meaningful together with UidType.
        /// </summary>
        public string UidTypeName { get; set; }

        /// <summary>
        /// A display name for the subject, copied through with the sync info.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// FVC预测结果类型
        /// </summary>
        public const int TYPE_FVC = 0;
        /// <summary>
        /// VC预测结果类型
        /// </summary>
        public const int TYPE_VC = 1;
        /// <summary>
        /// MVV预测结果类型
        /// </summary>
        public const int TYPE_MVV = 2;
    }
}
