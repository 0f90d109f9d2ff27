using System;

namespace DataSync.RealDataSource.QueryCondition
{
    /// <summary>
    /// Starts-with match: a trailing wildcard only.
    /// </summary>
    class StartingWith : Like
    {
        private String _column;

        public StartingWith(String property, Object operand)
            : base(property, operand)
        {

        }

        public override bool Match(object o)
        {
            Object o2 = o.GetType().GetProperty(this._property).GetValue(o, null);
            if (o2 is String)
            {
                String operand = (this._operand is ParamTemplate) ? (this._operand as ParamTemplate).Value as String : this._operand as String;
                // For example, "Jo" gives ^Jo.*.*$, which matches "John".
                this.buildRegex(operand + "%%");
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
            // No leading wildcard, so the value must begin with the operand.
            return "`" + _column + "` LIKE '" + EscapeLiteral((_operand is ParamTemplate) ? (_operand as ParamTemplate).Value as String : _operand as String) + "%%'";
        }
    }
}
