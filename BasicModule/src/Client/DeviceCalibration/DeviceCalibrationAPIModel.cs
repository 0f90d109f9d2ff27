using System;

namespace BasicModule.Client.DeviceCalibration
{
    /// <summary>
    /// API， 标定记录
    /// </summary>
    public class DeviceCalibrationAPIModel
    {

        /// <summary>编号</summary>
        public int? Id { get; set; }

        /// <summary>设备类型</summary>
        public int DeviceType { get; set; }

        /// <summary>设备唯一标识</summary>
        public string DeviceSn { get; set; }

        /// <summary>标定器类型，截取自设备信息表-标定器类型</summary>
        public int? CalibratorType { get; set; }

        /// <summary>上次环境检测时使用的标定器类型, 沿用上次标定时标定器类型，可手动修改。</summary>
        public int? LastCalibratorType { get; set; }

        /// <summary>标定时间</summary>
        public long CalibrationTime { get; set; }

        /// <summary>上次标定时间</summary>
        public long? LastCalibrationTime { get; set; }

        /// <summary>标定温度</summary>
        public int? Temperature { get; set; }

        /// <summary>上次标定温度，预留-上次标定值与首次验证值进行对比</summary>
        public int? LastTemperature { get; set; }

        /// <summary>标定湿度</summary>
        public int? Humidity { get; set; }

        /// <summary>上次标定湿度, 预留-上次标定值与首次验证值进行对比</summary>
        public int? LastHumidity { get; set; }

        /// <summary>标定大气压</summary>
        public int? Atmos { get; set; }

        /// <summary>上次标定大气压, 预留-上次标定值与首次验证值进行对比</summary>
        public int? LastAtmos { get; set; }

        /// <summary>平均潮气量</summary>
        public int? AverageBreath { get; set; }

        /// <summary>平均吸气量</summary>
        public int? AverageInhale { get; set; }

        /// <summary>潮气量自检</summary>
        public string BreathTest { get; set; }

        /// <summary>吸气量自检</summary>
        public string InhaleTest { get; set; }

        /// <summary>上次标定时的平均潮气量, 预留-上次标定值与首次验证值进行对比</summary>
        public int? LastAverageBreath { get; set; }

        /// <summary>上次标定时的平均吸气量, 预留-上次标定值与首次验证值进行对比</summary>
        public int? LastAverageInhale { get; set; }

        /// <summary>上次标定时的潮气量自检 0） 关 1）开, 预留-上次标定值与首次验证值进行对比</summary>
        public string LastBreathTest { get; set; }

        /// <summary>上次标定时的吸气量自检  0） 关 1）开, 预留-上次标定值与首次验证值进行对比</summary>
        public string LastInhaleTest { get; set; }

        /// <summary>校验时间</summary>
        public Nullable<long> VerifyTime { get; set; }

        /// <summary>校验温度</summary>
        public Nullable<int> VerifyTemperature { get; set; }

        /// <summary>校验湿度</summary>
        public Nullable<int> VerifyHumidity { get; set; }

        /// <summary>校验大气压</summary>
        public Nullable<int> VerifyAtmos { get; set; }

        /// <summary>校验标定器类型</summary>
        public Nullable<int> VerifyCalibratorType { get; set; }

        /// <summary>平均潮气量</summary>
        public string VerifyAverageBreath { get; set; }

        /// <summary>潮气量自检 0）关 1）开</summary>
        public string VerifyBreathTest { get; set; }

        /// <summary>吸气量自检  0） 关 1）开</summary>
        public string VerifyInhaleTest { get; set; }

        /// <summary>上次标定数据</summary>
        public short[] LastCalibrationData { get; set; }

        /// <summary>标定数据</summary>
        public short[] CalibrationData { get; set; }

        /// <summary>校验数据</summary>
        public short[] VerifyData { get; set; }

        /// <summary>结果类型</summary>
        public int ResultType { get; set; }
        /// <summary>大气压单位</summary>
        public Nullable<int> AtmosUnit { get; set; }

        /// <summary>创建人标识</summary>
        public int CreateId { get; set; }

        /// <summary>修改人标识</summary>
        public int UpdateId { get; set; }

        /// <summary>用户姓名</summary>
        public string OperatorName { get; set; }

        /// <summary>医生姓名</summary>
        public string DoctorName { get; set; }

        /// <summary>表单编号 生成规则：C + 编码 + "-" + 5位数流水号</summary>
        public string SheetNumber { get; set; }

        /// <summary>上报时间</summary>
        public Nullable<long> ReportTime { get; set; }
    }


}
