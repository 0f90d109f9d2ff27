/*
 * Stores the best values and z-scores of one inspection item, with the same PatientRecord and
 * InspectionItem references and the same InspectionItemId Unique attribute as FvcInspectionResult;
 * all six result values are nullable ints.
 */
using System;

using DataSync.DataSource;
using DataSync.Attribute;

namespace Model
{
    [Unique("InspectionItemId")]
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    [Reference(PropertyName = "InspectionItemId", ReferencedType = typeof(InspectionItem))]
    public class MvvInspectionResult : MetaData
    {
        public Int32? Id { get; set; }
        public Int32 PatientId { get; set; }
        public Int32 InspectionItemId { get; set; }
        public long Time { get; set; }
        public Int32? BestRr { get; set; }      
        public Int32? BestVt { get; set; }      
        public Int32? BestMvv { get; set; }      
        public Int32? RrZscore { get; set; }       
        public Int32? VtZscore { get; set; }      
        public Int32? MvvZscore { get; set; }
    }
}
