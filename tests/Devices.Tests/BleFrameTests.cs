using BleController.Data;
using Xunit;

namespace Devices.Tests
{
    public class BleFrameTests
    {
        [Fact]
        public void FrameBytesCarryLengthChecksumAndTail()
        {
            var frame = new DataFrame { Cmd = 0x10, Params = new byte[] { 1, 2 } };
            byte[] buf = frame.ToByte();
            Assert.Equal(new byte[] { 0x55, 0xAA, 6, 0, 0x10, 1, 2 }, System.Linq.Enumerable.Take(buf, 7));
            Assert.Equal(frame.GetSumCheck(), buf[7] | buf[8] << 8);
            Assert.Equal(0x0D, buf[9]);
        }
    }
}
