using System;
using System.Linq;

namespace EspController
{
    /// <summary>
    /// Sends one UDP datagram on an existing connection by issuing AT+CIPSEND with the target
    /// address, waiting for the "&gt;" prompt, then writing the raw bytes and waiting for the send
    /// result.
    /// </summary>
    class EspCmdSendUdp : EspCommand
    {
        const int STATE_START = 0;
        const int STATE_SET_PARAMS = 1;
        const int STATE_SET_PARAMS_FINISHED = 2;
        const int STATE_SEND_DATA = 3;
        const int STATE_FINISHED = 4;
        const int STATE_ERROR = -1;

        const string OK = "OK";
        const string SEND_OK = "SEND OK";
        const string SEND_FAIL = "SEND FAIL";
        const string ERROR = "ERROR";
        const string READY_TO_SEND = ">";
        /// <summary>
        /// the state
        /// </summary>
        int state;
        /// <summary>
        /// the connection id
        /// </summary>
        int connectionId;

        /// <summary>
        /// the remote ip adderss
        /// </summary>
        string ipAddress;
        /// <summary>
        /// the remote port
        /// </summary>
        int port;

        /// <summary>
        /// the data to be sent
        /// </summary>
        byte[] data;
        /// <summary>
        /// the offset of data
        /// </summary>
        int offset;

        /// <summary>
        /// the count of data
        /// </summary>
        int count;

        /// <summary>
        /// the result of this command
        /// </summary>
        EspSendUdpDataArgs args;

        
        /// <summary>
        /// Initializes a new instance of the <see cref="EspCmdSendUdp" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="connectionId">The connection id.</param>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="port">The port.</param>
        /// <param name="data">The data.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The count.</param>
        public EspCmdSendUdp(EspDevice device, int connectionId, string ipAddress, int port, byte[] data, int offset, int count)
            : base(device)
        {
            this.connectionId = connectionId;
            this.ipAddress = ipAddress;
            this.port = port;
            this.data = data;
            this.offset = offset;
            // The count is clamped so the write never runs past the end of the buffer, e.g. a
            // 100-byte array with offset 90 and count 50 sends 10 bytes.
            this.count = Math.Min(count, data.Length - offset);

            args = new EspSendUdpDataArgs();
            args.ConnectionId = connectionId;
            args.IpAddress = ipAddress;
            args.Port = port;
            // The reported length is the clamped count, not the count the caller asked for.
            args.Length = this.count;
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
                        state = STATE_SET_PARAMS;
                        // The byte count in this request must match the bytes written later, since
                        // the module reads exactly that many bytes after the prompt.
                        Device.comController.Write("AT+CIPSEND=" + connectionId + "," + count + ",\"" + ipAddress + "\"," + port + "\r\n");
                        return 20;
                    }
                case STATE_SET_PARAMS:
                    {
                        // Waiting for the ">" prompt; DataReceived moves the state on, so Run only
                        // reports progress here.
                        return 40;
                    }
                case STATE_SET_PARAMS_FINISHED:
                    {
                        state = STATE_SEND_DATA;
                        // The payload is written only after the prompt arrives, otherwise the
                        // module would not treat the bytes as data.
                        Device.comController.Write(data, offset, count);
                        return 60;
                    }
                case STATE_SEND_DATA:
                    {
                        // Waiting for "SEND OK" or "SEND FAIL" from the module.
                        return 80;
                    }
                case STATE_FINISHED:
                    {
                        // Finished and error states invoke the callback on every Run call that
                        // reaches them, so the caller is expected to stop running the command once
                        // it sees 100 or -1.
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

            // A ">" line only counts while the request is pending, so a stray prompt in a later
            // state is ignored.
            if (line.StartsWith(READY_TO_SEND))
            {
                if (state == STATE_SET_PARAMS)
                {
                    state = STATE_SET_PARAMS_FINISHED;
                    return;
                }
            }
            else if (line.StartsWith(OK))
            {
                return;
            }
            else if (line.StartsWith(SEND_OK))
            {
                args.IsOk = true;
                state = STATE_FINISHED;
            }
            else if (line.StartsWith(ERROR))
            {
                args.IsOk = false;
                state = STATE_ERROR;
                return;
            }
            else if (line.StartsWith(SEND_FAIL))
            {
                args.IsOk = false;
                state = STATE_ERROR;
            }
        }

        /// <summary>
        /// invoke callback
        /// </summary>
        private void InvokeCallback()
        {
            var callback = this.Callback as CmdCallbackHandler<EspSendUdpDataArgs>;
            if (callback != null)
            {
                callback.Invoke(Device, args);
            }
        }
    }
}
