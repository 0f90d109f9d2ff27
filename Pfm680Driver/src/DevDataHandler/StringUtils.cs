/*
 * Converts between strings and byte arrays for frame payloads. The FromBytes pair reads a
 * zero-terminated UTF-8 string starting at an offset, and ToBytes encodes UTF-8 without adding a
 * terminator.
 */
using System.Linq;
using System.Text;

namespace Pfm680Driver.DevDataHandler
{
    internal class StringUtils
    {
        public static string FromBytes(byte[] bytes, int offset)
        {
            // An offset at or past the end yields an empty string rather than an exception.
            if (offset >= bytes.Length)
            {
                return "";
            }
            int len = bytes.Length;

            // len becomes the distance to the first zero byte. If no zero is found it stays at
            // bytes.Length, and Take stops at the array end, so the rest of the array is decoded.
            for (int i = offset; i < bytes.Length; ++i)
            {
                if (bytes[i] == 0)
                {
                    len = i - offset;
                    break;
                }
            }
            if (len == 0)
            {
                return "";
            }
            return Encoding.UTF8.GetString(bytes.Skip(offset).Take(len).ToArray());
        }

        /// <summary>
        /// Decodes the same way, and also returns in tail the index of the terminating zero. For
        /// "AB\0..." at offset 0, tail is 2, and VcDataHandler adds 1 to step past the zero.
        /// </summary>
        public static string FromBytes(byte[] bytes, int offset, out int tail)
        {
            if (offset >= bytes.Length)
            {
                tail = bytes.Length;
                return "";
            }
            int len = bytes.Length;
            for (int i = offset; i < bytes.Length; ++i)
            {
                if (bytes[i] == 0)
                {
                    len = i - offset;
                    break;
                }
            }
            tail = len + offset;
            if (len == 0)
            {
                return "";
            }
            return Encoding.UTF8.GetString(bytes.Skip(offset).Take(len).ToArray());
        }

        public static byte[] ToBytes(string str)
        {
            // null becomes an empty array rather than an exception.
            if (str == null)
            {
                return new byte[0];
            }
            else
            {
                return Encoding.UTF8.GetBytes(str);
            }
        }
    }
}
