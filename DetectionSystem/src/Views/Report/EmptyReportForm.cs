using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Control;

namespace DetectionSystem.Views.Report
{
    /// <summary>The empty state of the record and QC report lists: a message in the middle of the panel.</summary>
    public class EmptyReportForm : Form
    {
        private DALabel contentLabel;

        public EmptyReportForm()
        {
            BackColor = Color.White;
            contentLabel = new DALabel { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = ResourceCulture.GetFont(12f) };
            Controls.Add(contentLabel);
        }

        public string Content
        {
            set { contentLabel.Text = value; }
        }
    }
}
