/*
 * A shared helper for WinForms screens that mostly changes how buttons look and whether they take
 * input. On Windows it sets or clears the WS_DISABLED style bit through user32. On Unix it sets
 * the Enabled property instead. Each colour wrapper first sets the button's text, border or
 * background colour, then calls SetButtonEnabled. The class also queues callbacks onto a form's UI
 * thread, measures wrapped text with GDI+, and reads or switches the input language between en-US
 * and zh-CN. FormGlobalAttributes holds static page-state fields that the whole program reads and
 * writes.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace DetectionSystem
{
    public class FormManager
    {
        /// <summary>
        /// The single shared instance. GetInstance creates it on the first call and returns the
        /// same object on every later call.
        /// </summary>
        private static FormManager _formManager;

        /// <summary>
        /// Win32 style bit that makes a window ignore mouse and keyboard input. SetButtonEnabled
        /// sets or clears only this bit and leaves the other style bits as they were.
        /// </summary>
        public const int WS_DISABLED = 0x08000000;
        /// <summary>
        /// Index given to GetWindowLong and SetWindowLong so they read and write the window's style
        /// word.
        /// </summary>
        public const int GWL_STYLE = -16;
        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int wndproc);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        public static FormManager GetInstance()
        {
            if (_formManager == null)
            {
                _formManager = new FormManager();
            }
            return _formManager;
        }

        /// <summary>
        /// normalColor becomes the text colour when enabled is true, and enabledColor when it is
        /// false. Reading sender.Handle on the Windows path creates the button's window handle if
        /// it does not exist yet.
        /// </summary>
        public void SetButtonEnabled(Button sender, bool enabled, Color normalColor, Color enabledColor)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Mono has no user32 window styles: there the Enabled property does the same.
                sender.Enabled = enabled; sender.ForeColor = enabled ? normalColor : enabledColor;
            }
            else if (enabled)
            {
                // Read-modify-write that clears only the disabled bit. For example, a style of
                // 0x58000000 becomes 0x50000000. The managed Enabled property is not changed by
                // this call.
                SetWindowLong(sender.Handle, GWL_STYLE, (~WS_DISABLED) & GetWindowLong(sender.Handle, GWL_STYLE)); sender.ForeColor = normalColor;
            }
            else
            {
                // ORs the disabled bit into the current style, for example 0x50000000 becomes
                // 0x58000000. Calling it again on an already disabled button leaves the style the
                // same.
                SetWindowLong(sender.Handle, GWL_STYLE, WS_DISABLED | GetWindowLong(sender.Handle, GWL_STYLE)); sender.ForeColor = enabledColor;
            }
        }

        /// <summary>
        /// 设置边框按钮为高亮的 使用
        /// </summary>
        /// <param name="sender"></param>
        public void SetBorderButtonEnabled(Button sender,Color? backColor = null)
        {
            // With no colour given, the text and the border both get the default blue. Otherwise
            // they both get the given colour.
            if (backColor == null)
            {
                sender.ForeColor = CommonColor.TextColorWithBreathBlue;
                sender.FlatAppearance.BorderColor = CommonColor.TextColorWithBreathBlue;
            }
            else
            {
                sender.ForeColor = (Color)backColor;
                sender.FlatAppearance.BorderColor = (Color)backColor;
            }
            // Passes the ForeColor just set as normalColor, so enabling keeps that colour. An
            // enabling call only uses normalColor, so the White argument has no effect here.
            SetButtonEnabled(sender, true, sender.ForeColor, Color.White);
        }

        /// <summary>
        /// 重写 SetBorderButtonEnabled
        /// 设置边框按钮为不可用的
        /// </summary>
        /// <param name="sender"></param>
        public void SetBorderButtonDisenabled(Button sender)
        {
            sender.ForeColor = CommonColor.TextColorWithBreathLightGray;
            sender.FlatAppearance.BorderColor = CommonColor.TextColorWithBreathLightGray;
            // The light gray goes in as both colour arguments, so the text stays gray on both the
            // Unix and the Windows path.
            SetButtonEnabled(sender, false, sender.ForeColor, sender.ForeColor);
        }


        public void SetDAButtonDisenabled(Button sender)
        {
            sender.BackColor = CommonColor.TextColorWithBreathLightGray;
            // This family of methods changes BackColor rather than the border. Disabling applies
            // White as the text colour, so the result is white text on a gray background.
            SetButtonEnabled(sender, false, sender.ForeColor, Color.White);
        }

        public void SetDAButtonEnabled(Button sender, Color? backColor = null)
        {
            if (backColor == null)
            {
                // Only the background changes here. ForeColor is passed back into SetButtonEnabled
                // unchanged.
                sender.BackColor = CommonColor.TextColorWithBreathBlue;
            }
            else
            {
                sender.BackColor = (Color)backColor;
            }
            SetButtonEnabled(sender, true, sender.ForeColor, Color.White);
        }

        public void SetButtonNotEnabled(Button sender, Color enabledColor)
        {
            // Disables the button and applies enabledColor as its text colour, with no border or
            // background change.
            SetButtonEnabled(sender, false, sender.ForeColor, enabledColor);
        }

        public delegate void ExecutionMethodHandler(params object[] objs);
        /// <summary>
        /// Returns at once. The handler runs later on the form's UI thread and receives the same
        /// objs array. BeginInvoke throws if the form has no window handle yet.
        /// </summary>
        public void CallbackUIThread(ExecutionMethodHandler handler, Form form, params object[] objs)
        {
            form.BeginInvoke((Action)(() => handler(objs)));
        }

        public float GetStringHeight(String detail, Form form, Font font, int width)
        {
            // Measures on a new Graphics object created from the form.
            return GetStringHeight(detail, form.CreateGraphics(), font, width);
        }

        public float GetStringHeight(String detail, Graphics g, Font font, int width)
        {
            return GetStringSizeF(detail, g, font, width).Height;
        }

        private SizeF GetStringSizeF(String detail, Graphics g, Font font, int width)
        {
            string str = detail;
            // Changes PageUnit and SmoothingMode on the caller's Graphics object. Sizes come back
            // in pixels, and the caller's object keeps these settings afterwards.
            g.PageUnit = GraphicsUnit.Pixel;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            StringFormat strFormat = new StringFormat();
            strFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            // width is the wrap width. Text longer than one line wraps inside it, so Height grows
            // while Width stays at or below width. Trailing spaces count toward the size.
            return g.MeasureString(str, font, width, strFormat);
        }

        public float GetStringWidth(String detail, Graphics g, Font font, int width)
        {
            return GetStringSizeF(detail, g, font, width).Width;
        }

        /*获取当前输入语言*/
        public CultureType GetCultureType()
        {
            // Stays Unknown for any culture other than the two exact names below.
            CultureType type = CultureType.CultureTypeUnkown;
            //获取InputLanguage类的一个实例 
            InputLanguage inputlanguage;
            //设置inputlanguage为当前的编辑语言 
            inputlanguage = InputLanguage.CurrentInputLanguage;
            //返回一个用来表示当前语言的区域ID。 
            System.Globalization.CultureInfo culture;
            culture = inputlanguage.Culture;
            // Exact name match only, so a culture such as en-GB gives CultureTypeUnkown.
            if (culture.Name == "en-US")
            {
                type = CultureType.CultureTypeEnglish;
            }
            else if (culture.Name == "zh-CN")
            {
                type = CultureType.CultureTypeChinese;
            }
            return type;
        }

        /*设置当前输入语言*/
        public void SwitchToLanguageMode(CultureType type)
        {
            InputLanguageCollection myInputLanguageCollection;
            myInputLanguageCollection = System.Windows.Forms.InputLanguage.InstalledInputLanguages;
            string cultureType = "";
            // Every other value, CultureTypeUnkown included, selects zh-CN.
            if (type == CultureType.CultureTypeEnglish)
            {
                cultureType = "en-US";
            }
            else
            {
                cultureType = "zh-CN";
            }

            // Switches only when the target culture is installed. Otherwise the current input
            // language stays the same and no error is raised.
            if (myInputLanguageCollection.Cast<InputLanguage>().Any(i => i.Culture.Name == cultureType))
            {
                InputLanguage.CurrentInputLanguage = InputLanguage.FromCulture(System.Globalization.CultureInfo.GetCultureInfo(cultureType));
            }
        }
    }

    public class FormGlobalAttributes
    {
        public const string PHONE = "400-555-0100";
        /// <summary>
        /// These static enum fields start at their first member until code assigns them:
        /// PageStatePatientHome, ExtremeSpeedOpen, ScreeningPageStateNormal and
        /// AlertScreeningPageStateNone.
        /// </summary>
        public static PageState HomePageState;
        public static ExtremeSpeed ExtremeSpeedEnum;
        public static ScreeningPageState ScreeningPageStateEnum;
        public static AlertScreeningPageState AlertScreeningPageStateEnum;

        /// <summary>
        /// Stays false until other code sets it.
        /// </summary>
        public static bool InitiativeDisconnected = false;

        public enum PageState
        {
            PageStatePatientHome,
            PageStateWorkLedger,
            PageStateExtremeSpeed
        }

        public enum ExtremeSpeed
        {
            ExtremeSpeedOpen,
            ExtremeSpeedClosed
        }
        public enum ScreeningPageState
        {
            ScreeningPageStateNormal,//常规状态
            ScreeningPageStateNormalDetail,//常规状态下查看报告和人员的详情界面
            ScreeningPageStateWorkLedgerDetail,//工作台详情界面
            ScreeningPageStateExaminationDetail,//检查详情界面
            ScreeningPageStateExtremeSpeedDetail,//极速检查详情界面
        }

        public enum AlertScreeningPageState
        {
            /// <summary>
            /// The values are numbered explicitly, so each Open/Close pair is an odd value followed
            /// by the next even one.
            /// </summary>
            AlertScreeningPageStateNone = 0,
            AlertScreeningPageStateWorkLedgerDetailOpen = 1,//打开detail
            AlertScreeningPageStateWorkLedgerDetailClose = 2,//关闭detail
            AlertScreeningPageStateExaminationDetailOpen = 3,
            AlertScreeningPageStateExaminationDetailClose = 4,
            AlertScreeningPageStateExtremeSpeedDetailOpen = 5,
            AlertScreeningPageStateExtremeSpeedDetailClose = 6
        }
    }

}
