/*
 * Plain holder for one set of FVC results: a uid, two long time values, the measured quantities as
 * ints, four int timing fields, and the ambient temperature, pressure and humidity recorded with
 * them. Every member is a settable property with no checks, so any int, including zero or a
 * negative value, is kept as given.
 */
using System;

namespace Pfm680Driver.DevData
{
    internal class DevFvcData
    {
        public long Time { get; set; }
        public long InspectionSheetTime { get; set; }
        public String Uid { get; set; }
        public int PEF { get; set; }
        public int FEV1 { get; set; }
        public int FVC { get; set; }
        public int FEV1pFVC { get; set; }
        public int FEF25 { get; set; }
        public int FEF50 { get; set; }
        public int FEF75 { get; set; }
        public int FEVd5 { get; set; }
        public int MMEF { get; set; }
        public int EV { get; set; }
        public int EnvTemperature { get; set; }
        public int PIF { get; set; }
        public int FIF50 { get; set; }
        public int FIC { get; set; }
        public int EnvBarometricPressure { get; set; }
        public int EnvHumidity { get; set; }
        public int ExtrapolatedZeroPointTime { get; set; }
        public int PeekExpiratoryFlowTime { get; set; }
        public int ForceExpiratoryStart { get; set; }
        public int ForceExpiratoryEnd { get; set; }
        public int FEV6 { get; set; }
    }
}
