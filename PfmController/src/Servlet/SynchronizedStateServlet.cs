/*
 * Holds no decoded value, so GetValue always returns null; HandlePost never touches the incoming
 * frame, even a null one, and always replies with 1.
 */
using PfmController.Data;

namespace PfmController.Servlet
{
    /// <summary>
    /// Acknowledges the sync-state command without reading the payload.
    /// </summary>
    class SynchronizedStateServlet : GattServlet<object>
    {



        public SynchronizedStateServlet()
            : base(CMD_CHECK_SYNC)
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
