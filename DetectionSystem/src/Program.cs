/*
 * Starts the desktop client, allowing one running copy per executable path. If another process
 * with the same name and main module file exists, Main only restores and raises that window.
 * Otherwise it sets browser emulation and grants an account read and write rights on the page
 * folder. It then hooks UI-thread and non-UI-thread exception handlers and runs the message loop
 * on a context that opens with the login form. Every unhandled-exception path logs, shows an error
 * box and ends the process with exit code 0.
 */
using System;
using System.Windows.Forms;
using BasicModule;
using Tool;
using System.Diagnostics;
using DetectionSystem.Views.Login;
using System.Security.AccessControl;
using System.Threading;
using System.Security.Principal;
using System.IO;
using System.Runtime.InteropServices;
using BasicModule.Investigation.Model;

namespace DetectionSystem
{
    internal static class Program
    {
        #region 函数声明
        //导入SetForegroundWindow 
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        #endregion

        #region 常量声明
        //声明常量
        private const int WS_SHOWNORMAL = 1;
        #endregion

        /// <summary>
        /// Shared context whose initial main form is the login form; being internal static, other
        /// code in the assembly can reach it, and Application.Run keeps the message loop alive
        /// until it exits.
        /// </summary>
        internal static ApplicationContext context = new ApplicationContext(new LoginForm());

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Process instance = RunningInstance();
            if (instance == null)
            {
                #region 正常初始化程序
                // Failures here, from browser emulation or the folder ACL change (such as no right
                // to edit the folder's permissions or a missing folder), are only written to the
                // console, and startup goes on.
                try
                {
                    IEVersion.BrowserEmulationSet();

                    string folderPath = DetectionClient.GetInstance().PageBasePath;
                    string user = "Administrator";
                    string rights = "RW";

                    //赋值权限
                    AddDirectorySecurity(folderPath, user, rights);
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }
                //捕捉全局异常
                try
                {
                    // 处理UI线程异常
                    Application.ThreadException += Application_ThreadException;
                    // 处理非UI线程异常
                    AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                    Application.EnableVisualStyles();
                    // Blocks until the context exits. UI-thread exceptions normally go to
                    // Application_ThreadException; this catch takes whatever still escapes Run.
                    Application.Run(context);
                }
                catch (Exception ex)
                {

                    string str = "出现应用程序未处理的异常：" + DateTime.Now + "\r\n";
                    String str1 = String.Format(str + "异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n",
                    ex.GetType().Name, ex.Message, ex.StackTrace);
                    ToolManager.WriteLog(str1);
                    MessageBox.Show("发生错误，请查看程序日志！", ResourceCulture.GetString("loginFormLoginErrorTypeSystemError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(0);
                }
            #endregion
            }
            else
            {
                HandleRunningInstance(instance);
            }
        }

        static void WriteErrorMg(String errorMg)
        {
            TemplateAPIModel model = new TemplateAPIModel();
            model.Content = errorMg;
            model.Type = 5;// error api type 
            DetectionClient.GetInstance().AddTemplate(model, new ResponseLister());
        }

        /// <summary>
        /// Handles exceptions raised on the UI thread. It logs type, message and stack trace, tells
        /// the user to check the log, then exits with code 0 rather than resuming the message loop.
        /// </summary>
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            string errorMsg;
            string str = "出现应用程序未处理的异常：" + DateTime.Now + "\r\n";
            Exception error = e.Exception;
            if (error != null)
            {
                errorMsg = string.Format(str + "异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n",
                error.GetType().Name, error.Message, error.StackTrace);
            }
            else
            {
                errorMsg = string.Format("应用程序线程错误:{0}", e);
            }
            ToolManager.WriteLog(errorMsg);
            MessageBox.Show("发生错误，请查看程序日志！", ResourceCulture.GetString("loginFormLoginErrorTypeSystemError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            Environment.Exit(0);
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; then 'as' gives null and the fallback
            // message formats the event args instead.
            Exception error = e.ExceptionObject as Exception;
            string str = "出现应用程序未处理的异常：" + DateTime.Now + "\r\n";
            string errorMsg = error != null
                ? string.Format(str + "Application UnhandledException:{0};\n\r堆栈信息:{1}", error.Message, error.StackTrace)
                : string.Format("Application UnhandledError:{0}", e);
            ToolManager.WriteLog(errorMsg);
            MessageBox.Show("发生错误，请查看程序日志！", ResourceCulture.GetString("loginFormLoginErrorTypeSystemError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            Environment.Exit(0);
        }

        /// <summary>
        /// Returns the first other process with the same process name and main module path, or
        /// null. The Id check stops the current process from matching itself; a same-named program
        /// started from another folder does not count.
        /// </summary>
        public static Process RunningInstance()
        {
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processesByName = Process.GetProcessesByName(currentProcess.ProcessName);
            foreach (Process process in processesByName)
            {
                try
                {
                    if ((process.Id != currentProcess.Id) &&
                        (process.MainModule.FileName == currentProcess.MainModule.FileName))
                    {
                        return process;
                    }
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // A process whose modules cannot be read is not counted as this copy.
                }
            }
            return null;
        }

        public static void HandleRunningInstance(Process instance)
        {
            // user32 exists only on Windows; elsewhere this copy just exits.
            try
            {
                // WS_SHOWNORMAL (1) restores the window from minimized or maximized before it is
                // brought to the foreground.
                ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL);
                SetForegroundWindow(instance.MainWindowHandle);
            }
            catch (DllNotFoundException)
            {
            }
        }


        /// <summary>
        /// Adds an Allow rule for Account on folder FileName, with rights taken from letters in
        /// UserRights (R Read, C ChangePermissions, F FullControl, W Write). Letters are found by
        /// substring, so order and repeats do not matter. Matching is case-sensitive, and a string
        /// with none of them yields no rights.
        /// </summary>
        public static void AddDirectorySecurity(string FileName, string Account, string UserRights)
        {
            FileSystemRights Rights = new FileSystemRights();

            if (UserRights.IndexOf("R") >= 0)
            {
                Rights = Rights | FileSystemRights.Read;
            }
            if (UserRights.IndexOf("C") >= 0)
            {
                Rights = Rights | FileSystemRights.ChangePermissions;
            }
            if (UserRights.IndexOf("F") >= 0)
            {
                Rights = Rights | FileSystemRights.FullControl;
            }
            if (UserRights.IndexOf("W") >= 0)
            {
                Rights = Rights | FileSystemRights.Write;
            }

            bool hasModified = false;

            //创建一个目录对象
            DirectoryInfo dir = new DirectoryInfo(FileName);

            //获得该文件或目录的访问控制列表
            DirectorySecurity dSecurity = dir.GetAccessControl();

            //设定文件ACL继承
            InheritanceFlags inherits = InheritanceFlags.None;
            // Container and object inheritance with no propagation flags make the rule apply to
            // the folder itself and pass down to its subfolders and files.
            inherits = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;

            //添加ACL条目
            FileSystemAccessRule dFileSystemAccessRule = new
                FileSystemAccessRule(Account, Rights,
                inherits, PropagationFlags.None, AccessControlType.Allow);
            // Add merges these rights into an existing Allow rule for the same account and flags
            // rather than adding a duplicate; nothing changes on disk until SetAccessControl
            // writes the list back.
            dSecurity.ModifyAccessRule(AccessControlModification.Add,
                dFileSystemAccessRule, out hasModified);

            //写回文件或目录的访问控制列表    
            dir.SetAccessControl(dSecurity);
        }
    }
}
