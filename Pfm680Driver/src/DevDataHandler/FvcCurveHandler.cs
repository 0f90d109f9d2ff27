/*
 * Assembles an FVC curve sent over several frames and reports it once complete. A type 0x04 frame
 * stores the UID and timestamp in the context. Each later data frame appends its 2-byte values to
 * a pending curve, which is also kept in the context. A type 0x00 frame hands the pending curve to
 * DevFvcCurveReceived and drops it. The state lives in the context because Consume makes a new
 * handler for every frame.
 */
using System;
using System.Collections.Generic;

namespace Pfm680Driver.DevDataHandler
{
    //接收数据包：
    //TYPE(1B)	流速()	容积()	流速()	容积()	…	流速()	容积()
    //其中TYPE
    //TYP = 0x04时，流速域：UID避雷，4字节；容积域：同步时间戳，6字节
    //TYP = 0x00时，流速域，容积域均写成：0xFFFF
    //TYP ≠ 0xFF 且 TYP ≠ 0x04时，流速域每点扩大100倍，范围限制在0~10.00
    internal class FvcCurveHandler : BaseDevDataHandler
    {
        private const string KEY_UID = "fvc_curve_uid";
        private const string KEY_TIMESTAMP = "fvc_curve_timestamp";
        private const string KEY_TEMP_CURVE = "fvc_curve_temp";
        private DevData.DevFvcCurve _value;

        public FvcCurveHandler() : base(Data.DataFrame.CMD_UPLOAD_FVC_CURVE)
        {

        }


        public override Data.DataFrame Handle(Data.DataFrame frame, Pfm680Context context)
        {
            // Every frame is answered with 0x01, including empty ones.
            Data.DataFrame result = new Data.DataFrame(_cmd, new byte[] { 0x01 });

            if (frame.ParamsLength == 0)
            {
                return result;
            }

            byte[] body = frame.Params;
            byte type = body[0];

            string uid = (string)context.Get(KEY_UID);
            long? timestamp = (long?)context.Get(KEY_TIMESTAMP);

            DevData.DevFvcCurve pendingCurve = (DevData.DevFvcCurve)context.Get(KEY_TEMP_CURVE);


            if (type == 0x04)
            {
                uid = StringUtils.FromBytes(frame.Params, 1);

                // The timestamp starts after the type byte, the UID and one more byte, hence an
                // offset of UID length + 2.
                timestamp = TimeUtils.ToTimestamp(frame.Params, uid.Length + 2);
                context.Put(KEY_UID, uid);
                context.Put(KEY_TIMESTAMP, timestamp);

            }
            else if (type == 0x00)
            {
                // An end marker with no pending curve leaves _value null, so nothing is reported.
                // The UID and timestamp keys are not removed, so a later curve sent without a
                // header reuses them.
                _value = pendingCurve;

                pendingCurve = null;
                context.Remove(KEY_TEMP_CURVE);
            }
            else
            {
                if (pendingCurve == null)
                {
                    pendingCurve = new DevData.DevFvcCurve();
                    pendingCurve.Uid = uid;
                    // The curve's type comes from its first data frame; later chunks are appended
                    // to the same curve whatever their type.
                    pendingCurve.Type = type;

                    // This needs an earlier header frame. Without a stored timestamp, .Value
                    // throws InvalidOperationException, which Consume treats as a malformed frame.
                    pendingCurve.Time = timestamp.Value;

                    _value = null;

                    context.Put(KEY_TEMP_CURVE, pendingCurve);

                }

                // Counts the pairs after the type byte; a 9-byte body adds 4 values, and with an
                // even length the last byte is ignored.
                int curveSize = (body.Length - 1) / 2;

                int old;
                if (pendingCurve.Values == null)
                {
                    pendingCurve.Values = new int[curveSize];
                    old = 0;
                }
                else
                {
                    // Grows by copying into a larger array, keeping earlier chunks first.
                    int[] oldValues = pendingCurve.Values;
                    pendingCurve.Values = new int[oldValues.Length + curveSize];
                    oldValues.CopyTo(pendingCurve.Values, 0);
                    old = oldValues.Length;
                }

                int byteOffset = 1;
                for (int i = old; i < pendingCurve.Values.Length; i++)
                {
                    pendingCurve.Values[i] = ConvertFromBytes(body[byteOffset], body[byteOffset + 1]);
                    byteOffset += 2;
                }


            }


            if (_value != null)
            {
                context.DevFvcCurveReceived(_value);
                _value = null;
            }


            return result;
        }

    }
}
