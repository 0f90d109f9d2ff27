/*
 * Decodes a subject record that the device sends for synchronization. The record is read field by
 * field at a moving offset: id, sex, 3-byte birth date, signed 16-bit height and weight, id type,
 * id type name, name, a type byte, and a 6-byte time. The handler gives the built DevDataSync to
 * the context. The reply byte is 0x00 when the context accepts the record and 0x01 otherwise.
 */
using Pfm680Driver.Data;
using System;
using Pfm680Driver.DevData;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevDataHandlerVer4
{
    /// <summary>
    /// 往设备同步检测者信息(固件版本:1024)
    /// </summary>
    class DataSyncHandlerVer1024:BaseDevDataHandler
    {

        private DevDataSync value;
        public DataSyncHandlerVer1024()
            : base(DataFrame.CMD_DATA_SYNC)
        {
        }

        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            byte[] bytes = frame.Params;
            int offset = 0;
            string id = StringUtils.FromBytes(bytes, offset);
            // This moves past the id's characters plus one terminator.
            offset += id.Length + 1;
            int sex = bytes[offset];
            offset ++;
            long birth = TimeUtils.ToTimestampDate(bytes, offset);
            offset += 3;
            // Height and weight are low-byte-first signed values, so bytes 0xFE 0xFF decode to -2.
            int height = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            int weight = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            int uidType = bytes[offset];
            offset++;
            int newOffset;
            string uidTypeName = StringUtils.FromBytes(bytes, offset, out newOffset);
            offset = newOffset + 1;
            string name = StringUtils.FromBytes(bytes, offset, out newOffset);
            offset = newOffset + 1;
            // The type byte is always read, but it is kept only for firmware codes above 1001.
            // Older firmware records it as 0.
            int type = bytes[offset];
            offset++;
            long time = TimeUtils.ToTimestamp(bytes, offset);
            offset += 6;
            DevDataSync devData = new DevDataSync();
            devData.Id = id;
            devData.Sex = sex;
            devData.Birth = birth;
            devData.Height = height;
            devData.Weight = weight;
            devData.UidType = uidType;
            devData.UidTypeName = uidTypeName;
            devData.Name = name;
            if (context.FirmwareVersionCode > 1001)
            {
                devData.Type = type;
            }
            else
            {
                devData.Type = 0;
            }
            devData.Time = time;
            value = devData;
            // The reply reports the context's decision: 0x00 when accepted, 0x01 when refused.
            bool result = context.DevDataSyncReceived(devData);
            if (result)
            {
                return new DataFrame(_cmd, new byte[] { 0x00 });
            }
            else
            {
                return new DataFrame(_cmd, new byte[]{0x01});
            }
        }


    }
}
