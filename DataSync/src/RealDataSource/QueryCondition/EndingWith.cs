/*
 * Matches entities whose string property ends with the operand. The test can run in memory through
 * a regex or be rendered as a SQL LIKE clause.
 */
using System;

namespace DataSync.RealDataSource.QueryCondition
{
    class EndingWith : Like
    {
        private String _column;

        public EndingWith(String property, Object operand)
            : base(property, operand)
        {

        }

        public override bool Match(object o)
        {
            Object o2 = o.GetType().GetProperty(this._property).GetValue(o, null);
            if (o2 is String)
            {
                String operand = (this._operand is ParamTemplate) ? (this._operand as ParamTemplate).Value as String : this._operand as String;
                // For operand "ab" the pattern "%%ab" becomes ^.*.*ab$, so only a trailing match
                // succeeds. The SQL form is `col` LIKE '%%ab'.
                this.buildRegex("%%" + operand);
                return _regex.IsMatch(o2 as String);
            }
            return false;
        }

        public override string ToSql()
        {
            if (_column == null)
            {
                _column = CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(_property, false);
            }
            return "`" + _column + "` LIKE '%%" + EscapeLiteral((_operand is ParamTemplate) ? (_operand as ParamTemplate).Value as String : _operand as String) + "'";
        }
    }
}
