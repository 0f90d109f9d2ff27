/*
 * Result object for a current or last calibration record. It holds environment readings, cylinder
 * volume, a timestamp, volume averages, volume arrays and curve samples.
 */
namespace Pfm680Driver.Data
{
    public class CalibrationData
    {
        public int EnvTemperature { get; set; }

        public int EnvHumidity { get; set; }

        public int EnvBarometricPressure { get; set; }

        public int CalibrationCylinderVolume { get; set; }

        public long Time { get; set; }

        public int ExpirationVolumeAverage { get; set; }

        public int InspirationVolumeAverate { get; set; }

        public int[] ExpirationVolumes { get; set; }

        public int[] InspirationVolumes { get; set; }

        public int[] Curve { get; set; }

        /// <summary>
        /// The upload task never sets this, so it stays 0 there.
        /// </summary>
        public int CaliResultType { get; set; }
    }
}
