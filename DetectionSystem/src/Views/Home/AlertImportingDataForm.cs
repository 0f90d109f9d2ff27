/*
 * Shows a progress dialog that exports a list of inspection sheets to PDF files in a chosen
 * folder. The export runs on a background task and calls back to the UI thread to log each failure
 * and refresh the counters and progress bar. Closing mid-run asks for confirmation and sets a flag
 * that the worker loop checks between sheets. After the loop finishes, a result is posted through
 * the captured synchronization context, which unlocks closing and shows a summary on full success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BasicModule.Investigation.Model;
using DetectionSystem.Control;
using DetectionSystem.Views.Vendor.Forms;
using DetectionSystem.Views.PatientInfo;
using Tool;

namespace DetectionSystem.Views.Home
{
    public class AlertImportingDataForm : AlertBaseForm
    {
        //同步线程上下文
        private SynchronizationContext mSycContext;
        //文件路径
        private string _filePath;
        //检查日志
        private List<InspectionSheetAPIModel> _inspectionSheets;
        //是否退出
        private bool _isClosed;
        /// <summary>
        /// Becomes true only in ImportDataCallback, so any close before the loop ends goes through
        /// the confirmation prompt.
        /// </summary>
        private bool _canClose;

        public AlertImportingDataForm(string path, List<InspectionSheetAPIModel> inspectionSheets)
        {
            InitializeComponent();
            this.Text = ResourceCulture.GetString("importDataFormDownloadTitle");
            mSycContext = SynchronizationContext.Current;
            _filePath = path;
            _inspectionSheets = inspectionSheets;

            lbl_content.Font = ResourceCulture.GetFont(10.5f);
            rt_content.Font = ResourceCulture.GetFont(10.5f);

            lbl_rate.ForeColor = CommonColor.TextColorWithBreathBlue;
            rt_content.ForeColor = CommonColor.TextColorWithBreathDarkGray;
            rt_content.Font = ResourceCulture.GetFont(10.5f);
            rt_content.ReadOnly = true;

            FormClosing += AlertImportingDataForm_FormClosing;
            // Starts the labels at "0/count", zero failures and 0%, replacing the designer's
            // placeholder text.
            ReloadContentLbl(0, 0, _inspectionSheets.Count);
        }

        private void AlertImportingDataForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_canClose)
            {
                e.Cancel = false;
            }
            else
            {
                // OK stops the export after the current sheet and lets the form close; Cancel
                // keeps the form open and the export running.
                var result = MessageBox.Show(ResourceCulture.GetString("importDataFormStopErrorTitle"),
                    ResourceCulture.GetString("mainFormNoteTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK)
                {
                    _isClosed = true;
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private void AlertImportingDataForm_Load(object sender, EventArgs e)
        {
            // Load is wired in InitializeComponent, so the export starts once, when the form is
            // first shown.
            ImportPDFs();
        }

        private void ImportPDFs()
        {
            new Task(() =>
                {
                    bool isSuccessAll = true;
                    int errorCount = 0;
                    int successCount = 0;
                    int totalCount = _inspectionSheets.Count;
                    for (int i = 0; i < totalCount; i++)
                    {
                        // Returning here also skips the final Post, so ImportDataCallback never
                        // runs for a cancelled export.
                        if (_isClosed)
                        {
                            return;
                        }
                        var model = _inspectionSheets[i];
                        // A null sheet, or one with no inspection items, counts as a failure
                        // without generating a report.
                        if (model == null || model.InspectionItemList == null || model.InspectionItemList.Count == 0)
                        {
                            isSuccessAll = false;
                            Invoke(new Action(() =>
                            {
                                rt_content.Text += ResourceCulture.GetString("") + "\n";
                                // Counters are incremented inside the Invoke delegates. Invoke
                                // blocks until the UI thread has run the delegate, so the worker
                                // sees the new value on the next iteration.
                                ReloadContentLbl(successCount, ++errorCount, totalCount);
                            }));
                        }
                        else
                        {
                            List<int> types = new List<int>();
                            foreach (var item in model.InspectionItemList)
                            {
                                types.Add(item.Type);
                                string name = item.Name;
                            }

                            Invoke(new Action(() =>
                            {
                                new AlertHtmlReportForm(model, false);
                            }));

                            // Each sheet needs two steps to count as a success: an HTML report is
                            // generated, then that HTML file is converted to PDF. A failure in
                            // either step logs the sheet number.
                            if (WebHtmlManager.GetInstance().GenerateReportWebBrowser(model, null))
                            {
                                string htmlfilename = WebHtmlManager.GetInstance().GetHtmlFileName(model);

                                DateTime time = model.ReportTime.ConvertToDateTime();
                                // The twelve digits are a two-digit year, month, day, hour, minute
                                // and second. Combined with IdCard, they give the file name
                                // "IdCard-digits.pdf" inside _filePath.
                                string dd = time.ToString("yyMMddHHmmss");

                                string saveHtmlFilePath = _filePath + "/";
                                saveHtmlFilePath += model.IdCard + "-" + dd + ".pdf";

                                if(!FileTypeConversionManager.GetInstance().HtmlConvertToPdf(htmlfilename, saveHtmlFilePath))
                                {
                                    isSuccessAll = false;
                                    Invoke(new Action(() =>
                                    {
                                        rt_content.Text = rt_content.Text + ResourceCulture.GetString("workLedgerFormSheetNumberTitle") + model.SheetNumber + ResourceCulture.GetString("importDataFormImportErrorTitle") + "\n";
                                        ReloadContentLbl(successCount, ++errorCount, totalCount);
                                    }));
                                }
                                else
                                {
                                    Invoke(new Action(() =>
                                    {
                                        ReloadContentLbl(++successCount, errorCount, totalCount);
                                    }));
                                }
                            }
                            else
                            {
                                isSuccessAll = false;
                                Invoke(new Action(() =>
                                {
                                    rt_content.Text = rt_content.Text + ResourceCulture.GetString("workLedgerFormSheetNumberTitle") + model.SheetNumber + ResourceCulture.GetString("importDataFormImportErrorTitle") + "\n";
                                    ReloadContentLbl(successCount, ++errorCount, totalCount);
                                }));
                            }
                        }
                    }

                    // isSuccessAll is boxed as the Post state and unboxed in ImportDataCallback.
                    mSycContext.Post(ImportDataCallback, isSuccessAll);
                })
                .Start();
        }

        /// <summary>
        /// Runs on the UI thread. When any sheet failed, the accumulated failure log stays in
        /// place; only full success replaces it with the summary message.
        /// </summary>
        private void ImportDataCallback(object state)
        {
            _canClose = true;
            bool isSuccessAll = (bool)state;
            if (isSuccessAll)
            {
                rt_content.Text = ResourceCulture.GetString("importDataFormAllSuccessTitle");
            }
        }

        /// <summary>
        /// Progress counts handled sheets, successes plus failures, against the total, rounded to
        /// two decimals. For example, 1 success and 1 failure out of 4 gives 0.5, which shows as
        /// "50%". A total of 0 gives 0% and avoids division by zero.
        /// </summary>
        private void ReloadContentLbl(int successCount, int errorCount, int totalCount)
        {
            lbl_content.Text = successCount + "/" + totalCount + "   " + ResourceCulture.GetString("importDataFormFailTitle") + ":" + errorCount;
            double rate = totalCount > 0 ? Math.Round(((successCount + errorCount) * 1.0) / totalCount, 2, MidpointRounding.AwayFromZero) : 0;
            int rateInt = (int)(rate * 100);
            lbl_rate.Text = rateInt + "%";
            // rateInt stays between 0 and 100, which matches the progress bar's default range.
            pb_loding.Value = rateInt;
            // Moves the caret to the end and scrolls, so the newest log line stays visible.
            rt_content.SelectionStart = rt_content.TextLength;
            rt_content.ScrollToCaret();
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
        /// Designer layout: a progress bar and percentage label on the top row, the count label
        /// below them, and the read-only log box at the bottom. The constructor later replaces the
        /// fonts, colours and window text set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pb_loding = new System.Windows.Forms.ProgressBar();
            this.lbl_rate = new DALabel();
            this.lbl_content = new DALabel();
            this.rt_content = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // pb_loding
            // 
            this.pb_loding.Location = new System.Drawing.Point(20, 20);

            this.pb_loding.Name = "pb_loding";
            this.pb_loding.Size = new System.Drawing.Size(350, 15);
            this.pb_loding.TabIndex = 0;
            // 
            // lbl_rate
            // 
            this.lbl_rate.AutoSize = true;
            this.lbl_rate.Font = ResourceCulture.GetFont(12f);
            this.lbl_rate.Location = new System.Drawing.Point(376, 20);

            this.lbl_rate.Name = "lbl_rate";
            this.lbl_rate.Size = new System.Drawing.Size(40, 16);
            this.lbl_rate.TabIndex = 1;
            this.lbl_rate.Text = "100%";
            this.lbl_rate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_content
            // 
            this.lbl_content.Font = ResourceCulture.GetFont(12f);
            this.lbl_content.Location = new System.Drawing.Point(20, 51);

            this.lbl_content.Name = "lbl_content";
            this.lbl_content.Size = new System.Drawing.Size(392, 23);
            this.lbl_content.TabIndex = 2;
            this.lbl_content.Text = "0/0   失败：0";
            this.lbl_content.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rt_content
            // 
            this.rt_content.Font = ResourceCulture.GetFont(12f);
            this.rt_content.Location = new System.Drawing.Point(20, 89);

            this.rt_content.Name = "rt_content";
            this.rt_content.Size = new System.Drawing.Size(392, 101);
            this.rt_content.TabIndex = 3;
            this.rt_content.Text = "";
            // 
            // AlertImportingDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 206);
            this.Controls.Add(this.rt_content);
            this.Controls.Add(this.lbl_content);
            this.Controls.Add(this.lbl_rate);
            this.Controls.Add(this.pb_loding);
            this.Name = "AlertImportingDataForm";
            this.Text = "下载中";
            this.Title = "下载中";
            this.Load += new System.EventHandler(this.AlertImportingDataForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar pb_loding;
        private DetectionSystem.Control.DALabel lbl_rate;
        private DetectionSystem.Control.DALabel lbl_content;
        private System.Windows.Forms.RichTextBox rt_content;
    }
}
