/*
 * Shows patients from DetectionClient in a modal dialog as a paged, filterable and sortable list,
 * and hands the chosen patient back to the caller. Every reload (form load, search, sort change,
 * page change, post-import) goes through LoadPatients. LoadPatients builds the request from the
 * stored _startTime/_endTime range and the current filter and sort controls, then blocks in a
 * modal LoadingForm. The response handlers close that form through Invoke and post the result work
 * to the SynchronizationContext captured in the constructor. That work rebuilds the grid from
 * _patientList, and row indices into that list drive the selection callback. A second path copies
 * a bundled Excel template to a user-chosen file and imports a picked file through
 * AlertImportPatientBaseInfoForm, reloading the list when it reports success.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using BasicModule;
using BasicModule.Patient.Model;
using Tool;
using DetectionSystem.Views.Account;
using DetectionSystem.Views.Vendor.Forms;


namespace DetectionSystem.Views.PatientInfo
{
    /// <summary>
    /// Modal patient picker. A double-click or the pager's choose action passes the current row's
    /// PatientAPIModel to SelectedPatientCallback and closes the dialog.
    /// </summary>
    public class AlertPatientManagerForm : DetectionSystem.Views.Vendor.Forms.AlertBaseForm
    {
        // 异步线程
        System.Threading.SynchronizationContext mSycContext;
        // 病人数据列表
        private List<PatientAPIModel> _patientList;
        // 查询条件
        private string _startTime;
        /// <summary>
        /// _startTime and _endTime hold timestamp strings made by ToolManager.ConvertToTimeStamp.
        /// They stay null until the Load handler runs, and cb_sortCondition_SelectedIndexChanged
        /// uses that to skip reloads raised during construction.
        /// </summary>
        private string _endTime;
        /// <summary>
        /// Set to 100 in the constructor and turned into a string for each request's pageSize
        /// value.
        /// </summary>
        private int _pageSize;
        /// <summary>
        /// Total from the last non-empty result, copied into pc_page.TotalCount. An empty result
        /// leaves it unchanged.
        /// </summary>
        private int _totalCount;

        // 筛选条件名数组
        string[] _filterNames = new string[] { ResourceCulture.GetString("mainFormNameTitle"), ResourceCulture.GetString("mainFormPatientIdTitle") };

        // 时间前缀名数组
        string[] _filterTimes = new string[] { ResourceCulture.GetString("patientManagerFormRegisterTimeTitle") };

        /// <summary>
        /// The order here sets the sortCondition value sent to the server. Reordering these entries
        /// changes the meaning of the query.
        /// </summary>
        string[] _sorts = new string[] { ResourceCulture.GetString("patientManagerFormRegisterTimeTitle"), ResourceCulture.GetString("mainFormNameTitle") };

        /// <summary>
        /// The handler receives the _patientList entry at the grid's current row index.
        /// </summary>
        public delegate void SelectedPatientCallbackHandler(PatientAPIModel patient);
        // 回调
        public SelectedPatientCallbackHandler SelectedPatientCallback;

        /// <summary>
        /// Shared by LoadPatients, which calls ShowDialog on it, and by both response handlers,
        /// which call Close on it. Read it only through the LoadingForm property.
        /// </summary>
        private LoadingForm _loadingForm;

        /// <summary>
        /// The form is recreated when null or disposed, so every wait gets a usable instance.
        /// </summary>
        private LoadingForm LoadingForm
        {
            get
            {
                if (this._loadingForm == null)
                {
                    this._loadingForm = new LoadingForm();
                }
                if (this._loadingForm.IsDisposed)
                {
                    this._loadingForm = new LoadingForm();
                }
                // Timer is reset to false on every access, including the Close calls made from the
                // response handlers.
                _loadingForm.Timer = false;
                return this._loadingForm;
            }
        }

        /// <summary>
        /// Null until a template is saved through btn_importTemplate_Click. After that,
        /// btn_batchImport_Click uses its folder as the starting folder.
        /// </summary>
        private string _finalFilePath = null;

        public AlertPatientManagerForm()
        {
            // The designer controls must exist before InitForm and the styling below touch them.
            this.InitializeComponent();
            // 获取到用于建立同步通信机制的传入线程的上下文
            this.mSycContext = System.Threading.SynchronizationContext.Current;

            // The SelectedIndex assignments below raise cb_sortCondition_SelectedIndexChanged. It
            // returns early because _startTime is still null at this point, so construction sends
            // no request.
            this.InitForm();

            // The dialog height is the working area minus 40 px. For example, a 1040 px working
            // area gives a height of 1000.
            int height = Screen.PrimaryScreen.WorkingArea.Height;
            this.Height = height - 40;
            // InitForm must run before this line. Setting SelectedIndex = 0 on an empty ComboBox
            // throws.
            cb_condition.SelectedIndex = cb_timeCondition.SelectedIndex = cb_sortCondition.SelectedIndex = 0;
            // Descending is the initial order, which matches the sort value 1 that the Load
            // handler sends.
            cb_desc.Checked = true;
            // This range is fixed when the dialog is built, so MaxDate does not advance while the
            // dialog stays open.
            dt_startTime.MinDate = dt_endTime.MinDate = new DateTime(1970, 1, 1);
            dt_startTime.MaxDate = dt_endTime.MaxDate = DateTime.Now;

            // 列表样式
            dgv_patients.BackgroundColor = Color.White;
            dgv_patients.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv_patients.ColumnHeadersVisible = true;
            dgv_patients.RowHeadersVisible = false;
            dgv_patients.BorderStyle = BorderStyle.None;
            // Single selection keeps CurrentRow meaningful for ChoosePatientAction.
            dgv_patients.MultiSelect = false;
            dgv_patients.AllowUserToResizeRows = false;
            dgv_patients.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgv_patients.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // A fixed 40 px header replaces the designer's AutoSize mode, which the line above
            // switches off.
            dgv_patients.ColumnHeadersHeight = 40;
            dgv_patients.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv_patients.PaintEnhancedSelection = false;
            dgv_patients.RowsDefaultCellStyle.SelectionBackColor = CommonColor.ButtonColorWithBreathDarkGray;
            foreach (DataGridViewColumn column in dgv_patients.Columns)
            {
                // Keeps grid rows in the same order as _patientList, which ChoosePatientAction
                // relies on.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // 分页点击事件
            pc_page.SearchAction = new Vendor.Control.PageControl.SearchActionHandler(this.SearchAction);
            // 选中病人回调
            pc_page.ChoosePatientAction = new Vendor.Control.PageControl.ChoosePatientActionHandler(this.ChoosePatientAction);            

            dgv_patients.Dock = DockStyle.Fill;

            // The grid and the empty label both fill panel2. LoadAllPatientRecordsSuccess toggles
            // their visibility so only one shows at a time.
            lbl_empty.Dock = DockStyle.Fill;

            // These stay hidden until a load returns at least one patient.
            pc_page.Visible = dgv_patients.Visible = lpl_line.Visible = false;
            // The designer gives this panel a 24 px height. Here it becomes a 1 px rule above the
            // pager.
            lpl_line.Height = 1;

            // This is the page size for every request from this dialog.
            _pageSize = 100;
        }

        /// <summary>
        /// 界面大小布局初始化
        /// </summary>
        private void InitForm()
        {
            // Titles follow the designer column order Column1, Column2 through Column6, Column8,
            // Column9. Index 0 is the row number and index 5 is the ID card column.
            string[] title = new string[] {
                            "#",
                            ResourceCulture.GetString("mainFormNameTitle"),
                            ResourceCulture.GetString("editPatientSexFormTitle"),
                            ResourceCulture.GetString("editPatientFormAgeTitle"),
                            ResourceCulture.GetString("editPatientBirthFormTitle"),
                            ResourceCulture.GetString("mainFormPatientIdTitle"),
                            ResourceCulture.GetString("patientManagerFormRegisterTimeTitle"),
                            ResourceCulture.GetString("patientManagerFormLastTestTimeTitle")
                        };
            for (int i = 0; i < this.dgv_patients.Columns.Count; i++)
            {
                var cell = dgv_patients.Columns[i];
                // There is one title per designer column, 8 in all. Adding a column without adding
                // a title here throws IndexOutOfRangeException.
                cell.HeaderText = title[i];
            }
            // Button and label texts come from ResourceCulture, replacing the designer's fixed
            // strings.
            btn_importTemplate.Text = ResourceCulture.GetString("patientManagerFormImportTemplateTitle");
            btn_batchImport.Text = ResourceCulture.GetString("patientManagerFormBatchImportTitle");

            btn_search.Text = ResourceCulture.GetString("patientManagerFormSearchTitle");
            btn_reset.Text = ResourceCulture.GetString("patientManagerFormResetTitle");
            filterTitleLabel.Text = ResourceCulture.GetString("patientManagerFormFilterTitle");
            soreTitleLabel.Text = ResourceCulture.GetString("patientManagerFormSortTitle");
            cb_asc.Text = ResourceCulture.GetString("patientManagerFormAscTitle");
            cb_desc.Text = ResourceCulture.GetString("patientManagerFormDescTitle");
            this.lbl_empty.Text = ResourceCulture.GetString("patientManagerFormNoDataTitle");


            // Buttons and labels use 10.5 pt, and the two sort radio buttons below use 9 pt.
            btn_importTemplate.Font = ResourceCulture.GetFont(10.5f);
            btn_batchImport.Font = ResourceCulture.GetFont(10.5f);

            btn_search.Font = ResourceCulture.GetFont(10.5f);
            btn_reset.Font = ResourceCulture.GetFont(10.5f);
            this.filterTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            this.soreTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            this.cb_asc.Font = ResourceCulture.GetFont(9f);
            this.cb_desc.Font = ResourceCulture.GetFont(9f);
            this.lbl_empty.Font = ResourceCulture.GetFont(10.5f);

            //根据字体大小调整按钮宽度
            float frameWidth = FormManager.GetInstance().GetStringWidth(btn_importTemplate.Text, CreateGraphics(), btn_importTemplate.Font, int.MaxValue);
            // The width is the measured text plus 30 px. For example, text 72 px wide gives a
            // button 102 px wide.
            btn_importTemplate.Size = new Size((int)(frameWidth + 30), btn_importTemplate.Height);
            // Same measure-plus-30 sizing as the template button. It is applied after the
            // localized text and font have been set, so the width fits the final text.
            frameWidth = FormManager.GetInstance().GetStringWidth(btn_batchImport.Text, CreateGraphics(), btn_batchImport.Font, int.MaxValue);
            btn_batchImport.Size = new Size((int)(frameWidth + 30), btn_batchImport.Height);

            // 初始化ComboBox
            for (int i = 0; i < this._filterNames.Length; i++)
            {
                // Items are added in array order, so each combo's SelectedIndex equals the array
                // index that LoadPatients tests and sends.
                ComboItem filterComboItem = new ComboItem(this._filterNames[i]);
                cb_condition.Items.Add(filterComboItem);
            }
            for (int i = 0; i < this._sorts.Length; i++)
            {
                ComboItem sortItem = new ComboItem(this._sorts[i]);
                cb_sortCondition.Items.Add(sortItem);
            }
            for (int i = 0; i < this._filterTimes.Length; i++)
            {
                ComboItem timeItem = new ComboItem(this._filterTimes[i]);
                cb_timeCondition.Items.Add(timeItem);
            }
        }

        /// <summary>
        /// The first load runs here and not in the constructor, so the wait dialog opens only when
        /// the form is being shown.
        /// </summary>
        private void AlertPatientManagerForm_Load(object sender, EventArgs e)
        {
            // The default range runs from the picker minimum (1970-01-01) to the moment the form
            // loads.
            _startTime = Tool.ToolManager.ConvertToTimeStamp(dt_endTime.MinDate).ToString();
            // The end bound is fixed at load time. Later searches without an end date recompute
            // it.
            _endTime = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now).ToString();
            pc_page.InitPageControl();
            // Sort 1 (descending) matches cb_desc, which the constructor checks.
            LoadPatients(_startTime, _endTime, "1", _pageSize.ToString(), 1);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_search_Click(object sender, EventArgs e)
        {
            // 起始时间无值
            if (dt_startTime.ValueObject == null)
            {
                // An empty start picker falls back to the picker minimum date, so the search is
                // open-ended at the start.
                _startTime = Tool.ToolManager.ConvertToTimeStamp(dt_endTime.MinDate).ToString();
            }
            else
            {
                // The start bound is the picked date's timestamp passed through
                // ToolManager.GetDayStartTimestamp with a 0 argument. The end branch below mirrors
                // this with GetDayEndTimestamp.
                DateTime startTime = dt_startTime.Value;
                long time = Tool.ToolManager.ConvertToTimeStamp(startTime);
                string startTimeStr = time.ToString();
                _startTime = Tool.ToolManager.GetDayStartTimestamp(startTimeStr, 0).ToString();
            }
            // 截止时间无值
            if (this.dt_endTime.ValueObject == null)
            {
                // An empty end picker falls back to the current time at the moment Search is
                // clicked.
                _endTime = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now).ToString();
            }
            else
            {
                DateTime endTime = this.dt_endTime.Value;
                long time = Tool.ToolManager.ConvertToTimeStamp(endTime);
                var endTimeStr = time.ToString();
                _endTime = Tool.ToolManager.GetDayEndTimestamp(endTimeStr, 0).ToString();
            }
            // 起始时间晚于截止时间 提醒
            if (long.Parse(_endTime) < long.Parse(_startTime))
            {
                // The search stops after the alert, and no request is sent.
                var alert = new AlertBaseOKForm();
                alert.NormalNoBtnError = ResourceCulture.GetString("patientManagerFormTimeErrorTitle");
                alert.ShowDialog();
                return;
            }
            // The pager is reset so the new query starts on page 1.
            pc_page.InitPageControl();
            // 0 means ascending and 1 means descending, the same as in every other LoadPatients
            // caller.
            int sortType = cb_asc.Checked ? 0 : 1;
            // The filter text and the sort column are read from the controls inside LoadPatients,
            // not here.
            LoadPatients(_startTime, _endTime, "1", _pageSize.ToString(), sortType);
        }

        /// <summary>
        /// 重置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_reset_Click(object sender, EventArgs e)
        {
            // Reset clears the inputs and the stored range but does not reload. Changing
            // cb_sortCondition at the end does reload if the index actually changes, and that
            // reload uses the reset range and descending order.
            dt_startTime.ValueObject = dt_endTime.ValueObject = null;
            tb_condition.Text = "";
            // No SelectedIndexChanged handler is wired for cb_condition or cb_timeCondition, so
            // these two assignments send no request.
            cb_condition.SelectedIndex = 0;
            cb_timeCondition.SelectedIndex = 0;
            // These are the same defaults that the Load handler computes, with the end bound taken
            // at the moment Reset is clicked.
            _startTime = Tool.ToolManager.ConvertToTimeStamp(dt_endTime.MinDate).ToString();
            _endTime = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now).ToString();
            cb_desc.Checked = true;
            cb_sortCondition.SelectedIndex = 0;
        }

        // 排序方式
        private void cb_asc_Click(object sender, EventArgs e)
        {
            // The sender is compared by reference with cb_asc. Any other sender, including
            // cb_desc, counts as descending.
            DevComponents.DotNetBar.Controls.CheckBoxX checkBox = sender as DevComponents.DotNetBar.Controls.CheckBoxX;
            // Clicking a radio that is already checked still resets the pager and reloads.
            pc_page.InitPageControl();
            // Both radio buttons share this handler, so the order comes from the sender. cb_asc
            // gives 0 (ascending) and cb_desc gives 1 (descending).
            int sortType = cb_asc == checkBox ? 0 : 1;
            LoadPatients(_startTime, _endTime, "1", _pageSize.ToString(), sortType);
        }

        // 排序条件
        private void cb_sortCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 首次无数据
            if (string.IsNullOrEmpty(_startTime) || string.IsNullOrEmpty(_endTime))
            {
                // This guard skips the SelectedIndex = 0 assignment made in the constructor,
                // before the Load handler has set the range.
                return;
            }
            // A new sort column restarts at page 1 and keeps the current direction and range.
            pc_page.InitPageControl();
            int sortType = cb_asc.Checked ? 0 : 1;
            LoadPatients(_startTime, _endTime, "1", _pageSize.ToString(), sortType);
        }

        /// <summary>
        /// 列表双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_patients_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header cells report negative indices, so double-clicks on them are ignored.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }
            // The double-click has already moved CurrentRow to the clicked row, which
            // ChoosePatientAction reads.
            this.ChoosePatientAction();
        }

        private void cb_import680_CheckedChanged(object sender, EventArgs e)
        {
            pc_page.InitPageControl();
            int sortType = cb_asc.Checked ? 0 : 1;
            LoadPatients(_startTime, _endTime, "1", _pageSize.ToString(), sortType);
        }

        /// <summary>
        /// 选择病人
        /// </summary>
        private void ChoosePatientAction()
        {
            // The grid row index equals the _patientList index. Rows are added in list order, and
            // every column is NotSortable, so users cannot reorder them.
            int index = dgv_patients.CurrentRow.Index;
            // _patientList holds only the current page, and the grid shows the same page, so the
            // index stays within that page.
            PatientAPIModel patient = _patientList[index];
            // With no callback set, the dialog still closes and nothing is returned.
            if (SelectedPatientCallback != null)
            {
                SelectedPatientCallback(patient);
            }
            // The callback runs before Close, so the caller gets the patient while this dialog is
            // still open.
            this.Close();
        }

        /// <summary>
        /// 翻页
        /// </summary>
        /// <param name="currentPage"></param>
        private void SearchAction(int currentPage)
        {
            // The direction is read from cb_asc each time, so paging follows whatever radio is
            // currently checked.
            int sortType = cb_asc.Checked ? 0 : 1;
            // Changing page keeps the current filter, range and sort order. Only the page number
            // changes.
            LoadPatients(_startTime, _endTime, currentPage.ToString(), _pageSize.ToString(), sortType);
        }

        /// <summary>
        /// Rebuilds the grid from scratch for the current page. Column positions 0 to 7 must match
        /// the title array in InitForm.
        /// </summary>
        private void ReloadDgvPatient()
        {
            // Clearing first drops the previous page's rows, so row indices restart at 0 and line
            // up with _patientList.
            dgv_patients.Rows.Clear();
            for (int i = 0; i < _patientList.Count; i++)
            {
                PatientAPIModel patient = _patientList[i];
                DataGridViewRow row = new DataGridViewRow();
                row.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                row.Height = 30;
                // CreateCells makes one cell per grid column, so Cells[0] to Cells[7] exist before
                // they are filled.
                row.CreateCells(dgv_patients);
                // Numbering is 1-based and restarts on every page. For example, the first row of
                // page 2 also shows 1.
                row.Cells[0].Value = (i + 1).ToString();
                row.Cells[1].Value = patient.Name;
                // Only "0" shows as male. Any other value, including null, shows as female.
                row.Cells[2].Value = patient.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle");
                // Birth is passed as is to ToolManager.GetAge, and the same value is formatted as
                // a date in the next column.
                row.Cells[3].Value = ToolManager.GetAge(patient.Birth);
                row.Cells[4].Value = ToolManager.ConvertToDateTime(patient.Birth).ToString("yyyy/MM/dd");
                row.Cells[5].Value = patient.IdCard;
                // CreateTime is turned into a string first, because ConvertToDateTime is called
                // with strings here.
                row.Cells[6].Value = ToolManager.ConvertToDateTime(patient.CreateTime.ToString()).ToString("yyyy/MM/dd");
                // A null LastTestTime shows the "no test" text instead of a date.
                row.Cells[7].Value = patient.LastTestTime == null ? ResourceCulture.GetString("patientManagerFormNoTestTitle") : ToolManager.ConvertToDateTime(patient.LastTestTime.ToString()).ToString("yyyy/MM/dd");
                dgv_patients.Rows.Add(row);
            }
        }


        #region 患者列表数据

        /// <summary>
        /// This builds the query from the current filter and sort controls, then waits modally for
        /// the response.
        /// </summary>
        private void LoadPatients(string startTime, string endTime, string pageNum, string pageSize, int sort)
        {
            // The index is sent as is. 0 is register time and 1 is name, following the order of
            // _sorts.
            int sortCondition = cb_sortCondition.SelectedIndex;
            // Sent unchanged on every request from this dialog.
            int PatientConfirmFlag = 2;
            Dictionary<string, object> parames = new Dictionary<string, object>();
            parames["sort"] = sort;
            parames["sortCondition"] = sortCondition;
            // These values stay empty unless the filter branch below fills one of them. number is
            // always sent empty.
            string name = "";
            string idCard = "";
            string number = "";
            // Index 0 filters by name and 1 by ID card, following the order of _filterNames. The
            // text not used goes out as an empty string.
            if (cb_condition.SelectedIndex == 0)
            {
                // The text is trimmed, so input made only of spaces sends an empty name.
                name = tb_condition.Text.Trim();
            }
            else if (cb_condition.SelectedIndex == 1)
            {
                idCard = tb_condition.Text.Trim();
            }
            parames["name"] = name;
            parames["idCard"] = idCard;
            parames["number"] = number;
            // The request range comes from the fields, which every caller sets before calling.
            parames["startTime"] = _startTime;
            parames["endTime"] = _endTime;
            // pageNum is 1-based: every first-page call passes "1", and SearchAction passes the
            // pager's page number.
            parames["pageNum"] = pageNum;
            parames["pageSize"] = pageSize;
            parames["PatientConfirmFlag"] = PatientConfirmFlag;

            // Success and error each go to a two-step handler pair: one closes the wait form, and
            // one updates the UI through the captured context.
            ResponseLister lister = new ResponseLister();
            lister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(LoadAllPatientRecordsSuccess);
            lister.ResponseError = new ResponseLister.ResponseErrorHandler(LoadAllPatientRecordsError);
            // The request is started before the wait dialog opens. The handlers use Invoke, so
            // they can run off the UI thread.
            DetectionClient.GetInstance().LoadAllPatientRecords(parames, lister);

            // ShowDialog blocks here until a response handler closes the loading form through
            // Invoke. The request is started before this line, so the results are applied only
            // after the user is released from the modal wait.
            LoadingForm.ShowDialog();
        }

        /// <summary>
        /// Neither response nor parames is used here. The result is read back from DetectionClient
        /// in the posted overload.
        /// </summary>
        private void LoadAllPatientRecordsSuccess(object response, Dictionary<string, object> parames)
        {
            // Invoke blocks until the loading form is closed on the UI thread, which ends
            // ShowDialog in LoadPatients.
            this.Invoke(new Action(() =>
            {
                this.LoadingForm.Close();
            }));

            // The loading form is closed first. The list update is then posted to the context
            // captured in the constructor, so grid and pager changes run on the UI thread.
            mSycContext.Post(LoadAllPatientRecordsSuccess, null);
        }

        // 搜索结果
        private void LoadAllPatientRecordsSuccess(object state)
        {
            // Results are read back from the DetectionClient instance, not from the response
            // argument.
            _patientList = DetectionClient.GetInstance().GetSearchResults();
            // Both totals are read with the SearchType.NameOrIdCard key, whichever filter was
            // actually used.
            int totalCount = DetectionClient.GetInstance().GetSearchResultTotalCount((int)SearchType.NameOrIdCard);
            int totalPage = DetectionClient.GetInstance().GetSearchResultTotalPage((int)SearchType.NameOrIdCard);
            // On an empty result, the grid, pager and line are hidden and the empty label is
            // shown. Pager totals keep their previous values.
            if (_patientList == null || _patientList.Count == 0)
            {
                pc_page.Visible = dgv_patients.Visible = lpl_line.Visible = false;
                lbl_empty.Visible = true;
                return;
            }
            // With at least one patient, the grid, pager and rule are shown again.
            pc_page.Visible = dgv_patients.Visible = lpl_line.Visible = true;
            lbl_empty.Visible = false;
            _totalCount = totalCount;
            pc_page.TotalCount = _totalCount;
            // The pager is updated before the grid is rebuilt, and ReloadDgvPatient sets no pager
            // values itself.
            pc_page.TotalPage = totalPage;
            ReloadDgvPatient();
        }

        /// <summary>
        /// Only errorCode is passed on. errorMg and parames are not used.
        /// </summary>
        private void LoadAllPatientRecordsError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            this.Invoke(new Action(() =>
            {
                this.LoadingForm.Close();
            }));

            // The error code becomes the posted state, and the overload below shows it with
            // state.ToString().
            mSycContext.Post(LoadAllPatientRecordsError, errorCode);
        }

        private void LoadAllPatientRecordsError(object state)
        {
            // The grid and pager are left as they were, so the previous page stays on screen after
            // an error.
            var alert = new AlertBaseOKForm();
            alert.ResponseError = state.ToString();
            alert.ShowDialog();
        }
        #endregion

        #region 导入
        /// <summary>
        /// Opens the file picker. The picked file is validated by ImportDataTool before the import
        /// dialog shows the result.
        /// </summary>
        private void btn_batchImport_Click(object sender, EventArgs e)
        {
            // By default the dialog opens on the desktop. After a template has been saved, it opens
            // in the folder of that saved file.
            string initalPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), ResourceCulture.GetString("patientManagerFormBaseInfoTemplateTitle") + ".xls");
            if (!string.IsNullOrEmpty(_finalFilePath))
            {
                initalPath = _finalFilePath;
            }
            // Only the folder of the initial path is used. The file name is set separately below.
            string dir = System.IO.Path.GetDirectoryName(initalPath);
            //实例化 OpenFileDialog
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();

            //设置路径
            openFileDialog.InitialDirectory = dir;

            //设置文件名
            openFileDialog.FileName = ResourceCulture.GetString("patientManagerFormBaseInfoTemplateTitle") + ".xls";

            //设置过滤条
            openFileDialog.Filter = "Excel Files|*.xlsx;*.xls";

            //函数返回DialogResult.OK or DialogResult.Cancel，和属性返回值相同
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string errorMsg;
                int successCount;
                int failCount;
                int reduceCount;

                // The validation returns the parsed patients and fills the error text and the
                // three counters through out parameters.
                List<PatientAPIModel> patientList = ImportDataTool.VerificationImportFile(openFileDialog.FileName, out errorMsg, out successCount, out failCount, out reduceCount);
                // If reduceCount is zero and no error came back, the empty-file message is shown
                // in place of an error.
                if (reduceCount == 0 && string.IsNullOrEmpty(errorMsg))
                {
                    errorMsg = ResourceCulture.GetString("patientManagerFormFileIsEmptyTitle");
                }
                AlertImportPatientBaseInfoForm alert = new AlertImportPatientBaseInfoForm(errorMsg, successCount, failCount, reduceCount, patientList, 0);
                // On success the import dialog calls back into ImportPatientsSuccessLister, which
                // reloads the list.
                alert.ImportPatientsSuccessLister = new AlertImportPatientBaseInfoForm.ImportPatientsSuccessListerHandler(ImportPatientsSuccessLister);
                alert.ShowDialog();
            }
        }
        /// <summary>
        /// Keeps the current start bound, filter and sort column, and reloads from page 1.
        /// </summary>
        private void ImportPatientsSuccessLister()
        {
            // The end bound is moved to now before reloading, because the stored bound was taken
            // before the import ran.
            _endTime = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now).ToString();
            // The pager is reset right away, while the request itself is queued by BeginInvoke
            // below.
            pc_page.InitPageControl();
            int sortType = cb_asc.Checked ? 0 : 1;
            // The import dialog calls this inside its Invoke; the reload and its wait dialog run
            // after that call has returned.
            this.BeginInvoke(new Action(() => LoadPatients(_startTime, _endTime, "1", _pageSize.ToString(), sortType)));
        }

        private void btn_importTemplate_Click(object sender, EventArgs e)
        {
            // Working copy of the template under DataBasePath with a localized name. The save
            // dialog copies from it.
            string initalPath = PfmRecordTool.DataBasePath + ResourceCulture.GetString("patientManagerFormBaseInfoTemplateTitle") + ".xls";
            string sign = "";
            // The English UI uses the _en template, and any other language uses the default one.
            if (ResourceCulture.language == ResourceCulture.Language.English)
            {
                sign = PfmRecordTool.DataBasePath + "BaseInfoTemplate_en.xls";
            }
            else {
                sign = PfmRecordTool.DataBasePath + "BaseInfoTemplate.xls";
            }
            // This throws if the language-specific template file is missing from DataBasePath.
            System.IO.File.SetAttributes(sign, System.IO.FileAttributes.Hidden);
            // FileInfo on the bundled source, used to make the working copy.
            System.IO.FileInfo fi = new System.IO.FileInfo(sign);
            if (System.IO.File.Exists(initalPath))
            {
                System.IO.File.Delete(initalPath);
            }
            // FileInfo.CopyTo without overwrite throws if the target exists, which is why the old
            // working copy is deleted first.
            fi.CopyTo(initalPath);
            // The copy keeps the source's Hidden attribute, so it is reset to Normal to leave the
            // working copy visible.
            System.IO.File.SetAttributes(initalPath, System.IO.FileAttributes.Normal);

            //实例化 SaveFileDialog
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();

            //设置路径
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            //设置文件名
            saveFileDialog.FileName = ResourceCulture.GetString("patientManagerFormBaseInfoTemplateTitle") + ".xls";

            //设置过滤条
            saveFileDialog.Filter = "Excel Files|*.xlsx;*.xls";
            //函数返回DialogResult.OK or DialogResult.Cancel，和属性返回值相同
            System.Windows.Forms.DialogResult result = saveFileDialog.ShowDialog();
            // Cancel leaves _finalFilePath unchanged and copies nothing.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                //获得文件路径，属性返回值
                _finalFilePath = saveFileDialog.FileName;
                // The working copy may be deleted while the save dialog is open. In that case the
                // user is told and nothing is copied.
                if (!System.IO.File.Exists(initalPath))
                {
                    var alert = new AlertBaseOKForm();
                    alert.NormalNoBtnError = ResourceCulture.GetString("patientManagerFormSourceDeleteTitle");
                    alert.ShowDialog();
                    return;
                }
                // Choosing the working copy's own path skips the copy, since copying a file onto
                // itself would fail.
                if (saveFileDialog.FileName != initalPath)
                {
                    // Overwrite is true, so an existing file at the chosen path is replaced.
                    fi = new System.IO.FileInfo(initalPath);
                    fi.CopyTo(_finalFilePath, true);
                }
            }


        }
        #endregion

        #region 界面设计

        /// <summary>
        /// Holds components created by InitializeComponent. Dispose releases them when the form is
        /// disposed.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the components container only when disposing is true, then hands off to the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The five table rows are the import buttons (40 px), a 1 px rule, a
        /// 10 px gap, the 90 px filter panel, and the grid panel that takes the rest.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertPatientManagerForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cb_desc = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cb_asc = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cb_sortCondition = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.soreTitleLabel = new DetectionSystem.Control.DALabel();
            this.btn_reset = new DetectionSystem.Views.Control.AlertButton();
            this.btn_search = new OtherSystem.DAButton();
            this.dt_endTime = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.daLabel2 = new DetectionSystem.Control.DALabel();
            this.dt_startTime = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.cb_timeCondition = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.tb_condition = new DetectionSystem.Control.DATextBox();
            this.cb_condition = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.filterTitleLabel = new DetectionSystem.Control.DALabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lpl_line = new DetectionSystem.Views.Control.LinePanel();
            this.lbl_empty = new DetectionSystem.Control.DALabel();
            this.pc_page = new DetectionSystem.Views.Vendor.Control.PageControl();
            this.dgv_patients = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.linePanel1 = new DetectionSystem.Views.Control.LinePanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btn_batchImport = new OtherSystem.BorderButton();
            this.btn_importTemplate = new OtherSystem.BorderButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dt_endTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dt_startTime)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_patients)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.linePanel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1184, 483);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cb_desc);
            this.panel1.Controls.Add(this.cb_asc);
            this.panel1.Controls.Add(this.cb_sortCondition);
            this.panel1.Controls.Add(this.soreTitleLabel);
            this.panel1.Controls.Add(this.btn_reset);
            this.panel1.Controls.Add(this.btn_search);
            this.panel1.Controls.Add(this.dt_endTime);
            this.panel1.Controls.Add(this.daLabel2);
            this.panel1.Controls.Add(this.dt_startTime);
            this.panel1.Controls.Add(this.cb_timeCondition);
            this.panel1.Controls.Add(this.tb_condition);
            this.panel1.Controls.Add(this.cb_condition);
            this.panel1.Controls.Add(this.filterTitleLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(20, 51);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1144, 90);
            this.panel1.TabIndex = 0;
            // 
            // cb_desc
            // 
            this.cb_desc.AutoSize = true;
            this.cb_desc.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_desc.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.cb_desc.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_desc.Location = new System.Drawing.Point(374, 55);
            this.cb_desc.Name = "cb_desc";
            this.cb_desc.Size = new System.Drawing.Size(51, 18);
            this.cb_desc.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_desc.TabIndex = 12;
            this.cb_desc.Text = "降序";
            this.cb_desc.Click += new System.EventHandler(this.cb_asc_Click);
            // 
            // cb_asc
            // 
            this.cb_asc.AutoSize = true;
            this.cb_asc.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_asc.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.cb_asc.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_asc.Location = new System.Drawing.Point(228, 55);
            this.cb_asc.Name = "cb_asc";
            this.cb_asc.Size = new System.Drawing.Size(51, 18);
            this.cb_asc.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_asc.TabIndex = 11;
            this.cb_asc.Text = "升序";
            this.cb_asc.Click += new System.EventHandler(this.cb_asc_Click);
            // 
            // cb_sortCondition
            // 
            this.cb_sortCondition.DisplayMember = "Text";
            this.cb_sortCondition.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_sortCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_sortCondition.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_sortCondition.FormattingEnabled = true;
            this.cb_sortCondition.ItemHeight = 15;
            this.cb_sortCondition.Location = new System.Drawing.Point(61, 54);
            this.cb_sortCondition.Name = "cb_sortCondition";
            this.cb_sortCondition.Size = new System.Drawing.Size(161, 21);
            this.cb_sortCondition.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_sortCondition.TabIndex = 10;
            this.cb_sortCondition.SelectedIndexChanged += new System.EventHandler(this.cb_sortCondition_SelectedIndexChanged);
            // 
            // soreTitleLabel
            // 
            this.soreTitleLabel.AutoSize = true;
            this.soreTitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.soreTitleLabel.Location = new System.Drawing.Point(0, 53);
            this.soreTitleLabel.Name = "soreTitleLabel";
            this.soreTitleLabel.Size = new System.Drawing.Size(56, 16);
            this.soreTitleLabel.TabIndex = 9;
            this.soreTitleLabel.Text = "排序：";
            this.soreTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_reset
            // 
            this.btn_reset.AutoSize = true;
            this.btn_reset.BackColor = System.Drawing.Color.White;
            this.btn_reset.FlatAppearance.BorderSize = 0;
            this.btn_reset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_reset.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_reset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_reset.Location = new System.Drawing.Point(988, 9);
            this.btn_reset.Name = "btn_reset";
            this.btn_reset.Size = new System.Drawing.Size(75, 26);
            this.btn_reset.TabIndex = 8;
            this.btn_reset.Text = "重置";
            this.btn_reset.UseVisualStyleBackColor = false;
            this.btn_reset.Click += new System.EventHandler(this.btn_reset_Click);
            // 
            // btn_search
            // 
            this.btn_search.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_search.FlatAppearance.BorderSize = 0;
            this.btn_search.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_search.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_search.ForeColor = System.Drawing.Color.White;
            this.btn_search.Location = new System.Drawing.Point(907, 9);
            this.btn_search.Name = "btn_search";
            this.btn_search.Size = new System.Drawing.Size(75, 30);
            this.btn_search.TabIndex = 7;
            this.btn_search.Text = "查找";
            this.btn_search.UseVisualStyleBackColor = false;
            this.btn_search.Click += new System.EventHandler(this.btn_search_Click);
            // 
            // dt_endTime
            // 
            this.dt_endTime.BackgroundStyle.Class = "DateTimeInputBackground";
            this.dt_endTime.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_endTime.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.dt_endTime.ButtonDropDown.Visible = true;
            this.dt_endTime.CustomFormat = "yyyy/MM/dd";
            this.dt_endTime.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dt_endTime.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.dt_endTime.IsPopupCalendarOpen = false;
            this.dt_endTime.Location = new System.Drawing.Point(772, 15);
            this.dt_endTime.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_endTime.MonthCalendar.CalendarDimensions = new System.Drawing.Size(1, 1);
            this.dt_endTime.MonthCalendar.ClearButtonVisible = true;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_endTime.MonthCalendar.DisplayMonth = new System.DateTime(2018, 9, 1, 0, 0, 0, 0);
            this.dt_endTime.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.dt_endTime.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.dt_endTime.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.dt_endTime.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_endTime.MonthCalendar.TodayButtonVisible = true;
            this.dt_endTime.Name = "dt_endTime";
            this.dt_endTime.Size = new System.Drawing.Size(120, 21);
            this.dt_endTime.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.dt_endTime.TabIndex = 6;
            // 
            // daLabel2
            // 
            this.daLabel2.AutoSize = true;
            this.daLabel2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel2.Location = new System.Drawing.Point(749, 16);
            this.daLabel2.Name = "daLabel2";
            this.daLabel2.Size = new System.Drawing.Size(16, 16);
            this.daLabel2.TabIndex = 5;
            this.daLabel2.Text = "-";
            this.daLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dt_startTime
            // 
            this.dt_startTime.BackgroundStyle.Class = "DateTimeInputBackground";
            this.dt_startTime.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_startTime.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.dt_startTime.ButtonDropDown.Visible = true;
            this.dt_startTime.CustomFormat = "yyyy/MM/dd";
            this.dt_startTime.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dt_startTime.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.dt_startTime.IsPopupCalendarOpen = false;
            this.dt_startTime.Location = new System.Drawing.Point(624, 15);
            this.dt_startTime.MinDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            this.dt_startTime.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_startTime.MonthCalendar.CalendarDimensions = new System.Drawing.Size(1, 1);
            this.dt_startTime.MonthCalendar.ClearButtonVisible = true;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_startTime.MonthCalendar.DisplayMonth = new System.DateTime(2018, 9, 1, 0, 0, 0, 0);
            this.dt_startTime.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.dt_startTime.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.dt_startTime.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.dt_startTime.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_startTime.MonthCalendar.TodayButtonVisible = true;
            this.dt_startTime.Name = "dt_startTime";
            this.dt_startTime.Size = new System.Drawing.Size(120, 21);
            this.dt_startTime.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.dt_startTime.TabIndex = 4;
            // 
            // cb_timeCondition
            // 
            this.cb_timeCondition.DisplayMember = "Text";
            this.cb_timeCondition.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_timeCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_timeCondition.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_timeCondition.FormattingEnabled = true;
            this.cb_timeCondition.ItemHeight = 15;
            this.cb_timeCondition.Location = new System.Drawing.Point(461, 14);
            this.cb_timeCondition.Name = "cb_timeCondition";
            this.cb_timeCondition.Size = new System.Drawing.Size(148, 21);
            this.cb_timeCondition.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_timeCondition.TabIndex = 3;
            // 
            // tb_condition
            // 
            this.tb_condition.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_condition.Location = new System.Drawing.Point(182, 14);
            this.tb_condition.Multiline = true;
            this.tb_condition.Name = "tb_condition";
            this.tb_condition.Placeholder = null;
            this.tb_condition.SecureTextEntry = false;
            this.tb_condition.Size = new System.Drawing.Size(273, 21);
            this.tb_condition.TabIndex = 2;
            // 
            // cb_condition
            // 
            this.cb_condition.DisplayMember = "Text";
            this.cb_condition.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_condition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_condition.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_condition.FormattingEnabled = true;
            this.cb_condition.ItemHeight = 15;
            this.cb_condition.Location = new System.Drawing.Point(61, 14);
            this.cb_condition.Name = "cb_condition";
            this.cb_condition.Size = new System.Drawing.Size(104, 21);
            this.cb_condition.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_condition.TabIndex = 1;
            // 
            // filterTitleLabel
            // 
            this.filterTitleLabel.AutoSize = true;
            this.filterTitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.filterTitleLabel.Location = new System.Drawing.Point(0, 12);
            this.filterTitleLabel.Name = "filterTitleLabel";
            this.filterTitleLabel.Size = new System.Drawing.Size(56, 16);
            this.filterTitleLabel.TabIndex = 0;
            this.filterTitleLabel.Text = "筛选：";
            this.filterTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lpl_line);
            this.panel2.Controls.Add(this.lbl_empty);
            this.panel2.Controls.Add(this.pc_page);
            this.panel2.Controls.Add(this.dgv_patients);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(20, 141);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1144, 342);
            this.panel2.TabIndex = 1;
            // 
            // lpl_line
            // 
            this.lpl_line.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.lpl_line.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lpl_line.Location = new System.Drawing.Point(0, 268);
            this.lpl_line.Name = "lpl_line";
            this.lpl_line.Size = new System.Drawing.Size(1144, 24);
            this.lpl_line.TabIndex = 7;
            // 
            // lbl_empty
            // 
            this.lbl_empty.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_empty.Location = new System.Drawing.Point(661, 64);
            this.lbl_empty.Name = "lbl_empty";
            this.lbl_empty.Size = new System.Drawing.Size(100, 23);
            this.lbl_empty.TabIndex = 6;
            this.lbl_empty.Text = "暂无记录!";
            this.lbl_empty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pc_page
            // 
            this.pc_page.BackColor = System.Drawing.Color.White;
            this.pc_page.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pc_page.Location = new System.Drawing.Point(0, 292);
            this.pc_page.Name = "pc_page";
            this.pc_page.Size = new System.Drawing.Size(1144, 50);
            this.pc_page.TabIndex = 5;
            this.pc_page.TotalCount = 0;
            this.pc_page.TotalPage = 1;
            // 
            // dgv_patients
            // 
            this.dgv_patients.AllowUserToAddRows = false;
            this.dgv_patients.AllowUserToDeleteRows = false;
            this.dgv_patients.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_patients.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column8,
            this.Column9});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_patients.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_patients.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dgv_patients.Location = new System.Drawing.Point(0, 0);
            this.dgv_patients.Name = "dgv_patients";
            this.dgv_patients.ReadOnly = true;
            this.dgv_patients.RowTemplate.Height = 23;
            this.dgv_patients.Size = new System.Drawing.Size(576, 249);
            this.dgv_patients.TabIndex = 4;
            this.dgv_patients.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_patients_CellMouseDoubleClick);
            // 
            // Column1
            // 
            this.Column1.FillWeight = 37F;
            this.Column1.HeaderText = "#";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.FillWeight = 127F;
            this.Column2.HeaderText = "";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.FillWeight = 62F;
            this.Column3.HeaderText = "";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            this.Column4.FillWeight = 62F;
            this.Column4.HeaderText = "";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column5
            // 
            this.Column5.FillWeight = 114F;
            this.Column5.HeaderText = "";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // Column6
            // 
            this.Column6.FillWeight = 210F;
            this.Column6.HeaderText = "";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            // 
            // Column8
            // 
            this.Column8.FillWeight = 156F;
            this.Column8.HeaderText = "登记日期";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            // 
            // Column9
            // 
            this.Column9.FillWeight = 156F;
            this.Column9.HeaderText = "最近检查日期";
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            // 
            // linePanel1
            // 
            this.linePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.linePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linePanel1.Location = new System.Drawing.Point(20, 40);
            this.linePanel1.Margin = new System.Windows.Forms.Padding(0);
            this.linePanel1.Name = "linePanel1";
            this.linePanel1.Size = new System.Drawing.Size(1144, 1);
            this.linePanel1.TabIndex = 8;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btn_batchImport);
            this.panel3.Controls.Add(this.btn_importTemplate);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(20, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1144, 40);
            this.panel3.TabIndex = 9;
            // 
            // btn_batchImport
            // 
            this.btn_batchImport.BackColor = System.Drawing.Color.White;
            this.btn_batchImport.Checked = false;
            this.btn_batchImport.DefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_batchImport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_batchImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_batchImport.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_batchImport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_batchImport.Image = ((System.Drawing.Image)(resources.GetObject("btn_batchImport.Image")));
            this.btn_batchImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_batchImport.Location = new System.Drawing.Point(1007, 5);
            this.btn_batchImport.Name = "btn_batchImport";
            this.btn_batchImport.Size = new System.Drawing.Size(102, 30);
            this.btn_batchImport.TabIndex = 1;
            this.btn_batchImport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_batchImport.UseVisualStyleBackColor = false;
            this.btn_batchImport.Click += new System.EventHandler(this.btn_batchImport_Click);
            // 
            // btn_importTemplate
            // 
            this.btn_importTemplate.BackColor = System.Drawing.Color.White;
            this.btn_importTemplate.Checked = false;
            this.btn_importTemplate.DefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_importTemplate.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_importTemplate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_importTemplate.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_importTemplate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_importTemplate.Image = ((System.Drawing.Image)(resources.GetObject("btn_importTemplate.Image")));
            this.btn_importTemplate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_importTemplate.Location = new System.Drawing.Point(862, 5);
            this.btn_importTemplate.Name = "btn_importTemplate";
            this.btn_importTemplate.Size = new System.Drawing.Size(102, 30);
            this.btn_importTemplate.TabIndex = 0;
            this.btn_importTemplate.Text = "导入模板";
            this.btn_importTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_importTemplate.UseVisualStyleBackColor = false;
            this.btn_importTemplate.Click += new System.EventHandler(this.btn_importTemplate_Click);
            // 
            // AlertPatientManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 483);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AlertPatientManagerForm";
            this.Text = " ";
            this.Title = " ";
            this.Load += new System.EventHandler(this.AlertPatientManagerForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dt_endTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dt_startTime)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_patients)).EndInit();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private DetectionSystem.Control.DALabel filterTitleLabel;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_condition;
        private DetectionSystem.Control.DATextBox tb_condition;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_timeCondition;
        /// <summary>
        /// The start and end pickers are read through ValueObject for emptiness and through Value
        /// for the date.
        /// </summary>
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dt_endTime;
        private DetectionSystem.Control.DALabel daLabel2;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dt_startTime;
        private OtherSystem.DAButton btn_search;
        private DetectionSystem.Views.Control.AlertButton btn_reset;
        private DetectionSystem.Control.DALabel soreTitleLabel;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_sortCondition;
        /// <summary>
        /// cb_asc and cb_desc are radio-style CheckBoxX controls, and both have Click wired to
        /// cb_asc_Click.
        /// </summary>
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_asc;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_desc;
        private DetectionSystem.Views.Control.LinePanel lpl_line;
        private DetectionSystem.Control.DALabel lbl_empty;
        /// <summary>
        /// Raises SearchAction on page changes and ChoosePatientAction through the delegates set in
        /// the constructor.
        /// </summary>
        private DetectionSystem.Views.Vendor.Control.PageControl pc_page;
        /// <summary>
        /// Read-only grid with eight columns. Rows are added by code only, since adding and
        /// deleting rows are disabled.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX dgv_patients;
        private DetectionSystem.Views.Control.LinePanel linePanel1;
        private System.Windows.Forms.Panel panel3;
        private OtherSystem.BorderButton btn_importTemplate;
        private OtherSystem.BorderButton btn_batchImport;
        /// <summary>
        /// Eight text columns, Column1 through Column9 without a Column7, matching the eight titles
        /// in InitForm.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;

        #endregion
    }
}
