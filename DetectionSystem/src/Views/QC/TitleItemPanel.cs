/*
 * Shows one white title row: a small icon beside a text label, laid out in three table columns (a
 * 10-pixel icon, a 10-pixel gap, then the label filling the rest). Callers set Content for the
 * text, and set State to switch the icon and text colour together between gray and blue.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Properties;

namespace DetectionSystem.Views.QC
{
    public class TitleItemPanel : UserControl
    {
        private int _state;

        private IContainer components;

        private TableLayoutPanel tableLayoutPanel1;

        private PictureBox pb_icon;

        private DetectionSystem.Control.DALabel lbl_content;

        public int State
        {
            set
            {
                _state = value;
                // Only zero selects gray. Any other value, negative included, selects blue.
                if (_state == 0)
                {
                    lbl_content.ForeColor = CommonColor.TextColorWithBreathDarkGray;
                    pb_icon.Image = Resources.Rect_Gray;
                }
                else
                {
                    lbl_content.ForeColor = CommonColor.TextColorWithBreathBlue;
                    pb_icon.Image = Resources.Rect_Blue;
                }
            }
        }

        public string Content
        {
            set { lbl_content.Text = value; }
        }

        public TitleItemPanel()
        {
            InitializeComponent();
            lbl_content.TextAlign = ContentAlignment.MiddleLeft;
            // CenterImage draws the icon unscaled in the middle of its narrow 10-pixel cell.
            pb_icon.SizeMode = PictureBoxSizeMode.CenterImage;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            pb_icon = new PictureBox();
            lbl_content = new DetectionSystem.Control.DALabel();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)pb_icon).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(pb_icon, 0, 0);
            tableLayoutPanel1.Controls.Add(lbl_content, 2, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Margin = new Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(733, 33);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // pb_icon
            // 
            pb_icon.BackColor = Color.White;
            pb_icon.Dock = DockStyle.Fill;
            pb_icon.Image = Resources.Env;
            pb_icon.Location = new Point(0, 0);
            pb_icon.Margin = new Padding(0);
            pb_icon.Name = "pb_icon";
            pb_icon.Size = new Size(10, 33);
            pb_icon.TabIndex = 0;
            pb_icon.TabStop = false;
            // 
            // lbl_content
            // 
            lbl_content.Dock = DockStyle.Fill;
            lbl_content.Font = ResourceCulture.GetFont(12F);
            lbl_content.Location = new Point(20, 0);
            lbl_content.Margin = new Padding(0);
            lbl_content.Name = "lbl_content";
            lbl_content.Size = new Size(713, 33);
            lbl_content.TabIndex = 1;
            lbl_content.Text = "daLabel1";
            lbl_content.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // TitleItemPanel
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(tableLayoutPanel1);
            Name = "TitleItemPanel";
            Size = new Size(733, 33);
            tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)pb_icon).EndInit();
            ResumeLayout(false);
        }
    }
}
