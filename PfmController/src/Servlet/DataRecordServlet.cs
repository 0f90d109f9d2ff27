/*
 * Decodes one measurement record from a single frame. The frame holds six date bytes, then nine
 * little-endian 16-bit readings in fixed order: temperature, PEF, FEV1, FVC, FEV1Per, FEF50,
 * FEF75, FEVd5, MMEF. A frame that is too short or has an invalid date returns null and leaves the
 * previously stored record in place. A valid frame replaces that record and is acknowledged with
 * byte 1.
 */
using System;
using PfmController.Data;

namespace PfmController.Servlet
{
    class DataRecordServlet : GattServlet<BTPfmDataRecord>
    {

        protected BTPfmDataRecord mDataRecord;

        public DataRecordServlet()
            : base(CMD_GET_DATA)
        {

        }

        public override BTPfmDataRecord GetValue()
        {
            return this.mDataRecord;
        }

        public override DataFrame HandlePost(DataFrame frame)
        {
            byte[] vs = frame.Params;
            // Six date bytes plus nine two-byte readings make exactly 24 bytes; any extra bytes
            // are ignored.
            if (vs == null || vs.Length < 24)
            {
                return null;
            }
            BTPfmDataRecord dataRecord = new BTPfmDataRecord();
            int index = 0;
            int year = vs[index++];
            // Years below 50 become 20xx and the others 19xx, so 5 gives 2005 and 95 gives 1995.
            year = year < 50 ? 2000 + year : 1900 + year;
            int month = vs[index++];
            int day = vs[index++];
            int hour = vs[index++];
            int minute = vs[index++];
            int second = vs[index++];
            DateTime time;
            if (!TryCreateTime(year, month, day, hour, minute, second, out time))
            {
                return null;
            }
            // The epoch is shifted to local clock time before subtracting, so a local device time
            // becomes Unix seconds.
            dataRecord.Time = (long)(time - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;

            int tmp = this.UINT16(vs[index], vs[index + 1]);
            index += 2;
            dataRecord.Temperature = tmp;

            tmp = this.UINT16(vs[index], vs[index + 1]);
            index += 2;
            dataRecord.PEF = tmp;

            tmp = this.UINT16(vs[index], vs[index + 1]);
            index += 2;
            dataRecord.FEV1 = tmp;

            tmp = this.UINT16(vs[index], vs[index + 1]);
            index += 2;
            dataRecord.FVC = tmp;

            tmp = this.UINT16(vs[index], vs[index + 1]);
            index += 2;
            dataRecord.FEV1Per = tmp;

            tmp = this.UINT16(vs[index], vs[index + 1]);
            index += 2;
            dataRecord.FEF50 = tmp;

            tmp = this.UINT16(vs[index], vs[index + 1]);
            index += 2;
            dataRecord.FEF75 = tmp;

            tmp = this.UINT16(vs[index], vs[index + 1]);
            index += 2;
            dataRecord.FEVd5 = tmp;

            tmp = this.UINT16(vs[index], vs[index + 1]);
            index += 2;
            dataRecord.MMEF = tmp;

            // The record is stored only after every field has decoded, so GetValue never sees a
            // half-filled record.
            this.mDataRecord = dataRecord;
            return new DataFrame(this.mCommand, new byte[] { (byte)1 });
        }

        protected int UINT16(byte lo, byte hi)
        {
            int hiI = hi;
            // A C# byte is unsigned, so no masking is needed; lo 0xE8 and hi 0x03 give 1000.
            int result = hiI << 8 | lo;
            return result;
        }

        private static bool TryCreateTime(int year, int month, int day, int hour, int minute, int second, out DateTime time)
        {
            time = DateTime.MinValue;
            // Month is range-checked first because DateTime.DaysInMonth throws for months outside
            // 1 to 12.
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
