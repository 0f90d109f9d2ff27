/*
 * Replies to a time request with the host's current local time as six bytes: two-digit year,
 * month, day, hour, minute and second.
 */
using System;
using PfmController.Data;

namespace PfmController.Servlet
{
    class SetSystemTimeServlet : GattServlet<object>
    {



        public SetSystemTimeServlet() : base(CMD_SET_SYSTEM_TIME)
        {

        }

        public override object GetValue()
        {
            return null;
        }



        public override DataFrame HandlePost(DataFrame frame)
        {
            DateTime time = DateTime.Now;
            // Only the last two digits of the year are sent, so a year ending in 07 goes out as 7.
            int year = time.Year % 100;
            int month = time.Month;
            int day = time.Day;
            int hour = time.Hour;
            int min = time.Minute;
            int sec = time.Second;

            byte[] bs = new byte[] { 
                    (byte)year, (byte)month, (byte)day, (byte)hour, (byte)min, (byte)sec
                  };

            return new DataFrame(mCommand, bs);
        }
    }
}
