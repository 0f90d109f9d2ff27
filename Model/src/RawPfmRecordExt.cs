/*
 * Holds raw short arrays and result start and end times for one RawPfmRecord. RawRecordId is both
 * its reference and the property named in its Unique attribute, and it also references DeviceInfo
 * and PatientRecord.
 */
using System;

using DataSync.DataSource;
using DataSync.Attribute;

namespace Model
{
    [Unique("RawRecordId")]
    [Reference(PropertyName = "RawRecordId", ReferencedType = typeof(RawPfmRecord))]
    [Reference(PropertyName = "DeviceId", ReferencedType = typeof(DeviceInfo))]
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    public class RawPfmRecordExt : MetaData
    {
        public Int32? Id { get; set; }
        public Int32 RawRecordId { get; set; }
        public Int32 DeviceId { get; set; }
        public string DeviceSn { get; set; }
        public Int32 PatientId { get; set; }
        public short[] RawFValue { get; set; }
        public short[] RawVValue { get; set; }
        public short[] RawTValue { get; set; }
        /// <summary>
        /// Temperature is a string here, whereas MvvRawPfmRecord declares it as a nullable int.
        /// </summary>
        public string Temperature { get; set; }
        public Int32? ResultStartTime { get; set; }
        public Int32? ResultEndTime { get; set; }
    }
}
