/*
 * Declares the data-access contract for RawPfmRecord, bound by the Repository attribute. Counts
 * and typed single lookups share the patient and time filters, lists return object elements, and
 * one read takes SQL text written by the caller.
 */
using DataSync.Attribute;
using DataSync.DataSource;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(RawPfmRecord))]
    public interface IRawPfmRecordRepository
    {
        int AddRawPfmRecord(RawPfmRecord model);

        int DeleteRawPfmRecord(RawPfmRecord model);

        int UpdateRawPfmRecord(RawPfmRecord model);

        long CountByItemId(string ItemId);

        long CountByTime(long time);

        long CountByPatientIdAndTime(string patientId, long time);

        RawPfmRecord GetRawPfmRecordByPatientIdAndTime(string patientId, long time);

        RawPfmRecord GetRawPfmRecordById(string id);

        /// <summary>
        /// patientId is an int in the two time-range lists but a string in the other patient
        /// filters; times are long throughout.
        /// </summary>
        List<object> GetRawPfmRecordsByPatientIdAndTimeBetween(int patientId, long oldTime, long newTime);

        List<object> GetRawPfmRecordsByPatientIdAndTimeLessThan(int patientId, long time);

        List<object> GetRawPfmRecordsByTime(long time);

        List<object> GetRawPfmRecordsByInspectionSheetId(string InspectionSheetId);

        List<object> GetRawPfmRecordsByItemId(string ItemId);

        List<object> GetRawPfmRecordsByPatientId(string patientId);

        List<object> GetRawPfmRecords();

        string GetTableName();

        List<RawPfmRecord> GetByOriginalSql(string sql);
    }
}
