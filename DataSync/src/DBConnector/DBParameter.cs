using System;

namespace DataSync.DBConnector
{
    /// <summary>
    /// 数据库参数: a named value bound to a statement; number arrays are stored as BLOBs in
    /// little-endian byte order on every platform.
    /// </summary>
    public class DBParameter
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">参数名, e.g. @0</param>
        /// <param name="value">参数值</param>
        public DBParameter(string name, object value)
        {
            Name = name;
            if (value is byte[]) Bytes = (byte[])value;
            else if (value is sbyte[]) Bytes = ConvertSBytes2Bytes((sbyte[])value);
            else if (value is short[]) Bytes = ConvertShorts2Bytes((short[])value);
            else if (value is ushort[]) Bytes = ConvertUShorts2Bytes((ushort[])value);
            else if (value is int[]) Bytes = ConvertInts2Bytes((int[])value);
            else if (value is uint[]) Bytes = ConvertUInts2Bytes((uint[])value);
            else if (value is long[]) Bytes = ConvertLongs2Bytes((long[])value);
            else if (value is ulong[]) Bytes = ConvertULongs2Bytes((ulong[])value);
        }

        /// <summary>
        /// 参数名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 参数字节: the array value as bytes, null for any other value
        /// </summary>
        public byte[] Bytes { get; set; }

        public static byte[] ConvertSBytes2Bytes(sbyte[] values) { return Pack(values.Length, 1, i => (ulong)values[i]); }
        public static byte[] ConvertShorts2Bytes(short[] values) { return Pack(values.Length, 2, i => (ulong)values[i]); }
        public static byte[] ConvertUShorts2Bytes(ushort[] values) { return Pack(values.Length, 2, i => values[i]); }
        public static byte[] ConvertInts2Bytes(int[] values) { return Pack(values.Length, 4, i => (ulong)values[i]); }
        public static byte[] ConvertUInts2Bytes(uint[] values) { return Pack(values.Length, 4, i => values[i]); }
        public static byte[] ConvertLongs2Bytes(long[] values) { return Pack(values.Length, 8, i => (ulong)values[i]); }
        public static byte[] ConvertULongs2Bytes(ulong[] values) { return Pack(values.Length, 8, i => values[i]); }

        public static sbyte[] ConvertBytes2SBytes(byte[] bytes) { return Unpack(bytes, 1, v => (sbyte)v); }
        public static short[] ConvertBytes2Shorts(byte[] bytes) { return Unpack(bytes, 2, v => (short)v); }
        public static ushort[] ConvertBytes2UShorts(byte[] bytes) { return Unpack(bytes, 2, v => (ushort)v); }
        public static int[] ConvertBytes2Ints(byte[] bytes) { return Unpack(bytes, 4, v => (int)v); }
        public static uint[] ConvertBytes2UInts(byte[] bytes) { return Unpack(bytes, 4, v => (uint)v); }
        public static long[] ConvertBytes2Longs(byte[] bytes) { return Unpack(bytes, 8, v => (long)v); }
        public static ulong[] ConvertBytes2ULongs(byte[] bytes) { return Unpack(bytes, 8, v => v); }

        /// <summary>
        /// Writes count values of size bytes each, lowest byte first.
        /// </summary>
        private static byte[] Pack(int count, int size, Func<int, ulong> value)
        {
            byte[] bytes = new byte[count * size];
            for (int i = 0; i < count; i++)
            {
                ulong v = value(i);
                for (int b = 0; b < size; b++)
                    bytes[i * size + b] = (byte)(v >> (8 * b));
            }
            return bytes;
        }

        /// <summary>
        /// Reads values of size bytes each, lowest byte first; trailing bytes that do not fill a
        /// value are ignored.
        /// </summary>
        private static T[] Unpack<T>(byte[] bytes, int size, Func<ulong, T> convert)
        {
            T[] values = new T[bytes.Length / size];
            for (int i = 0; i < values.Length; i++)
            {
                ulong v = 0;
                for (int b = 0; b < size; b++)
                    v |= (ulong)bytes[i * size + b] << (8 * b);
                values[i] = convert(v);
            }
            return values;
        }
    }
}
