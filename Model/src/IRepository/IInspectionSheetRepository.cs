/*
 * Declares the data-access contract for InspectionSheet, bound by the Repository attribute. Writes
 * take the whole entity, and reads come in three forms: a typed single sheet by string id, object
 * lists for the many filtered queries, and long counts. Each paged list method has a count with
 * the same filters and parameters, so a caller can pair a page with its total.
 */
using DataSync.Attribute;
using DataSync.DataSource;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(InspectionSheet))]
    public interface IInspectionSheetRepository
    {
        int AddInspectionSheet(InspectionSheet model);
        int UpdateInspectionSheet(InspectionSheet model);
        int DeleteInspectionSheet(InspectionSheet model);
        /// <summary>
        /// Both OriginalSql methods take SQL text from the caller; GetByOriginalSql returns typed
        /// sheets rather than objects.
        /// </summary>
        long CountByOriginalSql(string sql);
        List<InspectionSheet> GetByOriginalSql(string sql);
        string GetTableName();

        InspectionSheet GetInspectionSheetById(string id);
        List<object> GetInspectionSheetsBySheetStatus(int status);
        /// <summary>
        /// state and the time bounds are strings here, while GetInspectionSheetsBySheetStatus takes
        /// the status as an int.
        /// </summary>
        List<object> GetInspectionSheetsBySheetStatusAndPatientIdAndInspectionTimeBetween(string state,
            string patientId, string startTime, string endTime);
        List<object> GetInspectionSheets();
        List<object> GetInspectionSheetsByPatientId(string patientId);
        List<object> GetInspectionSheetsByPatientIdAndPatientConfirmFlag(string patientId, int patientConfirmFlag);
        List<object> GetInspectionSheetsByPatientIdAndSheetStatus(string patientId, int state);
        /// <summary>
        /// applyStatus is nullable, so null may be passed for it.
        /// </summary>
        List<object> GetInspectionSheetsByPatientIdAndSheetStatusAndApplyStatusAndSheetType(string patientId,
            int state, int? applyStatus, int sheetType);
        List<object> GetInspectionSheetsByPatientIdAndSheetStatusNot(string patientId, int state);
        List<object> GetInspectionSheetsByCreateId(string createBy);
        /// <summary>
        /// rowCnt and offset come last in each paged method, after the same filter parameters its
        /// count counterpart takes.
        /// </summary>
        List<object> GetInspectionSheetsBySheetStatusAndInspectionTimeBetweenOrderByInspectionTimeDescLimitOffset(
                string state, string startTime, string endTime, int rowCnt, int offset);
        List<object> GetInspectionSheetsByInspectionTimeBetweenOrderByInspectionTimeDescLimitOffset(
                string startTime, string endTime, int rowCnt, int offset);
        List<object> GetInspectionSheetsBySheetStatusNotAndInspectionTimeBetweenOrderByInspectionTimeDescLimitOffset(
                string state, string startTime, string endTime, int rowCnt, int offset);
        long CountBySheetStatusAndInspectionTimeBetween(string state, string startTime, string endTime);
        long CountBySheetStatusNotAndInspectionTimeBetween(string state, string startTime, string endTime);
        long CountByInspectionTimeBetween(string startTime, string endTime);
        long Count();
        long CountBySheetStatusAndPatientId(int status, string patientId);
        long CountById(string id);
        long CountByIdAndAndSheetStatusNot(string id, string status);
        long CountByPushResult(string pushResult);
        List<object> GetInspectionSheetsByPushResult(string pushResult);
    }
}
