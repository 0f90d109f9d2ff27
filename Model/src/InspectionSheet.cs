/*
 * Holds one inspection sheet for a patient and references PatientRecord through PatientId, with
 * InspectionTime and PatientId named in Unique attributes. Many patient fields that PatientRecord
 * also declares, such as Name, IdCard, Sex, Birth, Height and Weight, have their own columns here,
 * so the values stored on a sheet are held apart from the patient's.
 */
using System;
using DataSync.DataSource;
using DataSync.Attribute;

namespace Model
{
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    [Unique("InspectionTime")]
    [Unique("PatientId")]
    public class InspectionSheet : MetaData
    {
        public Int32? Id { get; set; }
        public Int32 PatientId { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string IdCard { get; set; }
        public string Number { get; set; }
        public System.Int64? ReportTime { get; set; }
        public System.Int64 InspectionTime { get; set; }
        public System.Int64 LocalCreateTime { get; set; }
        public System.Int64 LocalUpdateTime { get; set; }
        public Int32 Age { get; set; }
        public Int32 Sex { get; set; }
        public System.Int64 Birth { get; set; }
        /// <summary>
        /// Height, Weight, Temperature and Atmos are strings, so any numeric use needs parsing,
        /// whereas AtmosUnit is an int.
        /// </summary>
        public string Height { get; set; }
        public string Weight { get; set; }
        public Int32 WorkAge { get; set; }
        public Int32 AddressType { get; set; }
        public string Position { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string DoctorName { get; set; }
        public string OperatorName { get; set; }
        public string Institution { get; set; }
        public string Nation { get; set; }
        public string Temperature { get; set; }
        public string Atmos { get; set; }
        /// <summary>
        /// Besides Id, the nullable ints are ApplyStatus, PositiveTest, GoldLevel and PushResult.
        /// Every other Int32 here reads as zero when never set.
        /// </summary>
        public Int32? ApplyStatus { get; set; }
        public string Result { get; set; }
        public string Remark { get; set; }
        public Int32 CreateId { get; set; }
        public Int32 UpdateId { get; set; }
        public Int32 IsPrint { get; set; }
        public Int32 SheetStatus { get; set; }
        public string SheetNumber { get; set; }
        public string ReportInfo { get; set; }
        public Int32 PatientConfirmFlag { get; set; }
        public Int32 Source { get; set; }
        public Int32? PositiveTest { get; set; }
        public Int32 SheetType { get; set; }
        public Int32? GoldLevel { get; set; }
        public string ThirdPatientId { get; set; }
        public Int32 AtmosUnit { get; set; }
        public Int32? PushResult { get; set; }
        public string ReferenceAdvice { get; set; }
        public Int32 Ethnicity { get; set; }
    }
}
