using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Views.Vendor.Forms
{
    /// <summary>
    /// Base of the program's dialogs: a white fixed dialog centred on its owner, whose Title is
    /// the caption of its title bar.
    /// </summary>
    public class AlertBaseForm : Form
    {
        public AlertBaseForm()
        {
            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
