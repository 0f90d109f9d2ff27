/*
 * Shows the aboutUs.html page from DetectionClient's PageBasePath in a WebBrowser that fills the
 * whole form.
 */
using System.Windows.Forms;
using BasicModule;

namespace DetectionSystem.Views.SystemSetting
{
    public partial class AlertSystemSettingAboutUsForm : Form
    {

        public AlertSystemSettingAboutUsForm()
        {
            InitializeComponent();
            string indexUrl = DetectionClient.GetInstance().PageBasePath + "aboutUs.html";
            webBrowser.Navigate(indexUrl);
        }
    }
}
