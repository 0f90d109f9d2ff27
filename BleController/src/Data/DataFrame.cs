/*
 * Builds and holds one serial frame: a command byte plus up to 120 parameter bytes. ToByte lays it
 * out as 55 AA, a little-endian length, the command, the parameters, a 16-bit little-endian byte
 * sum and 0x0D. ComManager's reader fills Cmd and Params from received bytes, and WriteFrame sends
 * ToByte's output.
 */
using System;
using System.Linq;

namespace BleController.Data
{
    class DataFrame
    {
        public byte Cmd { get; set; }
        public byte Report { get { return Cmd; } }

        public byte[] Params 
        {
            get 
            {
                // Returns a fresh copy of only the used bytes, so callers cannot alter the stored
                // parameters.
                byte[] pp = new byte[paramsLen];
                for (int i = 0; i < paramsLen; i++)
                {
                    pp[i] = mParams[i];
                }
                return pp;
            }
            set
            {
                if (value == null)
                {
                    paramsLen = 0;
                    return;
                }
                // Input longer than 120 bytes is cut to its first 120 bytes.
                paramsLen = Math.Min(MAX_PARAMS_SIZE, value.Length);
                for (int i = 0; i < paramsLen; i++)
                {
                    mParams[i] = value[i];
                }
            }
        }

        public const int MAX_PARAMS_SIZE = 120;

        private byte[] mParams = new byte[MAX_PARAMS_SIZE];
        private int paramsLen;

        public int GetSumCheck()
        {
            int s = 0;
            s += 0x55;
            s += 0xAA;
            int len = GetLen();
            s += len & 0xff;
            s += len >> 8;
            s += Cmd;
            for (int i = 0; i < paramsLen; i++)
            {
                s += mParams[i];
            }
            return s & 0xffff;
        }

        public int GetLen()
        {
            // Counts the command, the parameters and the three trailing bytes (checksum and 0x0D),
            // but not the four header and length bytes, so one parameter gives 5.
            return 1 + paramsLen + 3;
        }

        public byte[] ToByte()
        {
            // For example, Cmd 01 and Params {02} give 55 AA 05 00 01 02, whose sum is 0x107, then
            // 07 01 0D, nine bytes in all.
            byte[] buf = new byte[5 + paramsLen + 3];
            int iter = 0;
            int s = 0;
            buf[iter++] = 0x55;
            s += 0x55;
            buf[iter++] = 0xAA;
            s += 0xAA;
            int len = GetLen();
            buf[iter++] = (byte) (len & 0xff);
            s += len & 0xff;
            buf[iter++] = (byte) (len >> 8);
            s += len >> 8;
            buf[iter++] = Cmd;
            s += Cmd;
            for (int i = 0; i < paramsLen; i++)
            {
                buf[iter++] = mParams[i];
                s += mParams[i];
            }
            buf[iter++] = (byte) (s & 0xff);
            buf[iter++] = (byte)(s >> 8);
            buf[iter++] = 0x0D;
            return buf;
        }
    }
}
