/*
 * Decodes an instrument information frame: the first byte is a type and the remaining bytes are
 * ASCII text stored as the value.
 */
using System;
using System.Text;
using PfmController.Data;

namespace PfmController.Servlet
{
    class InstrumentInfoServlet : GattServlet<BTInstrumentInfo>
    {
        public InstrumentInfoServlet()
            : base(CMD_INST_INFO)
        {
        }

        protected BTInstrumentInfo mInstrumentInfo;

        public override BTInstrumentInfo GetValue()
        {
            return this.mInstrumentInfo;
        }

        public override DataFrame HandlePost(DataFrame frame)
        {
            byte[] vs = frame.Params;
            // Frames of one byte or fewer still get the byte 1 acknowledgement but keep the
            // earlier info.
            if (vs != null && vs.Length > 1)
            {
                BTInstrumentInfo vn = new BTInstrumentInfo();
                vn.Type = (byte)(0xff & vs[0]);
                String value = Encoding.ASCII.GetString(vs, 1, vs.Length - 1);
                // Strips NUL padding anywhere in the text, so type 1 followed by 'A', 'B', 0, 0
                // gives Value "AB".
                value = value.Replace("\0", "");
                vn.Value = value;
                this.mInstrumentInfo = vn;
            }
            return new DataFrame(this.mCommand, new byte[] { (byte)1 });
        }
    }
}
