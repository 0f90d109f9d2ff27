/*
 * Rebuilds an FVC curve that the device sends over several frames, each starting with a type byte.
 * The state between frames lives in the context under fixed keys. A type 4 frame stores the
 * inspection-sheet time, the uid and the test timestamp. Other nonzero types append 16-bit samples
 * to a temporary curve that is created on the first data frame. A type 0 frame removes the
 * temporary curve and hands it to DevFvcCurveReceived. Every frame, including an empty one, is
 * acknowledged with 0x01.
 */
using Pfm680Driver.DevData;
using System;
using Pfm680Driver.Data;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevDataHandlerVer4
{
    /// <summary>
    /// FVC曲线数据处理(固件版本:1024)
    /// </summary>
    class FvcCurveHandlerVer1024 : BaseDevDataHandler
    {
        private const string KEY_UID = "fvc_curve_uid";
        private const string KEY_TIMESTAMP = "fvc_curve_timestamp";
        private const string KEY_TEMP_CURVE = "fvc_curve_temp";
        private const string KEY_INSPECTIONSHEET_TIME = "fvc_inspectionsheet_time";
        private DevFvcCurve _value;
        public FvcCurveHandlerVer1024()
            : base(DataFrame.CMD_UPLOAD_FVC_CURVE)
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
            // These values are read back from the context on every call because each frame carries
            // only part of the curve.
            string uid = (string)context.Get(KEY_UID);
            long? timestamp = (long?)context.Get(KEY_TIMESTAMP);
            long? inspectionsheetTime = (long?)context.Get(KEY_INSPECTIONSHEET_TIME);
            DevFvcCurve curve = (DevFvcCurve)context.Get(KEY_TEMP_CURVE);

            if (type == 0x04) // First data curve packet (type == 4)
            {
                inspectionsheetTime = TimeUtils.ToTimestamp(frame.Params, 1);
                uid = StringUtils.FromBytes(frame.Params, 7);
                // The timestamp follows 1 type byte, 6 time bytes, the uid and its terminator, so
                // the uid "A1" puts it at offset 10.
                timestamp = TimeUtils.ToTimestamp(frame.Params, uid.Length + 8);
                context.Put(KEY_UID, uid);
                context.Put(KEY_TIMESTAMP, timestamp);
                context.Put(KEY_INSPECTIONSHEET_TIME, inspectionsheetTime);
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
                    curve = new DevFvcCurve();
                    curve.Uid = uid;
                    // The curve keeps the type of its first data frame, and the types of later
                    // frames are ignored.
                    curve.Type = type;
                    // These casts throw if no type 4 header was stored before the first data
                    // frame.
                    curve.Time = (long)timestamp;
                    curve.InspectionsheetTime = (long)inspectionsheetTime;
                    _value = null;
                    context.Put(KEY_TEMP_CURVE, curve);
                }

                // 初始化长度
                int valuesLength = (bytes.Length - 1) / 2;
                // Samples start after the type byte, so a 101-byte frame adds 50 values.
                int index = 0;
                if (curve.Values == null)
                {
                    curve.Values = new int[valuesLength];
                }
                else
                {
                    int[] old = curve.Values;
                    // The array grows by copying, so 100 stored values plus 50 new ones give 150,
                    // and filling resumes at index 100.
                    curve.Values = new int[old.Length + valuesLength];
                    old.CopyTo(curve.Values, 0);
                    index = old.Length;
                }

                // 追加数据(忽略类型)
                int offset = 1;
                for (; index < curve.Values.Length; index++)
                {
                    // Each sample is a low-byte-first signed pair decoded by the base helper.
                    curve.Values[index] = ConvertFromBytes(bytes[offset], bytes[offset + 1]);
                    offset += 2;
                }
            }

            // _value is set only by a type 0 frame that found a temporary curve, so a type 0 frame
            // with no curve delivers nothing.
            if (_value != null)
            {
                context.DevFvcCurveReceived(_value);
                // Clearing the field stops the same curve from being delivered on a later call.
                _value = null;
            }
            // 返回响应
            return result;
        }
    }
}
