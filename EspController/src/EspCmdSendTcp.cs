/*
 * Sends bytes over an open link. It writes AT+CIPSEND with the id and length, writes the bytes
 * once the ">" prompt arrives, then waits for SEND OK or SEND FAIL. DataReceived, on the serial
 * reader thread, moves the state forward and records every line. If OnDestroy finds the command
 * unfinished, it prints the state, the timings and those lines. Run invokes the callback on every
 * call made in an end state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EspController
{
    class EspCmdSendTcp : EspCommand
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
        /// <summary>
        /// Only "&gt;" is required, so the "&gt; " prompt that ComController delivers matches, as
        /// would any other line beginning with '&gt;'.
        /// </summary>
        const string READY_TO_SEND = ">";
        int state;
        EspSendTcpDataArgs args;
        int connectionId;
        byte[] data;
        int offset;
        int count;

        List<string> receivedLines = new List<string>();
        /// <summary>
        /// createTime is fixed at construction and startTime is reset in OnCreate, so the logged
        /// pair shows how long the command existed before it started listening.
        /// </summary>
        DateTime createTime = DateTime.Now, startTime = DateTime.Now;
        public EspCmdSendTcp(EspDevice device, int connectionId, byte[] data, int offset, int count) : base(device)
        {
            this.connectionId = connectionId;
            this.data = data;
            this.offset = offset;
            // Clips count to the bytes after offset, so the announced length matches what is
            // written.
            this.count = Math.Min(count, data.Length - offset);
            this.args = new EspSendTcpDataArgs();
            this.args.ConnectionId = this.connectionId;
            this.args.Length = this.count;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            startTime = DateTime.Now;
            this.Device.comController.DataReceived += DataReceived;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            this.Device.comController.DataReceived -= DataReceived;
            // An error ending is logged too, since only STATE_FINISHED skips the log.
            if (state != STATE_FINISHED)
            {
                Console.WriteLine("FINALY STATE: " + state);
                Console.WriteLine("create-time: " + createTime + ", start-time: " + startTime);
                Console.WriteLine("finish-time: " + DateTime.Now);
                for (int i = 0; i < receivedLines.Count(); i++)
                {
                    Console.WriteLine(receivedLines[i]);
                }
            }
        }

        public override int Run()
        {
            switch (state)
            {
                case STATE_START:
                    state = STATE_SET_PARAMS;
                    // For id 0 and 6 bytes this writes AT+CIPSEND=0,6 followed by \r\n.
                    Device.comController.Write("AT+CIPSEND=" + connectionId + "," + count + "\r\n");
                    return 20;
                case STATE_SET_PARAMS:
                    return 40;
                case STATE_SET_PARAMS_FINISHED:
                    state = STATE_SEND_DATA;
                    this.Device.comController.Write(this.data, this.offset, this.count);
                    return 60;
                case STATE_SEND_DATA:
                    return 80;
                case STATE_FINISHED:
                    InvokeCallback();
                    return 100;
                case STATE_ERROR:
                    InvokeCallback();
                    return -1;
            }
            return -1;
        }

        void DataReceived(object sender, string line, byte[] data)
        {
            // Every line seen while subscribed is kept, including unrelated output, until this
            // object is dropped.
            receivedLines.Add(line);
            if (line.StartsWith(READY_TO_SEND))
            {
                switch (this.state)
                {
                    case STATE_SET_PARAMS:
                        this.state = STATE_SET_PARAMS_FINISHED;
                        break;
                    default:
                        Console.WriteLine("RECEIVED >>> IN ERROR STATE: " + this.state);
                        break;
                }
            }
            else if (line.StartsWith(OK))
            {
            }
            else if (line.StartsWith(SEND_OK))
            {
                // Success is decided only by SEND OK; the OK that answers CIPSEND is passed over
                // above.
                this.args.IsOk = true;
                this.state = STATE_FINISHED;
            }
            else if (line.StartsWith(SEND_FAIL))
            {
                this.args.IsOk = false;
                this.state = STATE_ERROR;
            }
            else if (line.StartsWith(ERROR))
            {
                this.args.IsOk = false;
                this.state = STATE_ERROR;
            }
        }

        void InvokeCallback()
        {
            var cb = this.Callback as CmdCallbackHandler<EspSendTcpDataArgs>;
            if (cb != null)
                cb(Device, args);
        }
    }
}
