/*
 * Holds the battery state code taken from the first param byte of a battery-state frame; the ST_
 * constants name its values.
 */
namespace PfmController.Data {
    public class BTBatteryState {
        public const int ST_LESS = 0x00;
        public const int ST_LOW = 0x01;
        public const int ST_NORMAL = 0x02;
        public const int ST_CHARGING = 0x03;
        public const int ST_CHARGED = 0x04;
        public int BatteryState { get; set; }
    }
}
