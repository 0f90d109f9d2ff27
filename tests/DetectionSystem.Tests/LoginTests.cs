using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DetectionSystem.Views.Login;
using DetectionSystem.Views.MainViews;
using Xunit;

namespace DetectionSystem.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// The local account's login, as the button runs it, replaces the login window by the
        /// main window.
        /// </summary>
        [Fact]
        public void AdminLoginOpensMainForm()
        {
            Exception error = null;
            Form mainForm = null;
            bool loginClosed = false;
            Thread thread = new Thread(() =>
            {
                try
                {
                    LoginForm login = new LoginForm();
                    login.Show();
                    // The account is pre-filled from the settings; the password is typed.
                    ((System.Windows.Forms.Control)typeof(LoginForm).GetField("passwordTextBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(login)).Text = "123456";
                    login.loginButton.PerformClick();
                    Stopwatch watch = Stopwatch.StartNew();
                    while (mainForm == null && watch.Elapsed < TimeSpan.FromSeconds(60))
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                        mainForm = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                    }
                    loginClosed = login.IsDisposed;
                    if (mainForm != null)
                    {
                        mainForm.Close();
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();

            Assert.Null(error);
            Assert.IsType<MainForm>(mainForm);
            Assert.True(loginClosed);
        }

        /// <summary>
        /// A server login stores its account; a changed password goes into that account's own
        /// record, also when its name is the start of an account stored before it.
        /// </summary>
        [Fact]
        public void ChangedPasswordIsStoredInItsOwnAccountRecord()
        {
            System.IO.File.Delete(LocalFileManagerTool.AccountPath);
            string account = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Func<string, string, BasicModule.Account.Model.UserInfoAPIModel> user = (name, pwd) => new BasicModule.Account.Model.UserInfoAPIModel
            {
                UserId = "9", Code = "07", RoleStr = "doctor;", Account = name, PwdMd5 = pwd, Organization = "Org", Department = "Lung", Name = "Li",
            };
            LocalFileManagerTool.WriteAccountToFile(user(account + "x", "md5a"));
            LocalFileManagerTool.WriteAccountToFile(user(account, "md5b"));
            LocalFileManagerTool.WriteAccountToFile(user(account, "md5c"));
            Assert.True(LocalFileManagerTool.VerificationAccount(account + "x", "md5a"));
            Assert.True(LocalFileManagerTool.VerificationAccount(account, "md5c"));
        }
    }
}
