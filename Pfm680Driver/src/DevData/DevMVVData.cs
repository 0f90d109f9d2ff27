/*
 * Plain holder for one MVV result: uid, two long time values, MVV, VT and RR as ints, and the
 * ambient temperature, pressure and humidity.
 */
using System;

namespace Pfm680Driver.DevData
{
    internal class DevMVVData
    {
        public String Uid { get; set; }
        public long Time { get; set; }
        public long InspectionSheetTime { get; set; }
        public int MVV { get; set; }
        public int VT { get; set; }
        public int RR { get; set; }
        public int EnvTemperature { get; set; }
        public int EnvBarometricPressure { get; set; }
        public int EnvHumidity { get; set; }
    }
}
