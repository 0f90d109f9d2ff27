/*
 * Holds one set of predicted lung-function values for a patient and an inspection sheet, tagged
 * with the algorithm and ethnicity used. The first group of fields are plain ints that read 0 when
 * unset. The later fields are nullable ints, mostly paired as a value and a matching Lln field.
 */
namespace BasicModule
{
    /// <summary>
    ///预计值
    /// </summary>
    public class PredictedPfmAPIModel
    {

        /// <summary>
        /// Nullable, so a record can exist without a key.
        /// </summary>
        public int? Id{get;set;}
        /// <summary>
        /// Plain ints, so each prediction is a whole number and an unset one reads 0.
        /// </summary>
        public int Fev1{get;set;}
        public int Fvc{get;set;}
        public int Fev1per{get;set;}
        public int Pef{get;set;}
        public int Mmef{get;set;}
        public int Fef25{get;set;}
        public int Fef50{get;set;}
        public int Fef75{get;set;}
        /// <summary>
        /// Stored as a long rather than DateTime; converting it is left to the code that reads it.
        /// </summary>
        public long Time{get;set;}
        /// <summary>
        /// Links the record to a patient and an inspection sheet by int key; neither is nullable,
        /// so an unset link reads 0.
        /// </summary>
        public int PatientId{get;set;}
        public int InspectionSheetId{get;set;}
        /// <summary>
        /// AlgorithmName and AlgorithmType together identify the prediction method; Ethnicity below
        /// is stored as an int code.
        /// </summary>
        public string AlgorithmName{get;set;}
        public int AlgorithmType{get;set;}
        public int Ethnicity{get;set;}
        /// <summary>
        /// Pif through Fevdot5 extend the predicted set; as plain ints they are always present and
        /// read 0 when not filled.
        /// </summary>
        public int Pif{get;set;}
        public int Fif50{get;set;}
        public int Fic{get;set;}
        public int VcMax{get;set;}
        public int Fev1pvcMax{get;set;}
        public int Fef50pfif50{get;set;}
        public int Fev1pfev6{get;set;}
        public int Vexppfvc{get;set;}
        /// <summary>
        /// Fevdot5 is the last plain-int prediction; the fields after it are nullable, so null can
        /// stand for a value that was not produced, distinct from a computed zero.
        /// </summary>
        public int Fevdot5{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Fev1Lln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? FvcLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Fev1perLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? PefLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? MmefLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Fef25Lln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Fef50Lln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Fef75Lln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? PifLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Fif50Lln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? FicLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? VcMaxLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Fev1pvcMaxLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Fef50pfif50Lln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Vc{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? VcVt{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? MvvVt{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Irv{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Erv{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Ic{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Rr{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Mvv{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Fev1M30{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? VcLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? VcVtLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? MvvVtLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? IrvLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? ErvLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? IcLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? RrLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? MvvLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Fev1M30Lln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Fev1pfev6Lln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? VexppfvcLln{get;set;}
         //<summary>
         //肺功能的正常值
         //</summary>
        public int? Fevdot5Lln{get;set;}
        }
}
