/*
 * Declares the data-access contract for VcRawPfmRecord, bound by the Repository attribute, with
 * the same member shapes as the Mvv raw record contract: entity writes, object lists by item,
 * sheet, patient or long time, and long counts.
 */
using DataSync.Attribute;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(VcRawPfmRecord))]
    public interface IVcRawPfmRecordRepository
    {
        int AddVcRawPfmRecord(VcRawPfmRecord model);
        int DeleteVcRawPfmRecord(VcRawPfmRecord model);
        int UpdateVcRawPfmRecord(VcRawPfmRecord model);
        List<object> GetVcRawPfmRecordsByItemId(string itemId);
        List<object> GetVcRawPfmRecordsByInspectionSheetId(string id);
        List<object> GetVcRawPfmRecordsByPatientId(string id);
        List<object> GetVcRawPfmRecordsByTime(long time);
        long CountByPatientIdAndTime(string patientId, long time);
        VcRawPfmRecord GetVcRawPfmRecordById(string id);
        long CountByTime(long time);
    }
}
