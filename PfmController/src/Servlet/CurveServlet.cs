/*
 * Assembles a curve record from a series of frames that share one servlet instance. The first
 * frame carries a six-byte date, which seeds a buffered record. Each later frame starts with a
 * type byte and appends little-endian 16-bit samples to that buffer. A frame whose type is 0
 * publishes the buffer as the value GetValue returns. Every frame is acknowledged with a single
 * byte 1, whether or not its contents were accepted.
 */
using System;
using System.Collections.Generic;
using PfmController.Data;

namespace PfmController.Servlet
{
    class CurveServlet : GattServlet<BTCurveRecord>
    {


        private long mRecordTime;
        private BTCurveRecord mRecord;
        private BTCurveRecord mBufferedRecord;
        /// <summary>
        /// Turns false after the first HandlePost even if that frame's date is rejected, so a date
        /// is read only once per instance.
        /// </summary>
        private bool mFirstFrame = true;

        public CurveServlet()
            : base(CMD_GET_CURVE)
        {

        }

        public override BTCurveRecord GetValue()
        {
            return mRecord;
        }


        public override DataFrame HandlePost(DataFrame frame)
        {
            if (this.mFirstFrame)
            {
                this.HandleFirstFrame(frame);
                this.mFirstFrame = false;
            }
            else
            {
                this.HandleNextFrames(frame);
            }
            return new DataFrame(this.mCommand, new byte[] { (byte)1 });
        }

        protected void HandleFirstFrame(DataFrame frame)
        {
            byte[] vs = frame.Params;
            // Exactly six bytes are required; otherwise no buffer is created, and the next sample
            // frame starts one stamped with mRecordTime instead.
            if (vs == null || vs.Length != 6)
            {
                return;
            }
            int index = 0;
            int year = 255 & vs[index++];
            // Two-digit years below 50 map to 20xx and the rest to 19xx, so 23 becomes 2023 and 87
            // becomes 1987.
            year = year < 50 ? 2000 + year : 1900 + year;
            int month = 255 & vs[index++];
            int day = 255 & vs[index++];
            int hour = 255 & vs[index++];
            int minute = 255 & vs[index++];
            int second = 255 & vs[index++];
            DateTime time;
            if (!TryCreateTime(year, month, day, hour, minute, second, out time))
            {
                return;
            }
            // ToLocalTime treats the unspecified-kind epoch as UTC, so subtracting the epoch in
            // local clock time from the device's local time gives Unix seconds.
            long timestampSeconds = (long)(time - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;
            BTCurveRecord record = new BTCurveRecord();
            record.Time = timestampSeconds;
            this.mBufferedRecord = record;
        }



        protected void HandleNextFrames(DataFrame frame)
        {
            byte[] vs = frame.Params;
            if (vs == null || vs.Length == 0)
            {
                return;
            }
            int index = 0;
            int type = vs[index++];

            if (type == 0)
            {
                // Type 0 ends the record: the finished buffer becomes visible, and clearing it
                // makes the next sample frame start a fresh record.
                this.mRecord = this.mBufferedRecord;
                this.mBufferedRecord = null;
                return;
            }

            if (mBufferedRecord == null)
            {
                mBufferedRecord = new BTCurveRecord();
                mBufferedRecord.Time = mRecordTime;
                // Clearing mRecord hides the previous result while a new record is being
                // collected.
                this.mRecord = null;
            }

            mBufferedRecord.Type = type;

            // One type byte is followed by byte pairs, and an odd trailing byte is dropped, so 6
            // bytes give 2 samples.
            int count = (vs.Length - 1) / 2;
            if (count <= 0)
            {
                return;
            }

            int[] ps = new int[count];
            for (int i = 0; i < count; i++)
            {
                ps[i] = (this.UINT16(vs[index], vs[index + 1]));
                index += 2;
            }

            if (mBufferedRecord.Values == null)
            {
                mBufferedRecord.Values = ps;
            }
            else
            {
                // Samples accumulate across frames in arrival order by copying the old and new
                // arrays into one larger array.
                int[] nps = new int[mBufferedRecord.Values.Length + ps.Length];
                mBufferedRecord.Values.CopyTo(nps, 0);
                ps.CopyTo(nps, mBufferedRecord.Values.Length);

                mBufferedRecord.Values = nps;
            }
        }

        protected int UINT16(byte lo, byte hi)
        {
            // The low byte comes first, so lo 0x34 and hi 0x12 give 0x1234.
            return (255 & hi) << 8 | lo;
        }

        private static bool TryCreateTime(int year, int month, int day, int hour, int minute, int second, out DateTime time)
        {
            time = DateTime.MinValue;
            // Month is checked before DaysInMonth because it throws for months outside 1 to 12.
            // Hour, minute and second cannot be negative because they come from bytes.
            if (month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month)
                || hour > 23 || minute > 59 || second > 59)
            {
                return false;
            }
            time = new DateTime(year, month, day, hour, minute, second);
            return true;
        }
    }
}
