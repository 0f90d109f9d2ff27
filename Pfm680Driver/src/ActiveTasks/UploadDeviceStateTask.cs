/*
 * Runs as one request and reply: PreTask fails at once on a locked device, DoRun sends the state
 * request and waits, DoHandleFrame takes the matching reply and releases the task, and PostTask
 * picks the success or error callback.
 */
using Pfm680Driver.DevDataHandler;
using Pfm680Driver.DevCommand;

namespace Pfm680Driver.ActiveTasks {
	/// <summary>
	/// Asks for the device state; the handler stores it on the context, and that value is reported
	/// on success.
	/// </summary>
	internal class UploadDeviceStateTask : BaseActiveTask {

        public ActiveTaskSuccessHandler<int> SuccessCallback { get; set; }
        public ActiveTaskErrorHandler<object> ErrorCallback { get; set; }

        protected override void DoRun(Pfm680Context context) {
			RequestWait ();
            context.Send(new UploadDeviceStateCommand());
		}

        protected override bool DoHandleFrame(Data.DataFrame frame, Pfm680Context context) {
			// Frames for other commands return false so the task keeps waiting for its own reply.
			if (frame.Cmd != Data.DataFrame.CMD_UPLOAD_DEVICE_STATE) {
				return false;
			}
			// This must run before ReleaseTask, because PostTask reads the state this handler
			// stores on the context.
			new InstStateHandler ().Handle (frame, context);
			ReleaseTask (context);
			return true;
		}

        protected override void PreTask(Pfm680Context context) {
            if (context.IsDeviceLocked) {
                ResponseError (ActiveTaskErrorCode.ERRCODE_DEVICE_IS_LOCKED, "device is busy or some task is running");
                ReleaseTask (context);
            }
        }

        protected override void PostTask(ActiveTaskErrorCode errcode, string message, Pfm680Context context) {
            if (errcode == ActiveTaskErrorCode.ERRCODE_OK) {
                if (SuccessCallback != null) {
                    SuccessCallback (context.DeviceState);
                }
            } else {
                if (ErrorCallback != null) {
                    ErrorCallback (errcode, message, null);
                }
            }
		}
    }
}
