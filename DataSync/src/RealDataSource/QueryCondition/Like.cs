/*
 * Implements a LIKE condition on one named property, usable both to test an object in memory and
 * to render a SQL WHERE fragment. The operand is either a fixed value or a ParamTemplate resolved
 * at call time, so one condition object can serve many calls. Match turns the operand into an
 * anchored regular expression with buildRegex, where % is the wildcard and a backslash makes the
 * next character literal. ToSql converts the property name to a column name and quotes the
 * operand. The subclasses share the _regex field and rebuild it before each match.
 */
using DataSync.DataSource;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace DataSync.RealDataSource.QueryCondition
{
    public class Like : IQueryCondition
    {
        protected String _property;
        protected Object _operand;
        /// <summary>
        /// Holds the regex from the most recent buildRegex call; every Match rebuilds it before
        /// use.
        /// </summary>
        protected Regex _regex;
        /// <summary>
        /// Cached column name for this class's ToSql; each subclass keeps its own separate copy.
        /// </summary>
        private String _column;

        public Like(String property, Object operand)
        {
            this._property = property;
            this._operand = operand;
        }

        public virtual bool Match(Object o)
        {
            // A ParamTemplate is read now, so the value comes from the method call set for the
            // current thread.
            Object operand = (this._operand is ParamTemplate) ? (this._operand as ParamTemplate).Value : this._operand;
            // GetProperty returns null for an unknown property name, so such a name ends in a
            // NullReferenceException here rather than in false.
            Object propertyValue = o.GetType().GetProperty(this._property).GetValue(o, null);
            if (propertyValue is String)
            {
                // The operand is used as given, without added wildcards, so "ab%" matches "abc"
                // but "ab" matches only "ab". A null operand makes buildRegex throw when it
                // iterates the string. Non-string property values return false above.
                this.buildRegex(operand as String);
                return _regex.IsMatch(propertyValue.ToString());
            }
            return false;
        }

        public virtual String ToSql()
        {
            if (_column == null)
            {
                _column = CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(_property, false);
            }
            // Only single quotes are doubled, so % and _ inside the operand stay SQL wildcards.
            // Operand "ab" yields `col` LIKE '%%ab%%'.
            return "`" + _column + "` LIKE '%%" + EscapeLiteral((_operand is ParamTemplate) ? (_operand as ParamTemplate).Value as String : _operand as String) + "%%'";
        }

        protected static String EscapeLiteral(String value)
        {
            // O'Neil becomes O''Neil. Null stays null, which then concatenates into the SQL as an
            // empty string.
            return (value == null) ? null : value.Replace("'", "''");
        }

        protected void buildRegex(string operandStr)
        {
            StringBuilder sb = new StringBuilder();
            int idx = 0;
            // Anchoring with ^ and $ makes the regex match the whole value, as LIKE does.
            sb.Append('^');
            //原规则：^ 的 转义是 \^，$ 的转义是 \$ ，* 的转义是 \*，\ 的转义是 \\

            foreach (char c in operandStr) {
                bool hasEscape = false;
                // A character counts as escaped when the one before it is a backslash. For the
                // listed special characters an escaped one follows that backslash as a literal.
                if (idx > 0 && operandStr[idx - 1] == '\\')
                {
                    hasEscape = true;
                }
                // An escaped special character is emitted bare after the backslash already
                // written, so the two form a regex escape. 50\% becomes ^50\%$ and matches the
                // literal text 50%.
                if (hasEscape && "%$*+?,.():=<>[]^{}-".IndexOf(c) >= 0) { sb.Append(c); ++idx; continue; }

                switch(c) {
                    // Unescaped % is the only wildcard and matches any run of characters, so a%b
                    // becomes ^a.*b$.
                    case '%':
                        if (hasEscape) { break; }
                        sb.Append(".*");
                        break;
                    case '$':
                        if (hasEscape) { break; }
                        sb.Append("\\$");
                        break;
                    case '*':
                        if (hasEscape) { break; }
                        sb.Append("\\*");
                        break;
                    case '+':
                        if (hasEscape) { break; }
                        sb.Append("\\+");
                        break;
                    case '?':
                        if (hasEscape) { break; }
                        sb.Append("\\?");
                        break;
                    case ',':
                        if (hasEscape) { break; }
                        sb.Append("\\,");
                        break;
                    case '.':
                        if (hasEscape) { break; }
                        sb.Append("\\.");
                        break;
                    case '(':
                        if (hasEscape) { break; }
                        sb.Append("\\(");
                        break;
                    case ')':
                        if (hasEscape) { break; }
                        sb.Append("\\)");
                        break;
                    case ':':
                        if (hasEscape) { break; }
                        sb.Append("\\:");
                        break;
                    case '=':
                        if (hasEscape) { break; }
                        sb.Append("\\=");
                        break;
                    case '<':
                        if (hasEscape) { break; }
                        sb.Append("\\<");
                        break;
                    case '>':
                        if (hasEscape) { break; }
                        sb.Append("\\>");
                        break;
                    case '[':
                        if (hasEscape) { break; }
                        sb.Append("\\[");
                        break;
                    case ']':
                        if (hasEscape) { break; }
                        sb.Append("\\]");
                        break;
                    case '^':
                        if (hasEscape) { break; }
                        sb.Append("\\^");
                        break;
                    case '{':
                        if (hasEscape) { break; }
                        sb.Append("\\{");
                        break;
                    case '}':
                        if (hasEscape) { break; }
                        sb.Append("\\}");
                        break;
                    case '-':
                        if (hasEscape) { break; }
                        sb.Append("\\-");
                        break;
                    // Other characters, the backslash itself included, are copied. After a
                    // backslash one extra backslash is added first, so \a yields \\a, which
                    // matches a literal backslash followed by a.
                    default:
                        if (hasEscape) sb.Append('\\');
                        sb.Append(c);
                        break;
                }
                ++idx;
            }
            sb.Append('$');
            // A new Regex is compiled on every call and overwrites the shared field.
            _regex = new Regex(sb.ToString());
        }
    }
}
