/*
 * Drives the sign-in window. The typed account is checked either against the local account in the
 * program's settings or against the server, and then MainForm is opened and given the application
 * context. A local database login starts on a task in Load, and the local branch waits for it
 * before any MainForm opens. Server callbacks are posted through the captured synchronization
 * context to the UI-side LoginSuccss and LoginError overloads, which close the modal loading
 * dialog that the click handler opened. When GlobalAttributes.NewAccount is set, success instead
 * subscribes to the shared sync events and runs a first sync, whose start, finish and failure
 * handlers drive a sync progress dialog before MainForm opens.
 */
using BasicModule;
using BasicModule.Account.Model;
using DataSync;
using DataSync.Repository;
using DetectionSystem.Views.LungFuncation;
using DetectionSystem.Views.MainViews;
using DetectionSystem.Views.Vendor.Forms;
using DevComponents.DotNetBar;
using PfmDevicesPool;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Tool;

namespace DetectionSystem.Views.Login
{
    public class LoginForm : Form
    {
        /// <summary>
        /// 上下文
        /// </summary>
        private SynchronizationContext mSycContext;


        //主页加载
        private LoadingForm loadingForm;
        /// <summary>
        /// Returns a usable loading dialog, creating a new one when none exists yet or the last one
        /// was disposed, so callers can Close or ShowDialog it at any stage; every access also sets
        /// its Timer to false before returning it.
        /// </summary>
        private LoadingForm LoadingForm
        {
            get
            {
                if (this.loadingForm == null)
                {
                    this.loadingForm = new LoadingForm();
                }
                if (this.loadingForm.IsDisposed)
                {
                    this.loadingForm = new LoadingForm();
                }
                loadingForm.Timer = false;
                return this.loadingForm;
            }
        }

        /// <summary>
        /// True while the sync dialog is in its retry state; SyncStartLister skips ShowDialog while
        /// it is set, and the dialog's FormClosed handler clears it.
        /// </summary>
        private bool show = false;
        private System.ComponentModel.IContainer components = null;
        private StatusStrip statusStrip1;
        private DetectionSystem.Control.DALabel titleLabel;
        private PictureBox pictureBox1;
        private DetectionSystem.Control.DALabel pwdTitleLbl;
        private DetectionSystem.Control.DALabel accountTitleLbl;
        private DetectionSystem.Control.DALabel errorLabel;
        public Button loginButton;
        private PictureBox iconImageView;
        private DetectionSystem.Control.DATextBox accountTextBox;
        private DetectionSystem.Control.DATextBox passwordTextBox;
        private ToolStripStatusLabel tsl_version;
        /// <summary>
        /// A single sync dialog reused by the start, failure and restart handlers, which only
        /// change its content and buttons.
        /// </summary>
        private SycDataLodingForm sycDataLodingForm = new SycDataLodingForm();
        public LoginForm()
        {
            InitializeComponent();
            // The culture is set before InitForm so the strings it loads through ResourceCulture
            // come from this culture.
            ResourceCulture.SetCurrentCulture("en-US");
            InitForm();
            BasicModule.GlobalAttributes.FvcPredicateType = LocalFileManagerTool.ReadFvcPredicatePfmType();
            GlobalAttributes.MethodClassDict["predicated"] = PredictedPfmManager.GetInstance();
            GlobalAttributes.MethodClassDict["ResourceCulture"] = typeof(ResourceCulture);

            PfmDevicesPool.DeviceGlobalAttributes.ObjType = typeof(ResourceCulture);
            Pfm680Driver.DeviceGlobalAttributes.ObjType = typeof(ResourceCulture);

            titleLabel.ForeColor = Color.White;

            titleLabel.BackColor = CommonColor.MainColorWithJaldeVexBlue;
            loginButton.BackColor = CommonColor.MainColorWithJaldeVexBlue;
            loginButton.ForeColor = Color.White;
            accountTextBox.Multiline = false;
            passwordTextBox.Multiline = false;
            errorLabel.Text = "";
            BackColor = CommonColor.BackgroupColorWithMainColor;
            // KeyPreview lets LoginForm_KeyDown see Enter pressed in either text box, so Enter
            // submits from anywhere on the form.
            this.KeyPreview = true;
            accountTextBox.Select();
            // Captured on the thread that built the form; LoginFail, LoginError and LoginSuccss
            // post through it so their UI work runs there even when the server replies on another
            // thread.
            mSycContext = SynchronizationContext.Current;
            FormClosed += LoginForm_FormClosed;
            // Reset on every start; CheckVersionUpdateFail sets it to true when the version check
            // fails.
            BasicModule.HttpHelper.NeedChangeHttp = false;
            var v = new Version(Application.ProductVersion);
            var version = v.ToString();
            BasicModule.GlobalAttributes.Version = version;
            tsl_version.Text = "v" + version;
            // The dataVersion setting is parsed as a double and written back in its shortest form,
            // e.g. "2.50" is stored as "2.5" with a '.' decimal separator; a missing or
            // non-numeric setting makes Double.Parse throw here.
            LocalFileManagerTool.WriteDataToFile("" + Double.Parse(ConfigurationManager.AppSettings["dataVersion"]), LocalFileManagerTool.VersionPath);
            int type = LocalFileManagerTool.ReadFvcPredicatePfmType();
            // When the stored type is Fvc or Fvc_Pef, the first entry of the predicate type array
            // is forced to Fvc_Fev1_Fev6 and saved; the other entries are written back unchanged.
            if (type == (int)PredictTypeEnum.Fvc || type == (int)PredictTypeEnum.Fvc_Pef)
            {
                int[] d = LocalFileManagerTool.ReadPredicatePfmType();
                d[0] = (int)PredictTypeEnum.Fvc_Fev1_Fev6;
                LocalFileManagerTool.WritePredicatePfmType(d);
            }
        }

        /// <summary>
        /// Fills texts and fonts from ResourceCulture, then right-aligns each title label against
        /// its text box.
        /// </summary>
        private void InitForm()
        {
            loginButton.Text = ResourceCulture.GetString("loginFormLoginTitle");
            titleLabel.Text = ResourceCulture.GetString("loginFormMainTitle");
            this.Text = ResourceCulture.GetString("loginFormMainTitle");
            accountTitleLbl.Text = ResourceCulture.GetString("loginFormAccountTitle") + ":";
            pwdTitleLbl.Text = ResourceCulture.GetString("loginFormPasswordTitle") + ":";
            loginButton.Font = ResourceCulture.GetFont(10.5f);
            titleLabel.Font = ResourceCulture.GetFont(10.5f);
            accountTextBox.Font = ResourceCulture.GetFont(10.5f);
            accountTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            passwordTextBox.Font = ResourceCulture.GetFont(10.5f);
            pwdTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            // titleLabel's font is set again here, so the 18pt bold font replaces the 10.5pt one
            // set above.
            titleLabel.Font = ResourceCulture.GetFont(18, FontStyle.Bold);
            errorLabel.Font = ResourceCulture.GetFont(10.5f);

            float width;
            // The label's X becomes the box's X minus the measured text width, so the colon ends
            // where the box starts; e.g. a box at X 273 and a width of 52.6 put the label at 220
            // after truncation.
            width = FormManager.GetInstance().GetStringWidth(accountTitleLbl.Text, CreateGraphics(), accountTitleLbl.Font, int.MaxValue);
            accountTitleLbl.Location = new Point((int)(accountTextBox.Location.X - width), accountTitleLbl.Location.Y);
            width = FormManager.GetInstance().GetStringWidth(pwdTitleLbl.Text, CreateGraphics(), pwdTitleLbl.Font, int.MaxValue);
            pwdTitleLbl.Location = new Point((int)(passwordTextBox.Location.X - width), pwdTitleLbl.Location.Y);

            // Pre-fills the account box with the local account from settings, the same value
            // loginButton_Click compares against.
            this.accountTextBox.Text = ConfigurationManager.AppSettings["localAccount"];
        }


        /// <summary>
        /// Detaches the three sync handlers from the global ConfigAdapter so it stops calling into
        /// this closed form; the null check covers a run where no adapter was ever set.
        /// </summary>
        private void LoginForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (GlobalAttributes.ConfigAdapter != null)
            {
                GlobalAttributes.ConfigAdapter.SyncStartLister -= SyncStartLister;
                GlobalAttributes.ConfigAdapter.SyncFinishedCleanLister -= SyncFinishedCleanLister;
                GlobalAttributes.ConfigAdapter.SyncFinishedNoCleanLister -= SyncFinishedNoCleanLister;
            }
        }

        /// <summary>
        /// The local database login started in Load; the login button waits for it before the
        /// main window opens.
        /// </summary>
        private Task loadTask;

        private void LoginForm_Load(object sender, EventArgs e)
        {
            // Runs on a pool thread, so the window appears without waiting for the local database
            // login and dictionary load; a fault stays in the task until something waits on it.
            loadTask = new Task(() =>
            {
                BasicModule.DetectionClient.GetInstance().LoginSuccess("admin", "", "JaldevexDatabase");
                BasicModule.DetectionClient.GetInstance().AddSysDictionary(new ResponseLister());
            });
            loadTask.Start();
            // The version the download menu offers; a server that cannot be reached switches the
            // later requests from https to http.
            ResponseLister versionLister = new ResponseLister();
            versionLister.ResponseFail = CheckVersionUpdateFail;
            Dictionary<string, object> parames = new Dictionary<string, object>();
            // The version this build reports, as formatted in the constructor.
            parames["clientVer"] = BasicModule.GlobalAttributes.Version;
            BasicModule.DetectionClient.GetInstance().CheckVersionUpdate(parames, versionLister);
        }

        /// <summary>
        /// Shared by both text boxes. Enter is marked handled so it is not taken as typed text, and
        /// backspace (char 8) keeps its default handling.
        /// </summary>
        private void accountTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
            if (e.KeyChar == 8)
            {
                e.Handled = false;
            }
        }


        protected override void WndProc(ref Message msg)
        {
            // Keeps the low 32 bits of WParam as an int. On 64-bit, the value passes through long
            // because IntPtr's own conversion to int throws when the value does not fit; e.g. a
            // WParam of 0xF060 gives 0xF060.
            int maximize = IntPtr.Size == 8 ? (int)(((long)msg.WParam << 32) >> 32) : (int)msg.WParam;
            if (msg.Msg == 0x0112 && maximize == 0xF060)
            { // WM_SYSCOMMAND SC_CLOSE: the login window's close button ends the process
                // Kill ends the process at once, so FormClosed and other shutdown handlers do not
                // run; every other message, including other system commands, goes to the base
                // handler.
                Process.GetCurrentProcess().Kill();
            }
            else
            {
                base.WndProc(ref msg);
            }

        }

        private List<double> GetNumbers(string data)
        {
            List<double> datas = new List<double>();
            string tempStr = "";
            double result = 0;
            foreach (char d in data)
            {
                if (d == '-')
                {
                    tempStr += d.ToString();
                }
                else if (d == '.')
                {
                    tempStr += d.ToString();
                }
                else if (d <= '9' && d >= '0')
                {
                    tempStr += d.ToString();
                }
                else
                {
                    if (!string.IsNullOrEmpty(tempStr))
                    {
                        if (double.TryParse(tempStr, out result))
                        {
                            datas.Add(result);
                        }
                        tempStr = "";
                    }
                }
            }
            return datas;
        }


        /// <summary>
        /// The error kinds assigned to ErrorType; only the password and missing-input values
        /// produce visible text there.
        /// </summary>
        public enum LoginErrorType
        {
            /// <summary>
            /// 无账号密码
            /// </summary>
            LoginErrorTypeNoAccountOrPwd,
            /// <summary>
            /// 账号不存在
            /// </summary>
            LoginErrorTypeNoExit,
            /// <summary>
            /// 密码不匹配
            /// </summary>
            LoginErrorTypePwdError,
            /// <summary>
            /// 服务器维护
            /// </summary>
            LoginErrorTypeOnDealWithData,
            /// <summary>
            /// 请求失败
            /// </summary>
            LoginErrorTypeSystemError,
            /// <summary>
            /// 账号未退出登录
            /// </summary>
            LoginErrorTypeAccountNotLoggedOut,
            /// <summary>
            /// 没有错误
            /// </summary>
            LoginErrorTypeNoError
        }

        /// <summary>
        /// Write-only. The label shows localized text for PwdError and NoAccountOrPwd; any other
        /// value, including SystemError and OnDealWithData, empties and hides it.
        /// </summary>
        public LoginErrorType ErrorType
        {
            set
            {
                errorLabel.Visible = true;
                if (value == LoginErrorType.LoginErrorTypePwdError)
                {
                    errorLabel.Text = ResourceCulture.GetString("loginFormLoginErrorTypePwdError");
                }
                else if (value == LoginErrorType.LoginErrorTypeNoAccountOrPwd)
                {
                    errorLabel.Text = ResourceCulture.GetString("loginFormLoginErrorTypeNoAccountOrPwd");
                }
                else
                {
                    errorLabel.Text = "";
                    errorLabel.Visible = false;
                }
            }
        }

        private void loginButton_Click(object sender, EventArgs e)
        {
            Version v = new Version(Application.ProductVersion);


            // The account is lowercased and trimmed but the password is only trimmed, so passwords
            // stay case-sensitive; if either one is empty, the method stops here with the
            // missing-input message.
            var account = accountTextBox.Text.ToLower().Trim();
            string pwd = passwordTextBox.Text.Trim();
            if (String.IsNullOrEmpty(account) || String.IsNullOrEmpty(pwd))
            {
                ErrorType = LoginErrorType.LoginErrorTypeNoAccountOrPwd;
                return;
            }

            // The local account and its password's MD5 come from the program's settings.
            if (account == ConfigurationManager.AppSettings["localAccount"] && ToolManager.MD5(pwd) == ConfigurationManager.AppSettings["localPasswordMd5"])
            {
                // The local branch greys out and disables the button while it waits for loadTask.
                // Session globals get fixed values, and the operator name and institution come
                // from the stored account info, staying empty when none is stored.
                loginButton.BackColor = CommonColor.ButtonColorWithBreathDarkGray;
                loginButton.Enabled = false;
                loginButton.Text = ResourceCulture.GetString("loginFormLoginTitle") + "...";
                GlobalAttributes.AccounrId = "1";
                GlobalAttributes.Code = "01";
                GlobalAttributes.RoleStr = "";
                GlobalAttributes.IsShowDataSyncSwitch = 0;
                Action action = null;
                AccountInfoModel infoModel = LocalFileManagerTool.GetAccountInfo();
                string name = "";
                string institution = "";
                if (infoModel != null)
                {
                    name = infoModel.Name;
                    institution = infoModel.Organization;
                }
                GlobalAttributes.OperatorName = name;
                GlobalAttributes.Institution = institution;
                if (action == null)
                {
                    // The wait happens on a separate task so the UI thread keeps pumping;
                    // BeginInvoke returns the MainForm work to the UI thread once loadTask has
                    // ended.
                    action = new Action(() =>
                    {
                        // WaitAny returns even when loadTask faulted, leaving the exception for
                        // the Wait call inside BeginInvoke.
                        Task.WaitAny(loadTask);
                        BeginInvoke(new Action(() =>
                        {
                            // Rethrows a failed local login on the UI thread, where the program's
                            // error handler logs it.
                            loadTask.Wait();
                            MainForm c = new MainForm();
                            // The new window becomes the context's MainForm before this form
                            // closes; every path that opens MainForm in this form keeps that
                            // order.
                            Program.context.MainForm = c;
                            c.Show();
                            this.Close();
                        }));
                    });
                }

                Task loginTask = new Task(action);
                loginTask.Start();

            }
            else
            {
                // Any other account logs in against the server; LoginFail checks a stored account
                // when the server cannot be reached.
                ResponseLister lister = new ResponseLister();
                lister.ResponseSuccess = LoginSuccss;
                lister.ResponseError = LoginError;
                lister.ResponseFail = LoginFail;
                Dictionary<string, object> parames = new Dictionary<string, object>();
                // Only the password's MD5 is sent, together with the client version, the OS string
                // and this machine's hardware id, which LoginSuccss later stores as the unique
                // mark that LoginFail checks offline.
                parames["username"] = account;
                parames["password"] = ToolManager.MD5(pwd);
                parames["clientVer"] = v.ToString();
                parames["osVersion"] = Environment.OSVersion.ToString();
                parames["uniqueDevice"] = ToolManager.GetHDid();
                parames["is_quick_check"] = 0;
                BasicModule.DetectionClient.GetInstance().Login(parames, lister);
                // Blocks this handler in a modal loop; the posted LoginSuccss or LoginError
                // callbacks run inside that loop and close the dialog, which returns control here.
                LoadingForm.ShowDialog();
            }
        }


        /// <summary>
        /// Passes null event args; the click handler reads neither argument.
        /// </summary>
        private void LoginForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                loginButton_Click(loginButton, null);
            }
        }

        /// <summary>
        /// Clears NewAccount first. With an empty bound-account name nothing is shown; otherwise a
        /// dialog naming localName appears, and the password box is cleared after it closes.
        /// </summary>
        private void AlertBindAccount(string localName)
        {
            GlobalAttributes.NewAccount = false;
            if (String.IsNullOrEmpty(localName))
            {
                return;
            }
            AlertBaseOKForm form = new AlertBaseOKForm();
            form.NormalNoBtnError = "当前电脑已被 组织机构：" + localName + " 绑定，\n请登录该账号！";
            form.ShowDialog();
            this.passwordTextBox.Text = "";
        }

        /// <summary>
        /// Decides offline when the server cannot be reached. An account unknown locally posts a
        /// null state, which LoginError(object) shows as a request failure. A known account needs a
        /// stored unique mark equal to this machine's hardware id and a matching password MD5 to
        /// post LoginSuccss; otherwise a password-error or other-region-bind code is posted.
        /// </summary>
        private void LoginFail(Dictionary<string, object> parames)
        {
            var account = accountTextBox.Text.ToLower().Trim();
            var pwd = passwordTextBox.Text.Trim();
            if (!LocalFileManagerTool.ExistAccount(account))
            {
                mSycContext.Post(LoginError, null);
            }
            else
            {
                var uniqueMark = LocalFileManagerTool.ReadUniqueMark();
                string hdid = ToolManager.GetHDid();
                if (uniqueMark == hdid)
                {
                    if (LocalFileManagerTool.VerificationAccount(account, ToolManager.MD5(pwd)))
                    {
                        mSycContext.Post(LoginSuccss, null);
                    }
                    else
                    {
                        mSycContext.Post(LoginError, StateUtils.ERRCODE_PASSWORD_ERROR.ToString());
                    }

                }
                else
                {
                    mSycContext.Post(LoginError, StateUtils.ERRCODE_OTHER_REGION_BIND.ToString());
                }
            }
        }

        /// <summary>
        /// Server error overload: forwards only the code to the UI thread, and the message text and
        /// parameters are dropped.
        /// </summary>
        private void LoginError(String errorCode, string errorMg, Dictionary<string, object> parames)
        {
            mSycContext.Post(LoginError, errorCode);
        }

        /// <summary>
        /// Runs on the UI thread for every failure. It closes the loading dialog, which ends the
        /// modal wait in loginButton_Click, clears the password and maps the code. A null state
        /// means there is no code at all and shows a generic request-failure alert; codes not
        /// listed fall back to SystemError.
        /// </summary>
        private void LoginError(object state)
        {
            LoadingForm.Close();
            this.passwordTextBox.Text = "";
            if (state == null)
            {
                var alert = new AlertBaseOKForm();
                alert.ResponseFail = true;
                alert.ShowDialog();
            }
            else
            {
                string errorCode = state.ToString();
                if (errorCode == StateUtils.ERRCODE_PASSWORD_ERROR.ToString())
                {
                    ErrorType = LoginErrorType.LoginErrorTypePwdError;
                }
                else if (errorCode == StateUtils.ERRCODE_USER_NOT_UNBIND.ToString())
                {
                    var account = accountTextBox.Text.Trim();
                    AlertBaseOKForm form = new AlertBaseOKForm();
                    form.NormalNoBtnError = "账号：" + account + " 已在其他电脑使用！";
                    form.ShowDialog();
                    passwordTextBox.Text = "";
                }
                else if (errorCode == StateUtils.ERRCODE_OTHER_REGION_BIND.ToString())
                {
                    AlertBaseOKForm form = new AlertBaseOKForm();
                    form.NormalNoBtnError = "该组织机构下账号已在其他电脑使用！";
                    form.ShowDialog();
                    passwordTextBox.Text = "";
                }
                else if (errorCode == StateUtils.ERRCODE_OTHER_USER_BIND.ToString())
                {
                    // The server's bound account name decides whether AlertBindAccount shows
                    // anything; an empty name shows nothing.
                    string bindedAccount = BasicModule.DetectionClient.GetInstance().GetBindAccount();
                    AlertBindAccount(bindedAccount);
                }
                else if (errorCode == StateUtils.ERRCODE_SERVER_MAINTENANCE.ToString())
                {
                    ErrorType = LoginErrorType.LoginErrorTypeOnDealWithData;
                }
                else
                {
                    ErrorType = LoginErrorType.LoginErrorTypeSystemError;
                }
            }
        }

        private void CheckVersionUpdateFail(Dictionary<string, object> parames)
        {
            BasicModule.HttpHelper.NeedChangeHttp = true;
        }

        /// <summary>
        /// Server success overload: the response is ignored here and read back later through
        /// GetLoginUserInfo on the UI thread.
        /// </summary>
        private void LoginSuccss(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(LoginSuccss, null);
        }

        private bool canLogin(UserInfoAPIModel model)
        {
            return true;
        }

        /// <summary>
        /// Shared by the online and offline paths. Server user info, when present, refreshes the
        /// stored sync flag, test item and patient settings and records this machine's hardware id
        /// as the unique mark. Offline it is null and the stored record for the account is used
        /// instead; without either, the login ends with SystemError.
        /// </summary>
        private void LoginSuccss(object state)
        {
            var account = accountTextBox.Text.ToLower().Trim();
            var pwd = ToolManager.MD5(passwordTextBox.Text.Trim());
            var userInfoModel = BasicModule.DetectionClient.GetInstance().GetLoginUserInfo();
            if (userInfoModel != null)
            {
                LocalFileManagerTool.WriteIsDataSync(userInfoModel.IsDataSync);
                // A null TestItemSetting becomes "", which Json.NET deserializes to null, so a
                // null list is what gets written in that case.
                var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<TestItemSetting>>(userInfoModel.TestItemSetting ?? "");
                LocalFileManagerTool.WriteTestItemSetting(list);
                if (!string.IsNullOrEmpty(userInfoModel.PatientInfoSetting))
                {
                    var patientInfoModel = Newtonsoft.Json.JsonConvert.DeserializeObject<DetectionSystem.Vendor.Model.PatientInfoSetting>(userInfoModel.PatientInfoSetting);
                    LocalFileManagerTool.WritePatientInfoSetting(patientInfoModel);
                }
                LocalFileManagerTool.WriteUniqueMark(ToolManager.GetHDid());
            }
            if (userInfoModel == null)
            {
                userInfoModel = LocalFileManagerTool.GetUserRecord(account);
            }

            if (userInfoModel == null)
            {
                LoadingForm.Close();
                this.passwordTextBox.Text = "";
                ErrorType = LoginErrorType.LoginErrorTypeSystemError;
                return;
            }
            else
            {
                if (!canLogin(userInfoModel))
                {
                    LoadingForm.Close();
                    this.passwordTextBox.Text = "";
                    ErrorType = LoginErrorType.LoginErrorTypePwdError;
                    return;
                }
            }

            // A non-empty code is saved locally. Unless this is a new account, the server's user
            // info is first written over the local account file and the logo refreshed; missing
            // info ends the login with SystemError.
            string code = BasicModule.DetectionClient.GetInstance().GetUserInfoCode();


            if (!String.IsNullOrEmpty(code))
            {
                if (!GlobalAttributes.NewAccount)
                {
                    //覆盖本地文件
                    UserInfoAPIModel model = BasicModule.DetectionClient.GetInstance().GetLoginUserInfo();
                    if (model != null)
                    {
                        LocalFileManagerTool.WriteAccountToFile(model);
                        SaveLogo(model);
                    }
                    else
                    {
                        LoadingForm.Close();
                        this.passwordTextBox.Text = "";
                        ErrorType = LoginErrorType.LoginErrorTypeSystemError;
                        return;
                    }
                }

                LocalFileManagerTool.SaveCode(code);

            }

            string token = BasicModule.DetectionClient.GetInstance().GetToken();
            long? expiredTime = BasicModule.DetectionClient.GetInstance().GetTokenExpiredTime();
            // The token is stored only when both the token and its expiry are present.
            if (!String.IsNullOrEmpty(token) && expiredTime != null)
            {
                LocalFileManagerTool.SaveToken(token, expiredTime);
            }
            // A new account logs in and then waits on a full sync before MainForm opens; the sync
            // events subscribed here drive SyncStartLister, SyncFinishedCleanLister and
            // SyncFinishedNoCleanLister.
            if (GlobalAttributes.NewAccount)
            {
                BasicModule.DetectionClient.GetInstance().LoginSuccess(account, pwd, LocalFileManagerTool.GetCode());

                // Subscribes only when the clean-finish event has no handlers, so repeated login
                // attempts on this form do not attach the same handlers twice.
                if (GlobalAttributes.ConfigAdapter.SyncFinishedCleanLister == null || GlobalAttributes.ConfigAdapter.SyncFinishedCleanLister.GetInvocationList().Length == 0)
                {
                    GlobalAttributes.ConfigAdapter.SyncStartLister += SyncStartLister;
                    GlobalAttributes.ConfigAdapter.SyncFinishedCleanLister += SyncFinishedCleanLister;
                    GlobalAttributes.ConfigAdapter.SyncFinishedNoCleanLister += SyncFinishedNoCleanLister;
                }
                DataSync.Repository.RepositoryContainer.SyncNow();

            }
            else
            {
                // When the server shows the sync switch and sync is off, repository syncing is
                // turned off before the session starts.
                if (userInfoModel.IsShowDataSyncSwitch == 1 && userInfoModel.IsDataSync == 0)
                {
                    RepositoryContainer.Enable = false;
                }
                BasicModule.DetectionClient.GetInstance().LoginSuccess(account, pwd, LocalFileManagerTool.GetCode());
                InitStaticData(userInfoModel, false);
                LoadingForm.Close();
                MainForm c = new MainForm();
                Program.context.MainForm = c;
                c.Show();
                this.Close();
            }

        }

        /// <summary>
        /// Copies the user's identity into GlobalAttributes and updates the login time; newAccount
        /// also writes the user to the local account file.
        /// </summary>
        private void InitStaticData(UserInfoAPIModel userInfo, bool newAccount)
        {
            LocalFileManagerTool.UpdateLoginTime(userInfo.Account);
            GlobalAttributes.AccounrId = userInfo.UserId;
            GlobalAttributes.Code = userInfo.Code;

            GlobalAttributes.Institution = userInfo.Organization;
            GlobalAttributes.RoleStr = userInfo.RoleStr;

            object cache = CacheManager.GetInstance().GetCache(CacheManager.CacheType.CacheTypeOperatorName);
            // A cached operator name wins over the server's name, and when the cache exists the
            // chosen name is saved back to it.
            GlobalAttributes.OperatorName = (cache == null) ? userInfo.Name : cache.ToString();
            GlobalAttributes.IsDataSync = userInfo.IsDataSync;
            GlobalAttributes.IsShowDataSyncSwitch = userInfo.IsShowDataSyncSwitch;
            if (CacheManager.GetInstance().ExistCache(CacheManager.CacheType.CacheTypeOperatorName))
            {
                CacheManager.GetInstance().SaveCahce(GlobalAttributes.OperatorName, CacheManager.CacheType.CacheTypeOperatorName);
            }
            SaveLogo(userInfo);
            if (newAccount)
            {
                LocalFileManagerTool.WriteAccountToFile(userInfo);
            }
        }

        /// <summary>
        /// A failed data compatibility request is handled the same way as an unfinished sync, with
        /// the retry dialog.
        /// </summary>
        private void DataCompatibleError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            SyncFinishedNoCleanLister();
        }

        /// <summary>
        /// Also called with null arguments when no data processing is needed. Stores the current
        /// time as the last sync time. If no user info is available, it falls back to the retry
        /// state; otherwise it initializes the session as a new account, sends dataProcessSwitch 1
        /// with the stored token without using the reply, and opens MainForm on the UI thread.
        /// </summary>
        private void DataCompatibleSuccess(object response, Dictionary<string, object> parames)
        {
            long time = ToolManager.ConvertToTimeStamp(DateTime.Now);
            var account = accountTextBox.Text.ToLower().Trim();
            LocalFileManagerTool.WriteSycTimeToFile("" + time);
            UserInfoAPIModel userInfoMoel = BasicModule.DetectionClient.GetInstance().GetLoginUserInfo();
            if (userInfoMoel == null)
            {
                SyncFinishedNoCleanLister();
            }
            else
            {
                InitStaticData(userInfoMoel, true);
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic["dataProcessSwitch"] = 1;
                dic["token"] = LocalFileManagerTool.GetToken(1);
                BasicModule.DetectionClient.GetInstance().SetDataProcessSwitch(dic, new ResponseLister());
                this.BeginInvoke(new Action(() =>
                {
                    if (userInfoMoel.IsShowDataSyncSwitch == 1 && userInfoMoel.IsDataSync == 0)
                    {
                        RepositoryContainer.Enable = false;
                    }
                    GlobalAttributes.NewAccount = false;
                    sycDataLodingForm.Close();
                    MainForm c = new MainForm();
                    Program.context.MainForm = c;
                    c.Show();
                    this.Close();
                }));
            }
        }

        /// <summary>
        /// Downloads the logo only when the user has a non-empty logo UUID that differs from the
        /// stored one, e.g. stored "a" and new "b"; a null UUID counts as "" and is skipped. The
        /// UUID is saved only after the download succeeds, so a failed download is tried again on
        /// the next call; any exception is logged and swallowed.
        /// </summary>
        private void SaveLogo(UserInfoAPIModel model)
        {
            string logoUuid = model.LogoUUID == null ? "" : model.LogoUUID;
            string curLogoUuid = LocalFileManagerTool.GetLogoUuid();
            if (curLogoUuid != logoUuid && !String.IsNullOrEmpty(logoUuid))
            {
                //logo发生改变
                try
                {
                    WebClient myWebClient = new WebClient();
                    Uri uriLogo = new Uri(model.LogoUrl);
                    myWebClient.DownloadFile(uriLogo, BasicModule.DetectionClient.GetInstance().PageBasePath + "image/logo.png");
                    LocalFileManagerTool.SaveUuid(logoUuid);
                }
                catch (Exception e)
                {
                    ToolManager.WriteLog(e.Message);
                }
            }
        }

        /// <summary>
        /// Sync finished cleanly. If IsDataProcess is 0, a compatibility request is sent with the
        /// prediction manager's runtime type and PfmRecordTool's type, and its reply goes to
        /// DataCompatibleSuccess or DataCompatibleError; otherwise success runs directly.
        /// </summary>
        private void SyncFinishedCleanLister()
        {
            var userModel = BasicModule.DetectionClient.GetInstance().GetLoginUserInfo();
            //没有处理过数据
            if (userModel.IsDataProcess == 0)
            {
                ResponseLister lister = new ResponseLister();
                lister.ResponseSuccess += DataCompatibleSuccess;
                lister.ResponseError += DataCompatibleError;
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic["preType"] = PredictedPfmManager.GetInstance().GetType();
                dic["pfmrecordToolType"] = typeof(PfmRecordTool);
                BasicModule.DetectionClient.GetInstance().DataCompatible(dic, lister);
            }
            else
            {
                DataCompatibleSuccess(null, null);
            }
        }

        /// <summary>
        /// Wired to the retry button of the sync dialog: it starts another sync and puts the dialog
        /// back into its loading look.
        /// </summary>
        private void RestartBinding()
        {
            RepositoryContainer.SyncNow();
            sycDataLodingForm.ImageTypeEnum = SycDataLodingForm.ImageType.ImageTypeLoding;
            sycDataLodingForm.Content = "第一次登录此电脑，正在同步数据，请稍后...";

        }

        /// <summary>
        /// Marks the account as new so the next SyncStartLister call acts, then switches the open
        /// dialog into its retry state on the UI thread. show is set so that call does not open a
        /// second modal dialog.
        /// </summary>
        private void SyncFinishedNoCleanLister()
        {
            var oldSyncTime = LocalFileManagerTool.GetLocalFileSycDataTime("yyyy-MM-dd HH:mm");
            GlobalAttributes.NewAccount = true;
            Task task = new Task(() =>
            {
                this.Invoke(new Action(() =>
                {
                    show = true;
                    sycDataLodingForm.ControlBox = true;
                    sycDataLodingForm.ImageTypeEnum = SycDataLodingForm.ImageType.ImageTypeError;
                    sycDataLodingForm.Content = "同步未完成，请重新同步！";
                    sycDataLodingForm.CancelButtonText = "重新同步";
                    sycDataLodingForm.ShowBottom = true;
                    sycDataLodingForm.ShowTime = false;

                    sycDataLodingForm.CancelBindingLister = RestartBinding;
                }));
            });
            task.Start();
        }

        /// <summary>
        /// Acts only for a new account. A task hands the work to the UI thread with Invoke, so the
        /// event's caller is not held while the modal sync dialog is open; the task's own thread
        /// stays in Invoke until the dialog closes. The loading dialog is closed first, which ends
        /// the modal wait in loginButton_Click.
        /// </summary>
        private void SyncStartLister()
        {
            Action action = null;
            if (GlobalAttributes.NewAccount)
            {
                if (action == null)
                {
                    action = new Action(() =>
                    {
                        this.Invoke(new Action(() =>
                        {
                            LoadingForm.Close();
                            sycDataLodingForm.FormClosed += sycDataLodingForm_FormClosed;
                            sycDataLodingForm.ControlBox = false;
                            sycDataLodingForm.ImageTypeEnum = SycDataLodingForm.ImageType.ImageTypeLoding;
                            sycDataLodingForm.Content = "第一次登录此电脑，正在同步数据，请稍后...";
                            sycDataLodingForm.ShowTime = false;
                            sycDataLodingForm.ShowBottom = false;
                            if (!show)
                            {
                                sycDataLodingForm.ShowDialog();
                            }

                        }));
                    });
                }

                Task task = new Task(action);
                task.Start();
            }
        }

        /// <summary>
        /// Clearing show lets a later sync start open the dialog again.
        /// </summary>
        private void sycDataLodingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            show = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: both text boxes start multiline with MaxLength 20 and share
        /// accountTextBox_KeyPress. The constructor later turns Multiline off, and the
        /// right-to-left status strip with a spring label keeps the version text at the right edge.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.statusStrip1 = new StatusStrip();
            this.tsl_version = new ToolStripStatusLabel();
            this.pictureBox1 = new PictureBox();
            this.loginButton = new Button();
            this.iconImageView = new PictureBox();
            this.passwordTextBox = new DetectionSystem.Control.DATextBox();
            this.accountTextBox = new DetectionSystem.Control.DATextBox();
            this.pwdTitleLbl = new DetectionSystem.Control.DALabel();
            this.accountTitleLbl = new DetectionSystem.Control.DALabel();
            this.errorLabel = new DetectionSystem.Control.DALabel();
            this.titleLabel = new DetectionSystem.Control.DALabel();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconImageView)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.tsl_version});
            this.statusStrip1.Location = new Point(0, 459);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RightToLeft = RightToLeft.Yes;
            this.statusStrip1.Size = new Size(755, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsl_version
            // 
            this.tsl_version.Name = "tsl_version";
            this.tsl_version.Size = new Size(740, 17);
            this.tsl_version.Spring = true;
            this.tsl_version.Text = "toolStripStatusLabel1";
            this.tsl_version.TextAlign = ContentAlignment.MiddleRight;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = DetectionSystem.Properties.Resources.Logo;
            this.pictureBox1.Location = new Point(20, 16);
            this.pictureBox1.Margin = new Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(92, 28);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // loginButton
            // 
            this.loginButton.Anchor = AnchorStyles.Top;
            this.loginButton.FlatAppearance.BorderSize = 0;
            this.loginButton.FlatStyle = FlatStyle.Flat;
            this.loginButton.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.loginButton.Location = new Point(228, 340);
            this.loginButton.Margin = new Padding(0);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new Size(286, 30);
            this.loginButton.TabIndex = 25;
            this.loginButton.Text = "登录";
            this.loginButton.UseVisualStyleBackColor = true;
            this.loginButton.Click += new EventHandler(this.loginButton_Click);
            // 
            // iconImageView
            // 
            this.iconImageView.Anchor = AnchorStyles.Top;
            this.iconImageView.Image = DetectionSystem.Properties.Resources.Main_Icon;
            this.iconImageView.Location = new Point(339, 109);
            this.iconImageView.Name = "iconImageView";
            this.iconImageView.Size = new Size(80, 80);
            this.iconImageView.SizeMode = PictureBoxSizeMode.AutoSize;
            this.iconImageView.TabIndex = 24;
            this.iconImageView.TabStop = false;
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.BorderStyle = BorderStyle.None;
            this.passwordTextBox.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.passwordTextBox.Location = new Point(273, 272);
            this.passwordTextBox.MaxLength = 20;
            this.passwordTextBox.Multiline = true;
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Placeholder = null;
            this.passwordTextBox.SecureTextEntry = false;
            this.passwordTextBox.Size = new Size(241, 18);
            this.passwordTextBox.TabIndex = 30;
            this.passwordTextBox.KeyPress += new KeyPressEventHandler(this.accountTextBox_KeyPress);
            // 
            // accountTextBox
            // 
            this.accountTextBox.BorderStyle = BorderStyle.None;
            this.accountTextBox.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.accountTextBox.Location = new Point(273, 222);
            this.accountTextBox.MaxLength = 20;
            this.accountTextBox.Multiline = true;
            this.accountTextBox.Name = "accountTextBox";
            this.accountTextBox.Placeholder = null;
            this.accountTextBox.SecureTextEntry = false;
            this.accountTextBox.Size = new Size(241, 19);
            this.accountTextBox.TabIndex = 29;
            this.accountTextBox.KeyPress += new KeyPressEventHandler(this.accountTextBox_KeyPress);
            // 
            // pwdTitleLbl
            // 
            this.pwdTitleLbl.AutoSize = true;
            this.pwdTitleLbl.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.pwdTitleLbl.Location = new Point(228, 271);
            this.pwdTitleLbl.Margin = new Padding(0);
            this.pwdTitleLbl.Name = "pwdTitleLbl";
            this.pwdTitleLbl.Size = new Size(40, 16);
            this.pwdTitleLbl.TabIndex = 28;
            this.pwdTitleLbl.Text = "密码";
            this.pwdTitleLbl.TextAlign = ContentAlignment.MiddleRight;
            // 
            // accountTitleLbl
            // 
            this.accountTitleLbl.AutoSize = true;
            this.accountTitleLbl.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.accountTitleLbl.Location = new Point(228, 221);
            this.accountTitleLbl.Margin = new Padding(0);
            this.accountTitleLbl.Name = "accountTitleLbl";
            this.accountTitleLbl.Size = new Size(40, 16);
            this.accountTitleLbl.TabIndex = 27;
            this.accountTitleLbl.Tag = "";
            this.accountTitleLbl.Text = "账号";
            this.accountTitleLbl.TextAlign = ContentAlignment.MiddleRight;
            // 
            // errorLabel
            // 
            this.errorLabel.Anchor = AnchorStyles.Top;
            this.errorLabel.AutoSize = true;
            this.errorLabel.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.errorLabel.ForeColor = Color.Red;
            this.errorLabel.Location = new Point(228, 305);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new Size(72, 16);
            this.errorLabel.TabIndex = 26;
            this.errorLabel.Text = "daLabel1";
            this.errorLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.errorLabel.Visible = false;
            // 
            // titleLabel
            // 
            this.titleLabel.Dock = DockStyle.Top;
            this.titleLabel.Font = new Font("宋体", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.titleLabel.Location = new Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(755, 60);
            this.titleLabel.TabIndex = 1;
            this.titleLabel.Text = "慢阻肺基层筛查系统";
            this.titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // LoginForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(755, 481);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.accountTextBox);
            this.Controls.Add(this.pwdTitleLbl);
            this.Controls.Add(this.accountTitleLbl);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.loginButton);
            this.Controls.Add(this.iconImageView);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "慢阻肺基层筛查系统";
            this.Load += new EventHandler(this.LoginForm_Load);
            this.KeyDown += new KeyEventHandler(this.LoginForm_KeyDown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconImageView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
