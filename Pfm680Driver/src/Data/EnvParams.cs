/*
 * Holds temperature, humidity and atmosphere as plain integers.
 */
namespace Pfm680Driver.Data
{
    public class EnvParams
    {
        public int Temperature { get; set; }

        public int Humidity { get; set; }

        public int Atmosphere { get; set; }
    }
}
