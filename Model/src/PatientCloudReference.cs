/*
 * Links a PatientRecord to a CloudPatientUuid string, with PatientId both referenced and named in
 * the Unique attribute. Unlike most models here, PatientId is nullable.
 */
using System;

using DataSync.DataSource;
using DataSync.Attribute;

namespace Model
{
    [Unique("PatientId")]
    [Reference(PropertyName = "PatientId", ReferencedType = typeof(PatientRecord))]
    public class PatientCloudReference : MetaData
    {
        public Int32? Id { get; set; }
        public Int32? PatientId { get; set; }
        public string CloudPatientUuid { get; set; }
        public long ReferenceTime { get; set; }
        public Int32 CreateId { get; set; }
        public Int32 UpdateId { get; set; }
    }
}
