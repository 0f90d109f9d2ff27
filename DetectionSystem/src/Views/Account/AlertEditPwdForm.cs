/*
 * Lets a signed-in user change the account password. The OK click checks the three boxes and gets
 * a token, logging in again first when none is stored locally. It then sends the old and new
 * password through ToolManager.MD5 to DetectionClient.ChangePassword and shows a modal LoadingForm
 * while it waits. Server callbacks arrive through ResponseLister handlers, which post back through
 * the context captured at construction and close the spinner. They then either show a message in
 * alertLabel or store the new password and raise EditPwdSuccess.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DetectionSystem.Control;
using BasicModule;
using Tool;
using System.Text.RegularExpressions;
using System.Threading;
using DetectionSystem.Views.Vendor.Forms;

namespace DetectionSystem.Views.Account
{
    public partial class AlertEditPwdForm : AlertBaseForm
    {
        public delegate void EditPwdSuccessHandler();
        /// <summary>
        /// Raised once, after the new password has been written to GlobalAttributes, the local file
        /// and the config adapter; when null, nothing is notified.
        /// </summary>
        public EditPwdSuccessHandler EditPwdSuccess;

        /// <summary>
        /// Every server callback posts through this context, so the handlers that read and change
        /// controls run on the thread that built the form, whichever thread the response arrives
        /// on.
        /// </summary>
        SynchronizationContext mSycContext;
        LoadingForm loadingForm;
        /// <summary>
        /// Keeps a spinner that has only been closed, since closing a modal form does not dispose
        /// it, but replaces a disposed one, which cannot be shown again.
        /// </summary>
        LoadingForm LoadingForm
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
                return loadingForm;
            }
        }

        public AlertEditPwdForm()
        {
            InitializeComponent();

            this.Title = "修改密码";
            // The designer leaves SecureTextEntry off and Placeholder null; both are set here, and
            // the click handler also compares against these placeholders to detect unfilled boxes.
            oldPwdTextBox.SecureTextEntry = true;
            newPwdTextBox.SecureTextEntry = true;
            newPwdTextBox.Placeholder = "请输入6-20位含数字或字母的新密码";
            newRepeatPwdTextBox.SecureTextEntry = true;
            newRepeatPwdTextBox.Placeholder = "请重新输入新密码";
            // Captured here, so the form has to be built on a thread with a
            // SynchronizationContext; otherwise every later Post call has a null target.
            mSycContext = SynchronizationContext.Current;
        }

        #region Event
        private void AlertEditPwdForm_Load(object sender, EventArgs e)
        {

        }

        #endregion

        #region sureButton_Click
        private void sureButton_Click(object sender, EventArgs e)
        {
            string newpwd = this.newPwdTextBox.Text.Trim();
            string oldpwd = this.oldPwdTextBox.Text.Trim();
            string repeatP = this.newRepeatPwdTextBox.Text.Trim();
            // The label is made visible up front so each early return leaves its message showing;
            // it is hidden again only once every check passes.
            this.alertLabel.Visible = true;

            // Checks run in a fixed order (unfilled, mismatch, format) and the first failure wins.
            // The old box counts as unfilled when empty, the new and repeat boxes when their
            // trimmed text equals their placeholder.
            if (oldpwd == "" || newpwd == this.newPwdTextBox.Placeholder || repeatP == newRepeatPwdTextBox.Placeholder)
            {
                this.alertLabel.Text = "请填写完整";
                return;
            }
            else if (newpwd != repeatP)
            {
                this.alertLabel.Text = "两次输入的新密码不一样";
                return;
            }
            else if (!MatchPassword(oldpwd) || !MatchPassword(newpwd) || !MatchPassword(repeatP))
            {
                this.alertLabel.Text = "请输入6-20位含数字或字母的密码";
                return;
            }
            else
            {
                this.alertLabel.Visible = false;

                string savedToken = LocalFileManagerTool.GetToken(1);
                if (string.IsNullOrEmpty(savedToken))
                {
                    Dictionary<string, object> parames = new Dictionary<string, object>();
                    // The login reuses the stored account and the stored Md5Pwd, not anything
                    // typed into this form.
                    parames["username"] = GlobalAttributes.Account;
                    parames["password"] = GlobalAttributes.Md5Pwd;
                    parames["clientVer"] = GlobalAttributes.Version;
                    parames["osVersion"] = Environment.OSVersion.ToString();
                    parames["uniqueDevice"] = ToolManager.GetHDid();
                    parames["is_quick_check"] = 0;

                    ResponseLister lister = new ResponseLister();
                    lister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(LoginSuccess);
                    // Login errors and failures share the change-password handlers, so they also
                    // close the spinner and show the same messages.
                    lister.ResponseError = new ResponseLister.ResponseErrorHandler(ChangePasswordError);
                    lister.ResponseFail = new ResponseLister.ResponseFailHandler(ChangePasswordFail);
                    DetectionClient.GetInstance().Login(parames, lister);

                    // ShowDialog blocks here until a callback closes the spinner; the request was
                    // started first, so a reply may come before the form appears, which
                    // LoadingForm.Close allows for.
                    LoadingForm.ShowDialog();

                    return;
                }

                // With a stored token the request goes out directly, again before the spinner is
                // shown.
                ChangePwd();
                LoadingForm.ShowDialog();
            }
        }

        private void LoginSuccess(object response, Dictionary<string, object> parames)
        {
            // The token is saved only when both it and its expiry are present; ChangePwd reads the
            // token back from local storage in either case.
            string savedToken = DetectionClient.GetInstance().GetToken();
            long? tokenExpired = DetectionClient.GetInstance().GetTokenExpiredTime();
            if (!string.IsNullOrEmpty(savedToken) && tokenExpired.HasValue)
            {
                LocalFileManagerTool.SaveToken(savedToken, tokenExpired);
            }

            // ChangePwd reads the text boxes, so it is posted to the form's thread instead of
            // running on the login callback's thread.
            mSycContext.Post(state => ChangePwd(), null);
        }
        private void ChangePwd()
        {
            string newpwd = this.newPwdTextBox.Text.Trim();
            string oldpwd = this.oldPwdTextBox.Text.Trim();
            string repeatP = this.newRepeatPwdTextBox.Text.Trim();


            // Read from local storage, which picks up the token LoginSuccess has just saved.
            string token = LocalFileManagerTool.GetToken(1);

            ResponseLister lister = new ResponseLister();
            lister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(ChangePasswordSuccess);
            lister.ResponseError = new ResponseLister.ResponseErrorHandler(ChangePasswordError);
            lister.ResponseFail = new ResponseLister.ResponseFailHandler(ChangePasswordFail);

            Dictionary<string, object> dict = new Dictionary<string, object>();
            // The trimmed text, the same text that was checked, goes through ToolManager.MD5
            // before it is sent.
            dict["oldPassword"] = ToolManager.MD5(oldpwd);
            dict["newPassword"] = ToolManager.MD5(newpwd);
            dict["token"] = token;

            DetectionClient.GetInstance().ChangePassword(dict, lister);


        }


        ///<summary>
        ///检查password是否符合要求
        ///要求: 6-20位大小字母或数字组成
        ///</summary>
        ///<param name="pwd"></param>
        ///<returns></returns>
        private bool MatchPassword(string pwd)
        {
            // The pattern is anchored, so the whole string must be 6 to 20 ASCII letters or
            // digits; an empty string or any space fails.
            Regex nameRegex = new Regex("^[a-zA-Z0-9]{6,20}$");
            return nameRegex.IsMatch(pwd);
        }

        #endregion

        #region ChangePasswordError
        private void ChangePasswordError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // Only the error code is passed on as the post state; the message and parameters are
            // dropped.
            mSycContext.Post(ChangePasswordError, errorCode);
        }
        void ChangePasswordError(object state)
        {
            LoadingForm.Close();

            string errorCode = state.ToString();

            // The form stays open in every branch. "10007" shows the wrong-old-password text,
            // "10000" the localized system-error text, and any other code asks the user to press
            // OK and submit again.
            if (errorCode == "10007")
            {
                this.alertLabel.Visible = true;
                this.alertLabel.Text = "原密码错误，请重新输入。";
            }

            else if (errorCode == "10000")
            {
                this.alertLabel.Visible = true;
                this.alertLabel.Text = ResourceCulture.GetString("loginFormLoginErrorTypeSystemError");
            }
            else
            {
                this.alertLabel.Visible = true;
                this.alertLabel.Text = "提交失败，请点击确定按钮重新提交";
            }
        }

        #endregion

        #region ChangePasswordFail
        private void ChangePasswordFail()
        {
            // Posted with no state; the overload that takes the state closes the spinner and shows
            // the network-error text.
            mSycContext.Post(ChangePasswordFail, null);
        }

        void ChangePasswordFail(object state)
        {
            LoadingForm.Close();

            this.alertLabel.Visible = true;
            this.alertLabel.Text = "网络错误，请稍后重试。";
        }

        #endregion

        #region ChangePasswordSuccess


        private void ChangePasswordSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(ChangePasswordSuccess, null);
        }

        void ChangePasswordSuccess(object state)
        {
            // Closing the spinner ends the modal loop started in sureButton_Click; this form then
            // closes as well.
            LoadingForm.Close();
            this.Close();

            // Md5Pwd is set first because the local file and config adapter calls below both read
            // it.
            GlobalAttributes.Md5Pwd = ToolManager.MD5(newPwdTextBox.Text.Trim());

            LocalFileManagerTool.EditLocalAccountPwd(GlobalAttributes.Md5Pwd);
            GlobalAttributes.ConfigAdapter.UpdatePwd(GlobalAttributes.Account, GlobalAttributes.Md5Pwd);

            if (this.EditPwdSuccess != null)
            {
                EditPwdSuccess();
            }
        }

        #endregion

    }
}
