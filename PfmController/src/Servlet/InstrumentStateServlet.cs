/*
 * Records the instrument state carried by each incoming frame and replies with 1 whether or not a
 * state byte was present; GetValue returns the last stored state, or null until a non-empty frame
 * arrives.
 */
using PfmController.Data;

namespace PfmController.Servlet
{
    /// <summary>
    /// Keeps the raw state byte; an empty frame leaves the last state in place.
    /// </summary>
    class InstrumentStateServlet : GattServlet<BTInstrumentState>
    {
        public InstrumentStateServlet()
            : base(CMD_INST_STATE)
        {
        }

        protected BTInstrumentState mInstrumentState;

        public override BTInstrumentState GetValue()
        {
            return this.mInstrumentState;
        }

        public override DataFrame HandlePost(DataFrame frame)
        {
            byte[] vs = frame.Params;
            if (vs != null && vs.Length > 0)
            {
                BTInstrumentState vn = new BTInstrumentState();
                // Only the first byte counts; any later bytes are ignored.
                vn.InstrumentState = vs[0];
                this.mInstrumentState = vn;
            }
            return new DataFrame(this.mCommand, new byte[] { (byte)1 });
        }
    }
}
