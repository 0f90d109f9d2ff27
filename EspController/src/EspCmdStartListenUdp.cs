using System;

namespace EspController
{
    /// <summary>
    /// Opens a UDP connection that listens on a local port, first turning on multiple-connection
    /// mode so the request can carry a connection id.
    /// </summary>
    class EspCmdStartListenUdp : EspCommand
    {
        const int STATE_START = 0;
        const int STATE_SETCIPMUX_ONE = 1;
        const int STATE_SETCIPMUX_FINISHED = 2;

        const int STATE_START_LISTEN_UDP = 3;
        const int STATE_FINISHED = 4;

        const int STATE_ERROR = -1;

        const string OK = "OK";
        const string ERROR = "ERROR";
        const string ALREADY_CONNECTED = "ALREADY CONNECTED";

        /// <summary>
        /// the state
        /// </summary>
        int state;

        /// <summary>
        /// the bound port
        /// </summary>
        int port;

        /// <summary>
        /// The id is placed in the AT+CIPSTART request and copied into the result.
        /// </summary>
        int connectionId;

        /// <summary>
        /// the result of this command
        /// </summary>
        EspStartListenUdpArgs args;

        /// <summary>
        /// Initializes a new instance of the <see cref="EspCmdStartListenUdp" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="port">The port.</param>
        public EspCmdStartListenUdp(EspDevice device, int port, int connectionId)
            : base(device)
        {
            this.port = port;
            this.connectionId = connectionId;
            args = new EspStartListenUdpArgs();
            args.BoundPort = port;
            args.ConnectionId = connectionId;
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
                        state = STATE_SETCIPMUX_ONE;
                        // Multiple-connection mode must be on before AT+CIPSTART is sent with a
                        // connection id.
                        Device.comController.Write("AT+CIPMUX=1\r\n");
                        return 15;
                    }
                case STATE_SETCIPMUX_ONE:
                    {
                        return 30;
                    }
                case STATE_SETCIPMUX_FINISHED:
                    {
                        state = STATE_START_LISTEN_UDP;
                        // The remote address and port in this request are fixed; the local port
                        // and mode 2 follow them.
                        Device.comController.Write("AT+CIPSTART=" + connectionId + ",\"UDP\",\"192.168.4.0\",10000," + port + ",2\r\n");
                        return 45;
                    }
                case STATE_START_LISTEN_UDP:
                    {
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
            // An "OK" only advances the state while a request is pending; in other states it is
            // ignored.
            if (line.StartsWith(OK))
            {
                switch (state)
                {
                    case STATE_SETCIPMUX_ONE:
                        {
                            state = STATE_SETCIPMUX_FINISHED;
                            return;
                        }
                    case STATE_START_LISTEN_UDP:
                        {
                            args.IsOk = true;
                            state = STATE_FINISHED;
                            return;
                        }
                }
                return;
            }
            else if (line.StartsWith(ALREADY_CONNECTED))
            {
                args.IsOk = true;
                state = STATE_FINISHED;
            }
            else if (line.StartsWith(ERROR))
            {
                // An "ERROR" that follows an "ALREADY CONNECTED" does not turn the finished result
                // into a failure.
                if (!args.IsOk)
                {
                    args.IsOk = false;
                    state = STATE_ERROR;
                }
                return;
            }
        }

        /// <summary>
        /// invoke callback
        /// </summary>
        private void InvokeCallback()
        {
            var callback = this.Callback as CmdCallbackHandler<EspStartListenUdpArgs>;
            if (callback != null)
            {
                callback.Invoke(Device, args);
            }
        }
    }
}
