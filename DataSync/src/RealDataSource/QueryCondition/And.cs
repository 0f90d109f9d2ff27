/*
 * Combines several conditions so that all of them must hold, both when testing an object in memory
 * and when rendering a SQL fragment. Both methods walk the same operand array in order.
 */
using DataSync.DataSource;
using System.Linq;
using System.Text;

namespace DataSync.RealDataSource.QueryCondition
{
    class And : IQueryCondition
    {
        private IQueryCondition[] _operands;

        public And(params IQueryCondition[] operands)
        {
            _operands = operands;
        }

        /// <summary>
        /// Stops at the first operand that fails, so later operands are never evaluated. With no
        /// operands the loop is skipped and the result is true.
        /// </summary>
        public bool Match(object o)
        {
            foreach (IQueryCondition q in _operands)
            {
                if (!q.Match(o))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Joins each operand's own SQL with AND inside one bracket, so operands rendering X and Y
        /// give (X AND Y). The first flag keeps a separator off the front.
        /// </summary>
        public string ToSql()
        {
            bool first = true;
            StringBuilder result = new StringBuilder();
            result.Append("(");
            foreach (IQueryCondition q in _operands)
            {
                if (!first)
                {
                    result.Append(" AND ");
                }
                result.Append(q.ToSql());
                first = false;
            }
            result.Append(")");
            return result.ToString();
        }
    }
}
