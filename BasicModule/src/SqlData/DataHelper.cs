/*
 * Turns DbDataReader rows into typed objects by reflection and reads a single count value.
 * GetDataList matches each public property of T to a column through ToolManager's column naming,
 * with ReaderExists checking that the column exists. It converts database nulls and a few types
 * before assigning each value. Both readers close the data reader once all rows have been read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using Tool;
using DataSync;

namespace BasicModule.SqlData
{
    /// <summary>
    /// 数据库辅助类
    /// </summary>
    public class DataHelper
    {
        /// <summary>
        /// 解析数据库返回结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dr"></param>
        /// <returns></returns>
        internal static List<T> GetDataList<T>(DbDataReader dr)
        {
            List<T> data = new List<T>();
            if (dr != null)
            {
                while (dr.Read())
                {
                    Type type = typeof(T);
                    System.Reflection.PropertyInfo[] ps = type.GetProperties();

                    T t = System.Activator.CreateInstance<T>();
                    foreach (System.Reflection.PropertyInfo p in ps)
                    {
                        string column = p.Name;
                        if (string.IsNullOrEmpty(column)) continue;

                        //输入字段匹配
                        string columnName = ToolManager.GetAppendColumnName(column).ToUpper();
                        // When no column matches, the property keeps whatever value the
                        // constructor gave it.
                        if (!ReaderExists(dr, columnName)) continue;

                        //最后得到解析过的数据
                        object obj = dr[columnName];

                        //初始化属性数据为对应类型
                        if (p.PropertyType == typeof(string))
                        {
                            // A database null becomes an empty string, so string properties never
                            // come back null.
                            if (obj is DBNull == true)
                            {
                                obj = "";
                            }
                            else
                            {
                                obj = obj.ToString();
                            }
                        }
                        else if (p.PropertyType == typeof(int))
                        {
                            if (obj is DBNull == true)
                            {
                                obj = 0;
                            }
                            else
                            {
                                // Parses the value's text, so a value like 3.5 throws
                                // FormatException.
                                obj = int.Parse(obj.ToString());
                            }
                        }
                        else if (p.PropertyType == typeof(int?))
                        {
                            if (obj is DBNull == true)
                            {
                                obj = null;
                            }
                            else
                            {
                                obj = int.Parse(obj.ToString());
                            }
                        }
                        else if (p.PropertyType == typeof(DateTime?))
                        {
                            // A non-null value is assigned as-is, so the column must already hold
                            // a DateTime.
                            if (obj is DBNull == true)
                            {
                                obj = null;
                            }
                        }
                        else if (p.PropertyType == typeof(DateTime))
                        {
                            if (obj is DBNull == true)
                            {
                                // A database null becomes 1970-01-01 instead of DateTime.MinValue.
                                obj = DateTime.Parse("1970-01-01");
                            }
                        }
                        else if (p.PropertyType == typeof(Int16[]))
                        {
                            // Reads each pair of bytes as one Int16 in machine byte order. On
                            // little-endian hardware, 01 00 02 00 becomes {1, 2}. An odd byte
                            // count makes the last ToInt16 call throw. Values that are not byte
                            // arrays pass through unchanged.
                            if (obj is byte[])
                            {
                                List<Int16> result = new List<Int16>();
                                byte[] byteData = obj as byte[];
                                for (int j = 0; j < byteData.Length; j++)
                                {
                                    if (j % 2 == 0)
                                    {
                                        result.Add(BitConverter.ToInt16(byteData, j));
                                    }
                                }

                                obj = result.ToArray();
                            }
                        }

                        //赋值
                        p.SetValue(t, obj, null);
                    }

                    data.Add(t);
                }
                dr.Close();
            }

            return data;
        }

        /// <summary>
        /// 判断结果中是否存在指定列
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        internal static bool ReaderExists(DbDataReader dataReader, string columnName)
        {
            // A case-insensitive linear scan of the column names.
            for (int i = 0; i < dataReader.FieldCount; i++)
            {
                if (dataReader.GetName(i).ToUpper().Equals(columnName.ToUpper()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reads every row and keeps the key column's value from the last one, so rows holding 5
        /// and then 7 return 7. A null reader or no rows returns 0.
        /// </summary>
        public static int GetCount(DbDataReader dr, string key = "total")
        {
            int tcount = 0;
            if (dr != null)
            {
                while (dr.Read())
                {
                    // Parses the value's text, so a database null, which gives an empty string,
                    // throws FormatException.
                    tcount = int.Parse(dr[key].ToString());
                }
                dr.Close();
            }

            return tcount;
        }
    }
}
