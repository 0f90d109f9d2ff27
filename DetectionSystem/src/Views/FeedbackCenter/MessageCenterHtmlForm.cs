/*
 * Shows the feedback center's message-list page in the base form's browser. When the form loads,
 * it requests the current user's unread-message count. The count comes back through
 * DetectionClient and is broadcast as a "MessageIsRead" notification, the same name the base form
 * uses to broadcast a single message id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;
using Tool;
using System.Web;
using BasicModule;
using DetectionSystem.Control;

namespace DetectionSystem.Views.FeedbackCenter
{
    public partial class MessageCenterHtmlForm : FeedbackCenterBaseForm
    {
        /// <summary>
        /// Receives the browser created by InitBrowser through its ref parameter.
        /// </summary>
        private CefSharp.WinForms.ChromiumWebBrowser _browser;
        public class ScriptCallbackManager
        {
            public void ShowData(string content)
            {
                
            }
        }
        public MessageCenterHtmlForm()
        {
            InitializeComponent();
            // The page URL is the kBaseHtmlUrl app setting plus the message route.
            string url = ConfigurationManager.AppSettings["kBaseHtmlUrl"] + "/infocenter/index.html#/message/message";
            InitBrowser(ref _browser, new ScriptCallbackManager(), url);
        }

        private void MessageCenterHtmlForm_Load(object sender, EventArgs e)
        {
            
            ResponseLister lister = new ResponseLister();
            lister.ResponseSuccess = LoadReadStateMessageCountSuccess;
            Dictionary<string, object> parames = new Dictionary<string, object>();
            // isRead 0 together with the account id asks for this user's unread count.
            parames["isRead"] = 0;
            parames["userId"] = GlobalAttributes.AccounrId;
            DetectionClient.GetInstance().LoadRemarkUpdatesCount(parames, lister);
        }
        private void LoadReadStateMessageCountSuccess(Object response, Dictionary<string, Object> parames)
        {
            // BeginInvoke runs the count read and the broadcast on the form's thread.
            this.BeginInvoke(new Action(() =>
            {
                int count = DetectionClient.GetInstance().GetRemarkUpdatesCount();
                NotificationCenter.GetInstance().AddNotification("MessageIsRead", count);
            }));
        }
 
    }
}
