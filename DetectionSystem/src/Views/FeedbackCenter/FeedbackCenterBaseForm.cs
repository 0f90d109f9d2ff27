/*
 * Hosts a CefSharp browser page inside a full-size panel and swaps it for an icon-and-message view
 * when the page cannot be shown. Subclasses call InitBrowser with their page URL and a script
 * object. InitBrowser builds the browser and exposes two script objects to the page. It then
 * either loads the URL at once with a token read from local storage, or first logs in through
 * DetectionClient and loads from the login callback. Callbacks from the login client and from page
 * script are posted to the SynchronizationContext captured in the constructor, so their UI changes
 * run on the thread that created the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using DetectionSystem.Control;
using Newtonsoft.Json;
using BasicModule;
using System.Threading;
using CefSharp;
using CefSharp.WinForms;
using Tool;
namespace DetectionSystem.Views.FeedbackCenter
{
    public partial class FeedbackCenterBaseForm : Form
    {
        /// <summary>
        /// Icon of the fallback view filled in by AddEmptyView; it and _alertLbl stay hidden until
        /// that method runs.
        /// </summary>
        private PictureBox _alertIcon = null;
        private Label _alertLbl = null;

        /// <summary>
        /// Context captured at construction; every Post in this class marshals its callback onto
        /// the thread that was current when the form was built.
        /// </summary>
        private SynchronizationContext mSycContext = null;
        private ChromiumWebBrowser _browser = null;
        /// <summary>
        /// Page URL; a "?token=" suffix is added before it is loaded.
        /// </summary>
        private string _url;
        public FeedbackCenterBaseForm()
        {
            InitializeComponent();
            mSycContext = SynchronizationContext.Current;
            BackColor = Color.White;

            pl_content.SizeChanged += new EventHandler(pl_content_SizeChanged);
            _alertIcon = new PictureBox();
            _alertIcon.Size = new System.Drawing.Size(88, 88);
            // Centres the icon horizontally and puts its top at 30% of the panel height. With the
            // panel's 1066x712 designer size, X = (1066-88)*0.5 = 489 and Y = (int)213.6 = 213.
            _alertIcon.Location = new Point((int)((pl_content.Size.Width - _alertIcon.Size.Width) * 0.5), (int)(pl_content.Size.Height * 0.3));

            _alertLbl = new Label();
            _alertLbl.TextAlign = ContentAlignment.MiddleCenter;
            // The label sits 30 pixels below the icon's bottom edge (213+88+30 = 331 in the
            // example above) and spans the full panel width so its centred text lines up with the
            // icon.
            _alertLbl.Location = new Point(0, _alertIcon.Location.Y + 30 + _alertIcon.Size.Height);
            _alertLbl.Size = new Size(pl_content.Width, 30);
            _alertLbl.Font = new Font("宋体", 12f);

            pl_content.Controls.Add(_alertIcon);
            pl_content.Controls.Add(_alertLbl);
            _alertIcon.Visible = false;
            _alertLbl.Visible = false;
        }

        /// <summary>
        /// Reruns the constructor's layout math so the fallback view stays centred when the docked
        /// panel resizes.
        /// </summary>
        private void pl_content_SizeChanged(object sender, EventArgs e)
        {
            _alertIcon.Location = new Point((int)((pl_content.Size.Width - _alertIcon.Size.Width) * 0.5), (int)(pl_content.Size.Height * 0.3));
            _alertLbl.Location = new Point(0, _alertIcon.Location.Y + 30 + _alertIcon.Size.Height);
            _alertLbl.Size = new Size(pl_content.Width, 30);
        }

        /// <summary>
        /// The new browser is handed back through the ref parameter and also kept in _browser,
        /// which LoadBrowser and AddEmptyView use. Page script reaches obj as googleBrower and the
        /// shared callback object as googleBaseBrower. The browser stays hidden until a URL
        /// carrying a token is loaded.
        /// </summary>
        public void InitBrowser(ref ChromiumWebBrowser browser, Object obj,string url)
        {
            _url = url;
            ScriptBaseCallbackManager callbackBase = new ScriptBaseCallbackManager();
            callbackBase.SetMessageIsReadLister = SetMessageIsReadLister;
            browser = new ChromiumWebBrowser(url);
            browser.RegisterJsObject("googleBrower", obj, false);
            browser.RegisterJsObject("googleBaseBrower", callbackBase, false);
            // Uses the nested handler that empties the right-click menu.
            browser.MenuHandler = new MenuHandler();
            browser.LoadError += new EventHandler<LoadErrorEventArgs>(browser_LoadError);
            browser.FrameLoadStart += new EventHandler<FrameLoadStartEventArgs>(browser_FrameLoadStart);
            browser.FrameLoadEnd += new EventHandler<FrameLoadEndEventArgs>(browser_FrameLoadEnd);
            browser.Dock = DockStyle.Fill;
            pl_content.Controls.Add(browser);
            _browser = browser;

            string token = LocalFileManagerTool.GetToken(1f);
            // With no stored token, the form logs in using the stored account, password hash,
            // client version, OS version and device id. The outcome arrives through LoginSuccess,
            // LoginError or LoginFail.
            if (String.IsNullOrEmpty(token))
            {
                browser.Visible = false;
                Version cVersion = new Version(Application.ProductVersion);
                ResponseLister lister = new ResponseLister();
                lister.ResponseSuccess = LoginSuccess;
                lister.ResponseError = LoginError;
                lister.ResponseFail = LoginFail;

                Dictionary<string, object> parames = new Dictionary<string, object>();
                parames["username"] = GlobalAttributes.Account;
                parames["password"] = GlobalAttributes.Md5Pwd;
                parames["clientVer"] = cVersion.ToString();
                parames["osVersion"] = Environment.OSVersion.ToString();
                parames["uniqueDevice"] = ToolManager.GetHDid();
                parames["is_quick_check"] = 0;
                DetectionClient.GetInstance().Login(parames, lister);
            }
            else
            {
                // With a token already stored, it is appended to the URL and the page loads
                // without a login round trip.
                _url = _url + "?token=" + token;
                browser.Visible = false;
                LoadBrowser(_url);
            }
        }

        /// <summary>
        /// Exposed to page script. When the page calls SetMessageIsRead(id), the id goes to the
        /// delegate the form assigns in InitBrowser; if no delegate is set, the call does nothing.
        /// </summary>
        public class ScriptBaseCallbackManager
        {
            public SetMessageIsReadListerHandler SetMessageIsReadLister;
            public delegate void SetMessageIsReadListerHandler(int id);
            public void SetMessageIsRead(int id)
            {
                if (SetMessageIsReadLister != null)
                {
                    SetMessageIsReadLister(id);
                }
            }
        }

        /// <summary>
        /// Entry point from page script. It only posts the id to the captured context. Post takes a
        /// callback with an object parameter, so this binds to the object overload below, which
        /// does the work.
        /// </summary>
        private void SetMessageIsReadLister(int id)
        {
            mSycContext.Post(SetMessageIsReadLister, id);
        }
        private void SetMessageIsReadLister(object state)
        {
            // Runs a data sync first, then broadcasts "MessageIsRead" with the id parsed back from
            // the boxed int.
            DataSync.Repository.RepositoryContainer.SyncNow();
            NotificationCenter.GetInstance().AddNotification("MessageIsRead", int.Parse(state.ToString()));
        }

        private void MonitorHtmlBaseForm_Load(object sender, EventArgs e)
        {

        }

        void browser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            Console.WriteLine("end" + DateTime.Now.ToString("HH:mm:ss"));
        }

        void browser_FrameLoadStart(object sender, FrameLoadStartEventArgs e)
        {
            Console.WriteLine("start" + DateTime.Now.ToString("HH:mm:ss"));
        }

        /// <summary>
        /// Shows the no-network view only for a main-frame load error that is not an abort, and
        /// only while a local token exists. BeginInvoke moves the view change onto the form's
        /// thread.
        /// </summary>
        void browser_LoadError(object sender, LoadErrorEventArgs e)
        {
            string token = LocalFileManagerTool.GetToken(1f);
            if (!String.IsNullOrEmpty(token) && e.ErrorCode != CefErrorCode.Aborted && e.Frame != null && e.Frame.IsMain)
            {
                this.BeginInvoke(new Action(() => this.AddEmptyView("当前无网络，请连接网络后重试！", Properties.Resources.notnetwork)));
            }
        }

        /// <summary>
        /// Starts the load and reveals the browser; AddEmptyView hides it again if a later step
        /// fails.
        /// </summary>
        private void LoadBrowser(string url)
        {
            _browser.Load(url);
            _browser.Visible = true;
        }

        /// <summary>
        /// A failure posts null, which LoginError(object) turns into the no-network message. An
        /// error posts its code, which selects the localized system-error text instead; a null code
        /// would also give the no-network text.
        /// </summary>
        private void LoginFail(Dictionary<string, object> parames)
        {
            mSycContext.Post(LoginError, null);
        }
        private void LoginError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            mSycContext.Post(LoginError, errorCode);
        }
        private void LoginError(object state)
        {
            if (state == null)
            {
                this.AddEmptyView("当前无网络，请连接网络后重试！",Properties.Resources.notnetwork);
            }
            else
            {
                this.AddEmptyView(ResourceCulture.GetString("loginFormLoginErrorTypeSystemError"), Properties.Resources.notnetwork);
            }
        }

        private void LoginSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(LoginSuccss, null);
        }
        /// <summary>
        /// Saves the token and its expiry only when both exist, but appends the token and loads the
        /// page in every case.
        /// </summary>
        private void LoginSuccss(object state)
        {
            String token = DetectionClient.GetInstance().GetToken();
            long? tokenExpiredTime = DetectionClient.GetInstance().GetTokenExpiredTime();
            if (!String.IsNullOrEmpty(token) && tokenExpiredTime.HasValue)
            {
                LocalFileManagerTool.SaveToken(token, tokenExpiredTime);
            }
            _url = _url + "?token=" + token;
            LoadBrowser(_url);
        }

        /// <summary>
        /// Hides the browser if one exists and shows the icon and label with the given text;
        /// nothing in this class hides them again.
        /// </summary>
        private void AddEmptyView(string content, Image image)
        {
            _alertLbl.Text = content;
            _alertIcon.Image = image;
            if (_browser != null)
            {
                _browser.Visible = false;
            }

            _alertIcon.Visible = true;
            _alertLbl.Visible = true;
        }

        /// <summary>
        /// Clearing the model removes every menu item. Returning false from the command and run
        /// callbacks leaves CefSharp's default handling in place, so the menu it would show is
        /// empty.
        /// </summary>
        internal class MenuHandler : IContextMenuHandler
        {
            public void OnBeforeContextMenu(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser, CefSharp.IFrame frame, CefSharp.IContextMenuParams parameters, CefSharp.IMenuModel model)
            {
                model.Clear();
            }

            public bool OnContextMenuCommand(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser, CefSharp.IFrame frame, CefSharp.IContextMenuParams parameters, CefSharp.CefMenuCommand commandId, CefSharp.CefEventFlags eventFlags)
            {
                return false;
            }

            public void OnContextMenuDismissed(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser, CefSharp.IFrame frame)
            {

            }

            public bool RunContextMenu(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser, CefSharp.IFrame frame, CefSharp.IContextMenuParams parameters, CefSharp.IMenuModel model, CefSharp.IRunContextMenuCallback callback)
            {
                return false;
            }
        }
    }
}
