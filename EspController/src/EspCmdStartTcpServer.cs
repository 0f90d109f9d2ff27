/*
 * Starts a TCP server on the device with four AT commands in order: CIPMUX=1, CIPDINFO=1,
 * CIPSERVER=1 with the port, then CIPSTO=10. Run is polled repeatedly. Each call either writes the
 * next command and moves to a waiting state, or only reports progress while waiting. DataReceived
 * moves a waiting state to its finished state on an OK line, or to the error state on an ERROR
 * line. The state field is the only link between them.
 */
using System;

namespace EspController
{
    class EspCmdStartTcpServer : EspCommand
    {
        const int STATE_START = 0;
        const int STATE_SETCIPMUX_ONE = 1;
        const int STATE_SETCIPMUX_FINISHED = 2;

        const int STATE_SETCIPDINFO_ONE = 3;
        const int STATE_SETCIPDINFO_FINISHED = 4;

        /// <summary>
        /// Its value lies between the CIPDINFO and server states, but the timeout step runs last,
        /// after the server starts; the numbers are labels, not an order.
        /// </summary>
        const int STATE_SETTIMEOUT = 5;

        const int STATE_START_TCP_SERVER = 6;
        const int STATE_START_TCP_SERVER_FINISHED = 7;

        const int STATE_FINISHED = 8;

        const int STATE_ERROR = -1;

        /// <summary>
        /// Replies are matched with StartsWith, so any line beginning with these letters counts.
        /// </summary>
        const string OK = "OK";
        const string ERROR = "ERROR";

        /// <summary>
        /// the state
        /// </summary>
        int state;

        /// <summary>
        /// the port
        /// </summary>
        int port;

        /// <summary>
        /// the result of this command
        /// </summary>
        EspStartTcpServerArgs args;
        /// <summary>
        /// Initializes a new instance of the <see cref="EspCmdStartTcpServer" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="port">The port.</param>
        public EspCmdStartTcpServer(EspDevice device, int port)
            : base(device)
        {
            this.port = port;
            // The port is put in the result here, so the callback sees the requested port whether
            // the command succeeds or fails.
            args = new EspStartTcpServerArgs();
            args.Port = port;
        }

        /// <summary>
        /// called this command is created.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            // This subscription must exist before Run is first called; without it no reply
            // advances the state, and Run stays in a waiting state.
            this.Device.comController.DataReceived += DataReceived;
        }

        /// <summary>
        /// called this command is destroyed.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            // After this, the handler no longer reacts to lines arriving from the shared
            // controller.
            this.Device.comController.DataReceived -= DataReceived;
        }

        /// <summary>
        /// Runs this command.
        /// </summary>
        /// <returns>the progress of this command. If commnd is done, return 100, if this comand is error return -1;. </returns>
        public override int Run()
        {
            // Progress climbs 10 to 80 through the four send-and-wait pairs, then 100 on success
            // or -1 on error. For example, sending CIPMUX returns 10, and every call before its OK
            // arrives returns 20.
            switch (state)
            {
                case STATE_START:
                    {
                        state = STATE_SETCIPMUX_ONE;
                        Device.comController.Write("AT+CIPMUX=1\r\n");
                        return 10;
                    }
                case STATE_SETCIPMUX_ONE:
                    {
                        return 20;
                    }
                case STATE_SETCIPMUX_FINISHED:
                    {
                        state = STATE_SETCIPDINFO_ONE;
                        Device.comController.Write("AT+CIPDINFO=1\r\n");
                        return 30;
                    }
                case STATE_SETCIPDINFO_ONE:
                    {
                        return 40;
                    }
                case STATE_SETCIPDINFO_FINISHED:
                    {
                        state = STATE_START_TCP_SERVER;
                        Device.comController.Write("AT+CIPSERVER=1," + port + "\r\n");
                        return 50;
                    }
                case STATE_START_TCP_SERVER:
                    {
                        return 60;
                    }
                case STATE_START_TCP_SERVER_FINISHED:
                    {
                        state = STATE_SETTIMEOUT;
                        Device.comController.Write("AT+CIPSTO=10\r\n");
                        return 70;
                    }
                case STATE_SETTIMEOUT:
                    {
                        return 80;
                    }
                case STATE_FINISHED:
                    {
                        // This runs on every Run call made in this state, so the reply handler
                        // only records the outcome and the polling caller delivers it.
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

            if (line.StartsWith(OK))
            {
                // An OK that arrives in a state not listed here, such as finished or error, is
                // ignored.
                switch (state)
                {
                    case STATE_SETCIPMUX_ONE:
                        {
                            state = STATE_SETCIPMUX_FINISHED;
                            return;
                        }
                    case STATE_SETCIPDINFO_ONE:
                        {
                            state = STATE_SETCIPDINFO_FINISHED;
                            return;
                        }
                    case STATE_START_TCP_SERVER:
                        {
                            state = STATE_START_TCP_SERVER_FINISHED;
                            return;
                        }
                    // Only the OK for the timeout command, the last step, marks success.
                    case STATE_SETTIMEOUT:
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
                // An ERROR line ends the command from any state, even before the first command is
                // written.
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
            // If Callback is null or a handler for another argument type, the cast gives null and
            // nothing is invoked.
            var callback = this.Callback as CmdCallbackHandler<EspStartTcpServerArgs>;
            if (callback != null)
            {
                callback.Invoke(Device, args);
            }
        }
    }
}
