/*
 * Parses a CMD_UPLOAD_VC_DATA frame into a DevVcData, reports it to the context, and replies with
 * one 0x01 byte under the same command. The last value that parsed is kept in _value and reported
 * again whenever a frame is empty or too short.
 */
using Pfm680Driver.Data;

namespace Pfm680Driver.DevDataHandler
{
    internal class VcDataHandler : BaseDevDataHandler
    {
        public VcDataHandler()
            : base(DataFrame.CMD_UPLOAD_VC_DATA)
        {

        }

        /// <summary>
        /// Stays null until one frame parses. After that it is only replaced, never cleared.
        /// </summary>
        DevData.DevVcData _value;

        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            if (frame.ParamsLength > 0)
            {
                byte[] bytes = frame.Params;
                DevData.DevVcData vc = new DevData.DevVcData();
                int index;
                // index comes back at the uid's zero terminator, and the +1 moves past it to the
                // time bytes.
                vc.Uid = StringUtils.FromBytes(bytes, 0, out index);
                index += 1;
                // Needs 6 time bytes plus six 2-byte fields after the uid. A uid "AB" puts index
                // at 3, so the frame must hold at least 21 bytes.
                if (bytes.Length >= index + 6 + 2 * 6)
                {
                    // A bad date in the frame makes ToTimestamp return 0 rather than stop the
                    // parse.
                    vc.Time = TimeUtils.ToTimestamp(bytes, index);
                    index += 6;
                    ConvertFromBytes(bytes[index], bytes[index + 1]);
                    index += 2;
                    vc.VC = ConvertFromBytes(bytes[index], bytes[index + 1]);
                    index += 2;
                    vc.VT = ConvertFromBytes(bytes[index], bytes[index + 1]);
                    index += 2;
                    vc.IRV = ConvertFromBytes(bytes[index], bytes[index + 1]);
                    index += 2;
                    vc.ERV = ConvertFromBytes(bytes[index], bytes[index + 1]);
                    index += 2;
                    vc.IC = ConvertFromBytes(bytes[index], bytes[index + 1]);
                    index += 2;
                    this._value = vc;
                }
            }
            if (this._value != null)
            {
                context.DevVcDataReceived(this._value);
            }
            return new DataFrame(this._cmd, new byte[1] { 0x01 });
        }
    }
}
