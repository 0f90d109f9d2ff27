/*
 * Queries version details with AT+GMR and fills an EspGMRArgs from the reply lines that
 * DataReceived sees on the serial reader thread. Run sends the command on its first call. Once OK
 * or ERROR arrives, each later Run call invokes the callback with the collected fields, so a
 * caller that keeps calling receives it more than once.
 */
using System;

namespace EspController
{
    class EspCmdGMR : EspCommand
    {
        const int STATE_START = 0;
        const int STATE_GMR = 1;
        const int STATE_FINISHED = 2;
        const int STATE_ERROR = -1;
        const string KEY_AT_VERSION = "AT version:";
        const string KEY_SDK_VERSION = "SDK version:";
        const string KEY_COMPILE_TIME = "compile time:";
        const string KEY_BIN_VERSION = "Bin version(Wroom 02):";
        const string OK = "OK";
        const string ERROR = "ERROR";

        int state;
        EspGMRArgs args;
        public EspCmdGMR(EspDevice espDevice) : base(espDevice)
        {
            this.args = new EspGMRArgs();
            this.args.Command = this;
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
                    state = STATE_GMR;
                    Device.comController.Write("AT+GMR\r\n");
                    return 0;
                case STATE_GMR:
                    return 50;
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
            if (line == null)
                return;
            if (line.StartsWith(KEY_AT_VERSION))
            {
                // Trim drops surrounding spaces and the newline bytes every line carries.
                args.ATVersion = line.Substring(KEY_AT_VERSION.Length).Trim();
            }
            else if (line.StartsWith(KEY_SDK_VERSION))
            {
                args.SDKVersion = line.Substring(KEY_SDK_VERSION.Length).Trim();
            }
            else if (line.StartsWith(KEY_COMPILE_TIME))
            {
                args.CompileTime = line.Substring(KEY_COMPILE_TIME.Length).Trim();
            }
            else if (line.StartsWith(KEY_BIN_VERSION))
            {
                args.BinVersion = line.Substring(KEY_BIN_VERSION.Length).Trim();
            }
            else if (line.StartsWith(OK))
            {
                args.IsOk = true;
                state = STATE_FINISHED;
            }
            else if (line.StartsWith(ERROR))
            {
                // ERROR also leads to STATE_FINISHED, so Run returns 100 here and only IsOk being
                // false tells the two outcomes apart.
                args.IsOk = false;
                state = STATE_FINISHED;
            }
        }

        void InvokeCallback()
        {
            // Callback is stored as object, so a delegate of any other type casts to null and is
            // silently not called.
            var cb = this.Callback as CmdCallbackHandler<EspGMRArgs>;
            if (cb != null)
                cb(Device, args);
        }
    }
}
