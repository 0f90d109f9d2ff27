/*
 * Negates a group of conditions: an object matches only when no operand matches. That is the same
 * truth as the SQL NOT over the OR of the operands.
 */
using DataSync.DataSource;
using System;
using System.Linq;
using System.Text;

namespace DataSync.RealDataSource.QueryCondition
{
    class Not : IQueryCondition
    {
        private IQueryCondition[] _operands;

        public Not(params IQueryCondition[] operands)
        {
            _operands = operands;
        }

        /// <summary>
        /// Returns false at the first operand that matches. An empty operand array gives true.
        /// </summary>
        public bool Match(object o)
        {
            foreach (IQueryCondition q in _operands)
            {
                if (q.Match(o))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Operands are joined with OR inside one NOT bracket.
        /// </summary>
        public string ToSql()
        {
            StringBuilder result = new StringBuilder();
            result.Append("NOT (");
            bool first = true;
            foreach (IQueryCondition q in _operands)
            {
                if (!first)
                {
                    result.Append(" OR ");
                }
                result.Append(q.ToSql());
                first = false;
            }
            // With no operands the bracket gets the literal 0 instead of being left empty, giving
            // NOT (0).
            if (_operands.Count() == 0)
            {
                result.Append(0);
            }
            result.Append(")");
            return result.ToString();
        }
    }
}
