/*
 * Tests a named property of an object for equality with a fixed value or with a ParamTemplate's
 * current value, and renders the same test as SQL on a backtick-quoted column.
 */
using DataSync.DataSource;
using System;

namespace DataSync.RealDataSource.QueryCondition
{
    public class Equals : IQueryCondition
    {
        private object _operand;
        private string _property;
        private string _column;

        public Equals(string property, object operand)
        {
            _property = property;
            _operand = operand;
        }

        public bool Match(object o)
        {
            // The property is looked up by reflection under its exact name.
            object value = o.GetType().GetProperty(_property).GetValue(o, null);
            // The template's Value is read on each call, not at construction.
            object operand = (_operand is ParamTemplate) ? (_operand as ParamTemplate).Value : _operand;
            if (operand == null)
            {
                return null == value;
            }
            // Boxed Equals also compares types: operand Int32 5 against property value Int64 5
            // gives false.
            return operand.Equals(value);
        }

        public string ToSql()
        {
            // The column name is derived on the first call and cached in _column.
            if (_column == null)
            {
                _column = CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(_property, false);
            }
            object operand = (_operand is ParamTemplate) ? (_operand as ParamTemplate).Value : _operand;
            if (operand == null)
            {
                return "`" + _column + "` IS NULL";
            }
            else
            {
                return "`" + _column + "` = " + Value2SqlUtils.Value2Sql(operand);
            }
        }
    }
}
