/*
 * Panel that, after normal painting, draws a solid border of BorderSize pixels in BorderColor
 * along the inside edge of its client area. Both properties repaint immediately when set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Views.Vendor.Control
{
    /// <summary>A panel framed by a border of BorderSize pixels in BorderColor (GroupBoxEx's pattern).</summary>
    public class PanelEx : Panel
    {
        private Color _borderColor = Color.Black;
        private int _borderSize = 1;

        public PanelEx()
        {
            // ResizeRedraw repaints the whole control on resize. Without it, only newly exposed
            // areas would repaint and the previous border edge would remain visible.
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public PanelEx(IContainer container) : this()
        {
            // Registers with the designer's container so the panel is disposed along with it.
            container.Add(this);
        }

        [Browsable(true), Description("边框颜色"), Category("自定义属性")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; Invalidate(); }
        }

        [Browsable(true), Description("边框宽度"), Category("自定义属性")]
        public int BorderSize
        {
            get { return _borderSize; }
            set { _borderSize = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A BorderSize of zero or less draws no border.
            if (_borderSize > 0)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle,
                    _borderColor, _borderSize, ButtonBorderStyle.Solid, _borderColor, _borderSize, ButtonBorderStyle.Solid,
                    _borderColor, _borderSize, ButtonBorderStyle.Solid, _borderColor, _borderSize, ButtonBorderStyle.Solid);
            }
        }
    }
}
