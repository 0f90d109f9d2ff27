/*
 * Stores the result values of one inspection item. Its attributes link it to a PatientRecord and
 * an InspectionItem, and its only Unique attribute names InspectionItemId. Each Best-prefixed
 * value except BestFev3 has a matching Zscore-suffixed value, and all of them are nullable ints,
 * so any one may be absent. Besides the two ids, Time is the only non-nullable numeric field.
 */
using System;

using DataSync.DataSource;
using DataSync.Attribute;



namespace Model
{
    /// <summary>
    /// Each Reference attribute binds a property by its string name to a target type. A rename of
    /// PatientId or InspectionItemId must be copied into these literals, because the compiler does
    /// not check the strings.
    /// </summary>
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    [Reference(PropertyName = "InspectionItemId", ReferencedType = typeof(InspectionItem))]
    [Unique("InspectionItemId")]
    public class FvcInspectionResult : MetaData
    {
        public Int32? Id { get; set; }
        public Int32 PatientId { get; set; }
        public Int32 InspectionItemId { get; set; }
        public Int32? BestFvc { get; set; }
        public Int32? BestFev1 { get; set; }
        public Int32? BestFev1per { get; set; }
        public Int32? BestPef { get; set; }
        public Int32? BestMmef { get; set; }
        public Int32? BestFef25 { get; set; }
        public Int32? BestFef50 { get; set; }
        public Int32? BestFef75 { get; set; }
        public Int32? BestFet { get; set; }
        public Int32? BestEv { get; set; }
        public Int32? BestFev6 { get; set; }
        public Int32? BestFev3{ get; set; }
        public Int32? QualityLevel { get; set; }
        public Int32? GoldLevel { get; set; }
        /// <summary>
        /// FvcQualityLevel and Fev1QualityLevel are strings, while QualityLevel and GoldLevel are
        /// nullable ints, so the two groups cannot be compared without a conversion.
        /// </summary>
        public string FvcQualityLevel { get; set; }
        public string Fev1QualityLevel { get; set; }
        public System.Int64 Time { get; set; }
        public Int32? BestPif { get; set; }
        public Int32? BestFif50 { get; set; }
        public Int32? BestFic { get; set; }
        public Int32? BestVcMax { get; set; }
        public Int32? BestFev1pvcMax { get; set; }
        public Int32? BestFef50pfif50 { get; set; }
        /// <summary>
        /// The Zscore values are declared as Int32?, so any fractional value must be scaled or cut
        /// to a whole number before it is assigned.
        /// </summary>
        public Int32? FvcZscore { get; set; }
        public Int32? Fev1Zscore { get; set; }
        public Int32? Fev1perZscore { get; set; }
        public Int32? PefZscore { get; set; }
        public Int32? MmefZscore { get; set; }
        public Int32? Fef25Zscore { get; set; }
        public Int32? Fef50Zscore { get; set; }
        public Int32? Fef75Zscore { get; set; }
        public Int32? FetZscore { get; set; }
        public Int32? EvZscore { get; set; }
        public Int32? Fev6Zscore { get; set; }
        public Int32? PifZscore { get; set; }
        public Int32? Fif50Zscore { get; set; }
        public Int32? FicZscore { get; set; }
        public Int32? VcMaxZscore { get; set; }
        public Int32? Fev1pvcMaxZscore { get; set; }
        public Int32? Fef50pfif50Zscore { get; set; }
        public Int32? BestFev1M30 { get; set; }
        public Int32? Fev1M30Zscore { get; set; }
        public Int32? BestFev1pfev6 { get; set; }
        public Int32? BestVexppfvc  { get; set; }
        public Int32? BestFevdot5 { get; set; }
        public Int32? Fev1pfev6Zscore { get; set; }
        public Int32? VexppfvcZscore  { get; set; }
        public Int32? Fevdot5Zscore { get; set; }
        /// <summary>
        /// CoordinateInterval and ReferenceAdvice are free strings. InspectionSheet also declares a
        /// string ReferenceAdvice under the same name.
        /// </summary>
        public string CoordinateInterval { get; set; }
        public string ReferenceAdvice { get; set; }
    }
}
