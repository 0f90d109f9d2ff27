/*
 * Stores one raw measurement for a patient, with the same four Reference attributes and the same
 * PatientId and Time Unique attributes as MvvRawPfmRecord. The results are non-nullable Int32
 * fields, except FET, which is a long, and Fev3, which is nullable. The three curves are stored as
 * strings rather than arrays.
 */
using System;

using DataSync.DataSource;
using DataSync.Attribute;


namespace Model
{
    [Reference(PropertyName = "InspectionSheetId", ReferencedType = typeof(InspectionSheet))]
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    [Unique("PatientId")]
    [Unique("Time")]
    [Reference(PropertyName = "ItemId", ReferencedType = typeof(InspectionItem))]
    [Reference(PropertyName = "DeviceId", ReferencedType = typeof(DeviceInfo))]
    public class RawPfmRecord : MetaData
    {
        public Int32? Id { get; set; }
        public string DeviceSn { get; set; }
        public Int32 PatientId { get; set; }
        public System.Int64 Time { get; set; }
        public Int32 Fvc { get; set; }
        public Int32 Fev1 { get; set; }
        public Int32 Fev1per { get; set; }
        public Int32 Fevdot5 { get; set; }
        public Int32 Pef { get; set; }
        public Int32 Fev6 { get; set; }
        public Int32 Fef50 { get; set; }
        public Int32 Fef75 { get; set; }
        public Int32 Mmef { get; set; }
        public Int32 Fef25 { get; set; }
        public Int32 EV { get; set; }
        public System.Int64 FET { get; set; }
        /// <summary>
        /// The raw F, V and T short arrays are not declared here. RawPfmRecordExt declares them and
        /// references this type through RawRecordId.
        /// </summary>
        public string FvCurve { get; set; }
        public string FtCurve { get; set; }
        public string VtCurve { get; set; }
        /// <summary>
        /// IsSelect, RecordStatus and IsAccept are plain ints, so any flag meaning depends only on
        /// the values the calling code writes.
        /// </summary>
        public Int32 IsSelect { get; set; }
        public Int32 InspectionSheetId { get; set; }
        public Int32 ItemId { get; set; }
        public Int32 RecordStatus { get; set; }
        public Int32 DeviceId { get; set; }
        public Int32 IsAccept { get; set; }
        public Int32 Source { get; set; }
        public Int32 Pif { get; set; }
        public Int32 Fif50 { get; set; }
        public Int32 Fic { get; set; }
        public Int32 VcMax { get; set; }
        public Int32 Fev1pvcMax { get; set; }
        public Int32 Fef50pfif50 { get; set; }
        public Int32 Fev1M30 { get; set; }
        public Int32 Fev1pfev6 { get; set; }
        public Int32 Vexppfvc { get; set; }
        public Int32? Fev3 { get; set; }
    }
}
