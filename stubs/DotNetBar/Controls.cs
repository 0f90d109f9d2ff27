// Stand-in for the DevComponents DotNetBar library (not served by any registry): its check box,
// combo box, grid and progress bar as the plain WinForms controls, with the extra properties the
// project sets. It gives the behaviour the project relies on: radio-style check boxes uncheck
// their radio-style siblings, and owner-drawn combo boxes still draw their items' text. It does
// not give DotNetBar's look (styles, corner types and colour schemes are kept and ignored).
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class CheckBoxX : CheckBox
    {
        private eCheckBoxStyle checkBoxStyle;

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public eDotNetBarStyle Style { get; set; }

        public CheckBoxX()
        {
            AutoCheck = false;
        }

        /// <summary>RadioButton: a click checks the box (never unchecks it), and checking it
        /// unchecks the other radio-style CheckBoxX in the same parent. CheckBox: a click toggles
        /// the box after the Click handlers ran, so they read the state before the click.</summary>
        public eCheckBoxStyle CheckBoxStyle
        {
            get { return checkBoxStyle; }
            set { checkBoxStyle = value; }
        }

        protected override void OnClick(System.EventArgs e)
        {
            if (checkBoxStyle == eCheckBoxStyle.RadioButton)
            {
                Checked = true;
                base.OnClick(e);
                return;
            }
            base.OnClick(e);
            Checked = !Checked;
        }

        protected override void OnCheckedChanged(System.EventArgs e)
        {
            if (checkBoxStyle == eCheckBoxStyle.RadioButton && Checked && Parent != null)
            {
                foreach (Control control in Parent.Controls)
                {
                    CheckBoxX other = control as CheckBoxX;
                    if (other != null && other != this && other.checkBoxStyle == eCheckBoxStyle.RadioButton)
                    {
                        other.Checked = false;
                    }
                }
            }
            base.OnCheckedChanged(e);
        }
    }

    public class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }

        /// <summary>The designers set DrawMode.OwnerDrawFixed without a DrawItem handler, so the
        /// item text (DisplayMember) is drawn here before the event is raised.</summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                Color color = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor;
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, e.Bounds, color,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public class DataGridViewX : DataGridView
    {
        public bool PaintEnhancedSelection { get; set; }

        public eScrollBarAppearance ScrollBarAppearance { get; set; }
    }

    public class ProgressBarX : ProgressBar
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public new eDotNetBarStyle Style { get; set; }
    }
}
