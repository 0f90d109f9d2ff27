/*
 * Holds one curve as an int array of samples, tagged with a uid, two long time values and a Type
 * byte that takes one of the TYPE_ codes.
 */
using System;

namespace Pfm680Driver.DevData
{
    internal class DevFvcCurve
    {
        public const byte TYPE_F_T = 1;
        public const byte TYPE_F_V = 2;
        public const byte TYPE_V_T = 3;
        public String Uid { get; set; }
        public long Time { get; set; }
        public byte Type { get; set; }
        public int[] Values { get; set; }
        public long InspectionsheetTime { get; set; }
    }
}
