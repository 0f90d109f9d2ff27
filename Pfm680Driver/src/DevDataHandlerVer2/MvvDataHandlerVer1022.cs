/*
 * Decodes one MVV result frame into a DevMVVData, passes it to context.DevMvvDataReceived and
 * returns a 0x01 acknowledgment under the same command code.
 */
using Pfm680Driver.DevData;
using System;
using Pfm680Driver.Data;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevDataHandlerVer2
{ 
    /// <summary>
    /// MVV数据处理(固件版本:1022)
    /// </summary>
    class MvvDataHandlerVer1022 : BaseDevDataHandler
    {
        public MvvDataHandlerVer1022()
            : base(DataFrame.CMD_UPLOAD_MVV_DATA)
        {
        }

        /// <summary>
        /// After the zero-terminated uid the layout is a 6-byte time, five 2-byte values and one
        /// humidity byte, 17 bytes in all, so a 4-byte uid needs at least 22 parameter bytes;
        /// anything after the humidity byte is ignored.
        /// </summary>
        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            byte[] bytes = frame.Params;
            DevMVVData data = new DevMVVData();
            int offset = 0;
            int newOffset;
            data.Uid = StringUtils.FromBytes(bytes, offset, out newOffset);
            offset = newOffset + 1;
            data.Time = TimeUtils.ToTimestamp(bytes, offset);
            offset += 6;
            // Unlike the FVC handlers, these fields are read with BitConverter.ToInt16, so the
            // sign comes from the Int16 itself.
            data.EnvTemperature = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.MVV = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.VT = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.RR = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.EnvBarometricPressure = BitConverter.ToInt16(bytes, offset);
            offset += 2;
            data.EnvHumidity = bytes[offset] & 0xff;
            offset++;

            // A receiver that throws here prevents the acknowledgment from being returned.
            context.DevMvvDataReceived(data);
            return new DataFrame(_cmd, new byte[] { 0x01 });
        }
    }
}
