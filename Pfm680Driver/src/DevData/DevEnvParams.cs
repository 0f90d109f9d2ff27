namespace Pfm680Driver.DevData
{
    /// <summary>
    /// Current environment readings.
    /// </summary>
    class DevEnvParams
    {
        /// <summary>
        /// 当前温度
        /// </summary>
        public int Temperature { get; set; }
        /// <summary>
        /// 当前湿度
        /// </summary>
        public int Humidity { get; set; }
        /// <summary>
        /// 当前大气压
        /// </summary>
        public int Atmosphere { get; set; }
    }
}
