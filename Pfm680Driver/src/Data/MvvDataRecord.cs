namespace Pfm680Driver.Data
{
    /// <summary>
    /// MVV数据记录
    /// </summary>
    public class MvvDataRecord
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
        /// 最大自主通气量(MVV,D100,单位:0.01 L/min)
        /// </summary>
        public int MVV { get; set; }
        /// <summary>
        /// 潮气量(VT,D100,单位:0.01 L)
        /// </summary>
        public int VT { get; set; }
        /// <summary>
        /// 呼吸频率(RR,D100,单位:0.01 次/min)
        /// </summary>
        public int RR { get; set; }
        /// <summary>
        /// MVV预测实验数据，环境温度(单位:0.01 degC)
        /// </summary>
        public int EnvTemperature { get; set; }
        /// <summary>
        /// MVV预测实验数据，大气压(单位:0.01 hPa)
        /// </summary>
        public int EnvBarometricPressure { get; set; }
        /// <summary>
        /// MVV预测实验数据，湿度(单位:0.01 %RH)
        /// </summary>
        public int EnvHumidity { get; set; }
        /// <summary>
        /// 数值数组
        /// </summary>
        public int[] Values { get; set; }
    }
}
