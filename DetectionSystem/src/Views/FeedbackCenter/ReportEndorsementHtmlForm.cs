/*
 * Opens the feedback center's index page in the base form's browser. Apart from choosing the URL,
 * it relies on FeedbackCenterBaseForm for login, loading and the fallback view.
 */
using System.Windows.Forms;
using System.Configuration;
using Tool;
using System.Web;
using BasicModule;
using DetectionSystem.Control;

namespace DetectionSystem.Views.FeedbackCenter
{
    public partial class ReportEndorsementHtmlForm : FeedbackCenterBaseForm
    {
        private CefSharp.WinForms.ChromiumWebBrowser _browser;
        public class ScriptCallbackManager
        {
            public void ShowData(string content)
            {
                
            }
        }
        public ReportEndorsementHtmlForm()
        {
            InitializeComponent();
            // The URL is the kBaseHtmlUrl app setting plus the index route.
            string url = ConfigurationManager.AppSettings["kBaseHtmlUrl"] + "/infocenter/index.html#/index";
            InitBrowser(ref _browser, new ScriptCallbackManager(), url);
        }
    }
}
