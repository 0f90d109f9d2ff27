/*
 * A paging condition holding a start index and a row count. Each may be a plain int or a
 * ParamTemplate resolved on every read, and ToSql emits LIMIT start,count.
 */
using DataSync.DataSource;

namespace DataSync.RealDataSource.QueryCondition
{
	public class Limit : ILimitCondition
	{
		private object _startIndex;
		private object _limitCnt;

		public Limit(object startIndex, object limitCnt)
		{
			_startIndex = startIndex;
			_limitCnt = limitCnt;
		}

		public int StartIndex()
		{
			object startIndex = _startIndex is ParamTemplate ? (_startIndex as ParamTemplate).Value : _startIndex;
			// The resolved value must be a boxed int; otherwise the cast gives null and .Value
			// throws.
			return (startIndex as int?).Value;
		}
		public int LimitCnt()
		{
			object limitCnt = _limitCnt is ParamTemplate ? (_limitCnt as ParamTemplate).Value : _limitCnt;
			return (limitCnt as int?).Value;
		}
		public string ToSql()
		{
			int startIndex = StartIndex();
			int limitCnt = LimitCnt();

			return " LIMIT "+startIndex+","+limitCnt;
		}
	}
}
