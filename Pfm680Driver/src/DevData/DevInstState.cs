/*
 * Holds a one-byte device state and an int command source, with named codes for the state values.
 */
namespace Pfm680Driver.DevData
{
    internal class DevInstState
    {
        /// <summary>
        /// The codes ending in nibble 1, 0x01 through 0x61, differ only in the high nibble.
        /// ST_IDLE, ST_TEST_DONE, ST_SHUT_WIFI and ST_CHARGING use the plain values 0x00 to 0x04.
        /// </summary>
        public const byte ST_IDLE = 0x00;
        public const byte ST_FVC_TESTING = 0x01;
        public const byte ST_VC_TESTING = 0x11;
        public const byte ST_MVV_TESTING = 0x21;
        public const byte ST_CAL_TESTING = 0x31;
        public const byte ST_CHECK_TESTING = 0x41;
        public const byte ST_ZEROING = 0x51;
        public const byte ST_MOVING = 0x61;
        public const byte ST_TEST_DONE = 0x02;
        public const byte ST_SHUT_WIFI = 0x03;
        public const byte ST_CHARGING = 0x04;
        public byte State { get; set; }
        public int CmdSource { get; set;}
    }
}
