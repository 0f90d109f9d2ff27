/*
 * Tests whether a named property of an object is at most a fixed value or a ParamTemplate's
 * current value, and renders the same test as a SQL <= comparison on a backtick-quoted column.
 * Match reads the property by reflection. ToSql derives the column name from the property name
 * once and caches it.
 */
using DataSync.DataSource;
using System;

namespace DataSync.RealDataSource.QueryCondition
{
    public class LessThanOrEquals : IQueryCondition
    {
        private object _operand;
        private string _property;
        private string _column;

        public LessThanOrEquals(string property, object operand)
        {
            _property = property;
            _operand = operand;
        }

        public bool Match(object o)
        {
            object value = o.GetType().GetProperty(_property).GetValue(o, null);
            object operand = (_operand is ParamTemplate) ? (_operand as ParamTemplate).Value : _operand;
            // If either side is null the result is false.
            if (value == null || operand == null)
            {
                return false;
            }

            // Both sides must have the same type among Int32, Int64, Int16 and string. Equal Int32
            // values 4 and 4 match, while Int32 4 against Int64 4 gives false.
            if ((value is Int32) && (operand is Int32))
            {
                return (value as Int32?) <= (operand as Int32?);
            }
            if ((value is Int64) && (operand is Int64))
            {
                return (value as Int64?) <= (operand as Int64?);
            }
            if ((value is Int16) && (operand is Int16))
            {
                return (value as Int16?) <= (operand as Int16?);
            }
            if ((value is string) && (operand is string))
            {
                // Equal strings give a CompareTo result of 0 and match. Ordering follows the
                // current culture.
                return (value as string).CompareTo(operand as string) <= 0;
            }

            return false;
        }

        public string ToSql()
        {
            // The column name is derived on the first call and reused afterwards.
            if (_column == null)
            {
                _column = CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(_property, false);
            }
            object operand = (_operand is ParamTemplate) ? (_operand as ParamTemplate).Value : _operand;
            return "`" + _column + "` <= " + (operand == null ? "" : Value2SqlUtils.Value2Sql(operand));
        }
    }
}
