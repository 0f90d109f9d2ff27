/*
 * Acknowledges whatever command it is built with by replying byte 1, ignoring the incoming frame
 * and exposing no value.
 */
using PfmController.Data;

namespace PfmController.Servlet
{
    class OtherCmdServlet : GattServlet<object>
    {


        public OtherCmdServlet(byte cmd) : base(cmd)
        {

        }

        public override object GetValue()
        {
            return null;
        }

        public override DataFrame HandlePost(DataFrame frame)
        {
            return new DataFrame(mCommand, new byte[] { (byte)1 });
        }
    }
}
