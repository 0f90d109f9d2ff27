/*
 * Dialog that lists a patient's lung-report inspection sheets and lets the user pick one as the
 * reference. It marks with a check the sheet whose FVC item id equals the client's reference item
 * id. Load sends a request, and LoadSheetsSuccess then reads the cached list on the UI thread;
 * grid rows map one-to-one, by index, onto _sheetList. Confirming with no sheet id hands the pick
 * to FinishReferenceInspectSheet. Otherwise it sends EditSheetItemReference, linking the current
 * sheet's reference item to the picked FVC item, and then calls EditReferenceInspectSheet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BasicModule;
using BasicModule.Investigation.Model;
using DetectionSystem.Views.Vendor.Forms;
using Tool;

namespace DetectionSystem.Views.LungFuncation
{
    /// <summary>
    /// 选择参比（用药前）检查单：列出受检者已出报告的FVC检查单。
    /// 有当前检查单时修改它的参比（EditReferenceInspectSheet），否则交给新建支气管舒张检查单（FinishReferenceInspectSheet）。
    /// </summary>
    public class AlertAssociationInspectSheetForm : AlertBaseForm
    {
        public delegate void EditReferenceInspectSheetHandler(InspectionSheetAPIModel inspectSheet);
        public delegate void FinishReferenceInspectSheetHandler(InspectionSheetAPIModel inspectSheet, int? source, string thirdPatientId);
        public EditReferenceInspectSheetHandler EditReferenceInspectSheet;
        public FinishReferenceInspectSheetHandler FinishReferenceInspectSheet;

        private string _patientId;
        private string _inspectionSheetId;
        /// <summary>
        /// _source and _thirdPatientId are only passed on to FinishReferenceInspectSheet.
        /// </summary>
        private int? _source;
        private string _thirdPatientId;
        private List<InspectionSheetAPIModel> _sheetList = new List<InspectionSheetAPIModel>();
        /// <summary>
        /// Set when the user confirms, and read later by EditReferenceSuccess, which runs only
        /// after the server replies.
        /// </summary>
        private InspectionSheetAPIModel _chosenSheet;
        private SynchronizationContext mSycContext;

        private DevComponents.DotNetBar.Controls.DataGridViewX dgv_sheets;
        private OtherSystem.DAButton btn_sure;

        public AlertAssociationInspectSheetForm(string patientId, string inspectionSheetId, int? source, string thirdPatientId)
        {
            InitializeComponent();
            _patientId = patientId;
            _inspectionSheetId = inspectionSheetId;
            _source = source;
            _thirdPatientId = thirdPatientId;
            mSycContext = SynchronizationContext.Current;
            this.Load += AlertAssociationInspectSheetForm_Load;
        }

        private void AlertAssociationInspectSheetForm_Load(object sender, EventArgs e)
        {
            Dictionary<string, object> parames = new Dictionary<string, object>();
            parames["patientId"] = _patientId;
            // The sheet id is sent only when it is present; otherwise the query carries the
            // patient id alone.
            if (!string.IsNullOrEmpty(_inspectionSheetId))
            {
                parames["inspectionSheetId"] = _inspectionSheetId;
            }
            ResponseLister lister = new ResponseLister();
            // No error callback is set, so the grid is filled only after a successful load.
            lister.ResponseSuccess = (response, p) => mSycContext.Post(LoadSheetsSuccess, null);
            DetectionClient.GetInstance().LoadLungReportInvestigationRecords(parames, lister);
        }

        private void LoadSheetsSuccess(object state)
        {
            // The response body is not used. The list is read from the client by patient id, and
            // null becomes an empty list so the loop and the confirm bounds check still work.
            _sheetList = DetectionClient.GetInstance().GetLungReoportInvestionRecordList(_patientId) ?? new List<InspectionSheetAPIModel>();
            string referItemId = DetectionClient.GetInstance().GetReferInspectionItemId();
            dgv_sheets.Rows.Clear();
            foreach (InspectionSheetAPIModel sheet in _sheetList)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel fvcItem = PfmRecordTool.GetLungInspectionItem(sheet, 1);
                // For example, if the reference item id is "12" and a sheet's FVC item Id is 12,
                // that row gets the check mark. A missing FVC item or a null reference id leaves
                // the mark blank.
                bool current = fvcItem != null && referItemId != null && fvcItem.Id.ToString() == referItemId;
                dgv_sheets.Rows.Add(current ? "√" : "", sheet.SheetNumber,
                    ToolManager.ConvertToDateTime(sheet.InspectionTime).ToString("yyyy-MM-dd HH:mm"));
            }
            dgv_sheets.ClearSelection();
        }

        private void btn_sure_Click(object sender, EventArgs e)
        {
            // The row index is used directly as the _sheetList index, which holds because rows
            // were added in list order.
            if (dgv_sheets.CurrentRow == null || dgv_sheets.CurrentRow.Index >= _sheetList.Count)
            {
                return;
            }
            _chosenSheet = _sheetList[dgv_sheets.CurrentRow.Index];
            InspectionSheetAPIModel.InspectionItemAPIModel fvcItem = PfmRecordTool.GetLungInspectionItem(_chosenSheet, 1);
            // The FVC item's Id is sent as referenceItemId below, so a sheet without an FVC item
            // cannot be chosen.
            if (fvcItem == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(_inspectionSheetId))
            {
                // The form closes before the callback runs, the same order EditReferenceSuccess
                // uses.
                Close();
                if (FinishReferenceInspectSheet != null)
                {
                    FinishReferenceInspectSheet(_chosenSheet, _source, _thirdPatientId);
                }
                return;
            }
            // 当前检查单中引用参比的项目
            InspectionSheetAPIModel current = DetectionClient.GetInstance().GetInspectionSheetAPIModel();
            // The reference item comes only from the client's current sheet, and only when that
            // sheet's Id equals _inspectionSheetId. If no item there has IsReference 1, nothing is
            // sent.
            InspectionSheetAPIModel.InspectionItemAPIModel referItem = current == null || current.Id != _inspectionSheetId ? null
                : current.InspectionItemList.FirstOrDefault(item => item.IsReference == 1);
            if (referItem == null)
            {
                return;
            }
            Dictionary<string, object> parames = new Dictionary<string, object>();
            parames["inspectionSheetId"] = _inspectionSheetId;
            parames["itemId"] = referItem.Id;
            parames["referenceItemId"] = fvcItem.Id;
            ResponseLister lister = new ResponseLister();
            lister.ResponseSuccess = (response, p) => mSycContext.Post(EditReferenceSuccess, null);
            // An error shows the code in an OK dialog on the UI thread, and the form stays open
            // for another pick.
            lister.ResponseError = (code, msg, p) => mSycContext.Post(s => new AlertBaseOKForm() { ResponseError = code }.ShowDialog(), null);
            DetectionClient.GetInstance().EditSheetItemReference(parames, lister);
        }

        private void EditReferenceSuccess(object state)
        {
            Close();
            if (EditReferenceInspectSheet != null)
            {
                EditReferenceInspectSheet(_chosenSheet);
            }
        }

        private void InitializeComponent()
        {
            this.dgv_sheets = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.btn_sure = new OtherSystem.DAButton();
            Panel bottomPanel = new Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_sheets)).BeginInit();
            this.SuspendLayout();

            this.dgv_sheets.Dock = DockStyle.Fill;
            this.dgv_sheets.AllowUserToAddRows = false;
            this.dgv_sheets.AllowUserToDeleteRows = false;
            this.dgv_sheets.AllowUserToResizeRows = false;
            this.dgv_sheets.ReadOnly = true;
            this.dgv_sheets.RowHeadersVisible = false;
            this.dgv_sheets.MultiSelect = false;
            this.dgv_sheets.BackgroundColor = Color.White;
            this.dgv_sheets.BorderStyle = BorderStyle.None;
            this.dgv_sheets.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_sheets.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_sheets.RowTemplate.Height = 30;
            this.dgv_sheets.PaintEnhancedSelection = false;
            this.dgv_sheets.RowsDefaultCellStyle.SelectionBackColor = CommonColor.ButtonColorWithBreathDarkGray;
            this.dgv_sheets.RowsDefaultCellStyle.SelectionForeColor = Color.Black;
            this.dgv_sheets.Columns.Add("current", "");
            this.dgv_sheets.Columns.Add("sheetNumber", ResourceCulture.GetString("pulmonaryScreeningFormSheetNumberTitle"));
            this.dgv_sheets.Columns.Add("inspectionTime", ResourceCulture.GetString("pulmonaryScreeningFormTestTimeTitle"));
            this.dgv_sheets.Columns[0].FillWeight = 20;
            this.dgv_sheets.CellDoubleClick += (sender, e) => { if (e.RowIndex >= 0) btn_sure_Click(sender, e); };

            this.btn_sure.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
            this.btn_sure.Font = ResourceCulture.GetFont(10.5f);
            this.btn_sure.Size = new Size(120, 34);
            this.btn_sure.Anchor = AnchorStyles.None;
            this.btn_sure.Location = new Point(200, 8);
            this.btn_sure.Click += new EventHandler(this.btn_sure_Click);
            bottomPanel.Dock = DockStyle.Bottom;
            bottomPanel.Height = 50;
            bottomPanel.Controls.Add(this.btn_sure);

            this.ClientSize = new Size(520, 360);
            this.Controls.Add(this.dgv_sheets);
            this.Controls.Add(bottomPanel);
            this.Name = "AlertAssociationInspectSheetForm";
            this.Text = ResourceCulture.GetString("pulmonaryScreeningFormBeforeSheetTitle");
            this.Title = this.Text;
            ((System.ComponentModel.ISupportInitialize)(this.dgv_sheets)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
