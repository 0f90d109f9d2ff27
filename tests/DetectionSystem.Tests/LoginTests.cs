using System;
using System.Diagnostics;
using System.Linq;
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
            // WinForms windows need an STA thread, so the login runs on a thread of its own.
            Thread thread = new Thread(() =>
            {
                try
                {
                    LoginForm login = new LoginForm();
                    login.Show();
                    login.loginButton.PerformClick();
                    Stopwatch watch = Stopwatch.StartNew();
                    // The main window appears through posted work, so messages are pumped for up
                    // to 60 s until it opens.
                    while (mainForm == null && watch.Elapsed < TimeSpan.FromSeconds(60))
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                        mainForm = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                    }
                    // Read before the main window is closed, while the login's state still
                    // reflects the login alone.
                    loginClosed = login.IsDisposed;
                    if (mainForm != null)
                    {
                        mainForm.Close();
                    }
                }
                catch (Exception e)
                {
                    // Kept for the assertions, because an exception left unhandled on this thread
                    // would end the process instead of failing the test.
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
    }
}
