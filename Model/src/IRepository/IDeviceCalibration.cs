/*
 * Declares the data-access contract for DeviceCalibration records, tied to that entity by the
 * Repository attribute; the four-key count and the four-key lookup share one parameter list, and
 * the paged read returns object elements.
 */
using DataSync.Attribute;
using Model;
using System;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(DeviceCalibration))]
    public interface IDeviceCalibration
    {
        long Count();
        /// <summary>
        /// verifyTime is nullable, so callers may pass null for it.
        /// </summary>
        long CountByDeviceSnAndCalibrationTimeAndDeviceTypeAndVerifyTime(string deviceSn, long time, int type, Nullable<long> verifyTime);
        DeviceCalibration GetDeviceCalibrationByDeviceSnAndCalibrationTimeAndDeviceTypeAndVerifyTime(string deviceSn, long time, int type, Nullable<long> verifyTime);
        List<DeviceCalibration> GetByOriginalSql(string sql);
        string GetTableName();
        List<object> GetDeviceCalibrationsByCalibrationTimeDescLimitOffset(int rowCnt, int offset);
        int AddDeviceCalibration(DeviceCalibration model);
        long CountByCreateId(int id);
    }
}
