/*
 * Converts between DateTime values and whole seconds since the Unix epoch. In both directions the
 * epoch is first shifted by the machine's current time zone, so the two methods share one local
 * base.
 */
using System;

namespace DataSync.RealDataSource
{
    public class LinuxTimeUtils
    {
        public static DateTime GetTime(long timestamp)
        {
            DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TimeSpan toNow = new TimeSpan(timestamp * TimeSpan.TicksPerSecond);
            return dateTime.Add(toNow);
        }


        public static long GetTimestamp(DateTime time)
        {
            DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return (int)(time - dateTime).TotalSeconds;
        }
    }
}
