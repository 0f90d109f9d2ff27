/*
 * Writes temperature, humidity and atmosphere values to the device. The values given to the
 * constructor are held until DoRun, which sends them in one write command after the base class has
 * locked the device. The first reply with the same command code ends the run step. After the lock
 * is released, PostTask calls the success callback or the error callback.
 */
using Pfm680Driver.Data;
using Pfm680Driver.DevCommand;

namespace Pfm680Driver.ActiveTasks
{
    class SetEnviromentParamTask : BaseActiveTask
    {
        public Pfm680Driver.Data.EnvParams _envParams;
        public SetEnviromentParamTask(Data.EnvParams envParams)
        {
            this._envParams = envParams;
        }


        #region Callback
        /// <summary>
        /// 成功回调
        /// </summary>
        public ActiveTaskSuccessHandler<object> SuccessCallback { get; set; }
        /// <summary>
        /// 错误回调
        /// </summary>
        public ActiveTaskErrorHandler<object> ErrorCallback { get; set; }
        #endregion
        protected override void DoRun(Pfm680Context context)
        {
            RequestWait();


            // MODEL_WRITE asks the device to store the given temperature, humidity and atmosphere
            // values.
            EnvParamsControlCommand cmd = 
                new EnvParamsControlCommand(EnvParamsControlCommand.MODEL_WRITE,
                _envParams.Temperature, 
                _envParams.Humidity,
                _envParams.Atmosphere);
            context.Send(cmd);
        }

        protected override bool DoHandleFrame(DataFrame frame, Pfm680Context context)
        {
            if (frame.Cmd != DataFrame.CMD_ENV_PARAMS_CONTROL)
                return false;
            // The reply content is not checked, so any reply of this command counts as success.
            ReleaseTask(context);
            return true;
        }

        /// <summary>
        /// Because DoHandleFrame never records an error, any error code seen here was set by the
        /// base class, for example a lock failure, disconnection or timeout.
        /// </summary>
        protected override void PostTask(ActiveTaskErrorCode errcode, string message, Pfm680Context context)
        {
            if (errcode == ActiveTaskErrorCode.ERRCODE_OK)
            {
                if (this.SuccessCallback != null)
                    this.SuccessCallback(null);
                return;
            }
            if (this.ErrorCallback != null)
                this.ErrorCallback(errcode, message,null);
        }
    }
}
