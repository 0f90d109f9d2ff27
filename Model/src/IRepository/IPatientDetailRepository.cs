/*
 * Declares add, update, delete and a single lookup by string patient id for PatientDetail, bound
 * by the Repository attribute.
 */
using DataSync.Attribute;
using DataSync.DataSource;

namespace Model.IRepository
{
    [Repository(typeof(PatientDetail))]
    public interface IPatientDetailRepository
    {
        int AddPatientDetail(PatientDetail model);
        int UpdatePatientDetail(PatientDetail model);
        int DeletePatientDetail(PatientDetail model);
        PatientDetail GetPatientDetailByPatientId(string patientId);
    }
}
