/*
 * Declares writes and two reads for MvvInspectionResult, bound by the Repository attribute; the
 * single lookup takes the item id as a string, and the patient read returns object elements.
 */
using DataSync.Attribute;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(MvvInspectionResult))]
    public interface IMvvInspectionResultRepository
    {
        MvvInspectionResult GetMvvInspectionResultByInspectionItemId(string InspectionItemId);
        List<object> GetMvvInspectionResultsByPatientId(string patientId);
        int AddMvvInspectionResult(MvvInspectionResult model);
        int UpdateMvvInspectionResult(MvvInspectionResult model);
        int DeleteMvvInspectionResult(MvvInspectionResult model);
    }
}
