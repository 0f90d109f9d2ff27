/*
 * Splits a raw receive buffer into checksummed device frames and moves whatever cannot be parsed
 * yet to the front of the same buffer. Extract asks HeaderIndex for the next 0x55 0xAA pair from a
 * moving offset, hands that position to ExtractSingle, and steps past each frame it gets back.
 * When no header or only an incomplete frame is left, TrimHeaderPrefix shifts the leftover bytes
 * to index 0 and returns their count. The buffer is changed in place, so the caller must keep
 * those bytes and append new data after them before the next call.
 */
using Pfm680Driver.Data;
using System;
using System.Collections.Generic;

namespace Pfm680Driver
{
    /// <summary>
    /// 数据帧解析器
    /// </summary>
    public class DataFrameProducer
    {
        /// <summary>
        /// Key of the List of DataFrame in the result, in stream order.
        /// </summary>
        public const string KEY_FRAMES = "FRAMES";
        /// <summary>
        /// Key of the boxed int count of leftover bytes now at the start of buf.
        /// </summary>
        public const string KEY_BUFLEN = "BUFLEN";

        /// <summary>
        /// 进行数据帧的解析
        /// </summary>
        /// <returns>The extract.</returns>
        /// <param name="buf">Buffer.</param>
        /// <param name="len">Length.</param>
        internal Dictionary<string, object> Extract(byte[] buf, int len)
        {
            // Where the next header search starts; it only moves forward, past a parsed frame or
            // one byte after an exception.
            int offset = 0;
            List<Data.DataFrame> frames = new List<Data.DataFrame>(1);

            int remainingLength = 0;

            // Only the two breaks end the loop, when no header is left or the frame at the header
            // is still incomplete; exceptions never end it.
            while (true)
            {
                int headerIndex = -1;
                Data.DataFrame frame = null;
                try
                {
                    // Step I 帧头匹配 AA55
                    headerIndex = HeaderIndex(buf, len, offset);
                    if (headerIndex < 0)
                    {
                        // The last byte is kept: it may be the first byte of a header that the
                        // next read completes.
                        remainingLength = TrimHeaderPrefix(buf, len, headerIndex);
                        break;
                    }
                    frame = ExtractSingle(buf, len, headerIndex);
                    if (frame != null)
                    {
                        frames.Add(frame);
                        // Skips the whole frame: 5 bytes of header, length and type, the
                        // parameters, a 2-byte sum and the tail. A frame at 0 with two parameter
                        // bytes moves the search to 10.
                        offset = headerIndex + 5 + frame.ParamsLength + 2 + 1;
                    }
                    else
                    {
                        // An incomplete frame is kept from its header on. When offset reached len
                        // exactly, headerIndex is len and nothing is kept.
                        remainingLength = TrimHeaderPrefix(buf, len, headerIndex);
                        break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    // The search restarts one byte after the previous offset, so repeated failures
                    // walk forward until the rejected header is passed.
                    offset++;
                }
            }

            Dictionary<string, object> results = new Dictionary<string, object>();
            results.Add(KEY_FRAMES, frames);
            results.Add(KEY_BUFLEN, remainingLength);

            return results;
        }

        /// <summary>
        /// Finds the first 0x55 followed by 0xAA at or after offset, keeping index + 1 inside both
        /// len and the array. If there is none, it returns len when offset equals len and -1
        /// otherwise.
        /// </summary>
        private int HeaderIndex(byte[] buf, int len, int offset)
        {
            for (int index = offset; index < buf.Length - 1 && index < (len - 1); ++index)
            {
                if (buf[index] == 0x55 && buf[index + 1] == 0xAA)
                {
                    return index;
                }
            }

            if (offset == len)
            {
                return len;
            }
            return -1;
        }

        /// <summary>
        /// Copies buf from headerIndex up to len to the start of buf and returns how many bytes
        /// were kept.
        /// </summary>
        private int TrimHeaderPrefix(byte[] buf, int len, int headerIndex)
        {
            if (headerIndex < 0 && len > 0)
            {
                buf[0] = buf[len - 1];
                return 1;
            }

            int final = 0;
            for (int i = headerIndex; i < len && i < buf.Length; ++i)
            {
                buf[final++] = buf[i];
            }
            return final;
        }

        /// <summary>
        /// Reads 0x55 0xAA, a little-endian 16-bit length, a type byte, length - 4 parameter bytes,
        /// a little-endian 16-bit sum and a 0x0D tail, so length + 4 bytes in all. It returns null
        /// while the frame is incomplete and throws on a bad length, tail or sum.
        /// </summary>
        private Data.DataFrame ExtractSingle(byte[] buf, int len, int headerIndex)
        {
            if (headerIndex + 4 >= len) { return null; }

            int length = (buf[headerIndex + 2] & 0xFF) | (buf[headerIndex + 3] << 8);
            // A length below 4 would give a negative parameter count. A frame larger than the
            // array could never fit, so it is rejected instead of waited for.
            if (length < 4 || length + 4 > buf.Length)
            {
                throw new Exception(string.Format("invalid data frame length: {0}", length));
            }
            int total = length + 4;
            int paramsLen = length - 4;
            // Example: header at 100 with length 6 needs bytes 100 to 109, so a len of 108 returns
            // null.
            if (headerIndex + total > len)
            {
                return null;
            }

            int current = headerIndex + 4;

            byte type = buf[current++];
            byte[] p = new byte[paramsLen];
            for(int i=0;i<p.Length;++i)
            {
                p[i] = buf[current++];
            }
            int receivedSum = buf[current++];
            receivedSum = receivedSum | buf[current++] << 8;

            byte tailFlag = buf[current++];
            if (0x0D != tailFlag)
            {
                throw new Exception(string.Format("invalid data frame tail: {0:x2}", tailFlag));
            }
            Data.DataFrame frame = new Data.DataFrame(type, p);
            if (frame.Sum != receivedSum)
            {
                throw new Exception(string.Format("invalid data frame sum: {0:x2}, calculated is {1:x2}", receivedSum, frame.Sum));
            }

            return frame;
        }
    }
}
