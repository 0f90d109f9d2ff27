/*
 * Base class for the per-command frame handlers. Each subclass is built with its command code,
 * which becomes the Cmd of its replies. HandlePost reads an incoming frame and returns the reply,
 * and GetValue then returns the value parsed from it, of type T.
 */
namespace PfmController.Servlet {
    abstract class GattServlet<T> {
        internal const byte CMD_INST_INFO = 0x01;
        internal const byte CMD_INST_STATE = 0x02;
        internal const byte CMD_CELL_STATE = 0x03;
        internal const byte CMD_GET_DATA = 0x04;
        internal const byte CMD_GET_CURVE = 0x05;
        internal const byte CMD_CHECK_SYNC = 0x06;
        internal const byte CMD_ERROR = 0x07;
        internal const byte CMD_GET_USERINFO = 0x08;
        internal const byte CMD_SET_USERINFO = 0x09;
        /// <summary>
        /// The codes are hex, so 0x10 comes right after 0x09.
        /// </summary>
        internal const byte CMD_GET_EXTRAPOLATED_VOLUME = 0x10;
        internal const byte CMD_SET_REDICTED_VALUES = 0x11;
        internal const byte CMD_SET_SYSTEM_TIME = 0x12;
        internal const byte CMD_GET_EXTERNAL_DATA = 0x13;

        protected byte mCommand;
        public abstract T GetValue();
        public abstract Data.DataFrame HandlePost(Data.DataFrame frame);

        public GattServlet(byte command) {
            mCommand = command;
        }
    }
}
