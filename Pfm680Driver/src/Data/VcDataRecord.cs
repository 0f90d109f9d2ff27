namespace Pfm680Driver.Data
{
    /// <summary>
    /// VC数据记录
    /// </summary>
    public class VcDataRecord
    {
        /// <summary>
        /// 外部Id
        /// 如果外部id不为空时，以外部id为主键，否则以时间戳(Time)为主键
        /// </summary>
        public string Uid { get; set; }

        /// <summary>
        /// 数据同步时的手机本地时间
        /// </summary>
        public long Time { get; set; }
        /// <summary>
        /// 受测者检查单的时间
        /// </summary>
        public long InspectionSheetTime { get; set; }
        /// <summary>
        /// 肺活量(VC,D100,单位:0.01 L,)
        /// </summary>
        public int VC { get; set; }
        /// <summary>
        /// 潮气量(VT,D100,单位:0.01 L)
        /// </summary>
        public int VT { get; set; }
        /// <summary>
        /// 补吸气量(IRV,D100,单位:0.01 L)
        /// </summary>
        public int IRV { get; set; }
        /// <summary>
        /// 补呼气量(ERV,D100,单位:0.01 L)
        /// </summary>
        public int ERV { get; set; }
        /// <summary>
        /// 深吸气量(IC,D100,单位:0.01 L)
        /// </summary>
        public int IC { get; set; }
        /// <summary>
        /// VC预测实验数据，环境温度(单位:0.01 degC)
        /// </summary>
        public int EnvTemperature { get; set; }
        /// <summary>
        /// VC预测实验数据，大气压(单位:0.01 hPa)
        /// </summary>
        public int EnvBarometricPressure { get; set; }
        /// <summary>
        /// VC预测实验数据，湿度(单位:0.01 %RH)
        /// </summary>
        public int EnvHumidity { get; set; }
        /// <summary>
        /// 数值数组
        /// </summary>
        public int[] Values { get; set; }
    }
}
