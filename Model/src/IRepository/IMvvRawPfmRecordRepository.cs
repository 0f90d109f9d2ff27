/*
 * Declares the data-access contract for MvvRawPfmRecord, bound by the Repository attribute: writes
 * take the entity, list reads return object elements filtered by item, sheet, patient or a long
 * time, and counts return long.
 */
using DataSync.Attribute;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(MvvRawPfmRecord))]
    public interface IMvvRawPfmRecordRepository
    {
        int AddMvvRawPfmRecord(MvvRawPfmRecord model);
        int DeleteMvvRawPfmRecord(MvvRawPfmRecord model);
        int UpdateMvvRawPfmRecord(MvvRawPfmRecord model);
        List<object> GetMvvRawPfmRecordsByItemId(string itemId);
        List<object> GetMvvRawPfmRecordsByInspectionSheetId(string id);
        List<object> GetMvvRawPfmRecordsByPatientId(string id);
        List<object> GetMvvRawPfmRecordsByTime(long time);
        long CountByPatientIdAndTime(string patientId, long time);
        MvvRawPfmRecord GetMvvRawPfmRecordById(string id);
        long CountByTime(long time);
    }
}
