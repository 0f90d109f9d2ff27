/*
 * Decodes six consecutive unsigned bytes, in the order Lx, Li, Mx, Mi, Hx, Hi, into a
 * DevPushAndPullTimes. The result is kept in _value and passed to the context.
 */
using Pfm680Driver.DevData;

namespace Pfm680Driver.DevDataHandler
{
    class PushAndPullTimesHandler : BaseDevDataHandler
    {
        /// <summary>
        /// Holds the most recently decoded record; every frame replaces it.
        /// </summary>
        DevPushAndPullTimes _value;

        public PushAndPullTimesHandler() : base(Data.DataFrame.CMD_DOWNLOAD_PUSH_AND_PULL_TIMES)
        { }

        public override Data.DataFrame Handle(Data.DataFrame frame, Pfm680Context context)
        {
            byte[] reqParams = frame.Params;
            DevPushAndPullTimes pushAndPullTimes = new DevPushAndPullTimes();

            int off = 0;

            pushAndPullTimes.Lx = reqParams[off] & 0xFF;
            off++;

            pushAndPullTimes.Li = reqParams[off] & 0xFF;
            off++;

            pushAndPullTimes.Mx = reqParams[off] & 0xFF;
            off++;

            pushAndPullTimes.Mi = reqParams[off] & 0xFF;
            off++;

            pushAndPullTimes.Hx = reqParams[off] & 0xFF;
            off++;

            pushAndPullTimes.Hi = reqParams[off] & 0xFF;
            off++;

            _value = pushAndPullTimes;
            context.DevPushAndPullTimesReceived(_value);
           
            // No reply frame is produced for this command, unlike the calibration handler.
            return null;
        }
    }
}
