/*
 * Tells the device to cancel use of new calibration coefficients. The lock request is skipped when
 * the context already shows a lock, but the release step still runs because IgnoreReleaseDevice is
 * not overridden. DoRun sends one cancel command and waits. Any reply with the
 * upload-calibration-coefficient code ends the work, and PostTask calls whichever callback matches
 * the stored error code.
 */
using Pfm680Driver.DevCommand;
using Pfm680Driver.Data;

namespace Pfm680Driver.ActiveTasks
{
    /// <summary>
    /// 取消使用新的校准系数
    /// </summary>
    class CancelCalibrationCoefficientTask : BaseActiveTask
    {
        /// <summary>
        /// 成功回调
        /// </summary>
        public ActiveTaskSuccessHandler<object> SuccessCallback { get; set; }
        /// <summary>
        /// 错误回调
        /// </summary>
        public ActiveTaskErrorHandler<object> ErrorCallback { get; set; }
        protected override void DoRun(Pfm680Context context)
        {
            RequestWait();
            context.Send(new UploadCalibrationCoefficientCommand(UploadCalibrationCoefficientCommand.MODEL_CANCEL));
        }

        protected override bool DoHandleFrame(DataFrame frame, Pfm680Context context)
        {
            if (frame.Cmd != DataFrame.CMD_UPLOAD_CALIBRATION_COEFFICIENT)
                return false;
            // The reply's parameters are not read, so any reply with this code counts as success
            // unless an error was stored earlier.
            ReleaseTask(context);
            return true;
        }

        protected override void PostTask(ActiveTaskErrorCode errcode, string message, Pfm680Context context)
        {
            if (errcode == ActiveTaskErrorCode.ERRCODE_OK)
            {
                if (SuccessCallback != null)
                    SuccessCallback(null);
            }
            else
            {
                if (ErrorCallback != null)
                    ErrorCallback(errcode, message, null);
            }
            
            
        }
        internal override bool IgnoreLockDevice(Pfm680Context context)
        {
            return true;
        }
    }
}
