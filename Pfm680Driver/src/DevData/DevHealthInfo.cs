/*
 * Holds a person's ID, a sex flag (SEX_MALE or SEX_FEMALE), a birth timestamp, and byte-sized
 * height and weight.
 */
namespace Pfm680Driver.DevData
{
    public class DevHealthInfo
    {
        public const byte SEX_MALE = 0;

        public const byte SEX_FEMALE = 1;

        public string ID { get; set; }

        public byte Sex { get; set; }

        public long Birth { get; set; }

        public byte Height { get; set; }

        public byte Weight { get; set; }
    }
}
