/*
 * Declares writes and two reads for RawPfmRecordExt, bound by the Repository attribute: a typed
 * lookup by the raw record's string id and an object list by patient id.
 */
using DataSync.Attribute;
using DataSync.DataSource;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(RawPfmRecordExt))]
    public interface IRawPfmRecordExtRepository
    {
        int AddRawPfmRecordExt(RawPfmRecordExt model);
        int UpdateRawPfmRecordExt(RawPfmRecordExt model);
        int DeleteRawPfmRecordExt(RawPfmRecordExt model);
        RawPfmRecordExt GetRawPfmRecordExtByRawRecordId(string RawRecordId);

        List<object> GetRawPfmRecordExtsByPatientId(string patientId);
    }
}
