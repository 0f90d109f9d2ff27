/*
 * Downloads an installer from the version model's URL into the startup folder, shows its name,
 * version, size and progress, then launches it and exits the process. The constructor prepares the
 * URL and the labels, and the Load handler starts a background task that streams the response to
 * disk in 1024-byte chunks. The task posts the size, byte count and percent through the
 * synchronization context captured in the constructor, so SetProg, SetProgValue and SetLabel
 * update controls on the UI thread. Closing the form sets a flag that the loop checks on every
 * chunk.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using DetectionSystem.Views.Vendor.Forms;
using DetectionSystem.Control;
using BasicModule;

namespace DetectionSystem.Views.Account
{
    public class AlertDownloadForm : AlertBaseForm
    {
        /// <summary>
        /// Captured on the UI thread in the constructor; the background task posts every control
        /// update through it.
        /// </summary>
        SynchronizationContext mSycContext;
        /// <summary>
        /// Written by the download task and read by SetLabel, which formats this field rather than
        /// its posted argument.
        /// </summary>
        float percent;
        /// <summary>
        /// Any existing file here is deleted in the constructor and recreated by the download.
        /// </summary>
        private string DrivesName = System.Windows.Forms.Application.StartupPath + "\\setup.exe";
        private string DiverUrl;
        private System.Threading.CancellationTokenSource tokenSource = new System.Threading.CancellationTokenSource();
        private Task task;

        private System.ComponentModel.IContainer components = null;
        private DALabel nameTitleLbl;
        private DALabel versionTitleLbl;
        private DALabel sizeTitleLbl;
        private DALabel nameLabel;
        private DALabel versionLabel;
        private DALabel sizeLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private DALabel rateLabel;

        public AlertDownloadForm()
        {
            InitializeComponent();
            this.Title = "下载";
            mSycContext = SynchronizationContext.Current;
            // Without a version model, an error dialog is shown and DiverUrl stays unset; Load
            // repeats this check before starting the task.
            if (DetectionClient.GetInstance().GetVersionModel() == null)
            {
                AlertBaseOKForm alert = new AlertBaseOKForm() { NormalNoBtnError = ResourceCulture.GetString("loginFormLoginErrorTypeSystemError") };
                alert.ShowDialog();
                return;
            }
            DiverUrl = DetectionClient.GetInstance().GetVersionModel().DownloadUrl;
            if (File.Exists(DrivesName))
            {
                File.Delete(DrivesName);
            }
            // The name shown is the text after the last slash, e.g. a URL ending in
            // "/pkg/setup.exe" shows "setup.exe".
            string[] urlName = DiverUrl.Split('/');
            nameLabel.Text = urlName[urlName.Length-1];
            versionLabel.Text = "V"+DetectionClient.GetInstance().GetVersionModel().CurrentVersion;
            sizeLabel.Text = "未知";
            this.FormClosing += new FormClosingEventHandler(AlertDownloadForm_FormClosing);
        }
        /// <summary>
        /// Set by FormClosing; the download loop then returns early, so no installer is launched.
        /// </summary>
        private bool isClosing = false;
        private void AlertDownloadForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            isClosing = true;
        }

        private void AlertDownloadForm_Load(object sender, EventArgs e)
        {
            CancellationToken cancellationToken = tokenSource.Token; 
            task = new Task(() => 
            { 
                try 
                { 
                    //文件的下载地址 
                    string url =DiverUrl ; 
                    //下载文件保存到本地的路径 
                    string path = DrivesName; 
                    percent = 0; 
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url); 
                    //打开网络资源 
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse(); 
                    //获取资源文件的总大小 
                    long totalBytes = response.ContentLength; 

                    //设置进度条的最大值 
                    mSycContext.Post(SetProg, totalBytes); 

                    //创建输入流 
                    Stream st = response.GetResponseStream(); 
                    //创建输出流 
                    Stream so = new FileStream(path, FileMode.Create); 
                    long totalDownloadedByte = 0; 
                    //创建缓冲区 
                    byte[] by = new byte[1024]; 
                    // Read returns 0 only at the end of the stream, which ends the loop; each
                    // partial read is written with its actual length osize.
                    int osize = st.Read(by, 0, by.Length); 
                    while (osize > 0) 
                    { 
                        if (isClosing) 
                        { 
                            return; 
                        } 
                        totalDownloadedByte = osize + totalDownloadedByte; 
                        Application.DoEvents();
                        so.Write(by, 0, osize); 
                        //设置进度条的当前值 
                        mSycContext.Post(SetProgValue, totalDownloadedByte); 

                        osize = st.Read(by, 0, by.Length); 

                        // The percent uses the running total, e.g. 512000 of 1024000 bytes gives
                        // 50.
                        percent = (float)totalDownloadedByte / (float)totalBytes * 100; 
                        mSycContext.Post(SetLabel, percent); 

                        Application.DoEvents();

                    } 
                    so.Close(); 
                    st.Close(); 

                    // Runs only after both streams are closed; the whole process then exits.
                    Process.Start(DrivesName); 
                    Environment.Exit(Environment.ExitCode); 
                } 
                catch (Exception ex) 
                { 
                    // Shows the error on the UI thread and exits the process only when no such
                    // alert is already showing.
                    this.Invoke(new Action(() =>
                    {
                        if (!AlertBaseOKForm.isShow)
                        {
                            AlertBaseOKForm alert = new AlertBaseOKForm() { NormalNoBtnError = "系统错误！\n" + ex.Message };
                            alert.ShowDialog();
                            Environment.Exit(0);
                        }
                        return;
                    }));
                } 
            }); 
            //直接调用Task的构造函数，然后调用Task.Start()方法启动Task。 
            if (DetectionClient.GetInstance().GetVersionModel() != null)
            {
                task.Start();
            }
        }
        
        //修改进度条 
        private void SetProgValue(Object state) 
        { 
            long totalDownloadedByte = (long)state; 
            progressBar.Value = (int)totalDownloadedByte; 
        } 
        //修改显示百分比控件 
        private void SetLabel(Object state) 
        { 
            // Two decimals, e.g. 37.5 becomes "37.50%".
            rateLabel.Text = String.Format("{0:N2}", percent) + "%"; 
        } 
        //设置进度条控件的最大值 
        private void SetProg(Object state) 
        { 
            long totalBytes = (long)state; 
            progressBar.Maximum = (int)totalBytes; 
            //修改大小文本 
            sizeLabel.Text = (totalBytes / 1024f / 1024f).ToString("0.00") + "M"; 
        } 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rateLabel = new DALabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.sizeLabel = new DALabel();
            this.versionLabel = new DALabel();
            this.nameLabel = new DALabel();
            this.sizeTitleLbl = new DALabel();
            this.versionTitleLbl = new DALabel();
            this.nameTitleLbl = new DALabel();
            this.SuspendLayout();
            // 
            // rateLabel
            // 
            this.rateLabel.Font = ResourceCulture.GetFont(12f);
            this.rateLabel.Location = new System.Drawing.Point(20, 175);
            this.rateLabel.Name = "rateLabel";
            this.rateLabel.Size = new System.Drawing.Size(294, 12);
            this.rateLabel.TabIndex = 7;
            this.rateLabel.Text = "0%";
            this.rateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(20, 150);
            this.progressBar.Margin = new System.Windows.Forms.Padding(0);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(294, 23);
            this.progressBar.TabIndex = 6;
            // 
            // sizeLabel
            // 
            this.sizeLabel.AutoSize = true;
            this.sizeLabel.Font = ResourceCulture.GetFont(12f);
            this.sizeLabel.Location = new System.Drawing.Point(80, 84);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new System.Drawing.Size(40, 16);
            this.sizeLabel.TabIndex = 5;
            this.sizeLabel.Text = "未知";
            this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // versionLabel
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.Font = ResourceCulture.GetFont(12f);
            this.versionLabel.Location = new System.Drawing.Point(80, 52);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(56, 16);
            this.versionLabel.TabIndex = 4;
            this.versionLabel.Text = "v1.0.0";
            this.versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Font = ResourceCulture.GetFont(12f);
            this.nameLabel.Location = new System.Drawing.Point(80, 20);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(40, 16);
            this.nameLabel.TabIndex = 3;
            this.nameLabel.Text = "未知";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // sizeTitleLbl
            // 
            this.sizeTitleLbl.AutoSize = true;
            this.sizeTitleLbl.Font = ResourceCulture.GetFont(12f);
            this.sizeTitleLbl.Location = new System.Drawing.Point(20, 84);
            this.sizeTitleLbl.Name = "sizeTitleLbl";
            this.sizeTitleLbl.Size = new System.Drawing.Size(72, 16);
            this.sizeTitleLbl.TabIndex = 2;
            this.sizeTitleLbl.Text = "大  小：";
            this.sizeTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // versionTitleLbl
            // 
            this.versionTitleLbl.AutoSize = true;
            this.versionTitleLbl.Font = ResourceCulture.GetFont(12f);
            this.versionTitleLbl.Location = new System.Drawing.Point(20, 52);
            this.versionTitleLbl.Name = "versionTitleLbl";
            this.versionTitleLbl.Size = new System.Drawing.Size(72, 16);
            this.versionTitleLbl.TabIndex = 1;
            this.versionTitleLbl.Text = "版本号：";
            this.versionTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nameTitleLbl
            // 
            this.nameTitleLbl.AutoSize = true;
            this.nameTitleLbl.Font = ResourceCulture.GetFont(12f);
            this.nameTitleLbl.Location = new System.Drawing.Point(20, 20);
            this.nameTitleLbl.Name = "nameTitleLbl";
            this.nameTitleLbl.Size = new System.Drawing.Size(72, 16);
            this.nameTitleLbl.TabIndex = 0;
            this.nameTitleLbl.Text = "文件名：";
            this.nameTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AlertDownloadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(334, 241);
            this.Controls.Add(this.rateLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.sizeTitleLbl);
            this.Controls.Add(this.versionTitleLbl);
            this.Controls.Add(this.nameTitleLbl);
            this.Name = "AlertDownloadForm";
            this.Load += new System.EventHandler(this.AlertDownloadForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
