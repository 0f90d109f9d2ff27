/*
 * Condition that rejects every object and renders as the SQL literal FALSE.
 */
using DataSync.DataSource;

namespace DataSync.RealDataSource.QueryCondition
{
    class ConstantFalse : IQueryCondition
    {
        public bool Match(object o)
        {
            return false;
        }

        public string ToSql()
        {
            return "FALSE";
        }
    }
}
