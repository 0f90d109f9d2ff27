/*
 * Holds one protocol frame as a command byte plus params and writes it out as bytes;
 * BtDeviceController parses the same layout back into a DataFrame.
 */
namespace PfmController.Data {
    public class DataFrame {
        public DataFrame(byte command, byte[] para) {
            Cmd = command;
            Params = para;
        }
        public DataFrame() {
        }
        public byte Cmd {
            get; set;
        }
        public byte[] Params {
            get; set;
        }
        public int ParamsLen {
            get {
                if (Params != null) {
                    return Params.Length;
                }
                return 0;
            }
        }
        /// <summary>
        /// The layout is 0x55 0xaa, len, Cmd, params, checksum low byte, checksum high byte, 0x0d.
        /// len counts the bytes from the header through the params, and the checksum is their sum.
        /// Null Params give a frame with no params. Example: Cmd 0x03 with params {0x01} gives 55
        /// aa 05 03 01 08 01 0d.
        /// </summary>
        public byte[] ToBytes() {
            int paraLen = ParamsLen;
            int totalLen = 4 + paraLen + 2 + 1;

            byte[] bytes = new byte[totalLen];

            int offset = 0;
            bytes[offset++] = 0x55;
            bytes[offset++] = 0xaa;
            int len = totalLen - 3;
            // Only the low eight bits are stored, so params must be at most 251 bytes for the
            // length to be right.
            bytes[offset++] = (byte)(0xff & len);
            bytes[offset++] = Cmd;
            byte[] paras = Params;
            for (int i = 0; i < paraLen; i++) {
                bytes[offset++] = paras[i];
            }
            int fsum = 0;
            for (int i = 0; i < offset; i++) {
                fsum += bytes[i];
            }
            bytes[offset++] = (byte)(0xff & fsum);
            bytes[offset++] = (byte)((fsum >> 8) & 0xff);
            bytes[offset++] = 0x0d;
            return bytes;
        }
    }
}
