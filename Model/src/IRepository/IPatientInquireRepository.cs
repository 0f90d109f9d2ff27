/*
 * Declares writes and two reads for PatientInquire, bound by the Repository attribute: one typed
 * lookup by string sheet id and one object list by patient id.
 */
using DataSync.Attribute;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(PatientInquire))]
    public interface IPatientInquireRepository
    {
        PatientInquire GetPatientInquireByInspectionSheetId(string InspectionSheetId);
        List<object> GetPatientInquiresByPatientId(string patientId);
        int AddPatientInquire(PatientInquire model);
        int UpdatePatientInquire(PatientInquire model);
        int DeletePatientInquire(PatientInquire model);
    }
}
