/*
 * Records the same nine text fields as PatientDetail for a single inspection sheet, references
 * both PatientRecord and InspectionSheet, and names InspectionSheetId in its Unique attribute.
 */
using System;
using DataSync.DataSource;
using DataSync.Attribute;

namespace Model
{
    /// <summary>
    /// The blank line after the attributes does not detach them, because C# attributes still apply
    /// to the class declaration that follows.
    /// </summary>
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    [Reference(PropertyName = "InspectionSheetId", ReferencedType = typeof(InspectionSheet))]
    [Unique("InspectionSheetId")]

    public class PatientInquire : MetaData
    {
        public Int32? Id { get; set; }
        public Int32 PatientId { get; set; }
        public Int32 InspectionSheetId { get; set; }
        public string PersonalIllness { get; set; }
        public string FamilyIllness { get; set; }
        public string DangerFactors { get; set; }
        public string BodySign { get; set; }
        public string RecentSymptom { get; set; }
        public string DiseaseSymptom { get; set; }
        public string CopdHistory { get; set; }
        public string DiagnosticInfo { get; set; }
        public string MedicineRecord { get; set; }
    }
}
