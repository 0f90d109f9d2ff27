/*
 * Describes a device by serial number, model and version, the three properties named in its Unique
 * attributes; other models point here through DeviceId references.
 */
using DataSync.DataSource;
using DataSync.Attribute;


namespace Model
{
    [Unique("DeviceSn")]
    [Unique("DeviceModel")]
    [Unique("DeviceVersion")]
    public class DeviceInfo : MetaData
    {
        public int? Id { get; set; }
        public string DeviceSn { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceVersion { get; set; }
    }
}
