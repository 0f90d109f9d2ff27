using System;

namespace EspController
{
    /// <summary>
    /// Closes a connection id, but only after AT+CIPSTATUS shows that id is open; when it is absent
    /// the command succeeds without sending a close.
    /// </summary>
    class EspCmdCloseConnection : EspCommand
    {

        const int STATE_START = 0;

        const int STATE_GET_CONNECTIONS = 1;
        const int STATE_GET_CONNECTIONS_FINISHED = 2;

        const int STATE_CLOSE_CONNECTION = 3;
        const int STATE_FINISHED = 4;

        const int STATE_ERROR = -1;

        const string PLUS_CIPSTATUS = "+CIPSTATUS:";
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
        /// the connection id
        /// </summary>
        int connectionId;

        /// <summary>
        /// Is connected via TCP or UDP
        /// </summary>
        bool withConnectionId;

        /// <summary>
        /// Initializes a new instance of the <see cref="EspCmdCloseConnection" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public EspCmdCloseConnection(EspDevice device, int connectionId)
            : base(device)
        {
            args = new EspArgs();
            this.connectionId = connectionId;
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
                        state = STATE_GET_CONNECTIONS;
                        Device.comController.Write("AT+CIPSTATUS\r\n");
                        return 15;
                    }
                case STATE_GET_CONNECTIONS:
                    {
                        return 30;
                    }
                case STATE_GET_CONNECTIONS_FINISHED:
                    {
                        state = STATE_CLOSE_CONNECTION;
                        // The close request is sent only when the status listing contained the id.
                        Device.comController.Write("AT+CIPCLOSE=" + connectionId + "\r\n");
                        return 50;
                    }
                case STATE_CLOSE_CONNECTION:
                    {
                        return 80;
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
            // Each status line is split on commas and its first field parsed as the connection id.
            if (line.StartsWith(PLUS_CIPSTATUS))
            {
                string rest = line.Substring(PLUS_CIPSTATUS.Length);

                string[] array = rest.Split(new char[] { ',' });
                // A status line needs at least six fields; a shorter one fails the command.
                if (array.Length >= (2 + 4))
                {
                    // int.Parse throws on a first field that is not a number.
                    int id = int.Parse(array[0]);
                    if (connectionId == id)
                    {
                        withConnectionId = true;
                    }
                }
                else
                {
                    args.IsOk = false;
                    state = STATE_ERROR;
                    return;
                }
            }
            else if (line.StartsWith(OK))
            {
                switch (state)
                {
                    case STATE_GET_CONNECTIONS:
                        {
                            // Once the status "OK" arrives all status lines have been read, so the
                            // flag is final.
                            if (withConnectionId)
                            {
                                state = STATE_GET_CONNECTIONS_FINISHED;
                            }
                            else
                            {
                                // An id that is not open is treated as already closed and reported
                                // as success.
                                args.IsOk = true;
                                state = STATE_FINISHED;
                            }
                            return;
                        }
                    case STATE_CLOSE_CONNECTION:
                        {
                            args.IsOk = true;
                            state = STATE_FINISHED;
                            return;
                        }
                }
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
