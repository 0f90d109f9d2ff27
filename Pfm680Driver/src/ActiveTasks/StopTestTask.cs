/*
 * Stops a running test on the device. DoRun sends a stop-test command only when the device state
 * is FVC, VC or MVV testing, zeroing or moving; in any other state it ends the task at once.
 * DoHandleFrame takes the test-control reply and treats anything but a first parameter byte of 1
 * as a failed command. PostTask then passes the outcome to either the success callback or the
 * error callback, and both receive null as their data.
 */
using Pfm680Driver.Data;
using Pfm680Driver.DevCommand;

namespace Pfm680Driver.ActiveTasks {
	internal class StopTestTask : BaseActiveTask {

        public ActiveTaskSuccessHandler<object> SuccessCallback { get; set; }
        public ActiveTaskErrorHandler<object> ErrorCallback { get; set; }

        protected override void DoRun(Pfm680Context context) {
            switch (context.DeviceState) {
	            case Pfm680Context.STATE_FVC_TESTING:
	            case Pfm680Context.STATE_VC_TESTING:
	            case Pfm680Context.STATE_MVV_TESTING:
	            case Pfm680Context.STATE_ZEROING:
	            case Pfm680Context.STATE_MOVING:
					// The wait is requested before the command goes out, so the reply handled in
					// DoHandleFrame is what ends the task.
					RequestWait ();
					context.Send (new TestControlCommand (TestControlCommand.MODEL_STOP_TEST));
					break;
				default:
					// In every other state there is nothing to stop, so the task ends with no
					// command sent.
					ReleaseTask (context);
					break;
            }
		}

        protected override bool DoHandleFrame(Data.DataFrame frame, Pfm680Context context) {
			if (frame.Cmd != DataFrame.CMD_TEST_CONTROL) {
				return false;
			}
			// An empty parameter block counts as a failure too; the error is recorded first, and
			// the task is still released on the next line.
			if (frame.ParamsLength < 1 || frame.Params [0] != 1) {
				ResponseError (ActiveTaskErrorCode.ERRCODE_COMMAND_FAILED, "stop test failed");
			}
			ReleaseTask (context);
			return true;
		}

		protected override void PreTask(Pfm680Context context) {

        }

        protected override void PostTask(ActiveTaskErrorCode errcode, string message, Pfm680Context context) {
            if (errcode == ActiveTaskErrorCode.ERRCODE_OK) {
                if (SuccessCallback != null) {
                    SuccessCallback (null);
                }
            } else {
                if (ErrorCallback != null) {
                    ErrorCallback (errcode, message, null);
                }
            }
        }

		/// <summary>
		/// Returns true for every context.
		/// </summary>
		internal override bool IgnoreLockDevice(Pfm680Context context)
		{
			return true;
		}
    }
}
