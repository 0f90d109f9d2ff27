/*
 * Decodes an MVV/VC curve that arrives in a single frame. The frame holds a uid string, a 6-byte
 * inspection time, and then 16-bit samples. The handler passes the filled DevMvvAndVcCurve to the
 * context and always acknowledges with 0x01.
 */
using Pfm680Driver.DevData;
using System;
using Pfm680Driver.Data;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevDataHandlerVer2
{ 
    /// <summary>
    /// Mvv曲线数据处理(固件版本:1022)
    /// </summary>
    class MvvCurveHandlerVer1022 : BaseDevDataHandler
    {
        public MvvCurveHandlerVer1022()
            : base(DataFrame.CMD_UPLOAD_MVV_VC_CURVE)
        {
        }

        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            byte[] bytes = frame.Params;
            DevMvvAndVcCurve data = new DevMvvAndVcCurve();
            int offset = 0;
            int newOffset;
            data.Uid = StringUtils.FromBytes(bytes, offset, out newOffset);
            // Stepping one past newOffset skips the string's terminator to reach the time field.
            offset = newOffset + 1;
            data.InspectionTime = TimeUtils.ToTimestamp(bytes, offset);
            offset += 6;
            // Only whole pairs count, so 11 remaining bytes give 5 values.
            int valuesLength = (bytes.Length - offset) / 2;
            data.Values = new int[valuesLength];
            int index = 0;
            // The loop runs once per counted value, so an odd trailing byte is never read.
            for ( ; index < valuesLength; )
            {
                // BitConverter reads in the machine's byte order, unlike ConvertFromBytes in the
                // base class.
                data.Values[index++] = BitConverter.ToInt16(bytes, offset);
                offset += 2;
            }

            context.DevMvvAndVcCurveReceived(data);
            return new DataFrame(_cmd, new byte[] { 0x01 });
        }
    }
}
