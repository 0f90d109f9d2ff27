/*
 * Stores one raw recording, with links to a sheet, patient, item and device declared through four
 * Reference attributes and with PatientId and Time named in Unique attributes, the same attribute
 * set as RawPfmRecord. Beside its scalar results it keeps six short arrays, and it holds the
 * temperature, humidity and atmos readings and the result start and end times as nullable ints.
 */
using System;

using DataSync.DataSource;
using DataSync.Attribute;


namespace Model
{
    /// <summary>
    /// DeviceSn is stored beside the DeviceId reference. The two can therefore be set
    /// independently, and nothing in this class keeps them consistent.
    /// </summary>
    [Reference(PropertyName = "InspectionSheetId", ReferencedType = typeof(InspectionSheet))]
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    [Unique("PatientId")]
    [Unique("Time")]
    [Reference(PropertyName = "ItemId", ReferencedType = typeof(InspectionItem))]
    [Reference(PropertyName = "DeviceId", ReferencedType = typeof(DeviceInfo))]
    public class MvvRawPfmRecord : MetaData
    {
        public Int32? Id { get; set; }
        public string DeviceSn { get; set; }
        public Int32 PatientId { get; set; }
        public System.Int64 Time { get; set; }
        public Int32 InspectionSheetId { get; set; }
        public Int32 ItemId { get; set; }
        public Int32 DeviceId { get; set; }
        public Int32 RecordStatus { get; set; }
        public Int32 IsAccept { get; set; }
        public Int32 Source { get; set; }
        public Int32 IsSelect { get; set; }
        public Int32 Rr { get; set; }
        public Int32 Vt { get; set; }
        public Int32 Mvv { get; set; }
        public short[] MvvCurve { get; set; }
        public short[] MvvVtCurve { get; set; }
        public short[] CommonVtCurve { get; set; }
        public short[] RawFValue { get; set; }
        public short[] RawVValue { get; set; }
        public short[] RawTValue { get; set; }
        public Int32? Temperature { get; set; }
        public Int32? Humidity { get; set; }
        public Int32? Atmos { get; set; }
        public Int32? ResultStartTime { get; set; }
        public Int32? ResultEndTime { get; set; }
    }
}
