/*
 * Rebuilds an MVV or VC curve sent over several frames, each starting with a type byte. The
 * partial state is kept in the context under keys separate from the FVC handler's. A type 4 header
 * stores an inspection time at offset 1, the uid at offset 7, and a creation time after the uid's
 * terminator. Other nonzero types append signed 16-bit samples to a temporary curve that the first
 * data frame creates. A type 0 frame ends the sequence, removes the temporary curve, and passes it
 * to DevMvvAndVcCurveReceived. Every frame, including an empty one, is answered with 0x01.
 */
using Pfm680Driver.DevData;
using System;
using Pfm680Driver.Data;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevDataHandlerVer5
{ 
    /// <summary>
    /// MVV曲线数据处理(固件版本:1025)
    /// </summary>
    class MvvAndVcCurveHandlerVer1025 : BaseDevDataHandler
    {

        private const string KEY_UID = "curve_uid";
        private const string KEY_CREATE_TIMESTAMP = "curve_create_timestamp";
        private const string KEY_INSPECTION_TIMESTAMP = "curve_inspection_timestamp";
        private const string KEY_TEMP_CURVE = "curve_temp";
        private DevMvvAndVcCurve _value;
        public MvvAndVcCurveHandlerVer1025()
            : base(DataFrame.CMD_UPLOAD_MVV_VC_CURVE)
        {
        }

        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            DataFrame result = new DataFrame(_cmd, new byte[] { 0x01 });

            if (frame.ParamsLength == 0)
            {
                return result;
            }
            byte[] bytes = frame.Params;
            byte type = bytes[0];
            // Earlier frames left these values in the context, and a header frame overwrites them.
            string uid = (string)context.Get(KEY_UID);
            long? inspectionTimestamp = (long?)context.Get(KEY_INSPECTION_TIMESTAMP);
            long? createTimestamp = (long?)context.Get(KEY_CREATE_TIMESTAMP);
            DevMvvAndVcCurve curve = (DevMvvAndVcCurve)context.Get(KEY_TEMP_CURVE);

            if (type == 0x04) // First data curve packet (type == 4)
            {
                inspectionTimestamp = TimeUtils.ToTimestamp(frame.Params, 1);
                uid = StringUtils.FromBytes(frame.Params, 7);
                // The creation time starts after 1 type byte, 6 time bytes, the uid and one
                // terminator, so the uid "AB12" puts it at offset 12.
                createTimestamp = TimeUtils.ToTimestamp(frame.Params, uid.Length + 8);
                context.Put(KEY_UID, uid);
                context.Put(KEY_CREATE_TIMESTAMP , createTimestamp);
                context.Put(KEY_INSPECTION_TIMESTAMP, inspectionTimestamp);
            }
            else if (type == 0x00) // Last data curve packet (type == 0)
            {
                _value = curve;
                curve = null;
                context.Remove(KEY_TEMP_CURVE);
            }
            else
            {
                if (curve == null) // 创建临时曲线对象
                {
                    curve = new DevMvvAndVcCurve();
                    curve.Uid = uid;
                    // The type comes from the first data frame after the header, and later data
                    // frames do not change it.
                    curve.Type = type;
                    // Both casts throw if no header frame stored the timestamps before data
                    // arrived.
                    curve.InspectionTime = (long)inspectionTimestamp;
                    curve.CreateTime = (long)createTimestamp;
                    _value = null;
                    context.Put(KEY_TEMP_CURVE, curve);
                }

                // 初始化长度
                int valuesLength = (bytes.Length - 1) / 2;
                // Each data frame supplies (length - 1) / 2 samples, and an odd final byte is
                // dropped.
                int index = 0;
                if (curve.Values == null)
                {
                    curve.Values = new int[valuesLength];
                }
                else
                {
                    int[] old = curve.Values;
                    // The old samples are copied to the front of a larger array, so 40 stored plus
                    // 30 new give 70, filled from index 40.
                    curve.Values = new int[old.Length + valuesLength];
                    old.CopyTo(curve.Values, 0);
                    index = old.Length;
                }

                // 追加数据(忽略类型)
                int offset = 1;
                for (; index < curve.Values.Length; index++)
                {
                    // Samples are low-byte-first signed pairs, so bytes 0x10 0x00 decode to 16.
                    curve.Values[index] = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
                    offset += 2;
                }
            }

            // Delivery happens only when a type 0 frame found a temporary curve.
            if (_value != null)
            {
                context.DevMvvAndVcCurveReceived(_value);
                // Resetting the field prevents a second delivery of the same curve.
                _value = null;
            }
            // 返回响应
            return result;
        }
    }
}
