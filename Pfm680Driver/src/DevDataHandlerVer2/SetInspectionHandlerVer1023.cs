/*
 * Builds the reply to the device's user-info download request by serializing context.Inspection
 * into one parameter buffer. Handle converts every string and time field to bytes first, sums
 * their sizes to allocate the buffer exactly, then writes the fields in a fixed order with a
 * running offset and returns the buffer as the reply frame.
 */
using System;
using Pfm680Driver.DevDataHandler;
using Pfm680Driver.Data;
using Pfm680Driver.DevData;

namespace Pfm680Driver.DevDataHandlerVer2
{
    /// <summary>
    /// 往设备下发检测记录(固件版本:1023)
    /// </summary>
    [Obsolete]
    class SetInspectionHandlerVer1023 : BaseDevDataHandler
    {

        public SetInspectionHandlerVer1023()
            : base(DataFrame.CMD_DOWNLOAD_USERINFO)
        {
        }

        /// <summary>
        /// context.Inspection must be set before this request arrives, the converted birth bytes
        /// must hold at least 3 bytes and the sheet time bytes at least 5, or the copies below
        /// throw.
        /// </summary>
        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {

            // The reply is built from context.Inspection, not from the received frame, whose
            // parameters are ignored.
            DevInspection inspection = context.Inspection;
            // All conversions run before the buffer is sized, because the length sum needs each
            // string's encoded byte count, not its character count.
            byte[] uidBytes = StringUtils.ToBytes(inspection.ID);
            byte[] birthBytes = TimeUtils.ToYmdhmsBytes(inspection.Birth);
            byte[] idTypeNameBytes = StringUtils.ToBytes(inspection.UidTypeName);
            byte[] nameBytes = StringUtils.ToBytes(inspection.Name);
            byte[] inspectionSheetIdBytes = StringUtils.ToBytes(inspection.InspectionSheetId);
            byte[] inspectionNameBytes = StringUtils.ToBytes(inspection.InspectionName);
            byte[] detailsBytes = StringUtils.ToBytes(inspection.Details);
            byte[] inspectionContentBytes = StringUtils.ToBytes(inspection.InspectionContent);
            byte[] inspectionSheetTimeBytes = TimeUtils.ToYmdhmsBytes(inspection.InspectionSheetTime);
            byte[] remarkBytes = StringUtils.ToBytes(inspection.Remark);

            // Same layout as SetInspectionCommand: string bytes plus one terminator each, with
            // fixed fields of 1, 3, 2, 2, 1, 4 and 5 bytes.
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
            // Example: with a 4-byte ID, 3-byte name, 2-byte remark and the other strings empty,
            // length is 5+1+3+2+2+1+1+4+1+4+1+1+1+5+3 = 35. Each terminator is written at offset
            // plus the string length, which stays inside the buffer only because the sum reserves
            // that byte.
            byte[] value = new byte[length];

            int offset = 0;
            // Each string is written zero-terminated; the order must match the length sum above.
            Array.Copy(uidBytes, 0, value, offset, uidBytes.Length);
            value[offset + uidBytes.Length] = 0x00;
            offset += uidBytes.Length + 1;

            value[offset] = inspection.Sex;
            offset += 1;

            // Only the first 3 birth bytes and, below, the first 5 sheet time bytes are sent.
            Array.Copy(birthBytes, 0, value, offset, 3);
            offset += 3;

            // Height and weight are narrowed to Int16 in host byte order.
            Array.Copy(BitConverter.GetBytes((Int16)inspection.Height), 0, value, offset, 2);
            offset += 2;

            Array.Copy(BitConverter.GetBytes((Int16)inspection.Weight), 0, value, offset, 2);
            offset += 2;

            // Only the low byte of UidType is sent, so a UidType of 0x101 goes out as 0x01.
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

            // Only the first 4 bytes of BitConverter.GetBytes(InspectionId) are copied, in host
            // byte order.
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

            Array.Copy(inspectionSheetTimeBytes, 0, value, offset, 5);
            offset += 5;

            Array.Copy(remarkBytes, 0, value, offset, remarkBytes.Length);
            value[offset + remarkBytes.Length] = 0x00;
            // After the last field offset equals length; a field written here without a matching
            // term in the length sum would run past the end of the buffer.
            offset += remarkBytes.Length + 1;

            // The filled buffer is the reply itself, sent under this handler's command code.
            return new DataFrame(_cmd, value);
        }
    }
}
