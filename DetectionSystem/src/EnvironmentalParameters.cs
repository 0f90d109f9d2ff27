namespace DetectionSystem
{
    /// <summary>
    /// Environment of the tests as the PF680 reports or the user calibrates it, stored in
    /// sys_env*.conf. PressureUnit 0 shows the pressure in mmHg, 1 in hPa.
    /// </summary>
    public class EnvironmentalParameters
    {
        public string Temperature { get; set; }
        public string Hpa { get; set; }
        public string MmHg { get; set; }
        public string Humidity { get; set; }
        public int PressureUnit { get; set; }
    }
}
