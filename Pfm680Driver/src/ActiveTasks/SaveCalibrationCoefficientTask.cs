/*
 * Asks the device to save the uploaded calibration coefficients and reports the result byte of its
 * reply. The base class locks the device before DoRun sends the save command. DoHandleFrame reads
 * the reply and calls ReleaseTask, so the lock is released before PostTask picks the success or
 * the error callback.
 */
using Pfm680Driver.DevCommand;
using Pfm680Driver.Data;

namespace Pfm680Driver.ActiveTasks
{
    class SaveCalibrationCoefficientTask : BaseActiveTask
    {
        /// <summary>
        /// 返回结果类型
        /// </summary>
        private int _resultType;
        public ActiveTaskSuccessHandler<int> SuccessCallback { get; set; }
        public ActiveTaskErrorHandler<object> ErrorCallback { get; set; }
        protected override void DoRun(Pfm680Context context)
        {
            RequestWait();
            context.Send(new UploadCalibrationCoefficientCommand(UploadCalibrationCoefficientCommand.MODEL_SAVE));
        }

        protected override bool DoHandleFrame(DataFrame frame, Pfm680Context context)
        {
            if (frame.Cmd != DataFrame.CMD_UPLOAD_CALIBRATION_COEFFICIENT)
                return false;
            // The result type is passed to the success callback even though no error code is set
            // for any particular value.
            _resultType = frame.Params[0] & 0xFF;
            ReleaseTask(context);
            return true;
        }

        protected override void PostTask(ActiveTaskErrorCode errcode, string message, Pfm680Context context)
        {
            // When an error brings the task here, _resultType may never have been read, but then
            // only the error callback runs.
            if (errcode == ActiveTaskErrorCode.ERRCODE_OK)
            {
                if (SuccessCallback != null)
                    SuccessCallback(_resultType);
            }
            else
            {
                if (ErrorCallback != null)
                    ErrorCallback(errcode, message, null);
            }
            
            
        }
    }
}
