/*
 * Sends "AT" once and follows the reply through state, which DataReceived sets on the serial
 * reader thread and Run reads. Run returns 30 right after sending, 60 while waiting, 100 after a
 * line starting with "OK" and -1 after one starting with "ERROR". Lines count only between
 * OnCreate and OnDestroy, which add and remove the handler. This command has no callback.
 */
using System;

namespace EspController
{
    class EspCmdAt : EspCommand
    {
        const int STATE_START = 0;
        const int STATE_SEND_AT = 1;
        const int STATE_FINISHED = 2;
        const int STATE_ERROR = -1;
        const string OK = "OK";
        const string ERROR = "ERROR";
        int state;
        public EspCmdAt(EspDevice device) : base(device)
        {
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
                    state = STATE_SEND_AT;
                    Device.comController.Write("AT\r\n");
                    return 30;
                case STATE_SEND_AT:
                    return 60;
                case STATE_FINISHED:
                    return 100;
                case STATE_ERROR:
                    return -1;
            }
            return -1;
        }

        void DataReceived(object sender, string line, byte[] data)
        {
            // Only the prefix is checked because every line arrives with its newline bytes.
            if (line.StartsWith(OK))
            {
                state = STATE_FINISHED;
            }
            else if (line.StartsWith(ERROR))
            {
                state = STATE_ERROR;
            }
        }
    }
}
