using Pfm680Driver.Data;
using Pfm680Driver.DevData;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevCommand
{
    internal class SetDeviceTimeCommand : DataFrame
    {
        /// <summary>
        /// The timestamp in seconds since 1970 is converted to date-time field bytes for the params.
        /// </summary>
        public SetDeviceTimeCommand (long timestampSeconds) : base (CMD_SET_DEVICE_TIME, TimeUtils.ToYmdhmsBytes(timestampSeconds))
        {

        }
    }
}
