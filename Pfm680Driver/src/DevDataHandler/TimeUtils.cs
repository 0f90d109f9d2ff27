/*
 * Converts between six-byte date fields, whose year is stored as an offset from 2000, and long
 * second counts measured from a 1970 epoch shifted into local time. ToTimestamp and ToYmdhmsBytes
 * use the same epoch, so a value survives a round trip through both.
 */
using System;

namespace Pfm680Driver.DevDataHandler
{
    internal class TimeUtils
    {
        public static long ToTimestamp(byte[] time, int offset)
        {
			try {
				// The year byte is read as signed before 2000 is added, so 0xFF gives 1999. A
				// field that DateTime rejects, such as month 0 or day 32, is caught and the method
				// returns 0.
				int year = 2000 + (sbyte)time[offset++];
        		int month = time[offset++];
        		int day = time[offset++];
        		int hour = time[offset++];
        		int minute = time[offset++];
        		int second = time[offset++];
				DateTime date = new DateTime(year, month, day, hour, minute, second);
				return ToTimestamp(date);
			}catch(ArgumentOutOfRangeException e){
				Console.WriteLine(e);
				return 0;
			}
        }
        
        public static long ToTimestampDate(byte[] time, int offset)
        {
			try {
				int year = 2000 + (sbyte)time[offset++];
        		int month = time[offset++];
        		int day = time[offset++];
        		// Only year, month and day are read; the time is set to midnight.
        		int hour = 0;
        		int minute = 0;
        		int second = 0;
				DateTime date = new DateTime(year, month, day, hour, minute, second);
				return ToTimestamp(date);
			}catch(ArgumentOutOfRangeException e){
				Console.WriteLine(e);
				return 0;
			}
        }

        public static long ToTimestamp(DateTime time)
        {
            // new DateTime(1970, 1, 1) has unspecified kind, which ToLocalTime treats as UTC and
            // shifts into the local zone. DateTime subtraction then compares clock values only.
            return (long)(time - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;
        }

        public static byte[] ToYmdhmsBytes(long timestamp)
        {
            // Inverse of ToTimestamp: the same local epoch plus the seconds gives a local date.
            // Its year minus 2000 is cast to a byte, so years before 2000 wrap, and 1999 becomes
            // 0xFF.
            DateTime date = new DateTime(1970, 1, 1).ToLocalTime();
            date = date.AddSeconds(timestamp);
            byte[] time = new byte[]{
				(byte)(date.Year - 2000),
				(byte)date.Month,
				(byte)date.Day,
				(byte)date.Hour,
				(byte)date.Minute,
				(byte)date.Second
			};
            return time;
        }

    }
}
