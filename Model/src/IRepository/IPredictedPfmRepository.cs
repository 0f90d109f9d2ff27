/*
 * Declares the data-access contract for PredictedPfm, bound by the Repository attribute. Besides
 * entity writes and id lookups, it takes SQL text written by the caller for counts and typed
 * reads.
 */
using DataSync.Attribute;
using DataSync.DataSource;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(PredictedPfm))]
    public interface IPredictedPfmRepository
    {
        int AddPredictedPfm(PredictedPfm model);
        int UpdatePredictedPfm(PredictedPfm model);
        int DeletePredictedPfm(PredictedPfm model);
        PredictedPfm GetPredictedPfmByInspectionSheetId(string InvestigationId);
        List<object> GetPredictedPfmsByPatientId(string patientId);
        string GetTableName();
        long CountByOriginalSql(string sql);
        List<PredictedPfm> GetByOriginalSql(string sql);
    }
}
