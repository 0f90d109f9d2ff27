/*
 * Result object for a tris-flow calibration record, filled in by the upload task. It holds
 * environment readings, cylinder volume and a timestamp, expiration and inspiration averages at
 * three levels, the volume arrays, which that task fills with nine entries each, the assembled
 * curve, and CheckResultType, which that task sets to -1.
 */
namespace Pfm680Driver.Data
{
    public class TrisFlowCalibrationData
    {
        public int EnvTemperature { get; set; }

        public int EnvHumidity { get; set; }

        public int EnvBarometricPressure { get; set; }

        public int CalibrationCylinderVolume { get; set; }

        public long Time { get; set; }

        public int LowExpirationVolumeAverage { get; set; }

        public int LowInspirationVolumeAverage { get; set; }

        public int MiddleExpirationVolumeAverage { get; set; }

        public int MiddleInspirationVolumeAverage { get; set; }

        public int HightExpirationVolumeAverage { get; set; }

        public int HightInspirationVolumeAverage { get; set; }

        public int[] ExpirationVolumes { get; set; }

        public int[] InspirationVolumes { get; set; }

        public int[] Curve { get; set; }

        public int CheckResultType { get; set; }
    }
}
