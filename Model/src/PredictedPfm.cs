/*
 * Stores computed values for one inspection sheet, references PatientRecord and InspectionSheet,
 * and names InspectionSheetId in its Unique attribute. AlgorithmName, AlgorithmType and Ethnicity
 * are stored alongside the values. Every predicted quantity has an Lln-suffixed counterpart.
 */
using System;

using DataSync.DataSource;
using DataSync.Attribute;


namespace Model
{
    [Unique("InspectionSheetId")]
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    [Reference(PropertyName = "InspectionSheetId", ReferencedType = typeof(InspectionSheet))]

    public class PredictedPfm : MetaData
    {
        public Int32? Id { get; set; }
        /// <summary>
        /// The values declared from Fev1 through Fevdot5 are non-nullable Int32 and read as zero
        /// when never set, so a stored zero cannot be told apart from a missing value.
        /// </summary>
        public Int32 Fev1 { get; set; }
        public Int32 Fvc { get; set; }
        public Int32 Fev1per { get; set; }
        public Int32 Pef { get; set; }
        public Int32 Mmef { get; set; }
        public Int32 Fef25 { get; set; }
        public Int32 Fef50 { get; set; }
        public Int32 Fef75 { get; set; }
        public System.Int64 Time { get; set; }
        public Int32 PatientId { get; set; }
        public Int32 InspectionSheetId { get; set; }
        public string AlgorithmName { get; set; }
        /// <summary>
        /// AlgorithmType is an int and AlgorithmName is a string, and nothing in this class ties
        /// the two together.
        /// </summary>
        public Int32 AlgorithmType { get; set; }
        public Int32 Ethnicity { get; set; }
        public Int32 Pif { get; set; }
        public Int32 Fif50 { get; set; }
        public Int32 Fic { get; set; }
        public Int32 VcMax { get; set; }
        public Int32 Fev1pvcMax { get; set; }
        public Int32 Fef50pfif50 { get; set; }
        public Int32 Fev1pfev6 { get; set; }
        public Int32 Vexppfvc { get; set; }
        public Int32 Fevdot5 { get; set; }
        public Int32? Fev1Lln { get; set; }
        public Int32? FvcLln { get; set; }
        public Int32? Fev1perLln { get; set; }
        public Int32? PefLln { get; set; }
        public Int32? MmefLln { get; set; }
        public Int32? Fef25Lln { get; set; }
        public Int32? Fef50Lln { get; set; }
        public Int32? Fef75Lln { get; set; }
        public Int32? PifLln { get; set; }
        public Int32? Fif50Lln { get; set; }
        public Int32? FicLln { get; set; }
        public Int32? VcMaxLln { get; set; }
        public Int32? Fev1pvcMaxLln { get; set; }
        public Int32? Fef50pfif50Lln { get; set; }
        /// <summary>
        /// From Vc onward every predicted value is nullable, as is every Lln value, so an absent
        /// result stays null rather than zero.
        /// </summary>
        public Int32? Vc { get; set; }
        public Int32? VcVt { get; set; }
        public Int32? MvvVt { get; set; }
        public Int32? Irv { get; set; }
        public Int32? Erv { get; set; }
        public Int32? Ic { get; set; }
        public Int32? Rr { get; set; }
        public Int32? Mvv { get; set; }
        public Int32? Fev1M30 { get; set; }
        public Int32? VcLln { get; set; }
        public Int32? VcVtLln { get; set; }
        public Int32? MvvVtLln { get; set; }
        public Int32? IrvLln { get; set; }
        public Int32? ErvLln { get; set; }
        public Int32? IcLln { get; set; }
        public Int32? RrLln { get; set; }
        public Int32? MvvLln { get; set; }
        public Int32? Fev1M30Lln { get; set; }
        public Int32? Fev1pfev6Lln { get; set; }
        public Int32? VexppfvcLln { get; set; }
        public Int32? Fevdot5Lln { get; set; }
    }
}
