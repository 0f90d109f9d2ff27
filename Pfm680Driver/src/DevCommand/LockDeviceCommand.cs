/*
 * Builds the lock-device frame. Its single parameter byte is the mode: 1 requests the lock and 0
 * releases it.
 */
using Pfm680Driver.Data;
using Pfm680Driver.DevData;

namespace Pfm680Driver.DevCommand
{
    internal class LockDeviceCommand : DataFrame
    {
        public const byte MODEL_REQUEST_LOCK = 1;
        public const byte MODEL_RELEASE_LOCK = 0;

        public LockDeviceCommand (byte model) : base (CMD_LOCK_DEVICE, new byte[]{ model })
        {

        }
    }
}
