/*
 * Reads one status byte from the device inside the base class's lock, run, release and post-task
 * sequence. DoRun sends the status request and waits. DoHandleFrame takes the matching reply,
 * stores the status and calls ReleaseTask, which leads through the release step to PostTask.
 * PostTask then passes the stored status to the success callback, or the recorded error code to
 * the error callback.
 */
using Pfm680Driver.DevCommand;
using Pfm680Driver.Data;

namespace Pfm680Driver.ActiveTasks
{
    class GetLinearVerificationDataStatusTask : BaseActiveTask
    {
        private int _status;
        public ActiveTaskSuccessHandler<int> SuccessCallback { get; set; }
        public ActiveTaskErrorHandler<object> ErrorCallback { get; set; }
        protected override void DoRun(Pfm680Context context)
        {
            RequestWait();
            context.Send(new DownloadLinearVerificationDataStatusCommand());
        }

        protected override bool DoHandleFrame(DataFrame frame, Pfm680Context context)
        {
            bool handled = false;
            // Only frames with the upload status command code are taken. Any other frame returns
            // false, so the wait stays set and the base class's ten-second timeout keeps running.
            if (frame.Cmd == DataFrame.CMD_UPLOAD_LINEAR_VERIFICATION_DATA_STATUS)
            {
                handled = true;
                byte[] data = frame.Params;
                int offset = 0;
                // The status is the first parameter byte, read as 0 to 255 and passed as-is to the
                // success callback.
                _status = data[offset] & 0xFF;
                offset += 1;

                this.ReleaseTask(context);
            }

            return handled;
        }
        

        protected override void PostTask(ActiveTaskErrorCode errcode, string message, Pfm680Context context)
        {
            if (errcode == ActiveTaskErrorCode.ERRCODE_OK)
            {
                //成功
                if (this.SuccessCallback != null)
                    this.SuccessCallback(_status);
                return;
            }

            if (ErrorCallback != null)
                ErrorCallback(errcode, message, null);
        }
    }
}
