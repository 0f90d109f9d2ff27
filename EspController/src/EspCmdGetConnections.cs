/*
 * Lists the device's open links with AT+CIPSTATUS. DataReceived, running on the serial reader
 * thread, turns each "+CIPSTATUS:" line into an EspConnection, reads the number after "STATUS:",
 * and on OK publishes the collected list. ERROR, or an entry line with too few fields, moves to
 * the error state. Each Run call made in the finished or error state invokes the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EspController
{
    class EspCmdGetConnections : EspCommand
    {
        const int STATE_START = 0;
        const int STATE_GET_CONNECTIONS = 1;
        const int STATE_FINISHED = 2;
        const int STATE_ERROR = -1;
        const string OK = "OK";
        const string ERROR = "ERROR";
        const string PLUS_CIPSTATUS = "+CIPSTATUS:";
        const string STATUS = "STATUS:";
        int state;
        EspGetConnectionArgs args;
        List<EspConnection> connections = new List<EspConnection>();

        public EspCmdGetConnections(EspDevice device) : base(device)
        {
            this.args = new EspGetConnectionArgs();
            // Starts as an empty array so that a callback after an error never sees null
            // Connections.
            this.args.Connections = new EspConnection[0];
        }

        public override void OnCreate()
        {
            base.OnCreate();
            this.Device.comController.DataReceived += DataReceived;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            this.Device.comController.DataReceived -= DataReceived;
        }

        public override int Run()
        {
            switch (state)
            {
                case STATE_START:
                    state = STATE_GET_CONNECTIONS;
                    Device.comController.Write("AT+CIPSTATUS\r\n");
                    return 30;
                case STATE_GET_CONNECTIONS:
                    return 60;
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
            if (line.StartsWith(PLUS_CIPSTATUS))
            {
                string[] elem = line.Substring(PLUS_CIPSTATUS.Length).Split(',');
                if (elem.Length >= 6)
                {
                    var con = new EspConnection();
                    // A non-numeric field makes int.Parse throw. The exception reaches
                    // ComController's read loop, which closes the serial port.
                    con.ConnectionId = int.Parse(elem[0]);
                    con.Type = elem[1];
                    // Drops the first and last characters, which are the quotes around the
                    // address.
                    con.RemoteIpAddress = elem[2].Substring(1, elem[2].Length - 2);
                    con.RemotePort = int.Parse(elem[3]);
                    con.LocalPort = int.Parse(elem[4]);
                    con.Tetype = int.Parse(elem[5]);
                    connections.Add(con);
                }
                else
                {
                    args.IsOk = false;
                    state = STATE_ERROR;
                }
            }
            else if (line.StartsWith(STATUS))
            {
                args.Status = int.Parse(line.Substring(STATUS.Length));
            }
            else if (line.StartsWith(OK))
            {
                args.IsOk = true;
                args.Connections = connections.ToArray();
                state = STATE_FINISHED;
            }
            else if (line.StartsWith(ERROR))
            {
                args.IsOk = false;
                state = STATE_ERROR;
            }
        }

        void InvokeCallback()
        {
            var cb = this.Callback as CmdCallbackHandler<EspGetConnectionArgs>;
            if (cb != null)
                cb(Device, args);
        }
    }
}
