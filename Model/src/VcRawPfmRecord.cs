/*
 * Holds one raw VC measurement: int links to patient, sheet, item and device, scalar volumes, four
 * short-array channels and optional ambient readings. Its attributes map PatientId,
 * InspectionSheetId, DeviceId and ItemId to their referenced types, and apply Unique separately to
 * Time and to PatientId.
 */
using DataSync.Attribute;
using DataSync.DataSource;

namespace Model
{
    [Unique("Time")]
    [Reference(PropertyName = "InspectionSheetId", ReferencedType = typeof(InspectionSheet))]
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    [Reference(PropertyName = "DeviceId", ReferencedType = typeof(DeviceInfo))]
    [Unique("PatientId")]
    [Reference(PropertyName = "ItemId", ReferencedType = typeof(InspectionItem))]
    public class VcRawPfmRecord : MetaData
    {
        public int? Id { get; set; }
        public string DeviceSn { get; set; }
        public int PatientId { get; set; }
        public long Time { get; set; }
        public int InspectionSheetId { get; set; }
        public int ItemId { get; set; }
        public int DeviceId { get; set; }
        public int RecordStatus { get; set; }
        public int IsAccept { get; set; }
        public int Source { get; set; }
        public int IsSelect { get; set; }
        public int Vc { get; set; }
        public int Vt { get; set; }
        public int Irv { get; set; }
        public int Erv { get; set; }
        public int Ic { get; set; }
        /// <summary>
        /// The curve and the three raw channels are short arrays, so each sample lies in
        /// -32768..32767.
        /// </summary>
        public short[] VtCurve { get; set; }
        public short[] RawFValue { get; set; }
        public short[] RawVValue { get; set; }
        public short[] RawTValue { get; set; }
        /// <summary>
        /// Temperature, Humidity and Atmos are nullable and can be left out, while the volume
        /// fields above are plain ints.
        /// </summary>
        public int? Temperature { get; set; }
        public int? Humidity { get; set; }
        public int? Atmos { get; set; }
    }
}
