/*
 * Reads one or more kinds of calibration record from the device, one request and reply at a time,
 * and hands the results to a success callback. The selected kinds go into _typeList, and
 * _typeIndex plus _uploadCurve act as a cursor over it. For each kind DoRun first asks for the
 * data record and, if one is parsed, then asks repeatedly for curve chunks until a reply's mode
 * byte is no longer "uploading". DoHandleFrame parses each reply, moves the cursor and releases
 * the wait, so the next DoRun sends the following request or, past the last kind, ends the task.
 * PostTask copies the collected device objects into CalibrationData and TrisFlowCalibrationData
 * results.
 */
using System;
using System.Collections.Generic;
using Pfm680Driver.DevDataHandler;
using Pfm680Driver.DevCommand;
using Pfm680Driver.Data;
using Pfm680Driver.DevData;
using System.Linq;

namespace Pfm680Driver.ActiveTasks {
	internal class UploadCalibrationDataTask : BaseActiveTask {

        /// <summary>
        /// Values of the mode byte Params[1] in an upload reply: 0 closes a curve, 1 carries a
        /// curve chunk and 2 carries a data record.
        /// </summary>
        private const int UPLOAD_STATE_LINE_END = 0;
        private const int UPLOAD_STATE_LINE_UPLOADING = 1;
		private const int UPLOAD_STATE_CALIBRATION_DATA = 2;
		private const int UPLOAD_STATE_EMPTY = 3;

        /// <summary>
        /// Selected calibration kinds, always in the order current, last, tris-flow, whatever order
        /// the flags were combined in.
        /// </summary>
        private List<CalibrationType> _typeList;
		/// <summary>
		/// Position in _typeList of the kind now being fetched; once it reaches the list count,
		/// DoRun ends the task.
		/// </summary>
		private int _typeIndex;

		/// <summary>
		/// False while the data record of the current kind is awaited, true while its curve chunks
		/// are being collected.
		/// </summary>
		private bool _uploadCurve;
		private DevCalibrationData _currentData;
		private DevCalibrationCurve _currentCurve;
		private DevCalibrationData _lastData;
		private DevCalibrationCurve _lastCurve;
        private DevCalibrationTrisFlowData _trisData;
        private DevCalibrationCurve _trisCurve;

        /// <summary>
        /// (type | X) == type holds only when every bit of X is already set in type. For example,
        /// TYPE_CURRENT | TYPE_TRIS_FLOW gives the list [TYPE_CURRENT, TYPE_TRIS_FLOW]. A value
        /// with none of the three flags leaves the list empty.
        /// </summary>
        public UploadCalibrationDataTask(CalibrationType type) {
            _typeList = new List<CalibrationType>(3);
            if ((type | CalibrationType.TYPE_CURRENT) == type) {
                _typeList.Add(CalibrationType.TYPE_CURRENT);
            }
            if ((type | CalibrationType.TYPE_LAST) == type) {
                _typeList.Add(CalibrationType.TYPE_LAST);
            }
            if ((type | CalibrationType.TYPE_TRIS_FLOW) == type) {
                _typeList.Add(CalibrationType.TYPE_TRIS_FLOW);
            }
        }

        public UploadCalibrationSuccessHandler SuccessCallback { get; set; }
        public ActiveTaskErrorHandler<object> ErrorCallback { get; set; }

        protected override void DoRun(Pfm680Context context) {
			// With an empty list this branch runs on the first call, so no frame is ever sent.
			if (_typeIndex >= _typeList.Count()) {
				ReleaseTask (context);
				return;
			}
			DataFrame df = null;
			// The request mode depends on the kind and on the phase: the data record first, then
			// the curve.
			switch (_typeList[_typeIndex]) {
			case CalibrationType.TYPE_CURRENT:
				if (!_uploadCurve) {
					df = new UploadCalibrationDataCommand (UploadCalibrationDataCommand.MODEL_CURRENT_CALIBRATION_DATA);
				} else {
					df = new UploadCalibrationDataCommand (UploadCalibrationDataCommand.MODEL_CURRENT_CALIBRATION_CURVE);
				}
				break;
			case CalibrationType.TYPE_LAST:
				if (!_uploadCurve) {
					df = new UploadCalibrationDataCommand (UploadCalibrationDataCommand.MODEL_LAST_CALIBRATION_DATA);
				} else {
					df = new UploadCalibrationDataCommand (UploadCalibrationDataCommand.MODEL_LAST_CALIBRATION_CURVE);
				}
				break;
            case CalibrationType.TYPE_TRIS_FLOW:
                if (!_uploadCurve) {
                    df = new UploadCalibrationDataCommand (UploadCalibrationDataCommand.MODEL_TRIS_FLOW_CALIBRATION_DATA);
                } else {
                    df = new UploadCalibrationDataCommand(UploadCalibrationDataCommand.MODEL_TRIS_FLOW_CALIBRATION_CURVE);
                }
                break;
			}
            // A kind outside the three cases leaves df null, and then nothing is sent and no wait
            // is requested.
            if (df != null) {
                RequestWait();
                context.Send(df);
            }
		}

        protected override bool DoHandleFrame(Data.DataFrame frame, Pfm680Context context) {
			if (frame.Cmd != DataFrame.CMD_UPLOAD_CALIBRATION_DATA) {
				return false;
			}
			// Two bytes are the minimum needed to read the mode byte at index 1. A shorter reply
			// ends the whole task with an error rather than skipping one kind.
			if (frame.ParamsLength < 2) {
				ResponseError (ActiveTaskErrorCode.ERRCODE_COMMAND_FAILED, "invalid calibration data frame");
				ReleaseTask (context);
				return true;
			}
			int calibrationType = frame.Params [0];
			// Masking with 0xFF reads the mode as 0 to 255, so it compares correctly with the
			// UPLOAD_STATE constants.
			int uploadModel = frame.Params [1] & 0xFF;
			// In the data phase, a parsed record moves on to the curve phase. A null result comes
			// from a wrong mode or a short frame, and it skips the kind entirely, so no curve is
			// requested for it. In the curve phase each chunk is appended, and any mode other than
			// 1 finishes the kind.
			switch (_typeList[_typeIndex]) {
			case CalibrationType.TYPE_CURRENT:
				if (!_uploadCurve) {
					_currentData = extractCalibrationData (frame, context);
					if (_currentData != null) {
						_uploadCurve = true;
					} else {
						_typeIndex++;
					}
				} else {
					// A mode other than 0 or 1 makes extractCurve return null. That drops the
					// chunks gathered so far, and PostTask then reports an empty curve array.
					_currentCurve = extractCurve (frame, context, _currentCurve);
					if (uploadModel != UPLOAD_STATE_LINE_UPLOADING) {
						_uploadCurve = false;
						_typeIndex++;
					}
				}
				break;
			case CalibrationType.TYPE_LAST:
				if (!_uploadCurve) {
					_lastData = extractCalibrationData (frame, context);
					if (_lastData != null) {
						_uploadCurve = true;
					} else {
						_typeIndex++;
					}
				} else {
					_lastCurve = extractCurve (frame, context, _lastCurve);
					if (uploadModel != UPLOAD_STATE_LINE_UPLOADING) {
						_uploadCurve = false;
						_typeIndex++;
					}
				}
				break;
            case CalibrationType.TYPE_TRIS_FLOW:
                if (!_uploadCurve) {
                    _trisData = extractTrisFlowCalibrationData(frame, context);
                    if (_trisData != null) {
                        _uploadCurve = true;
                    } else {
                        _typeIndex++;
                    }
                } else {
                    _trisCurve = extractCurve(frame, context, _trisCurve);
                    if (uploadModel != UPLOAD_STATE_LINE_UPLOADING) {
                        _uploadCurve = false;
                        _typeIndex++;
                    }
                }
                break;
			}
			// Released after every accepted frame, including one that only skipped a kind, so the
			// cursor change takes effect on the next DoRun.
			ReleaseWait ();
			return true;
		}

        protected override void PreTask(Pfm680Context context) {
            // A locked device rejects the task before any request is sent.
            if (context.IsDeviceLocked) {
                ResponseError (ActiveTaskErrorCode.ERRCODE_DEVICE_IS_LOCKED, "device is busy or some task is running");
                ReleaseTask (context);
            }
        }

        protected override void PostTask(ActiveTaskErrorCode errcode, string message, Pfm680Context context) {
            // Each result object is built only when its data record was received. A missing curve
            // becomes an empty array, so Curve is never null on a built object.
            if (errcode == ActiveTaskErrorCode.ERRCODE_OK) {
                CalibrationData currentCaliData = null;
                if (_currentData != null) {
                    currentCaliData = new CalibrationData();
                    currentCaliData.EnvTemperature = _currentData.EnvTemperature;
                    currentCaliData.EnvHumidity = _currentData.EnvHumidity;
                    currentCaliData.EnvBarometricPressure = _currentData.EnvBarometricPressure;
                    currentCaliData.CalibrationCylinderVolume = _currentData.CalibrationCylinderVolume;
                    currentCaliData.Time = _currentData.Time;
                    currentCaliData.ExpirationVolumeAverage = _currentData.ExpirationVolumeAverage;
                    currentCaliData.InspirationVolumeAverate = _currentData.InspirationVolumeAverate;
                    currentCaliData.ExpirationVolumes = _currentData.ExpirationVolumes;
                    currentCaliData.InspirationVolumes = _currentData.InspirationVolumes;
                    // CaliResultType is not set here, so it keeps the int default of 0.
                    currentCaliData.Curve = _currentCurve == null ? new int[0] : _currentCurve.Values;
                }
                CalibrationData lastCaliData = null;
                if (_lastData != null) {
                    lastCaliData = new CalibrationData();
                    lastCaliData.EnvTemperature = _lastData.EnvTemperature;
                    lastCaliData.EnvHumidity = _lastData.EnvHumidity;
                    lastCaliData.EnvBarometricPressure = _lastData.EnvBarometricPressure;
                    lastCaliData.CalibrationCylinderVolume = _lastData.CalibrationCylinderVolume;
                    lastCaliData.Time = _lastData.Time;
                    lastCaliData.ExpirationVolumeAverage = _lastData.ExpirationVolumeAverage;
                    lastCaliData.InspirationVolumeAverate = _lastData.InspirationVolumeAverate;
                    lastCaliData.ExpirationVolumes = _lastData.ExpirationVolumes;
                    lastCaliData.InspirationVolumes = _lastData.InspirationVolumes;
                    lastCaliData.Curve = _lastCurve == null ? new int[0] : _lastCurve.Values;
                }
                TrisFlowCalibrationData trisCaliData = null;
                if (_trisData != null) {
                    trisCaliData = new TrisFlowCalibrationData();
                    trisCaliData.EnvTemperature = _trisData.EnvTemperature;
                    trisCaliData.EnvHumidity = _trisData.EnvHumidity;
                    trisCaliData.EnvBarometricPressure = _trisData.EnvBarometricPressure;
                    trisCaliData.CalibrationCylinderVolume = _trisData.CalibrationCylinderVolume;
                    trisCaliData.Time = _trisData.Time;
                    trisCaliData.LowExpirationVolumeAverage = _trisData.LowExpirationVolumeAverage;
                    trisCaliData.LowInspirationVolumeAverage = _trisData.LowInspirationVolumeAverage;
                    trisCaliData.MiddleExpirationVolumeAverage = _trisData.MiddleExpirationVolumeAverage;
                    trisCaliData.MiddleInspirationVolumeAverage = _trisData.MiddleInspirationVolumeAverage;
                    trisCaliData.HightExpirationVolumeAverage = _trisData.HightExpirationVolumeAverage;
                    trisCaliData.HightInspirationVolumeAverage = _trisData.HightInspirationVolumeAverage;
                    trisCaliData.ExpirationVolumes = _trisData.ExpirationVolumes;
                    trisCaliData.InspirationVolumes = _trisData.InspirationVolumes;
                    trisCaliData.Curve = _trisCurve == null ? new int[0] : _trisCurve.Values;
                    // CheckResultType comes from the extraction step, which always sets it to -1.
                    trisCaliData.CheckResultType = _trisData.CheckResultType;
                }
                if (SuccessCallback != null) {
                    // The arguments go in the order last, current, tris-flow. A kind that was not
                    // selected, or that returned no record, is passed as null.
                    SuccessCallback (lastCaliData, currentCaliData, trisCaliData);
                }
            } else {
                if (ErrorCallback != null) {
                    ErrorCallback (errcode, message, null);
                }
            }
        }

        /// <summary>
        /// Layout after the type byte [0] and mode byte [1]: temperature (2 bytes), humidity (1),
        /// pressure (2), cylinder volume (1), time (6), expiration average (2), inspiration average
        /// (2), three inspiration volumes (6) and three expiration volumes (6). That totals 30
        /// bytes, the minimum checked below.
        /// </summary>
        private DevCalibrationData extractCalibrationData(Data.DataFrame frame, Pfm680Context context) {
            int uploadModel = frame.Params[1] & 0xFF;
            if (uploadModel != UPLOAD_STATE_CALIBRATION_DATA || frame.ParamsLength < 30) {
                return null;
            }
            // Dumps every parameter byte to the console as two-digit hex before parsing.
            Console.WriteLine("received:");
            for (int i = 0; i < frame.ParamsLength; i++) {
                Console.Write("{0:x2} ", frame.Params[i]);
            }
            Console.WriteLine();

            DevCalibrationData calibrationData = new DevCalibrationData();
            int index = 2;
            // The 16-bit fields are signed and read in BitConverter's host byte order, which is
            // little-endian on usual platforms.
            calibrationData.EnvTemperature = BitConverter.ToInt16(frame.Params, index);
            index += 2;
            calibrationData.EnvHumidity = frame.Params[index] & 0xFF;
            index++;
            calibrationData.EnvBarometricPressure = BitConverter.ToInt16(frame.Params, index);
            index += 2;
            calibrationData.CalibrationCylinderVolume = frame.Params[index] & 0xFF;
            index++;
            calibrationData.Time = TimeUtils.ToTimestamp(frame.Params, index);
            index += 6;
            calibrationData.ExpirationVolumeAverage = BitConverter.ToInt16(frame.Params, index);
            index += 2;
            calibrationData.InspirationVolumeAverate = BitConverter.ToInt16(frame.Params, index);
            index += 2;
            // The frame carries the inspiration volumes before the expiration volumes, the reverse
            // of the order in which the properties are declared.
            calibrationData.InspirationVolumes = new int[] {
                BitConverter.ToInt16(frame.Params, index),
                BitConverter.ToInt16(frame.Params, index + 2),
                BitConverter.ToInt16(frame.Params, index + 4)
            };
            index += 6;
            calibrationData.ExpirationVolumes = new int[] {
                BitConverter.ToInt16(frame.Params, index),
                BitConverter.ToInt16(frame.Params, index + 2),
                BitConverter.ToInt16(frame.Params, index + 4)
            };
            index += 6;
            return calibrationData;
        }

        /// <summary>
        /// Same header as the plain record up to the 6-byte time. Then come six 2-byte averages
        /// (low, middle and high, each as expiration then inspiration), nine inspiration volumes
        /// and nine expiration volumes: 2+12+12+18+18 = 62 bytes, the minimum checked below.
        /// </summary>
        private DevCalibrationTrisFlowData extractTrisFlowCalibrationData(DataFrame frame, Pfm680Context context) {
            int uploadModel = frame.Params [1] & 0xFF;
            if (uploadModel != UPLOAD_STATE_CALIBRATION_DATA || frame.ParamsLength < 62) {
                return null;
            }
            DevCalibrationTrisFlowData calibrationData = new DevCalibrationTrisFlowData();
            int index = 2;
            calibrationData.EnvTemperature = BitConverter.ToInt16 (frame.Params, index);
            index += 2;
            calibrationData.EnvHumidity = frame.Params [index] & 0xFF;
            index++;
            calibrationData.EnvBarometricPressure = BitConverter.ToInt16 (frame.Params, index);
            index += 2;
            calibrationData.CalibrationCylinderVolume = frame.Params [index] & 0xFF;
            index++;
            calibrationData.Time = TimeUtils.ToTimestamp(frame.Params, index);
            index += 6;
            calibrationData.LowExpirationVolumeAverage = BitConverter.ToInt16 (frame.Params, index);
            index += 2;
            calibrationData.LowInspirationVolumeAverage = BitConverter.ToInt16 (frame.Params, index);
            index += 2;
            calibrationData.MiddleExpirationVolumeAverage = BitConverter.ToInt16 (frame.Params, index);
            index += 2;
            calibrationData.MiddleInspirationVolumeAverage = BitConverter.ToInt16 (frame.Params, index);
            index += 2;
            calibrationData.HightExpirationVolumeAverage = BitConverter.ToInt16 (frame.Params, index);
            index += 2;
            calibrationData.HightInspirationVolumeAverage = BitConverter.ToInt16 (frame.Params, index);
            index += 2;
            calibrationData.InspirationVolumes = new int[] {
                BitConverter.ToInt16(frame.Params, index),
                BitConverter.ToInt16(frame.Params, index + 2),
                BitConverter.ToInt16(frame.Params, index + 4),
                BitConverter.ToInt16(frame.Params, index + 6),
                BitConverter.ToInt16(frame.Params, index + 8),
                BitConverter.ToInt16(frame.Params, index + 10),
                BitConverter.ToInt16(frame.Params, index + 12),
                BitConverter.ToInt16(frame.Params, index + 14),
                BitConverter.ToInt16(frame.Params, index + 16)
            };
            index += 18;
            calibrationData.ExpirationVolumes = new int[] {
                BitConverter.ToInt16(frame.Params, index),
                BitConverter.ToInt16(frame.Params, index + 2),
                BitConverter.ToInt16(frame.Params, index + 4),
                BitConverter.ToInt16(frame.Params, index + 6),
                BitConverter.ToInt16(frame.Params, index + 8),
                BitConverter.ToInt16(frame.Params, index + 10),
                BitConverter.ToInt16(frame.Params, index + 12),
                BitConverter.ToInt16(frame.Params, index + 14),
                BitConverter.ToInt16(frame.Params, index + 16)
            };
            index += 18;
            // The frame holds no check result, so -1 is stored in its place.
            calibrationData.CheckResultType = -1;
            return calibrationData;
        }

        /// <summary>
        /// Adds one chunk to the curve passed in and returns the same object, or a new one when
        /// none is passed. For a chunk, (ParamsLength - 2) / 2 signed 16-bit samples are read from
        /// index 2, and an odd trailing byte is ignored. For example, a curve of 4 values plus a
        /// 10-byte frame becomes 8 values: the first 4 are copied over and the next 4 are read from
        /// bytes 2 to 9. An end frame returns the curve unchanged, which is still null if no chunk
        /// came before it.
        /// </summary>
        private DevCalibrationCurve extractCurve(Data.DataFrame frame, Pfm680Context context, DevCalibrationCurve curve) {
            int uploadModel = frame.Params [1] & 0xFF;
			
            switch (uploadModel) {
			case UPLOAD_STATE_LINE_UPLOADING:
				int count = (frame.ParamsLength - 2) / 2;
				if (curve == null) {
					curve = new DevCalibrationCurve ();
					curve.Values = new int[0];
				}
				int[] cur = curve.Values;
				curve.Values = new int[curve.Values.Length + count];
				int index = 2;
				for (int i = 0; i < curve.Values.Length; i++) {
					if (i < cur.Length) {
						curve.Values [i] = cur [i];
					} else {
						curve.Values [i] = BitConverter.ToInt16 (frame.Params, index);
						index += 2;
					}
				}
				return curve;
			case UPLOAD_STATE_LINE_END:
				//文件传输完成
                return curve;
			default:
                return null;
			}
        }

    }
}
