/*
 * Shows the equipment page for one patient. It builds the page address from the kBaseHtmlUrl app
 * setting and hands the patient to the base form, which checks the patient, signs in if needed and
 * loads the page.
 */
using System;
using System.Windows.Forms;
using BasicModule.Patient.Model;
using CefSharp.WinForms;
using CefSharp;
using System.Configuration;

namespace DetectionSystem.Views.DailyMonitor
{
    public partial class DeviceManagerHtmlForm : MonitorHtmlBaseForm
    {

        private ChromiumWebBrowser _browser;
        public DeviceManagerHtmlForm(PatientAPIModel patient)
        {
            InitializeComponent();
            string url = ConfigurationManager.AppSettings["kBaseHtmlUrl"] + "/pages/equipment.html";
            // Patient must be set before InitBrowser, because InitBrowser reads it to choose
            // between the empty view and the browser.
            Patient = patient;
            InitBrowser(ref _browser, new ScriptCallbackManager(), url);
            Console.WriteLine(_browser);
        }

        public class ScriptCallbackManager
        {
            /// <summary>
            /// Exposed to page script under the name googleBrower; shows the text in a message box.
            /// </summary>
            public void ShowData(string content)
            {
                MessageBox.Show("==++==" + content);
            }
        }
    }
}
