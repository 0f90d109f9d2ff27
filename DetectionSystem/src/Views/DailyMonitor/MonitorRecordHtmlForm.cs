/*
 * Shows the records page for one patient. It builds the address from the kBaseHtmlUrl app setting
 * and passes it to the base form, which validates the patient and loads it.
 */
using System.Windows.Forms;
using BasicModule.Patient.Model;
using CefSharp.WinForms;
using CefSharp;
using System.Configuration;

namespace DetectionSystem.Views.DailyMonitor
{
    public partial class MonitorRecordHtmlForm : MonitorHtmlBaseForm
    {
        private ChromiumWebBrowser _browser;
        public MonitorRecordHtmlForm(PatientAPIModel patient)
        {
            InitializeComponent();
            Patient = patient;          
            string url = ConfigurationManager.AppSettings["kBaseHtmlUrl"] + "/pages/records.html";
            // Patient is set above because InitBrowser reads it; the created browser comes back
            // through _browser.
            InitBrowser(ref _browser, new ScriptCallbackManager(), url);
        }

        public class ScriptCallbackManager
        {
            /// <summary>
            /// Page script reaches this as googleBrower; it shows the text in a message box.
            /// </summary>
            public void ShowData(string content)
            {
                MessageBox.Show("====" + content);
            }
        }
    }
}
