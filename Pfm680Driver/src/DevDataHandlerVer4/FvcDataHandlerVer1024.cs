/*
 * Decodes a firmware-1024 FVC result frame into a DevFvcData, including the inspection sheet time
 * that the 1022 layout lacks, reports it to the context and acknowledges it. Handle reads the
 * sheet time first, then the zero-terminated uid, then the same field sequence as the 1022 handler
 * with a running offset, so every later field sits 6 bytes further on than in that layout.
 */
using Pfm680Driver.DevData;
using System;
using Pfm680Driver.Data;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevDataHandlerVer4
{
    /// <summary>
    /// FVC数据处理(固件版本:1024)
    /// </summary>
    class FvcDataHandlerVer1024 : BaseDevDataHandler
    {
        public FvcDataHandlerVer1024()
            : base(DataFrame.CMD_UPLOAD_FVC_DATA)
        {
        }


        /// <summary>
        /// The frame needs 6 + uid bytes + 1 + 46 bytes, so a 4-byte uid needs at least 57. Shorter
        /// frames throw from indexing or BitConverter before any notification, and bytes after FEV6
        /// are ignored.
        /// </summary>
        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            byte[] bytes = frame.Params;
            int offset = 0;
            DevFvcData data = new DevFvcData();

            // Firmware 1024 prefixes the FVC frame with a 6-byte sheet time; the rest matches the
            // 1022 layout.
            data.InspectionSheetTime = TimeUtils.ToTimestamp(bytes, offset);
            offset += 6;

            int newOffset;
            // The uid starts at byte 6, after the sheet time, and newOffset is used as an absolute
            // index into bytes, so the terminator skip works the same as in the 1022 layout.
            data.Uid = StringUtils.FromBytes(bytes, offset, out newOffset);
            offset = newOffset + 1;
            data.Time = TimeUtils.ToTimestamp(bytes, offset);
            offset += 6;
            // The fifteen 2-byte values from EnvTemperature to EnvBarometricPressure must stay in
            // this order, matching the 1022 handler field for field.
            data.EnvTemperature = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.PEF = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.FEV1 = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.FVC = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.FEV1pFVC = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.FEF25 = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.FEF50 = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.FEF75 = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.FEVd5 = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.MMEF = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.EV = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.PIF = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.FIF50 = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.FIC = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.EnvBarometricPressure = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.EnvHumidity = bytes[offset] & 0xff;
            offset++;
            data.ExtrapolatedZeroPointTime = bytes[offset] & 0xff;
            offset++;
            // This field is read with BitConverter, so it follows host byte order.
            data.PeekExpiratoryFlowTime = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.ForceExpiratoryStart = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.ForceExpiratoryEnd = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;
            data.FEV6 = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
            offset += 2;

            // Every decoded frame is acknowledged with 0x01 under the same command code.
            context.DevFvcDataReceived(data);
            return new DataFrame(_cmd, new byte[] { 0x01 });
        }
    }
}
