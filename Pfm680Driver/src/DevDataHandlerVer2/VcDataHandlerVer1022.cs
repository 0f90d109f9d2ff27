/*
 * Decodes one VC result frame into a DevVcData, hands it to context.DevVcDataReceived and returns
 * a 0x01 acknowledgment. It follows the same uid, time and BitConverter reading pattern as the MVV
 * handler, with seven 16-bit fields instead of five.
 */
using Pfm680Driver.DevData;
using System;
using Pfm680Driver.Data;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevDataHandlerVer2
{
    /// <summary>
    /// VC数据处理(固件版本:1022)
    /// </summary>
    class VcDataHandlerVer1022 : BaseDevDataHandler
    {
        public VcDataHandlerVer1022()
            : base(DataFrame.CMD_UPLOAD_VC_DATA)
        {
        }

        /// <summary>
        /// After the uid terminator the fixed part is 6 + 14 + 1 = 21 bytes, so a 3-byte uid needs
        /// at least 3 + 1 + 21 = 25 parameter bytes; a shorter frame throws before the context is
        /// told, and trailing bytes are ignored.
        /// </summary>
        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            byte[] bytes = frame.Params;
            DevVcData data = new DevVcData();
            int offset = 0;
            int newOffset;
            data.Uid = StringUtils.FromBytes(bytes, offset, out newOffset);
            offset = newOffset + 1;
            data.Time = TimeUtils.ToTimestamp(bytes, offset);
            offset += 6;
            // Each measurement is a 16-bit value read with BitConverter, followed by a single
            // humidity byte.
            data.EnvTemperature = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.VC = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.VT = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.IRV = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.ERV = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.IC = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.EnvBarometricPressure = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.EnvHumidity = bytes[offset] & 0xff;
            offset++;

            // A receiver that throws here prevents the acknowledgment from being returned.
            context.DevVcDataReceived(data);
            return new DataFrame(_cmd, new byte[] { 0x01 });
        }
    }
}
