/*
 * Group box that draws its own frame in BorderColor. OnPaint clears the background, writes the
 * title at (10, 1) and draws four border lines whose top edge runs through the middle of the
 * title's height, leaving a gap where the title sits.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DetectionSystem.Views.Vendor.Control
{
    public class GroupBoxEx : System.Windows.Forms.GroupBox
    {
        private System.ComponentModel.IContainer components = null;

        private Color _BorderColor = Color.Black;

        [Browsable(true), Description("边框颜色"), Category("自定义属性")]
        public Color BorderColor
        {
            get { return _BorderColor; }
            // Invalidate makes the new color appear on the next paint.
            set { this._BorderColor = value; this.Invalidate(); }
        }

        public GroupBoxEx()
        {
            InitializeComponent();
        }

        public GroupBoxEx(System.ComponentModel.IContainer container)
        {
            // Registers with the container so it is disposed together with it.
            container.Add(this);
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            SizeF titleSize = e.Graphics.MeasureString(this.Text, this.Font);
            e.Graphics.Clear(this.BackColor);
            e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), 10, 1);
            Pen p = new Pen(_BorderColor);
            e.Graphics.DrawLine(p, 1, titleSize.Height / 2, 8, titleSize.Height / 2);
            // Example: a title measuring 60 x 12 puts the top edge at y = 6, drawn from x 1 to 8
            // and then from 68 to Width - 2.
            e.Graphics.DrawLine(p, titleSize.Width + 8, titleSize.Height / 2, this.Width - 2, titleSize.Height / 2);
            e.Graphics.DrawLine(p, 1, titleSize.Height / 2, 1, this.Height - 2);
            e.Graphics.DrawLine(p, 1, this.Height - 2, this.Width - 2, this.Height - 2);
            e.Graphics.DrawLine(p, this.Width - 2, titleSize.Height / 2, this.Width - 2, this.Height - 2);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
