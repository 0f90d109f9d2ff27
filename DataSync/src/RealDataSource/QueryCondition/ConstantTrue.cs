/*
 * Condition that accepts every object and renders as the SQL literal TRUE.
 */
using DataSync.DataSource;

namespace DataSync.RealDataSource.QueryCondition
{
    class ConstantTrue : IQueryCondition
    {
        public bool Match(object o)
        {
            return true;
        }

        public string ToSql()
        {
            return "TRUE";
        }
    }
}
