/*
 * Shows one patient's inspection sheets in a grid, filters them by report state and, for some
 * roles, by a second grading combo, and swaps the form's content for a detail form or an empty
 * message. The constructor sets the headers, starts an asynchronous load with success, error and
 * fail callbacks, and then blocks in a modal loading dialog. Each callback posts to the captured
 * UI context, which closes that dialog and either fills the grid or shows the empty view.
 * `_AllInspectionSheetList` holds every loaded sheet; `_inspectionSheetList` holds the filtered
 * sheets, and `dgv_content_CellClick` looks up the clicked row's sheet in it by row index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BasicModule;
using BasicModule.Investigation.Model;
using DetectionSystem.Control;
using BasicModule.Patient.Model;
using DetectionSystem.Views.Vendor.Forms;
using DetectionSystem.Views.PatientInfo;
using Tool;
using System.Threading;

namespace DetectionSystem.Views.InspectionRecords
{
    public partial class InspectionRecordsListForm : Form
    {

        /// <summary>
        /// Kept so the UI-thread success handler can fetch the records again by `Patient.Id`.
        /// </summary>
        private PatientAPIModel Patient;

        /// <summary>
        /// Raised only through `DeleteInspectionSuccess`, when an embedded screening form reports a
        /// deletion; the owner of this form subscribes.
        /// </summary>
        public delegate void DeleteInspectionHandler();
        public DeleteInspectionHandler DeleteInspection;

        /// <summary>
        /// Captured in the constructor after `InitializeComponent` has created controls on the
        /// calling thread; every network callback posts its UI work here.
        /// </summary>
        private SynchronizationContext mSycContext;

        /// <summary>
        /// The sheets behind the filtered grid; a clicked row's index is used directly as an index
        /// into this list.
        /// </summary>
        private List<InspectionSheetAPIModel> _inspectionSheetList;

        /// <summary>
        /// Every sheet from the last successful load; each filter pass reads from this list and
        /// does not change its membership.
        /// </summary>
        private List<InspectionSheetAPIModel> _AllInspectionSheetList;

       
        /// <summary>
        /// Cached loading dialog, reached only through the `LoadingForm` property.
        /// </summary>
        LoadingForm loadingForm;
        LoadingForm LoadingForm
        {
            get
            {
                // Creates a new instance when none exists or the cached one is disposed, so
                // callers always get a usable dialog.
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

        /// <summary>
        /// 字段表头
        /// </summary>
        private string[] _titles = new string[]{
            ResourceCulture.GetString("workLedgerFormSheetNumberTitle"),
            ResourceCulture.GetString("mainFormNameTitle"),
            ResourceCulture.GetString("workLedgerFormTypeTitle"),
            ResourceCulture.GetString("workLedgerFormNumberType1Title")+"/"+ResourceCulture.GetString("workLedgerFormNumberType2Title")+"/"+ResourceCulture.GetString("workLedgerFormNumberType3Title"),
            ResourceCulture.GetString("editPatientFormAgeTitle"),
            ResourceCulture.GetString("editPatientHeightFormTitle"),
            ResourceCulture.GetString("editPatientWeightFormTitle"),
            ResourceCulture.GetString("inspectionListFormReportDateTitle"),
            ResourceCulture.GetString("workLedgerFormTestTimeTitle"),
            ResourceCulture.GetString("qcDataListFormReportNameTitle"),
            ResourceCulture.GetString("workLedgerFormSheetTypeTitle"),
            ResourceCulture.GetString("workLedgerFormStateTitle"),
            ResourceCulture.GetString("qcDataListFormOperateTitle"),
            "",
         };

        /// <summary>
        /// 报告状态
        /// </summary>
        private string[] _states = new string[]
        {
            ResourceCulture.GetString("workLedgerFormAllTitle"),
            ResourceCulture.GetString("workLedgerFormNoReportTitle"),
            ResourceCulture.GetString("workLedgerFormHasReportTitle"),
        };


        public InspectionRecordsListForm(PatientAPIModel patient)
        {
            this.InitializeComponent();

            reportStateTitleLabel.Text = ResourceCulture.GetString("inspectionListFormReportStateTitle") + ":";

            reportStateTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            cb_reportType.Font = ResourceCulture.GetFont(9f);

            // Items are added in array order, so index 0, 1 and 2 of `cb_reportType` match the
            // three branches in `ReloadContentByCondiation`.
            for (int i = 0; i < _states.Length; i++)
            {
                DevComponents.Editors.ComboItem item = new DevComponents.Editors.ComboItem(_states[i]);
                this.cb_reportType.Items.Add(item);
            }

            Patient = patient;

            mSycContext = SynchronizationContext.Current;

            // Role checks decide whether the grading label and combo start visible;
            // `cb_reportType_SelectedIndexChanged` can change this later.
            if (ToolManager.PfmAdminAndOperator(GlobalAttributes.RoleStr))
            {
                daLabel2.Visible = cb_gradedType.Visible = true;
            }
            else if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.PulmonaryFunction)) // 肺功能技师输入数据，不用显示分级诊疗
            {
                daLabel2.Visible = cb_gradedType.Visible = false;
            }
            else
            {
                daLabel2.Visible = cb_gradedType.Visible = true;
            }

            // A null patient skips the request and shows the no-sheet message instead of a grid.
            if (patient != null)
            {
                //加载列表
                this.dgv_content.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                this.dgv_content.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                this.dgv_content.BorderStyle = BorderStyle.None;
                this.dgv_content.BackgroundColor = Color.White;
                this.dgv_content.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgv_content.AllowUserToResizeRows = false;

                // Header text is taken by column index; the grid and `_titles` both have 14
                // entries in the same order, the last header being blank.
                for (int i = 0; i < this.dgv_content.Columns.Count; i++)
                {
                    this.dgv_content.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;

                    this.dgv_content.Columns[i].HeaderText = _titles[i];
                }

                //加载数据
                Dictionary<string, object> dic = new Dictionary<string, object>();

                // The request carries only the patient id; the result itself is read later by the
                // UI-thread success handler.
                dic["patientId"] = patient.Id;
                ResponseLister responseLister = new ResponseLister();
                responseLister.ResponseSuccess = LoadInvestigationRecordsSuccess;
                responseLister.ResponseError = LoadInvestigationRecordsError;
                responseLister.ResponseFail = LoadInvestigationRecordsFail;
                DetectionClient.GetInstance().LoadInvestigationRecords(dic,
                                            responseLister);

                // The constructor does not return until a posted callback closes this dialog; the
                // dialog's modal loop is what runs those posted callbacks.
                this.LoadingForm.ShowDialog();
            }
            else
            {
                this.AddEmptyView(ResourceCulture.GetString("inspectionListFormNoSheetTitle"));
            }

        }

        /// <summary>
        /// Right edge of a control, e.g. X 88 and width 120 give 208.
        /// </summary>
        public int GetMaxWidth(System.Windows.Forms.Control c)
        {
            return c.Location.X + c.Size.Width;
        }

        /// <summary>
        /// Bottom edge of a control, computed in the same way from Y and height.
        /// </summary>
        public int GetMaxHeight(System.Windows.Forms.Control c)
        {
            return c.Location.Y + c.Size.Height;
        }

        private void InspectionRecordsListForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 点击表格事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_content_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on header cells report index -1 and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            InspectionSheetAPIModel sheet = _inspectionSheetList[e.RowIndex];
            // Column 12 is the detail link: the form's controls are replaced by an embedded
            // screening form in the normal-detail state, whose deletion callback is forwarded.
            if (e.ColumnIndex == 12)
            {
                this.Controls.Clear();
                FormGlobalAttributes.ScreeningPageState state = FormGlobalAttributes.ScreeningPageState.ScreeningPageStateNormalDetail;
                LungFuncation.PulmonaryScreeningForm pulmonaryScreeningForm =
                            new LungFuncation.PulmonaryScreeningForm(sheet.Id,
                                                                     state,
                                                                     null);
                // A Form must be non-top-level before it can be added as a child control.
                pulmonaryScreeningForm.TopLevel = false;
                pulmonaryScreeningForm.FormBorderStyle = FormBorderStyle.None;
                pulmonaryScreeningForm.Dock = DockStyle.Fill;
                pulmonaryScreeningForm.DeleteInspectionSuccess = DeleteInspectionSuccess;
                this.Controls.Add(pulmonaryScreeningForm);
                pulmonaryScreeningForm.Show();
            }
            else if (e.ColumnIndex == 13)
            {
                // The report link only opens for sheets whose status is non-zero; for status 0 the
                // cell text is blank.
                if (sheet.SheetStatus != 0)
                {
                    AlertHtmlReportForm alert = new AlertHtmlReportForm(sheet.Id);
                    alert.ShowDialog();
                }
                
            }
            
        }

        /// <summary>
        /// 根据查询条件刷新列表
        /// </summary>
        private void ReloadContentByCondiation()
        {
            // Report index 0 keeps all sheets and index 2 keeps non-zero status; index 1 keeps
            // status 0 unless the grading combo narrows by ApplyStatus.
            List<InspectionSheetAPIModel> tempList = new List<InspectionSheetAPIModel>();
            if (cb_reportType.SelectedIndex == 0)
            {
                this._AllInspectionSheetList.ForEach(item =>
                {
                    tempList.Add(item);
                });
            }
            else if (cb_reportType.SelectedIndex == 1)
            {
                // For this role the grading combo is hidden and ignored, so index 1 simply means
                // status 0.
                if (ToolManager.OnlyPfmAdmin(GlobalAttributes.RoleStr))
                {
                    this._AllInspectionSheetList.ForEach(item =>
                    {
                        if (item.SheetStatus == 0)
                        {
                            tempList.Add(item);
                        }
                    });
                }
                else
                {
                    // Grading index 0 keeps status 0, index 1 keeps ApplyStatus 1, and any other
                    // index, including -1, keeps ApplyStatus 2; the last two do not check
                    // SheetStatus.
                    if (cb_gradedType.SelectedIndex == 0)
                    {
                        this._AllInspectionSheetList.ForEach(item =>
                        {
                            if (item.SheetStatus == 0)
                            {
                                tempList.Add(item);
                            }
                        });
                    }
                    else if (cb_gradedType.SelectedIndex == 1)
                    {
                        this._AllInspectionSheetList.ForEach(item =>
                        {
                            // `tempList` starts empty, so `Contains` only skips an item that
                            // already matched earlier in the same pass.
                            if (item.ApplyStatus == 1 && !tempList.Contains(item))
                            {
                                tempList.Add(item);
                            }
                        });
                    }
                    else
                    {
                        this._AllInspectionSheetList.ForEach(item =>
                        {
                            if (item.ApplyStatus == 2 && !tempList.Contains(item))
                            {
                                tempList.Add(item);
                            }
                        });
                    }
                }
            }
            else
            {
                this._AllInspectionSheetList.ForEach(item =>
                {
                    if (item.SheetStatus != 0)
                    {
                        tempList.Add(item);
                    }
                });
            }

            // The same list instance is reused after the first filter and cleared rather than
            // replaced.
            if (this._inspectionSheetList == null)
            {
                this._inspectionSheetList = new List<InspectionSheetAPIModel>();
            }
            else
            {
                this._inspectionSheetList.Clear();
            }

            // Copied before `ReloadContentDgv` sorts `tempList` in place.
            this._inspectionSheetList.AddRange(tempList);

            ReloadContentDgv(tempList);
        }

        /// <summary>
        /// 获取数据失败
        /// </summary>
        private void LoadInvestigationRecordsFail(Dictionary<string, Object> parames)
        {
            //主线程回调
            mSycContext.Post(LoadInvestigationRecordsError, null);
        }

        /// <summary>
        /// 获取数据网络异常
        /// </summary>
        private void LoadInvestigationRecordsError(string errorCode, string errorMg, Dictionary<string, Object> parames)
        {
            //主线程回调
            mSycContext.Post(LoadInvestigationRecordsError, errorCode);
        }

        /// <summary>
        /// 获取数据网络异常
        /// </summary>
        private void LoadInvestigationRecordsError(object state)
        {
            // Both the error and the fail paths end here on the UI thread; the posted state is not
            // read.
            this.LoadingForm.Close();
            string title = ResourceCulture.GetString("imporPatientSystemErrorTitle");
            AddEmptyView(title);
        }

        /// <summary>
        /// 获取数据成功
        /// </summary>
        private void LoadInvestigationRecordsSuccess(object response, Dictionary<string, Object> parames)
        {
            //主线程回调
            mSycContext.Post(LoadInvestigationRecordsSuccess, null);
        }

        /// <summary>
        /// 获取数据成功
        /// </summary>
        private void LoadInvestigationRecordsSuccess(object state)
        {
            // Closing the dialog lets the blocked `ShowDialog` call in the constructor return.
            this.LoadingForm.Close();

            //查找数据库中病人所有的筛查记录
            this._AllInspectionSheetList = DetectionClient.GetInstance().GetInvestionRecords(Patient.Id);
            // The list comes from a second client call by patient id, not from the response
            // object; null or empty shows the no-sheet message.
            if (this._AllInspectionSheetList != null && this._AllInspectionSheetList.Count > 0)
            {
                ReloadContentDgv(this._AllInspectionSheetList);
                // Moving the index from -1 to 0 raises `SelectedIndexChanged`, which runs the
                // filter and fills `_inspectionSheetList`.
                this.cb_reportType.SelectedIndex = 0;
            }
            else
            {
                this.AddEmptyView(ResourceCulture.GetString("inspectionListFormNoSheetTitle"));
            }

        }

        /// <summary>
        /// 刷新内容
        /// </summary>
        private void ReloadContentDgv(List<InspectionSheetAPIModel> tempList)
        {
            // Sorts the passed list in place, newest first: for times 200 and 100,
            // 200.CompareTo(100) is 1 and the negation makes it -1, so 200 goes first; a
            // non-numeric time makes `long.Parse` throw.
            tempList.Sort((item1, item2) =>
            {
                return -long.Parse(item1.InspectionTime).CompareTo(long.Parse(item2.InspectionTime));
            });

            //删除旧数据
            this.dgv_content.Rows.Clear();


            //添加新数据
            for (int i = 0; i < tempList.Count; i++)
            {
                DataGridViewRow dbr = new DataGridViewRow();
                dbr.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                InspectionSheetAPIModel sheet = tempList[i];
                dbr.Height = 30;

                // Cells are created from the grid's own columns, so indices 0 to 13 follow the
                // designer's column order.
                dbr.CreateCells(this.dgv_content);
                dbr.Cells[0].Value = sheet.SheetNumber;
                dbr.Cells[1].Value = sheet.Name;
                dbr.Cells[2].Value = sheet.SheetBasicInfo == null ? "" : sheet.SheetBasicInfo.NumberType;
                dbr.Cells[3].Value = sheet.SheetBasicInfo == null ? "" : sheet.SheetBasicInfo.HospitalNumber;

                dbr.Cells[4].Value = ToolManager.GetAge(sheet.Birth);
                // Rounds to one decimal, halves away from zero, e.g. 170.25 gives 170.3;
                // non-numeric text makes `double.Parse` throw.
                dbr.Cells[5].Value = Math.Round(double.Parse(sheet.Height), 1, MidpointRounding.AwayFromZero);
                dbr.Cells[6].Value = Math.Round(double.Parse(sheet.Weight), 1, MidpointRounding.AwayFromZero);

                double _tmpExportTime;
                // A date is shown only when the stored time parses as a number; otherwise the cell
                // is blank.
                dbr.Cells[7].Value = double.TryParse(sheet.ReportTime, out _tmpExportTime) ? ToolManager.ConvertToDateTime(sheet.ReportTime).ToString("yyyy-MM-dd") : "";
                dbr.Cells[8].Value = double.TryParse(sheet.InspectionTime, out _tmpExportTime) ? ToolManager.ConvertToDateTime(sheet.InspectionTime).ToString("yyyy-MM-dd") : "";
                dbr.Cells[9].Value = string.IsNullOrEmpty(sheet.DoctorName) ? "" : sheet.DoctorName;

                // The project column reflects only the first inspection item; Type 2 gets one
                // title and every other type gets the other.
                InspectionSheetAPIModel.InspectionItemAPIModel item = sheet.InspectionItemList[0];
                if (item.Type == 2)
                {
                    dbr.Cells[10].Value = ResourceCulture.GetString("workLedgerFormBroTitle");
                }
                else
                {
                    dbr.Cells[10].Value = ResourceCulture.GetString("workLedgerFormFvcTitle");
                }

                //获取报告状态
                dbr.Cells[11].Value = sheet.SheetStatus == 0 ? ResourceCulture.GetString("workLedgerFormNoReportTitle") : ResourceCulture.GetString("workLedgerFormHasReportTitle");
                dbr.Cells[12].Value = ResourceCulture.GetString("workLedgerFormDetailTitle");

                // This link text goes with the status check in `dgv_content_CellClick`: blank for
                // status 0, the read-report text otherwise.
                if (sheet.SheetStatus == 0)
                {
                    dbr.Cells[13].Value = "";
                }
                else
                {
                    dbr.Cells[13].Value = ResourceCulture.GetString("workLedgerFormReadReportTitle");
                }

                this.dgv_content.Rows.Add(dbr);
            }
            // Selection colour is set after the rows are filled, and row selection painting is not
            // enhanced.
            dgv_content.PaintEnhancedSelection = false;
            dgv_content.RowsDefaultCellStyle.SelectionBackColor = CommonColor.ButtonColorWithBreathDarkGray;

        }

        /// <summary>
        /// 显示empty界面
        /// </summary>
        /// <param name="content"></param>
        private void AddEmptyView(string content)
        {
            // Removes every child control, the grid included, so the empty form becomes the only
            // content.
            this.Controls.Clear();
            Report.EmptyReportForm emptyReportForm = new Report.EmptyReportForm();
            emptyReportForm.TopLevel = false;
            emptyReportForm.FormBorderStyle = FormBorderStyle.None;
            emptyReportForm.Content = content;
            emptyReportForm.Dock = DockStyle.Fill;
            this.Controls.Add(emptyReportForm);
            emptyReportForm.Show();
        }

        /// <summary>
        /// 删除筛查项目成功
        /// </summary>
        private void DeleteInspectionSuccess(int rowIndex, int projectType)
        {
            // The row index and project type are not forwarded; subscribers get a bare
            // notification.
            if (DeleteInspection != null)
            {
                DeleteInspection();
            }
        }

        private void cb_reportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // For roles other than admin-only, the grading combo is shown only for the no-report
            // index and is hidden for indices 0 and 2.
            if (!ToolManager.OnlyPfmAdmin(GlobalAttributes.RoleStr))
            {
                if (cb.SelectedIndex == 0 || cb.SelectedIndex == 2)
                {
                    //隐藏分级诊疗
                    daLabel2.Visible = cb_gradedType.Visible = false;
                }
                else
                {
                    daLabel2.Visible = cb_gradedType.Visible = true;
                    if (cb.SelectedIndex == 1)
                    {
                        // This local array shadows the `_states` field and rebuilds the grading
                        // items each time index 1 is chosen.
                        string[] _states = new string[]
                        {
                            ResourceCulture.GetString("workLedgerFormAllTitle"),
                            "提交中",
                            "待解读",
                        };
                        cb_gradedType.Items.Clear();

                        for (int i = 0; i < _states.Length; i++)
                        {
                            DevComponents.DotNetBar.ComboBoxItem item = new DevComponents.DotNetBar.ComboBoxItem();
                            item.Text = _states[i];
                            this.cb_gradedType.Items.Add(item);
                        }
                    }
                    // Clearing the items left the index at -1, so setting 0 raises the grading
                    // handler and the filter runs once there and again below.
                    cb_gradedType.SelectedIndex = 0;
                }
            }
            else
            {
                // For the admin-only role grading is hidden for every report index.
                daLabel2.Visible = cb_gradedType.Visible = false;
            }
            ReloadContentByCondiation();
        }

        private void cb_gradedType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-filters with the current selections of both combos.
            ReloadContentByCondiation();
        }
    }

}
