namespace Pfm680Driver.DevData
{
    /// <summary>
    /// Results of a three-flow calibration. The decoder fills each volume array with 9 entries: 3
    /// flow levels × 3 runs.
    /// </summary>
    class DevCalibrationTrisFlowData
    {
        /// <summary>
        /// 环境温度
        /// </summary>
        public int EnvTemperature { get; set; }
        /// <summary>
        /// 环境湿度
        /// </summary>
        public int EnvHumidity { get; set; }
        /// <summary>
        /// 环境大气压
        /// </summary>
        public int EnvBarometricPressure { get; set; }
        /// <summary>
        /// 校准筒设定容积
        /// </summary>
        public int CalibrationCylinderVolume { get; set; }
        /// <summary>
        /// 校准时间
        /// </summary>
        public long Time { get; set; }
        /// <summary>
        /// 呼气7L次数平均值(有效呼出量的平均值)
        /// </summary>
        public int LowExpirationVolumeAverage { get; set; }
        /// <summary>
        /// 吸气7L次数平均值（注：三次测试取平均值）
        /// </summary>
        public int LowInspirationVolumeAverage { get; set; }
        /// <summary>
        /// 呼气7L次数平均值(有效呼出量的平均值)
        /// </summary>
        public int MiddleExpirationVolumeAverage { get; set; }
        /// <summary>
        /// 吸气7L次数平均值（注：三次测试取平均值）
        /// </summary>
        public int MiddleInspirationVolumeAverage { get; set; }
        /// <summary>
        /// 呼气7L次数平均值(有效呼出量的平均值)
        /// </summary>
        public int HightExpirationVolumeAverage { get; set; }
        /// <summary>
        /// 吸气7L次数平均值（注：三次测试取平均值）
        /// </summary>
        public int HightInspirationVolumeAverage { get; set; }
        /// <summary>
        /// 呼气7L三种流速各三次测试值(以ml为单位)，三次都为0表示本次呼出数据无效
        /// </summary>
        public int[] ExpirationVolumes { get; set; }
        /// <summary>
        /// 吸气7L三种流速各三次测试值(以ml为单位)，三次都为0表示本次吸入数据无效
        /// 
        /// </summary>
        public int[] InspirationVolumes { get; set; }
        /// <summary>
        /// 本次校准结果类型
        /// </summary>
        public int CheckResultType { get; set; }
    }
}
