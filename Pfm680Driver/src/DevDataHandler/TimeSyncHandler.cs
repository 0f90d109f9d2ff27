/*
 * Answers CMD_SYNC_TIME with the host's local clock as six bytes: year, month, day, hour, minute,
 * second. The incoming frame is ignored.
 */
using System;
using Pfm680Driver.Data;

namespace Pfm680Driver.DevDataHandler
{
    internal class TimeSyncHandler : BaseDevDataHandler
    {
        public TimeSyncHandler()
            : base(DataFrame.CMD_SYNC_TIME)
        {
        }

        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            DateTime time = DateTime.Now;
            // Year % 100 keeps only the last two digits, so the century is not sent.
            byte[] bytes = new byte[] {
				(byte)((time.Year % 100) & 0xff),
				(byte)(time.Month & 0xff),
				(byte)(time.Day & 0xff),
				(byte)(time.Hour & 0xff),
				(byte)(time.Minute & 0xff),
				(byte)(time.Second & 0xff)
			};
            return new DataFrame(this._cmd, bytes);
        }
    }
}
