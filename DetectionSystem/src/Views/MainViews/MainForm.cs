/*
 * Builds the main window in code. A menu strip opens dialogs and switches among three pages hosted
 * in contentPanel, and a status strip shows temperature, humidity and air pressure. ShowPage
 * records the page in FormGlobalAttributes.HomePageState, and the device handlers read that state
 * to decide where a trial goes. PF-680 results go to the current screening form. PF-280 results go
 * there too, or to the extreme-speed tiles when that page is shown. Connect and disconnect events
 * from both device types set a flag on the patient home.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BasicModule;
using BasicModule.Patient.Model;
using DetectionSystem.Views.Account;
using DetectionSystem.Views.Equipment;
using DetectionSystem.Views.Home;
using DetectionSystem.Views.LungFuncation;
using DetectionSystem.Views.PatientInfo;
using DetectionSystem.Views.QC;
using DetectionSystem.Views.Vendor.Control;
using Pfm680Driver;
using PfmDevicesPool;
using PfmDevicesPool.Data;

namespace DetectionSystem.Views.MainViews
{
    /// <summary>
    /// Main window after login: a menu for the dialogs nothing else opens, the environment
    /// labels, and the three pages of FormGlobalAttributes.PageState. It starts the PF-680
    /// listener and routes PF-280 and PF-680 results to the open screening page.
    /// </summary>
    public partial class MainForm : Form
    {
        private Panel contentPanel;
        private ToolStripMenuItem patientHomeItem;
        private ToolStripMenuItem workLedgerItem;
        private ToolStripMenuItem extremeSpeedItem;
        private ToolStripStatusLabel temperatureLabel;
        private ToolStripStatusLabel humidityLabel;
        private ToolStripStatusLabel airPressureLabel;
        /// <summary>
        /// Created once in the constructor and reused, so it keeps the current patient between page
        /// switches.
        /// </summary>
        private PatientHomeForm patientHomeForm;
        /// <summary>
        /// Null until the work ledger is first shown; later visits reload it.
        /// </summary>
        private WorkLedgerForm workLedgerForm;

        public MainForm()
        {
            Text = ResourceCulture.GetString("loginFormMainTitle");
            ClientSize = new Size(1280, 800);
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = CommonColor.BackgroupColorWithMainColor;

            MenuStrip menuStrip = new MenuStrip() { Font = ResourceCulture.GetFont(10.5f) };
            patientHomeItem = AddItem(menuStrip.Items, "患者主页", (s, e) => ShowPage(FormGlobalAttributes.PageState.PageStatePatientHome));
            workLedgerItem = AddItem(menuStrip.Items, "工作台", (s, e) => ShowPage(FormGlobalAttributes.PageState.PageStateWorkLedger));
            extremeSpeedItem = AddItem(menuStrip.Items, "极速检查", (s, e) => ShowPage(FormGlobalAttributes.PageState.PageStateExtremeSpeed));
            AddItem(menuStrip.Items, ResourceCulture.GetString("pulmonaryScreeningFormChoosePatientTitle"), SelectPatient_Click);
            AddItem(menuStrip.Items, ResourceCulture.GetString("mainFormAddPatientTitle"), AddPatient_Click);

            ToolStripMenuItem settingItem = AddItem(menuStrip.Items, "设置", null);
            AddItem(settingItem.DropDownItems, ResourceCulture.GetString("mainFormReportSettingTitle"), (s, e) => new AlertReportSettingForm().ShowDialog());
            AddItem(settingItem.DropDownItems, "系统设置", SystemSetting_Click);
            AddItem(settingItem.DropDownItems, ResourceCulture.GetString("mainFormQcTitle"), QC_Click);
            AddItem(settingItem.DropDownItems, "修改密码", (s, e) => new AlertEditPwdForm().ShowDialog());

            ToolStripMenuItem deviceItem = AddItem(menuStrip.Items, ResourceCulture.GetString("mainFormDeviceTitle"), null);
            // Flag is 1 when a PF-280 device is already linked and 0 otherwise, decided when the
            // dialog opens.
            AddItem(deviceItem.DropDownItems, "PF280 " + ResourceCulture.GetString("deviceListFormDeviceListTitle"), (s, e) => new AlertEquipmentListForm { Flag = BtDeviceClient.GetInstance().ExistLinkedDevice() ? 1 : 0 }.ShowDialog());
            AddItem(deviceItem.DropDownItems, "PF680 " + ResourceCulture.GetString("deviceListFormDeviceListTitle"), (s, e) => new Alert680DeviceListForm().ShowDialog());
            AddItem(deviceItem.DropDownItems, "PF680离线数据导入", (s, e) => new Alert680ImportDataForm(0).ShowDialog());
            AddItem(deviceItem.DropDownItems, ResourceCulture.GetString("envParameCaliFormEnvTitle"), EnvParameCali_Click);

            AddItem(menuStrip.Items, "肺功能检查结果一键重传", Reupload_Click);
            AddItem(menuStrip.Items, "下载", (s, e) => new AlertDownloadForm().ShowDialog());
            AddItem(menuStrip.Items, ResourceCulture.GetString("mainFormQuitTitle"), (s, e) => Close());

            StatusStrip statusStrip = new StatusStrip() { SizingGrip = false };
            temperatureLabel = new ToolStripStatusLabel();
            humidityLabel = new ToolStripStatusLabel();
            airPressureLabel = new ToolStripStatusLabel();
            statusStrip.Items.AddRange(new ToolStripItem[] { temperatureLabel, humidityLabel, airPressureLabel });
            var env = LocalFileManagerTool.ReadEnvParames();
            if (env == null)
            {
                // With no saved environment parameters, every label shows "--".
                UpdateEnvirParamesSettingLister("--", "--", "--", "--");
            }
            else
            {
                UpdateEnvirParamesSettingLister(env.Temperature, env.Hpa, env.MmHg, env.Humidity);
            }

            contentPanel = new Panel() { Dock = DockStyle.Fill };
            // Docked controls are laid out from the last added to the first. The menu and status
            // strip, added after, take the top and bottom, and contentPanel fills what is left.
            Controls.Add(contentPanel);
            Controls.Add(statusStrip);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;

            // Must exist before InitDevices and ShowPage, because both use it.
            patientHomeForm = new PatientHomeForm();
            // After the current patient is deleted, the lung page is reopened.
            patientHomeForm.DeleteCurrentPatient = DeleteCurrentPatient;
            InitDevices();
            ShowPage(FormGlobalAttributes.PageState.PageStatePatientHome);
        }

        private ToolStripMenuItem AddItem(ToolStripItemCollection items, string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            if (click != null)
            {
                // A null handler gives a parent item that only opens its drop-down.
                item.Click += click;
            }
            items.Add(item);
            return item;
        }

        /// <summary>
        /// Pages are embedded forms, as PatientHomeForm embeds its own; the patient home and the
        /// work ledger keep their state between visits.
        /// </summary>
        private void ShowPage(FormGlobalAttributes.PageState state)
        {
            Form page = null;
            // The previous page is removed first, so exactly one page occupies contentPanel.
            contentPanel.Controls.Clear();
            // Set before the page is shown, because the device handlers and the reupload callback
            // branch on it.
            FormGlobalAttributes.HomePageState = state;
            FormGlobalAttributes.ExtremeSpeedEnum = state == FormGlobalAttributes.PageState.PageStateExtremeSpeed
                ? FormGlobalAttributes.ExtremeSpeed.ExtremeSpeedOpen : FormGlobalAttributes.ExtremeSpeed.ExtremeSpeedClosed;
            patientHomeItem.Checked = state == FormGlobalAttributes.PageState.PageStatePatientHome;
            workLedgerItem.Checked = state == FormGlobalAttributes.PageState.PageStateWorkLedger;
            extremeSpeedItem.Checked = state == FormGlobalAttributes.PageState.PageStateExtremeSpeed;
            if (state == FormGlobalAttributes.PageState.PageStatePatientHome)
            {
                page = patientHomeForm;
            }
            else if (state == FormGlobalAttributes.PageState.PageStateWorkLedger)
            {
                if (workLedgerForm == null)
                {
                    workLedgerForm = new WorkLedgerForm();
                }
                else
                {
                    // On return visits the ledger reloads page 1 instead of being rebuilt.
                    workLedgerForm.LoadPage(1);
                }
                page = workLedgerForm;
            }
            else
            {
                ShowExtremeSpeedPage();
                // The extreme-speed page adds its own panel, so the form-embedding steps below are
                // skipped.
                return;
            }
            // A form must stop being top-level before it can be added as a child control.
            page.TopLevel = false;
            page.FormBorderStyle = FormBorderStyle.None;
            page.Dock = DockStyle.Fill;
            contentPanel.Controls.Add(page);
            page.Show();
        }

        /// <summary>
        /// Filled by MainForm.ExtremeSpeed.cs, which builds only with the extreme-speed controls.
        /// </summary>
        partial void ShowExtremeSpeedPage();

        partial void ExtremeSpeedDataReceived(PfmDataRecord record, PfmDevice device);

        #region 患者

        private void SelectPatient_Click(object sender, EventArgs e)
        {
            AlertPatientManagerForm form = new AlertPatientManagerForm();
            form.SelectedPatientCallback = SelectedPatient;
            form.ShowDialog();
        }

        private void AddPatient_Click(object sender, EventArgs e)
        {
            AlertEditPatientRecordForm form = new AlertEditPatientRecordForm();
            form.AddPatientSuccessCallback = SelectedPatient;
            form.ShowDialog();
        }

        /// <summary>
        /// The chosen patient goes to the patient home, which opens its lung page for them.
        /// </summary>
        private void SelectedPatient(PatientAPIModel patient)
        {
            // Switches to the patient home first, so the new patient is loaded into the page that
            // is visible.
            ShowPage(FormGlobalAttributes.PageState.PageStatePatientHome);
            patientHomeForm.CurrentPatient = patient;
            patientHomeForm.ReloadBasePanel();
            patientHomeForm.OnLabelClick(NavButton.NavLabelType.NavLabelTypeLung);
        }

        private void DeleteCurrentPatient()
        {
            patientHomeForm.OnLabelClick(NavButton.NavLabelType.NavLabelTypeLung);
        }

        #endregion

        #region 菜单

        private void SystemSetting_Click(object sender, EventArgs e)
        {
            AlertSystemSettingForm form = new AlertSystemSettingForm();
            form.SaveAccountInfo = model =>
            {
                // The saved operator and institution are copied into GlobalAttributes for later
                // use.
                GlobalAttributes.OperatorName = model.Name;
                GlobalAttributes.Institution = model.Organization;
            };
            form.ShowDialog();
        }

        private void QC_Click(object sender, EventArgs e)
        {
            AlertQCDataListForm form = new AlertQCDataListForm();
            // The dialog calls back into this form to refresh the status strip when parameters
            // change.
            form.UpdateEnvirParamesSettingLister = UpdateEnvirParamesSettingLister;
            form.ShowDialog();
        }

        private void EnvParameCali_Click(object sender, EventArgs e)
        {
            AlertEnvParameCaliForm form = new AlertEnvParameCaliForm();
            form.UpdateEnvirParamesSettingLister = UpdateEnvirParamesSettingLister;
            form.ShowDialog();
        }

        private void Reupload_Click(object sender, EventArgs e)
        {
            AlertReuploadForm form = new AlertReuploadForm();
            form.CloseFormActionLister = () =>
            {
                // The ledger reloads page 1 only when it is the page shown; otherwise it reloads
                // on its next visit.
                if (FormGlobalAttributes.HomePageState == FormGlobalAttributes.PageState.PageStateWorkLedger)
                {
                    workLedgerForm.LoadPage(1);
                }
            };
            form.ShowDialog();
        }

        /// <summary>
        /// Pressure shows in the unit chosen in the environment settings (0 mmHg, else hPa).
        /// </summary>
        private void UpdateEnvirParamesSettingLister(string temperature, string hpa, string mmHg, string humidity)
        {
            temperatureLabel.Text = ResourceCulture.GetString("mainFormTemperatureTitle") + ":" + temperature + "℃";
            humidityLabel.Text = ResourceCulture.GetString("mainFormHumidityTitle") + ":" + humidity + "%";
            // The unit setting is read on every update, so a change of unit shows at the next
            // refresh.
            airPressureLabel.Text = ResourceCulture.GetString("mainFormAirPressureTitle") + ":" +
                (LocalFileManagerTool.ReadEnvPressureUnit() == 0 ? mmHg + "mmHg" : hpa + "hPa");
        }

        #endregion

        #region 设备

        /// <summary>
        /// The page whose test takes device results: an open work-ledger detail, else the lung or
        /// bronchial page of the patient home while it is shown.
        /// </summary>
        private PulmonaryScreeningForm ScreeningForm
        {
            get
            {
                // An open ledger detail takes results whichever page is selected.
                if (workLedgerForm != null && workLedgerForm.DetailForm != null)
                {
                    return workLedgerForm.DetailForm;
                }
                if (FormGlobalAttributes.HomePageState == FormGlobalAttributes.PageState.PageStatePatientHome &&
                    (patientHomeForm.CurrentNavType == NavButton.NavLabelType.NavLabelTypeLung || patientHomeForm.CurrentNavType == NavButton.NavLabelType.NavLabelTypeBronchial))
                {
                    // Other patient-home tabs, and the extreme-speed page, receive no PF-680
                    // results.
                    return patientHomeForm.currentScreeenForm;
                }
                return null;
            }
        }

        /// <summary>
        /// Device callbacks come from the drivers' threads; the screening page posts to its own
        /// thread. Results are not routed while the PF-680 offline import is running.
        /// </summary>
        private void InitDevices()
        {
            Pfm680DeviceListenter listenter = Pfm680DeviceListenter.GetInstance();
            listenter.InitPfm680DevicePool();
            // Each handler reads ScreeningForm when the event fires, so results follow whatever
            // page is current at that moment.
            listenter.FvcDataRecordReceived += (record, device) =>
            {
                PulmonaryScreeningForm form = ScreeningForm;
                if (form != null && !Alert680ImportDataForm.IsShow) form.Pfm680FvcDataRecordReceived(record, device);
            };
            listenter.MvvDataRecordReceived += (record, device) =>
            {
                PulmonaryScreeningForm form = ScreeningForm;
                if (form != null && !Alert680ImportDataForm.IsShow) form.Pfm680MvvDataRecordReceived(record, device);
            };
            listenter.VcDataRecordReceived += (record, device) =>
            {
                PulmonaryScreeningForm form = ScreeningForm;
                if (form != null && !Alert680ImportDataForm.IsShow) form.Pfm680VcDataRecordReceived(record, device);
            };
            listenter.DeviceConnected += device => DeviceChange();
            listenter.DeviceDisconnected += device => DeviceChange();

            Pfm280DeviceListener lister = BtDeviceClient.GetInstance().lister;
            lister.DeviceDataReceived += Pfm280DataReceived;
            lister.DeviceConnected += device => DeviceChange();
            lister.DeviceDisconnected += device => DeviceChange();
        }

        private void Pfm280DataReceived(PfmDataRecord record, PfmDevice device)
        {
            // On the extreme-speed page, PF-280 trials go only to the tiles and never to a
            // screening form.
            if (FormGlobalAttributes.HomePageState == FormGlobalAttributes.PageState.PageStateExtremeSpeed)
            {
                ExtremeSpeedDataReceived(record, device);
                return;
            }
            PulmonaryScreeningForm form = ScreeningForm;
            if (form != null)
            {
                form.Pfm280FvcDataRecordReceived(record, device);
            }
        }

        // A connect or a disconnect: the page's DeviceChange signal then reads which devices are linked.
        private void DeviceChange()
        {
            // BeginInvoke needs a window handle, so changes reported before the form is created
            // are dropped.
            if (IsHandleCreated)
            {
                // The flag is set on the UI thread, since the events come from driver threads.
                BeginInvoke(new Action(() => patientHomeForm.DeviceChange = true));
            }
        }

        #endregion
    }
}
