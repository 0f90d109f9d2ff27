/*
 * Keeps the UI language as static state. SetCurrentCulture records both a culture, used by
 * GetString for resource lookups, and a Language value, used by the font helpers to pick a face.
 * SetLanguage combines the two: it sets a control's text from the resource keyed by the control's
 * Name and applies the 11-point regular font. Until SetCurrentCulture runs, the culture is null,
 * so ResourceManager falls back to the current thread's UI culture.
 */
namespace DetectionSystem
{
	using System.Windows.Forms;
	using System.Resources;
	using System.Reflection;
	using System.Globalization;
	using System.Drawing;

	public class ResourceCulture
	{
		//  default is simplified chinese
		//  english is en-US
		// French is fr-FR
		public static  Language  language;
		/// <summary>
		/// 当前语言
		/// </summary>
		private static CultureInfo _currentCultureInfo;

		/// <summary>
		/// A null or empty name becomes en-US. Any other name outside the three known ones leaves
		/// language unchanged but still replaces the culture. A name that .NET does not recognise
		/// makes the CultureInfo constructor throw.
		/// </summary>
		public static void SetCurrentCulture(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				name = "en-US";
			}

			if (name == "en-US")
			{
				language = Language.English;
			}
			else if (name == "zh-CN")
			{
				language = Language.SimplifiedChinese;
			}
            else if (name == "fr-FR")
            {
                language = Language.French;
            }

			_currentCultureInfo = new CultureInfo(name);
		}

		/// <summary>
		/// 获得Id对应的字符串
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static string GetString(string id)
		{
			string strMessage = "";

			try
			{
                // A new ResourceManager is built on every call. A missing resource set throws and
                // is caught, giving an empty string. A missing key makes ResourceManager.GetString
                // return null instead.
                ResourceManager rm = new ResourceManager("DetectionSystem.Resources.Resource", Assembly.GetExecutingAssembly());

				strMessage = rm.GetString(id, _currentCultureInfo);
			}
			catch
			{
				strMessage = "";
			}
			
			return strMessage;
		}

		/// <summary>
		/// 获得当前语言对应的字体
		/// </summary>
		/// <param name="emSize"></param>
		/// <param name="fontStyle"></param>
		/// <returns></returns>
		public static  Font GetFont(float emSize, FontStyle fontStyle)
		{
			if (language == Language.English)
			{
                return new Font("Calibri", emSize, fontStyle, GraphicsUnit.Point, 134);
			}
			else if (language == Language.SimplifiedChinese)
			{
				return new Font("宋体", emSize, fontStyle, GraphicsUnit.Point, 134);
			}
            else
            {
                // French, and any value other than the first two, falls here and gets the same
                // face as English.
                return new Font("Calibri", emSize, fontStyle, GraphicsUnit.Point, 134); 
            }
		}

        public static Font GetFont(float emSize = 10.5f)
        {
            return ResourceCulture.GetFont(emSize, FontStyle.Regular);
        }

        public static Font GetNormalFont()
        {
            return ResourceCulture.GetFont(11, FontStyle.Regular);
        }

        public static Font GetTitleFont()
        {
            return ResourceCulture.GetFont(14, FontStyle.Bold);
        }

        public static void SetFont(System.Windows.Forms.Control c, float emSize = 11f)
		{
			SetFont(c, emSize, FontStyle.Regular);
		}

		public static void SetFont(System.Windows.Forms.Control c, float emSize, FontStyle style)
		{
			if (language == Language.English)
			{
				c.Font = new Font("Calibri", emSize, style);
			}
			else if (language == Language.SimplifiedChinese)
			{
				c.Font = new Font("宋体", emSize, style);
			}
            else if (language == Language.French)
            {
                c.Font = new Font("Calibri", emSize, style);
            }
		}

        public static void SetLanguage(System.Windows.Forms.Control c, string append = "")
		{
			// A null from GetString is treated as empty by string concatenation, so a control
			// whose Name has no resource ends up with only the appended text.
			c.Text = ResourceCulture.GetString(c.Name) + append;
			SetFont(c, 11);
		}

		public enum Language { SimplifiedChinese, English ,French};
	}
}
