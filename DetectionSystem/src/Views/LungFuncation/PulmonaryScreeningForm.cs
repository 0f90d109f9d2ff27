using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DetectionSystem.Views.Control;
using BasicModule.Device;
using BasicModule.Investigation.Model;
using PfmDevicesPool.Data;
using PfmDevicesPool;
using BasicModule;
using Pfm680Driver;
using Pfm680Driver.Data;
using DetectionSystem.Views.LungFuncation.Controls;
using Tool;
using DetectionSystem.Views.Vendor.Forms;
using DevComponents.DotNetBar;
using DetectionSystem.Views.PatientInfo;
using System.Drawing;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BasicModule.SqlData.Model;
using BasicModule.Account.Model;
using DataSync.Repository;
using Model;

namespace DetectionSystem.Views.LungFuncation
{
    /// <summary>
    /// Form opened either for a project type, where setting Patient later loads that patient's
    /// unfinished sheet, or for an existing sheet id, where the sheet is loaded at once. Both paths
    /// wait in a modal loading dialog until the request answers.
    /// </summary>
    public class PulmonaryScreeningForm : Form
    {
        /// <summary>
        /// Project type of the sheet. The first constructor sets it, and
        /// LoadInvestigationRecordSuccess replaces it from the loaded sheet, resolving a stored 0
        /// to FvcAndPef or Fvc. It is copied to every child panel and passed to
        /// DeleteInspectionSuccess.
        /// </summary>
        private int _sheetType;
        /// <summary>
        /// Clone of the patient given to the Patient setter. While it is null, device trials on the
        /// normal page raise the choose-patient alert instead of being stored.
        /// </summary>
        private BasicModule.Patient.Model.PatientAPIModel patient;
        /// <summary>
        /// Sheet being edited. Load callbacks and EditInspectionSheet replace it, and the device
        /// callbacks read it to check the bound device and to fill sheet and patient ids on new
        /// trials.
        /// </summary>
        private InspectionSheetAPIModel inspectionSheet;
        /// <summary>
        /// Project type last shown in the grid, set by UpdateInspectionItemLister. It starts as
        /// FvcAndPef only when the sheet type is FvcAndPef, and otherwise starts at 0.
        /// </summary>
        private int _currentType;

        /// <summary>
        /// The child panels are created with the form and placed into the designer panels by
        /// InitPanel. Both curve panels sit in curvePanel, and ReloadCurveDevice keeps exactly one
        /// of them visible.
        /// </summary>
        private PatientInfoPanel PatientItemPanel = new PatientInfoPanel();
        private ContentDataGridViewPanel ContentDgvItemPanel = new ContentDataGridViewPanel();
        private NotePanel NoteItemPanel = new NotePanel();
        private Pfm280CurvePanel Pfm280CurveItemPanel = new Pfm280CurvePanel();
        private Pfm680CurvePanel Pfm680CurveItemPanel = new Pfm680CurvePanel();

        /// <summary>
        /// Row of this sheet in the owner's list. It is handed back unchanged with every owner
        /// callback and stays -1 until the owner sets it.
        /// </summary>
        public int RowIndex = -1;

        private LoadingForm loadingForm;
        /// <summary>
        /// Returns a usable loading dialog, making a new one when none exists or the last one was
        /// disposed, and resets Timer to false on every read. Every request path shows it modally
        /// after sending, and each response handler closes it, which ends the modal wait.
        /// </summary>
        private LoadingForm LoadingForm
        {
            get {
                if (loadingForm == null)
                {
                    loadingForm = new LoadingForm();
                }
                if (loadingForm.IsDisposed)
                {
                    loadingForm = new LoadingForm();
                }
                loadingForm.Timer = false;
                return loadingForm;
            }
        }
        /// <summary>
        /// When this is set, LoadUnFinishInvestigationRecordSuccess passes it to the patient panel
        /// and calls AddInspectionSheet once the unfinished sheet has loaded.
        /// InspectionSheetBaseInfoFormClosedLister clears it and tells the owner.
        /// </summary>
        public ViewPftestApplyRecord PftestApplyRecord;

        /// <summary>
        /// Opens a blank screening page for one project type. The sheet arrives later, when the
        /// owner sets Patient.
        /// </summary>
        public PulmonaryScreeningForm(int sheetType)
        {
            InitializeComponent();
            // Captured here so that results arriving on other threads can be posted back to the
            // thread that built the form. Every Post in this class depends on it being non-null,
            // so the form has to be created on a thread that has a SynchronizationContext, such as
            // the Windows Forms UI thread.
            mSycContext = System.Threading.SynchronizationContext.Current;
            this._sheetType = sheetType;
            if (sheetType == (int)PatientInfoPanel.ProjectType.FvcAndPef)
            {
                this._currentType = (int)PatientInfoPanel.ProjectType.FvcAndPef;
            }
            // The project-type constructor always runs in the normal screening state. InitPanel
            // copies this value into the child panels, so it must be set before that call.
            this._screeningEnum = FormGlobalAttributes.ScreeningPageState.ScreeningPageStateNormal;

            this.bottomPanel.BackColor = this.tpl_Content.BackColor = CommonColor.BackgroupColorWithMainColor;
            this.linePanel1.Height = this.linePanel3.Height = 1;
            this.linePanel2.Width = 1;
            this.notePanel.BackColor = this.patientInfoPanel.BackColor = this.dataFormPanel.BackColor = CommonColor.BackgroupColorWithMainColor;
            this.curvePanel.BackColor = Color.White;
            this.dataFormPanel.Height = 300;
            // Content height is the patient panel, plus 300 for the data panel, plus 2 for the
            // one-pixel lines, plus 100 for the note area. With the designer patient height of 202
            // this gives 604.
            this.tpl_Content.Height = patientInfoPanel.Height + dataFormPanel.Height + 2 + 100;

            this.InitPanel(sheetType);
        }

        /// <summary>
        /// 初始化子控件
        /// </summary>
        /// <param name="sheetType"></param>
        private void InitPanel(int? sheetType)
        {
            //Patien
            this.PatientItemPanel.ScreeningEnum = this._screeningEnum;
            // The patient panel reports its actions back through these delegates.
            // EditInspectionSheet and EditReferenceInspectSheetCallback redraw the curves, and
            // DeleteInspection and RemoveReportLister forward to the owner together with RowIndex.
            this.PatientItemPanel.Dock = DockStyle.Fill;
            this.PatientItemPanel.DeleteInspection = DeleteInspection;
            this.PatientItemPanel.RemoveReportLister = RemoveReportLister;
            this.PatientItemPanel.EditInspectionSheet = EditInspectionSheet;
            this.PatientItemPanel.EditInspectionSheetHeightAndWeight = EditInspectionSheetHeightAndWeight;
            this.PatientItemPanel.EditReferenceInspectSheetCallback = EditReferenceInspectSheetCallback;
            this.PatientItemPanel.InspectionSheetBaseInfoFormClosedLister = InspectionSheetBaseInfoFormClosedLister;
            this.patientInfoPanel.Controls.Add(this.PatientItemPanel);
            //ContentDataGridiew
            this.ContentDgvItemPanel.Patient = this.patient;
            this.ContentDgvItemPanel.Dock = DockStyle.Fill;
            this.ContentDgvItemPanel.ScreeningEnum = this._screeningEnum;
            // Selecting rows in the grid calls back once per project type. Each handler updates
            // the note panel and redraws the matching curve, and the FVC handler also recomputes
            // quality grades.
            this.ContentDgvItemPanel.FvcContentDataGridviewCellAction = FvcContentDataGridviewCellAction;
            this.ContentDgvItemPanel.MvvContentDataGridviewCellAction = MvvContentDataGridviewCellAction;
            this.ContentDgvItemPanel.VcContentDataGridviewCellAction = VcContentDataGridviewCellAction;
            this.ContentDgvItemPanel.ChangeMedicineOrderAction = ChangeMedicineOrderAction;
            this.ContentDgvItemPanel.CopyEvaluationListerCallback = CopyEvaluationListerCallback;
            this.ContentDgvItemPanel.UpdateInspectionItemLister = UpdateInspectionItemLister;
            this.dataFormPanel.Controls.Add(this.ContentDgvItemPanel);
            //Note
            this.NoteItemPanel.ScreeningEnum = this._screeningEnum;
            // ViewReportAction handles the note panel's watch, continue and generate or apply
            // buttons. EditAdviceLister forwards remark and result edits to the owner.
            this.NoteItemPanel.ViewReportAction = ViewReportAction;
            this.NoteItemPanel.EditAdviceLister = EditAdviceLister;
            this.NoteItemPanel.Dock = DockStyle.Fill;
            this.notePanel.Controls.Add(this.NoteItemPanel);
            //curve
            Pfm280CurveItemPanel.Dock = DockStyle.Fill;
            Pfm680CurveItemPanel.Dock = DockStyle.Fill;
            // The Pfm280 curve shows by default. Load callbacks, device callbacks and grid
            // callbacks switch to Pfm680 when the sheet needs it.
            Pfm280CurveItemPanel.Visible = true;
            Pfm680CurveItemPanel.Visible = false;
            this.curvePanel.Controls.Add(Pfm280CurveItemPanel);
            this.curvePanel.Controls.Add(Pfm680CurveItemPanel);

            // The sheet-id constructor passes null here, so the panels' SheetType stays unset
            // until the sheet has loaded and LoadInvestigationRecordSuccess assigns it.
            if (sheetType != null)
            {
                this.PatientItemPanel.SheetType = this._sheetType;
                this.ContentDgvItemPanel.SheetType = this._sheetType;
                this.NoteItemPanel.SheetType = (int)sheetType;
            }
        }

        /// <summary>
        /// 编辑Pfm记录
        /// </summary>
        public delegate void EditSelectedPfmRecordHandler(List<FvcPfmRecordAPIModel> dataList);
        /// <summary>
        /// Owner callback raised with the pre-medication list each time the FVC selection in the
        /// grid changes. It is cleared when the form closes so it is never called afterwards.
        /// </summary>
        public EditSelectedPfmRecordHandler EditSelectedPfmRecordLister;
        /// <summary>
        /// Opens an existing sheet by id in the given page state. It then waits on the loading
        /// dialog until the record request answers.
        /// </summary>
        public PulmonaryScreeningForm(string inspectionSheetId, FormGlobalAttributes.ScreeningPageState screeningPageState, EditSelectedPfmRecordHandler editSelectedPfmRecord)
        {
            InitializeComponent();
            mSycContext = System.Threading.SynchronizationContext.Current;
            this._screeningEnum = screeningPageState;
            // The page state is also stored globally, together with the alert state chosen below,
            // so other screens can tell which detail page is open.
            FormGlobalAttributes.ScreeningPageStateEnum = screeningPageState;

            switch (screeningPageState)
            {
                case FormGlobalAttributes.ScreeningPageState.ScreeningPageStateWorkLedgerDetail:
                    FormGlobalAttributes.AlertScreeningPageStateEnum = FormGlobalAttributes.AlertScreeningPageState.AlertScreeningPageStateWorkLedgerDetailOpen;
                    break;
                case FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExaminationDetail:
                    FormGlobalAttributes.AlertScreeningPageStateEnum = FormGlobalAttributes.AlertScreeningPageState.AlertScreeningPageStateExaminationDetailOpen;
                    break;
                case FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExtremeSpeedDetail:
                    FormGlobalAttributes.AlertScreeningPageStateEnum = FormGlobalAttributes.AlertScreeningPageState.AlertScreeningPageStateExtremeSpeedDetailOpen;
                    break;
                default:
                    FormGlobalAttributes.AlertScreeningPageStateEnum = FormGlobalAttributes.AlertScreeningPageState.AlertScreeningPageStateNone;
                    break;
            }

            // The close handler, and with it FormClosedLister, is attached only when an edit
            // callback is supplied.
            if (editSelectedPfmRecord != null)
            {
                this.FormClosed += PulmonaryScreeningForm_FormClosed;
                this.EditSelectedPfmRecordLister = editSelectedPfmRecord;
            }

            this.bottomPanel.BackColor = this.tpl_Content.BackColor = CommonColor.BackgroupColorWithMainColor;
            this.linePanel1.Height = this.linePanel3.Height = 1;
            this.linePanel2.Width = 1;
            this.notePanel.BackColor = this.patientInfoPanel.BackColor = this.dataFormPanel.BackColor = CommonColor.BackgroupColorWithMainColor;
            this.curvePanel.BackColor = Color.White;
            this.dataFormPanel.Height = 300;
            this.tpl_Content.Height = patientInfoPanel.Height + dataFormPanel.Height + 2 + 100;

            this.InitPanel(null);

            Dictionary<string, object> parames = new Dictionary<string, object>();
            parames["inspectionSheetId"] = inspectionSheetId;
            // The request carries the sheet id and state 1. On success the loaded sheet is read
            // from DetectionClient, not from the response object.
            parames["state"] = 1;
            ResponseLister responseLister = new ResponseLister();
            responseLister.ResponseSuccess = LoadInvestigationRecordSuccess;
            responseLister.ResponseError = LoadInvestigationRecordsError;
            responseLister.ResponseFail = LoadInvestigationRecordsFail;
            DetectionClient.GetInstance().LoadInvestigationRecord(parames, responseLister);
            // ShowDialog holds this constructor until a posted success or error handler closes the
            // dialog. The Visible check keeps it from being shown twice.
            if (!LoadingForm.Visible)
            {
                LoadingForm.ShowDialog();
            }
        }

        /// <summary>
        /// Notifies the owner first, then drops the edit callback so nothing can call it after the
        /// form has closed.
        /// </summary>
        void PulmonaryScreeningForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.FormClosedLister != null)
            {
                this.FormClosedLister();
            }
            this.EditSelectedPfmRecordLister = null;
        }

        /// <summary>
        /// Requests the patient's unfinished sheet of the current project type. The answer is read
        /// back from DetectionClient in LoadUnFinishInvestigationRecordSuccess.
        /// </summary>
        private void LoadInvestigationRecords(BasicModule.Patient.Model.PatientAPIModel patient)
        {
            ResponseLister responseLister = new ResponseLister();
            responseLister.ResponseSuccess = LoadUnFinishInvestigationRecordSuccess;
            responseLister.ResponseError = LoadInvestigationRecordsError;
            responseLister.ResponseFail = LoadInvestigationRecordsFail;
            Dictionary<string, object> parames = new Dictionary<string, object>();
            parames["patientId"] = patient.Id;
            parames["sheetType"] = this._sheetType;
            DetectionClient.GetInstance().LoadUnFinishInvestigationRecord(parames, responseLister);
        }

        /// <summary>
        /// Forwarded so the grid recomputes its best-value and predicted-percent rows from the new
        /// height, weight, birth and sex.
        /// </summary>
        private void EditInspectionSheetHeightAndWeight(double height, double weidth, long birth, int sex)
        {
            ContentDgvItemPanel.ReloadBestPreAndPerRow(height, weidth, birth, sex);
        }

        #region [方法]
        /// <summary>
        /// Network-side overload that posts to the UI-thread overload of the same name. The
        /// compiler picks that overload by its single object parameter.
        /// </summary>
        private void LoadInvestigationRecordSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(LoadInvestigationRecordSuccess, null);
        }

        /// <summary>
        /// Applies the sheet loaded by the sheet-id constructor. It closes the loading dialog,
        /// decides read-only mode, resolves the project type, picks the curve device, and then
        /// hands the sheet to every panel.
        /// </summary>
        private void LoadInvestigationRecordSuccess(object state)
        {
            LoadingForm.Close();
            this.inspectionSheet = DetectionClient.GetInstance().GetInspectionSheetAPIModel();

            bool readOnly = false;
            // The sheet is read-only when its status differs from SheetStatusNoEdit, or when its
            // apply status is ApplyStatusOngoing or 2.
            if (this.inspectionSheet.SheetStatus != (int)FunctionSheetRecordStatus.SheetStatusNoEdit || this.inspectionSheet.ApplyStatus == (int)FunctionSheetRecordApplyStatus.ApplyStatusOngoing
                || this.inspectionSheet.ApplyStatus == 2)
            {
                readOnly = true;
            }
            // Extreme-speed detail pages stay editable whatever the sheet status is.
            if (this._screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExtremeSpeedDetail)
            {
                readOnly = false;
            }
            if (this.inspectionSheet != null && this.inspectionSheet.InspectionItemList.Count > 0)
            {
                this._sheetType = inspectionSheet.SheetType;
                // A stored project type of 0 is resolved from the item types: FvcAndPef when any
                // item has that type, otherwise Fvc.
                if (this._sheetType == 0)
                {
                    List<int> lists = PfmRecordTool.GetInspectionSheetTypes(this.inspectionSheet);
                    if (lists.Contains((int)PatientInfoPanel.ProjectType.FvcAndPef))
                    {
                        this._sheetType = (int)PatientInfoPanel.ProjectType.FvcAndPef;
                    }
                    else
                    {
                        this._sheetType = (int)PatientInfoPanel.ProjectType.Fvc;
                    }
                }
                if (this._sheetType == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                {
                    this._currentType = (int)PatientInfoPanel.ProjectType.FvcAndPef;
                }

                this.PatientItemPanel.SheetType = this._sheetType;
                this.ContentDgvItemPanel.SheetType = this._sheetType;
                this.NoteItemPanel.SheetType = this._sheetType;

                // The curve device is the reference item's device when the sheet has a reference,
                // and otherwise the first item's. It stays 0 when the reference item cannot be
                // loaded, which shows the Pfm280 panel.
                int syncDeviceType = 0;
                if (DetectionClient.GetInstance().SyncExistReference(this.inspectionSheet.Id))
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel item = DetectionClient.GetInstance().SyncLoadReferenceInspectionItemAPIModel(this.inspectionSheet.Id);
                    if (item != null)
                    {
                        syncDeviceType = item.DeviceType;
                    }
                }
                else
                {
                    syncDeviceType = this.inspectionSheet.InspectionItemList[0].DeviceType;
                }

                this.ReloadCurveDevice(syncDeviceType);
            }

            // The ReadOnly setter also locks or unlocks all three panels. The sheet is then
            // assigned to every panel even when it has no items.
            this.ReadOnly = readOnly;
            this.PatientItemPanel.InspectionSheet = this.inspectionSheet;
            this.NoteItemPanel.InspectionSheet = this.inspectionSheet;
            this.ContentDgvItemPanel.InspectionSheet = this.inspectionSheet;
        }

        /// <summary>
        /// Receives one Pfm280 FVC trial. It touches no controls itself: every outcome, whether an
        /// alert or a record to store, goes through mSycContext.Post so it runs on the UI thread.
        /// </summary>
        public void Pfm280FvcDataRecordReceived(PfmDataRecord record, PfmDevice device)
        {
            // Records from a device without a serial number are dropped without any alert.
            if (device.DeviceSN == null)
            {
                return;
            }
            if (this.inspectionSheet != null && this.inspectionSheet.InspectionItemList.Count > 0)
            {
                // A sheet already bound to Pfm680 refuses Pfm280 trials. When the sheet has a
                // reference, the reference FVC item's device overrides the first item's.
                int syncDeviceType = this.inspectionSheet.InspectionItemList[0].DeviceType;
                if (DetectionClient.GetInstance().SyncExistReference(this.inspectionSheet.Id))
                {
                    InspectionItem item = DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(this.inspectionSheet.Id);
                    if (item != null)
                    {
                        syncDeviceType = item.DeviceType;
                    }
                }

                if (syncDeviceType == (int)PatientInfoPanel.DeviceType.Pfm680)
                {
                    mSycContext.Post(UnSelectedPatient, ResourceCulture.GetString("pulmonaryScreeningFormUse680Title"));
                    return;
                }
            }

            // Builds the record on the calling thread. It reads inspectionSheet and the grid's
            // IsBefore at that moment, so switching the pre/post toggle afterwards does not change
            // this record's phase.
            Func<PfmDataRecord,FvcPfmRecordAPIModel> func = (PfmDataRecord data)=>
            {
                FvcPfmRecordAPIModel fvcModel = new FvcPfmRecordAPIModel();

                //需要把‘\’截取掉
                if (device.DeviceSN.EndsWith("\0"))
                {
                    // TrimEnd strips every trailing NUL character, so a serial that ends in two
                    // NULs loses both before it is stored.
                    fvcModel.DeviceSn = device.DeviceSN.TrimEnd('\0');
                }
                else
                {
                    fvcModel.DeviceSn = device.DeviceSN;
                }

                fvcModel.Fef50 = data.FEF50.ToString();
                fvcModel.Fef75 = data.FEF75.ToString();
                fvcModel.Fevdot5 = data.FEVd5.ToString();
                fvcModel.Fev1 = data.FEV1.ToString();
                fvcModel.Fev1per = data.FEV1Per.ToString();
                fvcModel.Fef25 = data.FEF25.ToString();
                fvcModel.Vexp = data.EV.ToString();
                // An empty firmware version is stored as "V1.0.2". The model "PF280" is what
                // CallbackUIThread maps back to the Pfm280 device type when it binds a
                // default-device sheet.
                fvcModel.DeviceVersion = string.IsNullOrEmpty(device.FirmwareVersion) ? "V1.0.2" : device.FirmwareVersion;
                fvcModel.DeviceModel = "PF280";
                // The three curves are stored as JSON text of their value arrays.
                fvcModel.FtCurve = ToolManager.ConvertToJSON(data.FTCurve.Values);
                fvcModel.FvCurve = ToolManager.ConvertToJSON(data.FVCurve.Values);
                fvcModel.VtCurve = ToolManager.ConvertToJSON(data.VTCurve.Values);
                fvcModel.Mmef = data.MMEF.ToString();
                // For the PEF conversion that follows, a device PEF of 330 becomes 330 / 60 * 100
                // = 550, rounded half away from zero and stored as text.
                fvcModel.Fvc = data.FVC.ToString();
                //pef需要转换    PEF/60*100 符合软件的数据
                fvcModel.Pef = (Math.Round(data.PEF * 1.0 / 60 * 100, 0, MidpointRounding.AwayFromZero)).ToString();

                //fvc实时时间
                fvcModel.Time = ToolManager.ConvertToTimeStamp(DateTime.Now).ToString();

                // Sheet and patient ids come from the current sheet, and RecordStatus marks the
                // trial as pre- or post-medication from the grid toggle.
                fvcModel.PatientId = this.inspectionSheet.PatientId;
                fvcModel.InspectionSheetId = this.inspectionSheet.Id;
                fvcModel.RecordStatus = this.ContentDgvItemPanel.IsBefore ? (int)FunctionSheetRecordStatus.RecordStatusAdjustBefore : (int)FunctionSheetRecordStatus.RecordStatusAdjustAfter;
                int fev3 = 0;
                // FET is the value from GetCurveTime scaled by 1000 and rounded half away from
                // zero, so 2.3456 becomes "2346".
                fvcModel.FET = (Math.Round(PfmRecordTool.GetCurveTime(fvcModel) * 1000, 0, MidpointRounding.AwayFromZero).ToString());
                // Expiratory volume as a whole percentage of FVC, rounded: EV 11 and FVC 390 store 3.
                fvcModel.Vexppfvc = (Math.Round((double)data.EV * 100 / data.FVC, 0, MidpointRounding.AwayFromZero)).ToString();
                // FEV3 taken from the volume-time curve is raised to at least FEV1. For example,
                // 2800 with an FEV1 of 3000 stores 3000.
                fev3 = BasicModule.Device.PfmDataManager.GetInstance().GetFev3(data.VTCurve.Values, data.EV);
                if (fev3 < data.FEV1)
                {
                    fev3 = data.FEV1;
                }
                fvcModel.Fev3 = fev3.ToString();
                // The fields this record does not measure are set to "0" rather than left null.
                fvcModel.Pif = "0";
                fvcModel.Fif50 = "0";
                fvcModel.Fic = "0";
                fvcModel.VcMax = "0";
                fvcModel.Fev1pvcMax = "0";
                fvcModel.Fef50pfif50 = "0";
                fvcModel.Fev1pfev6 = "0";
                fvcModel.Fev6 = "0";
                
                return fvcModel;
            };
            // Extreme-speed pages accept a trial without a chosen patient. All other pages require
            // both a patient and a sheet before the trial is posted.
            if (this._screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExtremeSpeedDetail)
            {
                FvcPfmRecordAPIModel fvcModel = new FvcPfmRecordAPIModel();
                fvcModel =func(record);
                mSycContext.Post(CallbackUIThread, fvcModel);
                return;
            }

            
            if (this.patient == null || this.inspectionSheet == null)
            {
                //没有选中受检者，选中受检者空闲
                mSycContext.Post(UnSelectedPatient, null);
                return;
            }
            FvcPfmRecordAPIModel fvcModel2 = new FvcPfmRecordAPIModel();
            fvcModel2 = func(record);
            //委托UI线程
            mSycContext.Post(CallbackUIThread, fvcModel2);
        }

        /// <summary>
        /// Collects each item's Type in item order, keeping duplicates. A null sheet or a null or
        /// empty item list gives an empty list, so the callers' Contains checks then fail.
        /// </summary>
        private List<int> GetTypeList(InspectionSheetAPIModel inspectionSheet)
        {
            List<int> typeList = new List<int>();
            if (inspectionSheet == null || inspectionSheet.InspectionItemList == null ||
                inspectionSheet.InspectionItemList.Count == 0)
            {
                return typeList;
            }
            foreach (var item in inspectionSheet.InspectionItemList)
            {
                typeList.Add(item.Type);
            }
            return typeList;
        }

        /// <summary>
        /// Receives one Pfm680 MVV trial. The record posted to the UI thread is the listener's
        /// MvvPfmRecord property, not a model built from dataRecord.
        /// </summary>
        public void Pfm680MvvDataRecordReceived(MvvDataRecord dataRecord, Pfm680Device device)
        {
            if (device.DeviceSN == null)
            {
                return;
            }

            // This is the FVC device guard reversed: a sheet bound to Pfm280 refuses Pfm680
            // trials, and the reference FVC item's device is used for the check when one exists.
            if (this.inspectionSheet != null && this.inspectionSheet.InspectionItemList.Count > 0)
            {
                int syncDeviceType = this.inspectionSheet.InspectionItemList[0].DeviceType;
                if (DetectionClient.GetInstance().SyncExistReference(this.inspectionSheet.Id))
                {
                    InspectionItem item = DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(this.inspectionSheet.Id);
                    if (item != null)
                    {
                        syncDeviceType = item.DeviceType;
                    }
                }

                if (syncDeviceType == (int)PatientInfoPanel.DeviceType.Pfm280)
                {
                    mSycContext.Post(UnSelectedPatient, ResourceCulture.GetString("pulmonaryScreeningFormUse280Title"));
                    return;
                }
            }

            if (this.patient == null || this.inspectionSheet == null)
            {
                //没有选中受检者，选中受检者空闲
                mSycContext.Post(UnSelectedPatient, null);
                return;
            }

            List<int> lists = GetTypeList(this.inspectionSheet);

            // The sheet must contain an item of type 3. Otherwise the alert keyed
            // pulmonaryScreeningFormNoMvvTitle shows and nothing is stored.
            if (!lists.Contains(3))
            {
                mSycContext.Post(UnSelectedPatient, ResourceCulture.GetString("pulmonaryScreeningFormNoMvvTitle"));
                return;
            }

            MvvRawPfmRecordAPIModel model = Pfm680DeviceListenter.GetInstance().MvvPfmRecord;
            //委托UI线程
            mSycContext.Post(CallbackUIThread, model);
        }

        /// <summary>
        /// VC counterpart of Pfm680MvvDataRecordReceived. It applies the same device and patient
        /// guards, requires an item of type 4, and posts the listener's VcPfmRecord.
        /// </summary>
        public void Pfm680VcDataRecordReceived(VcDataRecord dataRecord, Pfm680Device device)
        {
            if (device.DeviceSN == null)
            {
                return;
            }

            if (this.inspectionSheet != null && this.inspectionSheet.InspectionItemList.Count > 0)
            {
                int syncDeviceType = this.inspectionSheet.InspectionItemList[0].DeviceType;
                if (DetectionClient.GetInstance().SyncExistReference(this.inspectionSheet.Id))
                {
                    InspectionItem item = DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(this.inspectionSheet.Id);
                    if (item != null)
                    {
                        syncDeviceType = item.DeviceType;
                    }
                }

                if (syncDeviceType == (int)PatientInfoPanel.DeviceType.Pfm280)
                {
                    mSycContext.Post(UnSelectedPatient, ResourceCulture.GetString("pulmonaryScreeningFormUse280Title"));
                    return;
                }
            }

            if (this.patient == null || this.inspectionSheet == null)
            {
                //没有选中受检者，选中受检者空闲
                mSycContext.Post(UnSelectedPatient, null);
                return;
            }

            List<int> lists = GetTypeList(this.inspectionSheet);

            if (!lists.Contains(4))
            {
                mSycContext.Post(UnSelectedPatient, ResourceCulture.GetString("pulmonaryScreeningFormNoVcTitle"));
                return;
            }

            VcRawPfmRecordAPIModel model = Pfm680DeviceListenter.GetInstance().VcPfmRecord;
            //委托UI线程
            mSycContext.Post(CallbackUIThread, model);
        }

        /// <summary>
        /// Pfm680 FVC trial. After the device and patient guards, the sheet needs an item of type 1
        /// or 2. The listener then builds the record, and this method fills ids, phase and FET the
        /// same way the Pfm280 path does.
        /// </summary>
        public void Pfm680FvcDataRecordReceived(FvcDataRecord dataRecord, Pfm680Device device)
        {
            if (device.DeviceSN == null)
            {
                return;
            }
            if (this.inspectionSheet != null && this.inspectionSheet.InspectionItemList.Count > 0)
            {
                int syncDeviceType = this.inspectionSheet.InspectionItemList[0].DeviceType;
                if (DetectionClient.GetInstance().SyncExistReference(this.inspectionSheet.Id))
                {
                    InspectionItem item = DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(this.inspectionSheet.Id);
                    if (item != null)
                    {
                        syncDeviceType = item.DeviceType;
                    }
                }

                if (syncDeviceType == (int)PatientInfoPanel.DeviceType.Pfm280)
                {
                    mSycContext.Post(UnSelectedPatient, ResourceCulture.GetString("pulmonaryScreeningFormUse280Title"));
                    return;
                }
            } 
            if (this.patient == null || this.inspectionSheet == null)
            {
                //没有选中受检者，选中受检者空闲
                mSycContext.Post(UnSelectedPatient, null);
                return;
            }
            List<int> lists = GetTypeList(this.inspectionSheet);

            if(lists.Contains(1) ||lists.Contains(2))
            {
                FvcPfmRecordAPIModel model = Pfm680DeviceListenter.GetInstance().GenerateFvcPfmRecordAPIModel(dataRecord, device);
                model.InspectionSheetId = this.inspectionSheet.Id;
                model.PatientId = this.inspectionSheet.PatientId;
                model.RecordStatus = this.ContentDgvItemPanel.IsBefore ? (int)FunctionSheetRecordStatus.RecordStatusAdjustBefore : (int)FunctionSheetRecordStatus.RecordStatusAdjustAfter;
                model.FET = (Math.Round(PfmRecordTool.GetCurveTime(model) * 1000, 0, MidpointRounding.AwayFromZero).ToString());
                //委托UI线程
                mSycContext.Post(CallbackUIThread, model);
            }
            else
            {
                mSycContext.Post(UnSelectedPatient, ResourceCulture.GetString("pulmonaryScreeningFormNoFVCTitle"));
            }

        }

        /// <summary>
        /// Applies a sheet edited in the patient panel. Only the grid and note panels are updated
        /// here, since the patient panel sent the sheet. With no sheet or no items, the curves
        /// reset to the default device and are cleared.
        /// </summary>
        private void EditInspectionSheet(InspectionSheetAPIModel model)
        {
            this.inspectionSheet = model;
            ContentDgvItemPanel.InspectionSheet = model;
            NoteItemPanel.InspectionSheet = model;
            if (model == null || model.InspectionItemList.Count == 0)
            {
                InitCurve();
                this.Pfm680CurveItemPanel.ClearCurve(inspectionSheet);
                this.Pfm280CurveItemPanel.PfmRecordList = null;
                return;
            }

            // With a reference, the curve shows the reference's pre-medication records and
            // switches to the reference FVC item's device. Otherwise it shows the first item's FVC
            // records.
            List<FvcPfmRecordAPIModel> fvcPfmRecordList;
            if (DetectionClient.GetInstance().SyncExistReference(model.Id))
            {
                fvcPfmRecordList = DetectionClient.GetInstance().GetReferenceBeforePfmRecordList();
                InspectionItem item = DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(this.inspectionSheet.Id);
                if (item != null)
                {
                    this.ReloadCurveDevice(item.DeviceType);
                }
            }
            else
            {
                fvcPfmRecordList = model.InspectionItemList[0].FvcPfmRecordList;
            }

            // An empty list first resets the device. ReloadFvcPfmCurve still runs afterwards, and
            // for a null list it clears both panels.
            if (fvcPfmRecordList == null || fvcPfmRecordList.Count == 0)
            {
                InitCurve();
            }
            this.ReloadFvcPfmCurve(fvcPfmRecordList);
        }

        /// <summary>
        /// Closing the base-info dialog ends use of the apply record, so the owner is told with
        /// null.
        /// </summary>
        private void InspectionSheetBaseInfoFormClosedLister()
        {
            this.PftestApplyRecord = null;
            if (this.PftestApplyRecordChangeLister != null)
            {
                this.PftestApplyRecordChangeLister(null);
            }
        }

        public delegate void PftestApplyRecordChangeListerHandler(ViewPftestApplyRecord record);
        public PftestApplyRecordChangeListerHandler PftestApplyRecordChangeLister;

        /// <summary>
        /// Redraws after the reference changes: it switches to the reference FVC item's device,
        /// then refreshes the patient and grid panels with the current sheet.
        /// </summary>
        private void EditReferenceInspectSheetCallback(string referenceId)
        {
            if (this.inspectionSheet != null && DetectionClient.GetInstance().SyncExistReference(this.inspectionSheet.Id))
            {
                InspectionItem item = DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(this.inspectionSheet.Id);
                if (item != null)
                {
                    this.ReloadCurveDevice(item.DeviceType);
                }
            }
            PatientItemPanel.InspectionSheet = this.inspectionSheet;
            ContentDgvItemPanel.InspectionSheet = this.inspectionSheet;
        }

        /// <summary>
        /// Tells the owner which row and project type were deleted. Ledger and examination detail
        /// pages then close, while other pages stay open.
        /// </summary>
        private void DeleteInspection()
        {
            if (DeleteInspectionSuccess != null)
            {
                DeleteInspectionSuccess(this.RowIndex,this._sheetType);
            }
            if (this._screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateWorkLedgerDetail ||
                this._screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExaminationDetail)
            {
                this.Close();
            }
        }

        /// <summary>
        /// After a report is withdrawn, the grid and note panels become editable again and the grid
        /// reloads. Sheets from source 4 or 5 also have their push result reset by calling
        /// PushResultChangedLister with null.
        /// </summary>
        private void RemoveReportLister()
        {
            ContentDgvItemPanel.ReadOnly = NoteItemPanel.ReadOnly =false;
            ContentDgvItemPanel.ReloadAllData();
            if (DiscardInvestigationRecord != null)
            {
                DiscardInvestigationRecord(this.RowIndex);
            }
            if (inspectionSheet != null)
            {
                if (inspectionSheet.Source == 4 || inspectionSheet.Source == 5)
                {
                    if (this.PushResultChangedLister != null)
                    {
                        this.PushResultChangedLister(null, RowIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Puts the evaluation text copied from the grid into the note panel, if that panel exists.
        /// </summary>
        private void CopyEvaluationListerCallback(string content)
        {
            if (NoteItemPanel != null)
            {
                NoteItemPanel.SetContent(content);
            }
        }

        /// <summary>
        /// The grid reports the project type and item now shown. A Pfm680 item, or an MVV or VC
        /// type, switches to the Pfm680 curve panel; switching back to Pfm280 happens only in
        /// ReloadPfmCurve and ReloadCurveDevice.
        /// </summary>
        private void UpdateInspectionItemLister(int type, InspectionSheetAPIModel.InspectionItemAPIModel item)
        {
            this._currentType = type;

            if (item.DeviceType == (int)PatientInfoPanel.DeviceType.Pfm680 || type == (int)PatientInfoPanel.ProjectType.Mvv || type == (int)PatientInfoPanel.ProjectType.Vc)
            {
                this.Pfm680CurveItemPanel.Visible = true;
                this.Pfm280CurveItemPanel.Visible = false;
            }

            this.Pfm680CurveItemPanel.Type = type;
            
            this.PatientItemPanel.CurrentType = type;
            this.NoteItemPanel.CurrentType = type;
        }

        /// <summary>
        /// The grid switched between pre- and post-medication. The patient panel follows, and the
        /// curve is redrawn with the whole list, selected trials or not.
        /// </summary>
        private void ChangeMedicineOrderAction(bool before, List<FvcPfmRecordAPIModel> dataList)
        {
            var selcted = dataList.Where((item)=>
            {
                return item.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes;
            }).ToList();

            this.PatientItemPanel.IsBefore = before;

            this.ReloadFvcPfmCurve(dataList);
        }

        /// <summary>
        /// VC selection changes fill the note panel's VC values and the Pfm680 panel's VC curve
        /// list.
        /// </summary>
        private void VcContentDataGridviewCellAction(List<VcRawPfmRecordAPIModel> vcPfmRecordList)
        {
            this.NoteItemPanel.SetDataValue(vcPfmRecordList, null, (int)PatientInfoPanel.ProjectType.Vc);
            this.ReloadVcPfmCurve(vcPfmRecordList);
        }

        /// <summary>
        /// MVV selection changes fill the note panel's MVV values and the Pfm680 panel's MVV curve
        /// list.
        /// </summary>
        private void MvvContentDataGridviewCellAction(List<MvvRawPfmRecordAPIModel> mvvPfmRecordList)
        {
            this.NoteItemPanel.SetDataValue(mvvPfmRecordList, null, (int)PatientInfoPanel.ProjectType.Mvv);
            this.ReloadMvvPfmCurve(mvvPfmRecordList);
        }

        /// <summary>
        /// Runs whenever the FVC selection in the grid changes. The owner receives the
        /// pre-medication list first. Quality grades, note data and the curve are then recomputed
        /// from the trials marked IsSelect Yes.
        /// </summary>
        private void FvcContentDataGridviewCellAction(int state, bool isBefore, List<FvcPfmRecordAPIModel> beforeList, List<FvcPfmRecordAPIModel> afterList, bool isManual)
        {
            if (this.EditSelectedPfmRecordLister != null)
            {
                this.EditSelectedPfmRecordLister(beforeList);
            }

            List<FvcPfmRecordAPIModel> dataList = new List<FvcPfmRecordAPIModel>();
            // An FVC-only sheet has one phase. Grades come from the selected pre-medication
            // trials, the note shows FEV1% of the best one, and all pre-medication trials are
            // drawn.
            if (this._sheetType == (int)PatientInfoPanel.ProjectType.Fvc)
            {
                List<FvcPfmRecordAPIModel> selectedPfms = new List<FvcPfmRecordAPIModel>();
                for (int i = 0; i < beforeList.Count; i++)
                {
                    FvcPfmRecordAPIModel item = beforeList[i];
                    if (item.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes)
                    {
                        selectedPfms.Add(item);
                    }
                }
                // Age is parsed with int.Parse, so the sheet's Age text must hold a whole number.
                string fev1QualityLevel = PfmRecordTool.GetFev1QualityLevel(selectedPfms, int.Parse(this.inspectionSheet.Age));
                string fvcQualityLevel = PfmRecordTool.GetFvcQualityLevel(selectedPfms, int.Parse(this.inspectionSheet.Age));
                PatientItemPanel.UpdateQualityLevel(fev1QualityLevel, fvcQualityLevel, true);

                FvcPfmRecordAPIModel FvcOptimunPfm = PfmRecordTool.GetFvcOptimunPfm(selectedPfms, null);
                if (FvcOptimunPfm != null)
                {
                    this.NoteItemPanel.Data = FvcOptimunPfm.Fev1per;
                }
                else
                {
                    this.NoteItemPanel.Data = "";
                }
                beforeList.ForEach(item =>
                {
                    dataList.Add(item);
                });
            }
            else
            {
                // On two-phase sheets, the selected trials of each phase are cloned before
                // ranking, so PfmRecordTool works on copies rather than the grid's rows.
                List<FvcPfmRecordAPIModel> bselected = beforeList.Where((item) =>
                {
                    return item.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes;
                }).ToList();
                List<FvcPfmRecordAPIModel> beforeSelected = new List<FvcPfmRecordAPIModel>();
                bselected.ForEach(item =>
                {
                    beforeSelected.Add(item.Clone());
                });
                bselected = afterList.Where((item) =>
                {
                    return item.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes;
                }).ToList();
                List<FvcPfmRecordAPIModel> afterSelected = new List<FvcPfmRecordAPIModel>();
                bselected.ForEach(item =>
                {
                    afterSelected.Add(item.Clone());
                });

                PatientItemPanel.SetTestTimeShow();
                // The bronchodilation result needs a selected trial in each phase, a best trial
                // for each, and a numeric FEV1 in both. If any of these is missing, the note is
                // left empty.
                if (beforeSelected == null || afterSelected == null || beforeSelected.Count == 0 || afterSelected.Count == 0)
                {
                    NoteItemPanel.Data = "";
                }
                else
                {
                    FvcPfmRecordAPIModel FvcOptimunPfm = PfmRecordTool.GetFvcOptimunPfm(beforeSelected, null);
                    FvcPfmRecordAPIModel FvcOptimunPfm2 = PfmRecordTool.GetFvcOptimunPfm(afterSelected, null);
                    double fev1Value;

                    if (FvcOptimunPfm == null || FvcOptimunPfm2 == null)
                    {
                        NoteItemPanel.Data = "";
                    }
                    else if (!double.TryParse(FvcOptimunPfm.Fev1, out fev1Value) || !double.TryParse(FvcOptimunPfm2.Fev1, out fev1Value))
                    {
                        NoteItemPanel.Data = "";
                    }
                    else
                    {
                        // Compares the best pre- and post-medication FEV1 and FVC for the given
                        // age. A null result shows as an empty note.
                        int? result = PfmRecordTool.GetBronMeasurementResults(FvcOptimunPfm.Fev1, FvcOptimunPfm2.Fev1, FvcOptimunPfm.Fvc, FvcOptimunPfm2.Fvc, int.Parse(this.inspectionSheet.Age));
                        NoteItemPanel.Data = result == null ? "" : result.ToString();
                    }
                }
                List<FvcPfmRecordAPIModel> thisList = new List<FvcPfmRecordAPIModel>();
                // Only the phase currently shown is drawn and graded, and UpdateQualityLevel is
                // told which phase that is.
                if (isBefore)
                {
                    dataList = beforeList;
                }
                else
                {
                    dataList = afterList;
                }
                for (int i = 0; i < dataList.Count; i++)
                {
                    FvcPfmRecordAPIModel item = dataList[i];
                    if (item.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes)
                    {
                        thisList.Add(item);
                    }
                }
                string fev1QualityLevel = PfmRecordTool.GetFev1QualityLevel(thisList, int.Parse(this.inspectionSheet.Age));
                string fvcQualityLevel = PfmRecordTool.GetFvcQualityLevel(thisList, int.Parse(this.inspectionSheet.Age));
                PatientItemPanel.UpdateQualityLevel(fev1QualityLevel, fvcQualityLevel, isBefore);
            }

            this.ReloadFvcPfmCurve(dataList);
        }

        /// <summary>
        /// Shared curve redraw for FVC, MVV and VC lists. A null list, or a sheet without items,
        /// clears both panels. FVC lists go to the panel of the sheet's device, switching
        /// visibility when needed; MVV and VC lists always go to the Pfm680 panel without changing
        /// visibility.
        /// </summary>
        private void ReloadPfmCurve<T>(List<T> pfmList,int type)
        {
            if (pfmList == null || this.inspectionSheet == null || 
                this.inspectionSheet.InspectionItemList == null || this.inspectionSheet.InspectionItemList.Count == 0)
            {
                this.Pfm280CurveItemPanel.PfmRecordList = null;
                this.Pfm680CurveItemPanel.ClearCurve(this.inspectionSheet);
            }
            else
            {
                if (type == (int)PatientInfoPanel.ProjectType.Fvc || type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                {
                    // Each item's pass overwrites the panel lists and may switch panels, so the
                    // last item decides what remains shown. With a reference, every pass uses the
                    // reference FVC item's device.
                    for (int i = 0; i < this.inspectionSheet.InspectionItemList.Count; i++)
                    {
                        InspectionSheetAPIModel.InspectionItemAPIModel item = this.inspectionSheet.InspectionItemList[i];
                        int deviceType = 0;
                        if (DetectionClient.GetInstance().SyncExistReference(this.inspectionSheet.Id))
                        {
                            InspectionItem item2 = DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(this.inspectionSheet.Id);
                            deviceType = item2.DeviceType;
                        }
                        else
                        {
                            deviceType = item.DeviceType;
                        }

                        if (deviceType == (int)PatientInfoPanel.DeviceType.Pfm280)
                        {
                            if (!this.Pfm280CurveItemPanel.Visible)
                            {
                                this.ReloadCurveDevice((int)PatientInfoPanel.DeviceType.Pfm280);
                            }
                            List<FvcPfmRecordAPIModel> tempList = new List<FvcPfmRecordAPIModel>();
                            pfmList.ForEach(delegate(T pfm)
                            {
                                // The as cast turns any element that is not an
                                // FvcPfmRecordAPIModel into a null entry in tempList.
                                tempList.Add(pfm as FvcPfmRecordAPIModel);
                            });
                        
                            this.Pfm280CurveItemPanel.PfmRecordList = tempList;
                        }
                        else if (deviceType == (int)PatientInfoPanel.DeviceType.Pfm680)
                        {
                            if (!this.Pfm680CurveItemPanel.Visible)
                            {
                                this.ReloadCurveDevice((int)PatientInfoPanel.DeviceType.Pfm680);
                            }
                            List<FvcPfmRecordAPIModel> tempList = new List<FvcPfmRecordAPIModel>();
                            pfmList.ForEach(delegate(T pfm)
                            {
                                tempList.Add(pfm as FvcPfmRecordAPIModel);
                            });

                            this.Pfm680CurveItemPanel.FvcPfmRecordList = tempList;
                        }
                        else
                        {
                            // Any other device type, such as the default device, leaves both
                            // curves empty.
                            this.Pfm280CurveItemPanel.PfmRecordList = null;
                            this.Pfm680CurveItemPanel.ClearCurve(this.inspectionSheet);
                        }
                    }
                    
                    
                }
                else if (type == (int)PatientInfoPanel.ProjectType.Mvv)
                {
                    List<MvvRawPfmRecordAPIModel> tempList = new List<MvvRawPfmRecordAPIModel>();
                    pfmList.ForEach(delegate(T pfm)
                    {
                        tempList.Add(pfm as MvvRawPfmRecordAPIModel);
                    });

                    this.Pfm680CurveItemPanel.MvvPfmRecordList = tempList;
                }
                else if (type == (int)PatientInfoPanel.ProjectType.Vc)
                {
                    List<VcRawPfmRecordAPIModel> tempList = new List<VcRawPfmRecordAPIModel>();
                    pfmList.ForEach(delegate(T pfm)
                    {
                        tempList.Add(pfm as VcRawPfmRecordAPIModel);
                    });

                    this.Pfm680CurveItemPanel.VcPfmRecordList = tempList;
                }
            }
        }

        private void ReloadFvcPfmCurve(List<FvcPfmRecordAPIModel> pfmList)
        {
            // ReloadFvcPfmCurve always passes Fvc, even for FvcAndPef sheets, and the branch taken
            // is the same for both types.
            this.ReloadPfmCurve(pfmList, (int)PatientInfoPanel.ProjectType.Fvc);
        }

        private void ReloadMvvPfmCurve(List<MvvRawPfmRecordAPIModel> pfmList)
        {
            this.ReloadPfmCurve(pfmList, (int)PatientInfoPanel.ProjectType.Mvv);
        }

        private void ReloadVcPfmCurve(List<VcRawPfmRecordAPIModel> pfmList)
        {
            this.ReloadPfmCurve(pfmList, (int)PatientInfoPanel.ProjectType.Vc);
        }


        #endregion

        #region [事件]
        private void item_MouseClick(object sender, MouseEventArgs e)
        {
            // Moves focus to the scrolling container.
            this.bottomPanel.Select();
        }

        private void questionImage_Click(object sender, EventArgs e)
        {
            // Shows the repeat-detail explanation in a modal dialog.
            AlertRepeatDetailForm alert = new AlertRepeatDetailForm();
            alert.ShowDialog();
        }


        /// <summary>
        /// Re-lays out the page for the new size on the normal page. Detail pages keep their
        /// designed layout, and focus moves to bottomPanel in every case.
        /// </summary>
        private void LungFuncationForm_SizeChanged(object sender, EventArgs e)
        {
            this.bottomPanel.Select();
            if (_screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExtremeSpeedDetail ||
                _screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateWorkLedgerDetail || _screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExaminationDetail)
            {
                return;
            }
            // Forms wider than 1410 fix the stacked panels at 1090 and give the rest to the curve,
            // so a width of 1600 leaves 510. Narrower forms keep the curve at 410 and shrink the
            // stacked panels, so a width of 1300 gives them 890.
            Size size = this.Size;
            if (size.Width > 1370 + 40)
            {
                this.patientInfoPanel.Width = this.notePanel.Width = this.dataFormPanel.Width = 1090;
                this.curvePanel.Width = this.Size.Width - 1090;
            }
            else
            {
                this.curvePanel.Width = 410;
                this.patientInfoPanel.Width = this.notePanel.Width = this.dataFormPanel.Width = this.Size.Width - curvePanel.Width;
            }

            // Tall forms stretch the data grid into the height left after the patient panel and
            // note area: with a patient panel of 202 and a height of 800 the grid gets 498.
            // Shorter forms keep the grid at 300 and compute the content height as the
            // constructors do.
            if ((size=this.Size).Height > this.patientInfoPanel.Height + 100 + 300)
            {
                this.dataFormPanel.Height = this.Size.Height - (patientInfoPanel.Height + 100);
                this.tpl_Content.Height = this.Size.Height;
            }
            else
            {
                this.dataFormPanel.Height = 300;
                this.tpl_Content.Height = patientInfoPanel.Height + dataFormPanel.Height + 2 + 100;
            }

            // The centre column of tpl_Content, 1246 pixels in the designer, is set to the full
            // form width.
            this.tpl_Content.ColumnStyles[1].Width = this.Size.Width;
        }
        #endregion



        #region   [事件委托]
        /// <summary>
        /// Owner callbacks. Each one receives RowIndex so the owner can find its row.
        /// AddInspectionSuccess and ApplyForInterpretationSuccess are raised from CustormFormClosed
        /// with state 0 and state 1.
        /// </summary>
        public delegate void AddInspectionSuccessHandler(InspectionSheetAPIModel inspectionSheet, int rowIndex);

        public delegate void ApplyForInterpretationSuccessHandler(InspectionSheetAPIModel inspectionSheet, int rowIndex);

        public delegate void DeleteInspectionSuccessHandler(int rowIndex, int projectType);

        /// <summary>
        /// Raised by DeleteInspection with the row and the sheet's project type.
        /// </summary>
        public DeleteInspectionSuccessHandler DeleteInspectionSuccess;

        public delegate void DiscardInvestigationRecordHandler( int rowIndex);

        /// <summary>
        /// Raised by RemoveReportLister after a report is withdrawn.
        /// </summary>
        public DiscardInvestigationRecordHandler DiscardInvestigationRecord;

        public delegate void PushResultChangedListerHandler(int? pushResult, int rowIndex);

        /// <summary>
        /// Raised with null when a report from source 4 or 5 is withdrawn, and with the upload
        /// status when the report dialog calls UploadThirdData.
        /// </summary>
        public PushResultChangedListerHandler PushResultChangedLister;

        public delegate void EditInspectionSheetAdviceHandler(string remark, string result, int rowIndex);
        /// <summary>
        /// Raised by EditAdviceLister when the note panel's remark or result changes.
        /// </summary>
        public EditInspectionSheetAdviceHandler EditInspectionSheetAdviceLister;

        public delegate void EditPatientHeightAndWeidthSuccessHandler(double height, double weight);

        public EditPatientHeightAndWeidthSuccessHandler EditPatientHeightAndWeidthSuccess;

        public AddInspectionSuccessHandler AddInspectionSuccess;

        public ApplyForInterpretationSuccessHandler ApplyForInterpretationSuccess;

        public delegate void FormClosedListerHandler();

        /// <summary>
        /// Raised by PulmonaryScreeningForm_FormClosed, which is attached only by the sheet-id
        /// constructor when an edit callback is supplied.
        /// </summary>
        public FormClosedListerHandler FormClosedLister;

        #endregion

        #region   [属性]

        /// <summary>
        /// Entry point for choosing or clearing the patient on the normal page. Setting it loads
        /// that patient's unfinished sheet of the current project type.
        /// </summary>
        public BasicModule.Patient.Model.PatientAPIModel Patient
        {
            get
            {
                return this.patient;
            }
            set
            {
                // Curves reset when the patient is cleared or replaced by one with a different
                // IdCard. RelCalSetInterval runs on both curve panels on every assignment.
                if (value == null || (patient != null && patient.IdCard != value.IdCard))
                {
                    this.InitCurve();
                    this.Pfm280CurveItemPanel.PfmRecordList = null;
                    this.Pfm680CurveItemPanel.ClearCurve(null);
                }
                this.Pfm280CurveItemPanel.RelCalSetInterval();
                this.Pfm680CurveItemPanel.RelCalSetInterval();

                // A clone is stored, so later edits to the caller's object do not reach this form
                // or its panels.
                this.patient = value != null ? value.Clone() : null;
                this.PatientItemPanel.Patient = this.patient;
                this.ContentDgvItemPanel.Patient = this.patient;
                NoteItemPanel.Patient = this.patient;
                this.PatientItemPanel.SheetType = this._sheetType;
                this.ContentDgvItemPanel.SheetType = this._sheetType;
                NoteItemPanel.SheetType = this._sheetType;
                
                //调取受检者未完成测试记录，并更新历史测试记录 如果有未完成记录 这放入inspectionsheet
                if (this.patient != null)
                {
                    // A chosen patient starts the unfinished-sheet request and waits here on the
                    // loading dialog until its handler closes it. A null patient drops the sheet
                    // from the grid and the patient panel.
                    this.LoadInvestigationRecords(this.patient);
                    if (!LoadingForm.Visible)
                    {
                        LoadingForm.ShowDialog();
                    }
                }
                else
                {
                    this.inspectionSheet = null;
                    this.ContentDgvItemPanel.InspectionSheet = this.inspectionSheet;
                    this.PatientItemPanel.InspectionSheet = this.inspectionSheet;
                    this.PatientItemPanel.InspectionSheet = this.inspectionSheet;
                }

            }
        }

        private bool readOnly;
        /// <summary>
        /// Stored locally for CallbackUIThread's read-only check, and pushed to the grid, patient
        /// and note panels.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                this.readOnly = value;
                this.ContentDgvItemPanel.ReadOnly = this.PatientItemPanel.ReadOnly = this.NoteItemPanel.ReadOnly = value;
            }
        }

        /// <summary>
        /// Write-only, and always forwarded to the patient panel. When set to true: with no sheet
        /// the curves reset; without a reference, and with no items or a default-device first item,
        /// they reset as well; with any sheet, SetPf680HealthInfo is then called.
        /// </summary>
        public bool DeviceChange
        {
            set
            {
                this.PatientItemPanel.DeviceChange = value;
                if (value)
                {
                    if (this.inspectionSheet == null)
                    {
                        this.InitCurve();
                        return;
                    }
                    if (!DetectionClient.GetInstance().SyncExistReference(this.inspectionSheet.Id) && (this.inspectionSheet.InspectionItemList.Count == 0 || this.inspectionSheet.InspectionItemList[0].DeviceType == (int)PatientInfoPanel.DeviceType.DefaultDevice))
                    {
                        this.InitCurve();
                    }
                    PfmRecordTool.SetPf680HealthInfo(this.inspectionSheet);
                }
            }
        }

        /// <summary>
        /// Page state that changes behaviour across the form. Extreme-speed pages are always
        /// editable, take FVC trials without a chosen patient, and always rank them. Ledger and
        /// examination detail pages close after a deletion or a report, and every detail page keeps
        /// its layout on resize.
        /// </summary>
        public FormGlobalAttributes.ScreeningPageState _screeningEnum;

        private AlertBaseOKForm alertForm;
        /// <summary>
        /// Created once and reused for device alerts, so UnSelectedPatient can skip showing it
        /// while it is already open.
        /// </summary>
        private AlertBaseOKForm AlertForm
        {
            get
            {
                if (this.alertForm == null)
                {
                    this.alertForm = new AlertBaseOKForm();
                }
                return this.alertForm;
            }
            set
            {
                this.alertForm = value;
            }
        }

        private List<FvcPfmRecordAPIModel> selectedPfmList = new List<FvcPfmRecordAPIModel>();

        private System.Threading.SynchronizationContext mSycContext;

        #endregion

        #region   [私有方法]

        /// <summary>
        /// Measures the height in pixels that detail needs when wrapped to maxWidth in font,
        /// counting trailing spaces.
        /// </summary>
        private float GetStringHeight(string detail, Font font, int maxWidth)
        {
            string strText = detail;
            //定义用于表示GDI+绘图图面的Graphic对象
            Graphics g = this.CreateGraphics();
            g.PageUnit = GraphicsUnit.Pixel;
            //指定消除锯齿的呈现
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            StringFormat stringFormat = new StringFormat();
            stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            SizeF size = g.MeasureString(strText, font, maxWidth, stringFormat);
            return size.Height;
        }


        /// <summary>
        /// 初始化曲线
        /// </summary>
        private void InitCurve()
        {
            // Chooses the device for empty curves. The default is Pfm280; it becomes 2 when the
            // Pfm680 listener reports a linked device, or when the sheet's type list lacks 2 and
            // any item uses Pfm680. ReloadCurveDevice shows the Pfm680 panel only when the value
            // equals DeviceType.Pfm680, and both curves are then emptied.
            int defaultDeviceType = (int)PatientInfoPanel.DeviceType.Pfm280;
            if (BasicModule.Pfm680DeviceListenter.GetInstance().ExistLinkedDevice())
            {
                defaultDeviceType = 2;
            }
            //温习界面两种都有
            List<int> lists = PfmRecordTool.GetInspectionSheetTypes(this.inspectionSheet);
            if (this.inspectionSheet != null && !lists.Contains(2) &&
                this.inspectionSheet.InspectionItemList != null && this.inspectionSheet.InspectionItemList.Count > 0)
            {
                for (int i = 0; i < this.inspectionSheet.InspectionItemList.Count; i++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel item = this.inspectionSheet.InspectionItemList[i];
                    if (item.DeviceType == (int)PatientInfoPanel.DeviceType.Pfm680)
                    {
                        defaultDeviceType = 2;
                        break;
                    }
                }
            }
            this.ReloadCurveDevice(defaultDeviceType);
            this.Pfm680CurveItemPanel.ClearCurve(this.inspectionSheet);
            this.Pfm280CurveItemPanel.PfmRecordList = null;
        }

        /// <summary>
        /// Device-path alert shown on the UI thread. A non-null state carries the message; null
        /// means the choose-patient message.
        /// </summary>
        private void UnSelectedPatient(object state)
        {
            string error = ResourceCulture.GetString("pulmonaryScreeningFormChoosePatientTitle");
            if (state != null)
            {
                error = state.ToString();
            }
            this.AlertForm.Title = ResourceCulture.GetString("mainFormNoteTitle");
            // Reading AlertForm on the line above created the form, so the field is set by the
            // time it is used here.
            this.alertForm.NormalNoBtnError = error;
            if (!this.AlertForm.Visible)
            {
                this.AlertForm.ShowDialog();
            }
        }

        /// <summary>
        /// 委托UI线程
        /// </summary>
        /// <param name="state"></param>
        private void CallbackUIThread(object state)
        {
            // Stores a posted trial. Read-only sheets reject it, and so does a sheet with a
            // reference while the grid shows pre-medication. Delay(1) then pumps messages for
            // about a second, during which other posted callbacks can run.
            if (this.readOnly)
            {
                new AlertBaseOKForm() { NormalNoBtnError = ResourceCulture.GetString("pulmonaryScreeningFormReadOnlyTitle") }.ShowDialog();
                return;
            }

            if (this.ContentDgvItemPanel.IsBefore && DetectionClient.GetInstance().SyncExistReference(this.inspectionSheet.Id))
            {
                new AlertBaseOKForm() { NormalNoBtnError = ResourceCulture.GetString("pulmonaryScreeningFormChangeAfterMediTitle") }.ShowDialog();
                return;
            }

            if (!Delay(1))
            return;
            if (state == null)
            {
                return;
            }

            if (state is FvcPfmRecordAPIModel)
            {
                FvcPfmRecordAPIModel model = (FvcPfmRecordAPIModel)state;
                // IsAccept is 1 when VerificationAcceptional finds no problems for this age, and 0
                // otherwise.
                model.IsAccept = Pfm680DeviceListenter.GetInstance().VerificationAcceptional(model, int.Parse(this.inspectionSheet.Age)).Count == 0 ? 1 : 0;
                // When the local choose-type setting is off, every trial is selected. When it is
                // on, the trial is ranked among the trials of the current phase.
                bool chooseType = LocalFileManagerTool.GetChooseType();
                //  单次测量不进行优次筛选
                if (this._screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExtremeSpeedDetail)
                {
                    chooseType = true;
                }
                if (chooseType == false)
                {
                    model.IsSelect = (int)PfmSelectedType.PfmSelectedTypeYes;
                }
                else
                {
                    int result;
                    List<FvcPfmRecordAPIModel> tempData = null;
                    List<FvcPfmRecordAPIModel> before = new List<FvcPfmRecordAPIModel>();
                    List<FvcPfmRecordAPIModel> after = new List<FvcPfmRecordAPIModel>();
                    // Splits the sheet's FVC records into pre- and post-medication lists. The
                    // grid's current phase decides which list the new trial joins for ranking.
                    PfmRecordTool.RefInspectionSheetFvcPfmRecordList(this.inspectionSheet, before, after, (int)FvcPfmRecordAPIModel.Medication.Medication1);
                    if (ContentDgvItemPanel.IsBefore)
                    {
                        tempData = before;
                    }
                    else
                    {
                        tempData = after;
                    }
                    // The ranking compares by reference, so the new trial is ranked among the
                    // phase's selected trials and itself.
                    tempData.Add(model);
                    result = PfmRecordTool.VerificationTopThreeFvcBest(model, tempData);
                    // Any positive rank selects the trial; 0 or below leaves it unselected.
                    model.IsSelect = result > 0 ? (int)PfmSelectedType.PfmSelectedTypeYes : (int)PfmSelectedType.PfmSelectedTypeNo;
                }
                // ItemId is chosen as follows. With a reference, it is the post-medication
                // FvcAndPef item. Otherwise it is the first Fvc or FvcAndPef item whose medication
                // state matches the grid phase (none for pre, Medication1 for post). It stays
                // empty when nothing matches.
                string itemId = "";
                if (DetectionClient.GetInstance().SyncExistReference(this.inspectionSheet.Id))
                {
                    itemId = PfmRecordTool.GetLungInspectionItem(this.inspectionSheet, (int)PatientInfoPanel.ProjectType.FvcAndPef, (int)FvcPfmRecordAPIModel.Medication.Medication1).Id.ToString();
                }
                else
                {
                    for (int i = 0; i < this.inspectionSheet.InspectionItemList.Count; i++)
                    {
                        InspectionSheetAPIModel.InspectionItemAPIModel item = this.inspectionSheet.InspectionItemList[i];
                        if (item.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef || item.Type == (int)PatientInfoPanel.ProjectType.Fvc)
                        {
                            if (item.MedicationState == (int)FvcPfmRecordAPIModel.Medication.MedicationNone && this.ContentDgvItemPanel.IsBefore)
                            {
                                itemId = item.Id.ToString();
                                break;
                            }
                            else if (item.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1 && !this.ContentDgvItemPanel.IsBefore)
                            {
                                itemId = item.Id.ToString();
                                break;
                            }
                        }
                    }
                }

                model.ItemId = itemId;

                // A sheet whose first item still has the default device is bound here to the
                // trial's device. Every item is updated and saved, and a model other than PF280 or
                // PF680 binds 0.
                if (this.inspectionSheet != null && this.inspectionSheet.InspectionItemList.Count > 0 && this.inspectionSheet.InspectionItemList[0].DeviceType == (int)PatientInfoPanel.DeviceType.DefaultDevice)
                {
                    int deviceType = 0;
                    if (model.DeviceModel == "PF280")
                    {
                        deviceType = (int)PatientInfoPanel.DeviceType.Pfm280;
                    }
                    else if (model.DeviceModel == "PF680")
                    {
                        deviceType = (int)PatientInfoPanel.DeviceType.Pfm680;
                    }

                    foreach (var item in this.inspectionSheet.InspectionItemList)
                    {
                        item.DeviceType = deviceType;
                        DetectionClient.GetInstance().EditInspectionItem(item, new ResponseLister());
                    }

                    this.PatientItemPanel.InspectionSheet = this.inspectionSheet;
                }

                // The trial is saved only after its item id and device are settled. A
                // post-medication trial then switches the patient panel's medicine state, and the
                // grid shows the new trial.
                DetectionClient.GetInstance().SyncAddPfmRecord(model, new ResponseLister()); 
                //添加Pfm的药前药后 信息修改

                if (model.RecordStatus == (int)FunctionSheetRecordStatus.RecordStatusAdjustAfter)
                {
                    this.PatientItemPanel.MedicineState = (int)FunctionSheetRecordStatus.RecordStatusAdjustAfter;
                }
                this.ContentDgvItemPanel.SetFvcPfmData(model);
            }
            else if (state is MvvRawPfmRecordAPIModel)
            {
                MvvRawPfmRecordAPIModel model = state as MvvRawPfmRecordAPIModel;
                if (model != null)
                {
                    // MVV trials go to the MVV item without medication. Ranking covers the item's
                    // existing list plus the new trial, with a null list treated as empty.
                    InspectionSheetAPIModel.InspectionItemAPIModel item = PfmRecordTool.GetLungInspectionItem(this.inspectionSheet, (int)PatientInfoPanel.ProjectType.Mvv, (int)FvcPfmRecordAPIModel.Medication.MedicationNone);
                    bool chooseType = LocalFileManagerTool.GetChooseType();
                    if (chooseType == false)
                    {
                        model.IsSelect = (int)PfmSelectedType.PfmSelectedTypeYes;
                    }
                    else
                    {
                        model.IsSelect = PfmRecordTool.VerificationTopThreeMvvBest(model, (item.MvvPfmRecordList ?? new List<MvvRawPfmRecordAPIModel>()).Concat(new[] { model }).ToList()) > 0 ? (int)PfmSelectedType.PfmSelectedTypeYes : (int)PfmSelectedType.PfmSelectedTypeNo;
                    }
                    // GetLungInspectionItem must find the item here, since its Id is read
                    // directly.
                    model.ItemId = item.Id.ToString();
                    model.PatientId = this.inspectionSheet.PatientId;
                    model.InspectionSheetId = this.inspectionSheet.Id;

                    DetectionClient.GetInstance().SyncAddMvvRawPfmRecord(model, new ResponseLister()); //添加Mvv记录

                    this.ContentDgvItemPanel.SetMvvPfmData(model);
                }
            }
            else if (state is VcRawPfmRecordAPIModel)
            {
                VcRawPfmRecordAPIModel model = state as VcRawPfmRecordAPIModel;
                if (model != null)
                {
                    // VC trials go to the VC item without medication and are ranked the same way
                    // as MVV trials, among the existing VC list plus the new trial.
                    InspectionSheetAPIModel.InspectionItemAPIModel item = PfmRecordTool.GetLungInspectionItem(this.inspectionSheet, (int)PatientInfoPanel.ProjectType.Vc, (int)FvcPfmRecordAPIModel.Medication.MedicationNone);
                    bool chooseType = LocalFileManagerTool.GetChooseType();
                    if (chooseType == false)
                    {
                        model.IsSelect = (int)PfmSelectedType.PfmSelectedTypeYes;
                    }
                    else
                    {
                        model.IsSelect = PfmRecordTool.VerificationTopThreeVcBest(model, (item.VcPfmRecordList ?? new List<VcRawPfmRecordAPIModel>()).Concat(new[] { model }).ToList()) > 0 ? (int)PfmSelectedType.PfmSelectedTypeYes : (int)PfmSelectedType.PfmSelectedTypeNo;
                    }
                    model.ItemId = item.Id.ToString();
                    model.PatientId = this.inspectionSheet.PatientId;
                    model.InspectionSheetId = this.inspectionSheet.Id;

                    DetectionClient.GetInstance().SyncAddVcRawPfmRecord(model, new ResponseLister()); //添加Vc记录

                    this.ContentDgvItemPanel.SetVcPfmData(model);
                }
            }
        }

        // <param name="delayTime">延时的时间，单位：秒</param>
        /// <summary> 
        /// 延时 
        /// </summary> 
        /// <returns></returns> 
        public bool Delay(int delayTime)
        {
            try
            {
                DateTime now = DateTime.Now;
                int s;
                do
                {
                    TimeSpan spand = DateTime.Now - now;
                    s = spand.Seconds;
                    Application.DoEvents();
                }
                while (s < delayTime);
                return true;
            }
            catch (Exception)
            {
                return true;
            }
        }

        private void ReloadCurveDevice(int deviceType)
        {
            // Shows exactly one curve panel: Pfm680 for that device type, and Pfm280 for any other
            // value, including 0 and the default device.
            if (deviceType == (int)PatientInfoPanel.DeviceType.Pfm680)
            {
                this.Pfm680CurveItemPanel.Visible = true;
                this.Pfm280CurveItemPanel.Visible = false;
            }
            else
            {
                this.Pfm680CurveItemPanel.Visible = false;
                this.Pfm280CurveItemPanel.Visible = true;
            }
        }

        /// <summary>
        /// Posts the unfinished-sheet answer to the UI-thread overload.
        /// </summary>
        private void LoadUnFinishInvestigationRecordSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(LoadUnFinishInvestigationRecordSuccess, null);
        }

        /// <summary>
        /// Applies the patient's unfinished sheet, which may be null when the patient has none.
        /// </summary>
        private void LoadUnFinishInvestigationRecordSuccess(object state)
        {
            LoadingForm.Close();
            InspectionSheetAPIModel model = DetectionClient.GetInstance().GetUnfinishInvestigationRecord(patient.Id);

            // Builds a patient carrying birth, height, weight, sex and id, for SetPf280HealthInfo.
            Func<InspectionSheetAPIModel,BasicModule.Patient.Model.PatientAPIModel> func = (item =>
            {
                if (item != null)
                {
                    return new BasicModule.Patient.Model.PatientAPIModel()
                    {
                        Birth = model.Birth,
                        Height = model.Height,
                        Weight = model.Weight,
                        Sex = model.Sex,
                        Id = model.PatientId,
                    };
                }
                return null;
            });

            if (model == null)
            {
                // With no unfinished sheet, the Pfm280 health info comes from the chosen patient.
                PfmRecordTool.SetPf280HealthInfo(this.patient);
            }
            else if (model.ApplyStatus == 3 || model.ApplyStatus == 4 || model.SheetStatus == (int)FunctionSheetRecordStatus.SheetStatusNoEdit)
            {
                // For a sheet with apply status 3 or 4, or with status SheetStatusNoEdit,
                // predicted values are recomputed and saved. Algorithm 1 is the default, the
                // stored algorithm is used when present, and a stored 0 falls back to the local
                // setting.
                int algorithmType = 1;
                if (model != null && model.PredictedPfmRecord != null)
                {
                    algorithmType = model.PredictedPfmRecord.AlgorithmType;
                    if (algorithmType == 0)
                    {
                        algorithmType = LocalFileManagerTool.ReadFvcPredicatePfmType();
                    }
                }

                // Sex, height and weight are parsed with int.Parse and double.Parse, so they must
                // hold numbers. The age is computed from birth and inspection time.
                PredictedPfmAPIModel predictedPfm = PredictedPfmManager.GetInstance().GetPredicatedPfm(int.Parse(model.Sex),
                    ToolManager.GetMoreAccurateAge(model.Birth,model.InspectionTime), double.Parse(model.Height), double.Parse(model.Weight), this.patient.Id,algorithmType, model.Ethnicity);
                predictedPfm.InspectionSheetId = int.Parse(model.Id);
                if (model.PredictedPfmRecord != null)
                {
                    // Reuses the existing predicted record's Id, when there is one, before
                    // EditPredicatedPfm is sent.
                    predictedPfm.Id = model.PredictedPfmRecord.Id;
                }
                BasicModule.DetectionClient.GetInstance().EditPredicatedPfm(predictedPfm, new ResponseLister());
                model.PredictedPfmRecord = predictedPfm;

                PfmRecordTool.SetPf280HealthInfo(func(model));
                PfmRecordTool.SetPf680HealthInfo(model);
            }


            // The sheet goes to all three panels even when it is null, and the patient panel
            // copies the grid's pre/post phase.
            this.inspectionSheet = model;
            ContentDgvItemPanel.InspectionSheet = this.inspectionSheet;
            this.PatientItemPanel.InspectionSheet = this.inspectionSheet;
            this.NoteItemPanel.InspectionSheet = this.inspectionSheet;
            this.PatientItemPanel.IsBefore = this.ContentDgvItemPanel.IsBefore;
            if (this.inspectionSheet != null && this.inspectionSheet.InspectionItemList.Count > 0)
            {
                int defaultDeviceType = 0;
                if (DetectionClient.GetInstance().SyncExistReference(this.inspectionSheet.Id))
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel item = DetectionClient.GetInstance().SyncLoadReferenceInspectionItemAPIModel(this.inspectionSheet.Id);
                    if (item != null)
                    {
                        defaultDeviceType = item.DeviceType;
                    }
                }
                else
                {
                    defaultDeviceType = this.inspectionSheet.InspectionItemList[0].DeviceType;
                }

                // A default-device sheet shows the Pfm680 curve when a Pfm680 device is linked.
                // Otherwise the value stays the default device, which shows the Pfm280 curve.
                if (defaultDeviceType == (int)PatientInfoPanel.DeviceType.DefaultDevice)
                {
                    defaultDeviceType = BasicModule.Pfm680DeviceListenter.GetInstance().ExistLinkedDevice() ? (int)PatientInfoPanel.DeviceType.Pfm680 : (int)PatientInfoPanel.DeviceType.DefaultDevice;
                }

                this.ReloadCurveDevice(defaultDeviceType);
            }
            else
            {
                this.InitCurve();
            }

            // With an apply record pending, AddInspectionSheet runs after this handler returns.
            // The task only queues that call back onto the UI thread with BeginInvoke.
            if (this.PftestApplyRecord != null)
            {
                Action act = () =>
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        this.PatientItemPanel.PftestApplyRecord = this.PftestApplyRecord;
                        this.PatientItemPanel.AddInspectionSheet();
                    }));
                };
                new Task(act).Start();
            }
        }

        private void LoadInvestigationRecordsFail(Dictionary<string, object> parames)
        {
            // Fail and error responses both end in the object overload, which only closes the
            // loading dialog and shows no message.
            mSycContext.Post(LoadInvestigationRecordsError, null);
        }

        private void LoadInvestigationRecordsError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            mSycContext.Post(LoadInvestigationRecordsError, errorCode);
        }

        private void LoadInvestigationRecordsError(object state)
        {
            LoadingForm.Close();
        }

        #endregion

        #region 保存

        /// <summary>
        /// Handles the note-panel buttons. Watch opens the report, ContinueTest closes the form,
        /// and any other state validates the sheet and then either generates the report or applies
        /// for interpretation.
        /// </summary>
        private void ViewReportAction(int state)
        {
            if (this.inspectionSheet == null)
            {
                new AlertBaseOKForm() { NormalNoBtnError = ResourceCulture.GetString("pulmonaryScreeningFormNoSheetTitle") }.ShowDialog();
                return;
            }

            if (state == (int)PatientInfoPanel.ViewReportEnum.ViewReportWatch)
            {
                AlertHtmlReportForm alert = new AlertHtmlReportForm(inspectionSheet.Id);
                alert.ShowDialog();
            }
            else if (state == (int)PatientInfoPanel.ViewReportEnum.ViewReportContinueTest)
            {
                this.Close();
            }
            else
            {
                string error = "";
                LocalFileManagerTool.ReadPatientInfoSetting();
                // On the normal page, a sheet whose status is not SheetStatusNoEdit is treated as
                // already reported.
                if (this.inspectionSheet.SheetStatus != (int)FunctionSheetRecordStatus.SheetStatusNoEdit &&this._screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateNormal)
                {
                    error = ResourceCulture.GetString("pulmonaryScreeningFormSheetHasReportedTitle");
                }

                if (!string.IsNullOrEmpty(error))
                {
                    new AlertBaseOKForm() { NormalNoBtnError = error }.ShowDialog();
                    return;
                }

                List<int> lists = new List<int>();
                foreach (var item in this.inspectionSheet.InspectionItemList)
                {
                    lists.Add(item.Type);
                }

                string medication = "";
                int bestPreCount = 0;
                int bestPerCount = 0;
                int mvvBestCount = 0;
                int vcBestCount = 0;
                // Counts MVV items, VC items, and the selected FVC trials in each phase. It also
                // takes the medication name from the post-medication FvcAndPef item.
                for (int i = 0; i < this.inspectionSheet.InspectionItemList.Count; i++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel item = this.inspectionSheet.InspectionItemList[i];
                    if (item.Type == (int)PatientInfoPanel.ProjectType.Mvv)
                    {
                        mvvBestCount += 1;
                    }
                    else if (item.Type == (int)PatientInfoPanel.ProjectType.Vc)
                    {
                        vcBestCount += 1;
                    }
                    else
                    {
                        if (item.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef && item.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1)
                        {
                            medication = item.Medication;
                        }
                        if (item.FvcPfmRecordList != null)
                        {
                            for (int j = 0; j < item.FvcPfmRecordList.Count; j++)
                            {
                                FvcPfmRecordAPIModel pfmItem = item.FvcPfmRecordList[j];
                                if (pfmItem.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes && pfmItem.RecordStatus == (int)FunctionSheetRecordStatus.RecordStatusAdjustBefore)
                                {
                                    bestPreCount++;
                                }
                                if (pfmItem.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes && pfmItem.RecordStatus == (int)FunctionSheetRecordStatus.RecordStatusAdjustAfter)
                                {
                                    bestPerCount++;
                                }
                            }
                        }
                    }
                }

                // FvcAndPef sheets cannot be saved until the post-medication item has a medication
                // name.
                if (lists.Contains((int)PatientInfoPanel.ProjectType.FvcAndPef) && string.IsNullOrEmpty(medication))
                {
                    new AlertBaseOKForm() { NormalNoBtnError = ResourceCulture.GetString("pulmonaryScreeningFormNoMedicateTitle") }.ShowDialog();
                    return;
                }

                if (this.patient == null && this._screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateNormal)
                {
                    new AlertBaseOKForm() { NormalNoBtnError = ResourceCulture.GetString("pulmonaryScreeningFormNoPatientTitle") }.ShowDialog();
                    return;
                }
                // More than three in any count stops the save, so four selected pre-medication
                // trials are rejected.
                if (bestPreCount > 3 ||
                    bestPerCount > 3 ||
                       mvvBestCount > 3 ||
                       vcBestCount > 3)
                {
                    new AlertBaseOKForm() { NormalNoBtnError = ResourceCulture.GetString("pulmonaryScreeningFormLess3Title") }.ShowDialog();
                    return;
                }

                // Cleared when a configuration alert was shown, so the loading dialog is not
                // opened for a request that was never sent.
                bool isSycAd = true;

                //按钮 生成报告
                if (state == (int)PatientInfoPanel.ViewReportEnum.ViewReportGenerate)
                {

                    // Predicted values are recomputed with the same algorithm choice as on load,
                    // and saved against this sheet before the item results are built.
                    int algorithmType = 1;
                    if (this.inspectionSheet != null)
                    {
                        if (this.inspectionSheet.PredictedPfmRecord != null)
                        {
                            algorithmType = this.inspectionSheet.PredictedPfmRecord.AlgorithmType;
                            if (algorithmType == 0)
                            {
                                algorithmType = LocalFileManagerTool.ReadFvcPredicatePfmType();
                            }
                        }
                    }
                    PredictedPfmAPIModel predictedPfm = PredictedPfmManager.GetInstance().GetPredicatedPfm(int.Parse(this.inspectionSheet.Sex),
                        ToolManager.GetMoreAccurateAge(this.inspectionSheet.Birth,this.inspectionSheet.InspectionTime), double.Parse(this.inspectionSheet.Height), double.Parse(this.inspectionSheet.Weight), this.inspectionSheet.PatientId, algorithmType, this.inspectionSheet.Ethnicity);
                    predictedPfm.InspectionSheetId = int.Parse(this.inspectionSheet.Id);
                    if (this.inspectionSheet.PredictedPfmRecord != null)
                    {
                        predictedPfm.Id = this.inspectionSheet.PredictedPfmRecord.Id;
                    }
                    BasicModule.DetectionClient.GetInstance().EditPredicatedPfm(predictedPfm, new ResponseLister());
                    this.inspectionSheet.PredictedPfmRecord = predictedPfm;


                    // PositiveTest compares the best pre- and post-medication trials only on
                    // FvcAndPef sheets. A missing best trial on either side leaves it null.
                    if (lists.Contains((int)PatientInfoPanel.ProjectType.FvcAndPef))
                    {
                        List<FvcPfmRecordAPIModel> before = new List<FvcPfmRecordAPIModel>();
                        List<FvcPfmRecordAPIModel> after = new List<FvcPfmRecordAPIModel>();
                        PfmRecordTool.RefInspectionSheetFvcPfmRecordList(this.inspectionSheet, before, after, (int)FvcPfmRecordAPIModel.Medication.Medication1);

                        FvcPfmRecordAPIModel BeforeFvcOptimunPfm = PfmRecordTool.GetFvcOptimunPfm(before, null);
                        FvcPfmRecordAPIModel FvcOptimunPfm = PfmRecordTool.GetFvcOptimunPfm(after, null);
                        if (BeforeFvcOptimunPfm == null || FvcOptimunPfm == null)
                        {
                            this.inspectionSheet.PositiveTest = null;
                        }
                        else
                        {
                            this.inspectionSheet.PositiveTest = PfmRecordTool.GetBronMeasurementResults(BeforeFvcOptimunPfm.Fev1, FvcOptimunPfm.Fev1, BeforeFvcOptimunPfm.Fvc, FvcOptimunPfm.Fvc, int.Parse(this.inspectionSheet.Age));
                        }
                    }
                    else
                    {
                        this.inspectionSheet.PositiveTest = null;
                    }

                    //更新sheet中的
                    AccountInfoModel account = LocalFileManagerTool.GetAccountInfo();
                    // ReportInfo holds the account's address, phone and subhead, serialized with
                    // the project's own contract resolver.
                    this.inspectionSheet.ReportInfo = JsonConvert.SerializeObject(PfmRecordTool.GetSheetAccountInfo(this._sheetType, "1.0.2", account.Address, account.Phone, account.SubHead, false), new JsonSerializerSettings() { ContractResolver = new BasicModule.CustormContractResolver() });


                    //更新InspectionItem
                    for (int i = 0; i < this.inspectionSheet.InspectionItemList.Count; i++)
                    {
                        InspectionSheetAPIModel.InspectionItemAPIModel item = this.inspectionSheet.InspectionItemList[i];
                        if (item.Type == (int)PatientInfoPanel.ProjectType.Fvc || item.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                        {
                            List<FvcPfmRecordAPIModel> fev = new List<FvcPfmRecordAPIModel>();
                            List<FvcPfmRecordAPIModel> per = new List<FvcPfmRecordAPIModel>();
                            // Each FVC item is graded from its own phase: no medication uses the
                            // pre-medication list, and any other state uses the post-medication
                            // list. Both lists are cloned first.
                            PfmRecordTool.RefInspectionSheetFvcPfmRecordList(this.inspectionSheet, fev, per, (int)FvcPfmRecordAPIModel.Medication.Medication1);
                            item.FvcInspectionResult = new InspectionSheetAPIModel.FvcInspectionResultAPIModel();
                            FvcPfmRecordAPIModel fvcInspectionResultModel = null;
                            List<FvcPfmRecordAPIModel> temp1List = new List<FvcPfmRecordAPIModel>();
                            if (item.MedicationState == (int)FvcPfmRecordAPIModel.Medication.MedicationNone)
                            {
                                fev.ForEach(delegate(FvcPfmRecordAPIModel temp)
                                {
                                    temp1List.Add(temp.Clone());
                                });
                            }
                            else
                            {
                                per.ForEach(delegate(FvcPfmRecordAPIModel temp)
                                {
                                    temp1List.Add(temp.Clone());
                                });
                            }
                            fvcInspectionResultModel = PfmRecordTool.GetFvcOptimunPfm(temp1List, this.inspectionSheet, item.MedicationState);


                            string fev1QualityLevel = PfmRecordTool.GetFev1QualityLevel(temp1List, int.Parse(this.inspectionSheet.Age));
                            string fvcQualityLevel = PfmRecordTool.GetFvcQualityLevel(temp1List, int.Parse(this.inspectionSheet.Age));

                            // GetFvcInspectionResult replaces the result object, and the quality
                            // grades, ids, time and coordinate interval are then written onto it.
                            item.FvcInspectionResult = PredictedPfmManager.GetInstance().GetFvcInspectionResult(fvcInspectionResultModel, predictedPfm);

                            item.FvcInspectionResult.Fev1QualityLevel = fev1QualityLevel;
                            item.FvcInspectionResult.FvcQualityLevel = fvcQualityLevel;

                            item.FvcInspectionResult.InspectionItemId = (int)item.Id;
                            item.FvcInspectionResult.PatientId = int.Parse(this.inspectionSheet.PatientId);
                            item.FvcInspectionResult.Time = ToolManager.ConvertToTimeStamp(DateTime.Now);
                            item.FvcInspectionResult.CoordinateInterval = JsonConvert.SerializeObject(PfmRecordTool.CalFvcCoordinateIntervalByCurve(item));

                            //gold
                            string goldLevel = "";
                            if (this.inspectionSheet.PredictedPfmRecord != null && fvcInspectionResultModel != null)
                            {
                                goldLevel = PfmRecordTool.GetGoldLevel(fvcInspectionResultModel.Fev1per, fvcInspectionResultModel.Fev1
                                               , this.inspectionSheet.PredictedPfmRecord.Fev1.ToString());
                            }
                            // A non-numeric or empty gold level stores null. The post-medication
                            // item's level also becomes the sheet's level.
                            int nt;
                            if (int.TryParse(goldLevel, out nt))
                            {
                                item.FvcInspectionResult.GoldLevel = int.Parse(goldLevel);
                                if (item.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1)
                                {
                                    this.inspectionSheet.GoldLevel = int.Parse(goldLevel);
                                }
                            }
                            else
                            {
                                item.FvcInspectionResult.GoldLevel = null;
                                if (item.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1)
                                {
                                    this.inspectionSheet.GoldLevel = null;
                                }
                            }

                            // The sheet's reference advice comes from an Fvc item or from the
                            // post-medication FvcAndPef item. When several items qualify, the
                            // later one in the list wins.
                            string adv = PfmRecordTool.GetReferenceAdvice(fvcInspectionResultModel, item.FvcInspectionResult.BestVcMax, this.inspectionSheet);

                            //药前
                            if (item.Type == (int)PatientInfoPanel.ProjectType.Fvc)
                            {
                                this.inspectionSheet.ReferenceAdvice = adv;
                            }
                            //药后
                            else if (item.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef && item.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1)
                            {
                                this.inspectionSheet.ReferenceAdvice = adv;
                            }
                            item.FvcInspectionResult.ReferenceAdvice = adv;
                        }
                        else if (item.Type == (int)PatientInfoPanel.ProjectType.Mvv)
                        {
                            // MVV results use clones of the selected trials only.
                            item.MvvInspectionResult = new InspectionSheetAPIModel.MvvInspectionResultAPIModel();
                            List<MvvRawPfmRecordAPIModel> tempList = new List<MvvRawPfmRecordAPIModel>();
                            if (item.MvvPfmRecordList != null)
                            {
                                item.MvvPfmRecordList.ForEach(delegate(MvvRawPfmRecordAPIModel pfm)
                                {
                                    if (pfm.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes)
                                    {
                                        tempList.Add(pfm.Clone());
                                    }
                                });
                            }

                            MvvRawPfmRecordAPIModel mvvInspectionResultModel = PfmRecordTool.GetMvvOptimunPfm(tempList);


                            item.MvvInspectionResult = PredictedPfmManager.GetInstance().GetMvvInspectionResult(mvvInspectionResultModel, this.inspectionSheet.PredictedPfmRecord);
                            item.MvvInspectionResult.InspectionItemId = (int)item.Id;
                            item.MvvInspectionResult.PatientId = int.Parse(this.inspectionSheet.PatientId);
                            item.MvvInspectionResult.Time = ToolManager.ConvertToTimeStamp(DateTime.Now);
                        }
                        else if (item.Type == (int)PatientInfoPanel.ProjectType.Vc)
                        {
                            item.VcInspectionResult = new InspectionSheetAPIModel.VcInspectionResultAPIModel();
                            List<VcRawPfmRecordAPIModel> tempList = new List<VcRawPfmRecordAPIModel>();
                            if (item.VcPfmRecordList != null)
                            {
                                item.VcPfmRecordList.ForEach(delegate(VcRawPfmRecordAPIModel pfm)
                                {
                                    if (pfm.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes)
                                    {
                                        tempList.Add(pfm.Clone());
                                    }
                                });
                            }
                            // VC results also use clones of the selected trials only, and
                            // BestVcMax is the pre-medication maximum returned by RefVcMax.
                            int? beforeVcMax = null, afterVcMax = null;

                            PfmRecordTool.RefVcMax(this.inspectionSheet, ref beforeVcMax, ref afterVcMax, (int)VcRawPfmRecordAPIModel.VcMaxType.VcEMax);

                            VcRawPfmRecordAPIModel vcInspectionResultModel = PfmRecordTool.GetVcOptimunPfm(tempList);

                            item.VcInspectionResult = PredictedPfmManager.GetInstance().GetVcInspectionResult(vcInspectionResultModel, this.inspectionSheet.PredictedPfmRecord);
                            item.VcInspectionResult.BestVcMax = beforeVcMax;
                            item.VcInspectionResult.InspectionItemId = (int)item.Id;
                            item.VcInspectionResult.PatientId = int.Parse(this.inspectionSheet.PatientId);
                            item.VcInspectionResult.Time = ToolManager.ConvertToTimeStamp(DateTime.Now);
                        }
                    }
                    // Users with the apply-for-explain right route the save by sheet source and
                    // interface configuration. Source 1 with the tijian interface writes the
                    // hospital tables first. Source 3 with the lis interface updates the apply
                    // record first. Everything else saves directly.
                    if (ToolManager.CanOperate(BasicModule.GlobalAttributes.RoleStr, ToolManager.RoleOperate.OperateApplyForExplain))
                    {
                        if (this.inspectionSheet.Source == 1 ||this.inspectionSheet.Source == 3)
                        {
                            string error2;
                            BasicModule.Config config = BasicModule.ConfigManager.Getstance().GetLocalConfigs(out error2);
                            if (config != null)
                            {
                                if (config.InterfaceName == BasicModule.InterfaceName.InterfaceNameTijian && this.inspectionSheet.Source == 1)
                                {
                                    BasicModule.Output outputModel = config.OutputInterface;
                                    if (outputModel == null)
                                    {
                                        isSycAd = false;
                                        AlertErrorForm("xml配置文件不完整");
                                    }
                                    else if (outputModel.ReportTypeEnum.HasFlag(BasicModule.ReportType.ReportTypeSet))
                                    {
                                        // GenerateDbTable's success leads to
                                        // AddInvestigationRecord through
                                        // InsertExternalViewSuccess, so the sheet is still saved
                                        // after the tables are written.
                                        GenerateDbTable();
                                    }
                                    else
                                    {
                                        AddInvestigationRecord();
                                    }
                                }
                                else if (config.InterfaceName == BasicModule.InterfaceName.InterfaceNameLis && this.inspectionSheet.Source == 3)
                                {
                                    if (config.InputInterface == null)
                                    {
                                        isSycAd = false;
                                        AlertErrorForm("xml配置文件不完整");
                                    }
                                    else
                                    {
                                        // UpdateLocalDbTable's success also ends in
                                        // AddInvestigationRecord.
                                        UpdateLocalDbTable();
                                    }
                                }//内网
                                else
                                {
                                    AddInvestigationRecord();
                                }
                            }
                            else
                            {
                                isSycAd = false;
                                AlertErrorForm(error2);
                            }
                        }
                        else
                        {
                            AddInvestigationRecord();
                        }
                        
                    }
                    else
                    {
                        AddInvestigationRecord();
                    }
                }

                //申请解读
                else if (state == (int)PatientInfoPanel.ViewReportEnum.ViewReportApplyForInterpretation)
                {
                    // The apply status is set to ongoing locally before the edit is sent. Success
                    // runs EditInvestigationRecordSuccess.
                    inspectionSheet.ApplyStatus = (int)FunctionSheetRecordApplyStatus.ApplyStatusOngoing;
                    ResponseLister response = new ResponseLister();
                    response.ResponseSuccess = EditInvestigationRecordSuccess;
                    response.ResponseFail = AddInvestigationRecordFail;
                    response.ResponseError = AddInvestigationRecordError;
                    DetectionClient.GetInstance().EditInspectionSheet(this.inspectionSheet, response);
                }
                // Both save paths end here: the loading dialog stays open until a response handler
                // closes it.
                if (!LoadingForm.Visible)
                {
                    if (isSycAd)
                    {
                        LoadingForm.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// 本地数据库刷新本次检查单信息
        /// </summary>
        private void UpdateLocalDbTable()
        {
            // Marks the external apply record as executed. It needs SheetBasicInfo for the number
            // type, hospital number and apply sheet number; without it the generic failure alert
            // shows.
            if (this.inspectionSheet != null && this.inspectionSheet.SheetBasicInfo != null)
            {
                Dictionary<string, object> parame = new Dictionary<string, object>();
                parame["ExecuteStatus"] = 1;
                parame["NumberType"] = this.inspectionSheet.SheetBasicInfo.NumberType;
                parame["HospitalNumber"] = this.inspectionSheet.SheetBasicInfo.HospitalNumber;
                parame["ApplySheetNumber"] = this.inspectionSheet.SheetBasicInfo.ApplySheetNumber;
                parame["removeReport"] = 0; //撤销报告 需要前台区分传入参数
                ResponseLister response = new ResponseLister();
                response.ResponseSuccess = UpdatePftestApplyRecordSuccess;
                response.ResponseFail = UpdatePftestApplyRecordFail;
                response.ResponseError = InsertExternalViewError;
                DetectionClient.GetInstance().UpdatePftestApplyRecord(parame,response);
            }
            else
            {
                mSycContext.Post(InsertExternalViewError, null);
            }
        }
        /// <summary>
        /// Saves the sheet. Success shows the report; failure closes the loading dialog and shows
        /// an alert.
        /// </summary>
        private void AddInvestigationRecord()
        {
            ResponseLister response = new ResponseLister();
            response.ResponseSuccess = AddInvestigationRecordSuccess;
            response.ResponseFail = AddInvestigationRecordFail;
            response.ResponseError = AddInvestigationRecordError;
            DetectionClient.GetInstance().AddInvestigationRecord(this.inspectionSheet,response);
        }

        private void AddInvestigationRecordError(string errorCode,string errorMg, Dictionary<string, object> parames)
        {
            // Error responses pass their error code on as state. Fail responses pass null, which
            // AlertErrorForm shows as the generic failure.
            mSycContext.Post(AddInvestigationRecordError, errorCode);
        }

        private void AddInvestigationRecordFail(Dictionary<string, object> parames)
        {
            mSycContext.Post(AddInvestigationRecordError, null);
        }
        private void AddInvestigationRecordError(object state)
        {
            LoadingForm.Close();
            AlertErrorForm(state);
        }

        /// <summary>
        /// A null state shows the generic failure, isCode shows the state as an error code, and
        /// anything else is shown as message text.
        /// </summary>
        private void AlertErrorForm(object state = null, bool isCode = false)
        {
            if (state == null)
            {
                new AlertBaseOKForm() { ResponseFail = true }.ShowDialog();
            }
            else
            {
                if (isCode)
                {
                    new AlertBaseOKForm() { ResponseError = state.ToString() }.ShowDialog();
                }
                else
                {
                    new AlertBaseOKForm() { NormalNoBtnError = state.ToString() }.ShowDialog();
                }

            }
        }
        private void AddInvestigationRecordSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(AddInvestigationRecordSuccess, null);
        }

        private void AddInvestigationRecordSuccess(object state)
        {
            LoadingForm.Close();
            // Users with the alone-used-apply right sync their repositories at once. The report
            // then opens.
            if (ToolManager.CanOperate(BasicModule.GlobalAttributes.RoleStr, ToolManager.RoleOperate.OperateAloneUsedApply))
            {
                RepositoryContainer.SyncNow();
            }
            this.ViewReport();
        }

        private void EditAdviceLister(string remark ,string result)
        {
            if (EditInspectionSheetAdviceLister != null)
            {
                EditInspectionSheetAdviceLister(remark,result,this.RowIndex);
            }
        }
        private void EditInvestigationRecordSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(EditInvestigationRecordSuccess, null);
        }

        /// <summary>
        /// The interpretation request was accepted: repositories sync, a success alert shows, and
        /// closing the alert runs CustormFormClosed(1).
        /// </summary>
        private void EditInvestigationRecordSuccess(object state)
        {
            LoadingForm.Close();
            RepositoryContainer.SyncNow();
            AlertBaseOKForm messageForm = new AlertBaseOKForm();
            messageForm.NormalSuccess = "申请解读中，请稍后";
            messageForm.OKButton.Text = ResourceCulture.GetString("mainFormCloseTitle");
            messageForm.FormClosed += new FormClosedEventHandler(form_FormClosed);
            messageForm.ShowDialog();
        }
        void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.CustormFormClosed(1);
        }
        private void ViewReport()
        {
            // Report dialog for the saved sheet. Upload results come back through UploadThirdData,
            // and closing the dialog runs CustormFormClosed(0).
            AlertHtmlReportForm alert = new AlertHtmlReportForm(this.inspectionSheet,true);
            alert.FormClosed += new FormClosedEventHandler(AlertHtmlReportForm_FormClosed);
            alert.UploadThirdDataLiser = UploadThirdData;
            alert.ShowDialog();
        }

        private void UploadThirdData(int status)
        {
            if (this.PushResultChangedLister != null)
            {
                this.PushResultChangedLister(status, RowIndex);
            }
        }

        /// <summary>
        /// Writes the optimum and measured tables for the sheet. Its success chains into
        /// AddInvestigationRecord.
        /// </summary>
        private void GenerateDbTable()
        {
            ResponseLister response = new ResponseLister();
            response.ResponseSuccess = InsertExternalViewSuccess;
            response.ResponseFail = UpdatePftestApplyRecordFail;
            response.ResponseError = InsertExternalViewError;
            DetectionClient.GetInstance().InsertOptimumAndMeasuredTable(this.inspectionSheet, response);
        }

        private void UpdatePftestApplyRecordSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(InsertExternalViewSuccess, null);
        }

        private void UpdatePftestApplyRecordFail(Dictionary<string, object> parames)
        {
            mSycContext.Post(InsertExternalViewError, null);
        }
        private void InsertExternalViewError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            mSycContext.Post(InsertExternalViewError, errorCode);
        }
        /// <summary>
        /// The report-archive error code is shown as a code, other codes as DetectionClient's last
        /// query message, and an empty state as the generic failure.
        /// </summary>
        private void InsertExternalViewError(object state)
        {
            LoadingForm.Close();
            if (state != null && !string.IsNullOrEmpty(state.ToString()))
            {
                if (state.ToString() == StateUtils.ERRCODE_REPORT_ARCHIVE.ToString())
                {
                    AlertErrorForm(state,true);
                }
                else
                {
                    AlertErrorForm(DetectionClient.GetInstance().GetQueryErrorMg());
                }
            }
            else
            {
                AlertErrorForm();
            }
        }

        private void InsertExternalViewSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(InsertExternalViewSuccess, null);
        }

        private void InsertExternalViewSuccess(object state)
        {
            this.AddInvestigationRecord();
        }
        void AlertHtmlReportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.CustormFormClosed(0);
        }

        private void CustormFormClosed(int state)
        {
            // Runs after the report or interpretation dialog closes. On normal, ledger and
            // examination pages the curves reset and the owner gets the add callback (state 0) or
            // the apply callback (state 1); ledger and examination pages then close. On any other
            // page the three panels become read-only.
            if (_screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateNormal ||
                _screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateWorkLedgerDetail || _screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExaminationDetail)
            {
                this.InitCurve();

                if (state == 0)
                {

                    if (AddInspectionSuccess != null)
                    {
                        AddInspectionSuccess(inspectionSheet, this.RowIndex);
                    }
                }
                else
                {
                    if (ApplyForInterpretationSuccess != null)
                    {
                        ApplyForInterpretationSuccess(inspectionSheet, this.RowIndex);
                    }
                }
                if (_screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateWorkLedgerDetail ||
                _screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExaminationDetail)
                {
                    this.Close();
                }
            }
            else
            {
                this.PatientItemPanel.ReadOnly = this.ContentDgvItemPanel.ReadOnly = this.NoteItemPanel.ReadOnly = true;
            }
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private DevComponents.Editors.ComboItem fCbi;
        private DevComponents.Editors.ComboItem dCbi;
        private DevComponents.Editors.ComboItem cCbi;
        private DevComponents.Editors.ComboItem bCbi;
        private DevComponents.Editors.ComboItem aCbi;
        private System.Windows.Forms.TableLayoutPanel tpl_Content;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Panel contentPanel;
        private System.Windows.Forms.Panel notePanel;
        private System.Windows.Forms.Panel dataFormPanel;
        private DetectionSystem.Views.Control.LinePanel linePanel3;
        private System.Windows.Forms.Panel patientInfoPanel;
        private DetectionSystem.Views.Control.LinePanel linePanel2;
        private System.Windows.Forms.Panel curvePanel;
        private DetectionSystem.Views.Control.LinePanel linePanel1;

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when one exists, then the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. tpl_Content centres contentPanel in a 1246-pixel column between two
        /// 50% columns. Inside it, the curve panel docks left of a one-pixel line, and the patient,
        /// data and note panels stack on the right with one-pixel separators. SizeChanged is wired
        /// to LungFuncationForm_SizeChanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PulmonaryScreeningForm));
            this.fCbi = new DevComponents.Editors.ComboItem();
            this.dCbi = new DevComponents.Editors.ComboItem();
            this.cCbi = new DevComponents.Editors.ComboItem();
            this.bCbi = new DevComponents.Editors.ComboItem();
            this.aCbi = new DevComponents.Editors.ComboItem();
            this.tpl_Content = new System.Windows.Forms.TableLayoutPanel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.notePanel = new System.Windows.Forms.Panel();
            this.dataFormPanel = new System.Windows.Forms.Panel();
            this.linePanel3 = new DetectionSystem.Views.Control.LinePanel();
            this.patientInfoPanel = new System.Windows.Forms.Panel();
            this.linePanel2 = new DetectionSystem.Views.Control.LinePanel();
            this.curvePanel = new System.Windows.Forms.Panel();
            this.linePanel1 = new DetectionSystem.Views.Control.LinePanel();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.tpl_Content.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fCbi
            // 
            this.fCbi.Text = "F";
            // 
            // dCbi
            // 
            this.dCbi.Text = "D";
            // 
            // cCbi
            // 
            this.cCbi.Text = "C";
            // 
            // bCbi
            // 
            this.bCbi.Text = "B";
            // 
            // aCbi
            // 
            this.aCbi.Text = "A";
            // 
            // tpl_Content
            // 
            this.tpl_Content.BackColor = System.Drawing.Color.White;
            this.tpl_Content.ColumnCount = 3;
            this.tpl_Content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tpl_Content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1246F));
            this.tpl_Content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tpl_Content.Controls.Add(this.contentPanel, 1, 0);
            this.tpl_Content.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpl_Content.Location = new System.Drawing.Point(0, 0);
            this.tpl_Content.Margin = new System.Windows.Forms.Padding(0);
            this.tpl_Content.Name = "tpl_Content";
            this.tpl_Content.RowCount = 1;
            this.tpl_Content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tpl_Content.Size = new System.Drawing.Size(1224, 720);
            this.tpl_Content.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.notePanel);
            this.contentPanel.Controls.Add(this.dataFormPanel);
            this.contentPanel.Controls.Add(this.linePanel3);
            this.contentPanel.Controls.Add(this.patientInfoPanel);
            this.contentPanel.Controls.Add(this.linePanel2);
            this.contentPanel.Controls.Add(this.curvePanel);
            this.contentPanel.Controls.Add(this.linePanel1);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(-11, 0);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(1246, 720);
            this.contentPanel.TabIndex = 0;
            // 
            // notePanel
            // 
            this.notePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notePanel.Location = new System.Drawing.Point(483, 609);
            this.notePanel.Margin = new System.Windows.Forms.Padding(0);
            this.notePanel.Name = "notePanel";
            this.notePanel.Size = new System.Drawing.Size(763, 111);
            this.notePanel.TabIndex = 6;
            // 
            // dataFormPanel
            // 
            this.dataFormPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataFormPanel.Location = new System.Drawing.Point(483, 204);
            this.dataFormPanel.Margin = new System.Windows.Forms.Padding(0);
            this.dataFormPanel.Name = "dataFormPanel";
            this.dataFormPanel.Size = new System.Drawing.Size(763, 405);
            this.dataFormPanel.TabIndex = 5;
            // 
            // linePanel3
            // 
            this.linePanel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.linePanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel3.Location = new System.Drawing.Point(483, 203);
            this.linePanel3.Name = "linePanel3";
            this.linePanel3.Size = new System.Drawing.Size(763, 1);
            this.linePanel3.TabIndex = 4;
            // 
            // patientInfoPanel
            // 
            this.patientInfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.patientInfoPanel.Location = new System.Drawing.Point(483, 1);
            this.patientInfoPanel.Margin = new System.Windows.Forms.Padding(0);
            this.patientInfoPanel.Name = "patientInfoPanel";
            this.patientInfoPanel.Size = new System.Drawing.Size(763, 202);
            this.patientInfoPanel.TabIndex = 3;
            // 
            // linePanel2
            // 
            this.linePanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.linePanel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.linePanel2.Location = new System.Drawing.Point(482, 1);
            this.linePanel2.Name = "linePanel2";
            this.linePanel2.Size = new System.Drawing.Size(1, 719);
            this.linePanel2.TabIndex = 2;
            // 
            // curvePanel
            // 
            this.curvePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.curvePanel.Location = new System.Drawing.Point(0, 1);
            this.curvePanel.Margin = new System.Windows.Forms.Padding(0);
            this.curvePanel.Name = "curvePanel";
            this.curvePanel.Size = new System.Drawing.Size(482, 719);
            this.curvePanel.TabIndex = 1;
            // 
            // linePanel1
            // 
            this.linePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.linePanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel1.Location = new System.Drawing.Point(0, 0);
            this.linePanel1.Name = "linePanel1";
            this.linePanel1.Size = new System.Drawing.Size(1246, 1);
            this.linePanel1.TabIndex = 0;
            // 
            // bottomPanel
            // 
            this.bottomPanel.AutoScroll = true;
            this.bottomPanel.BackColor = System.Drawing.Color.White;
            this.bottomPanel.Controls.Add(this.tpl_Content);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomPanel.Location = new System.Drawing.Point(0, 0);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(1241, 607);
            this.bottomPanel.TabIndex = 5;
            // 
            // PulmonaryScreeningForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1241, 607);
            this.Controls.Add(this.bottomPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PulmonaryScreeningForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LungFuncationForm";
            this.SizeChanged += new System.EventHandler(this.LungFuncationForm_SizeChanged);
            this.tpl_Content.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
