/*
 * Keeps free-text history fields for a patient, references PatientRecord and names PatientId in
 * its Unique attribute. PatientInquire declares the same nine text fields but ties them to an
 * InspectionSheet.
 */
using System;

using DataSync.DataSource;
using DataSync.Attribute;

namespace Model
{
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    [Unique("PatientId")]
    public class PatientDetail : MetaData
    {
        public Int32? Id { get; set; }
        public Int32 PatientId { get; set; }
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
