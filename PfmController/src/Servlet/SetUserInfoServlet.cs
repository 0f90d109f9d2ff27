/*
 * Builds a user profile reply from health info supplied at construction. The reply holds the ASCII
 * name, a zero separator byte, then sex, age in whole years, height and weight, one byte each.
 */
using System;
using System.Text;
using PfmController.Data;

namespace PfmController.Servlet
{
    class SetUserInfoServlet : GattServlet<Object>
    {
        public SetUserInfoServlet(BTUserHealthInfo healthInfo) : base(CMD_SET_USERINFO)
        {
            this.mUserHealthInfo = healthInfo;
        }

        protected BTUserHealthInfo mUserHealthInfo;

        public override object GetValue()
        {
            return null;
        }

        public override DataFrame HandlePost(DataFrame frame)
        {
            byte[] nameBytes = Encoding.ASCII.GetBytes(mUserHealthInfo.Name);
            int length = nameBytes.Length + 1 + 4;
            byte[] bytes = new byte[length];
            int index = 0;
            for (int i = 0; i < nameBytes.Length; i++)
            {
                bytes[index++] = nameBytes[i];
            }
            // Skipping one position leaves the zero byte that ends the name, which is why the
            // length adds 1.
            index++;

            // Birth is held as Unix seconds and is added to the epoch in local clock time.
            DateTime birth = new DateTime(1970, 1, 1).ToLocalTime().AddSeconds((double)mUserHealthInfo.Birth);

            // Each byte cast keeps only the low 8 bits, so values above 255 wrap around.
            bytes[index++] = (byte)mUserHealthInfo.Sex;
            bytes[index++] = (byte)this.getAge(birth);
            bytes[index++] = (byte)mUserHealthInfo.Height;
            bytes[index++] = (byte)mUserHealthInfo.Weight;
            return new DataFrame(mCommand, bytes);
        }

        protected int getAge(DateTime birth)
        {
            DateTime now = DateTime.Now;
            bool isPass = false;
            if (now.Month > birth.Month)
            {
                isPass = true;
            }
            else if (now.Month == birth.Month && now.Day >= birth.Day)
            {
                isPass = true;
            }
            // Starts one year short and adds it back once this year's birthday is reached. For
            // someone born on day 10 of month 5, on day 9 of month 5 the extra year is not yet
            // added.
            int age = now.Year - birth.Year - 1;
            if (isPass)
                age += 1;
            // A birth date in the future gives 0 rather than a negative age.
            if (age < 0)
                return 0;
            return age;
        }
    }
}
