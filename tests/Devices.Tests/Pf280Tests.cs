/*
 * Feeds the device stack hand-built frames with no hardware attached. NotifiedController pushes
 * raw notification bytes through BtDeviceController's reassembly and checksum check.
 * ErrorCmdServlet parses one error log frame. Pf280 posts decoded frames straight into the
 * PfmDevice controller to show how a record is assembled. A record reaches the listener only after
 * its record frame and then the curve header and all three curves, each closed by an empty frame;
 * frames that are rejected, early or missing keep the record from being passed on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BleController;
using PfmController;
using PfmController.Data;
using PfmDevicesPool;
using PfmDevicesPool.Data;
using Xunit;

namespace Devices.Tests
{
    /// <summary>PF-280 frames inside GATT notifications, and the record a device builds from them.</summary>
    public class Pf280Tests
    {
        /// <summary>
        /// Listener is set to the controller itself, so each frame that survives reassembly and the
        /// checksum check is collected in Frames.
        /// </summary>
        class NotifiedController : BtDeviceController, BtDeviceController.IBtDeviceControllerListener
        {
            public readonly List<DataFrame> Frames = new List<DataFrame>();
            public NotifiedController() : base(new BtDevice()) { Listener = this; }
            public void Notify(byte[] value) { handleDataReceived(value); }
            public void OnConnectionStateChanged(bool isConnected) { }
            public void OnDataReceived(DataFrame frame) { Frames.Add(frame); }
        }

        [Fact]
        public void FrameSplitOverNotificationsIsRebuiltAndBadChecksumDropped()
        {
            var controller = new NotifiedController();
            // Adding one to the low checksum byte makes the frame fail its check.
            byte[] bad = new DataFrame(0x02, new byte[] { 1 }).ToBytes();
            bad[bad.Length - 2]++;
            byte[] good = new DataFrame(0x04, Enumerable.Range(1, 24).Select(i => (byte)i).ToArray()).ToBytes();
            Assert.Equal(new byte[] { 0x55, 0xAA, 28, 0x04, 1 }, good.Take(5));
            // The checksum is the little-endian sum of every byte before it, stored in the two
            // bytes before the last one.
            Assert.Equal(good.Take(good.Length - 3).Sum(b => b), good[good.Length - 3] | good[good.Length - 2] << 8);
            controller.Notify(bad);
            // The good frame is split at byte 20, as across two notifications. The bad frame sent
            // before it must not block the rebuild.
            controller.Notify(good.Take(20).ToArray());
            controller.Notify(good.Skip(20).ToArray());
            Assert.Single(controller.Frames);
            Assert.Equal(0x04, controller.Frames[0].Cmd);
            // Params start after the two header bytes, the length byte and the command byte.
            Assert.Equal(good.Skip(4).Take(24), controller.Frames[0].Params);

            // two whole frames in one notification both arrive at once
            controller.Notify(good.Concat(good).ToArray());
            Assert.Equal(3, controller.Frames.Count);
        }

        [Fact]
        public void ErrorLogEntriesFollowTheLengthAndCount()
        {
            var servlet = new PfmController.Servlet.ErrorCmdServlet();
            Assert.NotNull(servlet.HandlePost(new DataFrame(0x07, new byte[] { 8, 0, 1, 24, 3, 1, 9, 30, 0, 0x21 })));
            BtErrorInfo entry = Assert.Single(servlet.GetValue());
            Assert.Equal(0x21, entry.Errorcode);
            // The entry's time comes back as seconds since 1970 and is compared as local time.
            Assert.Equal(new DateTime(2024, 3, 1, 9, 30, 0), new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(entry.Time));
        }

        /// <summary>
        /// Posts frames straight into the controller, skipping transport and checksum, and collects
        /// each finished record.
        /// </summary>
        class Pf280 : PfmDevice, PfmDevice.IPfmDeviceListener
        {
            public readonly List<PfmDataRecord> Records = new List<PfmDataRecord>();
            public Pf280() : base(new BtDevice()) { Listener = this; }
            public void Post(byte cmd, params byte[] p) { mController.handleDataFrame(new DataFrame(cmd, p)); }
            public void OnPfmDataRecordReceived(PfmDataRecord record, PfmDevice device) { Records.Add(record); }
            public void OnConnected(PfmDevice device) { }
            public void OnDisconnected(PfmDevice device) { }
            public void OnStateChanged(PfmDevice device) { }
            public void OnBatteryStateChanged(BTBatteryState state, PfmDevice device) { }
            public void OnInstrumentInfoReceived(BTInstrumentInfo instInfo, PfmDevice device) { }
        }

        /// <summary>
        /// The six time bytes, used both in the record frame and as the curve header.
        /// </summary>
        static readonly byte[] Time = { 24, 5, 6, 7, 8, 9 };

        /// <summary>
        /// Sends the curve header, then for each curve type 1 to 3 two sample frames and an empty
        /// end frame. Samples are 16-bit little-endian, so type 1 gives 10, 256 and 7.
        /// </summary>
        static void PostCurves(Pf280 device)
        {
            device.Post(0x05, Time);
            for (byte type = 1; type <= 3; type++)
            {
                device.Post(0x05, type, (byte)(10 * type), 0, 0, 1);
                device.Post(0x05, type, 7, 0);
                device.Post(0x05, 0);
            }
        }

        [Fact]
        public void RecordWithEvFef25AndThreeCurvesReachesListener()
        {
            var device = new Pf280();
            // temperature 25, PEF 512, FEV1 300, FVC 400, FEV1% 75, FEF50, FEF75, FEVd5, MMEF
            byte[] values = { 25, 0, 0, 2, 44, 1, 144, 1, 75, 0, 1, 0, 2, 0, 3, 0, 4, 0 };
            device.Post(0x04, Time.Concat(values).ToArray());
            // Frame 0x10 carries EV 50, and frame 0x13 carries FEF25 as 33 + 256 = 289. Both are
            // attached to the record frame posted before them.
            device.Post(0x10, 50, 0);
            device.Post(0x13, 33, 1);
            PostCurves(device);

            PfmDataRecord record = Assert.Single(device.Records);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(record.Time));
            Assert.Equal(new[] { 25, 512, 300, 400, 75, 4 }, new[] { record.Temperature, record.PEF, record.FEV1, record.FVC, record.FEV1Per, record.MMEF });
            Assert.Equal(50, record.EV);
            Assert.Equal(289, record.FEF25);
            Assert.Equal(new[] { 10, 256, 7 }, record.FTCurve.Values);
            Assert.Equal(new[] { 20, 256, 7 }, record.FVCurve.Values);
            Assert.Equal(new[] { 30, 256, 7 }, record.VTCurve.Values);
        }

        [Fact]
        public void RejectedFramesAndCurvesBeforeRecordAreDropped()
        {
            var device = new Pf280();
            // A record frame holding only the time is rejected, so the EV, FEF25 and curve frames
            // that follow have no record to join.
            device.Post(0x04, Time);
            device.Post(0x07, 1);
            device.Post(0x10, 50, 0);
            device.Post(0x13, 1, 0);
            PostCurves(device);
            Assert.Empty(device.Records);

            device.Post(0x04, Time.Concat(new byte[18]).ToArray());
            // An empty FEF25 frame does not stop the complete record from being passed on.
            device.Post(0x13);
            PostCurves(device);
            Assert.Single(device.Records);
        }

        [Fact]
        public void RecordWithLostCurveFramesIsNotPassedOnAndNextRecordStartsFreshCurves()
        {
            var device = new Pf280();
            byte[] record = Time.Concat(new byte[18]).ToArray();
            device.Post(0x04, record);
            device.Post(0x05, Time);
            device.Post(0x05, 1, 9, 0);     // FT's end frame lost: FV takes its samples
            device.Post(0x05, 2, 9, 0);
            device.Post(0x05, 0);
            device.Post(0x05, 3, 9, 0);
            device.Post(0x05, 0);
            // A new record frame discards the unfinished curves of the record before it.
            device.Post(0x04, record);
            device.Post(0x05, Time);
            device.Post(0x05, 3, 9, 0);     // VT's end frame lost
            Assert.Empty(device.Records);

            // After the two broken records, one complete sequence gives exactly one record, whose
            // FT samples come only from its own frames.
            device.Post(0x04, record);
            PostCurves(device);
            Assert.Equal(new[] { 10, 256, 7 }, Assert.Single(device.Records).FTCurve.Values);
        }
    }
}
