/*
 * Turns the first parameter byte into a DevInstState with CmdSource 3, caches it in _value, and
 * reports it to the context.
 */
using Pfm680Driver.DevData;
using Pfm680Driver.Data;

namespace Pfm680Driver.DevDataHandler
{
    class ZeroStateHandler : BaseDevDataHandler
    {
        DevInstState _value;

        public ZeroStateHandler() : base(DataFrame.CMD_UPLOAD_ZERO_STATE)
        { }

        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            byte[] reqParams = frame.Params;
            int reqParamLength = frame.ParamsLength;
            if (reqParamLength >= 1)
            {
                DevInstState tmp = new DevInstState();
                tmp.State = reqParams[0];
                tmp.CmdSource = 3;

                _value = tmp;
            }

            // An empty frame re-reports the cached state. If no state has ever been decoded,
            // nothing is reported.
            if (_value != null)
            {
                context.DevInstStateReceived(_value);
            }

            return null;
        }
    }
}
