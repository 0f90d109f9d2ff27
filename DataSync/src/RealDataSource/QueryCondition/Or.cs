/*
 * Combines several conditions so that at least one must hold, both for objects in memory and as a
 * bracketed SQL fragment.
 */
using DataSync.DataSource;
using System.Linq;
using System.Text;

namespace DataSync.RealDataSource.QueryCondition
{
    class Or : IQueryCondition
    {
        private IQueryCondition[] _operands;

        public Or(params IQueryCondition[] operands)
        {
            _operands = operands;
        }

        /// <summary>
        /// Returns true at the first operand that matches, skipping the rest. With no operands it
        /// returns false.
        /// </summary>
        public bool Match(object o)
        {
            foreach (IQueryCondition q in _operands)
            {
                if (q.Match(o))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Joins each operand's SQL with OR inside one bracket, so operands rendering X, Y and Z
        /// give (X OR Y OR Z).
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
                    result.Append(" OR ");
                }
                result.Append(q.ToSql());
                first = false;
            }
            result.Append(")");
            return result.ToString();
        }
    }
}
