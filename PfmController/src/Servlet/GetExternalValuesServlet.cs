/*
 * Reads one 16-bit value, FEF25, from the first two bytes of a frame and stores it for GetValue.
 * Frames shorter than two bytes return null and keep the previous value.
 */
using PfmController.Data;

namespace PfmController.Servlet
{
    class GetExternalValuesServlet : GattServlet<BTExternalValues>
    {
        public GetExternalValuesServlet()
            : base(CMD_GET_EXTERNAL_DATA)
        {
        }

        private BTExternalValues values;

        public override BTExternalValues GetValue()
        {
            return values;
        }

        public override DataFrame HandlePost(DataFrame frame)
        {
            byte[] data = frame.Params;
            if (data == null || data.Length < 2)
                return null;

            BTExternalValues vs = new BTExternalValues();

            // The low byte comes first, so 0x10 and 0x02 give 0x0210, which is 528.
            vs.FEF25 = (data[0] & 0xFF) | (data[1] & 0xFF) << 8;

            values = vs;
            return new DataFrame(this.mCommand, new byte[] { (byte)1 });
        }
    }
}
