/*
 * Shows the result of a patient batch-import check and then, after confirmation, uploads the
 * checked records and reports each outcome. The constructor fills the counters and the log from
 * the caller's check, and it blocks the next step when the check found problems. The first
 * sureButton click resets the view and starts a background task. That task sends the records one
 * by one through DetectionClient and hands each result to the UI thread with Invoke. The isClosing
 * flag is shared by the close paths and that task, and it stops the loop between records. Reaching
 * the last record fires ImportPatientsSuccessLister.
 */
using BasicModule;
using BasicModule.Patient.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Security.AccessControl;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Activation;
using System.Threading.Tasks;
using DetectionSystem.Control;
using DetectionSystem.Views.Vendor.Forms;
using System.Windows.Forms;

namespace DetectionSystem.Views.Account
{
    /// <summary>
    /// Two-phase import dialog: it first shows the pre-check counts and log, and after confirmation
    /// it uploads each record on a background task and updates the counts and log live.
    /// </summary>
    public class AlertImportPatientBaseInfoForm : AlertBaseForm
    {
        /// <summary>
        /// Completion callback with no arguments. It is raised on the UI thread, inside the Invoke
        /// for the last record, and only when an upload reaches that record.
        /// </summary>
        public delegate void ImportPatientsSuccessListerHandler();
        /// <summary>
        /// May stay null. The upload checks for null before calling it.
        /// </summary>
        public ImportPatientsSuccessListerHandler ImportPatientsSuccessLister;

        /// <summary>
        /// Records are uploaded in list order, and position i is shown to the user as row i + 2.
        /// </summary>
        public List<BasicModule.Patient.Model.PatientAPIModel> importPatientInfoList;
        /// <summary>
        /// Set on the UI thread by the close paths. The upload task reads it after each record's
        /// upload call.
        /// </summary>
        bool isClosing = false;
        /// <summary>
        /// The constructor does not copy its parameters of the same names into these fields. They
        /// change only inside the upload's Invoke, and FormClosing compares their sum with
        /// totalCount.
        /// </summary>
        int successCount = 0; int errorCount = 0;
        /// <summary>
        /// totalCount keeps the constructor's total. _type picks whether the confirm click starts
        /// the real upload (0) or an empty task.
        /// </summary>
        int totalCount = 0; int _type=0;

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private TableLayoutPanel tableLayoutPanel1;
        private DALabel title1Label;
        private DALabel totalcountLabel;
        private DALabel title2Label;
        private DALabel successCountLabel;
        private DALabel title3Label;
        private DALabel errorCountLabel;
        private RichTextBox contentRtb;
        private TableLayoutPanel tableLayoutPanel2;
        private DALabel alertLabel;
        private OtherSystem.DAButton sureButton;

        /// <summary>
        /// Builds only the designer layout. The labels keep their placeholder text and FormClosing
        /// is not hooked, so only instances made with the other constructor get the quit prompt.
        /// </summary>
        public AlertImportPatientBaseInfoForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The counts and detail come from the caller's pre-check. importPatientInfoList holds the
        /// records uploaded once the user confirms.
        /// </summary>
        public AlertImportPatientBaseInfoForm(String detail, int successCount, int errorCount, int totalCount, List<BasicModule.Patient.Model.PatientAPIModel> importPatientInfoList, int type)
        {
            InitializeComponent();
            this.FormClosing += AlertImportPatientBaseInfoForm_FormClosing;
            _type = type;
            // Runs after InitializeComponent, so this title replaces the designer's Title value.
            Title = ResourceCulture.GetString("patientManagerFormBatchImportTitle");
            this.title1Label.Text = ResourceCulture.GetString("imporPatientTotalImportCountTitle") + ":";
            this.title2Label.Text = ResourceCulture.GetString("imporPatientCanImportTitle") + ":";
            this.title3Label.Text = ResourceCulture.GetString("imporPatientCannotImportTitle") + ":";
            this.alertLabel.Text = ResourceCulture.GetString("importDataFormCheckTitle"); 
            // These 10.5 sizes replace the 12 sizes set in InitializeComponent, so they must come
            // after that call.
            this.title1Label.Font = ResourceCulture.GetFont(10.5f);
            this.title2Label.Font = ResourceCulture.GetFont(10.5f);
            this.title3Label.Font = ResourceCulture.GetFont(10.5f);
            this.alertLabel.Font = ResourceCulture.GetFont(10.5f);

            this.totalcountLabel.Font = ResourceCulture.GetFont(10.5f);
            this.successCountLabel.Font = ResourceCulture.GetFont(10.5f);
            this.errorCountLabel.Font = ResourceCulture.GetFont(10.5f);
            this.contentRtb.Font = ResourceCulture.GetFont(10.5f);
            this.sureButton.Font = ResourceCulture.GetFont(10.5f);
            this.totalcountLabel.Text = totalCount+"";
            this.errorCountLabel.Text = errorCount+"";
            this.successCountLabel.Text = successCount+ "";
            this.contentRtb.Text = detail;
            // The list is kept by reference, so the upload later writes its timestamps onto the
            // caller's own objects.
            this.importPatientInfoList = importPatientInfoList;
            this.totalCount = totalCount;
            contentRtb.BackColor =Color.White;
            
            // 静态颜色值设置
            this.totalcountLabel.ForeColor = this.successCountLabel.ForeColor = CommonColor.MainColorWithJaldeVexBlue;
            this.errorCountLabel.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
            // This leaves a 20px margin on each side of the log inside panel3.
            contentRtb.Size = new Size(this.panel3.Width - 40, panel3.Height);
            // With panel3's designer size of 584 by 151, the log above becomes 544 by 151 and sits
            // at x = 20 instead of the designer's x = 26.
            contentRtb.Location = new Point(20, 0);
            panel2.BackColor = CommonColor.BackgroupColorWithMainColor;
            alertLabel.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
            alertLabel.Visible = false;
            this.contentRtb.ReadOnly = true;
            this.sureButton.Text = ResourceCulture.GetString("imporPatientNextTitle");
            // Moving to the upload step is blocked when any row failed the check or no row can be
            // imported.
            if (errorCount != 0 || successCount==0)
            {
                // For example, a check with 10 passing rows and 1 failing row, or with 0 passing
                // rows, leaves the button disabled. The dialog can then only be closed.
                alertLabel.Visible = true;
                sureButton.Enabled = false;
                sureButton.BackColor = CommonColor.ButtonColorWithBreathDarkGray;
            }

            // Starts the view at the end of the detail text, the same way TextChanged does after
            // each upload line.
            contentRtb.SelectionStart = contentRtb.TextLength;
            contentRtb.ScrollToCaret();
        }

        /// <summary>
        /// Prompts only during the upload phase while rows are unfinished. For example, with
        /// totalCount 10 and 4 successes plus 2 errors so far, 6 differs from 10, so the user must
        /// confirm before the close goes ahead.
        /// </summary>
        void AlertImportPatientBaseInfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The button text doubles as the phase flag. It only equals the "sure" text after the
            // upload has started. The quit prompt appears only while some rows are still
            // unprocessed.
            if (this.sureButton.Text.Equals(ResourceCulture.GetString("qcDataListFormSureTitle")) && totalCount != successCount + errorCount)
            {
                DialogResult dialogResult = MessageBox.Show(ResourceCulture.GetString("imporPatientImportQuitAlertTitle"), ResourceCulture.GetString("imporPatientErrorInfoTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.OK)
                {
                    // This flag is what makes the background loop stop. It is set only when the
                    // close actually goes ahead.
                    this.isClosing = true;
                    e.Cancel = false;
                }
                else
                {
                    // Cancelling keeps the form open and leaves isClosing false, so the upload
                    // keeps going.
                    e.Cancel = true;
                }
            }
            else
            {
                // Before the upload starts, or once the finished rows add up to totalCount,
                // closing needs no confirmation.
                this.isClosing = true;
                e.Cancel = false;
            }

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
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ClosedOK_Click(object sender, EventArgs e)
        {
            // Set the flag before disposing so the upload loop returns instead of invoking on a
            // disposed form.
            this.isClosing = true;
            this.Dispose();
        }

        /// <summary>
        /// Each append in the upload reassigns the whole Text, which raises this event once per
        /// record.
        /// </summary>
        void contentRtb_TextChanged(object sender, EventArgs e)
        {
            // Keep the log scrolled to the last line after every append.
            this.contentRtb.SelectionStart = this.contentRtb.TextLength;
            this.contentRtb.ScrollToCaret();
        }

        /// <summary>
        /// The first click comes from the check phase, switches the dialog to the upload phase and
        /// starts the upload. Later clicks take the first branch.
        /// </summary>
        void sureButton_Click(object sender, EventArgs e)
        {
            // In the upload phase the button only closes the dialog. It is re-enabled after the
            // last row.
            if (this.sureButton.Text.Equals(ResourceCulture.GetString("qcDataListFormSureTitle")))
            {
                this.Close();
            }
            else
            {
                contentRtb.Text = "";
                // The counters are cleared first so that they show progress from zero.
                successCountLabel.Text = errorCountLabel.Text = totalcountLabel.Text = "0";
                sureButton.Enabled = false;
                sureButton.BackColor = CommonColor.ButtonColorWithBreathDarkGray;
                // This text switch marks the upload phase for FormClosing and later clicks.
                sureButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
                title1Label.Text = ResourceCulture.GetString("imporPatientCanImportTitle") + ":";
                title2Label.Text = ResourceCulture.GetString("imporPatientImportSuccessTitle") + ":";
                title3Label.Text = ResourceCulture.GetString("imporPatientImportErrorTitle") + ":";

                // The total now shows the list length, which is taken directly from the list
                // rather than from totalCount.
                totalcountLabel.Text = importPatientInfoList.Count+"";
                // This local counter is only changed inside Invoke, so only the UI thread touches
                // it.
                int errorCount = 0;
                // The task is only built here. Nothing runs until one of the two tasks is started
                // below.
                Task task1 = new Task(() =>
                {
                    // Records go out one after another, because each Invoke waits for the UI
                    // update before the next upload begins.
                    for (int i = 0; i < importPatientInfoList.Count; i++)
                    {
                        BasicModule.Patient.Model.PatientAPIModel info = this.importPatientInfoList[i];
                        // The client's result replaces this initial 1 before it is read.
                        int state = 1;
                        // Both timestamps are stamped per record just before its upload, not once
                        // for the batch.
                        info.UpdateTime = Tool.ToolManager.ConvertToTimeStamp(System.DateTime.Now);
                        info.CreateTime = Tool.ToolManager.ConvertToTimeStamp(System.DateTime.Now);
                        // Runs on the task's thread and returns an int that is compared with
                        // Result values below.
                        state = BasicModule.DetectionClient.GetInstance().AddSyncPatientRecord(info);
                        // The check comes after the upload call, so a record already being sent
                        // still completes. Returning here skips the Invoke on a closing form.
                        if (this.isClosing)
                        {
                            // After this return no more rows are sent or logged. The counters keep
                            // the values from the last finished row.
                            return;
                        }
                        // Invoke blocks until the lambda finishes, so the captured i still holds
                        // this iteration's value when the lambda reads it.
                        this.Invoke(new Action(() =>
                        {
                            // The reported row number is offset by two. The first record (i = 0)
                            // is logged as row 2.
                            int index = i + 2;
                            // Any non-success state counts as an error, including PatientIsExist.
                            if (state != (int)Result.SUCCESS)
                            {
                                errorCount++;
                            }

                            this.errorCountLabel.Text = errorCount+"";
                            // Successes are rows processed so far minus errors. For example, i = 4
                            // means 5 rows are done, and with 2 errors that gives 3.
                            this.successCountLabel.Text = (i - errorCount + 1)+"";
                            // Mirror the counts into fields so FormClosing can tell whether all
                            // rows are done.
                            this.errorCount = errorCount;
                            this.successCount = i - errorCount + 1;

                            // A state other than these three still raises errorCount above but
                            // adds no log line.
                            if (state == (int)Result.PatientIsExist)
                            {
                                this.contentRtb.Text += ResourceCulture.GetString("imporPatientNumberTitle") + index + " " + ResourceCulture.GetString("imporPatientRowTitle") + " " + this.importPatientInfoList[i].Name + " " + ResourceCulture.GetString("imporPatientPatientHasExistTitle") + "\n";
                            }
                            else if (state == (int)Result.FAIL)
                            {
                                this.contentRtb.Text += ResourceCulture.GetString("imporPatientNumberTitle") + index + " " + ResourceCulture.GetString("imporPatientRowTitle") + " " + this.importPatientInfoList[i].Name + " " + ResourceCulture.GetString("imporPatientSystemErrorTitle") + "\n";
                            }
                            else if (state == (int)Result.SUCCESS)
                            {
                                this.contentRtb.Text += ResourceCulture.GetString("imporPatientNumberTitle") + index + " " + ResourceCulture.GetString("imporPatientRowTitle") + " " + this.importPatientInfoList[i].Name + " " + ResourceCulture.GetString("imporPatientImportSuccessTitle") + "\n";
                            }
                            // Only the last row re-enables the button and fires the completion
                            // callback. If the loop stops early, neither happens.
                            if (i == this.importPatientInfoList.Count - 1)
                            {
                                // The finish text is appended without a trailing newline.
                                this.contentRtb.Text += ResourceCulture.GetString("imporPatientImportFinishTitle");
                                sureButton.Enabled = true;
                                sureButton.BackColor = CommonColor.MainColorWithJaldeVexBlue;
                                // The listener runs on the UI thread, inside the Invoke, before
                                // the upload task ends.
                                if (this.ImportPatientsSuccessLister != null) {
                                    this.ImportPatientsSuccessLister();

                                }
                            }
                        }));
                    }
                });

                Task task2 = new Task(() => { { } });
                // Only type 0 runs the upload. Any other type starts a task that does nothing, so
                // the counts stay at zero.
                if (_type == 0)
                {
                    task1.Start();
                }
                else {
                    task2.Start();
                }
               
            }

        }

        /// <summary>
        /// 高亮显示
        /// </summary>
        /// <param name="control"> 控件 </param>
        /// <param name="key"> 要匹配的关键字 </param>
        private void HilightRichText(RichTextBox control, string key)
        {
            int index = control.SelectionStart;     // 当前光标位置
            int length = control.SelectionLength;   // 当前选中文本长度

            int begin = 0;
            // Walks the log line by line. Lines that do not contain key get their selection
            // colored red.
            foreach (string item in control.Text.Split('\n'))
            {
                // The walk stops at the first empty piece, including the one after a trailing
                // newline, so the lines after it are left as they are.
                if (string.IsNullOrEmpty(item)) return;

                begin += item.Length + "\n".Length;     // begin 为下一行的起始位置
                if (item.Contains(key) == false)
                {
                    control.Select(begin, item.Length);
                    control.SelectionColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Builds a 584 by 251 layout. panel1 is docked at the top, 50 high, and holds the three
        /// title and count pairs. panel2 is docked at the bottom, 50 high, and holds the alert and
        /// the 120-wide button between 10-pixel rows. panel3 fills the 151-pixel middle with the
        /// log, and it is added to Controls first so that its Fill docking takes the space the
        /// other two panels leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.title1Label = new DALabel();
            this.totalcountLabel = new DALabel();
            this.title2Label = new DALabel();
            this.successCountLabel = new DALabel();
            this.title3Label = new DALabel();
            this.errorCountLabel = new DALabel();
            this.panel2 = new Panel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.alertLabel = new DALabel();
            this.sureButton = new OtherSystem.DAButton();
            this.panel3 = new Panel();
            this.contentRtb = new RichTextBox();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(584, 50);
            this.panel1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 8;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 21F));
            this.tableLayoutPanel1.Controls.Add(this.title1Label, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.totalcountLabel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.title2Label, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.successCountLabel, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.title3Label, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.errorCountLabel, 6, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(584, 50);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // title1Label
            // 
            this.title1Label.Dock = DockStyle.Fill;
            this.title1Label.Font = ResourceCulture.GetFont(12F);
            this.title1Label.Location = new Point(23, 0);
            this.title1Label.Name = "title1Label";
            this.title1Label.Size = new Size(94, 50);
            this.title1Label.TabIndex = 0;
            this.title1Label.Text = "daLabel1";
            this.title1Label.TextAlign = ContentAlignment.MiddleRight;
            // 
            // totalcountLabel
            // 
            this.totalcountLabel.Dock = DockStyle.Fill;
            this.totalcountLabel.Font = ResourceCulture.GetFont(12F);
            this.totalcountLabel.Location = new Point(123, 0);
            this.totalcountLabel.Name = "totalcountLabel";
            this.totalcountLabel.Size = new Size(75, 50);
            this.totalcountLabel.TabIndex = 1;
            this.totalcountLabel.Text = "daLabel2";
            this.totalcountLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // title2Label
            // 
            this.title2Label.Dock = DockStyle.Fill;
            this.title2Label.Font = ResourceCulture.GetFont(12F);
            this.title2Label.Location = new Point(204, 0);
            this.title2Label.Name = "title2Label";
            this.title2Label.Size = new Size(94, 50);
            this.title2Label.TabIndex = 2;
            this.title2Label.Text = "daLabel3";
            this.title2Label.TextAlign = ContentAlignment.MiddleRight;
            // 
            // successCountLabel
            // 
            this.successCountLabel.Dock = DockStyle.Fill;
            this.successCountLabel.Font = ResourceCulture.GetFont(12F);
            this.successCountLabel.Location = new Point(304, 0);
            this.successCountLabel.Name = "successCountLabel";
            this.successCountLabel.Size = new Size(75, 50);
            this.successCountLabel.TabIndex = 3;
            this.successCountLabel.Text = "daLabel4";
            this.successCountLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // title3Label
            // 
            this.title3Label.Dock = DockStyle.Fill;
            this.title3Label.Font = ResourceCulture.GetFont(12F);
            this.title3Label.Location = new Point(385, 0);
            this.title3Label.Name = "title3Label";
            this.title3Label.Size = new Size(94, 50);
            this.title3Label.TabIndex = 4;
            this.title3Label.Text = "daLabel5";
            this.title3Label.TextAlign = ContentAlignment.MiddleRight;
            // 
            // errorCountLabel
            // 
            this.errorCountLabel.Dock = DockStyle.Fill;
            this.errorCountLabel.Font = ResourceCulture.GetFont(12F);
            this.errorCountLabel.Location = new Point(485, 0);
            this.errorCountLabel.Name = "errorCountLabel";
            this.errorCountLabel.Size = new Size(75, 50);
            this.errorCountLabel.TabIndex = 5;
            this.errorCountLabel.Text = "daLabel6";
            this.errorCountLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tableLayoutPanel2);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 201);
            this.panel2.Margin = new Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(584, 50);
            this.panel2.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 5;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.alertLabel, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.sureButton, 2, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Margin = new Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanel2.Size = new Size(584, 50);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // alertLabel
            // 
            this.alertLabel.Dock = DockStyle.Fill;
            this.alertLabel.Font = ResourceCulture.GetFont(12F);
            this.alertLabel.Location = new Point(23, 10);
            this.alertLabel.Name = "alertLabel";
            this.alertLabel.Size = new Size(206, 30);
            this.alertLabel.TabIndex = 0;
            this.alertLabel.Text = "请核对信息后再导入！";
            this.alertLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // sureButton
            // 
            this.sureButton.BackColor = Color.FromArgb(0, 141, 255);
            this.sureButton.Dock = DockStyle.Fill;
            this.sureButton.FlatAppearance.BorderSize = 0;
            this.sureButton.FlatStyle = FlatStyle.Flat;
            this.sureButton.Font = ResourceCulture.GetFont(12F);
            this.sureButton.ForeColor = Color.White;
            this.sureButton.Location = new Point(232, 10);
            this.sureButton.Margin = new Padding(0);
            this.sureButton.Name = "sureButton";
            this.sureButton.Size = new Size(120, 30);
            this.sureButton.TabIndex = 1;
            this.sureButton.Text = "daButton1";
            this.sureButton.UseVisualStyleBackColor = false;
            this.sureButton.Click += new EventHandler(this.sureButton_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.contentRtb);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 50);
            this.panel3.Margin = new Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(584, 151);
            this.panel3.TabIndex = 2;
            // 
            // contentRtb
            // 
            this.contentRtb.Font = ResourceCulture.GetFont(12F);
            this.contentRtb.Location = new Point(26, 0);
            this.contentRtb.Name = "contentRtb";
            this.contentRtb.Size = new Size(558, 151);
            this.contentRtb.TabIndex = 0;
            this.contentRtb.Text = "";
            this.contentRtb.TextChanged += new EventHandler(this.contentRtb_TextChanged);
            // 
            // AlertImportPatientBaseInfoForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(584, 251);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "AlertImportPatientBaseInfoForm";
            this.Text = "AlertImportPatientBaseInfoForm";
            this.Title = "AlertImportPatientBaseInfoForm";
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
