/*
 * Builds a paged grid of inspection sheets and keeps it in step with the server through
 * DetectionClient. LoadPage sends an asynchronous request with the saved search condition. The
 * reply is posted back to the thread that built the form, where LoadSheetsSuccess refills the grid
 * and recomputes the page count. Grid rows and _inspectionSheetList share the same index, which
 * lets a cell click find its sheet. Export first asks for a folder, then requests every matching
 * sheet in one call and hands those with a report time to the import dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BasicModule;
using BasicModule.Client.Investigation.Model;
using BasicModule.Investigation.Model;
using DetectionSystem.Views.Home;
using DetectionSystem.Views.LungFuncation;
using DetectionSystem.Views.PatientInfo;
using DetectionSystem.Views.Vendor.Forms;
using Tool;

namespace DetectionSystem.Views.MainViews
{
    /// <summary>
    /// Work-ledger page of the main window: the inspection sheets of all patients, a page at a
    /// time, filtered by the saved advanced search. Details open in PulmonaryScreeningForm in its
    /// work-ledger state; the reports of every matching sheet can be exported as PDF.
    /// </summary>
    public class WorkLedgerForm : Form
    {
        /// <summary>
        /// Rows per request; it is also the divisor for the page count.
        /// </summary>
        private const int PageSize = 20;

        /// <summary>
        /// Captured in the constructor so client callbacks, which may arrive on another thread, can
        /// be posted back to the UI thread. The form must therefore be constructed on the UI
        /// thread.
        /// </summary>
        private SynchronizationContext mSycContext;
        private DataGridView dgv_content;
        private Label lbl_page;
        private int _page = 1;
        /// <summary>
        /// Starts at 1, so the very first LoadPage(1) passes the range check before any count is
        /// known.
        /// </summary>
        private int _totalPage = 1;
        /// <summary>
        /// Set by the export button and read later by LoadExportSheetsSuccess, once the
        /// asynchronous load has finished.
        /// </summary>
        private string _exportPath;
        /// <summary>
        /// Holds the current page's sheets in the same order as the grid rows. The click handler
        /// indexes it by row.
        /// </summary>
        private List<InspectionSheetAPIModel> _inspectionSheetList = new List<InspectionSheetAPIModel>();

        /// <summary>
        /// The detail form while it is open; the main window routes device results to it.
        /// </summary>
        public PulmonaryScreeningForm DetailForm;

        /// <summary>
        /// Column headers by index. The two empty titles are columns 6 and 7, whose cells hold
        /// clickable texts that dgv_content_CellClick reacts to.
        /// </summary>
        private string[] _titles = new string[]{
            ResourceCulture.GetString("workLedgerFormSheetNumberTitle"),
            ResourceCulture.GetString("mainFormNameTitle"),
            ResourceCulture.GetString("editPatientFormAgeTitle"),
            ResourceCulture.GetString("workLedgerFormTestTimeTitle"),
            ResourceCulture.GetString("workLedgerFormSheetTypeTitle"),
            ResourceCulture.GetString("workLedgerFormStateTitle"),
            "",
            "",
        };

        public WorkLedgerForm()
        {
            mSycContext = SynchronizationContext.Current;
            BackColor = CommonColor.BackgroupColorWithMainColor;

            // Docking order matters: the fill grid is added before the two edge panels, so it
            // takes only the space they leave.
            FlowLayoutPanel topPanel = new FlowLayoutPanel() { Dock = DockStyle.Top, Height = 40, Padding = new Padding(5) };
            topPanel.Controls.Add(CreateButton(ResourceCulture.GetString("workLedgerFormSuperSearchTitle"), btn_search_Click));
            topPanel.Controls.Add(CreateButton(ResourceCulture.GetString("workLedgerFormImportSettingTitle"), btn_importSetting_Click));
            topPanel.Controls.Add(CreateButton("导出", btn_import_Click));

            FlowLayoutPanel bottomPanel = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 40, Padding = new Padding(5) };
            // LoadPage ignores targets outside 1.._totalPage, so these buttons do nothing on the
            // first or last page.
            bottomPanel.Controls.Add(CreateButton("<", (s, e) => LoadPage(_page - 1)));
            lbl_page = new Label() { AutoSize = true, Padding = new Padding(0, 8, 0, 0), Font = ResourceCulture.GetFont(10.5f) };
            bottomPanel.Controls.Add(lbl_page);
            bottomPanel.Controls.Add(CreateButton(">", (s, e) => LoadPage(_page + 1)));

            dgv_content = new DataGridView()
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BorderStyle = BorderStyle.None,
                BackgroundColor = Color.White
            };
            dgv_content.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgv_content.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgv_content.RowsDefaultCellStyle.SelectionBackColor = CommonColor.ButtonColorWithBreathDarkGray;
            dgv_content.RowsDefaultCellStyle.SelectionForeColor = Color.Black;
            for (int i = 0; i < _titles.Length; i++)
            {
                dgv_content.Columns.Add("column" + i, _titles[i]);
                dgv_content.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            // Colours the detail and report columns like links, since clicking them opens dialogs.
            dgv_content.Columns[6].DefaultCellStyle.ForeColor = dgv_content.Columns[7].DefaultCellStyle.ForeColor = CommonColor.TextColorWithBreathBlue;
            dgv_content.CellClick += dgv_content_CellClick;

            Controls.Add(dgv_content);
            Controls.Add(bottomPanel);
            Controls.Add(topPanel);
            // The first page is requested on Load rather than in the constructor, so the grid and
            // label exist when the reply arrives.
            Load += (s, e) => LoadPage(1);
        }

        private Button CreateButton(string text, EventHandler click)
        {
            Button button = new Button() { Text = text, AutoSize = true, FlatStyle = FlatStyle.Flat, BackColor = Color.White, Font = ResourceCulture.GetFont(10.5f) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// The saved condition applies only once the advanced search confirmed it; otherwise all
        /// sheets are listed.
        /// </summary>
        private Dictionary<string, object> SearchParames(int page, int size)
        {
            // A missing or unconfirmed saved condition is replaced by an empty model; the server
            // then sees no filter.
            SearchConditionModel model = LocalFileManagerTool.ReadSearchCondition();
            if (model == null || !model.Effective)
            {
                model = new SearchConditionModel();
            }
            Dictionary<string, object> parames = new Dictionary<string, object>();
            parames["model"] = model;
            parames["page"] = page;
            parames["size"] = size;
            return parames;
        }

        /// <summary>
        /// Loads one page of the filtered list. Out-of-range pages are dropped silently. _page
        /// changes before the reply arrives, so the label shows the new number once the success
        /// handler runs.
        /// </summary>
        public void LoadPage(int page)
        {
            if (page < 1 || page > _totalPage)
            {
                return;
            }
            _page = page;
            ResponseLister responseLister = new ResponseLister();
            // Both handlers only post; all grid work happens in the posted methods on the UI
            // thread.
            responseLister.ResponseSuccess = (response, parames) => mSycContext.Post(LoadSheetsSuccess, response);
            responseLister.ResponseError = (errorCode, errorMg, parames) => mSycContext.Post(LoadSheetsError, errorCode);
            DetectionClient.GetInstance().LoadInspectionSheetsByAdvancedSearch(SearchParames(page, PageSize), responseLister);
        }

        private void LoadSheetsError(object state)
        {
            AlertBaseOKForm alert = new AlertBaseOKForm();
            alert.NormalNoBtnError = ResourceCulture.GetString("imporPatientSystemErrorTitle");
            alert.ShowDialog();
        }

        private void LoadSheetsSuccess(object state)
        {
            _inspectionSheetList = state as List<InspectionSheetAPIModel> ?? new List<InspectionSheetAPIModel>();
            // The page count comes from the client's total, not from the page just received. For
            // example, 41 sheets give (41 - 1) / 20 + 1 = 3 pages and 40 give 2. For 0, (0 - 1) /
            // 20 truncates to 0, so the result is 1, and Math.Max also keeps it at least 1.
            int totalCount = DetectionClient.GetInstance().GetAllPatientInspectionSheetsTotalCount(1);
            _totalPage = Math.Max(1, (totalCount - 1) / PageSize + 1);
            lbl_page.Text = _page + "/" + _totalPage;

            dgv_content.Rows.Clear();
            foreach (InspectionSheetAPIModel sheet in _inspectionSheetList)
            {
                double time;
                // The sheet counts as bronchial only when its first inspection item has type 2; an
                // empty or null list falls back to the FVC label.
                bool bronchial = sheet.InspectionItemList != null && sheet.InspectionItemList.Count > 0 && sheet.InspectionItemList[0].Type == 2;
                // Cell values follow the _titles order. The time is formatted only when the stored
                // text parses as a number, otherwise the cell stays blank.
                int row = dgv_content.Rows.Add(
                    sheet.SheetNumber,
                    sheet.Name,
                    ToolManager.GetAge(sheet.Birth),
                    double.TryParse(sheet.InspectionTime, out time) ? ToolManager.ConvertToDateTime(sheet.InspectionTime).ToString("yyyy-MM-dd HH:mm") : "",
                    ResourceCulture.GetString(bronchial ? "workLedgerFormBroTitle" : "workLedgerFormFvcTitle"),
                    ResourceCulture.GetString(sheet.SheetStatus == 0 ? "workLedgerFormNoReportTitle" : "workLedgerFormHasReportTitle"),
                    ResourceCulture.GetString("workLedgerFormDetailTitle"),
                    sheet.SheetStatus == 0 ? "" : ResourceCulture.GetString("workLedgerFormReadReportTitle"));
                dgv_content.Rows[row].Height = 30;
            }
        }

        private void dgv_content_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks give row -1, and a row past the list can show while a reload is
            // pending; both are ignored.
            if (e.RowIndex < 0 || e.RowIndex >= _inspectionSheetList.Count)
            {
                return;
            }
            InspectionSheetAPIModel sheet = _inspectionSheetList[e.RowIndex];
            if (e.ColumnIndex == 6)
            {
                // The detail opens modally in its work-ledger state. DetailForm is public so the
                // main window can reach it while the dialog is up.
                DetailForm = new PulmonaryScreeningForm(sheet.Id, FormGlobalAttributes.ScreeningPageState.ScreeningPageStateWorkLedgerDetail, null);
                DetailForm.RowIndex = e.RowIndex;
                DetailForm.MinimizeBox = false;
                DetailForm.MaximizeBox = false;
                DetailForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                DetailForm.Text = ResourceCulture.GetString("workLedgerFormDetailTitle");
                DetailForm.ShowDialog();
                // Cleared once the dialog closes, so nothing is routed to a closed form. The
                // global state is then set to the detail-closed value.
                DetailForm = null;
                FormGlobalAttributes.AlertScreeningPageStateEnum = FormGlobalAttributes.AlertScreeningPageState.AlertScreeningPageStateWorkLedgerDetailClose;
                // A test, discard, delete, advice or upload in the detail changes the sheet, so
                // the page is read again.
                LoadPage(_page);
            }
            else if (e.ColumnIndex == 7 && sheet.SheetStatus != 0)
            {
                new AlertHtmlReportForm(sheet.Id).ShowDialog();
            }
        }

        private void btn_search_Click(object sender, EventArgs e)
        {
            AlertAdvancedSearchForm form = new AlertAdvancedSearchForm();
            // The search form calls back only when a search is applied; the list restarts at page
            // 1, which always passes the range check.
            form.AdvancedSearchLister = model => LoadPage(1);
            form.ShowDialog();
        }

        private void btn_importSetting_Click(object sender, EventArgs e)
        {
            new AlertImportSettingForm().ShowDialog();
        }

        /// <summary>
        /// Loads every sheet matching the search (BLL "all" mode) and exports their reports into
        /// the chosen folder.
        /// </summary>
        private void btn_import_Click(object sender, EventArgs e)
        {
            // Called with the same argument as the page-count code. A zero total skips the folder
            // dialog through short-circuit evaluation.
            int totalCount = DetectionClient.GetInstance().GetAllPatientInspectionSheetsTotalCount(1);
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (totalCount == 0 || dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            _exportPath = dialog.SelectedPath;
            // A page size equal to the total, plus the "all" flag, asks for every matching sheet
            // in one request.
            Dictionary<string, object> parames = SearchParames(1, totalCount);
            parames["all"] = 1;
            ResponseLister responseLister = new ResponseLister();
            // The reply itself is not passed on; the success handler reads the client's sheet list
            // instead. Errors share the page-load alert.
            responseLister.ResponseSuccess = (response, p) => mSycContext.Post(LoadExportSheetsSuccess, null);
            responseLister.ResponseError = (errorCode, errorMg, p) => mSycContext.Post(LoadSheetsError, errorCode);
            DetectionClient.GetInstance().LoadInspectionSheetsByAdvancedSearch(parames, responseLister);
        }

        private void LoadExportSheetsSuccess(object state)
        {
            // Only sheets with a non-empty ReportTime are exported; the import dialog gets the
            // folder chosen earlier.
            new AlertImportingDataForm(_exportPath, DetectionClient.GetInstance().GetAllPatientInspectionSheets().FindAll(sheet => !string.IsNullOrEmpty(sheet.ReportTime))).ShowDialog();
        }
    }
}
