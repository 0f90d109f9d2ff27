/*
 * A sort condition on one property. It orders objects in memory through Compare and renders an
 * ORDER BY clause through ToSql, using the column name derived once in the constructor.
 */
using System;
using DataSync.DataSource;
using System.Reflection;

namespace DataSync.RealDataSource.QueryCondition
{
	public class OrderBy : IOrderCondition
	{
		private string _property;
		private string _columnName;
        private bool _isDesc;

		public OrderBy(string property, bool isDesc)
		{
			_property = property;
			_columnName = CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(property, false);
			_isDesc = isDesc;
		}

		public int Compare(object o1, object o2)
		{
            // The property is looked up on o1's type only, so both objects must have it.
            PropertyInfo property = o1.GetType().GetProperty(_property);
            object p1 = property.GetValue(o1, null);
            object p2 = property.GetValue(o2, null);

            int result = 0;
            // Equal values, including two nulls, return 0 before any type test. Values of
            // different or unlisted types also end with 0.
            if (object.Equals(p1, p2))
            {
                return 0;
            }
            
            if (p1 is string && p2 is string)
            {
                // Only the sign is kept, so Compare returns only -1, 0 or 1, and descending order
                // negates it.
                result = (p1 as string).CompareTo(p2 as string) > 0 ? 1 : -1;
            }
            else if (p1 is int? && p2 is int?)
            {
                int? i1 = p1 as int?;
                int? i2 = p2 as int?;
                result = i1.Value > i2.Value ? 1 : -1;
            }
            else if (p1 is long? && p2 is long?)
            {
                long? i1 = p1 as long?;
                long? i2 = p2 as long?;
                result = i1.Value > i2.Value ? 1 : -1;
            }
            else if (p1 is short? && p2 is short?)
            {
                short? i1 = p1 as short?;
                short? i2 = p2 as short?;
                result = i1.Value > i2.Value ? 1 : -1;
            }

            return _isDesc ? -result : result;
		}

		public string ToSql()
		{
			return " ORDER BY `"+_columnName+"` "+(_isDesc ? "DESC" : "ASC");
		}
	}
}
