/*
 * Builds the CMD_DOWNLOAD_USERINFO reply from context.Inspection and ignores the incoming frame.
 * The payload is the ID as ASCII, a zero terminator, then sex, three date bytes of the birth
 * timestamp, height and weight, one byte each.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pfm680Driver.Data;
using Pfm680Driver.DevData;

namespace Pfm680Driver.DevDataHandler
{
    internal class SetHealthInfoHandler : BaseDevDataHandler
    {
        public SetHealthInfoHandler()
            : base(DataFrame.CMD_DOWNLOAD_USERINFO)
        {
        }

        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            DevHealthInfo info = context.Inspection;

            // Encoding.ASCII turns any non-ASCII character of the ID into '?'.
            byte[] bytes = Encoding.ASCII.GetBytes(info.ID);
            // Seven bytes follow the ID: terminator, sex, three date bytes, height and weight. An
            // 8-character ID therefore gives a 15-byte payload.
            int len = bytes.Length + 1 + 1 + 3 + 1 + 1;
            byte[] newBytes = new byte[len];
            bytes.CopyTo(newBytes, 0);
            int index = bytes.Length;
            newBytes[index++] = 0;
            newBytes[index++] = info.Sex;
            // Only year, month and day of the six bytes ToYmdhmsBytes returns are sent, so the
            // time of day is dropped.
            byte[] datetime = TimeUtils.ToYmdhmsBytes(info.Birth);
            newBytes[index++] = datetime[0];
            newBytes[index++] = datetime[1];
            newBytes[index++] = datetime[2];
            newBytes[index++] = info.Height;
            newBytes[index++] = info.Weight;
            
            return new DataFrame(this._cmd, newBytes);
        }
    }
}
