/*
 * Builds the download-inspection frame, which packs one inspection into a single parameter block.
 * Each string is converted by StringUtils.ToBytes and followed by a zero byte; fixed-size numeric
 * and time fields sit between the strings. InitParams first adds up the block length and then
 * writes the fields in the same order into a buffer of exactly that size. It also writes a derived
 * value back into the inspection's InspectionId, so the object passed in is modified.
 */
using System;
using Pfm680Driver.Data;
using Pfm680Driver.DevData;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevCommand
{
    internal class DownloadInspectionCommand : DataFrame
    {
        public DownloadInspectionCommand(DevInspection inspection)
            : base (CMD_DOWNLOAD_INSPECTION, null)
        {
            InitParams(inspection);
        }

        private void InitParams(DevInspection inspection)
        {
            byte[] idBytes = StringUtils.ToBytes(inspection.ID);
            byte[] birthBytes = TimeUtils.ToYmdhmsBytes(inspection.Birth);
            byte[] uidTypeNameBytes = StringUtils.ToBytes(inspection.UidTypeName);
            byte[] nameBytes = StringUtils.ToBytes(inspection.Name);
            byte[] inspectionSheetId = StringUtils.ToBytes(inspection.InspectionSheetId);
            byte[] inspectionName = StringUtils.ToBytes(inspection.InspectionName);
            byte[] details = StringUtils.ToBytes(inspection.Details);
            byte[] inspectionContent = StringUtils.ToBytes(inspection.InspectionContent);
            byte[] inspectionSheetTime = TimeUtils.ToYmdhmsBytes(inspection.InspectionSheetTime);
            byte[] remark = StringUtils.ToBytes(inspection.Remark);

            // The length sum must follow the write sequence below field for field. Adding,
            // removing or resizing a field in only one place leaves the buffer the wrong size, or
            // makes Array.Copy throw.
            int length = 0;
            length += idBytes.Length + 1;//ID
            length ++;//Sex
            // Only the first three bytes of the converted birth value are sent, and only five of
            // the sheet time further down.
            length += 3;//Birth
            length += 2;//Height
            length += 2;//Weight
            length ++;//UidType
            length += uidTypeNameBytes.Length + 1;//uid Type name
            length += nameBytes.Length + 1;//Name
            length += inspectionSheetId.Length + 1;//Inspection sheet id
            length += 8;//Inspection id
            length += inspectionName.Length + 1;//Inspection Name
            length += details.Length + 1;//Details
            length += inspectionContent.Length + 1;//Inspection content
            length += 5;//InspectionSheetTime
            length += remark.Length + 1;//Remarl

            uint regionId = (uint)inspection.RegionId;
            // uint.Parse throws if the sheet id is not a decimal number that fits in a uint. The
            // combined id keeps the region in the upper 32 bits and the sheet number in the lower
            // 32; for example, region 2 with sheet id "15" gives (2 << 32) | 15 = 8589934607.
            uint inspectionId = uint.Parse(inspection.InspectionSheetId);
            inspection.InspectionId = (((ulong)regionId) << 32) | inspectionId;

            byte[] bytes = new byte[length];
            int index = 0;
            Array.Copy(idBytes, 0, bytes, index, idBytes.Length);
            bytes[index + idBytes.Length] = 0;
            index += (idBytes.Length + 1);
            bytes[index] = inspection.Sex;
            index++;
            Array.Copy(birthBytes, 0, bytes, index, 3);
            index += 3;
            // Height and weight are cut to 16 bits and written in host byte order; UidType keeps
            // only its low byte.
            Array.Copy(BitConverter.GetBytes((short)inspection.Height), 0, bytes, index, 2);
            index += 2;
            Array.Copy(BitConverter.GetBytes((short)inspection.Weight), 0, bytes, index, 2);
            index += 2;
            bytes[index] = (byte)(inspection.UidType & 0xFF);
            index++;
            Array.Copy(uidTypeNameBytes, 0, bytes, index, uidTypeNameBytes.Length);
            bytes[index + uidTypeNameBytes.Length] = 0;
            index += (uidTypeNameBytes.Length + 1);
            Array.Copy(nameBytes, 0, bytes, index, nameBytes.Length);
            bytes[index + nameBytes.Length] = 0;
            index += (nameBytes.Length + 1);
            Array.Copy(inspectionSheetId, 0, bytes, index, inspectionSheetId.Length);
            bytes[index + inspectionSheetId.Length] = 0;
            index += (inspectionSheetId.Length + 1);
            // The 8-byte combined id computed above goes right after the zero-terminated sheet id
            // string.
            Array.Copy(BitConverter.GetBytes(inspection.InspectionId), 0, bytes, index, 8);
            index += 8;
            Array.Copy(inspectionName, 0, bytes, index, inspectionName.Length);
            bytes[index + inspectionName.Length] = 0;
            index += (inspectionName.Length + 1);
            Array.Copy(details, 0, bytes, index, details.Length);
            bytes[index + details.Length] = 0;
            index += (details.Length + 1);
            Array.Copy(inspectionContent, 0, bytes, index, inspectionContent.Length);
            bytes[index + inspectionContent.Length] = 0;
            index += (inspectionContent.Length + 1);
            Array.Copy(inspectionSheetTime, 0, bytes, index, 5);
            index += 5;
            Array.Copy(remark, 0, bytes, index, remark.Length);
            bytes[index + remark.Length] = 0;
            index += (remark.Length + 1);

            Params = bytes;
        }
    }
}
