/*
 * Holds one calibration curve as a plain array of integer values.
 */
namespace Pfm680Driver.DevData
{
    class DevCalibrationCurve
    {
        public int[] Values { get; set; }
    }
}
