/*
 * Parses a battery-state frame: the first param byte becomes BatteryState, so 0x03 gives
 * ST_CHARGING. Null or empty params leave GetValue null. Every call replies with the same command
 * and the single param 0x01.
 */
namespace PfmController.Servlet {
    class BatteryStateServlet: GattServlet<Data.BTBatteryState> {
        protected Data.BTBatteryState mBtBatteryState = null;
        public BatteryStateServlet()
            : base(CMD_CELL_STATE) {
        }
        public override Data.BTBatteryState GetValue() {
            return mBtBatteryState;
        }
        public override Data.DataFrame HandlePost(Data.DataFrame frame) {
            byte[] parms = frame.Params;
            if (parms != null && parms.Length > 0) {
                mBtBatteryState = new Data.BTBatteryState();
                mBtBatteryState.BatteryState = parms[0] & 0xff;
            }
            return new Data.DataFrame(mCommand, new byte[] { 0x01 });
        }
    }
}
