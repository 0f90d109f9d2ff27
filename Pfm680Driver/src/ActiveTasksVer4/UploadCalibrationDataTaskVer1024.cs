/*
 * Fetches calibration records from the device, each followed by its calibration curve, in the
 * fixed order current, last, tris-flow, limited to the kinds flagged in the constructor. DoRun
 * sends one request per step and waits. DoHandleFrame reads the flag byte at parameter index 1 to
 * store a record, append curve points over several replies, or advance to the next kind. PreTask
 * refuses to start when the context already shows a lock. PostTask copies the collected records
 * into public data types and passes them to the success callback, with null for each missing
 * record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pfm680Driver.DevCommand;
using Pfm680Driver.Data;
using Pfm680Driver.DevData;

namespace Pfm680Driver.ActiveTasksVer4
{
    class UploadCalibrationDataTaskVer1024 : Pfm680Driver.ActiveTasks.BaseActiveTask
    {
        /// <summary>
        /// These are values of the flag byte at parameter index 1. A record is decoded only when
        /// the flag is 2. In a curve reply, 1 carries points with more to follow, 0 ends the curve,
        /// and any other value makes extractCurve return null, discarding points already collected.
        /// </summary>
        private const int UPLOAD_STATE_LINE_END = 0;
        private const int UPLOAD_STATE_LINE_UPLOADING = 1;
        private const int UPLOAD_STATE_CALIBRATION_DATA = 2;
        private const int UPLOAD_STATE_EMPTY = 3;

        /// <summary>
        /// The list holds the requested kinds in fixed order. When no known flag is set it stays
        /// empty, so the first DoRun releases the task at once and PostTask receives no records.
        /// </summary>
        List<Pfm680Driver.ActiveTasks.CalibrationType> _typeList;
        public UploadCalibrationDataTaskVer1024(Pfm680Driver.ActiveTasks.CalibrationType type)
        {
            _typeList = new List<ActiveTasks.CalibrationType>(3);
            // (type | flag) == type holds when every bit of the flag is already in type. For a
            // value combining current and tris-flow, the list becomes [current, tris-flow] and
            // last is left out.
            if ((type | Pfm680Driver.ActiveTasks.CalibrationType.TYPE_CURRENT) == type)
            {
                _typeList.Add(Pfm680Driver.ActiveTasks.CalibrationType.TYPE_CURRENT);
            }
            if ((type | Pfm680Driver.ActiveTasks.CalibrationType.TYPE_LAST) == type)
            {
                _typeList.Add(Pfm680Driver.ActiveTasks.CalibrationType.TYPE_LAST);
            }
            if ((type | Pfm680Driver.ActiveTasks.CalibrationType.TYPE_TRIS_FLOW) == type)
            {
                _typeList.Add(Pfm680Driver.ActiveTasks.CalibrationType.TYPE_TRIS_FLOW);
            }

        }
        /// <summary>
        /// 成功回调
        /// </summary>
        public Pfm680Driver.ActiveTasks.UploadCalibrationSuccessHandler SuccessCallback { get; set; }
        /// <summary>
        /// 错误回调
        /// </summary>
        public Pfm680Driver.ActiveTasks.ActiveTaskErrorHandler<object> ErrorCallback { get; set; }
        


        /// <summary>
        /// _typeIndex selects the kind being fetched. _uploadCurve tells whether that kind's record
        /// (false) or its curve (true) is requested next; DoRun reads both to choose the command,
        /// and DoHandleFrame advances them.
        /// </summary>
        private int _typeIndex = 0;
        private bool _uploadCurve = false;
        protected override void DoRun(Pfm680Context context)
        {
            // Once every kind is done, ReleaseTask moves to the release step, so PostTask runs
            // only after the release reply.
            if (_typeIndex >= _typeList.Count())
            {
                //已经全部上传完毕
                this.ReleaseTask(context);
                return;
            }

            UploadCalibrationDataCommand cmd = null;
            // Each pairing of kind and _uploadCurve maps to one of the six command models.
            switch (_typeList[_typeIndex])
            {
                case ActiveTasks.CalibrationType.TYPE_CURRENT:
                    if (!_uploadCurve)
                    {
                        cmd = new UploadCalibrationDataCommand(UploadCalibrationDataCommand.MODEL_CURRENT_CALIBRATION_DATA);
                    }
                    else
                    {
                        cmd = new UploadCalibrationDataCommand(UploadCalibrationDataCommand.MODEL_CURRENT_CALIBRATION_CURVE);
                    }

                    break;
                case ActiveTasks.CalibrationType.TYPE_LAST:
                    if (!_uploadCurve)
                    {
                        cmd = new UploadCalibrationDataCommand(UploadCalibrationDataCommand.MODEL_LAST_CALIBRATION_DATA);
                    }
                    else
                    {
                        cmd = new UploadCalibrationDataCommand(UploadCalibrationDataCommand.MODEL_LAST_CALIBRATION_CURVE);
                    }
                    break;
                case ActiveTasks.CalibrationType.TYPE_TRIS_FLOW:
                    if (!_uploadCurve)
                    {
                        cmd = new UploadCalibrationDataCommand(UploadCalibrationDataCommand.MODEL_TRIS_FLOW_CALIBRATION_DATA);
                    }
                    else
                    {
                        cmd = new UploadCalibrationDataCommand(UploadCalibrationDataCommand.MODEL_TRIS_FLOW_CALIBRATION_CURVE);
                    }
                    break;
            }
            if (cmd != null)
            {
                RequestWait();
                context.Send(cmd);
            }
        }

        /// <summary>
        /// A record reply with flag 2 is stored, and its curve is requested next. A record reply
        /// with any other flag means there is no record, so the kind is skipped without asking for
        /// its curve. A curve reply appends its points, and any flag other than 1 finishes that
        /// kind. Example with only current requested: a record reply (flag 2), then a curve reply
        /// (flag 1, 10 points), then one with flag 0 leave a 10-point curve and _typeIndex 1, after
        /// which DoRun releases the task.
        /// </summary>
        protected override bool DoHandleFrame(DataFrame frame, Pfm680Context context)
        {
            if (frame.Cmd != DataFrame.CMD_UPLOAD_CALIBRATION_DATA)
                return false;
            // The flag is read before any decoding, so every reply with this code must carry at
            // least two parameter bytes.
            byte flag = frame.Params[1];
            switch (_typeList[_typeIndex])
            {
                case ActiveTasks.CalibrationType.TYPE_CURRENT:
                    if (!_uploadCurve)
                    {
                        _currentData = extractCalibrationData(frame, context);
                        if (_currentData != null)
                        {
                            _uploadCurve = true;
                        }
                        else
                        {
                            _typeIndex++;
                        }
                    }
                    else
                    {
                        _currentCurve = extractCurve(frame, context, _currentCurve);
                        if (flag != 1)
                        {
                            _uploadCurve = false;
                            _typeIndex++;
                        }
                    }
                    break;
                case ActiveTasks.CalibrationType.TYPE_LAST:
                    if (!_uploadCurve)
                    {
                        _lastData = extractCalibrationData(frame, context);
                        if (_lastData != null)
                        {
                            _uploadCurve = true;
                        }
                        else
                        {
                            _typeIndex++;
                        }
                    }
                    else
                    {
                        _lastCurve = extractCurve(frame, context, _lastCurve);
                        if (flag != 1)
                        {
                            _uploadCurve = false;
                            _typeIndex++;
                        }
                    }
                    break;
                case ActiveTasks.CalibrationType.TYPE_TRIS_FLOW:
                    if (!_uploadCurve)
                    {
                        _trisData = extractTrisFlowCalibrationData(frame, context);
                        if (_trisData != null)
                        {
                            _uploadCurve = true;
                        }
                        else
                        {
                            _typeIndex++;
                        }
                    }
                    else
                    {
                        _trisCurve = extractCurve(frame, context, _trisCurve);
                        if (flag != 1)
                        {
                            _uploadCurve = false;
                            _typeIndex++;
                        }
                    }
                    break;
            }


            // Clearing the wait instead of calling ReleaseTask keeps the task in the run step, so
            // the next Run sends the following request through DoRun.
            ReleaseWait();


            return true;
        }

        /// <summary>
        /// When the context already reports a lock, the error is recorded and ReleaseTask, called
        /// from the not-started state, jumps straight to post-task. No lock or release command is
        /// then sent, and the error callback fires on the next Run.
        /// </summary>
        protected override void PreTask(Pfm680Context context)
        {
            if (context.IsDeviceLocked)
            {
                ResponseError(ActiveTasks.ActiveTaskErrorCode.ERRCODE_DEVICE_IS_LOCKED,
                    "device is busy or some task is running");
                //直接响应结果
                this.ReleaseTask(context);
            }
        }
        protected override void PostTask(ActiveTasks.ActiveTaskErrorCode errcode, string message, Pfm680Context context)
        {
            // A stored error reports only the error, even when some records were already
            // collected.
            if (errcode != ActiveTasks.ActiveTaskErrorCode.ERRCODE_OK)
            {
                if (this.ErrorCallback != null)
                {
                    this.ErrorCallback(errcode, message, null);
                }
                return;
            }
            // A record is null when its kind was not requested or the device reported none. A
            // curve becomes an empty array when no points arrived, for example when the first
            // curve reply had flag 0. The volume arrays are shared by reference, not copied.
            Data.CalibrationData currentData = _currentData == null ? null : new CalibrationData();
            if (currentData != null)
            {
                currentData.EnvTemperature = _currentData.EnvTemperature;
                currentData.EnvHumidity = _currentData.EnvHumidity;
                currentData.EnvBarometricPressure = _currentData.EnvBarometricPressure;
                currentData.CalibrationCylinderVolume = _currentData.CalibrationCylinderVolume;
                currentData.Time = _currentData.Time;
                currentData.ExpirationVolumeAverage = _currentData.ExpirationVolumeAverage;
                currentData.InspirationVolumeAverate = _currentData.InspirationVolumeAverate;
                currentData.ExpirationVolumes = _currentData.ExpirationVolumes;
                currentData.InspirationVolumes = _currentData.InspirationVolumes;
                currentData.Curve = _currentCurve == null ? new int[0] : _currentCurve.Values;
            }

            Data.CalibrationData lastData = _lastData == null ? null : new CalibrationData();
            if (lastData != null)
            {
                lastData.EnvTemperature = _lastData.EnvTemperature;
                lastData.EnvHumidity = _lastData.EnvHumidity;
                lastData.EnvBarometricPressure = _lastData.EnvBarometricPressure;
                lastData.CalibrationCylinderVolume = _lastData.CalibrationCylinderVolume;
                lastData.Time = _lastData.Time;
                lastData.ExpirationVolumeAverage = _lastData.ExpirationVolumeAverage;
                lastData.InspirationVolumeAverate = _lastData.InspirationVolumeAverate;
                lastData.ExpirationVolumes = _lastData.ExpirationVolumes;
                lastData.InspirationVolumes = _lastData.InspirationVolumes;
                lastData.Curve = _lastCurve == null ? new int[0] : _lastCurve.Values;
            }

            Data.TrisFlowCalibrationData trisFlowData = _trisData == null ? null : new TrisFlowCalibrationData();
            if (trisFlowData != null)
            {
                trisFlowData.EnvTemperature = _trisData.EnvTemperature;
                trisFlowData.EnvHumidity = _trisData.EnvHumidity;
                trisFlowData.EnvBarometricPressure = _trisData.EnvBarometricPressure;
                trisFlowData.CalibrationCylinderVolume = _trisData.CalibrationCylinderVolume;
                trisFlowData.Time = _trisData.Time;
                trisFlowData.LowExpirationVolumeAverage = _trisData.LowExpirationVolumeAverage;
                trisFlowData.LowInspirationVolumeAverage = _trisData.LowInspirationVolumeAverage;
                trisFlowData.MiddleExpirationVolumeAverage = _trisData.MiddleExpirationVolumeAverage;
                trisFlowData.MiddleInspirationVolumeAverage = _trisData.MiddleInspirationVolumeAverage;
                trisFlowData.HightExpirationVolumeAverage = _trisData.HightExpirationVolumeAverage;
                trisFlowData.HightInspirationVolumeAverage = _trisData.HightInspirationVolumeAverage;
                trisFlowData.ExpirationVolumes = _trisData.ExpirationVolumes;
                trisFlowData.InspirationVolumes = _trisData.InspirationVolumes;
                trisFlowData.Curve = _trisCurve == null ? new int[0] : _trisCurve.Values;
                trisFlowData.CheckResultType = _trisData.CheckResultType;
            }
            

            if (this.SuccessCallback != null)
            {
                // The callback takes last before current, although current is fetched first.
                this.SuccessCallback(lastData, currentData, trisFlowData);
            }

            
        }

        #region 内部方法
        /// <summary>
        /// After the two header bytes come temperature (2 bytes) at offset 2, humidity (1) at 4,
        /// pressure (2) at 5, cylinder volume (1) at 7 and a 6-byte time at 8. Expiration and
        /// inspiration averages follow at 14 and 16, then three inspiration and three expiration
        /// volumes of 2 bytes each from 18, ending at offset 30. The 2-byte fields use host byte
        /// order, and the raw parameters are also printed in hex to the console.
        /// </summary>
        private DevCalibrationData extractCalibrationData(DataFrame frame, Pfm680Context context)
        {
            
            byte flag = frame.Params[1];

            if (flag != UPLOAD_STATE_CALIBRATION_DATA)
            {
                return null;
            }
            Console.WriteLine("received:");
           for(int i = 0; i < frame.ParamsLength; i++)
            {
                Console.Write("{0:x2} ", frame.Params[i]);
            }
            Console.WriteLine();

            DevCalibrationData calibrationData = new DevCalibrationData();
            int offset = 2;
            
            calibrationData.EnvTemperature = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.EnvHumidity = frame.Params[offset] & 0xFF;
            offset++;
            calibrationData.EnvBarometricPressure = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.CalibrationCylinderVolume = frame.Params[offset] & 0xFF;
            offset++;

            calibrationData.Time = DevDataHandler.TimeUtils.ToTimestamp(frame.Params, offset);
            offset += 6;

            calibrationData.ExpirationVolumeAverage = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.InspirationVolumeAverate = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;

            calibrationData.InspirationVolumes = new int[3];
            calibrationData.ExpirationVolumes = new int[3];


            calibrationData.InspirationVolumes[0] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.InspirationVolumes[1] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.InspirationVolumes[2] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.ExpirationVolumes[0] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.ExpirationVolumes[1] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.ExpirationVolumes[2] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;


            return calibrationData;
            
        }



        /// <summary>
        /// The header is the same as the plain record up to the time. Then come six 2-byte averages
        /// from offset 14 (low, middle, high, each expiration before inspiration), nine inspiration
        /// volumes from 26, nine expiration volumes from 44 and a result byte at 62, so 63
        /// parameter bytes are read.
        /// </summary>
        private DevCalibrationTrisFlowData extractTrisFlowCalibrationData(DataFrame frame, Pfm680Context context)
        {
            

            byte flag = frame.Params[1];

            if (flag != UPLOAD_STATE_CALIBRATION_DATA)
            {
                return null;
            }

            DevCalibrationTrisFlowData calibrationData = new DevCalibrationTrisFlowData();
            int offset = 2;

            calibrationData.EnvTemperature = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.EnvHumidity = frame.Params[offset] & 0xFF;
            offset++;
            calibrationData.EnvBarometricPressure = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.CalibrationCylinderVolume = frame.Params[offset] & 0xFF;
            offset++;

            calibrationData.Time = DevDataHandler.TimeUtils.ToTimestamp(frame.Params, offset);
            offset += 6;

            calibrationData.LowExpirationVolumeAverage = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.LowInspirationVolumeAverage = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.MiddleExpirationVolumeAverage = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.MiddleInspirationVolumeAverage = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.HightExpirationVolumeAverage = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.HightInspirationVolumeAverage = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;

            calibrationData.InspirationVolumes = new int[9];
            calibrationData.ExpirationVolumes = new int[9];

            calibrationData.InspirationVolumes[0] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.InspirationVolumes[1] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.InspirationVolumes[2] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.InspirationVolumes[3] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.InspirationVolumes[4] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.InspirationVolumes[5] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.InspirationVolumes[6] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.InspirationVolumes[7] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.InspirationVolumes[8] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;


            calibrationData.ExpirationVolumes[0] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.ExpirationVolumes[1] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.ExpirationVolumes[2] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.ExpirationVolumes[3] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.ExpirationVolumes[4] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.ExpirationVolumes[5] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.ExpirationVolumes[6] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.ExpirationVolumes[7] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;
            calibrationData.ExpirationVolumes[8] = BitConverter.ToInt16(frame.Params, offset);
            offset += 2;

            calibrationData.CheckResultType = frame.Params[offset] & 0xFF;
            offset++;


            return calibrationData;
            
        }

        /// <summary>
        /// For flag 1, the 2-byte values after the two header bytes are appended to the existing
        /// curve. With 3 stored points and ParamsLength 9, count is (9-2)/2 = 3, so a 6-element
        /// array is built that keeps the old 3 and reads new values at offsets 2, 4 and 6; the odd
        /// trailing byte is ignored. Flag 0 returns the curve unchanged, possibly null, and any
        /// other flag returns null.
        /// </summary>
        private DevCalibrationCurve extractCurve(DataFrame frame, Pfm680Context context, DevCalibrationCurve curve)
        {
            byte flag = frame.Params[1];


            switch (flag)
            {
                case UPLOAD_STATE_LINE_UPLOADING:
                    int count = (frame.ParamsLength - 2) / 2;
                    if (curve == null)
                    {
                        curve = new DevCalibrationCurve();
                        curve.Values = new int[0];
                    }
                    int[] values = curve.Values;
                    curve.Values = new int[curve.Values.Length + count];
                    int offset = 2;
                    for (int i = 0; i < curve.Values.Length; i++)
                    {
                        if (i < values.Length)
                        {
                            curve.Values[i] = values[i];
                        }
                        else
                        {
                            curve.Values[i] = BitConverter.ToInt16(frame.Params, offset);
                            offset += 2;
                        }
                    }

                    return curve;
                case UPLOAD_STATE_LINE_END:

                    return curve;

            }

            return null;
        }
        #endregion


        #region 任务状态数据
        /// <summary>
        /// DoHandleFrame fills these fields while the task runs, and PostTask reads them. They
        /// start null and stay null for kinds that were not requested or not reported.
        /// </summary>
        private DevCalibrationData _currentData;

        private DevCalibrationCurve _currentCurve;

        private DevCalibrationData _lastData;

        private DevCalibrationCurve _lastCurve;

        private DevCalibrationTrisFlowData _trisData;

        private DevCalibrationCurve _trisCurve;
        #endregion


    }
}
