/*
 * Checks the PF-680 driver on two paths: the frame producer splitting a raw TCP read buffer into
 * whole frames, and a context that feeds received bytes through that producer into a frame
 * consumer, which fills an FVC record and answers each frame. A fake communication layer records
 * every TCP send, so the replies can be compared frame by frame. The second test polls the sent
 * list with a timeout before releasing the consumer and checking the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pfm680Driver;
using Pfm680Driver.Data;
using Xunit;

namespace Devices.Tests
{
    /// <summary>PF-680 frames over the module's TCP link, and the FVC result a context builds from them.</summary>
    public class Pfm680Tests
    {
        [Fact]
        public void ExtractTakesEachWholeFrameOnceAndKeepsPartialTail()
        {
            byte[] bad = new DataFrame(DataFrame.CMD_UPLOAD_FVC_DATA, new byte[30]).ToBytes();
            // Bumps a byte inside the parameters, which start after the two header bytes, the
            // length and the command. The extractor must then drop this frame and resync on the
            // next header.
            bad[10]++;
            byte[] good = new DataFrame(DataFrame.CMD_UPLOAD_INST_STATE, new byte[] { 1 }).ToBytes();
            // Pins the exact wire bytes of a one-parameter frame, nine bytes long.
            Assert.Equal(new byte[] { 0x55, 0xAA, 5, 0, 2, 1, 0x07, 0x01, 0x0D }, good);
            byte[] next = new DataFrame(DataFrame.CMD_LOCK_DEVICE, new byte[] { 1 }).ToBytes();
            byte[] buf = new byte[4096];
            // The stream is the corrupted frame, one valid frame and the first four bytes of a
            // third frame, which cannot yet be parsed.
            byte[] stream = bad.Concat(good).Concat(next.Take(4)).ToArray();
            stream.CopyTo(buf, 0);

            var result = new DataFrameProducer().Extract(buf, stream.Length);

            var frame = Assert.Single((List<DataFrame>)result[DataFrameProducer.KEY_FRAMES]);
            Assert.Equal(2, frame.Cmd);
            Assert.Equal(new byte[] { 1 }, frame.Params);
            // The unparsed tail is moved to the start of the caller's buffer, and its length comes
            // back so the next read can append after it.
            Assert.Equal(4, result[DataFrameProducer.KEY_BUFLEN]);
            Assert.Equal(next.Take(4), buf.Take(4));

            // a read that ends with the header's first byte keeps it for the next read
            stream = good.Concat(next.Take(1)).ToArray();
            stream.CopyTo(buf, 0);
            // A fresh producer is used here, so nothing carries over from the first case.
            result = new DataFrameProducer().Extract(buf, stream.Length);
            Assert.Single((List<DataFrame>)result[DataFrameProducer.KEY_FRAMES]);
            Assert.Equal(1, result[DataFrameProducer.KEY_BUFLEN]);
            Assert.Equal(0x55, buf[0]);
        }

        /// <summary>
        /// Stub layer whose only behaviour is recording TCP sends. Every other member returns a
        /// fixed value.
        /// </summary>
        class FakeLayer : CommunicationLayer
        {
            public readonly List<byte[]> Sent = new List<byte[]>();
            /// <summary>
            /// Locked because the test reads this list from its own thread while the consumer may
            /// add to it from another.
            /// </summary>
            public bool SendTcpData(int connectionId, byte[] data) { lock (Sent) Sent.Add(data); return true; }
            public void Start() { }
            public void Restart() { }
            public void Stop() { }
            public bool StartAp(string ssid, string passwd, bool randomChannel) { return true; }
            public bool SendBroadcast(byte[] data) { return true; }
            public bool SendUdpData(string remoteIpAddress, int remotePort, byte[] data) { return true; }
            public bool CloseConnection(int connectionId) { return true; }
            public string GetRemoteAddressByConnectionId(int connectionId) { return null; }
            public int GetRemotePortByConnectionId(int connectionId) { return 0; }
            public string LayerName { get { return "test"; } }
            public string Ssid { get { return null; } }
            public string Passwd { get { return null; } }
            public ApConfigChangedHandler ApConfigChangedCallback { get; set; }
            public DataReceivedHandler DataReceived { get; set; }
            public ConnectionChangedHandler ConnectionChanged { get; set; }
            public ComunicationLayerChanged LayerChanged { get; set; }
            public bool IsReady { get { return true; } }
            public string LocalIpAddress { get { return null; } }
            public int LocalUdpPort { get { return 0; } }
            public int LocalTcpPort { get { return 0; } }
        }

        /// <summary>
        /// Packs each value as a little-endian 16-bit word. For example, 100 becomes 0x64 0x00 and
        /// -5 becomes 0xFB 0xFF.
        /// </summary>
        static byte[] Words(params int[] values)
        {
            return values.SelectMany(v => new[] { (byte)v, (byte)(v >> 8) }).ToArray();
        }

        [Fact]
        public void FvcRecordWithThreeCurvesIsAssembledAndAcknowledged()
        {
            var layer = new FakeLayer();
            var context = new Pfm680Context { _communicationLayer = layer, frameExtractor = new DataFrameProducer(), ConnectionId = 1 };
            context.frameConsumer = new DataFrameConsumer(context);
            // The record's Uid comes out as "P1", so the zero byte ends it.
            byte[] uidTime = { (byte)'P', (byte)'1', 0, 24, 5, 6, 7, 8, 9 };
            var frames = new List<DataFrame>();
            // scan count, PEF, FEV1, FVC, FEV1/FVC, FEF25, FEF50, FEF75, FEVd5, MMEF, EV
            frames.Add(new DataFrame(4, uidTime.Concat(Words(1, 812, 350, 420, 833, 700, 500, 200, 300, 450, -5)).ToArray()));
            // Curve types 1, 2 and 3 land in the FT, FV and VT curves. Each curve takes four
            // command-5 frames: an id frame, a data frame, a frame whose word is -1, and a
            // one-byte 0 frame.
            for (byte type = 1; type <= 3; type++)
            {
                frames.Add(new DataFrame(5, new byte[] { 4 }.Concat(uidTime).ToArray()));
                frames.Add(new DataFrame(5, new[] { type }.Concat(Words(type, 100)).ToArray()));
                frames.Add(new DataFrame(5, new[] { type }.Concat(Words(-1)).ToArray()));
                frames.Add(new DataFrame(5, new byte[] { 0 }));
            }
            byte[] stream = frames.SelectMany(f => f.ToBytes()).ToArray();

            // The first frame holds 31 parameter bytes plus 8 framing bytes, 39 in all, so a
            // 37-byte cut splits it across two reads.
            Assert.True(context.DataReceived(1, "192.168.4.2", 7680, stream.Take(37).ToArray()));
            Assert.True(context.DataReceived(1, "192.168.4.2", 7680, stream.Skip(37).ToArray()));
            // Waits up to 5000 ms until one reply exists for each of the 13 frames.
            bool done = SpinWait.SpinUntil(() => { lock (layer.Sent) return layer.Sent.Count == frames.Count; }, 5000);
            // Released before any assert, so a failing check still frees the consumer.
            context.frameConsumer.Release();

            Assert.True(done);
            FvcDataRecord record = context.FvcDataRecord;
            Assert.Equal("P1", record.Uid);
            // Scan count, FEF50, FEF75 and FEVd5 are sent but not checked.
            Assert.Equal(new[] { 812, 350, 420, 833, 700, 450, -5 }, new[] { record.PEF, record.FEV1, record.FVC, record.FEV1pFVC, record.FEF25, record.MMEF, record.EV });
            Assert.Equal(new[] { 1, 100, -1 }, record.FTCurve);
            Assert.Equal(new[] { 2, 100, -1 }, record.FVCurve);
            Assert.Equal(new[] { 3, 100, -1 }, record.VTCurve);
            // Every frame must be answered in order with its own command and the single parameter
            // 1.
            Assert.Equal(frames.Select(f => new DataFrame(f.Cmd, new byte[] { 1 }).ToBytes()), layer.Sent);
        }
    }
}
