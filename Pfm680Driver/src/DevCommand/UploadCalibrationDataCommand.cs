/*
 * Builds a CMD_UPLOAD_CALIBRATION_DATA frame with a single mode byte that selects which
 * calibration data or curve to request.
 */
using Pfm680Driver.DevDataHandler;
using Pfm680Driver.Data;

namespace Pfm680Driver.DevCommand
{
    /// <summary>
    /// 上传校准数据命令
    /// </summary>
    class UploadCalibrationDataCommand : DataFrame
    {
        public const int MODEL_CURRENT_CALIBRATION_DATA = 0x00;
        public const int MODEL_LAST_CALIBRATION_DATA = 0x01;
        public const int MODEL_TRIS_FLOW_CALIBRATION_DATA = 0x02;
        public const int MODEL_CURRENT_CALIBRATION_CURVE = 0x03;
        public const int MODEL_LAST_CALIBRATION_CURVE = 0x04;
        public const int MODEL_TRIS_FLOW_CALIBRATION_CURVE = 0x05;

        /// <summary>
        /// The model is masked to its low byte, and values outside the listed constants are not
        /// rejected.
        /// </summary>
        public UploadCalibrationDataCommand(int model)
            : base(CMD_UPLOAD_CALIBRATION_DATA, new byte[] { (byte)(model & 0xff) })
        {
        }
    }
}
