/*
 * Builds a CMD_UPLOAD_CALIBRATION_COEFFICIENT frame with a single mode byte, either cancel (0) or
 * save (1).
 */
using Pfm680Driver.DevDataHandler;
using Pfm680Driver.Data;

namespace Pfm680Driver.DevCommand
{
    /// <summary>
    /// 上传校准系数命令
    /// </summary>
    class UploadCalibrationCoefficientCommand : DataFrame
    {
        public const int MODEL_CANCEL = 0x00;
        public const int MODEL_SAVE = 0x01;

        public UploadCalibrationCoefficientCommand(int model)
            : base(CMD_UPLOAD_CALIBRATION_COEFFICIENT, new byte[] { (byte)(model & 0xff) })
        {
        }
    }
}
