/*
 * Lets the user switch automatic data sync on or off, and changes local state only after the
 * server accepts the change. Saving first compares the choice with RepositoryContainer.Enable.
 * Switching off also needs the login password, which the server must confirm; switching on goes
 * straight to the switch request. Both paths reuse a stored token or log in to get one, then send
 * dataSyncSwitch behind a modal loading dialog that the callbacks close. Server replies come back
 * to the UI thread through the captured context or BeginInvoke. Switching off runs one last sync,
 * and Enable is cleared only when the config adapter reports that this sync finished cleanly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using DetectionSystem.Views.Vendor.Forms;
using BasicModule;
using DataSync.Repository;
using Tool;
using DetectionSystem.Views.LungFuncation;

namespace DetectionSystem.Views.SystemSetting
{
    public partial class AlertSystemSettingDataSyncForm : Form
    {
        /// <summary>
        /// UI context captured in the constructor; response callbacks Post through it so the
        /// loading dialog and alerts are handled on the UI thread.
        /// </summary>
        SynchronizationContext mSycContext;

        LoadingForm loadingForm;

        /// <summary>
        /// Returns one cached loading dialog and creates a new one only when none exists or the old
        /// one was disposed; it sets Timer to false on every access, including the accesses that
        /// close it.
        /// </summary>
        private LoadingForm LoadingForm
        {
            get
            {
                if (loadingForm == null)
                {
                    loadingForm = new LoadingForm();
                }
                if (loadingForm.IsDisposed)
                {
                    loadingForm = new LoadingForm();
                }
                loadingForm.Timer = false;
                return loadingForm;
            }
        }
        /// <summary>
        /// Progress dialog for the final sync when switching off; it is created once per form and
        /// reused by the sync-finished handlers.
        /// </summary>
        SycDataLodingForm sycDataLodingForm = new SycDataLodingForm();

        /// <summary>
        /// True while this form is subscribed to the config adapter's sync-finished events, so
        /// closing the form knows it must unsubscribe.
        /// </summary>
        bool dataSync = false;
        /// <summary>
        /// Receives the new state (true for on, false for off) only after a change has fully
        /// succeeded.
        /// </summary>
        public EditDataSyncListerHandler EditDataSyncLister;

        public AlertSystemSettingDataSyncForm()
        {
            InitializeComponent();
            // Read after InitializeComponent has created controls, when WinForms has its UI
            // synchronization context in place on this thread.
            mSycContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Removes the sync-finished handlers if the form closes while the final switch-off sync is
        /// still pending, so the adapter stops calling into a closed form.
        /// </summary>
        private void AlertSystemSettingDataSyncForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (dataSync)
            {
                GlobalAttributes.ConfigAdapter.SyncFinishedCleanLister -= SyncFinishedCleanLister;
                GlobalAttributes.ConfigAdapter.SyncFinishedNoCleanLister -= SyncFinishedNoCleanLister;
            }
        }

        private void AlertSystemSettingDataSyncForm_Load(object sender, EventArgs e)
        {
            InitForm();
        }

        //初始化窗体
        void InitForm()
        {
            // The closing handler is attached here, not in the designer, so it exists only once
            // the form has loaded.
            this.FormClosing += new FormClosingEventHandler(AlertSystemSettingDataSyncForm_FormClosing);
            // Item (4) is hidden here and never shown again, because the checked-changed handler
            // does not touch it.
            this.lbl_alert4.Visible = false;
            lbl_alert0.ForeColor = lbl_alert1.ForeColor = lbl_alert2.ForeColor = lbl_alert3.ForeColor = lbl_alert4.ForeColor = CommonColor.TextColorWithBreathDarkGray;
            // Centres the save button and places it 30 pixels above the bottom edge; with the
            // designer's 906 x 530 client area and 100 x 30 button it lands at (403, 470).
            int x = (int)((this.ClientRectangle.Width - btn_save.Size.Width) * 0.5);
            int y = this.ClientRectangle.Height - btn_save.Size.Height - 30;
            btn_save.Location = new System.Drawing.Point(x, y);
            this.BackColor = System.Drawing.Color.White;
            // When Enable is false, rb_open stays unchecked and its CheckedChanged never fires, so
            // the warning and password controls keep their designer visibility, which is shown.
            if (RepositoryContainer.Enable)
            {
                rb_open.Checked = true;
            }
            else
            {
                rb_close.Checked = true;
            }
            lbl_alert.Visible = false;
            lbl_alert.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
            tb_password.PasswordChar = '*';
        }

        //点击保存按钮
        private void btn_save_Click(object sender, EventArgs e)
        {
            //如果关闭同步
            if (!rb_open.Checked)
            {
                // Switching off when Enable is already false only shows a notice, and no request
                // is sent.
                if (!RepositoryContainer.Enable)
                {
                    AlertBaseOKForm baseOKForm = new AlertBaseOKForm();
                    baseOKForm.NormalError = "当前已关闭，请不要重复设置";
                    baseOKForm.OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
                    baseOKForm.ShowDialog();
                    return;
                }
                string pwd = tb_password.Text.Trim();
                // An empty or spaces-only entry shows an inline prompt and stops before any
                // request is made.
                if (string.IsNullOrEmpty(tb_password.Text.Trim()))
                {
                    lbl_alert.Visible = true;
                    lbl_alert.Text = "请输入密码";
                    return;
                }
                lbl_alert.Visible = false;
                ResponseLister lister = new ResponseLister();
                lister.ResponseSuccess = ConfirmPasswordSuccess;
                lister.ResponseError = ConfirmPasswordError;
                lister.ResponseFail = ConfirmPasswordFail;
                Dictionary<string, object> parames = new Dictionary<string, object>();
                parames["username"] = GlobalAttributes.Account;
                // The server check receives only the MD5 of the trimmed password.
                parames["password"] = ToolManager.MD5(pwd);
                DetectionClient.GetInstance().ConfirmPassword(parames, lister);
                // Blocks on the modal loading dialog until a posted callback closes it; after a
                // successful check, the login and switch requests run while the dialog is still
                // open.
                LoadingForm.ShowDialog();
            }
            else
            {

                // Switching on when Enable is already true only shows a notice; no password is
                // asked for in this direction.
                if (RepositoryContainer.Enable)
                {
                    AlertBaseOKForm baseOKForm = new AlertBaseOKForm();
                    baseOKForm.NormalError = "当前已开启，请不要重复设置";
                    baseOKForm.OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
                    baseOKForm.ShowDialog();
                    return;
                }

                // The request starts before the modal dialog opens; its replies are posted to the
                // UI context, so they run inside the dialog's message loop.
                LoginAndSetDataSyncSwitch();
                LoadingForm.ShowDialog();

            }
        }

        //设置自动备份开关
        private void LoginAndSetDataSyncSwitch()
        {
            // An empty stored token means a login with the saved account and MD5 password must
            // happen before the switch request; otherwise the switch request is sent at once.
            string token = LocalFileManagerTool.GetToken(1.0f);
            if (string.IsNullOrEmpty(token))
            {
                Dictionary<string, object> parames = new Dictionary<string, object>();
                parames["username"] = GlobalAttributes.Account;
                parames["password"] = GlobalAttributes.Md5Pwd;
                parames["clientVer"] = GlobalAttributes.Version;
                parames["osVersion"] = Environment.OSVersion.ToString();
                parames["uniqueDevice"] = ToolManager.GetHDid();
                parames["is_quick_check"] = 0;
                ResponseLister lister = new ResponseLister();
                lister.ResponseSuccess = LoginSuccess;
                lister.ResponseFail = LoginFail;
                lister.ResponseError = LoginError;
                DetectionClient.GetInstance().Login(parames, lister);
            }
            else
            {
                SetDataSyncSwitch();
            }
        }

        private void LoginFail(Dictionary<string, object> parames)
        {
            // A failure without an error code posts null, which the one-argument LoginError turns
            // into the generic failure dialog.
            mSycContext.Post(LoginError, null);
        }

        private void LoginError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // Posts the error code; Post takes a single-object callback, so this runs the
            // one-argument LoginError on the UI thread.
            mSycContext.Post(LoginError, errorCode);
        }

        /// <summary>
        /// Closes the loading dialog and reports the failure: null shows the generic failure, and
        /// any other value is shown as the response error.
        /// </summary>
        private void LoginError(object state)
        {
            LoadingForm.Close();
            AlertBaseOKForm baseOKForm = new AlertBaseOKForm();
            if (state == null)
            {

                baseOKForm.ResponseFail = true;
            }
            else
            {
                baseOKForm.ResponseError = state.ToString();
            }
            baseOKForm.ShowDialog();
        }

        private void LoginSuccess(object response, Dictionary<string, object> parames)
        {
            string token = DetectionClient.GetInstance().GetToken();
            long? createTime = DetectionClient.GetInstance().GetTokenExpiredTime();

            // The token is saved only when both it and its expiry came back; SetDataSyncSwitch
            // reads the token again through LocalFileManagerTool.GetToken, so it gets the new
            // token only if it was saved here.
            if (!string.IsNullOrEmpty(token) && createTime.HasValue)
            {
                LocalFileManagerTool.SaveToken(token, createTime);
            }
            SetDataSyncSwitch();
        }

        //设置数据自动同步
        private void SetDataSyncSwitch()
        {
            // Sends 1 for on and 0 for off, read from the radio at send time; failures go to the
            // same handlers as a failed login.
            int dataSyncSwitch = rb_open.Checked ? 1 : 0;
            Dictionary<string, object> parames = new Dictionary<string, object>();
            parames["dataSyncSwitch"] = dataSyncSwitch;
            parames["token"] = LocalFileManagerTool.GetToken(1.0f);
            ResponseLister lister = new ResponseLister();
            lister.ResponseSuccess = SetDataSyncSwitchSuccess;
            lister.ResponseFail = LoginFail;
            lister.ResponseError = LoginError;
            DetectionClient.GetInstance().SetDataSyncSwitch(parames, lister);
        }

        private void SetDataSyncSwitchSuccess(object response, Dictionary<string, object> parames)
        {
            // Re-posts to the UI context, where the one-argument overload does the work.
            mSycContext.Post(SetDataSyncSwitchSuccess, parames);
        }
        private void SetDataSyncSwitchSuccess(object state)
        {
            LoadingForm.Close();
            // Reads the radio again instead of the reply parameters, so the branch follows the
            // current selection.
            int dataSyncSwitch = rb_open.Checked ? 1 : 0;
            if (dataSyncSwitch == 1)
            {
                RepositoryContainer.Enable = true;
                RepositoryContainer.SyncNow();
                SetSuccessAlertForm(true);
            }
            else
            {
                lbl_alert.Visible = false;
                // Handlers are attached before SyncNow so a sync that finishes quickly is not
                // missed; Enable stays true until the clean-finish handler clears it.
                GlobalAttributes.ConfigAdapter.SyncFinishedCleanLister += SyncFinishedCleanLister;
                GlobalAttributes.ConfigAdapter.SyncFinishedNoCleanLister += SyncFinishedNoCleanLister;
                RepositoryContainer.SyncNow();
                dataSync = true;
                // The progress dialog shows the last local sync time in the format yyyy-MM-dd
                // HH:mm.
                string time = LocalFileManagerTool.GetLocalFileSycDataTime("yyyy-MM-dd HH:mm");
                sycDataLodingForm.Content = "数据自动同步功能正在关闭…";
                sycDataLodingForm.SycTime = time;
                sycDataLodingForm.ImageTypeEnum = SycDataLodingForm.ImageType.ImageTypeLoding;
                sycDataLodingForm.ShowBottom = false;
                // With no control box, the user cannot close the progress dialog; it closes only
                // from the finish handler or the failure button.
                sycDataLodingForm.ControlBox = false;
                // Skips ShowDialog when the dialog is already visible, because a visible form
                // cannot be shown modally again.
                if (!sycDataLodingForm.Visible)
                {
                    sycDataLodingForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// 设置成功 alertForm
        /// </summary>
        /// <param name="open"></param>
        private void SetSuccessAlertForm(bool open)
        {
            // The listener is told before the success notice is shown, so its update does not wait
            // for the notice to be dismissed.
            if (EditDataSyncLister != null)
            {
                EditDataSyncLister(open);
            }
            AlertBaseOKForm baseOKForm = new AlertBaseOKForm();
            baseOKForm.NormalNoBtnSuccess = "设置成功！";
            baseOKForm.ShowDialog();
        }


        //确认用户名密码是否正常

        private void ConfirmPasswordFail(Dictionary<string, object> parames)
        {
            mSycContext.Post(ConfirmPasswordError, null);
        }

        private void ConfirmPasswordError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            mSycContext.Post(ConfirmPasswordError, errorCode);
        }
        private void ConfirmPasswordError(object state)
        {
            LoadingForm.Close();
            AlertErrorForm(state);
        }
        /// <summary>
        /// Null means the request failed without a code and shows the failure dialog; any error
        /// code is shown inline as a wrong password.
        /// </summary>
        void AlertErrorForm(object state = null)
        {
            if (state == null)
            {
                lbl_alert.Visible = false;
                AlertBaseOKForm baseOKForm = new AlertBaseOKForm();
                baseOKForm.ResponseFail = true;
                baseOKForm.ShowDialog();
            }
            else
            {
                lbl_alert.Visible = true;
                lbl_alert.Text = "登录密码错误！";
            }
        }

        /// <summary>
        /// With the password confirmed, the login and switch step is queued on the UI thread while
        /// the loading dialog stays open.
        /// </summary>
        private void ConfirmPasswordSuccess(object response, Dictionary<string, object> parames)
        {
            this.BeginInvoke(new Action(() =>
            {
                LoginAndSetDataSyncSwitch();
            }));
        }


        private void SyncFinishedCleanLister()
        {
            this.BeginInvoke(new Action(() =>
            {
                // The switch-off is done: later syncs (after switching on again) must not end here.
                GlobalAttributes.ConfigAdapter.SyncFinishedCleanLister -= SyncFinishedCleanLister;
                GlobalAttributes.ConfigAdapter.SyncFinishedNoCleanLister -= SyncFinishedNoCleanLister;
                // Cleared so that FormClosing does not unsubscribe a second time.
                dataSync = false;
                if (sycDataLodingForm.Visible == true)
                {
                    sycDataLodingForm.Close();
                }
                // Enable becomes false only after the user dismisses the success notice, because
                // SetSuccessAlertForm shows it modally.
                SetSuccessAlertForm(false);
                RepositoryContainer.Enable = false;
            }));
        }
        /// <summary>
        /// When the final sync ends without cleaning, the progress dialog switches to an error
        /// state with a quit button wired to BindingFail; the handlers, dataSync and Enable all
        /// stay set.
        /// </summary>
        private void SyncFinishedNoCleanLister()
        {
            this.BeginInvoke(new Action(() =>
            {
                string time = LocalFileManagerTool.GetLocalFileSycDataTime("yyyy-MM-dd HH:mm");

                sycDataLodingForm.ImageTypeEnum = SycDataLodingForm.ImageType.ImageTypeError;
                sycDataLodingForm.Content = "系统设置设置失败！";
                sycDataLodingForm.CancelButtonText = ResourceCulture.GetString("mainFormQuitTitle");
                sycDataLodingForm.ShowBottom = true;
                sycDataLodingForm.SycTime = time;
                sycDataLodingForm.CancelBindingLister = BindingFail;
            }));
        }

        /// <summary>
        /// Runs from the progress dialog's button after a failed switch-off: it closes the dialog
        /// and asks the owner, if any, to close the settings.
        /// </summary>
        private void BindingFail()
        {
            sycDataLodingForm.Close();
            if (CloseSystemSettingLister != null)
            {
                CloseSystemSettingLister();
            }
        }

        //切换选中
        private void rb_open_CheckedChanged(object sender, EventArgs e)
        {
            // Only rb_open is wired to this handler; because the radios are exclusive, rb_open
            // becoming unchecked means off was chosen.
            RadioButton rb = sender as RadioButton;
            if (rb.Checked == false)
            {
                // Choosing off shows the data-loss warning items (1) to (3) and the password box,
                // then focuses the box.
                pl_alert.Visible = lbl_password.Visible = tb_password.Visible = lbl_alert0.Visible = lbl_alert1.Visible = lbl_alert2.Visible = lbl_alert3.Visible = true;
                tb_password.Focus();
            }
            else
            {
                // Choosing on hides the same controls and also the inline error.
                this.pl_alert.Visible = lbl_alert.Visible = lbl_password.Visible = tb_password.Visible = lbl_alert0.Visible = lbl_alert1.Visible = lbl_alert2.Visible = lbl_alert3.Visible = false;
            }
        }

        private void tb_password_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the password box saves as the button does; the null event
            // arguments are never read by btn_save_Click.
            if (e.KeyCode == Keys.Return)
            {
                btn_save_Click(btn_save, null);
            }
        }

        public delegate void CloseSystemSettingListerHandler();
        public CloseSystemSettingListerHandler CloseSystemSettingLister;

        public delegate void EditDataSyncListerHandler(bool open);
    }
}
