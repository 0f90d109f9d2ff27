/*
 * Holds one VC result row: int links to the patient and the inspection item, a long time, and
 * nullable best values and z-scores. The class attributes name PatientRecord and InspectionItem as
 * the referenced types of PatientId and InspectionItemId, and mark InspectionItemId as Unique.
 */
using DataSync.Attribute;
using DataSync.DataSource;

namespace Model
{
    [Reference(PropertyName = "InspectionItemId", ReferencedType = typeof(InspectionItem))]
    [Unique("InspectionItemId")]
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    public class VcInspectionResult : MetaData
    {
        /// <summary>
        /// Id is nullable, unlike the two link ids, so a new instance can exist without one.
        /// </summary>
        public int? Id { get; set; }
        public int PatientId { get; set; }
        public int InspectionItemId { get; set; }
        public long Time { get; set; }
        public int? BestVc { get; set; }
        public int? BestVt { get; set; }
        public int? BestIrv { get; set; }
        public int? BestErv { get; set; }
        public int? BestIc { get; set; }
        public int? BestVcMax { get; set; }
        public int? VcZscore { get; set; }
        public int? VtZscore { get; set; }
        public int? IrvZscore { get; set; }
        public int? ErvZscore { get; set; }
        public int? IcZscore { get; set; }
        public int? VcMaxZscore { get; set; }
    }
}
