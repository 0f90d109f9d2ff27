/*
 * Tests that a named property differs from an operand, either in memory by reflection or by
 * rendering a SQL fragment. The operand may be a ParamTemplate, whose Value is read on every call,
 * so one instance works with changing parameter values.
 */
using DataSync.DataSource;
using System;

namespace DataSync.RealDataSource.QueryCondition
{
    public class Unequals : IQueryCondition
    {
        String _property;
        object _operand;
        String _column;

        public Unequals(String property, Object operand)
        {
            _property = property;
            _operand = operand;
        }

        public bool Match(object o)
        {
            // A name that matches no public property makes GetProperty return null, so this line
            // then throws.
            Object value = o.GetType().GetProperty(_property).GetGetMethod().Invoke(o, null);
            object operand = (_operand is ParamTemplate) ? (_operand as ParamTemplate).Value : _operand;
            if (operand == null)
            {
                // With a null operand, the reference comparison is true exactly when the property
                // value is not null.
                return operand != value;
            }
            // Equals is type-sensitive on boxed values, so an int 5 operand against a long 5
            // property counts as unequal.
            return !operand.Equals(value);
        }

        public string ToSql()
        {
            if (_column == null)
            {
                // The column name is converted once and cached for later calls.
                _column = CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(_property, false);
            }

            object operand = (_operand is ParamTemplate) ? (_operand as ParamTemplate).Value : _operand;
            if (operand == null)
            {
                // SQL's <> NULL is never true, so a null operand is rendered as IS NOT NULL.
                return "`" + _column + "` IS NOT NULL";
            }

            return "`" + _column + "` <> " + ToSqlLiteral(operand);
        }

        private static string ToSqlLiteral(object value)
        {
            if (value is sbyte || value is byte || value is short || value is ushort
                || value is int || value is uint || value is long || value is ulong
                || value is float || value is double || value is decimal || value is bool)
            {
                return value.ToString();
            }
            // Non-numeric values are quoted, with embedded single quotes doubled; for example,
            // it's becomes 'it''s'.
            return "'" + value.ToString().Replace("'", "''") + "'";
        }
    }
}
