/*
 * Builds the parameter block for device command 0x23 from a DevInspection. The base constructor
 * gets no parameters, and InitParams then sets Params. InitParams first converts every string
 * field to bytes and each date to a byte array. It then adds up the length of a fixed field
 * layout, allocates one array, and writes the fields in that same order, putting a 0x00 terminator
 * after each string. The length sum and the write sequence must change together, or later fields
 * land at the wrong offsets or overrun the array.
 */
using System;
using Pfm680Driver.DevData;
using Pfm680Driver.DevDataHandler;
using Pfm680Driver.Data;

namespace Pfm680Driver.DevCommand
{
    /// <summary>
    /// 下发检测命令
    /// </summary>
    class SetInspectionCommand : DataFrame
    {
        public SetInspectionCommand(DevInspection inspection)
            : base((byte)0x23, null)
        {
            // This runs after the base constructor, so the Params set here replace the null passed
            // to the base.
            InitParams(inspection);
        }

        private void InitParams(DevInspection inspection)
        {


            byte[] uidBytes = StringUtils.ToBytes(inspection.ID);
            // Only the first 3 bytes of the birth array and the first 5 bytes of the sheet-time
            // array are copied below. Array.Copy throws if either conversion returns fewer bytes.
            byte[] birthBytes = TimeUtils.ToYmdhmsBytes(inspection.Birth);
            byte[] idTypeNameBytes = StringUtils.ToBytes(inspection.UidTypeName);
            byte[] nameBytes = StringUtils.ToBytes(inspection.Name);
            byte[] inspectionSheetIdBytes = StringUtils.ToBytes(inspection.InspectionSheetId);
            byte[] inspectionNameBytes = StringUtils.ToBytes(inspection.InspectionName);
            byte[] detailsBytes = StringUtils.ToBytes(inspection.Details);
            byte[] inspectionContentBytes = StringUtils.ToBytes(inspection.InspectionContent);
            byte[] inspectionSheetTimeBytes = TimeUtils.ToYmdhmsBytes(inspection.InspectionSheetTime);
            byte[] remarkBytes = StringUtils.ToBytes(inspection.Remark);

            // Each string adds its byte count plus one terminator, and the fixed fields add
            // 1+3+2+2+1+4+5 = 18. With all eight strings converting to zero bytes, the block is 8
            // + 18 = 26 bytes.
            int length = 0;
            length += uidBytes.Length + 1;
            length += 1;
            length += 3;
            length += 2;
            length += 2;
            length += 1;
            length += idTypeNameBytes.Length + 1;
            length += nameBytes.Length + 1;
            length += inspectionSheetIdBytes.Length + 1;
            length += 4;
            length += inspectionNameBytes.Length + 1;
            length += detailsBytes.Length + 1;
            length += inspectionContentBytes.Length + 1;
            length += 5;
            length += remarkBytes.Length + 1;
            byte[] value = new byte[length];

            int offset = 0;
            Array.Copy(uidBytes, 0, value, offset, uidBytes.Length);
            value[offset + uidBytes.Length] = 0x00;
            offset += uidBytes.Length + 1;

            value[offset] = inspection.Sex;
            offset += 1;

            Array.Copy(birthBytes, 0, value, offset, 3);
            offset += 3;

            // Casting to Int16 keeps only the low 16 bits. BitConverter writes them in the
            // machine's byte order.
            Array.Copy(BitConverter.GetBytes((Int16)inspection.Height), 0, value, offset, 2);
            offset += 2;

            Array.Copy(BitConverter.GetBytes((Int16)inspection.Weight), 0, value, offset, 2);
            offset += 2;

            // Only the low 8 bits of UidType are sent.
            value[offset] = (byte)(inspection.UidType & 0xff);
            offset += 1;

            Array.Copy(idTypeNameBytes, 0, value, offset, idTypeNameBytes.Length);
            value[offset + idTypeNameBytes.Length] = 0x00;
            offset += idTypeNameBytes.Length + 1;

            Array.Copy(nameBytes, 0, value, offset, nameBytes.Length);
            value[offset + nameBytes.Length] = 0x00;
            offset += nameBytes.Length + 1;

            Array.Copy(inspectionSheetIdBytes, 0, value, offset, inspectionSheetIdBytes.Length);
            value[offset + inspectionSheetIdBytes.Length] = 0x00;
            offset += inspectionSheetIdBytes.Length + 1;

            // Only the first 4 bytes of the BitConverter output are copied, whatever the width of
            // InspectionId.
            Array.Copy(BitConverter.GetBytes(inspection.InspectionId), 0, value, offset, 4);
            offset += 4;

            Array.Copy(inspectionNameBytes, 0, value, offset, inspectionNameBytes.Length);
            value[offset + inspectionNameBytes.Length] = 0x00;
            offset += inspectionNameBytes.Length + 1;

            Array.Copy(detailsBytes, 0, value, offset, detailsBytes.Length);
            value[offset + detailsBytes.Length] = 0x00;
            offset += detailsBytes.Length + 1;

            Array.Copy(inspectionContentBytes, 0, value, offset, inspectionContentBytes.Length);
            value[offset + inspectionContentBytes.Length] = 0x00;
            offset += inspectionContentBytes.Length + 1;

            // This is the only date field written with 5 bytes. Birth is written with 3.
            Array.Copy(inspectionSheetTimeBytes, 0, value, offset, 5);
            offset += 5;

            Array.Copy(remarkBytes, 0, value, offset, remarkBytes.Length);
            value[offset + remarkBytes.Length] = 0x00;
            offset += remarkBytes.Length + 1;

 
            Params = value;
        }
    }
}
