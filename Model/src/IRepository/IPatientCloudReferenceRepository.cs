/*
 * Declares add, delete and a by-patient list read for PatientCloudReference, bound by the
 * Repository attribute; the list holds object elements.
 */
using DataSync.Attribute;
using DataSync.DataSource;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(PatientCloudReference))]
    public interface IPatientCloudReferenceRepository
    {
        int AddPatientCloudReference(PatientCloudReference model);
        int DeletePatientCloudReference(PatientCloudReference model);
        List<object> GetPatientCloudReferencesByPatientId(string id);
    }
}
