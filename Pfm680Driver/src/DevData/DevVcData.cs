/*
 * Holds one VC result as filled by VcDataHandler: uid, time, VC, VT, IRV, ERV and IC.
 * InspectionSheetTime and the three ambient fields are left at zero by that handler.
 */
using System;


namespace Pfm680Driver.DevData
{
    internal class DevVcData
    {
        public String Uid { get; set; }
        public long Time { get; set; }
        public long InspectionSheetTime { get; set; }
        public int VC { get; set; }
        public int VT { get; set; }
        public int IRV { get; set; }
        public int ERV { get; set; }
        public int IC { get; set; }
        public int EnvTemperature { get; set; }
        public int EnvBarometricPressure { get; set; }
        public int EnvHumidity { get; set; }
    }
}
