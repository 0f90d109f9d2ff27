/*
 * Base class for handlers that decode one incoming device frame and return the reply frame. It
 * keeps the command byte used for replies and offers a helper for 16-bit signed values.
 */
using Pfm680Driver.DevData;
using Pfm680Driver.Data;

namespace Pfm680Driver.DevDataHandler
{
    abstract class BaseDevDataHandler
    {
        /// <summary>
        /// Subclasses send replies with this same command byte.
        /// </summary>
        protected byte _cmd;
        public BaseDevDataHandler(byte cmd)
        {
            _cmd = cmd;
        }

        public abstract DataFrame Handle(DataFrame frame, Pfm680Context context);

        /// <summary>
        /// 将低位和高位字节转成有符号的数值
        /// </summary>
        /// <param name="lo">低位字节</param>
        /// <param name="hi">高位字节</param>
        /// <returns>有符号的数值</returns>
        protected int ConvertFromBytes(byte lo, byte hi)
        {
            // The high byte is shifted above the low one. A set sign bit is then turned into a
            // negative number, so hi 0xFF and lo 0xFE give 0xFFFE, then 0x7FFD, then -2.
            int result = hi;
            result = (result << 8) | lo;
            if ((result & 0x8000) != 0)
            {
                result = (result & 0x7fff) - 1;
                result = -(~result & 0x7fff);
            }
            return result;
        }
    }
}
