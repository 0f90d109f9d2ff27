/*
 * Represents one item within an inspection sheet and references both its PatientRecord and its
 * InspectionSheet, with InspectionSheetId, MedicationState and Type named in Unique attributes.
 */
using System;

using DataSync.DataSource;
using DataSync.Attribute;


namespace Model
{
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    [Reference(PropertyName = "InspectionSheetId", ReferencedType = typeof(InspectionSheet))]
    [Unique("InspectionSheetId")]
    [Unique("MedicationState")]
    [Unique("Type")]
    public class InspectionItem : MetaData
    {
        public Int32? Id { get; set; }
        public Int32 PatientId { get; set; }
        public string Name { get; set; }
        public string Medication { get; set; }
        public Int32 Type { get; set; }
        public string Remark { get; set; }
        public Int32 InspectionSheetId { get; set; }
        /// <summary>
        /// Apart from Id, MedicationTime is the only nullable field. An item can be stored without
        /// it, while every other numeric field reads as zero when unset.
        /// </summary>
        public System.Int64? MedicationTime { get; set; }
        public Int32 DeviceType { get; set; }
        public Int32 CreateId { get; set; }
        public Int32 UpdateId { get; set; }
        public System.Int64 Time { get; set; }
        public Int32 MedicationState { get; set; }
        public Int32 IsReference { get; set; }
    }
}
