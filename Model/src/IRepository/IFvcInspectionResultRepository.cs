/*
 * Declares the data-access contract for FvcInspectionResult, bound by the Repository attribute,
 * with entity writes, lookups by string ids, and two methods that take SQL text written by the
 * caller.
 */
using DataSync.Attribute;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(FvcInspectionResult))]
    public interface IFvcInspectionResultRepository
    {
        FvcInspectionResult GetFvcInspectionResultByInspectionItemId(string InspectionItemId);
        /// <summary>
        /// Elements come back typed as object, so callers cast them.
        /// </summary>
        List<object> GetFvcInspectionResultsByPatientId(string patientId);
        int AddFvcInspectionResult(FvcInspectionResult model);
        int UpdateFvcInspectionResult(FvcInspectionResult model);
        int DeleteFvcInspectionResult(FvcInspectionResult model);
        string GetTableName();
        long CountByOriginalSql(string sql);
        List<FvcInspectionResult> GetByOriginalSql(string sql);
    }
}
