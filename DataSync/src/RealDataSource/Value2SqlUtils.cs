/*
 * Turns a .NET value into the text of a SQL literal for queries built by string concatenation.
 * Null, strings, booleans and dates get SQL forms, and integer and byte arrays become an @ marker.
 * Everything else uses its invariant-culture text, so 1.5 stays 1.5 whatever the current culture's
 * decimal separator.
 */
using System;
using System.Text;
using System.Globalization;

namespace DataSync.RealDataSource
{
    public class Value2SqlUtils
    {
        public static String Value2Sql(Object value)
        {
            if (value == null)
            {
                return "NULL";
            }

            if (value is String)
            {
                // Single quotes are doubled, so O'Neil becomes 'O''Neil'.
                return "'" + EscapeQuotes(value) + "'";
            }

            if (value is int[] || value is uint[])
            {
                return "@";
            }

            if (value is short[] || value is ushort[])
            {
                return "@";
            }

            if (value is long[] || value is ulong[])
            {
                return "@";
            }

            if (value is sbyte[] || value is byte[])
            {
                return "@";
            }

            if (value is bool)
            {
                // true becomes 1 and false becomes 0.
                return ((value as Boolean?) == true) ? "1" : "0";
            }

            if (value is DateTime)
            {
                // Millisecond precision in a fixed format, independent of the current culture.
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
            }

            // Any other value is written as invariant-culture text.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static Object EscapeQuotes(Object operand)
        {
            if (operand is String)
            {
                StringBuilder sb = new StringBuilder(operand as String);
                sb.Replace("'", "''");
                operand = sb.ToString();
            }
            return operand;
        }
    }
}
