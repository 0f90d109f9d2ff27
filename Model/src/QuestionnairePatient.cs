/*
 * Stores one questionnaire record for a patient, with Score and Content as strings, PatientId and
 * Time named in Unique attributes, and an optional QuestionnaireId.
 */
using System;

using DataSync.DataSource;
using DataSync.Attribute;

namespace Model
{
    [Unique("PatientId")]
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    [Unique("Time")]    
    public class QuestionnairePatient : MetaData
    {
        public Int32? Id { get; set; }
        public Int32 PatientId { get; set; }
        public Int32 Type { get; set; }
        public string Score { get; set; }
        public string Content { get; set; }
        public long Time { get; set; }
        public Int32? QuestionnaireId {get;set;}
    }
}
