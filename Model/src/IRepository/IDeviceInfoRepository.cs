/*
 * Declares add and lookup methods for DeviceInfo, linked by the Repository attribute; one lookup
 * takes a string id, the other three strings.
 */
using DataSync.Attribute;
using DataSync.DataSource;

namespace Model.IRepository
{
    [Repository(typeof(DeviceInfo))]
    public interface IDeviceInfoRepository
    {
        int AddDeviceInfo(DeviceInfo model);
        DeviceInfo GetDeviceInfoById(string id);
        DeviceInfo GetDeviceInfoByDeviceSnAndDeviceModelAndDeviceVersion(string sn, string model, string version);
    }
}
