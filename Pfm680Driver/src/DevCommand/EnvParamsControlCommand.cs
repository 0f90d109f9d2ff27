/*
 * Builds the environment-parameter control frame in one of two forms: a single mode byte for a
 * read, or a six-byte block for a write carrying mode, temperature, humidity and barometric
 * pressure.
 */
using System;
using Pfm680Driver.Data;
using Pfm680Driver.DevData;

namespace Pfm680Driver.DevCommand
{
    internal class EnvParamsControlCommand : DataFrame
    {
        public const int MODEL_READ = 0;
        public const int MODEL_WRITE = 1;

        public EnvParamsControlCommand(int model)
            : base (CMD_ENV_PARAMS_CONTROL, new byte[]{ (byte)(model & 0xFF) })
        {
            // The one-argument form carries only the mode byte, so it throws when asked for
            // MODEL_WRITE; a write has to use the four-argument constructor.
            if (model == MODEL_WRITE) {
                throw new Exception("model MODEL_READ must have params envTemperature, envHumidity and envBarometricPressure");
            }
        }

        public EnvParamsControlCommand (int model, int envTemperature, int envHumidity, int envBarometricPressure)
            : base (CMD_ENV_PARAMS_CONTROL, null)
        {
            // Layout: mode at 0, temperature at 1-2, humidity at 3 and pressure at 4-5. The casts
            // to ushort keep the low 16 bits, so a negative temperature such as -5 is sent as 0xFB
            // 0xFF on a little-endian host.
            byte[] bytes = new byte[6];
            int index = 0;
            bytes [index] = (byte)(model & 0xFF);
            index++;
            Array.Copy (BitConverter.GetBytes ((ushort)envTemperature), 0, bytes, index, 2);
            index += 2;
            bytes [index] = (byte)(envHumidity & 0xFF);
            index++;
            Array.Copy (BitConverter.GetBytes ((ushort)envBarometricPressure), 0, bytes, index, 2);
            index += 2;
            Params = bytes;
        }
    }
}
