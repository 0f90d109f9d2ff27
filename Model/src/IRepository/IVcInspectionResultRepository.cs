/*
 * Declares writes and two reads for VcInspectionResult, bound by the Repository attribute; the
 * single lookup takes a string item id, and the patient read returns object elements.
 */
using DataSync.Attribute;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(VcInspectionResult))]
    public interface IVcInspectionResultRepository
    {
        VcInspectionResult GetVcInspectionResultByInspectionItemId(string InspectionItemId);
        List<object> GetVcInspectionResultsByPatientId(string patientId);
        int AddVcInspectionResult(VcInspectionResult model);
        int UpdateVcInspectionResult(VcInspectionResult model);
        int DeleteVcInspectionResult(VcInspectionResult model);
    }
}
