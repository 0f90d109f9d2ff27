/*
 * Holds one calibration record for a device and derives from MetaData, as every model here does.
 * The current calibration values sit beside Last-prefixed copies of the same kinds of readings and
 * a Verify-prefixed group, so one row carries three parallel sets of readings and three short
 * arrays.
 */
using DataSync.DataSource;
using DataSync.Attribute;

namespace Model
{
    /// <summary>
    /// The Unique attributes name properties by string, and the compiler does not check such
    /// strings. Renaming DeviceSn, DeviceType, CalibrationTime or VerifyTime therefore means
    /// editing these literals as well.
    /// </summary>
    [Unique("DeviceSn")]
    [Unique("DeviceType")]
    [Unique("CalibrationTime")]
    [Unique("VerifyTime")]
    public class DeviceCalibration : MetaData
    {
        public int? Id { get; set; }
        public int DeviceType { get; set; }
        public string DeviceSn { get; set; }
        public int? CalibratorType { get; set; }
        public int? LastCalibratorType { get; set; }
        /// <summary>
        /// CalibrationTime is a non-nullable long, so it reads as zero when never set.
        /// LastCalibrationTime and VerifyTime are nullable and can stay null.
        /// </summary>
        public long CalibrationTime { get; set; }
        public long? LastCalibrationTime { get; set; }
        public int? Temperature { get; set; }
        public int? LastTemperature { get; set; }
        public int? Humidity { get; set; }
        public int? LastHumidity { get; set; }
        public int? Atmos { get; set; }
        public int? LastAtmos { get; set; }
        public int? AverageBreath { get; set; }
        public int? AverageInhale { get; set; }
        public string BreathTest { get; set; }
        public string InhaleTest { get; set; }
        public int? LastAverageBreath { get; set; }
        public int? LastAverageInhale { get; set; }
        public string LastBreathTest { get; set; }
        public string LastInhaleTest { get; set; }
        public long? VerifyTime { get; set; }
        public int? VerifyTemperature { get; set; }
        public int? VerifyHumidity { get; set; }
        public int? VerifyAtmos { get; set; }
        public int? VerifyCalibratorType { get; set; }
        public string VerifyAverageBreath { get; set; }
        public string VerifyBreathTest { get; set; }
        public string VerifyInhaleTest { get; set; }
        /// <summary>
        /// The three short arrays are reference-type properties, so each is null until one is
        /// assigned.
        /// </summary>
        public short[] LastCalibrationData { get; set; }
        public short[] CalibrationData { get; set; }
        public short[] VerifyData { get; set; }
        public int CreateId { get; set; }
        public int UpdateId { get; set; }
        public string OperatorName { get; set; }
        public string DoctorName { get; set; }
        public string SheetNumber { get; set; }
        public long? ReportTime { get; set; }
        public int ResultType { get; set; }
        public int? AtmosUnit {get;set;}
    }
}
