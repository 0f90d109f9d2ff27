/*
 * Hosts a web page about the selected patient in an embedded Chromium browser, or shows an icon
 * and message in its place. InitBrowser checks the patient and registers script objects. If no
 * stored token is found it logs in first, then fetches the patient's cloud uuid. LoadBrowser then
 * adds the patient fields and token as a query string and shows the page. Network callbacks arrive
 * off the UI thread. Each one is posted through the context captured in the constructor, so the
 * private object-argument overload runs on the UI thread and can touch controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DetectionSystem.Views.DailyMonitor;
using CefSharp.WinForms;
using CefSharp;
using BasicModule.Patient.Model;
using Tool;
using System.Reflection;
using BasicModule;
using System.Threading;
using Model;

namespace DetectionSystem.Views.DailyMonitor
{
    public partial class MonitorHtmlBaseForm : Form
    {
        /// <summary>
        /// Captured on the constructing thread; every network and script callback posts through it,
        /// so the form must be built on the UI thread.
        /// </summary>
        private SynchronizationContext mSycContext = null;
        public PatientAPIModel Patient;
        private PictureBox _alertIcon;
        private Label _alertLbl;

        public MonitorHtmlBaseForm()
        {
            InitializeComponent();
            mSycContext = SynchronizationContext.Current;

            BackColor = Color.White;

            pl_content.SizeChanged += pl_content_SizeChanged;

            _alertIcon = new PictureBox();
            _alertIcon.Size = new Size(88, 88);
            // Icon centred horizontally, top at 30% of the panel height; with the 1066x712 panel
            // that is x = (1066-88)*0.5 = 489, y = (int)213.6 = 213.
            _alertIcon.Location = new Point((int)((pl_content.Size.Width - _alertIcon.Size.Width) * 0.5), (int)(pl_content.Size.Height * 0.3));
            _alertLbl = new Label();
            _alertLbl.TextAlign = ContentAlignment.MiddleCenter;
            // The label sits 30 px below the icon, so with the numbers above its top is 213+30+88
            // = 331, and it spans the full panel width so centred text lines up with the icon.
            _alertLbl.Location = new Point(0, _alertIcon.Location.Y + 30 + _alertIcon.Size.Height);
            _alertLbl.Size = new Size(pl_content.Width, 30);
            _alertLbl.Font = new System.Drawing.Font("宋体", 12);

            pl_content.Controls.Add(_alertIcon);
            pl_content.Controls.Add(_alertLbl);

            _alertIcon.Visible = false;
            _alertLbl.Visible = false;
        }

        /// <summary>
        /// Repeats the constructor's layout maths so the icon and message stay centred when the
        /// panel is resized.
        /// </summary>
        private void pl_content_SizeChanged(object sender, EventArgs e)
        {
            _alertIcon.Location = new Point((int)((pl_content.Size.Width - _alertIcon.Size.Width) * 0.5), (int)(pl_content.Size.Height * 0.3));
            _alertLbl.Location = new Point(0, _alertIcon.Location.Y + 30 + _alertIcon.Size.Height);
            _alertLbl.Size = new Size(pl_content.Width, 30);
        }

        private ChromiumWebBrowser _browser;
        private string _url;
        /// <summary>
        /// The browser is created only when a patient with numeric height and weight is present;
        /// otherwise browser stays unassigned and a message is shown. The created browser is both
        /// returned through browser and kept in _browser for LoadBrowser and AddEmptyView.
        /// </summary>
        public void InitBrowser(ref ChromiumWebBrowser browser, object obj, string url)
        {
            _url = url;
            if (Patient == null)
            {
                AddEmptyView("请选择患者。", DetectionSystem.Properties.Resources.Empty_People);
                return;
            }
            double a;
            // Both values must parse as double; a null, empty or text value such as "abc" in
            // either one stops here.
            if (Patient.Height == null || !double.TryParse(Patient.Height, out a) || Patient.Weight == null || !double.TryParse(Patient.Weight, out a))
            {
                AddEmptyView("请先完善患者身高体重信息，再进行日常监测。", DetectionSystem.Properties.Resources.Empty_People);
                return;
            }
            // Page script reaches this object as googleBaseBrower and the caller's object as
            // googleBrower; CallbackUuid on it leads to GetUUidSuccessCallback.
            var instance = new ScriptBaseCallbackManager();
            instance.GetUUidSuccessCallback = GetUUidSuccessCallback;

            browser = new ChromiumWebBrowser(url);
            browser.RegisterJsObject("googleBrower", obj, false);
            browser.RegisterJsObject("googleBaseBrower", instance, false);
            browser.MenuHandler = new MenuHandler();

            browser.LoadError += browser_LoadError;
            browser.FrameLoadStart += browser_FrameLoadStart;
            browser.FrameLoadEnd += browser_FrameLoadEnd;
            browser.Dock = DockStyle.Fill;
            pl_content.Controls.Add(browser);

            _browser = browser;
            // Without a token the form logs in with the stored account before asking for the cloud
            // reference; with one it asks straight away. Both paths end in LoadBrowser.
            string token = LocalFileManagerTool.GetToken(1);
            if (string.IsNullOrEmpty(token))
            {

                // Hidden until LoadBrowser has a full URL with the patient query string.
                browser.Visible = false;
                Version ver = new Version(Application.ProductVersion);
                ResponseLister callBack = new ResponseLister();
                callBack.ResponseSuccess = LoginSuccess;
                callBack.ResponseError = LoginError;
                callBack.ResponseFail = LoginFail;
                Dictionary<string, object> parames = new Dictionary<string, object>();
                parames["username"] = GlobalAttributes.Account;
                parames["password"] = GlobalAttributes.Md5Pwd;
                parames["clientVer"] = ver.ToString();
                parames["osVersion"] = Environment.OSVersion.ToString();
                parames["uniqueDevice"] = ToolManager.GetHDid();
                parames["is_quick_check"] = 0;
                DetectionClient.GetInstance().Login(parames, callBack);
            }
            else
            {
                ////加载获取 patient_uuid
                browser.Visible = false;
                ResponseLister callBack = new ResponseLister();
                callBack.ResponseSuccess = LoadPatientCloudReferenceSuccess;
                callBack.ResponseFail = LoadPatientCloudReferenceFail;
                Dictionary<string, object> paras = new Dictionary<string, object>();
                paras["patientId"] = Patient.Id;
                DetectionClient.GetInstance().LoadPatientCloudReference(paras, callBack);
            }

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

        void browser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // Aborted loads and errors from sub-frames or with no frame are ignored; only a
            // failing main page is treated as having no network.
            if (e.ErrorCode == CefErrorCode.Aborted || e.Frame == null || !e.Frame.IsMain)
            {
                return;
            }
            // Invoke is needed because the browser raises this event off the UI thread. With no
            // token the login callbacks show their own message instead.
            if(!string.IsNullOrEmpty(LocalFileManagerTool.GetToken(1)))
            {
                this.Invoke(new Action(() =>
                {
                    AddEmptyView("当前无网络，请连接网络后重试！", DetectionSystem.Properties.Resources.notnetwork);
                }));
            }
        }

        /// <summary>
        /// Each public property name becomes a query key verbatim in ForeachClassProperties, so
        /// renaming one changes what the page receives. patient_no and name are never set here and
        /// go out empty.
        /// </summary>
        public class Properties
        {
            public string patient_no { get; set; }
            public string name { get; set; }
            public string sex { get; set; }
            public string birthdate { get; set; }
            public string cellphone { get; set; }
            public string id_type { get; set; }
            public string id_no { get; set; }
            public string height { get; set; }
            public string weight { get; set; }
            public string address { get; set; }
            public string profession { get; set; }
            public string patient_uuid { get; set; }
            public string token { get; set; }
        }

        /// <summary>
        /// Fills a Properties object from Patient and returns it as a query string starting with
        /// "?", which LoadBrowser appends to the page URL.
        /// </summary>
        private string GetUrl(string token)
        {
            if (Patient == null)
            {
                return "";
            }
            Properties info = new Properties();
            // Sex "0" maps to the male title; any other value, including null, maps to the female
            // title.
            info.sex = Patient.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle");
            info.birthdate = ToolManager.ConvertToDateTime(Patient.Birth).ToString("yyyy-MM-dd");
            info.cellphone = Patient.Phone;
            info.id_type = "身份证";
            // IdCard values starting with "##" are sent as an empty id.
            if (!Patient.IdCard.StartsWith("##"))
            {
                info.id_no = Patient.IdCard;
            }
            else
            {
                info.id_no = "";
            }
            info.height = Patient.Height;
            info.weight = Patient.Weight;
            // Parts are joined without the separator: "A, B, C" becomes "ABC". A patient added
            // in the program has no address.
            string[] address = (Patient.Address ?? "").Split(new string[] { ", " }, StringSplitOptions.None);
            string str = "";
            for (int i = 0; i < address.Length; i++)
            {
                str += address[i];
            }
            info.address = str;
            info.profession = Patient.Position;
            info.token = token;
            info.patient_uuid = string.IsNullOrEmpty(Patient.uuid) ? "" : Patient.uuid;
            return ForeachClassProperties(info);
        }

        void GetUUidSuccessCallback(string uuid)
        {
            // Post takes a SendOrPostCallback, so this picks the object overload below and runs it
            // on the UI thread.
            mSycContext.Post(GetUUidSuccessCallback, uuid);
        }

        private void GetUUidSuccessCallback(object state)
        {
            if (state != null)
            {
                string uuid = state.ToString();
                PatientCloudReference reference = new PatientCloudReference();
                // Stores the uuid reported by the page against the local patient id. int.Parse
                // throws if Patient.Id is not an integer, and no result handlers are set on the
                // callback.
                reference.PatientId = int.Parse(Patient.Id);
                reference.CloudPatientUuid = uuid;
                ResponseLister callBack = new ResponseLister();
                DetectionClient.GetInstance().AddPatientCloudReference(reference, callBack);
            }
        }

        private void LoadPatientCloudReferenceFail()
        {
            // Even when the cloud reference cannot be loaded, the page still opens, with an empty
            // patient_uuid.
            mSycContext.Post(LoadPatientCloudReferenceFail, null);
        }

        private void LoadPatientCloudReferenceFail(object state)
        {
            LoadBrowser("");
        }

        private void LoadPatientCloudReferenceSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(LoadPatientCloudReferenceSuccess, null);
        }

        private void LoadPatientCloudReferenceSuccess(object state)
        {
            // The response argument is not used; the list is read from the client. Only the first
            // entry counts, and a null or empty list gives an empty uuid.
            List<PatientCloudReference> references = DetectionClient.GetInstance().GetPatientCloudReference();
            String uuid = "";
            if (references != null && references.Count > 0)
            {
                uuid = references[0].CloudPatientUuid;
            }
            LoadBrowser(uuid);
        }

        private void LoadBrowser(string uuid)
        {
            // The uuid is written onto Patient so GetUrl can put it into patient_uuid.
            Patient.uuid = uuid;
            string token = LocalFileManagerTool.GetToken(1);
            // Example: with _url ending in "/pages/records.html", the result is that address
            // followed by "?patient_no=&name=&sex=...&token=...", with every value escaped.
            string url = _url + GetUrl(token);
            _browser.Load(url);
            _browser.Visible = true;
        }

        public class ScriptBaseCallbackManager
        {
            public delegate void GetUUidSuccessCallbackHandler(string uuid);
            public GetUUidSuccessCallbackHandler GetUUidSuccessCallback;
            /// <summary>
            /// Page script calls this through googleBaseBrower; nothing happens until InitBrowser
            /// assigns the delegate.
            /// </summary>
            public void CallbackUuid(string uuid)
            {
                if (GetUUidSuccessCallback != null)
                {
                    GetUUidSuccessCallback(uuid);
                }
            }
        }

        private string ForeachClassProperties<T>(T model)
        {
            Type type = model.GetType();
            PropertyInfo[] properties = type.GetProperties();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < properties.Length; i++)
            {
                PropertyInfo field = properties[i];
                String name = field.Name;
                var obj = field.GetValue(model, null);
                string value = obj == null ? "" : obj.ToString();
                // The first property starts the query with "?" and the rest are joined with "&".
                // Values go through Uri.EscapeDataString, so "a b" becomes "a%20b" and a null
                // value becomes an empty string.
                if (i == 0)
                {
                    sb.AppendFormat("?{0}={1}", name, Uri.EscapeDataString(value));
                }
                else
                {
                    sb.AppendFormat("&{0}={1}", name, Uri.EscapeDataString(value));
                }
            }
            return sb.ToString();
        }

        internal class MenuHandler : IContextMenuHandler
        {
            public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
            {
                // Clearing the model removes every entry, so right-clicking the page shows no menu
                // items.
                model.Clear();
            }

            public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
            {
                return false;
            }

            public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
            {
            }

            public bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
            {
                return false;
            }
        }

        //登录成功回来 
        //登录失败回来
        //登录异常回来

        private void LoginFail(Dictionary<string, object> parames)
        {
            // Posts null, which LoginError below turns into the no-network message.
            mSycContext.Post(LoginError, null);
        }
        private void LoginError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // Posts the error code; a non-null code shows the localized system-error text, a null
            // one the no-network text.
            mSycContext.Post(LoginError, errorCode);
        }

        private void LoginError(object state)
        {
            if(state == null)
            {
                AddEmptyView("当前无网络，请连接网络后重试！", DetectionSystem.Properties.Resources.notnetwork);
            }
            else
            {
                AddEmptyView(ResourceCulture.GetString("loginFormLoginErrorTypeSystemError"), DetectionSystem.Properties.Resources.notnetwork);
            }
            
        }

        //登录成功
        private void LoginSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(LoginSuccss, null);
        }

        /// <summary>
        /// After a successful login this makes the same cloud-reference request as the token branch
        /// of InitBrowser, so both paths share its callbacks.
        /// </summary>
        private void LoginSuccss(object state)
        {
            ResponseLister callBack = new ResponseLister();
            callBack.ResponseSuccess = LoadPatientCloudReferenceSuccess;
            callBack.ResponseFail = LoadPatientCloudReferenceFail;
            Dictionary<string, object> paras = new Dictionary<string, object>();
            paras["patientId"] = Patient.Id;
            DetectionClient.GetInstance().LoadPatientCloudReference(paras, callBack);
        }

        /// <summary>
        /// Hides the browser if it exists and shows the icon and message in its place; used by the
        /// patient checks, load errors and login failures.
        /// </summary>
        private void AddEmptyView(string content, Image image)
        {
            _alertLbl.Text = content;
            _alertIcon.Image = image;
            if (_browser != null)
            {
                _browser.Visible = false ;
            }
            _alertIcon.Visible = true;
            _alertLbl.Visible = true;
        }

    }
}
