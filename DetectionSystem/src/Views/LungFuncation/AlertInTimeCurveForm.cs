/*
 * Shows one lung-function trial type as curves in a chart view docked into pl_content, with a
 * numbered trial list on the left and a predicted-versus-measured table on the right; in live mode
 * it also drives a device reached through Pfm680DeviceListenter and follows its events. The type
 * argument picks the view: 1 or 2 for FVC, 3 for MVV and 4 for VC. Device events arrive on other
 * threads and are posted to the SynchronizationContext captured in the constructor, where they
 * update the current record, the per-type record list and the charts. ResetPfmRecordList rebuilds
 * that list from the form's inspection sheet, and DgvCellAcion turns a list index into redrawn
 * curves and a refilled table. Button captions double as mode flags for the click handlers, and
 * _isFinish blocks list clicks while a trial is running.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Drawing.Imaging;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Control;
using BasicModule;
using BasicModule.Investigation.Model;
using Pfm680Driver.Data;
using Pfm680Driver;
using Tool;
using DetectionSystem.Views.Vendor.Forms;
using System.Timers;
using DetectionSystem.Views.LungFuncation.Controls;
using System.Linq;
namespace DetectionSystem.Views.LungFuncation
{
    public partial class AlertInTimeCurveForm : Form
    {
        /// <summary>
        /// The sheet this form reads patient data, predicted values and stored trials from. It is
        /// assigned from DeepCopyWithXmlSerializer of the constructor argument, and the FVC record
        /// handler writes its list back into this object.
        /// </summary>
        private InspectionSheetAPIModel _inspectionSheet;
        /// <summary>
        /// True for a live session. The constructor subscribes to the device events and FormClosing
        /// unsubscribes only under this flag, so it must not change after construction.
        /// </summary>
        private bool isIntime;

        //记录计时开始到结束的时间（单位秒）
        private int _spanTime;
        /// <summary>
        /// Zero until the first press of the start/stop button that reaches the device branch. That
        /// press starts the one-second timer and sets this to 1; after that, presses are throttled
        /// through _spanTime.
        /// </summary>
        private int _flag;

        /// <summary>
        /// Only the list matching _type is filled: ResetPfmRecordList rebuilds it and the record
        /// handlers append to it. Row i of dgv_dataList stands for element i, and DgvCellAcion and
        /// the click handler index one by the other, so the two must stay in step.
        /// </summary>
        private List<FvcPfmRecordAPIModel> _fvcPfmRecordList = new List<FvcPfmRecordAPIModel>();
        private List<MvvRawPfmRecordAPIModel> _mvvPfmRecordList = new List<MvvRawPfmRecordAPIModel>();
        private List<VcRawPfmRecordAPIModel> _vcPfmRecordList = new List<VcRawPfmRecordAPIModel>();

        private AlertBaseOKForm _zeroForm = new AlertBaseOKForm();

        /// <summary>
        /// No SynchronizingObject is set, so Elapsed runs on a thread-pool thread. timer_Elapsed
        /// therefore only increments a counter and touches no control.
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer(1000);

        /// <summary>
        /// Upper bound of the live VT time axis, in the units produced by the 0.01 time scale. It
        /// starts at 60, IntimeCurveReceived raises it by 20 whenever samples pass it, and a new
        /// FVC start or realtime reset puts it back to 60.
        /// </summary>
        private int _fvcMaxX = 60;
        /// <summary>
        /// Curve colour used by the public setters. Load, DgvCellAcion and IntimeCurveReceived
        /// rebuild the same ARGB value locally.
        /// </summary>
        private Color _color = Color.FromArgb(133, 133, 133);

        #region LoadingForm
        private LoadingForm loadingForm = null;
        /// <summary>
        /// Returns the cached loading dialog and makes a new one when none exists or the cached one
        /// is disposed. Each access sets Timer to false. Callers first start an asynchronous device
        /// call and then call ShowDialog; the device callback closes the dialog through
        /// BeginInvoke.
        /// </summary>
        private LoadingForm LoadingForm
        {
            get
            {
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
        #endregion

        /// <summary>
        /// Stores the record and titles the window from the item returned by GetLungInspectionItem
        /// with 3, plus "(MVV)". It then rebuilds the MVV list from the sheet and looks for the
        /// entry whose Id matches; if none matches, row 0 is used. The list, table and curves are
        /// reloaded before CurrentCell is set, because the rows exist only after ReloadMvvDataList.
        /// </summary>
        public MvvRawPfmRecordAPIModel CurrentMvvPfmRecord
        {
            set
            {
                _currentMvvPfmRecord = value;
                InspectionSheetAPIModel.InspectionItemAPIModel inspectionItem = PfmRecordTool.GetLungInspectionItem(_inspectionSheet, 3, 0);
                this.Text = ResourceCulture.GetString("intimeCurveFormCurveDetailTitle") + "-" + inspectionItem.Name + "(MVV)";
                int selectedIndex = 0;
                // The list is rebuilt before the Id search so that the found index refers to the
                // same list the rows are built from.
                ResetPfmRecordList(_type);
                for (int i = 0; i < _mvvPfmRecordList.Count; i++)
                {
                    MvvRawPfmRecordAPIModel record = _mvvPfmRecordList[i];
                    if (record.Id == _currentMvvPfmRecord.Id)
                    {
                        selectedIndex = i;
                        break;
                    }
                }
                ReloadMvvDataList(true);
                ReloadMvvPfmDataList();
                RefrashMvvCurve(_color, _currentMvvPfmRecord);
                // The bound check stops an empty list, which has no rows, from throwing when a row
                // is selected.
                if (selectedIndex < dgv_dataList.Rows.Count)
                {
                    dgv_dataList.CurrentCell = dgv_dataList.Rows[selectedIndex].Cells[0];
                }
            }
        }

        /// <summary>
        /// Same flow as the MVV setter, but for the item returned with 4, the VC list, the VC table
        /// and the single VT chart.
        /// </summary>
        public VcRawPfmRecordAPIModel CurrentVcPfmRecord
        {
            set
            {
                _currentVcPfmRecord = value;
                InspectionSheetAPIModel.InspectionItemAPIModel inspectionItem = PfmRecordTool.GetLungInspectionItem(_inspectionSheet, 4, 0);
                this.Text = ResourceCulture.GetString("intimeCurveFormCurveDetailTitle") + "-" + inspectionItem.Name + "(VC)";
                int selectedIndex = 0;
                ResetPfmRecordList(_type);
                for (int i = 0; i < _vcPfmRecordList.Count; i++)
                {
                    VcRawPfmRecordAPIModel record = _vcPfmRecordList[i];
                    if (record.Id == _currentVcPfmRecord.Id)
                    {
                        selectedIndex = i;
                        break;
                    }
                }
                ReloadVcDataList(true);
                ReloadVcPfmDataList();
                RefrashVcCurve(_color, _currentVcPfmRecord);
                if (selectedIndex < dgv_dataList.Rows.Count)
                {
                    dgv_dataList.CurrentCell = dgv_dataList.Rows[selectedIndex].Cells[0];
                }
            }
        }

        /// <summary>
        /// Unlike the other two setters, this one does nothing when the record is null or the sheet
        /// has no items. The title is taken from the first item; for a Type 2 item, RecordStatus 1
        /// adds the after-medication suffix and any other value adds the before suffix.
        /// </summary>
        public FvcPfmRecordAPIModel CurrentFvcPfmRecord
        {
            set
            {
                _currentFvcPfmRecord = value;
                if (_currentFvcPfmRecord != null && _inspectionSheet.InspectionItemList.Count > 0)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel inspectionItem = _inspectionSheet.InspectionItemList[0];
                    this.Text = ResourceCulture.GetString("intimeCurveFormCurveDetailTitle") + "-";
                    if (inspectionItem.Type == 2)
                    {
                        int recordStatus = _currentFvcPfmRecord.RecordStatus;
                        this.Text += inspectionItem.Name;
                        if (recordStatus == 1)
                        {
                            this.Text += "(" + ResourceCulture.GetString("pulmonaryScreeningFormMediAfterTitle") + ")";
                        }
                        else
                        {
                            this.Text += "(" + ResourceCulture.GetString("pulmonaryScreeningFormMediBeforeTitle") + ")";
                        }
                    }
                    int selectedIndex = 0;
                    ResetPfmRecordList(_type);
                    for (int i = 0; i < _fvcPfmRecordList.Count; i++)
                    {
                        FvcPfmRecordAPIModel record = _fvcPfmRecordList[i];
                        if (record.Id == _currentFvcPfmRecord.Id)
                        {
                            selectedIndex = i;
                            break;
                        }
                    }
                    // DgvCellAcion reads _fvcPfmRecordList[selectedIndex], redraws in finished
                    // mode and fills the table and the reasons panel. ReloadFvcDataList(true) then
                    // rebuilds the rows without recomputing IsSelect.
                    DgvCellAcion(selectedIndex);
                    ReloadFvcDataList(true);
                    if (selectedIndex < dgv_dataList.Rows.Count)
                    {
                        dgv_dataList.CurrentCell = dgv_dataList.Rows[selectedIndex].Cells[0];
                    }
                }
            }
        }

        /// <summary>
        /// Selects the before-medication FVC list in ResetPfmRecordList, the suffix of the live
        /// title, and the medication type passed to GetVcMax.
        /// </summary>
        private bool _isBefore;
        /// <summary>
        /// Fixed in the constructor. 1 and 2 use the FVC view, 3 the MVV view and 4 the VC view.
        /// For any other value no view is created, and the type branches throughout the form then
        /// draw nothing.
        /// </summary>
        private int _type;

        private LungFuncation.Controls.FvcInTimeCurveView _fvcInTimeView;
        private LungFuncation.Controls.VCInTimeCurveView _vcInTimeCurveView;
        private LungFuncation.Controls.MvvInTimeCurveView _mvvInTimeCurveView;
        /// <summary>
        /// True while no trial is in progress. Load and the testing device states set it to false;
        /// a received record or an idle device state sets it back to true. While it is false, list
        /// clicks show a wait notice and the realtime button does nothing.
        /// </summary>
        private bool _isFinish = true;

        /// <summary>
        /// Captured on the constructing thread, and every device handler posts through it. The form
        /// must therefore be created on a thread that has a UI SynchronizationContext; otherwise
        /// this is null and Post would throw.
        /// </summary>
        private SynchronizationContext mSycContext;
        /// <summary>
        /// The records currently drawn. A realtime reset sets them to null, and live curve data
        /// replaces them step by step through GenerateIntimeCurve.
        /// </summary>
        private FvcPfmRecordAPIModel _currentFvcPfmRecord;
        private MvvRawPfmRecordAPIModel _currentMvvPfmRecord;
        private VcRawPfmRecordAPIModel _currentVcPfmRecord;

        /// <param name="type">类型。1表示chart1，2表示chart1和chart2，3表示MVV</param>
        public AlertInTimeCurveForm(bool isIntime, InspectionSheetAPIModel inspectionSheet, bool isBefore, int type)
        {
            // InitForm needs the designer controls, so it runs after InitializeComponent. It also
            // reads _titles, which as a field initializer is already set before the constructor
            // body starts.
            InitializeComponent();
            this.WindowState = FormWindowState.Maximized;

            InitForm();

            _type = type;



            // Only the repeat mode and handler are set here. The timer itself starts on the first
            // start/stop press.
            timer.AutoReset = true;
            timer.Elapsed += timer_Elapsed;

            // Exactly one chart view is created and docked into pl_content. The other two view
            // fields stay null, and the device handlers test them before drawing.
            if (type == 1 || type == 2)
            {
                _fvcInTimeView = new Controls.FvcInTimeCurveView();
                _fvcInTimeView.Dock = DockStyle.Fill;
                pl_content.Controls.Add(_fvcInTimeView);
            }
            else if (type == 3)
            {
                _mvvInTimeCurveView = new Controls.MvvInTimeCurveView();
                _mvvInTimeCurveView.Dock = DockStyle.Fill;
                pl_content.Controls.Add(_mvvInTimeCurveView);
            }
            else if (type == 4)
            {
                _vcInTimeCurveView = new Controls.VCInTimeCurveView();
                _vcInTimeCurveView.Dock = DockStyle.Fill;
                pl_content.Controls.Add(_vcInTimeCurveView);
            }

            // FormClosing removes the listener subscriptions made further down.
            this.FormClosing += AlertInTimeCurveForm_FormClosing;
            _isBefore = isBefore;
            mSycContext = SynchronizationContext.Current;

            this.isIntime = isIntime;
            // ResetPfmRecordList reads _inspectionSheet and _isBefore. Both assignments must
            // therefore stay above the ResetPfmRecordList call below.
            _inspectionSheet = Tool.ToolManager.DeepCopyWithXmlSerializer(inspectionSheet);

            this.lbl_devicestate.ForeColor = CommonColor.TextColorWithBreathDarkGray;
            lbl_devicestate.Text = "";
            // The live title uses the first item's name. A Type 2 item gets the after suffix when
            // _isBefore is false and the before suffix otherwise; other items get "(MVV)" or
            // "(VC)" from _type.
            if (isIntime)
            {
                this.Text = ResourceCulture.GetString("intimeCurveFormInTimeCurveTitle") + "-";
                if (inspectionSheet.InspectionItemList.Count > 0)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel inspectionItem = inspectionSheet.InspectionItemList[0];
                    this.Text += inspectionItem.Name;
                    if (inspectionItem.Type == 2)
                    {
                        if (!_isBefore)
                        {
                            this.Text += "(" + ResourceCulture.GetString("pulmonaryScreeningFormMediAfterTitle") + ")";
                        }
                        else
                        {
                            this.Text += "(" + ResourceCulture.GetString("pulmonaryScreeningFormMediBeforeTitle") + ")";
                        }
                    }
                    else if (_type == 3)
                    {
                        this.Text += "(MVV)";
                    }
                    else if (_type == 4)
                    {
                        this.Text += "(VC)";
                    }

                    // The list is filled here only in live mode. In review mode it stays empty
                    // until one of the Current…PfmRecord setters calls ResetPfmRecordList.
                    ResetPfmRecordList(_type);
                }


                this.btn_intime.Visible = true;
                this.pl_device.Visible = true;
                // The listener is reached through GetInstance and keeps these five handlers, and
                // with them this form, until FormClosing removes them.
                Pfm680DeviceListenter.GetInstance().FvcDataRecordReceived += FvcDataRecordReceived;
                Pfm680DeviceListenter.GetInstance().MvvDataRecordReceived += MvvDataRecordReceived;
                Pfm680DeviceListenter.GetInstance().VcDataRecordReceived += VcDataRecordReceived;
                Pfm680DeviceListenter.GetInstance().IntimeCurveReceived += IntimeCurveReceived;
                Pfm680DeviceListenter.GetInstance().DeviceStateChanged += DeviceStateChanged;
            }
            else
            {
                // Review mode hides the device panel and sets the first two rows of tpl_right (170
                // and 10 pixels in the designer) to zero height, so the patient panel moves to the
                // top.
                this.btn_intime.Visible = false;
                this.pl_device.Visible = false;
                this.tpl_right.RowStyles[0].Height = this.tpl_right.RowStyles[1].Height = 0;
                // The FVC time panel belongs only to live drawing, so review mode hides it at
                // once.
                if (_type == 1 || _type == 2)
                {
                    _fvcInTimeView.HideTimePanel();
                }
            }

            // Each view's charts are initialised before the row list and the result table are
            // built. With no current record yet, the measured column of the table shows "--".
            if (_type == 1 || type == 2)
            {

                _fvcInTimeView.InitVTCurve();
                _fvcInTimeView.InitFVCurve();
                ReloadFvcDataList(true);
                ReloadFvcPfmDataList();

            }
            else if (_type == 3)
            {
                _mvvInTimeCurveView.InitVolumeTimeCurve();
                _mvvInTimeCurveView.InitMvvTimeCurve();
                ReloadMvvDataList(true);
                ReloadMvvPfmDataList();
            }
            else if (_type == 4)
            {
                _vcInTimeCurveView.InitVTCurve();
                ReloadVcDataList(true);
                ReloadVcPfmDataList();

            }


            // InitForm left lbl_name as the localised name caption plus a colon, so the patient
            // name is appended to it.
            this.lbl_name.Text += inspectionSheet.Name;
            // Sex "0" gives the male caption; any other value gives the female caption. Height and
            // weight are concatenated as stored, so a height of 176.4 shows as "176.4cm".
            int age = ToolManager.GetAge(inspectionSheet.Birth);
            var ageText = age.ToString() + ResourceCulture.GetString("workLedgerFormSuiTitle");
            string sexText = inspectionSheet.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle");
            var heightText = inspectionSheet.Height + "cm";
            var weightText = inspectionSheet.Weight + "kg";
            lbl_baseInfo.Text = sexText + " , " + ageText + " , " + heightText + " , " + weightText;
            // These captions are also the states that btn_left_Click and btn_right_Click compare
            // against. Changing a caption text changes which branch those handlers take.
            btn_left.Text = ResourceCulture.GetString("mainFormQuitTitle");
            btn_right.Text = ResourceCulture.GetString("pulmonaryScreeningFormStartTitle");
            // The alert starts hidden. The device checks below and StateChangedControlStateChange
            // show it only while a trial is led from the device side.
            lbl_alert.Visible = false;
            lbl_alert.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
            if (isIntime)
            {
                // With no device or a disconnected one, the buttons keep their enabled look here.
                Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
                if ((device != null) && (device.IsConnected()))
                {
                    // Any device state other than 1 disables both buttons on open. The device-side
                    // alert shows only when CanSoftwareLeadTest allows it.
                    if (device.DeviceState != 1)
                    {
                        FormManager.GetInstance().SetBorderButtonDisenabled(btn_left);
                        FormManager.GetInstance().SetDAButtonDisenabled(btn_right);

                        if (Pfm680DeviceListenter.GetInstance().CanSoftwareLeadTest())
                        {
                            this.lbl_alert.Visible = true;
                        }
                    }
                }
                // When CanSoftwareLeadTest is false, both buttons are hidden entirely.
                // StateChangedControlStateChange keeps them in step later.
                if (!Pfm680DeviceListenter.GetInstance().CanSoftwareLeadTest())
                {
                    this.btn_left.Visible = this.btn_right.Visible = false;
                }
            }
        }

        /// <summary>
        /// Header texts for the five dgv_data columns, in order. InitForm assigns them by position,
        /// so the array needs at least as many entries as dgv_data has columns. The fourth entry
        /// replaces the designer's empty header with the measured-value caption.
        /// </summary>
        private string[] _titles = new string[] { ResourceCulture.GetString("systemSettingFormTargetTitle"), "", ResourceCulture.GetString("workLedgerFormPredTitle"), ResourceCulture.GetString("workLedgerFormRealValueTitle"), ResourceCulture.GetString("pulmonaryScreeningFormRealPPredTitle") };

        /// <summary>
        /// Applies localised captions and 10.5 fonts to the fixed labels and buttons. It then sets
        /// dgv_dataList up as a borderless, headerless single-column list and dgv_data as a fixed,
        /// unsortable table with a 35-pixel centred header.
        /// </summary>
        private void InitForm()
        {
            stateTitleLabel.Text = ResourceCulture.GetString("workLedgerFormStateTitle") + ":";
            lbl_devicename.Text = ResourceCulture.GetString("mainFormDeviceTitle") + ":";
            lbl_alert.Text = ResourceCulture.GetString("pulmonaryScreeningFormUseDeviceTitle");
            btn_intime.Text = ResourceCulture.GetString("pulmonaryScreeningFormIntimeTitle");
            btn_right.Text = ResourceCulture.GetString("pulmonaryScreeningFormStartTitle");
            lbl_name.Text = ResourceCulture.GetString("mainFormNameTitle") + ":";


            stateTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            lbl_devicename.Font = ResourceCulture.GetFont(10.5f);
            lbl_alert.Font = ResourceCulture.GetFont(10.5f);
            btn_intime.Font = ResourceCulture.GetFont(10.5f);
            btn_right.Font = ResourceCulture.GetFont(10.5f);
            btn_left.Font = ResourceCulture.GetFont(10.5f);
            lbl_name.Font = ResourceCulture.GetFont(10.5f);
            lbl_baseInfo.Font = ResourceCulture.GetFont(10.5f);
            lbl_devicestate.Font = ResourceCulture.GetFont(10.5f);

            // The list takes the form's own background colour, so the borderless list blends into
            // the left column.
            dgv_dataList.BackgroundColor = this.BackColor;
            this.dgv_dataList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv_dataList.ColumnHeadersVisible = false;
            dgv_dataList.RowHeadersVisible = false;
            dgv_dataList.BorderStyle = BorderStyle.None;
            this.dgv_dataList.MultiSelect = false;
            this.dgv_dataList.AllowUserToResizeRows = false;



            this.dgv_data.BackgroundColor = Color.White;
            this.dgv_data.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv_data.RowHeadersVisible = false;
            dgv_data.BorderStyle = BorderStyle.None;
            this.dgv_data.MultiSelect = false;
            this.dgv_data.AllowUserToResizeRows = false;
            this.dgv_data.AllowUserToResizeColumns = false;
            this.dgv_data.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgv_data.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            this.dgv_data.ColumnHeadersHeight = 35;

            var index = 0;
            // Assigning a header also makes each column unsortable. A column count above the
            // length of _titles would overrun the index.
            foreach (var col in dgv_data.Columns)
            {
                var c = col as DataGridViewColumn;
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
                c.HeaderText = _titles[index++];
            }
        }

        /// <summary>
        /// Counts the seconds since the last accepted start/stop press; btn_right_Click resets it
        /// to 0. Because this runs on a pool thread, it only touches the int.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _spanTime++;
        }

        /// <summary>
        /// Intercepts the window's close command while the device is locked in a test, so the
        /// window cannot simply be closed mid-test.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            // On 64-bit, WParam is 64 bits wide. Shifting left and then arithmetically right by 32
            // keeps the low 32 bits, sign-extended, so the int cast cannot overflow:
            // 0x000000000000F060 becomes 0xF060. Only wParam is tested, not msg.Msg.
            int wParam = IntPtr.Size == 8 ? (int)((long)msg.WParam << 32 >> 32) : (int)msg.WParam;
            //如果收到退出释放按钮消息
            if (wParam == 0xF060)
            {
                // 肺功能正在测试的情况下
                Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
                // With a connected, locked device the close is swallowed and a confirmation box is
                // shown instead. Returning without calling base.WndProc is what cancels the close;
                // only the box's OK button, through ClosedOK_Click, stops the test and closes.
                if ((device != null) && (device.IsConnected()) && device.IsDeviceLocked)
                {
                    AlertBaseOKForm alert = new AlertBaseOKForm();
                    alert.NormalError = ResourceCulture.GetString("pulmonaryScreeningFormGiveupTestTitle");
                    alert.OKButton.Click += ClosedOK_Click;
                    alert.OKButton.BackColor = CommonColor.AdjuvantColorWithBreathRed;
                    alert.OKButton.Text = ResourceCulture.GetString("pulmonaryScreeningFormStopTitle");
                    alert.ShowDialog();
                    return;
                }
                // When the device is not locked, the close command is passed on for default
                // handling.
                base.WndProc(ref msg);
                return;
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Handler for the OK button of the close confirmation. With a connected device it asks the
        /// device to stop and closes the form only when the stop succeeds. On failure the form
        /// stays open and shows the task error. Without a connected device it closes at once.
        /// </summary>
        private void ClosedOK_Click(object sender, EventArgs e)
        {
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            if ((device != null) && device.IsConnected())
            {
                device.StopTest(
                    o =>
                    {
                        BeginInvoke(new Action(() =>
                        {
                            this.LoadingForm.Close();
                            this.Close();
                        }));
                    }, (code, msg, o) =>
                    {
                        BeginInvoke(new Action(() =>
                        {
                            this.LoadingForm.Close();
                            AlertErrorForm(Pfm680DeviceListenter.GetInstance().GetTaskError(code));
                        }));
                    });
                // StopTest is issued before the modal dialog opens. Its callbacks use BeginInvoke,
                // so their Close calls run on the UI thread inside the dialog's own message loop,
                // and the dialog returns once they have run.
                this.LoadingForm.ShowDialog();
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Mirrors the constructor: the five listener events are removed only in live mode, where
        /// they were added. Without this, the listener would keep posting to a closed form.
        /// </summary>
        private void AlertInTimeCurveForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.isIntime)
            {
                Pfm680DeviceListenter.GetInstance().FvcDataRecordReceived -= FvcDataRecordReceived;
                Pfm680DeviceListenter.GetInstance().MvvDataRecordReceived -= MvvDataRecordReceived;
                Pfm680DeviceListenter.GetInstance().VcDataRecordReceived -= VcDataRecordReceived;
                Pfm680DeviceListenter.GetInstance().IntimeCurveReceived -= IntimeCurveReceived;
                Pfm680DeviceListenter.GetInstance().DeviceStateChanged -= DeviceStateChanged;
            }
        }

        /// <summary>
        /// In live mode, shows the device serial number and state text and picks up a trial already
        /// in progress from the listener. That record is drawn at once and _isFinish is set to
        /// false, so list clicks stay blocked until its finished record arrives.
        /// </summary>
        private void AlertInTimeCurveForm_Load(object sender, EventArgs e)
        {
            // btn_intime is visible only in live mode. There, no trial row should look selected
            // when the form opens.
            if (btn_intime.Visible)
            {
                dgv_dataList.ClearSelection();
            }
            if (isIntime)
            {
                Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
                if (device != null)
                {
                    // The serial number is written for every device state except 8; the state text
                    // is written in every case.
                    if (device.DeviceState != 8)
                    {
                        this.lbl_devicename.Text = ResourceCulture.GetString("mainFormDeviceTitle") + ":" + device.DeviceSN + " [PF680]";
                    }
                    this.lbl_devicestate.Text = Pfm680DeviceListenter.GetInstance().DeviceStateStr;

                }
                Color color = Color.FromArgb(133, 133, 133);
                if (_type == 1 || _type == 2)
                {
                    if (Pfm680DeviceListenter.GetInstance().FvcPfmRecrod != null)
                    {
                        _isFinish = false;
                        this._currentFvcPfmRecord = Pfm680DeviceListenter.GetInstance().FvcPfmRecrod;
                        this._fvcInTimeView.CurrentPfmRecord = this._currentFvcPfmRecord;
                        RefrashFvcCurve(color, this._currentFvcPfmRecord);
                        _fvcInTimeView.ReloadColorPanel();
                    }
                }
                else if (_type == 3)
                {
                    if (Pfm680DeviceListenter.GetInstance().MvvPfmRecord != null)
                    {
                        _isFinish = false;
                        _currentMvvPfmRecord = Pfm680DeviceListenter.GetInstance().MvvPfmRecord;
                        RefrashMvvCurve(color, _currentMvvPfmRecord);
                    }
                }
                else if (_type == 4)
                {
                    if (Pfm680DeviceListenter.GetInstance().VcPfmRecord != null)
                    {
                        _isFinish = false;
                        _currentVcPfmRecord = Pfm680DeviceListenter.GetInstance().VcPfmRecord;
                        RefrashVcCurve(color, _currentVcPfmRecord);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the list selection and, only when no trial is running, returns the view for the
        /// current type to an empty live chart. During a test this does nothing beyond clearing the
        /// selection.
        /// </summary>
        private void btn_intime_Click(object sender, EventArgs e)
        {
            this.dgv_dataList.ClearSelection();

            if (_isFinish)
            {
                if (_type == 1 || _type == 2)
                {
                    InitFvcIntimeView();
                }
                else if (_type == 3)
                {
                    InitMvvIntimeView();
                }
                else if (_type == 4)
                {
                    InitVcIntimeView();
                }
            }
        }

        /// <summary>
        /// Opens the clicked trial. The count of the list for the current type bounds the row
        /// index, and while a trial runs a modal notice is shown instead.
        /// </summary>
        private void dgv_dataList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int count = 0;
            if (_type == 1 || _type == 2)
            {
                count = _fvcPfmRecordList.Count;
            }
            else if (_type == 3)
            {
                count = _mvvPfmRecordList.Count;
            }
            else if (_type == 4)
            {
                count = _vcPfmRecordList.Count;
            }
            // Rows at or beyond the list length are ignored, so a stale row cannot index past the
            // list.
            if (e.RowIndex >= count) return;


            if (!_isFinish)
            {
                AlertBaseOKForm alert = new AlertBaseOKForm() { NormalNoBtnError = ResourceCulture.GetString("pulmonaryScreeningFormWitestopTitle") };
                alert.ShowDialog();
                dgv_dataList.ClearSelection(); // 这一步必须要，否则鼠标点击的DataGridView会选中和等待停止的行数第一行一致
                return;
            }
            DgvCellAcion(e.RowIndex);


        }

        /// <summary>
        /// A null record clears the VT chart. Otherwise the raw time, volume and flow arrays go to
        /// RefrashIntimeCurve, which draws only time against volume.
        /// </summary>
        private void RefrashVcCurve(Color color, VcRawPfmRecordAPIModel vcPfmRecord)
        {
            if (vcPfmRecord == null)
            {
                _vcInTimeCurveView.chartVTCurve.Curves = null;
                return;
            }
            short[] vValues = vcPfmRecord.RawVValue;
            short[] fValues = vcPfmRecord.RawFValue;
            short[] tValues = vcPfmRecord.RawTValue;
            RefrashIntimeCurve(_vcInTimeCurveView.chartVTCurve, color, tValues, vValues, fValues);
        }

        /// <summary>
        /// Draws an MVV record in two charts, both starting from the listener's exhalation start
        /// index. A null record clears both charts. Null arrays, a start index of 0 or an end not
        /// past the start return early and leave whatever the charts already showed.
        /// </summary>
        private void RefrashMvvCurve(Color color, MvvRawPfmRecordAPIModel mvvPfmRecord)
        {
            if (mvvPfmRecord == null)
            {
                _mvvInTimeCurveView.chartVolumeTimeCurve.Curves = null;
                _mvvInTimeCurveView.chartMvvTimeCurve.Curves = null;
                return;
            }

            short[] vValues = mvvPfmRecord.RawVValue;
            short[] fValues = mvvPfmRecord.RawFValue;
            short[] tValues = mvvPfmRecord.RawTValue;
            if (fValues == null || tValues == null || vValues == null) return;

            List<short> realTValues = new List<short>();
            List<short> realVvalues = new List<short>();

            // The start index comes from the flow and volume arrays. The samples before it are
            // dropped from both charts.
            var temp1 = Pfm680DeviceListenter.GetInstance().GetExStartIndex(fValues, vValues);
            var endIndex = fValues.Length;
            if (temp1 == 0 || endIndex == 0 || endIndex <= temp1) return;

            // Time and volume are rebased to the start sample, so the curve begins at (0, 0). For
            // example, with tValues[temp1] = 300 and tValues[i] = 450, the stored x is 150.
            for (var i = temp1; i < endIndex; i++)
            {
                realTValues.Add((short)(tValues[i] - tValues[temp1]));
                realVvalues.Add((short)(vValues[i] - vValues[temp1]));
            }

            RefrashIntimeCurve(_mvvInTimeCurveView.chartVolumeTimeCurve, color, realTValues.ToArray(), realVvalues.ToArray(), fValues);

            List<short> vList1 = new List<short>();
            // GetMVVVTs takes the same start and end indexes, so the MVV chart lines up sample for
            // sample with the rebased time axis.
            var vts = Pfm680DeviceListenter.GetInstance().GetMVVVTs(temp1, endIndex, fValues, vValues);
            // Scaled to one minute the same way the listener scales the stored MVV curve.
            var mvvVAlues = Pfm680DeviceListenter.GetInstance().GetMVVMVVs(vts, 6000f / (tValues[endIndex - 1] - tValues[temp1]));
            // Each MVV value is negated before the short cast, because RefrashVTCurve multiplies y
            // by -0.01 and the two signs cancel.
            mvvVAlues.ForEach(item =>
            {
                vList1.Add((short)(item * -1));
            });
            RefrashIntimeCurve(_mvvInTimeCurveView.chartMvvTimeCurve, color, realTValues.ToArray(), vList1.ToArray(), fValues);
        }

        /// <summary>
        /// Draws an FVC record as a flow-volume chart and a volume-time chart. In finished mode it
        /// also redraws the time axis from the record's own times and highlights the span between
        /// ResultStartTime and ResultEndTime. A null record clears both charts.
        /// </summary>
        private void RefrashFvcCurve(Color color, FvcPfmRecordAPIModel pfmRecord, bool isFinish = false)
        {
            if (pfmRecord == null)
            {
                _fvcInTimeView.chartVTCurve.Curves = null;
                _fvcInTimeView.chartFVCurve.Curves = null;
                return;
            }
            // Either builder returns null when one of its arrays is null. The matching chart is
            // then cleared rather than keeping an old curve.
            LungFuncation.Controls.DefCurveChartView.Curve fv = RefrashFVCurve(color, pfmRecord.RawVValue, pfmRecord.RawFValue, isFinish);
            LungFuncation.Controls.DefCurveChartView.Curve vt = RefrashVTCurve(color, pfmRecord.RawTValue, pfmRecord.RawVValue, isFinish);
            if (vt == null)
            {
                _fvcInTimeView.chartVTCurve.Curves = null;
            }
            else
            {
                _fvcInTimeView.chartVTCurve.Curves = new LungFuncation.Controls.DefCurveChartView.Curve[] { vt };
            }
            if (fv == null)
            {
                _fvcInTimeView.chartFVCurve.Curves = null;
            }
            else
            {
                _fvcInTimeView.chartFVCurve.Curves = new LungFuncation.Controls.DefCurveChartView.Curve[] { fv };
            }

            // The indexes stay -1 unless every finished-mode check passes. At -1,
            // AddStartPointAndEndPointForVtCurve removes any highlight.
            var startIndex = -1;
            var endIndex = -1;
            if (isFinish)
            {
                //finish的时候用真实值重绘vt曲线坐标
                _fvcInTimeView.ReDrawFvcVtCurveAxise(pfmRecord.RawTValue);
                if (pfmRecord.ResultStartTime != null && pfmRecord.ResultEndTime != null)
                {
                    int resultStartTime = pfmRecord.ResultStartTime.Value;
                    int resultEndTime = pfmRecord.ResultEndTime.Value;
                    if (pfmRecord.RawTValue != null && pfmRecord.RawTValue.Count() > 0
                        && resultEndTime > resultStartTime)
                    {
                        // The start time is cast to short and matched to the nearest sample. If
                        // GetNearIndex finds nothing, the -1 result also suppresses the highlight.
                        startIndex = GetNearIndex(pfmRecord.RawTValue, (short)pfmRecord.ResultStartTime);
                        // An end time at or past the last sample maps straight to the last index,
                        // so the highlight runs to the end of the curve.
                        if (resultEndTime >= pfmRecord.RawTValue.Last())
                        {
                            endIndex = pfmRecord.RawTValue.Length - 1;
                        }
                        else
                        {
                            endIndex = GetNearIndex(pfmRecord.RawTValue, (short)pfmRecord.ResultEndTime);
                        }
                    }
                }
            }
            AddStartPointAndEndPointForVtCurve(startIndex, endIndex, _fvcInTimeView.chartVTCurve);
        }

        /// <summary>
        /// Returns the exact index of value when present. Otherwise it walks forward and stops at
        /// the first sample whose right neighbour is farther from value. For {0,10,20,30} and value
        /// 14, i=0 gives distances 14 and 4 and the walk goes on; i=1 gives 4 and 6, so the result
        /// is 1. For value 35 no step stops the walk, and the result stays -1.
        /// </summary>
        private int GetNearIndex(short[] values, short value)
        {
            int index = -1;
            index = values.ToList().IndexOf(value);     //返回当前索引
            if (index < 0)
            {
                // The walk reads values[i + 1], so it stops one short of the end. Equal distances
                // on both sides do not stop it.
                for (int i = 0; i < values.Length - 1; i++)
                {
                    short d1 = (short)Math.Abs(values[i] - value);
                    if (d1 == 0)
                    {
                        index = i;
                        break;
                    }
                    short d2 = (short)Math.Abs(values[i + 1] - value);
                    if (d2 > d1)
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Draws time against volume as the chart's only curve, or clears the chart when the arrays
        /// are missing. The fvalues argument and the finish flag do not change what is drawn.
        /// </summary>
        private void RefrashIntimeCurve(LungFuncation.Controls.DefCurveChartView chartView, Color color, short[] tvalues, short[] vvalues, short[] fvalues, bool isFinish = false)
        {

            LungFuncation.Controls.DefCurveChartView.Curve vt = RefrashVTCurve(color, tvalues, vvalues, isFinish);
            if (vt == null)
            {
                chartView.Curves = null;
            }
            else
            {
                chartView.Curves = new LungFuncation.Controls.DefCurveChartView.Curve[] { vt };
            }
        }

        /// <summary>
        /// VT曲线绘制：红点、蓝线
        /// </summary>
        /// <param name="startIndex">蓝线起始下标</param>
        /// <param name="endIndex">蓝线终点下标</param>
        /// <param name="view">VT曲线所在对象</param>
        public void AddStartPointAndEndPointForVtCurve(int startIndex, int endIndex, LungFuncation.Controls.DefCurveChartView view)
        {
            if (startIndex == -1 || endIndex == -1)//没有seleted时不画出起始时间点和时长线
            {
                view.DottedConfig = null;
                return;
            }
            // Every guard below clears DottedConfig before returning, so an earlier highlight
            // never outlives a record that cannot show one.
            var preCurves = view.Curves;
            if (preCurves == null || preCurves.Length == 0)
            {
                view.DottedConfig = null;
                return;
            }
            if (endIndex < startIndex)
            {
                view.DottedConfig = null;
                return;
            }
            var fCurve = view.Curves[0];
            if (fCurve.xValues == null || fCurve.yValues == null)
            {
                view.DottedConfig = null;
                return;
            }
            // Indexes refer to the first curve's points, which RefrashVTCurve builds one per time
            // sample.
            if (startIndex >= fCurve.xValues.Length || endIndex >= fCurve.xValues.Length)
            {
                view.DottedConfig = null;
                return;
            }
            // The dotted marker is a vertical line at the start sample's x value. The end index
            // only limits the blue segment.
            float startSecond = fCurve.xValues[startIndex];
            float endSecond = fCurve.xValues[endIndex];

            LungFuncation.Controls.DefCurveChartView.CurveDottedConfig dotted = new Controls.DefCurveChartView.CurveDottedConfig();
            dotted.Color = CommonColor.TextColorWithBreathDarkGray;
            dotted.XStartPoints = new float[] { startSecond };
            view.DottedConfig = dotted;

            LungFuncation.Controls.DefCurveChartView.Curve linData = new Controls.DefCurveChartView.Curve();

            linData.Color = Color.FromArgb(2, 166, 255);
            List<float> fValues22 = new List<float>();
            List<float> vValues22 = new List<float>();
            // The segment copies points from startIndex up to but not including endIndex. With
            // start 2 and end 5, points 2, 3 and 4 are drawn blue.
            for (var i = startIndex; i < endIndex; i++)
            {
                fValues22.Add(fCurve.xValues[i]);
                vValues22.Add(fCurve.yValues[i]);
            }
            linData.xValues = fValues22.ToArray();
            linData.yValues = vValues22.ToArray();

            // The full curve stays first and the blue segment is drawn second, on top of it.
            view.Curves = new LungFuncation.Controls.DefCurveChartView.Curve[] { fCurve, linData };
        }

        /// <summary>
        /// Turns raw samples into chart points: x is time times 0.01 and y is volume times -0.01. A
        /// raw time of 150 becomes 1.5, and a raw volume of -250 becomes 2.5. Missing arrays give
        /// null, so the caller clears the chart.
        /// </summary>
        public LungFuncation.Controls.DefCurveChartView.Curve RefrashVTCurve(Color color, short[] tValues, short[] vValues, bool isFinish)
        {
            LungFuncation.Controls.DefCurveChartView.Curve curve = new Controls.DefCurveChartView.Curve();
            List<float> yValues = new List<float>();
            List<float> xValues = new List<float>();
            if (tValues == null || vValues == null)
                return null;
            // The two loops run separately, so arrays of different lengths give x and y arrays of
            // different lengths.
            for (int i = 0; i < tValues.Length; i++)
            {
                xValues.Add(tValues[i] * 0.01f);//t
            }
            for (int i = 0; i < vValues.Length; i++)
            {
                yValues.Add(vValues[i] * (-0.01f));//v
            }
            curve.xValues = xValues.ToArray();
            curve.yValues = yValues.ToArray();
            curve.Color = color;
            return curve;
        }

        /// <summary>
        /// Builds the flow-volume curve with volume on x and flow on y. The list named vValuesTemp
        /// receives the flow samples and fValuesTemp the volume samples, each times 0.01.
        /// </summary>
        public LungFuncation.Controls.DefCurveChartView.Curve RefrashFVCurve(Color color, short[] vValues, short[] fValues, bool isFinish)
        {
            var fvCurve = new LungFuncation.Controls.DefCurveChartView.Curve();
            List<float> vValuesTemp = new List<float>();
            List<float> fValuesTemp = new List<float>();
            List<float> temp = new List<float>();
            if (fValues == null || vValues == null)
                return null;
            for (int i = 0; i < fValues.Length; i++)
            {
                vValuesTemp.Add(fValues[i] * 0.01f);
            }
            for (int i = 0; i < vValues.Length; i++)
            {
                fValuesTemp.Add(vValues[i] * 0.01f);
            }
            // In finished mode, volume is shifted so that its smallest value sits at 0. Volumes
            // 1.2, 0.5 and 3.0 become 0.7, 0 and 2.5. Live drawing keeps the raw offsets.
            if (isFinish)
            {
                var min = 0f;
                if (fValuesTemp.Count > 0)
                {
                    min = fValuesTemp.Min();
                }

                fValuesTemp.ForEach(item =>
                {
                    temp.Add(item - min);
                });
            }
            else
            {
                fValuesTemp.ForEach(item =>
                {
                    temp.Add(item);
                });
            }

            fvCurve.xValues = temp.ToArray();


            fvCurve.yValues = vValuesTemp.ToArray();
            fvCurve.Color = color;
            return fvCurve;
        }

        /// <summary>
        /// Makes the list entry at index current for the active type and redraws its curves and the
        /// result table. There is no bounds check: callers pass a row index already checked against
        /// the list or the last index of a list they have just appended to.
        /// </summary>
        private void DgvCellAcion(int index)
        {
            Color color = Color.FromArgb(133, 133, 133);
            if (_type == 1 || _type == 2)
            {
                // An FVC selection is drawn in finished mode, hides the live time panel and
                // refreshes the panel of acceptability reasons.
                _currentFvcPfmRecord = _fvcPfmRecordList[index];
                this._fvcInTimeView.CurrentPfmRecord = this._currentFvcPfmRecord;
                RefrashFvcCurve(color, _currentFvcPfmRecord, true);
                _fvcInTimeView.HideTimePanel();
                ReloadFvcPfmDataList();
                this.ShowUnaccept(_currentFvcPfmRecord);
            }
            else if (_type == 3)
            {
                _currentMvvPfmRecord = _mvvPfmRecordList[index];
                RefrashMvvCurve(color, _currentMvvPfmRecord);
                ReloadMvvPfmDataList();
            }
            else if (_type == 4)
            {
                _currentVcPfmRecord = _vcPfmRecordList[index];
                RefrashVcCurve(color, _currentVcPfmRecord);
                ReloadVcPfmDataList();
            }
        }

        /// <summary>
        /// Replaces the contents of pl_unaccept with one red icon and one label for each reason
        /// VerificationAcceptional returns. The sheet's Age must parse as an integer, or int.Parse
        /// throws.
        /// </summary>
        private void ShowUnaccept(FvcPfmRecordAPIModel fvc)
        {
            var unAcceptSet = Pfm680DeviceListenter.GetInstance().VerificationAcceptional(fvc, int.Parse(_inspectionSheet.Age));
            pl_unaccept.Controls.Clear();
            int tempHeight = 0;
            for (var i = 0; i < unAcceptSet.Count; i++)
            {
                // The top of each row is (8 + height of the previous label's text) × i + 10. With
                // three reasons whose text is 16 high, the tops are 10, 34 and 58. Each label sits
                // 2 pixels above its icon.
                int height = (8 + tempHeight) * i + 10;
                PictureBox pb = new PictureBox();
                pb.Location = new Point(10, height);
                pb.Size = new Size(13, 13);
                pb.Image = Properties.Resources.RedError;
                pb.SizeMode = PictureBoxSizeMode.StretchImage;
                pl_unaccept.Controls.Add(pb);

                DALabel lb = new DALabel();
                lb.Text = unAcceptSet.ElementAt(i);
                lb.Location = new Point(34, height - 2);
                lb.Size = new Size(350, 30);
                lb.Font = ResourceCulture.GetFont(9f);
                lb.TextAlign = ContentAlignment.MiddleLeft;
                pl_unaccept.Controls.Add(lb);

                // The height is measured with the label's font at its 350-pixel width, so a
                // wrapped reason pushes the next rows down.
                tempHeight = (int)FormManager.GetInstance().GetStringHeight(lb.Text, this, lb.Font, lb.Width);
            }
        }

        #region mvv测试事件
        /// <summary>
        /// Runs on the listener's thread. It packs the record and device into a dictionary and
        /// posts them to the UI context. The method group binds to the object overload below, which
        /// matches SendOrPostCallback.
        /// </summary>
        private void MvvDataRecordReceived(MvvDataRecord dataRecord, Pfm680Device device)
        {
            Dictionary<string, object> state = new Dictionary<string, object>();
            state["dataRecord"] = dataRecord;
            state["device"] = device;
            mSycContext.Post(MvvDataRecordReceived, state);
        }

        /// <summary>
        /// UI-thread half of the MVV record event. In NoCorrectMode it converts the device record
        /// into a model, appends it, rebuilds the rows with selection recalculation and makes the
        /// new last row current. In any other receive mode it ignores the record.
        /// </summary>
        private void MvvDataRecordReceived(object state)
        {
            var state2 = state as Dictionary<string, object>;
            Pfm680Device pfmDevice = state2["device"] as Pfm680Device;
            MvvDataRecord dataRecord = state2["dataRecord"] as MvvDataRecord;

            // A form opened for another type has no MVV view, so the record is dropped.
            if (null == this._mvvInTimeCurveView)
            {
                return;
            }

            if (GlobalAttributes.FvcReceiveType == GlobalAttributes.FvcReceiveTypeEnum.NoCorrectMode)
            {
                this._currentMvvPfmRecord = Pfm680DeviceListenter.GetInstance().GenerateMvvPfmRecordAPIModel(dataRecord, pfmDevice);
                this._isFinish = true;
                this._mvvPfmRecordList.Add(this._currentMvvPfmRecord);
                ReloadMvvDataList(false);
                // The new record is always last in the list, so its index is Count - 1.
                // DgvCellAcion and the row selection both use that index after the rows have been
                // rebuilt.
                int index = _mvvPfmRecordList.Count - 1;
                DgvCellAcion(index);
                dgv_dataList.CurrentCell = dgv_dataList.Rows[index].Cells[0];
            }


        }
        #endregion

        #region vt测试事件

        /// <summary>
        /// Same hand-off as the MVV event, for VC records.
        /// </summary>
        private void VcDataRecordReceived(VcDataRecord dataRecord, Pfm680Device device)
        {
            Dictionary<string, object> state = new Dictionary<string, object>();
            state["dataRecord"] = dataRecord;
            state["device"] = device;
            mSycContext.Post(VcDataRecordReceived, state);
        }

        /// <summary>
        /// UI-thread half of the VC record event. It follows the same flow as MVV: convert, mark
        /// finished, append, rebuild rows, then open and select the last entry.
        /// </summary>
        private void VcDataRecordReceived(object state)
        {
            var state2 = state as Dictionary<string, object>;
            Pfm680Device pfmDevice = state2["device"] as Pfm680Device;
            VcDataRecord dataRecord = state2["dataRecord"] as VcDataRecord;

            if (null == this._vcInTimeCurveView)
            {
                return;
            }

            if (GlobalAttributes.FvcReceiveType == GlobalAttributes.FvcReceiveTypeEnum.NoCorrectMode)
            {
                this._currentVcPfmRecord = Pfm680DeviceListenter.GetInstance().GenerateVcPfmRecordAPIModel(dataRecord, pfmDevice);
                _isFinish = true;
                _vcPfmRecordList.Add(_currentVcPfmRecord);
                ReloadVcDataList(false);
                int index = _vcPfmRecordList.Count - 1;
                DgvCellAcion(index);
                dgv_dataList.CurrentCell = dgv_dataList.Rows[index].Cells[0];
            }
        }
        #endregion

        #region fvc接收实时数据事件
        /// <summary>
        /// Same hand-off as the other record events, for FVC records.
        /// </summary>
        private void FvcDataRecordReceived(FvcDataRecord dataRecord, Pfm680Device device)
        {
            Dictionary<string, object> state = new Dictionary<string, object>();
            state["dataRecord"] = dataRecord;
            state["device"] = device;
            mSycContext.Post(FvcDataRecordReceived, state);
        }

        /// <summary>
        /// UI-thread half of the FVC record event. Besides appending the record, it decides whether
        /// the record is acceptable and selected and stores the updated list in the sheet item of
        /// the same type.
        /// </summary>
        private void FvcDataRecordReceived(object state)
        {
            var state2 = state as Dictionary<string, object>;
            Pfm680Device pfmDevice = state2["device"] as Pfm680Device;
            FvcDataRecord dataRecord = state2["dataRecord"] as FvcDataRecord;
            if (null == this._fvcInTimeView)
            {
                return;
            }

            if (GlobalAttributes.FvcReceiveType == GlobalAttributes.FvcReceiveTypeEnum.NoCorrectMode)//纯收纯展示模式
            {
                List<FvcPfmRecordAPIModel> acceptList = new List<FvcPfmRecordAPIModel>();
                // The new model replaces the live record that GenerateIntimeCurve has been
                // building during the test.
                this._currentFvcPfmRecord = Pfm680DeviceListenter.GetInstance().GenerateFvcPfmRecordAPIModel(dataRecord, pfmDevice);
                //finish后，更新VT曲线横坐标，
                this._fvcInTimeView.ReDrawFvcVtCurveAxise(_currentFvcPfmRecord.RawTValue);

                // A record is acceptable (1) only when VerificationAcceptional returns no reasons.
                // The sheet's Age must parse as an integer.
                this._currentFvcPfmRecord.IsAccept = Pfm680DeviceListenter.GetInstance().VerificationAcceptional(_currentFvcPfmRecord, int.Parse(_inspectionSheet.Age)).Count() == 0 ? 1 : 0;
                this._fvcPfmRecordList.Add(this._currentFvcPfmRecord);
                // The acceptable set is gathered after the new record is added, so the new record
                // can rank among its own peers.
                this._fvcPfmRecordList.ForEach(fvc =>
                {
                    if (fvc.IsAccept == 1) acceptList.Add(fvc);
                });
                // CalDataSelected compares the new record with the acceptable set, or returns
                // Selected outright when system selection is off.
                this._currentFvcPfmRecord.IsSelect = this.CalDataSelected(_currentFvcPfmRecord, _type, acceptList);
                this._fvcPfmRecordList.Last().IsSelect = _currentFvcPfmRecord.IsSelect;

                // The item whose Type equals _type receives the list object itself, not a copy.
                // Later additions to _fvcPfmRecordList therefore show up in the sheet as well.
                for (var index = 0; index < this._inspectionSheet.InspectionItemList.Count; index++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel item = this._inspectionSheet.InspectionItemList[index];
                    if (item.Type == this._type)
                    {
                        item.FvcPfmRecordList = this._fvcPfmRecordList;
                        break;
                    }
                }

                this._fvcInTimeView.CurrentPfmRecord = this._currentFvcPfmRecord;
                this._isFinish = true;
                // ReloadFvcDataList(false) recalculates IsSelect across the whole list, so earlier
                // trials can gain or lose the "*" mark once this one arrives.
                ReloadFvcDataList(false);
                int lastDgvIndex = this._fvcPfmRecordList.Count - 1;
                DgvCellAcion(lastDgvIndex);
                this.dgv_dataList.CurrentCell = this.dgv_dataList.Rows[lastDgvIndex].Cells[0];
            }
        }
        #endregion

        #region 设备状态改变

        /// <summary>
        /// Posts only the device. The UI-side handler reads device.DeviceState when it runs, so it
        /// sees the state at that moment, not the deviceState argument passed here.
        /// </summary>
        private void DeviceStateChanged(int deviceState, Pfm680Device device)
        {
            mSycContext.Post(DeviceStateChanged, device);
        }

        /// <summary>
        /// Puts btn_left, btn_right and lbl_alert into the testing or idle layout. While testing, a
        /// locked device gets the Retest/Stop captions and an unlocked one gets disabled buttons.
        /// When idle, the device is stopped first if it is still locked, and only then are the
        /// captions reset to Quit/Start.
        /// </summary>
        private void StateChangedControlStateChange(bool testing, Pfm680Device device)
        {
            // The visibility of both buttons follows CanSoftwareLeadTest on every call.
            btn_left.Visible = this.btn_right.Visible = Pfm680DeviceListenter.GetInstance().CanSoftwareLeadTest();
            if (testing)
            {
                // During a trial on an unlocked device, control stays on the device side. The
                // buttons are disabled and the alert asks the user to work on the instrument.
                if (device.IsDeviceLocked == false)
                {
                    if (Pfm680DeviceListenter.GetInstance().CanSoftwareLeadTest())
                    {

                        this.lbl_alert.Visible = true;
                        FormManager.GetInstance().SetBorderButtonDisenabled(btn_left);
                        FormManager.GetInstance().SetDAButtonDisenabled(btn_right);
                    }
                }
                else
                {
                    // During a trial on a locked device the software has control. Both buttons are
                    // enabled and their captions switch to Retest and Stop, which the click
                    // handlers then read as their mode.
                    this.lbl_alert.Visible = false;
                    FormManager.GetInstance().SetBorderButtonEnabled(btn_left);
                    FormManager.GetInstance().SetDAButtonEnabled(btn_right);
                    //只有在测量过程中改变文字状态
                    this.btn_left.Text = ResourceCulture.GetString("pulmonaryScreeningFormRetestTitle");
                    this.btn_right.Text = ResourceCulture.GetString("pulmonaryScreeningFormStopTitle");
                }
            }
            else
            {
                // The reset to Quit/Start is kept in a delegate so that it can run either at once
                // or after the device confirms the stop.
                Action action = null;
                action = () =>
                {
                    this.lbl_alert.Visible = false;
                    FormManager.GetInstance().SetBorderButtonEnabled(btn_left);
                    FormManager.GetInstance().SetDAButtonEnabled(btn_right);
                    this.btn_left.Text = ResourceCulture.GetString("mainFormQuitTitle");
                    this.btn_right.Text = ResourceCulture.GetString("pulmonaryScreeningFormStartTitle");
                };
                // A device that is still locked when an idle state arrives is told to stop. The
                // captions are reset only after that succeeds; on failure the buttons keep their
                // testing captions and an error is shown.
                if (device.IsDeviceLocked)
                {
                    device.StopTest(
                        o =>
                        {
                            // BeginInvoke needs a window handle. The check skips the update when
                            // the form has none, for example after it has been closed.
                            if (this.IsHandleCreated)
                            {
                                this.BeginInvoke(new Action(() =>
                                {
                                    action();
                                }));
                            }
                        }, (code, msg, o) =>
                        {
                            if (this.IsHandleCreated)
                            {
                                this.BeginInvoke(new Action(() =>
                                {
                                    this.AlertErrorForm(Pfm680DeviceListenter.GetInstance().GetTaskError(code));
                                }));
                            }

                        });
                }
                else
                {
                    action();
                }
            }
        }
        #endregion

        #region 实时曲线绘制
        /// <summary>
        /// Empties the FVC view for a new live trial. It resets the current record, the time axis
        /// and the 60-unit axis bound, the result table, the curves and the dotted marker, and the
        /// reasons panel. It then shows the live time panel and clears the list selection.
        /// </summary>
        private void InitFvcIntimeView()
        {
            _currentFvcPfmRecord = null;
            this._fvcInTimeView.CurrentPfmRecord = this._currentFvcPfmRecord;
            this._fvcInTimeView.ReDrawFvcVtCurveAxise(null);
            _fvcMaxX = 60;
            ReloadFvcPfmDataList();
            _fvcInTimeView.ReloadColorPanel();
            _fvcInTimeView.chartFVCurve.Curves = null;
            _fvcInTimeView.chartVTCurve.Curves = null;
            _fvcInTimeView.chartVTCurve.DottedConfig = null;
            _fvcInTimeView.ShowTimePanel();
            dgv_dataList.ClearSelection();
            this.pl_unaccept.Controls.Clear();
        }

        /// <summary>
        /// Empties the MVV view for a new live trial: no current record, an empty measured column,
        /// cleared curves and no selected row.
        /// </summary>
        private void InitMvvIntimeView()
        {
            _currentMvvPfmRecord = null;
            ReloadMvvPfmDataList();
            _mvvInTimeCurveView.chartVolumeTimeCurve.Curves = null;
            _mvvInTimeCurveView.chartMvvTimeCurve.Curves = null;

            this.dgv_dataList.ClearSelection();
        }
        /// <summary>
        /// Empties the VC view for a new live trial in the same way, with its single VT chart.
        /// </summary>
        private void InitVcIntimeView()
        {
            _currentVcPfmRecord = null;
            ReloadVcPfmDataList();
            _vcInTimeCurveView.chartVTCurve.Curves = null;
            this.dgv_dataList.ClearSelection();
        }

        /// <summary>
        /// UI-thread handler for device state changes. It refreshes the state text and the serial
        /// number, then picks the testing or idle layout from device.DeviceState. States 0, 1, 6
        /// and 7 count as idle and set _isFinish; states 2, 3 and 4 start a live trial in the
        /// matching view. Any other state leaves the buttons and _isFinish as they were.
        /// </summary>
        private void DeviceStateChanged(object state)
        {
            Pfm680Device device = state as Pfm680Device;
            if (device == null) return;
            this.lbl_devicestate.Text = Pfm680DeviceListenter.GetInstance().DeviceStateStr;
            this.lbl_devicename.Text = ResourceCulture.GetString("mainFormDeviceTitle") + ":" + device.DeviceSN + " [PF680]";
            switch (device.DeviceState)
            {
                case 0:
                    _isFinish = true;
                    StateChangedControlStateChange(false, device);
                    break;
                case 1:
                    _isFinish = true;
                    StateChangedControlStateChange(false, device);
                    break;
                // The FVC view is reset only when this form shows FVC. The button layout switches
                // to testing whatever the form's type.
                case 2://Fvc测试中
                    StateChangedControlStateChange(true, device);
                    if ((_type == 1 || _type == 2) && _fvcInTimeView != null)
                    {
                        _isFinish = false;
                        InitFvcIntimeView();
                    }
                    break;
                // The VC and MVV cases test only whether their view exists, which is true only
                // when _type selected that view.
                case 3://VC测试中
                    StateChangedControlStateChange(true, device);
                    if (_vcInTimeCurveView != null)
                    {
                        _isFinish = false;
                        InitVcIntimeView();
                    }
                    break;
                case 4://MVV测试中
                    StateChangedControlStateChange(true, device);
                    if (_mvvInTimeCurveView != null)
                    {
                        _isFinish = false;
                        InitMvvIntimeView();
                    }
                    break;
                case 6:
                    _isFinish = true;
                    StateChangedControlStateChange(false, device);
                    break;
                case 7:
                    _isFinish = true;
                    StateChangedControlStateChange(false, device);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on the listener's thread and posts the live curve packet to the UI context, in the
        /// same way as the record events.
        /// </summary>
        private void IntimeCurveReceived(IntimeCurve intimeCurve, Pfm680Device device)
        {
            Dictionary<string, object> state = new Dictionary<string, object>();
            state["intimeCurve"] = intimeCurve;
            state["device"] = device;
            mSycContext.Post(IntimeCurveReceived, state);
        }

        /// <summary>
        /// Extends the current live record with the newest samples and redraws it. Packets from a
        /// test of another type are ignored.
        /// </summary>
        private void IntimeCurveReceived(object state)
        {
            int val = Pfm680DeviceListenter.GetInstance().TestType;
            int type1 = _type;
            // Types 1 and 2 both match listener test type 1. With _type 2 and TestType 1 the
            // packet is drawn; with TestType 3 it is dropped.
            if (type1 == 2) type1 = 1;
            if (val != type1) return;
            var state2 = state as Dictionary<string, object>;
            IntimeCurve intimeCurve = state2["intimeCurve"] as IntimeCurve;

            Color color = Color.FromArgb(133, 133, 133);
            if (_type == 1 || _type == 2)
            {
                // GenerateIntimeCurve takes the current record, which is null right after a reset,
                // and returns the record to draw next. The packet unpacked above is not passed to
                // it.
                _currentFvcPfmRecord = Pfm680DeviceListenter.GetInstance().GenerateIntimeCurve(_currentFvcPfmRecord);
                _fvcInTimeView.CurrentPfmRecord = _currentFvcPfmRecord;
                _fvcInTimeView.ReloadColorPanel();

                if (_currentFvcPfmRecord != null && _currentFvcPfmRecord.RawTValue != null && _currentFvcPfmRecord.RawTValue.Count() > 0)
                {
                    //横轴每隔20秒加20秒（横坐标根据VtValue的最大值改变）
                    var maxt = _currentFvcPfmRecord.RawTValue.Max() * 0.01f;
                    // The bound grows by at most 20 per packet. If the maximum time is 61.5 the
                    // axis goes from 60 to 80; a larger jump is caught up over later packets.
                    if (maxt > _fvcMaxX)
                    {
                        _fvcMaxX += 20;
                        _fvcInTimeView.ReDrawFvcVtCurveAxise(_fvcMaxX, 5);
                    }
                }
                RefrashFvcCurve(color, _currentFvcPfmRecord);
            }
            else if (_type == 3)
            {
                _currentMvvPfmRecord = Pfm680DeviceListenter.GetInstance().GenerateIntimeCurve(_currentMvvPfmRecord);   //将实时数据转为模型
                RefrashMvvCurve(color, _currentMvvPfmRecord);
            }
            else if (_type == 4)
            {
                _currentVcPfmRecord = Pfm680DeviceListenter.GetInstance().GenerateIntimeCurve(_currentVcPfmRecord);
                RefrashVcCurve(color, _currentVcPfmRecord);
            }
        }

        #endregion

        #region 数据列表
        /// <summary>
        /// The three wrappers pass the list for the current type to ReloadDataList. init true keeps
        /// the stored IsSelect marks; false recalculates them.
        /// </summary>
        private void ReloadFvcDataList(bool init)
        {
            ReloadDataList(init, _fvcPfmRecordList, _type);
        }

        private void ReloadMvvDataList(bool init)
        {
            ReloadDataList(init, _mvvPfmRecordList, _type);
        }

        private void ReloadVcDataList(bool init)
        {
            ReloadDataList(init, _vcPfmRecordList, _type);
        }

        /// <summary>
        /// 计算底部对应列表颜色选择
        /// </summary>
        /// <param name="raw"></param>
        /// <param name="type"></param>
        /// <param name="acceptList">筛选后的有效项</param>
        /// <returns></returns>
        private int CalDataSelected<T>(T raw, int type, List<T> acceptList)
        {
            // Stays at its initial 0 when system selection is on and the record is not acceptable,
            // or when its type does not match any branch below.
            int isSelect = 0;
            bool needSystemSelected = LocalFileManagerTool.GetChooseType();
            if (needSystemSelected)
            {
                // T must be a RawPfmRecordBase type; otherwise the cast gives null and reading
                // IsAccept throws.
                if ((raw as RawPfmRecordBase).IsAccept == 1)
                {
                    if (type == 1 || type == 2)
                    {
                        var fvc = (raw as FvcPfmRecordAPIModel);
                        List<FvcPfmRecordAPIModel> temp1List = new List<FvcPfmRecordAPIModel>();
                        acceptList.ForEach(item =>
                        {
                            temp1List.Add(item as FvcPfmRecordAPIModel);
                        });
                        // Each branch copies the accepted list into a typed list and asks
                        // PfmRecordTool whether this record ranks among the best three. Any
                        // positive answer means Selected.
                        isSelect = PfmRecordTool.VerificationTopThreeFvcBest(fvc, temp1List) > 0 ? (int)SelectResultEnum.Selected : (int)SelectResultEnum.NotSelected;
                    }
                    else if (type == 3)
                    {
                        var mvv = (raw as MvvRawPfmRecordAPIModel);
                        if (null != mvv)
                        {
                            List<MvvRawPfmRecordAPIModel> temp1List = new List<MvvRawPfmRecordAPIModel>();
                            acceptList.ForEach(item =>
                            {
                                temp1List.Add(item as MvvRawPfmRecordAPIModel);
                            });
                            isSelect = PfmRecordTool.VerificationTopThreeMvvBest(mvv, temp1List) > 0 ? (int)SelectResultEnum.Selected : (int)SelectResultEnum.NotSelected;
                        }

                    }
                    else if (type == 4)
                    {
                        var vc = (raw as VcRawPfmRecordAPIModel);
                        if (null != vc)
                        {
                            List<VcRawPfmRecordAPIModel> temp1List = new List<VcRawPfmRecordAPIModel>();
                            acceptList.ForEach(item =>
                            {
                                temp1List.Add(item as VcRawPfmRecordAPIModel);
                            });
                            isSelect = PfmRecordTool.VerificationTopThreeVcBest(vc, temp1List) > 0 ? (int)SelectResultEnum.Selected : (int)SelectResultEnum.NotSelected;
                        }

                    }
                }
            }
            else
            {
                // With system selection off, every record counts as Selected here, so every FVC
                // record from the device gets the "*" mark.
                isSelect = (int)SelectResultEnum.Selected;
            }
            return isSelect;
        }

        /// <summary>
        /// Rebuilds the left-hand list with one row per record, labelled with the localised trial
        /// caption and a 1-based number, plus a leading "*" for selected records. With init false
        /// it first recalculates the selection marks.
        /// </summary>
        private void ReloadDataList<T>(bool init, List<T> pfmRecodList, int type)
        {
            // An empty or null list returns before Rows.Clear, so the rows from an earlier load
            // stay as they were.
            if (pfmRecodList == null || pfmRecodList.Count == 0) return;
            dgv_dataList.Rows.Clear();
            if (!init)
            {
                // With system selection on, only acceptable records form the comparison set, and
                // every record is re-marked against it.
                bool needSystemSelected = LocalFileManagerTool.GetChooseType();
                if (needSystemSelected)
                {
                    List<T> tempList = new List<T>();
                    pfmRecodList.ForEach(item =>
                    {
                        RawPfmRecordBase itementity = item as RawPfmRecordBase;
                        if (itementity.IsAccept == 1)
                        {
                            tempList.Add(item);
                        }
                    });
                    for (int i = 0; i < pfmRecodList.Count; i++)
                    {
                        if (type == 1 || type == 2)
                        {
                            var temp = pfmRecodList[i] as FvcPfmRecordAPIModel;
                            temp.IsSelect = CalDataSelected(pfmRecodList[i], type, tempList);
                        }
                        else if (type == 3)
                        {
                            var temp = pfmRecodList[i] as MvvRawPfmRecordAPIModel;
                            if (null != temp) temp.IsSelect = CalDataSelected(pfmRecodList[i], type, tempList);
                        }
                        else if (type == 4)
                        {
                            var temp = pfmRecodList[i] as VcRawPfmRecordAPIModel;
                            if (null != temp) temp.IsSelect = CalDataSelected(pfmRecodList[i], type, tempList);
                        }
                    }
                }
                else
                {
                    (pfmRecodList.Last() as RawPfmRecordBase).IsSelect = (int)SelectResultEnum.Selected;
                }

            }

            //固定数据
            for (int i = 0; i < pfmRecodList.Count; i++)
            {
                // Every element must be a RawPfmRecordBase, because IsSelect is read through that
                // cast.
                RawPfmRecordBase item = pfmRecodList[i] as RawPfmRecordBase;

                DataGridViewRow row = new DataGridViewRow();
                row.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                row.Height = 30;
                row.CreateCells(dgv_dataList);
                // Only the label text depends on the mark. A selected third trial reads "*" +
                // caption + "3".
                if (item.IsSelect == (int)SelectResultEnum.Selected)
                {
                    row.Cells[0].Value = "*" + ResourceCulture.GetString("pulmonaryScreeningFormTestValueTitle") + (i + 1).ToString();
                }
                else
                {
                    row.Cells[0].Value = ResourceCulture.GetString("pulmonaryScreeningFormTestValueTitle") + (i + 1).ToString();
                }

                dgv_dataList.Rows.Add(row);
            }
        }
        #endregion

        #region 结果值
        /// <summary>
        /// Returns one string for each title, in title order, holding the record's value as text or
        /// an empty string when there is none. A null record gives a list of empty strings, which
        /// ReloadPfmDataList shows as "--".
        /// </summary>
        private List<string> GetDataList<T>(T t, List<string> titleList, int dataType)
        {
            List<string> dataList = new List<string>();
            if (t == null)
            {
                titleList.ForEach(item =>
                {
                    dataList.Add("");
                });
                return dataList;
            }
            for (var i = 0; i < titleList.Count; i++)
            {
                string titleStr = titleList[i];
                object value = null;
                // For measured values, VCmax and FEV1/VCmax come from the sheet's best VC result
                // for the current medication phase rather than from the record. Predicted values
                // go through GetTargetValue like every other title.
                if (titleStr == "VCmax" || titleStr == "FEV1/VCmax")
                {
                    if (dataType == (int)FvcPfmRecordAPIModel.PfmResultModelEnum.ActualMeasured)
                    {
                        // When GetVcMax returns null, both titles show "--" for the measured
                        // value.
                        int? vcMax = PfmRecordTool.GetVcMax(_inspectionSheet, _isBefore ? ((int)BasicModule.Investigation.Model.InspectionSheetAPIModel.MedicationType.Before) : ((int)BasicModule.Investigation.Model.InspectionSheetAPIModel.MedicationType.After));
                        value = "--";
                        if (vcMax != null)
                        {
                            if (titleStr == "VCmax")
                            {
                                // The integer is formatted with two decimals, so 350 becomes
                                // "350.00", which ReloadPfmDataList later divides by 100 to give
                                // 3.50.
                                value = ((int)vcMax).ToString("0.00");
                            }
                            else if (vcMax != 0)
                            {
                                var fvc = t as FvcPfmRecordAPIModel;
                                // The ratio is a whole percent. Fev1 "280" with a VCmax of 350
                                // gives 80, which the table then divides by 100 to show 0.80. A
                                // VCmax of 0 leaves "--".
                                value = Math.Round(int.Parse(fvc.Fev1) * 100.0 / (int)vcMax, 0, MidpointRounding.AwayFromZero).ToString();
                            }
                        }
                    }
                    else
                    {
                        value = PfmRecordTool.GetTargetValue(titleStr, t);
                    }
                }
                else
                {
                    value = PfmRecordTool.GetTargetValue(titleStr, t);
                }
                string dataValue = "";
                if (value != null)
                {
                    dataValue = value.ToString();
                }
                dataList.Add(dataValue);
            }
            return dataList;
        }

        /// <summary>
        /// The three wrappers fill the result table for the current record of their type, using
        /// that type's column definitions from PfmRecordTool.
        /// </summary>
        private void ReloadMvvPfmDataList()
        {
            Dictionary<string, string>[] dicts = PfmRecordTool.GetMvvColumns();
            ReloadPfmDataList<MvvRawPfmRecordAPIModel>(_currentMvvPfmRecord, dicts);
        }

        private void ReloadVcPfmDataList()
        {
            Dictionary<string, string>[] dicts = PfmRecordTool.GetVcColumns();
            ReloadPfmDataList<VcRawPfmRecordAPIModel>(_currentVcPfmRecord, dicts);
        }

        private void ReloadFvcPfmDataList()
        {
            Dictionary<string, string>[] dicts = PfmRecordTool.GetFvcColumns();
            ReloadPfmDataList<FvcPfmRecordAPIModel>(_currentFvcPfmRecord, dicts);
        }

        /// <summary>
        /// Rebuilds dgv_data with one row per result title. The cells hold the title, the unit in
        /// brackets, the predicted value, the measured value and measured as a percentage of
        /// predicted. Empty or unparsable values show as "--".
        /// </summary>
        private void ReloadPfmDataList<T>(T t, Dictionary<string, string>[] dicts)
        {
            dgv_data.Rows.Clear();
            List<string> titlesList = new List<string>();

            // Only the dictionaries from index 2 up to the last one, exclusive, become rows. With
            // six definitions, rows come from indices 2, 3 and 4.
            for (var i = 2; i < dicts.Length - 1; i++)
            {
                var dict = dicts[i];
                titlesList.Add(dict["headerText"]);
            }

            // Predicted values are read by property name from the sheet's predicted record, through
            // the same GetTargetValue path as measured ones (its numbers are ints, the trial's
            // strings, so a copy by name and type would leave them out).
            List<string> predictList = GetDataList(_inspectionSheet.PredictedPfmRecord, titlesList, (int)RawPfmRecordBase.PfmResultModelEnum.Predicted);
            List<string> pfmList = GetDataList(t, titlesList, (int)RawPfmRecordBase.PfmResultModelEnum.ActualMeasured);
            for (int i = 0; i < titlesList.Count; i++)
            {
                DataGridViewRow row1 = new DataGridViewRow();
                row1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                row1.Height = 30;
                row1.CreateCells(this.dgv_data);
                row1.Cells[0].Value = titlesList[i];
                string unit = "";
                if (!string.IsNullOrEmpty(PfmRecordTool.GetTargetUnit(titlesList[i])))
                {
                    unit = "[" + PfmRecordTool.GetTargetUnit(titlesList[i]) + "]";
                }
                row1.Cells[1].Value = unit;

                double temp1;
                // Predicted FEV1/FVC and FEV1/VCmax are divided by 1000, so 820 shows as 0.82.
                // Other predicted values are divided by 100, so 345 shows as 3.45, and MVV keeps
                // one decimal. A predicted value of 0 shows "--".
                if (double.TryParse(predictList[i], out temp1))
                {
                    double predictValue = double.Parse(predictList[i]);
                    if (titlesList[i] == "FEV1/FVC" || titlesList[i] == "FEV1/VCmax")
                    {
                        predictValue = predictValue / (1000.00);
                        predictValue = Math.Round(predictValue, 2, MidpointRounding.AwayFromZero);
                        row1.Cells[2].Value = predictValue == 0 ? "--" : predictValue.ToString("0.00");
                    }
                    else
                    {
                        predictValue = predictValue / 100.00;
                        predictValue = Math.Round(predictValue, 2, MidpointRounding.AwayFromZero);
                        if (titlesList[i] == "MVV")
                        {
                            row1.Cells[2].Value = predictValue == 0 ? "--" : predictValue.ToString("0.0");
                        }
                        else
                        {
                            row1.Cells[2].Value = predictValue == 0 ? "--" : predictValue.ToString("0.00");
                        }
                    }
                }
                else
                {
                    row1.Cells[2].Value = "--";
                }


                double temp2;
                // Measured FEV1/FVC and FET are divided by 1000 and RR by 10 with one decimal;
                // everything else is divided by 100. Measured MVV and the default case print 0 as
                // a number, while the other branches print "--" for 0.
                if (double.TryParse(pfmList[i], out temp2))
                {
                    double pfmValue = double.Parse(pfmList[i]);
                    if (titlesList[i] == "FEV1/FVC" || titlesList[i] == "FET")
                    {
                        pfmValue = pfmValue / (1000.00);
                        pfmValue = Math.Round(pfmValue, 2, MidpointRounding.AwayFromZero);
                        row1.Cells[3].Value = pfmValue == 0 ? "--" : pfmValue.ToString("0.00");
                    }
                    else if (titlesList[i] == "RR")
                    {
                        pfmValue = pfmValue / (10.00);
                        pfmValue = Math.Round(pfmValue, 1, MidpointRounding.AwayFromZero);
                        row1.Cells[3].Value = pfmValue == 0 ? "--" : pfmValue.ToString("0.0");
                    }
                    else
                    {
                        pfmValue = pfmValue / 100.00;
                        pfmValue = Math.Round(pfmValue, 2, MidpointRounding.AwayFromZero);
                        if (titlesList[i] == "MVV")
                        {
                            row1.Cells[3].Value = pfmValue.ToString("0.0");
                        }
                        else
                        {
                            row1.Cells[3].Value = pfmValue.ToString("0.00");
                        }
                    }

                }
                else
                {
                    row1.Cells[3].Value = "--";
                }

                // The percentage uses the rounded text already placed in the cells, so it matches
                // what the user sees rather than the raw values.
                string predictedText = row1.Cells[2].Value.ToString();
                string measuredText = row1.Cells[3].Value.ToString();

                // A "--" on either side fails to parse and gives "--". A predicted value of 0 also
                // gives "--", which avoids dividing by zero.
                if (double.TryParse(predictedText, out temp1) && double.TryParse(measuredText, out temp2))
                {
                    if (temp1 == 0)
                    {
                        row1.Cells[4].Value = "--";
                    }
                    else
                    {
                        // The ratio is rounded to three places before scaling: 2.76 against 3.45
                        // gives 0.8, shown as "80.0%", and 1.00 against 3.00 gives 0.333, shown as
                        // "33.3%".
                        var ratio = temp2 / temp1;
                        row1.Cells[4].Value = (Math.Round(ratio, 3, MidpointRounding.AwayFromZero) * 100).ToString("0.0") + "%";
                    }
                }
                else
                {
                    row1.Cells[4].Value = "--";
                }

                dgv_data.Rows.Add(row1);
            }

            // The table is display only: disabling it and clearing the selection leaves no
            // highlighted row.
            dgv_data.Enabled = false;
            dgv_data.ClearSelection();

        }

        /// <summary>
        /// Refills the record list for type from _inspectionSheet. Nothing happens when the sheet
        /// is null or has no items.
        /// </summary>
        public void ResetPfmRecordList(int type)
        {
            if (_inspectionSheet != null && _inspectionSheet.InspectionItemList.Count > 0)
            {
                if (type == 1 || type == 2)
                {
                    _fvcPfmRecordList.Clear();
                    List<FvcPfmRecordAPIModel> medicatBeforetionList = new List<FvcPfmRecordAPIModel>();
                    List<FvcPfmRecordAPIModel> medicatAfterList = new List<FvcPfmRecordAPIModel>();
                    // PfmRecordTool splits the sheet's FVC records into before and after lists.
                    // Only the list matching _isBefore is kept, and each record is cloned, so
                    // marking IsSelect here does not write into the sheet's records.
                    PfmRecordTool.RefInspectionSheetFvcPfmRecordList(_inspectionSheet, medicatBeforetionList, medicatAfterList, -1);
                    if (_isBefore)
                    {
                        medicatBeforetionList.ForEach(temp => { _fvcPfmRecordList.Add(temp.Clone()); });
                    }
                    else
                    {
                        medicatAfterList.ForEach(temp => { _fvcPfmRecordList.Add(temp.Clone()); });
                    }
                }
                else
                {
                    // MVV and VC records come from the first item whose Type equals type. If there
                    // is none, the method returns before clearing, and the old list stays.
                    InspectionSheetAPIModel.InspectionItemAPIModel itentity = null;
                    foreach (var item in _inspectionSheet.InspectionItemList)
                    {
                        if ((int)item.Type == type)
                        {
                            itentity = item;
                            break;
                        }
                    }
                    if (itentity == null)
                    {
                        return;
                    }
                    if (type == 3)
                    {
                        _mvvPfmRecordList.Clear();
                        if (itentity.MvvPfmRecordList != null)
                        {
                            // These records are added as the same objects the sheet item holds,
                            // without Clone.
                            itentity.MvvPfmRecordList.ForEach(pfm => { _mvvPfmRecordList.Add(pfm); });
                        }
                    }
                    else if (type == 4)
                    {
                        _vcPfmRecordList.Clear();
                        if (itentity.VcPfmRecordList != null)
                        {
                            itentity.VcPfmRecordList.ForEach(pfm => { _vcPfmRecordList.Add(pfm); });
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The caption decides the action. Quit closes the form; Retest asks a connected device to
        /// restart the trial and holds the loading dialog until the device answers. Any other
        /// caption does nothing.
        /// </summary>
        private void btn_left_Click(object sender, EventArgs e)
        {
            var sendBtn = sender as OtherSystem.BorderButton;
            if (sendBtn.Text.Equals(ResourceCulture.GetString("mainFormQuitTitle")))
            {
                this.Close();
            }
            else if (sendBtn.Text.Equals(ResourceCulture.GetString("pulmonaryScreeningFormRetestTitle")))
            {
                Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
                if ((device != null) && (device.IsConnected()))
                {
                    // The restart callbacks only close the loading dialog or report the error. The
                    // button layout is left to the device state events that follow.
                    device.StartRestartTest((o) =>
                    {
                        this.BeginInvoke(new Action(() =>
                        {
                            this.LoadingForm.Close();
                        }));
                    }, (error, msg, obj) =>
                    {
                        this.BeginInvoke(new Action(() =>
                        {
                            this.LoadingForm.Close();
                            AlertErrorForm(Pfm680DeviceListenter.GetInstance().GetTaskError(error));
                        }));
                    });
                    this.LoadingForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Starts or stops a trial depending on the caption. Presses that come too soon after the
        /// previous one are refused, and a missing or disconnected device only gets an alert.
        /// </summary>
        private void btn_right_Click(object sender, EventArgs e)
        {
            var sendBtn = sender as OtherSystem.DAButton;
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            // Both callbacks run on the device's thread and marshal to the UI thread. A success
            // with 0, after a start, switches to the testing layout; 1, after a stop, only closes
            // the loading dialog.
            Func<int, int> successFunc = (state) =>
            {
                this.BeginInvoke(new Action(() =>
                {
                    if (state == 0)
                    {
                        this.StateChangedControlStateChange(true, device);
                    }
                    this.LoadingForm.Close();
                }));
                return (int)1;
            };
            Func<Pfm680Driver.ActiveTasks.ActiveTaskErrorCode, int> errorFunc = (errorCode) =>
            {
                this.BeginInvoke(new Action(() =>
                {
                    this.LoadingForm.Close();
                    AlertErrorForm(Pfm680DeviceListenter.GetInstance().GetTaskError(errorCode));
                }));
                return (int)1;
            };
            if ((device != null) && device.IsConnected())
            {
                // The first press starts the second counter and goes through unchecked. Later
                // presses need _spanTime above 2: a press two ticks after the last one is refused,
                // one three ticks after is accepted.
                if (_flag == 0)
                {
                    timer.Start();
                    _flag = 1;
                }
                else if (_spanTime <= 2)
                {
                    AlertErrorForm(ResourceCulture.GetString("pulmonaryScreeningFormTooQulickTitle"));
                    return;
                }
                // Every accepted press restarts the count. A refused press returns first and
                // leaves the count running.
                _spanTime = 0;
                if (sendBtn.Text.Equals(ResourceCulture.GetString("pulmonaryScreeningFormStartTitle")))
                {
                    if (_type == 1 || _type == 2)
                    {
                        // A fresh FVC start resets the time axis and its 60-unit bound before the
                        // device begins sending samples.
                        if (_fvcInTimeView != null)
                        {
                            _fvcMaxX = 60;
                            _fvcInTimeView.ReDrawFvcVtCurveAxise(null);
                        }
                        device.StartFvcTest((o) =>
                        {
                            successFunc(0);
                        }, (code, msg, obj) =>
                        {
                            errorFunc(code);
                        });
                    }
                    else if (_type == 3)
                    {
                        device.StartMvvTest((o) =>
                        {
                            successFunc(0);
                        }, (code, msg, obj) =>
                        {
                            errorFunc(code);
                        });
                    }
                    else if (_type == 4)
                    {
                        device.StartVCTest((o) =>
                        {
                            successFunc(0);
                        }, (code, msg, obj) =>
                        {
                            errorFunc(code);
                        });
                    }
                    // The loading dialog opens only when one of the start calls above ran;
                    // otherwise no callback would ever close the dialog.
                    if (_type >= 1 && _type <= 4)
                    {
                        this.LoadingForm.ShowDialog();
                    }
                }
                else if (sendBtn.Text.Equals(ResourceCulture.GetString("pulmonaryScreeningFormStopTitle")))
                {
                    // Stop sends success code 1, so the captions stay as they are until the
                    // device's idle state arrives through DeviceStateChanged.
                    device.StopTest((o) =>
                    {
                        successFunc(1);
                    }, (code, msg, obj) =>
                    {
                        errorFunc(code);
                    });
                    this.LoadingForm.ShowDialog();
                }
            }
            else
            {
                AlertErrorForm(ResourceCulture.GetString("pulmonaryScreeningFormPleaseConnectDeviceTitle"));
            }
        }

        /// <summary>
        /// Shows error in a modal box with the localised confirm caption on its button. It blocks
        /// until the user confirms.
        /// </summary>
        private void AlertErrorForm(string error)
        {
            var rs = new AlertBaseOKForm()
            {
                NormalError = error,
                OKButton = { Text = ResourceCulture.GetString("qcDataListFormSureTitle") }
            };
            rs.ShowDialog();
        }
    }
}
