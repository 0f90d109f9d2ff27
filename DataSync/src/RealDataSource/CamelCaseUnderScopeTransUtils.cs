/*
 * Converts identifiers between camelCase and underscore-separated form, and other files use it to
 * turn property and type names into column names and URL segments. Each method walks the string
 * once into a StringBuilder and keeps no state.
 */
using System;
using System.Text;

namespace DataSync.RealDataSource
{
	public class CamelCaseUnderScopeTransUtils
	{
		public static string CamelCase2UnderScope(string camelCaseStr, bool isUpper)
		{
			StringBuilder underScopeStr = new StringBuilder();
			bool isFirstChar = true;
			for (int i = 0; i < camelCaseStr.Length; i++)
			{
				char ch = camelCaseStr[i];
				// An underscore goes only before an uppercase letter whose previous letter is not
				// uppercase. So "userId" gives "user_id", while an uppercase run is not split:
				// "URLName" gives "urlname".
				if (char.IsUpper(ch) && !isFirstChar && !char.IsUpper(camelCaseStr[i - 1]))
				{
					underScopeStr.Append("_");
				}
				if (isUpper)
				{
					underScopeStr.Append(char.ToUpper(ch));
				}
				else
				{
					underScopeStr.Append(char.ToLower(ch));
				}
				isFirstChar = false;
			}
			return underScopeStr.ToString();
		}

		public static string UnderScope2CamelCase(string underScopeStr, bool isFirstUpper)
		{
			StringBuilder camelCaseStr = new StringBuilder();
			bool isFirstChar = true;
			bool nextCharUpper = isFirstUpper;

			for (int i = 0; i < underScopeStr.Length; i++)
			{
				char ch = underScopeStr[i];
				// Underscores are never copied to the output; they only make the next letter
				// uppercase.
				if ('_' == ch)
				{
					if (isFirstChar || '_' != underScopeStr[i - 1])
					{
						nextCharUpper = true;
					}
				}
				else if (nextCharUpper)
				{
					camelCaseStr.Append(char.ToUpper(ch));
					nextCharUpper = false;
				}
				else
				{
					camelCaseStr.Append(char.ToLower(ch));
				}
			}
			return camelCaseStr.ToString();
		}
	}
}
