/*
 * Reads an extrapolated volume as a little-endian 16-bit number from the first two bytes of a
 * frame, stores it for GetValue and acknowledges with byte 1. Frames under two bytes return null
 * and leave the previous volume.
 */
using PfmController.Data;

namespace PfmController.Servlet
{
    class GetExtrapolatedVolumeServlet : GattServlet<BTExtrapolatedVolume>
    {
        public GetExtrapolatedVolumeServlet()
            : base(CMD_GET_EXTRAPOLATED_VOLUME)
        {
        }




        private BTExtrapolatedVolume _extrapolatedVolume;

        public override BTExtrapolatedVolume GetValue()
        {
            return _extrapolatedVolume;
        }

        public override DataFrame HandlePost(DataFrame frame)
        {
            byte[] vs = frame.Params;

            if (vs == null || vs.Length < 2)
                return null;
            BTExtrapolatedVolume vo = new BTExtrapolatedVolume();
            // Bytes 0xF4 and 0x01 give 0x01F4, which is 500; bytes after the second are ignored.
            int volume = (vs[1] & 0xff) << 8 | vs[0] & 0xff;
            vo.Volume = volume;
            _extrapolatedVolume = vo;
            return new DataFrame(mCommand, new byte[] { (byte)1 });

        }
    }
}
