/*
 * Wraps a SQLiteDataReader as an IDataCursor: Next advances rows, Close closes the reader, and
 * column values are read by name or ordinal and converted to the requested type. Blob columns are
 * turned into typed arrays through DBParameter converters. Nullable integer targets go through
 * Convert, so the boxed integer's width need not match.
 */
using DataSync.DBConnector;
using System;
using System.Data.SQLite;
using System.Data;
namespace DataSync.RealDataSource.DBConnector
{
    /// <summary>
    /// Sqlite数据库读取游标
    /// </summary>
    public class SqliteDataCursor:IDataCursor
    {
        /// <summary>
        /// Sqlite读取器
        /// </summary>
        private SQLiteDataReader _reader = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="reader">Sqlite读取器</param>
        public SqliteDataCursor(SQLiteDataReader reader)
        {
            _reader = reader;
        }

        /// <summary>
        /// 数据读取总记录数
        /// </summary>
        /// <returns>数据读取总记录数</returns>
        public int Count()
        {
            // The value is the reader's StepCount property; no separate count query is run.
            return _reader.StepCount;
        }

        /// <summary>
        /// 继续读取下一条
        /// </summary>
        /// <returns>读取是否成功</returns>
        public bool Next()
        {
            // Must be called once before the first row can be read; it returns false after the
            // last row.
            return _reader.Read();
        }

        /// <summary>
        /// 关闭游标
        /// </summary>
        public void Close() 
        {
            _reader.Close();
        }

        /// <summary>
        /// 获取列序号
        /// </summary>
        /// <param name="name">列名</param>
        /// <returns>列序号</returns>
        public int GetColumnOrdinal(string name) 
        {
            return _reader.GetOrdinal(name);
        }

        /// <summary>
        /// 获取列值
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="name">列名</param>
        /// <returns>列值</returns>
        public T GetColumnValue<T>(string name) 
        {
            // DBNull handling and conversion are the same as in the ordinal overload.
            return GetColumnValue<T>(_reader.GetOrdinal(name));
        }

        /// <summary>
        /// 获取列值
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="ordinal">列序号</param>
        /// <returns>列值</returns>
        public T GetColumnValue<T>(int ordinal)
        {
            // A NULL column yields default(T): null for reference and nullable types, 0 or false
            // for other value types.
            if (_reader[ordinal] is DBNull)
                return default(T);
            else
            {
                object obj = _reader[ordinal];
                Type type = obj.GetType();
                // A blob is matched only against the listed array types; a blob requested as any
                // other type yields default(T) instead of throwing.
                if (obj is byte[])
                {
                    if (typeof(T) == typeof(byte[]))
                        return (T)((Object)obj);
                    else if (typeof(T) == typeof(sbyte[]))
                        return (T)((Object)DBParameter.ConvertBytes2SBytes((byte[])obj));
                    else if (typeof(T) == typeof(short[]))
                        return (T)((Object)DBParameter.ConvertBytes2Shorts((byte[])obj));
                    else if (typeof(T) == typeof(ushort[]))
                        return (T)((Object)DBParameter.ConvertBytes2UShorts((byte[])obj));
                    else if (typeof(T) == typeof(int[]))
                        return (T)((Object)DBParameter.ConvertBytes2Ints((byte[])obj));
                    else if (typeof(T) == typeof(uint[]))
                        return (T)((Object)DBParameter.ConvertBytes2UInts((byte[])obj));
                    else if (typeof(T) == typeof(long[]))
                        return (T)((Object)DBParameter.ConvertBytes2Longs((byte[])obj));
                    else if (typeof(T) == typeof(ulong[]))
                        return (T)((Object)DBParameter.ConvertBytes2ULongs((byte[])obj));
                    else
                        return default(T);
                }
                else
                {
                    // A boxed integer of another width can't be unboxed straight to these nullable
                    // types. For example, a boxed long 5 cast to int? throws, while
                    // Convert.ToInt32 gives 5. A value out of the target's range makes Convert
                    // throw OverflowException.
                    if (typeof(T) == typeof(byte?))
                        return (T)((Object)Convert.ToByte(obj));
                    if (typeof(T) == typeof(short?))
                        return (T)((Object)Convert.ToInt16(obj));
                    if (typeof(T) == typeof(int?))
                        return (T)((Object)Convert.ToInt32(obj));
                    if (typeof(T) == typeof(long?))
                        return (T)((Object)Convert.ToInt64(obj));
                    // Any other type is cast directly, so T must match the boxed runtime type,
                    // such as string for text; a mismatch throws InvalidCastException.
                    return (T)((Object)obj);
                }
            }
            
        }
    }
}
