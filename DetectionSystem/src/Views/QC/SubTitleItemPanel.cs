/*
 * Lays out two gray labels on one line. The first is indented 20 px and sized to its text; the
 * second fills the rest. Callers set the text only through the write-only Content1 and Content2.
 */
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Control;

namespace DetectionSystem.Views.QC
{
    /// <summary>
    /// The line under a TitleItemPanel: two gray texts side by side (time, environment), indented
    /// like the table below it.
    /// </summary>
    public class SubTitleItemPanel : UserControl
    {
        private DALabel lbl_content1;

        private DALabel lbl_content2;

        public string Content1
        {
            set { lbl_content1.Text = value; }
        }

        public string Content2
        {
            set { lbl_content2.Text = value; }
        }

        public SubTitleItemPanel()
        {
            // Column 0 is an empty 20 px indent, column 1 sizes to the first label, and column 2
            // takes all remaining width.
            TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel { Dock = DockStyle.Fill, Margin = new Padding(0), ColumnCount = 3, RowCount = 1 };
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            // The first text takes its own width; the second starts 20 px after it.
            lbl_content1 = NewLabel();
            lbl_content1.AutoSize = true;
            lbl_content1.Dock = DockStyle.None;
            lbl_content1.Anchor = AnchorStyles.Left;
            lbl_content1.Margin = new Padding(0, 0, 20, 0);
            lbl_content2 = NewLabel();
            tableLayoutPanel1.Controls.Add(lbl_content1, 1, 0);
            tableLayoutPanel1.Controls.Add(lbl_content2, 2, 0);
            BackColor = Color.White;
            Controls.Add(tableLayoutPanel1);
            Size = new Size(733, 30);
        }

        /// <summary>
        /// Shared style for both labels; the first label overrides docking and size right after
        /// creation.
        /// </summary>
        private static DALabel NewLabel()
        {
            return new DALabel
            {
                Dock = DockStyle.Fill,
                Margin = new Padding(0),
                Font = ResourceCulture.GetFont(10.5F),
                ForeColor = CommonColor.TextColorWithBreathDarkGray,
                TextAlign = ContentAlignment.MiddleLeft
            };
        }
    }
}
