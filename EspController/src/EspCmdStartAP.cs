using System;

namespace EspController
{
    /// <summary>
    /// Brings up the access point in three steps: multiple-connection mode, the network settings,
    /// then a fixed static address and mask.
    /// </summary>
    class EspCmdStartAP : EspCommand
    {
        const int STATE_START = 0;

        const int STATE_SETCIPMUX_ONE = 1;
        const int STATE_SETCIPMUX_ONE_FINISHED = 2;

        const int STATE_STARTAP = 3;
        const int STATE_STARTAP_FINISHED = 4;

        const int STATE_SET_STATIC_IP = 5;

        const int STATE_FINISHED = 6;

        const int STATE_ERROR = -1;

        const string OK = "OK";
        const string ERROR = "ERROR";

        /// <summary>
        /// the state
        /// </summary>
        int state;

        /// <summary>
        /// the ssid
        /// </summary>
        string ssid;

        /// <summary>
        /// the passwd
        /// </summary>
        string passwd;

        /// <summary>
        /// the channel
        /// </summary>
        int channel = 1;

        EspStartApArgs args;

        /// <summary>
        /// Initializes a new instance of the <see cref="EspCmdStartAP" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="ssid">The ssid.</param>
        /// <param name="passwd">The passwd.</param>
        /// <param name="channel">The channel.</param>
        public EspCmdStartAP(EspDevice device, string ssid, string passwd, int channel) : base(device) 
        {
            this.ssid = ssid;
            this.passwd = passwd;
            this.channel = channel;
            args = new EspStartApArgs();
            args.Ssid = ssid;
            args.Passwd = passwd;
            args.Channel = channel;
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
                        Device.comController.Write("AT+CIPMUX=1\r\n");
                        return 15;
                    }
                case STATE_SETCIPMUX_ONE:
                    {
                        return 30;
                    }
                case STATE_SETCIPMUX_ONE_FINISHED:
                    {
                        state = STATE_STARTAP;
                        // The name and password are escaped so a quote, comma or backslash inside
                        // them cannot end the quoted value; the trailing 4 is sent as given.
                        Device.comController.Write("AT+CWSAP=\"" + EscapeParam(ssid) + "\",\"" + EscapeParam(passwd) + "\"," + channel + ",4\r\n");
                        return 45;
                    }
                case STATE_STARTAP:
                    {
                        return 60;
                    }
                case STATE_STARTAP_FINISHED:
                    {
                        state = STATE_SET_STATIC_IP;
                        Device.comController.Write("AT+CIPAP=\"192.168.4.1\",\"192.168.4.1\",\"255.255.255.0\"\r\n");
                        return 75;
                    }
                case STATE_SET_STATIC_IP:
                    {
                        return 90;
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
        /// escapes the special characters of a quoted command parameter.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>the escaped value.</returns>
        private static string EscapeParam(string value)
        {
            if (value == null)
            {
                // A null value is passed through, and string concatenation then writes it as an
                // empty value.
                return value;
            }
            // Backslashes are doubled first, so the backslashes added for quotes and commas are
            // not doubled again, e.g. a"b becomes a\"b.
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace(",", "\\,");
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
                switch (state)
                {
                    case STATE_SETCIPMUX_ONE:
                        {
                            state = STATE_SETCIPMUX_ONE_FINISHED;
                            return;
                        }

                    case STATE_STARTAP:
                        {
                            state = STATE_STARTAP_FINISHED;
                            return;
                        }
                    case STATE_SET_STATIC_IP:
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
            var callback = this.Callback as CmdCallbackHandler<EspStartApArgs>;
            if (callback != null)
            {
                callback.Invoke(Device, args);
            }
        }
    }
}
