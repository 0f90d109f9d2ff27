/*
 * Holds one curve built from curve frames. Type holds a CURVE_ constant that picks the listener
 * callback, and DeviceSN is filled from the cached serial number when it is known.
 */
using System;

namespace PfmController.Data {
    /// <summary>
    /// it could be FT, FV or VT curve according to Type
    /// </summary>
    public class BTCurveRecord {
        public const int CURVE_FT = 1;
        public const int CURVE_FV = 2;
        public const int CURVE_VT = 3;
        public int? Id { get; set; }
        public long Time { get; set; }
        public int Type { get; set; }
        public int[] Values { get; set; }
        public string DeviceSN { get; set; }
    }
}
