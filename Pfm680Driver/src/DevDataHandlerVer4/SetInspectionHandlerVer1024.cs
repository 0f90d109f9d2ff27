/*
 * Builds the user-info parameter block from context.Inspection and returns it as the reply; the
 * incoming frame is ignored. The buffer size is computed first, then the fields are copied in the
 * same order. A field added to one pass must be added to the other with the same width, or the
 * copy overruns or leaves trailing bytes.
 */
using System;
using Pfm680Driver.DevData;
using Pfm680Driver.Data;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevDataHandlerVer4
{
    class SetInspectionHandlerVer1024 : BaseDevDataHandler
    {
        public SetInspectionHandlerVer1024() : base(DataFrame.CMD_DOWNLOAD_USERINFO)
        { }

        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            DevInspection inspection = context.Inspection;

            byte[] id = StringUtils.ToBytes(inspection.ID);
            byte[] birth = TimeUtils.ToYmdhmsBytes(inspection.Birth);
            byte[] uidTypeName = StringUtils.ToBytes(inspection.UidTypeName);
            byte[] name = StringUtils.ToBytes(inspection.Name);
            byte[] sheetID = StringUtils.ToBytes(inspection.InspectionSheetId);
            byte[] inspectionName = StringUtils.ToBytes(inspection.InspectionName);
            byte[] detail = StringUtils.ToBytes(inspection.Details);
            byte[] content = StringUtils.ToBytes(inspection.InspectionContent);
            byte[] sheetTime = TimeUtils.ToYmdhmsBytes(inspection.InspectionSheetTime);
            byte[] remark = StringUtils.ToBytes(inspection.Remark);
            
            // The fixed fields take 17 bytes: sex 1, birth 3, height 2, weight 2, UID type 1 and
            // inspection ID 8. Each of the eight strings adds its length plus a zero terminator.
            // The sheet time adds its raw length with no terminator.
            int length = 0;
            length += id.Length + 1;
            length += 1;
            length += 3;
            length += 2;
            length += 2;
            length += 1;
            length += uidTypeName.Length + 1;

            length += name.Length + 1;
            length += sheetID.Length + 1;
            length += 8;
            length += inspectionName.Length + 1;
            length += detail.Length + 1;
            length += content.Length + 1;
            length += sheetTime.Length;
            length += remark.Length + 1;

            byte[] reqParams = new byte[length];
            int off = 0;

            Array.Copy(id, 0, reqParams, off, id.Length);
            reqParams[off + id.Length] = 0x00;
            off += id.Length + 1;

            reqParams[off] = inspection.Sex;
            off += 1;

            // Only the first three bytes of the birth encoding are sent, so ToYmdhmsBytes must
            // return at least three.
            Array.Copy(birth, 0, reqParams, off, 3);
            off += 3;

            // Because inspection is typed as DevInspection, these read the full int Height and
            // Weight, not the byte copies. Values above 32767 wrap when cast to Int16.
            Array.Copy(BitConverter.GetBytes((Int16)inspection.Height), 0, reqParams, off, 2);
            off += 2;

            Array.Copy(BitConverter.GetBytes((Int16)inspection.Weight), 0, reqParams, off, 2);
            off += 2;

            // Only the low byte of UidType is sent.
            reqParams[off] = (byte)(inspection.UidType & 0xFF);
            off += 1;

            Array.Copy(uidTypeName, 0, reqParams, off, uidTypeName.Length);
            reqParams[off + uidTypeName.Length] = 0x00;
            off += uidTypeName.Length + 1;

            Array.Copy(name, 0, reqParams, off, name.Length);
            reqParams[off + name.Length] = 0x00;
            off += name.Length + 1;

            Array.Copy(sheetID, 0, reqParams, off, sheetID.Length);
            reqParams[off + sheetID.Length] = 0x00;
            off += sheetID.Length + 1;

            // The inspection ID is written as all eight bytes of the ulong, in the host byte
            // order.
            Array.Copy(BitConverter.GetBytes(inspection.InspectionId), 0, reqParams, off, 8);
            off += 8;

            Array.Copy(inspectionName, 0, reqParams, off, inspectionName.Length);
            reqParams[off + inspectionName.Length] = 0x00;
            off += inspectionName.Length + 1;

            Array.Copy(detail, 0, reqParams, off, detail.Length);
            reqParams[off + detail.Length] = 0x00;
            off += detail.Length + 1;

            Array.Copy(content, 0, reqParams, off, content.Length);
            reqParams[off + content.Length] = 0x00;
            off += content.Length + 1;

            // The sheet time is copied at its full encoded length and, unlike the strings, gets no
            // terminator.
            Array.Copy(sheetTime, 0, reqParams, off, sheetTime.Length);
            off += sheetTime.Length;

            Array.Copy(remark, 0, reqParams, off, remark.Length);
            reqParams[off + remark.Length] = 0x00;
            off += remark.Length + 1;

            return new DataFrame(_cmd, reqParams);
        }
    }
}
