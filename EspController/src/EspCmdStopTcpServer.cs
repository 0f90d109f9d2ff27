using System;

namespace EspController
{
    /// <summary>
    /// Stops the TCP server with a single AT+CIPSERVER=0 request.
    /// </summary>
    class EspCmdStopTcpServer : EspCommand
    {

        const int STATE_START = 0;
        const int STATE_STOP_TCP_SERVER = 1;
        const int STATE_FINISHED = 2;
        const int STATE_ERROR = -1;

        const string OK = "OK";
        const string ERROR = "ERROR";

        /// <summary>
        /// the state
        /// </summary>
        int state;

        /// <summary>
        /// the result of this command
        /// </summary>
        EspArgs args;

        /// <summary>
        /// Initializes a new instance of the <see cref="EspCmdStopTcpServer" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public EspCmdStopTcpServer(EspDevice device)
            : base(device)
        {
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
                        state = STATE_STOP_TCP_SERVER;
                        Device.comController.Write("AT+CIPSERVER=0\r\n");
                        // While waiting, the progress stays at 50 until the
                        // reply sets a final state.
                        return 50;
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
                case STATE_STOP_TCP_SERVER:
                    {
                        return 50;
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

            // Any "OK" completes the command because only one request is sent.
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
            var callback = this.Callback as CmdCallbackHandler<EspArgs>;
            if (callback != null)
            {
                callback.Invoke(Device, args);
            }
        }
    }
}
