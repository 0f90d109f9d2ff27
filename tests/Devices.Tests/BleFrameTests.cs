/*
 * Checks the byte layout DataFrame.ToByte produces and how ComManager's extraction splits a byte
 * stream into frames. The second test subclasses ComManager to write straight into its protected
 * read buffer, then calls the private DoExtractFrame through reflection in place of the reading
 * loop.
 */
using System.Collections.Generic;
using System.Reflection;
using BleController;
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
            // The checksum sits in bytes 7 and 8, low byte first, and the 0x0D tail follows it.
            Assert.Equal(frame.GetSumCheck(), buf[7] | buf[8] << 8);
            Assert.Equal(0x0D, buf[9]);
        }

        /// <summary>Feeds bytes into the manager's read buffer as its reading loop would.</summary>
        class BufferedComManager : ComManager
        {
            public void Feed(byte[] bytes)
            {
                // Bytes are appended after whatever the buffer already holds, so a frame split
                // across calls joins up.
                bytes.CopyTo(mReadBuffer, mReadBufferCnt);
                mReadBufferCnt += bytes.Length;
                typeof(ComManager).GetMethod("DoExtractFrame", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            }
        }

        [Fact]
        public void ReadBufferYieldsWholeFramesAndDropsBadChecksum()
        {
            var received = new List<DataFrame>();
            var com = new BufferedComManager();
            com.DataReceiver = received.Add;
            byte[] bad = new DataFrame { Cmd = 0x04, Params = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 } }.ToByte();
            // Changing a parameter byte leaves the stored checksum stale, so this frame must be
            // dropped, not delivered.
            bad[6]++;
            byte[] good = new DataFrame { Cmd = 0xFE, Params = new byte[] { 7 } }.ToByte();
            com.Feed(bad);
            // Only the first three bytes of the good frame arrive here, which must not yet yield a
            // frame.
            com.Feed(new[] { good[0], good[1], good[2] });
            Assert.Empty(received);
            com.Feed(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Skip(good, 3)));
            Assert.Single(received);
            Assert.Equal(0xFE, received[0].Cmd);
            Assert.Equal(new byte[] { 7 }, received[0].Params);
        }
    }
}
