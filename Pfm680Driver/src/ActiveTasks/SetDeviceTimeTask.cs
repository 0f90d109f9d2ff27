/*
 * Sets the device clock to a given timestamp in seconds, within the base class's lock and release
 * steps. The constructor stores the timestamp, and DoRun sends it once and waits. DoHandleFrame
 * checks the status byte of the matching reply before releasing the task. PostTask then calls the
 * success callback if no error code was set, or the error callback with the recorded code.
 */
using Pfm680Driver.DevCommand;
using Pfm680Driver.Data;

namespace Pfm680Driver.ActiveTasks
{
    class SetDeviceTimeTask : BaseActiveTask
    {
        public const int STATE_SET_TIME = 2;
        public long _timestampSeconds;
        public SetDeviceTimeTask(long timestampSeconds)
        {
            this._timestampSeconds = timestampSeconds;
        }
        public ActiveTaskSuccessHandler<object> SuccessCallback { get; set; }
        public ActiveTaskErrorHandler<object> ErrorCallback { get; set; }
        protected override void DoRun(Pfm680Context context)
        {
            RequestWait();
            // The stored seconds value is handed to the command as it is, and the command turns it
            // into frame bytes.
            context.Send(new SetDeviceTimeCommand(this._timestampSeconds));
        }

        protected override bool DoHandleFrame(DataFrame frame, Pfm680Context context)
        {
            if (frame.Cmd != DataFrame.CMD_SET_DEVICE_TIME)
                return false;
            // A missing or non-1 status is recorded as an error, but the task still goes through
            // release, so the device lock is freed.
            if (frame.ParamsLength < 1 || frame.Params[0] != 1)
            {
                ResponseError(ActiveTaskErrorCode.ERRCODE_COMMAND_FAILED, "set device time failed");
            }
            this.ReleaseTask(context);
            return true;
        }

        protected override void PostTask(ActiveTaskErrorCode errcode, string message, Pfm680Context context)
        {
            if (errcode == ActiveTaskErrorCode.ERRCODE_OK)
            {
                if (this.SuccessCallback != null)
                    this.SuccessCallback(null);
                return;
            }
            if(this.ErrorCallback != null)
                ErrorCallback(errcode, message,null);
        }
    }
}
