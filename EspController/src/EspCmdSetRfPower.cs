using System;

namespace EspController
{
    /// <summary>
    /// Sets the radio transmit power with one AT+RFPOWER request and reports success on "OK" or
    /// failure on "ERROR".
    /// </summary>
    class EspCmdSetRfPower : EspCommand
    {
        const int STATE_START = 0;
        const int STATE_SET_RFPOWER = 1;
        const int STATE_FINISHED = 2;
        const int STATE_ERROR = -1;

        const string OK = "OK";
        const string ERROR = "ERROR";

        /// <summary>
        /// the state
        /// </summary>
        int state;

        /// <summary>
        /// the power whose range is 0~82
        /// </summary>
        int power;

        EspArgs args;

        /// <summary>
        /// Initializes a new instance of the <see cref="EspCmdSetRfPower" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="power">whose range is 0~82</param>
        public EspCmdSetRfPower(EspDevice device, int power)
            : base(device)
        {
            this.power = power;
            args = new EspArgs();
        }

        /// <summary>
        /// called this command is created.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            this.Device.comController.DataReceived += DataReceived;
        }

        /// <summary>
        /// called this command is destroyed.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            this.Device.comController.DataReceived -= DataReceived;
        }

        /// <summary>
        /// Runs this command.
        /// </summary>
        /// <returns>the progress of this command. If commnd is done, return 100, if this comand is error return -1;. </returns>
        public override int Run()
        {
            switch (state)
            {
                case STATE_START:
                    {
                        state = STATE_SET_RFPOWER;
                        // The power value is sent as a plain decimal number.
                        Device.comController.Write("AT+RFPOWER=" + power + "\r\n");
                        return 30;
                    }
                case STATE_SET_RFPOWER:
                    {
                        // Waiting for the reply; DataReceived sets the next state.
                        return 60;
                    }
                case STATE_FINISHED:
                    {
                        InvokeCallback();
                        return 100;
                    }
                case STATE_ERROR:
                    {
                        InvokeCallback();
                        return -1;
                    }
                default:
                    {
                        return -1;
                    }
            }
        }

        /// <summary>
        /// called when data is received.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="line">The data recevied in a line format.</param>
        /// <param name="data">The data recevied in a binary format.</param>
        private void DataReceived(object sender, string line, byte[] data)
        {

            // Any "OK" line finishes the command, since this is the only request it sends.
            if (line.StartsWith(OK))
            {
                args.IsOk = true;
                state = STATE_FINISHED;
                return;
            }
            else if (line.StartsWith(ERROR))
            {
                args.IsOk = false;
                state = STATE_ERROR;
                return;
            }
        }

        /// <summary>
        /// invoke callback
        /// </summary>
        private void InvokeCallback()
        {
            // The callback must be registered with the EspArgs type; a handler of any other
            // argument type is silently not called.
            var callback = this.Callback as CmdCallbackHandler<EspArgs>;
            if (callback != null)
            {
                callback.Invoke(Device, args);
            }
        }
    }
}
