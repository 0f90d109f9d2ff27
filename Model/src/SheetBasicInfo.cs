/*
 * Adds hospital and application details to one InspectionSheet, which is referenced through a
 * nullable InspectionSheetId that is also named in the Unique attribute.
 */
using System;
using DataSync.DataSource;
using DataSync.Attribute;

namespace Model
{
    [Unique("InspectionSheetId")]
    [Reference(PropertyName = "InspectionSheetId", ReferencedType = typeof(InspectionSheet))]
    public class SheetBasicInfo:MetaData
    {
        public Int32? Id { get; set; }
        public Int32? InspectionSheetId { get; set; }
        public string HospitalNumber { get; set; }
        /// <summary>
        /// NumberType is a string, while HospitalNumberType is an int. PatientRecord also declares
        /// an Int32 HospitalNumberType.
        /// </summary>
        public string NumberType { get; set; }
        public string Spo2 { get; set; }
        public string SmokingHistory { get; set; }
        public string MedicationHistory { get; set; }
        public string ApplyReason { get; set; }
        public string ApplyDepartment { get; set; }
        public string ApplyDoctor { get; set; }
        public string ApplySheetNumber { get; set; }
        public Int32 HospitalNumberType { get; set; }
    }
}
