/*
 * Reads the current access point settings with AT+CWSAP_CUR?. DataReceived parses the
 * "+CWSAP_CUR:" line into EspGetCurApConfigArgs on the serial reader thread, and OK or ERROR ends
 * the exchange. After that, Run invokes the callback on every call.
 */
using System;

namespace EspController
{
    class EspCmdGetCurApConfig : EspCommand
    {
        const int STATE_START = 0;
        const int STATE_GET_CUR_AP = 1;
        const int STATE_FINISHED = 2;
        const int STATE_ERROR = -1;
        const string OK = "OK";
        const string ERROR = "ERROR";
        const string HEADER = "+CWSAP_CUR:";
        int state;
        EspGetCurApConfigArgs args;

        public EspCmdGetCurApConfig(EspDevice device) : base(device)
        {
            this.args = new EspGetCurApConfigArgs();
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
                    state = STATE_GET_CUR_AP;
                    Device.comController.Write("AT+CWSAP_CUR?\r\n");
                    return 30;
                case STATE_GET_CUR_AP:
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
            if (line.StartsWith(HEADER))
            {
                // Trim removes the newline so the last field parses. For example,
                // +CWSAP_CUR:"net","pw",5,3,4,0 gives Ssid net, Passwd pw, Channel 5, Encryption
                // 3, MaxConnection 4 and SsidHiden 0.
                string[] elem = line.Substring(HEADER.Length).Trim().Split(',');
                // Fewer than six fields is an error; any extra fields are ignored.
                if (elem.Length < 6)
                {
                    args.IsOk = false;
                    state = STATE_ERROR;
                    return;
                }
                // Substring strips the first and last characters, the surrounding quotes. A field
                // shorter than two characters throws, as does a non-numeric field below, and
                // either exception closes the serial port in ComController's read loop.
                args.Ssid = elem[0].Substring(1, elem[0].Length - 2);
                args.Passwd = elem[1].Substring(1, elem[1].Length - 2);
                args.Channel = int.Parse(elem[2]);
                args.Encryption = int.Parse(elem[3]);
                args.MaxConnection = int.Parse(elem[4]);
                args.SsidHiden = int.Parse(elem[5]);
            }
            else if (line.StartsWith(OK))
            {
                args.IsOk = true;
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
            var cb = this.Callback as CmdCallbackHandler<EspGetCurApConfigArgs>;
            if (cb != null)
                cb(Device, args);
        }
    }
}
