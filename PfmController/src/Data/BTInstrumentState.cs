/*
 * Holds the instrument state code. ST_SHUT_BLE makes PfmDeviceController disconnect, and
 * ST_TESTING and ST_TEST_DONE decide its DeviceState.
 */
namespace PfmController.Data {
    public class BTInstrumentState {
        public const int ST_IDLE = 0x00;
        public const int ST_TESTING = 0x01;
        public const int ST_TEST_DONE = 0x02;
        public const int ST_SHUT_BLE = 0x03;
        public const int ST_CHARGING = 0x04;

        public int InstrumentState { get; set; }
    }
}
