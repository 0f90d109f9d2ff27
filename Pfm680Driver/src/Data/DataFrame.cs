/*
 * One device command frame: a command byte plus an optional parameter block, with the known
 * command codes as constants. Subclasses fill in Params in their constructors. ToBytes lays the
 * frame out as 0x55 0xAA, a 2-byte little-endian length, the command, the parameters, a 2-byte
 * little-endian checksum taken from Sum, and a 0x0D terminator.
 */
namespace Pfm680Driver.Data {
	public class DataFrame {

		public const int CMD_UPLOAD_INST_INFO = 1;

		public const int CMD_UPLOAD_INST_STATE = 2;

		public const int CMD_UPLOAD_ZERO_STATE = 3;

		public const int CMD_UPLOAD_FVC_DATA = 4;

		public const int CMD_UPLOAD_FVC_CURVE = 5;
		
		public const int CMD_DATA_SYNC = 6;

		public const int CMD_UPLOAD_SCAN_CODE_CONTENT = 8;

		public const int CMD_DOWNLOAD_USERINFO = 9;

		public const int CMD_DOWNLOAD_PUSH_AND_PULL_TIMES = 16;

		public const int CMD_DOWNLOAD_PRED_VALUE = 17;

		public const int CMD_SYNC_TIME = 18;

		public const int CMD_DOWNLOAD_CALIBRATION_RESULT_DATA = 19;

		public const int CMD_UPLOAD_VC_DATA = 20;

		public const int CMD_UPLOAD_INTIME_CURVE = 21;

		public const int CMD_UPLOAD_MVV_DATA = 22;

		public const int CMD_UPLOAD_MVV_VC_CURVE = 23;

        public const int CMD_LOCK_DEVICE = 32;

        public const int CMD_TEST_CONTROL = 33;

        public const int CMD_DOWNLOAD_INSPECTION = 34;

        public const int CMD_SET_INSPECTION = 35;

        public const int CMD_UPLOAD_INSPECTION_RESULT = 36;

        public const int CMD_UPLOAD_NO_INSPECTION_RESULT = 37;

        public const int CMD_DELETE_INSPECTION_RESULT = 38;

        public const int CMD_DOWNLOAD_PREDICT_ALGORITHM_OPTIONS = 39;

        public const int CMD_UPLOAD_CALIBRATION_DATA = 40;

        public const int CMD_ENV_PARAMS_CONTROL = 41;

        public const int CMD_POP_MESSAGE_BOX = 48;

        public const int CMD_UPLOAD_ERRORS = 49;

        public const int CMD_UPLOAD_CALIBRATION_COEFFICIENT = 50;

        public const int CMD_UPLOAD_LINEAR_VERIFICATION_DATA_STATUS = 51;

        public const int CMD_UPLOAD_DEVICE_STATE = 145;

        public const int CMD_SET_DEVICE_TIME = 146;

        public DataFrame (byte command, byte[] paramBytes) {
            Cmd = command;
            Params = paramBytes;
        }

        public byte Cmd { get; set; }

        public byte[] Params { get; set; }

        /// <summary>
        /// A null Params counts as zero length, so Sum and ToBytes treat a frame without parameters
        /// as an empty block.
        /// </summary>
        public int ParamsLength {
            get {
                if (Params != null)
                    return Params.Length;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Adds the two header bytes, the two length bytes, the command and every parameter byte,
        /// then keeps the low 16 bits. For example, command 33 with the single parameter 1 has
        /// length 5, so the sum is 0x55+0xAA+5+0+33+1 = 294 (0x126).
        /// </summary>
        public int Sum {
            get {
                int sum = 0;
                sum += 0x55;
                sum += 0xAA;
                // The length counts the command, the parameters, the checksum and the terminator,
                // but not the four header bytes. It must match frameLength in ToBytes.
                int length = 1 + ParamsLength + 2 + 1; //command + params + sum + end
                sum += ((length >> 0) & 0xFF);
                sum += (length >> 8);
                sum += (Cmd & 0xFF);

                int size = ParamsLength;
                byte[] ps = Params;
                for (int i = 0; i < size; i++) {
                    sum += (ps [i] & 0xFF);
                }
                return sum & 0xFFFF;
            }
        }

        public byte[] ToBytes () {
            // The total size is the 5 header and command bytes, the parameters, and 3 trailing
            // bytes.
            int length = 5 + ParamsLength + 2 + 1; //0x55aa lensL lensH + command + params + sum + end
            byte[] bytes = new byte[length];

            int index = 0;
            bytes [index++] = 0x55;
            bytes [index++] = 0xAA;
            // length - 4 = ParamsLength + 4, the same value Sum uses. The two must agree or the
            // checksum will not match the length written.
            int frameLength = length - 4;
            bytes [index++] = (byte)((frameLength >> 0) & 0xFF);
            bytes [index++] = (byte)((frameLength >> 8) & 0xFF);
            bytes [index++] = Cmd;

            int size = ParamsLength;
            byte[] ps = Params;
            for (int i = 0; i < size; i++) {
                bytes [index++] = ps [i];
            }

            int sum = Sum;
            bytes[index++] = (byte)((sum >> 0) & 0xFF);;
            bytes[index++] = (byte)((sum >> 8) & 0xFF);;

            bytes [index++] = 0xD;          
            return bytes;
        }
        
    }
}
