/*
 * Decodes a VC upload into a DevVcData, passes it to the context, and acknowledges with 0x01. The
 * layout matches the MVV frame: a 6-byte sheet time, a variable-length Uid, then a fixed tail of
 * Int16 values and one humidity byte.
 */
using System;
using Pfm680Driver.DevData;
using Pfm680Driver.Data;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevDataHandlerVer4
{
    class VcDataHandlerVer1024 : BaseDevDataHandler
    {
        public VcDataHandlerVer1024() : base(DataFrame.CMD_UPLOAD_VC_DATA)
        { }

        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            byte[] reqParams = frame.Params;
          
            DevVcData data = new DevVcData();

            int off = 0;

            data.InspectionSheetTime = TimeUtils.ToTimestamp(reqParams, off);
            off += 6;

            int strLastIndex;

            data.Uid = StringUtils.FromBytes(reqParams, off, out strLastIndex);
            // Parsing continues one byte past the index FromBytes reports. If that index is 10,
            // the time is at 11–16, temperature at 17–18, VC at 19–20, VT at 21–22, IRV at 23–24,
            // ERV at 25–26, IC at 27–28, pressure at 29–30 and humidity at 31.
            off = strLastIndex + 1;

            data.Time = TimeUtils.ToTimestamp(reqParams, off);
            off += 6;

            data.EnvTemperature = BitConverter.ToInt16(reqParams, off); ;
            off += 2;

            data.VC = BitConverter.ToInt16(reqParams, off); ;
            off += 2;

            data.VT = BitConverter.ToInt16(reqParams, off); ;
            off += 2;

            data.IRV = BitConverter.ToInt16(reqParams, off); ;
            off += 2;

            data.ERV = BitConverter.ToInt16(reqParams, off); ;
            off += 2;

            data.IC = BitConverter.ToInt16(reqParams, off); ;
            off += 2;

            data.EnvBarometricPressure = BitConverter.ToInt16(reqParams, off); ;
            off += 2;

            data.EnvHumidity = reqParams[off] & 0xFF; ;
            off += 1;

            context.DevVcDataReceived(data);

            return new DataFrame(_cmd, new byte[] { 0x01 });
        }        
    }
}
