/*
 * Decodes an MVV upload into a DevMVVData, passes it to the context, and acknowledges with 0x01.
 * The layout is: a 6-byte sheet time, then a variable-length Uid, then a fixed tail.
 */
using System;
using Pfm680Driver.DevData;
using Pfm680Driver.Data;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevDataHandlerVer4
{
    class MvvDataHandlerVer1024 : BaseDevDataHandler
    {
        public MvvDataHandlerVer1024() : base(DataFrame.CMD_UPLOAD_MVV_DATA)
        { }

        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            byte[] reqParams = frame.Params;
          
            DevMVVData data = new DevMVVData(); 

            int off = 0;

            data.InspectionSheetTime = TimeUtils.ToTimestamp(reqParams, off);
            off += 6;

            int strLastIndex;

            data.Uid = StringUtils.FromBytes(reqParams, off, out strLastIndex);
            // Decoding resumes one byte past the index reported by FromBytes. If that index is 10,
            // the measurement time is at bytes 11–16, temperature at 17–18, MVV at 19–20, VT at
            // 21–22, RR at 23–24, pressure at 25–26 and humidity at 27.
            off = strLastIndex + 1;

            data.Time = TimeUtils.ToTimestamp(reqParams, off);
            off += 6;

            data.EnvTemperature = BitConverter.ToInt16(reqParams, off); ;
            off += 2;

            data.MVV = BitConverter.ToInt16(reqParams, off); ;
            off += 2;

            data.VT = BitConverter.ToInt16(reqParams, off); ;
            off += 2;

            data.RR = BitConverter.ToInt16(reqParams, off); ;
            off += 2;

            data.EnvBarometricPressure = BitConverter.ToInt16(reqParams, off); ;
            off += 2;

            data.EnvHumidity = reqParams[off] & 0xFF; ;
            off += 1;

            context.DevMvvDataReceived(data);

            return new DataFrame(_cmd, new byte[] { 0x01 });
        }        
    }
}
