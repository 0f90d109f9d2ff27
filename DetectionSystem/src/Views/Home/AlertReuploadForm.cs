/*
 * Fetches the inspection sheets whose result upload failed, checks that each has a report file in
 * the configured folder and format, and sends each one again through
 * DetectionClient.UploadThirdData, counting successes and failures on screen. Network callbacks
 * only queue work: the loading dialog is closed with BeginInvoke and results are Posted to
 * mSycContext, so counters and controls are touched only on the thread that built the form.
 * ReloadForm redraws the counts, progress bar and percentage after every outcome. Clicking
 * reupload resets the counters and repeats the whole flow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace DetectionSystem.Views.Home
{
    public partial class AlertReuploadForm : Vendor.Forms.AlertBaseForm
    {
        /// <summary>
        /// Read in the constructor, so it is the context of the thread that builds the form; every
        /// result handler is Posted here before it reads or changes counters and controls.
        /// </summary>
        private System.Threading.SynchronizationContext mSycContext;

        Vendor.Forms.LoadingForm loadingForm;
        /// <summary>
        /// A new loading dialog is made when none exists or the last one was disposed, so each run
        /// can show it again; Timer is set to false on every access, not only on creation.
        /// </summary>
        private Vendor.Forms.LoadingForm LoadingForm
        {
            get
            {
                if (loadingForm == null)
                {
                    loadingForm = new Vendor.Forms.LoadingForm();
                }
                if (loadingForm.IsDisposed)
                {

                    loadingForm = new Vendor.Forms.LoadingForm();
                }

                loadingForm.Timer = false;
                return loadingForm;
            }
        }


        /// <summary>
        /// _totalCount is set only when a query returns at least one sheet, and ReloadForm divides
        /// by it, so ReloadForm must only run after a non-empty list has been loaded.
        /// </summary>
        private int _totalCount = 0;
        private int _successCount = 0;
        private int _failCount = 0;

        /// <summary>
        /// Raised by btn_close_Click just before the form closes, so the owner can react to the
        /// dialog being dismissed.
        /// </summary>
        public delegate void CloseFormActionListerHandler();
        public CloseFormActionListerHandler CloseFormActionLister;

        public AlertReuploadForm()
        {
            this.InitializeComponent();
            // Captured after InitializeComponent has created the controls, so Current is the
            // context of the UI thread.
            mSycContext = System.Threading.SynchronizationContext.Current;
        }

        private void AlertReuploadForm_Load(object sender, EventArgs e)
        {
            // InitForm sets the title, colours and read-only log before the first query is sent.
            this.InitForm();
            this.LoadFailUploadInspectionSheet();
        }


        //从数据库中获取重传肺功能数据
        private void LoadFailUploadInspectionSheet()
        {
            //获取重传肺功能数据成功回调
            ResponseLister responseLister = new ResponseLister();
            {
                // The two-argument overload of LoadFailUploadInspectionSheet is chosen by its
                // signature. On error or fail the loading dialog is only closed, with no message,
                // and the counts stay as they were.
                responseLister.ResponseSuccess += this.LoadFailUploadInspectionSheet;
                responseLister.ResponseError += (code, msg, p) => this.BeginInvoke(new Action(() => this.LoadingForm.Close()));
                responseLister.ResponseFail += (p) => this.BeginInvoke(new Action(() => this.LoadingForm.Close()));
            };

            Dictionary<string, object> parames = new Dictionary<string, object>
            {
                { "state", 2}
            };
            // The request is sent first; the modal ShowDialog below then blocks this method and
            // the rest of the UI until one of the callbacks closes the loading dialog.
            BasicModule.DetectionClient.GetInstance().LoadFailUploadInspectionSheet(parames, responseLister);

            this.LoadingForm.ShowDialog();
        }

        //获取重传肺功能数据成功回调
        private void LoadFailUploadInspectionSheet(object response, Dictionary<string, object> parames)
        {
            // Closing is queued to the UI thread because this callback may run elsewhere; the list
            // itself is handed on separately through Post.
            this.BeginInvoke(new Action(() =>
            {
                this.LoadingForm.Close();     //关闭加载窗口
            }));

            // Post takes the single-argument overload, with the response as its state object.
            mSycContext.Post(LoadFailUploadInspectionSheet, response);
        }

        //获取重传肺功能数据成功回调
        private void LoadFailUploadInspectionSheet(object state)
        {
            // The as-cast yields null for any other response type; then, as for an empty list,
            // nothing is counted, shown or re-enabled.
            List<BasicModule.Investigation.Model.InspectionSheetAPIModel> inspectionSheetList = state as List<BasicModule.Investigation.Model.InspectionSheetAPIModel>;
            //查看是否有数据
            if (inspectionSheetList != null && inspectionSheetList.Count > 0)
            {
                // The progress bar range is 0 to the sheet count, so ReloadForm can set Value to
                // the number of sheets already counted.
                this._totalCount = inspectionSheetList.Count;
                this.pb_loading.Minimum = 0;
                this.pb_loading.Maximum = this._totalCount;
                this.lbl_total_count.Text = this._totalCount.ToString();

                #region             //图片路径，文件的保存格式，文件类型
                string err;
                // A config read error stops here, before the buttons are disabled.
                BasicModule.Config config = BasicModule.ConfigManager.Getstance().GetLocalConfigs(out err);
                if (!string.IsNullOrEmpty(err))
                {
                    this.AlertErrorForm(err);
                    return;
                }
                // Processing continues only with an output interface, a non-empty save path and
                // one of the three file-based report types; every other case falls through to the
                // config error dialog below.
                if (config.OutputInterface != null)
                {
                    if (!string.IsNullOrEmpty(config.OutputInterface.ReportSavePath))
                    {
                        if ((config.OutputInterface.ReportTypeEnum == BasicModule.ReportType.DirDocFile ||
                            config.OutputInterface.ReportTypeEnum == BasicModule.ReportType.PdfFile ||
                            config.OutputInterface.ReportTypeEnum == BasicModule.ReportType.WordFile))
                        {
                            string basePath = config.OutputInterface.ReportSavePath;
                            // The extension is the ReportType text with a leading dot, so a
                            // ReportType of "pdf" would give ".pdf".
                            string fileExtensionName = "." + config.OutputInterface.ReportType;
                            //禁用表单关闭按钮
                            FormManager.GetInstance().SetBorderButtonDisenabled(this.btn_close);
                            //禁用重传按钮
                            FormManager.GetInstance().SetDAButtonDisenabled(this.btn_reupload);
                            //判断路径权限
                            err = Tool.ToolManager.JudgeFilePath(basePath);
                            // Only the close button is turned back on here, so the dialog can
                            // still be dismissed after the path check fails.
                            if (!string.IsNullOrEmpty(err))
                            {
                                FormManager.GetInstance().SetBorderButtonEnabled(this.btn_close);
                                this.AlertErrorForm(err);
                                return;
                            }
                            // Each sheet is either counted as failed at once or handed to
                            // UploadThirdData, whose result is Posted back to this same thread and
                            // so is handled only after this loop has returned.
                            foreach (BasicModule.Investigation.Model.InspectionSheetAPIModel inspectionSheet in inspectionSheetList)
                            {
                                BasicModule.Investigation.Model.InspectionSheetAPIModel.SheetBasicInfoAPIModel sheetBasicInfo = inspectionSheet.SheetBasicInfo;
                                // A sheet without basic info is counted and logged by its sheet
                                // number, and no upload is sent for it.
                                if (sheetBasicInfo == null)
                                {
                                    this._failCount++;
                                    this.ReloadForm();
                                    this.rtb_content.Text += "检查单号：" + inspectionSheet.SheetNumber + "  失败原因：系统错误，该检查单无基本信息！\n";
                                    continue;
                                }
                                //文件路径
                                string filePath = BasicModule.CommonManager.GetInstance().GetFilePath(basePath, inspectionSheet, fileExtensionName);
                                //判断文件是否存在
                                if (System.IO.File.Exists(filePath))
                                {
                                    // Only the file's existence gates the upload; the built path
                                    // is not passed on.
                                    this.UploadThirdData(inspectionSheet);
                                }
                                else
                                {
                                    this._failCount++;
                                    this.ReloadForm();
                                    this.rtb_content.Text += "申请单号：" + sheetBasicInfo.ApplySheetNumber + "  失败原因：没有找到肺功能报告文件！\n";
                                    continue;
                                }

                            }
                            // Returning here skips the config error dialog that follows the nested
                            // checks.
                            return;
                        }
                    }
                }
                //显示配置错误界面
                this.AlertErrorForm("配置文件错误");
                #endregion
            }
        }

        //上传第三方报告
        private void UploadThirdData(BasicModule.Investigation.Model.InspectionSheetAPIModel inspectionSheet)
        {
            #region 获取参数
            //检查流程选择的FVC数据列表
            List<BasicModule.Investigation.Model.FvcPfmRecordAPIModel> checkFvcPfmRecordListI = null;
            //检查流程选择的MVVCURVE数据列表
            List<BasicModule.Investigation.Model.MvvRawPfmRecordAPIModel> checkMvvRawPfmRecordList = null;
            //检查流程选择的VC数据列表
            List<BasicModule.Investigation.Model.VcRawPfmRecordAPIModel> checkVcRawPfmRecordList = null;
            // The three lists are filled through ref; the MVV and VC lists go into the before data
            // list further down.
            WebHtmlManager.GetInstance().GetAllSelectedPfmData(ref checkFvcPfmRecordListI, ref checkMvvRawPfmRecordList, ref checkVcRawPfmRecordList, inspectionSheet);

            //检查流程选择用药前FVC数据列表
            List<BasicModule.Investigation.Model.FvcPfmRecordAPIModel> checkFvcPfmRecordListI1 = new List<BasicModule.Investigation.Model.FvcPfmRecordAPIModel>();
            //检查流程选择用药后FVC数据列表
            List<BasicModule.Investigation.Model.FvcPfmRecordAPIModel> checkFvcPfmRecordListI2 = new List<BasicModule.Investigation.Model.FvcPfmRecordAPIModel>();
            // The two new, empty lists are filled in place with the sheet's FVC records, split
            // into before and after medication.
            PfmRecordTool.RefInspectionSheetFvcPfmRecordList(inspectionSheet, checkFvcPfmRecordListI1, checkFvcPfmRecordListI2, 1);

            //检查单的fvc检查结果
            BasicModule.Investigation.Model.InspectionSheetAPIModel.FvcInspectionResultAPIModel fvcInspectionResultI1 = null;
            BasicModule.Investigation.Model.InspectionSheetAPIModel.FvcInspectionResultAPIModel fvcInspectionResultI2 = null;
            // Both results are filled through ref; the second one feeds the after best-value
            // dictionary.
            PfmRecordTool.RefInspectionSheetFvcResult(inspectionSheet, ref fvcInspectionResultI1, ref fvcInspectionResultI2);

            //检查单 编辑后最佳值Dict
            Dictionary<string, string> beforeBestDict = WebHtmlManager.GetInstance().GetBeforeBestDict(inspectionSheet, null);       //检查单 编辑后最佳值Dict
            Dictionary<string, string> afterBestDict = WebHtmlManager.GetInstance().GetAfterBestDict(inspectionSheet, fvcInspectionResultI2, null);   //检查单 编辑后最佳值Dict

            //检查单的数据列表
            List<Dictionary<string, string>> beforeDataDictList = WebHtmlManager.GetInstance().GetBeforeDataDictList(checkFvcPfmRecordListI1, checkMvvRawPfmRecordList, checkVcRawPfmRecordList, null);
            List<Dictionary<string, string>> afterDataDictList = WebHtmlManager.GetInstance().GetAfterDataDictList(checkFvcPfmRecordListI2, null);

            //预计值
            Dictionary<string, string> predictedDict = WebHtmlManager.GetInstance().GetPredicatedDict(inspectionSheet);
            //lln数据
            Dictionary<string, string> llnDict = WebHtmlManager.GetInstance().GetLLNDict(inspectionSheet);

            //获取最佳值%
            Dictionary<string, string> afterBestPerPredicateDict = WebHtmlManager.GetInstance().GetBestPerPredicateDict(afterBestDict, predictedDict);
            //预计最佳值
            Dictionary<string, string> beforeBestPerPredicateDict = WebHtmlManager.GetInstance().GetBestPerPredicateDict(beforeBestDict, predictedDict);
            #endregion

            //回调
            ResponseLister responseLister = new ResponseLister();
            {
                // These handlers may be called off the UI thread, so each only wraps its data and
                // Posts it to mSycContext.
                responseLister.ResponseSuccess += this.UploadThirdDataSuccess;
                responseLister.ResponseError += this.UploadThirdDataError;
                responseLister.ResponseFail += this.UploadThirdDataFail;
            };

            // UploadThirdDataError reads the "inspectionSheet" entry back from the parames it
            // receives, so that key must stay. In bestDict and bestPpreDict the before dictionary
            // comes first and the after one second.
            Dictionary<string, object> parames = new Dictionary<string, object>
            {
                { "lln", llnDict},
                { "inspectionSheet", inspectionSheet},
                { "unitDict", PfmRecordTool.GetUnitDict()},
                { "datasDict",
                    new Dictionary<string, List<Dictionary<string, string>>>{
                        { "before", beforeDataDictList },
                        { "after", afterDataDictList },
                    }
                },
                { "preDict", predictedDict},
                { "bestDict",
                    new List<Dictionary<string, string>>{
                        beforeBestDict, afterBestDict
                    }
                },
                { "bestPpreDict",
                    new List<Dictionary<string, string>>{
                        beforeBestPerPredicateDict, afterBestPerPredicateDict
                    }
                }
            };
            // The call returns without waiting; each sheet's outcome is counted later in exactly
            // one of the three handlers above.
            BasicModule.DetectionClient.GetInstance().UploadThirdData(parames, responseLister);
        }

        //上传第三方报告
        private void UploadThirdDataSuccess(Object response, Dictionary<string, object> parames)
        {
            // Passes the response as state so the single-argument overload runs on the UI thread.
            mSycContext.Post(this.UploadThirdDataSuccess, response);
        }

        //上传第三方报告
        private void UploadThirdDataSuccess(object state)
        {
            // The only place a success is counted; ReloadForm then re-enables the buttons if this
            // was the last outstanding sheet.
            this._successCount++;
            this.ReloadForm();
        }

        //上传第三方报告
        private void UploadThirdDataError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // State 0 marks an error reported by the server; UploadThirdDataFail sends state 1 to
            // the same UI handler, and the handler chooses its message from this value.
            Dictionary<string, object> result = new Dictionary<string, object>{
                { "state", 0},
                { "value", parames}
            };
            mSycContext.Post(this.UploadThirdDataError, result);
        }

        //上传第三方报告
        private void UploadThirdDataFail(Dictionary<string, object> parames)
        {
            Dictionary<string, object> result = new Dictionary<string, object>{
                { "state", 1},
                { "value", parames}
            };
            mSycContext.Post(this.UploadThirdDataError, result);
        }

        //上传第三方报告
        private void UploadThirdDataError(object state)
        {

            // The failure is counted and drawn before the message is built, so the counts update
            // even if the log text cannot be written.
            this._failCount++;
            this.ReloadForm();

            Dictionary<string, object> result = state as Dictionary<string, object>;
            Dictionary<string, object> parames = result["value"] as Dictionary<string, object>;
            string errorMg;
            // State 1 gets a fixed network message; state 0 asks the client for its last query
            // error.
            if (int.Parse(result["state"].ToString()) == 1)
            {
                errorMg = "网络连接失败或找不到报告上传接口";
            }
            else
            {
                errorMg = BasicModule.DetectionClient.GetInstance().GetQueryErrorMg();
            }
            BasicModule.Investigation.Model.InspectionSheetAPIModel inspectionSheet = parames["inspectionSheet"] as BasicModule.Investigation.Model.InspectionSheetAPIModel;
            BasicModule.Investigation.Model.InspectionSheetAPIModel.SheetBasicInfoAPIModel sheetBasicInfo = inspectionSheet.SheetBasicInfo;
            if (sheetBasicInfo == null)
            {
                this.rtb_content.Text += "检查单号：" + inspectionSheet.SheetNumber + "  失败原因：系统错误，该检查单无基本信息！\n";
            }
            else
            {
                this.rtb_content.Text += "申请单号：" + inspectionSheet.SheetNumber + "  失败原因：" + errorMg + "\n";
            }
        }


        //重置数据
        private void ReloadForm()
        {
            this.lbl_fail_count.Text = this._failCount.ToString();
            this.lbl_success_count.Text = this._successCount.ToString();
            this.pb_loading.Value = this._failCount + this._successCount;
            // Integer division rounds down: 1 of 3 done gives 100 / 3 = 33%, and 2 of 3 gives 66%.
            this.lbl_current_per.Text = ((_failCount + _successCount) * 100 / _totalCount).ToString() + "%";

            // The close and re-upload buttons are enabled again only once every sheet has been
            // counted as a success or a failure.
            if (this._totalCount == this._failCount + this._successCount)
            {
                this.lbl_current_per.Text = "100%";
                //启用表单关闭按钮
                FormManager.GetInstance().SetBorderButtonEnabled(this.btn_close);
                FormManager.GetInstance().SetDAButtonEnabled(this.btn_reupload);
            }
        }

        /// <summary>
        /// 弹出错误界面
        /// </summary>
        /// <param name="error"></param>
        private void AlertErrorForm(string error)
        {
            // A modal OK dialog; its button text comes from the resource key, and this method
            // returns only after it is dismissed.
            Vendor.Forms.AlertBaseOKForm form = new Vendor.Forms.AlertBaseOKForm
            {
                NormalError = error,
                OKButton = { Text = ResourceCulture.GetString("qcDataListFormSureTitle") }
            };
            form.ShowDialog();
        }


        /// <summary>
        /// 初始化控件数据
        /// </summary>
        private void InitForm()
        {
            //标题文本
            this.Title = "肺功能检查结果一键重传";

            //成功数和总数
            this.lbl_success_count.ForeColor = this.lbl_total_count.ForeColor = CommonColor.TextColorWithBreathBlue;
            //失败数
            this.lbl_fail_count.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
            //备注1和2
            this.lbl_note1.ForeColor = this.lbl_note2.ForeColor = CommonColor.TextColorWithBreathDarkGray;
            // Without the title-bar close box, btn_close is the only way out, and it stays
            // disabled while an upload run is in progress.
            this.ControlBox = false;

            // The log is read-only, so it can only be changed by the += appends in this class.
            this.rtb_content.ReadOnly = true;
        }

        private void btn_reupload_Click(object sender, EventArgs e)
        {
            // _totalCount and its label are not reset here; they are replaced only when the new
            // query returns at least one sheet.
            this.lbl_current_per.Text = "0%";
            this.lbl_success_count.Text = this.lbl_fail_count.Text = "0";
            this.pb_loading.Value = 0;
            // The sheets whose upload still fails are loaded and sent again.
            this._successCount = this._failCount = 0;
            this.rtb_content.Text = "";
            this.LoadFailUploadInspectionSheet();
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            // The delegate field is public and may have no subscriber, hence the null check before
            // it is called.
            if (this.CloseFormActionLister != null)
            {
                this.CloseFormActionLister();
            }
            this.Close();
        }

        private void rtb_content_TextChanged(object sender, EventArgs e)
        {
            // Each += on Text replaces the whole text and raises TextChanged, so the caret is
            // moved to the end and scrolled into view to keep the newest line visible.
            this.rtb_content.SelectionStart = this.rtb_content.TextLength;
            this.rtb_content.ScrollToCaret();
        }
    }
}
