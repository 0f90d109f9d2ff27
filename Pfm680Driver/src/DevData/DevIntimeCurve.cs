/*
 * Holds one curve as three separate int arrays: FValues, VValues and TValues.
 */
namespace Pfm680Driver.DevData
{
    internal class DevIntimeCurve
    {
        public int[] FValues { get; set; }
        public int[] VValues { get; set; }
        public int[] TValues { get; set; }
    }
}
