/*
 * Parses an error log frame into a list of timestamped error codes and keeps it for GetValue. The
 * whole frame is rejected with null, keeping the earlier list, in three cases: it is shorter than
 * its header, it is shorter than its entry count requires, or any entry has an invalid date.
 * Otherwise the new list replaces the old one and byte 1 is returned.
 */
using System;
using System.Collections.Generic;
using PfmController.Data;

namespace PfmController.Servlet
{
    /// <summary>
    /// Decodes an error log: a 16-bit length and a count byte, followed by 7-byte entries, six
    /// date bytes and one error code.
    /// </summary>
    class ErrorCmdServlet : GattServlet<List<BtErrorInfo>>
    {


        private List<BtErrorInfo> errorInfoList;
        public ErrorCmdServlet()
            : base(CMD_ERROR)
        {

        }

        public override List<BtErrorInfo> GetValue()
        {
            return this.errorInfoList;
        }


        public override DataFrame HandlePost(DataFrame frame)
        {
            byte[] vs = frame.Params;
            // The two length bytes plus the count byte form the minimum header.
            if (vs == null || vs.Length < 3)
            {
                return null;
            }
            int index = 0;
            int length = this.UINT16(vs[index], vs[index + 1]);
            index += 2;

            int count = (255 & vs[index++]);
            // Entries start at offset 3, so a count of 2 needs at least 3 + 14 = 17 bytes.
            if (index + count * 7 > vs.Length)
            {
                return null;
            }
            List<BtErrorInfo> eList = new List<BtErrorInfo>();

            for (int i = 0; i < count; i++)
            {
                BtErrorInfo info = new BtErrorInfo();
                int year = (255 & vs[index++]);
                int month = (255 & vs[index++]);
                int day = (255 & vs[index++]);
                int hour = (255 & vs[index++]);
                int min = (255 & vs[index++]);
                int sec = (255 & vs[index++]);

                DateTime time;
                // Entry years are always read as 20xx here, unlike the 50-year split used for
                // curve and data records.
                if (!TryCreateTime(2000 + year, month, day, hour, min, sec, out time))
                {
                    return null;
                }
                long timestampSeconds = (long)(time - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;
                info.Time = timestampSeconds;
                // The seventh byte of each entry is the error code, from 0 to 255.
                info.Errorcode = (255 & vs[index++]);
                eList.Add(info);
            }

            this.errorInfoList = eList;

            return new DataFrame(this.mCommand, new byte[] { (byte)1 });
        }

        protected int UINT16(byte lo, byte hi)
        {
            int hiI = hi;
            int result = hiI << 8 | lo;
            return result;
        }

        private static bool TryCreateTime(int year, int month, int day, int hour, int minute, int second, out DateTime time)
        {
            time = DateTime.MinValue;
            // Month is checked before DaysInMonth because it throws for months outside 1 to 12.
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
