/*
 * Starts or restarts a test on the device with a given model and volume. Unless the model is the
 * restart one, PreTask refuses to start when the device is already locked or not idle, and then no
 * lock request is sent. Otherwise the base class locks the device, DoRun sends the test control
 * command, and DoHandleFrame records a failure if the reply's first parameter is not 1. That
 * outcome decides whether the release step runs, and PostTask then reports through one of the two
 * callbacks.
 */
using Pfm680Driver.DevCommand;
using Pfm680Driver.Data;

namespace Pfm680Driver.ActiveTasks
{
    class StartTestTask : BaseActiveTask
    {
        /// <summary>
        /// This is set only by a failed start reply, and IgnoreReleaseDevice reads it to decide
        /// whether the lock is released.
        /// </summary>
        private bool _startFailed = false;

        private int _model, _volume;
        /// <summary>
        /// When only a model is given, volume defaults to 0. Both values go into the test control
        /// command unchanged.
        /// </summary>
        public StartTestTask(int model, int volume = 0)
        {
            _model = model;
            _volume = volume;
        }
        
        #region 回调
        /// <summary>
        /// 成功回调
        /// </summary>
        public ActiveTaskSuccessHandler<object> SuccessCallback
        {
            get;set;
        }
        /// <summary>
        /// 错误回调
        /// </summary>
        public ActiveTaskErrorHandler<object> ErrorCallback
        {
            get;set;
        }

        #endregion

        protected override void DoRun(Pfm680Context context)
        {
            RequestWait();
            context.Send(new Pfm680Driver.DevCommand.TestControlCommand(_model, _volume));
        }

        protected override bool DoHandleFrame(Data.DataFrame frame, Pfm680Context context)
        {
            // Frames of any other command return false, so the wait stays set and the base timeout
            // still applies until the test control reply arrives.
            if (frame.Cmd != DataFrame.CMD_TEST_CONTROL)
                return false;
            if (frame.ParamsLength < 1 || frame.Params[0] != 1) //fail
            {
                _startFailed = true;
                
                ResponseError(ActiveTaskErrorCode.ERRCODE_COMMAND_FAILED, "start test failed");

                    
            }
            ReleaseTask(context);
            return true;
        }

        protected override void PreTask(Pfm680Context context)
        {
            // MODEL_RESTART_TEST bypasses the busy check. Any other model needs the device unlocked
            // and in STATE_IDLE.
            if(_model != TestControlCommand.MODEL_RESTART_TEST
                && (context.IsDeviceLocked || context.DeviceState != Pfm680Context.STATE_IDLE)
                )    
            {
                
                ResponseError(ActiveTaskErrorCode.ERRCODE_DEVICE_IS_LOCKED,
                "device is busy or test is started");
                //直接响应结果
                ReleaseTask(context);
            }
        }
        
        protected override void PostTask(ActiveTaskErrorCode errcode, string message, Pfm680Context context)
        {
            if (errcode == ActiveTaskErrorCode.ERRCODE_OK)
            {
                if(this.SuccessCallback != null)
                    this.SuccessCallback(null);
                return;
            }
            if(this.ErrorCallback != null)
                this.ErrorCallback(errcode, message, null);
        }

        /// <summary>
        /// After a successful start the device lock is deliberately kept, so it stays locked for
        /// the running test. The release command is sent only when the start failed.
        /// </summary>
        internal override bool IgnoreReleaseDevice(Pfm680Context context)
        {
            if (_startFailed)
                return false;
            return true;
        }
    }
}
