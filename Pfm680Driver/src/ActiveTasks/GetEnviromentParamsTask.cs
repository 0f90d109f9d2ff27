/*
 * Reads temperature, humidity and atmospheric pressure from the device. After the base class locks
 * the device, DoRun sends a read command and waits. DoHandleFrame decodes the reply into
 * _envParams and ends the run step. PostTask copies those values into an EnvParams for the success
 * callback, or passes the stored error to the error callback.
 */
using System;
using Pfm680Driver.DevCommand;
using Pfm680Driver.Data;

namespace Pfm680Driver.ActiveTasks
{
    class GetEnviromentParamsTask : BaseActiveTask
    {
        private Pfm680Driver.DevData.DevEnvParams _envParams;
        public GetEnviromentParamsSuccessHandler SuccessCallback { get; set; }
        public ActiveTaskErrorHandler<object> ErrorCallback { get; set; }
        protected override void DoRun(Pfm680Context context)
        {
            RequestWait();
            context.Send(new EnvParamsControlCommand(EnvParamsControlCommand.MODEL_READ));
        }

        protected override bool DoHandleFrame(DataFrame frame, Pfm680Context context)
        {
            bool handled = false;
            
            if (frame.Cmd == DataFrame.CMD_ENV_PARAMS_CONTROL)
            {
                handled = true;
                
                Pfm680Driver.DevData.DevEnvParams envParams = new Pfm680Driver.DevData.DevEnvParams();

                byte[] data = frame.Params;
                int offset = 0;
                // The reply holds a 2-byte temperature at offset 0, one humidity byte at 2 and a
                // 2-byte pressure at 3, so 5 bytes are read. BitConverter uses host byte order, so
                // on a little-endian host the bytes 0x10 0x01 give 272.
                envParams.Temperature = BitConverter.ToInt16(data, offset);
                offset += 2;
                envParams.Humidity = data[offset] & 0xFF;
                offset += 1;
                envParams.Atmosphere = BitConverter.ToInt16(data, offset);

                _envParams = envParams;
                this.ReleaseTask(context);
            }


            return handled;
        }

        protected override void PostTask(ActiveTaskErrorCode errcode, string message, Pfm680Context context)
        {
            if (errcode == ActiveTaskErrorCode.ERRCODE_OK)
            {
                //成功
                Data.EnvParams newParams = new EnvParams();
                newParams.Temperature = _envParams.Temperature;
                newParams.Humidity = _envParams.Humidity;
                newParams.Atmosphere = _envParams.Atmosphere;
                if (this.SuccessCallback != null)
                    this.SuccessCallback(newParams);
                return;
            }

            // Lock, release, timeout and disconnect errors all arrive here, with a null payload.
            if (ErrorCallback != null)
                ErrorCallback(errcode, message, null);
        }
    }
}
