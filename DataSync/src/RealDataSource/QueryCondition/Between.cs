/*
 * A range condition on one named property, usable in two ways: Match tests an object in memory
 * through reflection, and ToSql renders the same condition as a SQL BETWEEN clause. Either bound
 * may be a ParamTemplate. Its Value is read again on every call, so the bound can change between
 * uses without rebuilding the condition.
 */
using System;
using DataSync.DataSource;
using DataSync.Synchronizer;

namespace DataSync.RealDataSource.QueryCondition
{
    class Between : IQueryCondition
    {
		/// <summary>
		/// Property name in camel case; ToSql turns it into an underscore column name.
		/// </summary>
		private string _property;
		private object _beginOperand;
		private object _endOperand;

		public Between(string property, object beginOperand, object endOperand)
		{
			_property = property;
			_beginOperand = beginOperand;
			_endOperand = endOperand;
		}
		public bool Match(object o)
		{
            // The property must exist on the runtime type of o, because GetProperty returns null
            // for an unknown name. A null property value never matches.
            object propertyValue = o.GetType().GetProperty(_property).GetValue(o, null);
            if (propertyValue == null)
            {
                return false;
            }
			// Resolve ParamTemplate bounds to their current values. A bound that resolves to null
			// makes the match false.
			object beginOperand = _beginOperand;
			object endOperand = _endOperand;
			if (_beginOperand is ParamTemplate)
			{
				beginOperand = (_beginOperand as ParamTemplate).Value;
			}
			if (_endOperand is ParamTemplate)
			{
				endOperand = (_endOperand as ParamTemplate).Value;
			}

            if (beginOperand == null || endOperand == null)
            {
                return false;
            }

            // Strings are ordered with string.CompareTo, which uses the current culture.
            if (propertyValue is string && beginOperand is string && endOperand is string)
            {
                string pv = propertyValue as string;
                string b = beginOperand as string;
                string e = endOperand as string;
                // Bounds are accepted in either order, because the second test covers a reversed
                // range. So "m" matches both ("a","z") and ("z","a").
                if (pv.CompareTo(b) >= 0 && pv.CompareTo(e) <= 0)
                {
                    return true;
                }
                else if (pv.CompareTo(e) >= 0 && pv.CompareTo(b) <= 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (propertyValue is int? && beginOperand is int? && endOperand is int?)
            {
                int? pv = propertyValue as int?;
                int? b = beginOperand as int?;
                int? e = endOperand as int?;
                if (pv.Value >= b.Value && pv.Value <= e.Value)
                {
                    return true;
                }
                else if (pv.Value >= e.Value && pv.Value <= b.Value)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (propertyValue is long? && beginOperand is long? && endOperand is long?)
            {
                long? pv = propertyValue as long?;
                long? b = beginOperand as long?;
                long? e = endOperand as long?;
                if (pv.Value >= b.Value && pv.Value <= e.Value)
                {
                    return true;
                }
                else if (pv.Value >= e.Value && pv.Value <= b.Value)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (propertyValue is short? && beginOperand is short? && endOperand is short?)
            {
                short? pv = propertyValue as short?;
                short? b = beginOperand as short?;
                short? e = endOperand as short?;
                if (pv.Value >= b.Value && pv.Value <= e.Value)
                {
                    return true;
                }
                else if (pv.Value >= e.Value && pv.Value <= b.Value)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
		}

		/// <summary>
		/// Resolves ParamTemplate bounds the same way as Match. The column name is backquoted and
		/// each bound is formatted by Value2SqlUtils, so property "createdTime" gives
		/// `created_time` BETWEEN followed by the two formatted bounds.
		/// </summary>
		public string ToSql()
		{
			object beginOperand = _beginOperand;
			object endOperand = _endOperand;
			if (_beginOperand is ParamTemplate)
			{
				beginOperand = (_beginOperand as ParamTemplate).Value;
			}
			if (_endOperand is ParamTemplate)
			{
				endOperand = (_endOperand as ParamTemplate).Value;
			}
			string columnName = CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(_property, false);
			return "`"+columnName+"` BETWEEN "+ Value2SqlUtils.Value2Sql(beginOperand)+" AND "+Value2SqlUtils.Value2Sql(endOperand);
		}
    }
}
