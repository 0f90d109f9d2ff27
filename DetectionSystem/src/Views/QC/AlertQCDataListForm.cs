/*
 * Shows a quality-control dialog that lists calibration reports from DetectionClient one page at a
 * time, shows which device is linked, and starts device dialogs or a report fetch on the
 * Pfm680Device. Network and device callbacks arrive off the UI thread. They are posted back
 * through the SynchronizationContext captured in the constructor, where they close the shared
 * LoadingForm that the caller opened modally. A report fetch runs UploadCalibration on the device,
 * maps the returned data sets into a DeviceCalibrationAPIModel held in _deviceCalibration, and
 * asks the server whether that record exists. The form then either previews the record or prompts
 * for the operator name and uploads it. _dataList backs the grid row for row, and both full page
 * loads and single added records are drawn through ReloadDgvData.
 */
using BasicModule;
using BasicModule.Account.Model;
using BasicModule.Client.DeviceCalibration;
using DetectionSystem.Control;
using DetectionSystem.Properties;
using DetectionSystem.Views.Control;
using DetectionSystem.Views.Home;
using DetectionSystem.Views.Report;
using DetectionSystem.Views.Vendor.Control;
using DetectionSystem.Views.Vendor.Forms;
using Newtonsoft.Json;
using PfmDevicesPool;
using Pfm680Driver;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using Tool;
using System.Linq;
using System.Windows.Forms;
using Pfm680Driver.Data;
using Pfm680Driver.ActiveTasks;

namespace DetectionSystem.Views.QC
{
	/// <summary>
	/// Quality-control screen. It shows the connected device, runs QC actions on a PF680 device,
	/// fetches and uploads its QC report, and lists past calibration reports from the server page
	/// by page.
	/// </summary>
	public class AlertQCDataListForm : AlertBaseForm
	{
		/// <summary>
		/// Signature of the owner's listener for operator name changes. EditOperatorNameLister
		/// calls it with GlobalAttributes.OperatorName once the settings form has saved.
		/// </summary>
		public delegate void EditOperatorNameListerCallbackHandler(string name);

		/// <summary>
		/// Signature for passing environment parameters to the owner. UpdateEnvirParamesSetting
		/// forwards the four strings from AlertEnvParameCaliForm without changing them.
		/// </summary>
		public delegate void UpdateEnvirParamesSettingListerHandler(string temperature, string hpa, string mmHg, string humidity);

		/// <summary>
		/// Backing field for the LoadingForm property. Read it through the property so that a
		/// disposed instance is replaced. LoadDeviceCalibrationSuccess sets it to null so the next
		/// use builds a fresh dialog.
		/// </summary>
		private LoadingForm loadingForm;

		/// <summary>
		/// Records of the current page, in the same order as the grid rows. A page load replaces
		/// the list, ReloadDgvData(model) inserts at index 0, and dgv_data_CellClick indexes it by
		/// row.
		/// </summary>
		private List<DeviceCalibrationAPIModel> _dataList;

		/// <summary>
		/// Used both for the server page request and for trimming the local list after an upload.
		/// </summary>
		private int _pageSize = 14;

		/// <summary>
		/// Public so the owner can subscribe. When it is null, name changes stay local to this
		/// form.
		/// </summary>
		public EditOperatorNameListerCallbackHandler EditOperatorNameListerCallback;

		/// <summary>
		/// Set by the owner. UpdateEnvirParamesSetting checks it for null before calling it, so
		/// leaving it unset is allowed.
		/// </summary>
		public UpdateEnvirParamesSettingListerHandler UpdateEnvirParamesSettingLister;

		private SynchronizationContext mSycContext;

		/// <summary>
		/// Operator prompt opened when the server has no matching record. EditOperatorNameLister
		/// refreshes its text, and AddDeviceCalibration closes it before uploading.
		/// </summary>
		private AlertBaseOKCanelForm _alertForm;

		/// <summary>
		/// Settings form opened from the prompt's left button. EditOperatorNameLister closes it
		/// after the account info is saved.
		/// </summary>
		private AlertSystemSettingForm _alertSystemSettingForm;

		/// <summary>
		/// Model built from the most recent device report. ShowAlertHtmlTargetReportForm replaces
		/// it, and AddDeviceCalibration fills in names and pressure units on this same instance
		/// before sending it.
		/// </summary>
		private DeviceCalibrationAPIModel _deviceCalibration = new DeviceCalibrationAPIModel();

		private IContainer components;

		private TableLayoutPanel tableLayoutPanel1;

		private PageControl pc_page;

		private Panel pl_dgv;

		private DevComponents.DotNetBar.Controls.DataGridViewX dgv_data;

		private LinePanel pl_line;

		private Panel panel1;

		private DALabel lbl_deviceName;

		private DALabel currentDeviceTitleLabel;

		private DALabel lbl_alert;

		private QCSelectedItem qsi_lv;

		private QCSelectedItem qsi_cc;

		private QCSelectedItem qsi_env;

		private DataGridViewTextBoxColumn Column1;

		private DataGridViewTextBoxColumn Column2;

		private DataGridViewTextBoxColumn Column3;

		private DataGridViewTextBoxColumn Column4;

		private DataGridViewLinkColumn Column5;

		private QCSelectedItem qsi_report;

		private DataGridViewTextBoxColumn Column6;

		private DataGridViewTextBoxColumn Column7;

		private Panel pl_mid;

		private DALabel titleLabel;

		private LoadingForm LoadingForm
		{
			get
			{
				// Recreated when missing or disposed, so it can be shown again after a close.
				if (this.loadingForm == null)
				{
					this.loadingForm = new LoadingForm();
				}
				if (this.loadingForm.IsDisposed)
				{
					this.loadingForm = new LoadingForm();
				}
				return this.loadingForm;
			}
		}

		public AlertQCDataListForm()
		{
			this.InitializeComponent();
			// Captured here, so the form must be built on the UI thread. Every network and device
			// callback below posts through this context.
			this.mSycContext = SynchronizationContext.Current;
			// Cleanup is tied to FormClosed, so every subscription below is removed when the
			// dialog closes rather than when it is disposed.
			base.FormClosed += AlertQCDataListForm_FormClosed;
			// The listener is reached through GetInstance and keeps this handler until
			// AlertQCDataListForm_FormClosed removes it.
			Pfm680DeviceListenter.GetInstance().DeviceStateChanged += this.PF680DeviceStateChange;
			// The PF280 subscription is made only under this condition, and the same condition
			// guards its removal on close.
			if (BtDeviceClient.SerialPortClosedCallback != null)
			{
				BtDeviceClient.GetInstance().lister.DeviceConnected += this.PF280DeviceConnected;
			}
			// InitForm runs after the subscriptions and before Load, so headers and item handlers
			// are in place when page 1 is requested.
			this.InitForm();
		}

		private void AlertQCDataListForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			Pfm680DeviceListenter.GetInstance().DeviceStateChanged -= this.PF680DeviceStateChange;
			if (BtDeviceClient.SerialPortClosedCallback != null)
			{
				BtDeviceClient.GetInstance().lister.DeviceConnected -= this.PF280DeviceConnected;
			}
            // The item click handlers attached in InitForm are detached here, together with the
            // device events.
            qsi_env.QCSelectedItemClick -= QCSelectedItemClick;
            qsi_cc.QCSelectedItemClick -= QCSelectedItemClick;
            qsi_lv.QCSelectedItemClick -= QCSelectedItemClick;
            qsi_report.QCSelectedItemClick -= QCSelectedItemClick;
        }

		/// <summary>
		/// Load fires when the form is first shown. The device label is filled, then page 1 is
		/// requested, which opens the loading dialog over this form.
		/// </summary>
		private void AlertQCDataListForm_Load(object sender, EventArgs e)
		{
			this.ReloadTitleLabel();
			this.LoadDeviceCalibration(1, _pageSize);
		}

		/// <summary>
		/// Called once from the constructor. A second call would attach the four click handlers
		/// again, and each click would then run QCSelectedItemClick once per attachment.
		/// </summary>
		public void InitForm()
		{
			base.Title = ResourceCulture.GetString("mainFormQcTitle");
			// Seven localized headers in display order: sheet number, calibration time,
			// verification time, serial, report name, report time and the operate link.
			string[] array = new string[]
			{
				ResourceCulture.GetString("qcDataListFormSheetNumberTitle"),
				ResourceCulture.GetString("qcDataListFormQcTimeTitle"),
				ResourceCulture.GetString("qcDataListFormLvTimeTitle"),
				ResourceCulture.GetString("qcDataListFormDeviceSnTitle"),
				ResourceCulture.GetString("qcDataListFormReportNameTitle"),
				ResourceCulture.GetString("qcDataListFormReportTimeTitle"),
				ResourceCulture.GetString("qcDataListFormOperateTitle")
			};
			this.dgv_data.BackgroundColor = Color.White;
			this.dgv_data.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.dgv_data.ColumnHeadersVisible = true;
			this.dgv_data.RowHeadersVisible = false;
			this.dgv_data.BorderStyle = BorderStyle.None;
			this.dgv_data.MultiSelect = false;
			this.dgv_data.AllowUserToResizeRows = false;
			this.dgv_data.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.dgv_data.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			// A fixed 30 px header matches the 30 px height that ReloadDgvData gives each row.
			this.dgv_data.ColumnHeadersHeight = 30;
			this.dgv_data.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgv_data.PaintEnhancedSelection = false;
			this.dgv_data.RowsDefaultCellStyle.SelectionBackColor = CommonColor.ButtonColorWithBreathDarkGray;
			for (int i = 0; i < this.dgv_data.Columns.Count; i++)
			{
				DataGridViewColumn dataGridViewColumn = this.dgv_data.Columns[i];
				dataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
				// Header texts are assigned by display position, which follows the designer's
				// AddRange order (1, 2, 3, 4, 6, 7, 5). The array needs one entry per column or
				// this indexing throws.
				dataGridViewColumn.HeaderText = array[i];
			}
			this.lbl_alert.ForeColor = CommonColor.TextColorWithBreathLightGray;
			// The pager calls SearchAction with the chosen page number, and that page is then
			// reloaded with the same _pageSize.
			this.pc_page.SearchAction = new PageControl.SearchActionHandler(this.SearchAction);
			this.pc_page.GoButtonVisible = false;
			this.pl_mid.BackColor = CommonColor.BackgroupColorWithMainColor;
			this.qsi_env.Icon = Resources.Env;
			this.qsi_env.Content = ResourceCulture.GetString("qcDataListFormEnvTitle");
			this.qsi_cc.Icon = Resources.Capacity_Calibration;
			this.qsi_cc.Content = ResourceCulture.GetString("qcDataListFormQcTitle");
			this.qsi_lv.Icon = Resources.Linear_Verification;
			this.qsi_lv.Content = ResourceCulture.GetString("qcDataListFormLvTitle");
			this.qsi_report.Icon = Resources.Report_Item;
			this.qsi_report.Content = ResourceCulture.GetString("qcDataListFormGetReportTitle");
			// All four items share one handler. QCSelectedItemClick tells them apart by the Tag
			// set in the designer.
			this.qsi_env.QCSelectedItemClick += this.QCSelectedItemClick;
			this.qsi_cc.QCSelectedItemClick += this.QCSelectedItemClick;
			this.qsi_lv.QCSelectedItemClick += this.QCSelectedItemClick;
			this.qsi_report.QCSelectedItemClick += this.QCSelectedItemClick;
			this.currentDeviceTitleLabel.Text = ResourceCulture.GetString("qcDataListFormCurrentDeviceTitle") + ":";
			this.lbl_alert.Text = ResourceCulture.GetString("qcDataListFormAlertTitle");
			this.titleLabel.Text = ResourceCulture.GetString("qcDataListFormHistoryReportTitle");
			// These fonts replace the 12 pt fonts set in the designer before ReloadTitleLabel
			// measures the title label at Load.
			this.currentDeviceTitleLabel.Font = ResourceCulture.GetFont(10.5f);
			this.lbl_alert.Font = ResourceCulture.GetFont(10.5f);
			this.titleLabel.Font = ResourceCulture.GetFont(10.5f);
			this.lbl_deviceName.Font = ResourceCulture.GetFont(10.5f);
		}

		/// <summary>
		/// Called at Load and from both device event handlers, each time on the UI thread.
		/// </summary>
		private void ReloadTitleLabel()
		{
			string text = "";
			// A device is shown only while the speed mode is closed. A linked PF280 takes
			// precedence over a PF680; with neither, the disconnected text is shown.
			if (FormGlobalAttributes.ExtremeSpeedEnum == FormGlobalAttributes.ExtremeSpeed.ExtremeSpeedClosed)
			{
				if (BtDeviceClient.GetInstance().ExistLinkedDevice())
				{
					// CurrentEquipment or its PfmDevice can be null while a link exists. The text
					// then stays empty and the disconnected text is used.
					BtDeviceClient.EquipmentModel currentEquipment = BtDeviceClient.GetInstance().CurrentEquipment;
					if (currentEquipment != null && currentEquipment.PfmDevice != null)
					{
						text = "【PF280】" + currentEquipment.PfmDevice.DeviceSN;
					}
				}
				else if (Pfm680DeviceListenter.GetInstance().ExistLinkedDevice() && Pfm680DeviceListenter.GetInstance().Device != null)
				{
					text = "【PF680】" + Pfm680DeviceListenter.GetInstance().Device.DeviceSN;
				}
			}
			if (string.IsNullOrEmpty(text))
			{
				text = ResourceCulture.GetString("qcDataListFormDisconnectTitle");
			}
			this.lbl_deviceName.Text = text;
			// Places the device name 10 px past the measured width of the title label.
			float stringWidth = FormManager.GetInstance().GetStringWidth(this.currentDeviceTitleLabel.Text, base.CreateGraphics(), this.currentDeviceTitleLabel.Font, 2147483647);
			this.lbl_deviceName.Location = new Point((int)(10f + stringWidth), this.lbl_deviceName.Location.Y);
		}

		/// <summary>
		/// Both parameters are ignored. The label is rebuilt from the listeners' current state
		/// instead.
		/// </summary>
		private void PF680DeviceStateChange(int deviceState, Pfm680Device device)
		{
			// Device events may be raised off the UI thread, so the refresh is marshalled with
			// BeginInvoke.
			base.BeginInvoke(new Action(delegate
			{
				this.ReloadTitleLabel();
			}));
		}

		private void PF280DeviceConnected(PfmDevice device)
		{
			base.BeginInvoke(new Action(delegate
			{
				this.ReloadTitleLabel();
			}));
		}

		/// <summary>
		/// Page numbers start at 1, as the first load passes 1.
		/// </summary>
		private void LoadDeviceCalibration(int index, int pageSize)
		{
			// Each request gets its own ResponseLister, so this call's replies go only to the
			// page-list handlers.
			ResponseLister responseLister = new ResponseLister();
			responseLister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(this.LoadDeviceCalibrationsSuccess);
			responseLister.ResponseError = new ResponseLister.ResponseErrorHandler(this.LoadDeviceCalibrationsError);
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			// The page size and 1-based page number are passed to the client as dictionary
			// entries.
			dictionary["pageSize"] = pageSize;
			dictionary["pageNum"] = index;
			DetectionClient.GetInstance().LoadAllDeviceCalibrations(dictionary, responseLister);
			// The request goes out before the modal loading form opens. The response handlers Post
			// their Close to the UI message loop, which the dialog pumps, so Close runs only once
			// the dialog is showing, even for a fast reply.
			this.LoadingForm.ShowDialog();
		}

		private void LoadDeviceCalibrationsSuccess(object response, Dictionary<string, object> parames)
		{
			// Runs on the client's thread; the Post moves the work to the UI context captured in
			// the constructor. The response object is not used, because the data is read back from
			// the client instead.
			this.mSycContext.Post(new SendOrPostCallback(this.LoadDeviceCalibrationsSuccess), null);
		}

		private void LoadDeviceCalibrationsSuccess(object state)
		{
			this.LoadingForm.Close();
			this._dataList = DetectionClient.GetInstance().GetAllDeviceCalibrations();
			// An empty page replaces the grid with an empty view and hides the pager; the pager
			// totals are left unchanged.
			if (this._dataList == null || this._dataList.Count == 0)
			{
				this.AddEmptyView(ResourceCulture.GetString("qcDataListFormNoHistoryReportTitle"));
				return;
			}
			// The pager totals are read from the client after the list, and only for a non-empty
			// page.
			int allDeviceCalibrationsTotalCount = DetectionClient.GetInstance().GetAllDeviceCalibrationsTotalCount();
			int allDeviceCalibrationsTotalPage = DetectionClient.GetInstance().GetAllDeviceCalibrationsTotalPage();
			this.pc_page.TotalCount = allDeviceCalibrationsTotalCount;
			this.pc_page.TotalPage = allDeviceCalibrationsTotalPage;
			// ReloadDgvData puts the grid back if an empty view had replaced it, so a later
			// non-empty page shows the pager again.
			this.ReloadDgvData();
		}

		private void LoadDeviceCalibrationsError(string errorCode, string errorMg, Dictionary<string, object> parames)
		{
			// errorMg is dropped; only the code is passed to the UI thread.
			this.mSycContext.Post(new SendOrPostCallback(this.LoadDeviceCalibrationsError), errorCode);
		}

		private void LoadDeviceCalibrationsError(object state)
		{
			this.LoadingForm.Close();
			new AlertBaseOKForm
			{
				// Shows the error code passed in state, not the message.
				ResponseError = state.ToString()
			}.ShowDialog();
		}

		private void AddEmptyView(string content)
		{
			// Controls.Clear detaches dgv_data without disposing it, so ReloadDgvData can add the
			// same grid back later.
			this.pl_dgv.Controls.Clear();
			EmptyReportForm emptyReportForm = new EmptyReportForm();
			// A Form must stop being top-level before it can be added to another control's
			// Controls collection.
			emptyReportForm.TopLevel = false;
			emptyReportForm.FormBorderStyle = FormBorderStyle.None;
			emptyReportForm.Content = content;
			emptyReportForm.Dock = DockStyle.Fill;
			this.pl_dgv.Controls.Add(emptyReportForm);
			emptyReportForm.Show();
			// The separator line and the pager are both hidden, leaving only the empty view in the
			// panel.
			this.pl_line.Visible = (this.pc_page.Visible = false);
		}

		private void SearchAction(int currentPage)
		{
			// currentPage is passed on unchanged as the pageNum of the request.
			this.LoadDeviceCalibration(currentPage, _pageSize);
		}

		private void ReloadDgvData()
		{
			// Rebuilds every row from _dataList. If an empty view replaced the grid earlier, the
			// grid is put back and the pager is shown again.
			this.dgv_data.Rows.Clear();
			// flag records whether dgv_data is still a child of pl_dgv.
			bool flag = false;
			foreach (System.Windows.Forms.Control control in this.pl_dgv.Controls)
			{
				if (control is DataGridView)
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				// Removes whatever empty view was added before the grid is put back.
				this.pl_dgv.Controls.Clear();
				this.pl_line.Visible = (this.pc_page.Visible = true);
				this.dgv_data.Dock = DockStyle.Fill;
				this.pl_dgv.Controls.Add(this.dgv_data);
			}
			for (int i = 0; i < this._dataList.Count; i++)
			{
				DeviceCalibrationAPIModel deviceCalibrationAPIModel = this._dataList[i];
				DataGridViewRow dataGridViewRow = new DataGridViewRow();
				dataGridViewRow.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
				dataGridViewRow.Height = 30;
				// CreateCells builds one cell per grid column, so Cells[0] to Cells[6] follow the
				// display order that the designer's AddRange sets.
				dataGridViewRow.CreateCells(this.dgv_data);
				if (string.IsNullOrEmpty(deviceCalibrationAPIModel.SheetNumber))
				{
					dataGridViewRow.Cells[0].Value = "--";
				}
				else
				{
					dataGridViewRow.Cells[0].Value = deviceCalibrationAPIModel.SheetNumber;
				}
				// Dates are shown to the minute, as year-month-day hour:minute.
				dataGridViewRow.Cells[1].Value = Tool.ToolManager.ConvertToDateTime(deviceCalibrationAPIModel.CalibrationTime.ToString()).ToString("yyyy-MM-dd HH:mm");
				string text = "--";
				// Calibration time is always formatted. Verify and report times may be null, and
				// then show "--".
				if (deviceCalibrationAPIModel.VerifyTime != null)
				{
					text = Tool.ToolManager.ConvertToDateTime(deviceCalibrationAPIModel.VerifyTime.ToString()).ToString("yyyy-MM-dd HH:mm");
				}
				dataGridViewRow.Cells[2].Value = text;
				string text2 = "";
				// Type 1 is shown as PF280. Any other value, including the 2 that GetReport sets,
				// is shown as PF680.
				if (deviceCalibrationAPIModel.DeviceType == 1)
				{
					text2 += "【PF280】";
				}
				else
				{
					text2 += "【PF680】";
				}
				dataGridViewRow.Cells[3].Value = text2 + deviceCalibrationAPIModel.DeviceSn;
				// The report name column shows DoctorName, which AddDeviceCalibration sets to the
				// operator name before upload.
				dataGridViewRow.Cells[4].Value = deviceCalibrationAPIModel.DoctorName;
				string text3 = "--";
				if (deviceCalibrationAPIModel.ReportTime != null)
				{
					text3 = Tool.ToolManager.ConvertToDateTime(deviceCalibrationAPIModel.ReportTime.ToString()).ToString("yyyy-MM-dd HH:mm");
				}
				dataGridViewRow.Cells[5].Value = text3;
				// The last cell holds the link text. A click on it is handled by
				// dgv_data_CellClick.
				dataGridViewRow.Cells[6].Value = ResourceCulture.GetString("qcDataListFormSeeTitle");
				this.dgv_data.Rows.Add(dataGridViewRow);
			}
		}

		private void QCSelectedItemClick(object sender, EventArgs e)
		{
			// Every action needs a connected PF680 device, the report fetch included.
			Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
			if (device == null || !device.IsConnected())
			{
				this.AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceDisconnectTitle"));
				return;
			}
			// Only the four QC items are wired to this handler, so sender is one of them.
			QCSelectedItem qCSelectedItem = sender as QCSelectedItem;
			// Tags 1000 to 1003 are set in the designer. A non-numeric tag throws here, and an
			// unknown number does nothing.
			int num = int.Parse(qCSelectedItem.Tag.ToString());
			switch (num)
			{
				// 1000 is qsi_env. It is the only action here that is not gated by CanTestQC.
				case 1000:
                    // Only state 1 opens the dialog; any other state shows the busy message.
                    if (device.DeviceState == 1)
                    {
                        AlertEnvParameCaliForm alertEnvParameCaliForm = new AlertEnvParameCaliForm();
                        // Values entered in the dialog reach this form's owner through
                        // UpdateEnvirParamesSetting.
                        alertEnvParameCaliForm.UpdateEnvirParamesSettingLister = UpdateEnvirParamesSetting;
                        alertEnvParameCaliForm.ShowDialog();
                    }
                    else
                    {
                        this.AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                    }
                    break;
				// 1001 is qsi_cc, the capacity calibration item.
				case 1001:
					// When the device cannot run QC, the guidance form is shown in place of the
					// calibration.
					if (Pfm680DeviceListenter.GetInstance().CanTestQC(device))
					{
						if (device.DeviceState == 1)
						{
							AlertCapacityCalibrationForm alertCapacityCalibrationForm = new AlertCapacityCalibrationForm();
							alertCapacityCalibrationForm.ShowDialog();
						}
						else
						{
							this.AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
						}
					}
					else
					{
						AlertCalibrationGuidanceForm alertCalibrationGuidanceForm = new AlertCalibrationGuidanceForm();
						alertCalibrationGuidanceForm.ShowDialog();
					}
					break;
				// 1002 is qsi_lv. Its dialog reports name edits and new records back through
				// EditOperatorNameLister and AddDeviceCalibrationLister.
				case 1002:
					if (Pfm680DeviceListenter.GetInstance().CanTestQC(device))
					{
						if (device.DeviceState == 1)
						{
							AlertLinearVerificationForm alertLinearVerificationForm = new AlertLinearVerificationForm();
							alertLinearVerificationForm.EditOperatorNameListerCallback = new AlertLinearVerificationForm.EditOperatorNameListerCallbackHandler(this.EditOperatorNameLister);
							// A record added by that dialog is merged at the top of the list, the
							// same way as an uploaded report.
							alertLinearVerificationForm.AddDeviceCalibrationLister = new AlertLinearVerificationForm.AddDeviceCalibrationListerHandler(this.AddDeviceCalibrationLister);
							alertLinearVerificationForm.ShowDialog();
						}
						else
						{
							this.AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
						}
					}
					else
					{
						AlertCalibrationGuidanceForm alertCalibrationGuidanceForm2 = new AlertCalibrationGuidanceForm();
						alertCalibrationGuidanceForm2.ShowDialog();
					}
					break;
				// 1003 is qsi_report. GetReport makes its own version and busy checks after the
				// connection check above.
				case 1003:
					this.GetReport();
					break;
			}
		}

		private void UpdateEnvirParamesSetting(string temperature, string hpa, string mmHg, string humidity)
		{
			// Nothing is stored on this form; the values are only relayed.
			if (this.UpdateEnvirParamesSettingLister != null)
			{
				this.UpdateEnvirParamesSettingLister(temperature, hpa, mmHg, humidity);
			}
		}

        private void GetReport()
        {
            // 获取当前连接的设备实例
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;

            // 检查设备是否支持获取质控报告
            if (!Pfm680DeviceListenter.GetInstance().CanGetQC(device))
            {
                this.AlertErrorForm(ResourceCulture.GetString("qcDataListFormVersionErrorTitle"));
                return;
            }

            // 检查设备是否处于空闲状态（没有准备GetQC）
            if (device.DeviceState == 1)
            {
                // 检查还有没有任务需要做
                if (device.GetQueuedTaskCount() > 0)
                {
                    // Queued tasks count as busy even when the state is 1.
                    this.AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                    return;
                }

                // 准备进行质控成功后的回调
                Pfm680Driver.ActiveTasks.UploadCalibrationSuccessHandler successHandler = null;
                if (successHandler == null)
                {
                    // Runs when the device finishes, possibly after this form has closed, so it
                    // returns early once the form is disposed or has no handle. The loading form's
                    // close is queued before the model is built, ahead of the no-data alert.
                    successHandler = delegate (Pfm680Driver.Data.CalibrationData last, Pfm680Driver.Data.CalibrationData cur, Pfm680Driver.Data.TrisFlowCalibrationData tris)
                    {
                        if (this.IsDisposed || !this.IsHandleCreated)
                        {
                            return;
                        }

                        // 关掉界面菊花那那个
                        this.mSycContext.Post(new SendOrPostCallback(this.CloseLoadingForm), null);

                        // 把设备得到的质控报告参数，转换成服务端能预览的格式
                        var deviceCalibration = new BasicModule.Client.DeviceCalibration.DeviceCalibrationAPIModel();
                        // device is captured by the closure, so the serial is read from the same
                        // instance when the report arrives.
                        deviceCalibration.DeviceSn = device.DeviceSN;
                        // Reports read from the device are always marked type 2.
                        deviceCalibration.DeviceType = 2;

                        // Data from last fills the Last* properties. When last is null, all of
                        // those properties are cleared to null.
                        if (last != null)
                        {
                            deviceCalibration.LastAtmos = last.EnvBarometricPressure;
                            deviceCalibration.LastAverageBreath = last.ExpirationVolumeAverage;
                            deviceCalibration.LastAverageInhale = last.InspirationVolumeAverate;
                            // Volume lists are stored as JSON text rather than as arrays.
                            deviceCalibration.LastBreathTest = JsonConvert.SerializeObject(last.ExpirationVolumes);
                            deviceCalibration.LastCalibrationTime = last.Time;
                            deviceCalibration.LastCalibratorType = last.CalibrationCylinderVolume;
                            deviceCalibration.LastHumidity = last.EnvHumidity;
                            deviceCalibration.LastInhaleTest = JsonConvert.SerializeObject(last.InspirationVolumes);
                            deviceCalibration.LastTemperature = last.EnvTemperature;

                            // Each curve point is narrowed to short to fit the server model.
                            List<short> values = new List<short>();
                            for (int i = 0; i < last.Curve.Length; i++)
                            {
                                values.Add((short)last.Curve[i]);
                            }
                            deviceCalibration.LastCalibrationData = values.ToArray();
                        }
                        else
                        {
                            deviceCalibration.LastAtmos = null;
                            deviceCalibration.LastAverageBreath = null;
                            deviceCalibration.LastAverageInhale = null;
                            deviceCalibration.LastBreathTest = null;
                            deviceCalibration.LastCalibrationTime = null;
                            deviceCalibration.LastCalibratorType = null;
                            deviceCalibration.LastHumidity = null;
                            deviceCalibration.LastInhaleTest = null;
                            deviceCalibration.LastTemperature = null;
                            deviceCalibration.LastCalibrationData = null;
                        }

                        // Data from cur is required. Without it the handler shows an alert and
                        // returns before any server lookup or preview.
                        if (cur != null)
                        {
                            deviceCalibration.Atmos = cur.EnvBarometricPressure;
                            deviceCalibration.AverageBreath = cur.ExpirationVolumeAverage;
                            deviceCalibration.AverageInhale = cur.InspirationVolumeAverate;
                            deviceCalibration.BreathTest = JsonConvert.SerializeObject(cur.ExpirationVolumes);
                            deviceCalibration.CalibrationTime = cur.Time;
                            deviceCalibration.CalibratorType = cur.CalibrationCylinderVolume;
                            deviceCalibration.Humidity = cur.EnvHumidity;
                            deviceCalibration.InhaleTest = JsonConvert.SerializeObject(cur.InspirationVolumes);
                            deviceCalibration.Temperature = cur.EnvTemperature;

                            List<short> values = new List<short>();
                            for (int i = 0; i < cur.Curve.Length; i++)
                            {
                                values.Add((short)cur.Curve[i]);
                            }
                            deviceCalibration.CalibrationData = values.ToArray();
                        }
                        else
                        {
							// Without current calibration data, nothing is previewed or uploaded.
							// CalibrationTime is set to 0 rather than null, and only the no-data
							// alert is shown.
							Action actionAlert = null;
							deviceCalibration.Atmos = null;
							deviceCalibration.AverageBreath = null;
							deviceCalibration.AverageInhale = null;
							deviceCalibration.BreathTest = null;
							deviceCalibration.CalibrationTime = 0;
							deviceCalibration.CalibratorType = null;
							deviceCalibration.Humidity = null;
							deviceCalibration.InhaleTest = null;
							deviceCalibration.Temperature = null;
							deviceCalibration.CalibrationData = null;
							if (actionAlert == null)
							{
								actionAlert = delegate
								{
									this.AlertErrorForm(ResourceCulture.GetString("qcDataListFormNoDataTitle"));
								};
							}
							// The alert is marshalled with this form's BeginInvoke, not through
							// the captured context.
							base.BeginInvoke(actionAlert);
							return;
						}

						if (tris != null)
						{
							// Serialized as a JSON array of six averages in a fixed order: low,
							// middle, high, each as expiration then inspiration.
							int[] value = new int[]
							{
								tris.LowExpirationVolumeAverage,
								tris.LowInspirationVolumeAverage,
								tris.MiddleExpirationVolumeAverage,
								tris.MiddleInspirationVolumeAverage,
								tris.HightExpirationVolumeAverage,
								tris.HightInspirationVolumeAverage
							};
							// The Verify* fields and ResultType come only from tris. VerifyTime
							// later fills the grid's third column.
							deviceCalibration.VerifyAtmos = tris.EnvBarometricPressure;
							deviceCalibration.VerifyAverageBreath = JsonConvert.SerializeObject(value);
							deviceCalibration.VerifyBreathTest = JsonConvert.SerializeObject(tris.ExpirationVolumes);
							deviceCalibration.VerifyTime = tris.Time;
							deviceCalibration.VerifyCalibratorType = tris.CalibrationCylinderVolume;
							deviceCalibration.VerifyHumidity = tris.EnvHumidity;
							deviceCalibration.VerifyInhaleTest = JsonConvert.SerializeObject(tris.InspirationVolumes);
							deviceCalibration.VerifyTemperature = tris.EnvTemperature;

							List<short> values = new List<short>();

							for (int j = 0; j < tris.Curve.Length; j++)
							{
								values.Add((short)tris.Curve[j]);
							}

							deviceCalibration.VerifyData = values.ToArray();
							// CheckResultType is copied unchanged into ResultType.
							deviceCalibration.ResultType = tris.CheckResultType;
						}
						else
						{
							deviceCalibration.VerifyAtmos = null;
							deviceCalibration.VerifyAverageBreath = null;
							deviceCalibration.VerifyBreathTest = null;
							deviceCalibration.VerifyTime = null;
							deviceCalibration.VerifyCalibratorType = null;
							deviceCalibration.VerifyHumidity = null;
							deviceCalibration.VerifyInhaleTest = null;
							deviceCalibration.VerifyTemperature = null;
							deviceCalibration.VerifyData = null;
							// -1 marks a report that has no linearity verification.
							deviceCalibration.ResultType = -1;
						}

						// 以上操作完成后主线程预览UI
						this.mSycContext.Post(new SendOrPostCallback(this.ShowAlertHtmlTargetReportForm), deviceCalibration);
                    };
                }

                // 发不出去请求，检查异常的回调
                Pfm680Driver.ActiveTasks.ActiveTaskErrorHandler<object> errorHandler = null;
                if (errorHandler == null)
                {
                    // The error code and the object argument are ignored, so every failure shows
                    // the same busy text.
                    errorHandler = delegate (ActiveTaskErrorCode errcode, string message, object o)
                    {
                        // Passing a message makes CloseLoadingForm show the busy alert before it
                        // closes the loading form.
                        this.mSycContext.Post(new SendOrPostCallback(this.CloseLoadingForm), ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                        // Only the message is logged; nothing else about the failure is kept.
                        Tool.ToolManager.WriteLog("message:" + message);
                    };
                }

                // 执行获取质控报告
                Pfm680Device targetDevice = device;
                // The success handler receives its last, cur and tris arguments for this
                // calibration type.
                CalibrationType calibrationType = CalibrationType.AirVolumeAndTrisFlow;
                // The request is sent before the loading form is shown modally. Both handlers
                // close the loading form through the captured context.
                targetDevice.UploadCalibration(calibrationType, successHandler, errorHandler);
                this.LoadingForm.ShowDialog();
            }
            else
            {
                this.AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
            }
        }

		private void CloseLoadingForm(object state)
		{
			// A non-null state is shown as an error first. The modal alert keeps the loading form
			// open until the alert is dismissed.
			if (state != null)
			{
				string error = state.ToString();
				this.AlertErrorForm(error);
			}
			this.LoadingForm.Close();
		}

		private void ShowAlertHtmlTargetReportForm(object state)
		{
			// The model is kept because AddDeviceCalibration later uploads this same instance.
			this._deviceCalibration = (state as DeviceCalibrationAPIModel);
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			// The server record is looked up by serial, calibration time, device type and verify
			// time. These are the same fields ReloadDgvData(model) uses to detect duplicates.
			dictionary["deviceSn"] = this._deviceCalibration.DeviceSn;
			dictionary["calibrationTime"] = this._deviceCalibration.CalibrationTime;
			dictionary["deviceType"] = this._deviceCalibration.DeviceType;
			dictionary["verifyTime"] = this._deviceCalibration.VerifyTime;
			ResponseLister responseLister = new ResponseLister();
			responseLister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(this.LoadDeviceCalibrationSuccess);
			responseLister.ResponseError = new ResponseLister.ResponseErrorHandler(this.LoadDeviceCalibrationError);
			// Replies arrive on the client's thread, and the two-argument handlers below post them
			// to the UI context.
			DetectionClient.GetInstance().LoadDeviceCalibration(dictionary, responseLister);
		}

		private void LoadDeviceCalibrationError(string errorCode, string errorMg, Dictionary<string, object> parames)
		{
			// The code is posted, but the UI handler shows the generic system error text instead.
			this.mSycContext.Post(new SendOrPostCallback(this.LoadDeviceCalibrationError), errorCode);
		}

		private void LoadDeviceCalibrationError(object state)
		{
			this.CloseLoadingForm(ResourceCulture.GetString("loginFormLoginErrorTypeSystemError"));
		}

		private void LoadDeviceCalibrationSuccess(object response, Dictionary<string, object> parames)
		{
			// The response is passed on as the posted state and read as a
			// DeviceCalibrationAPIModel.
			this.mSycContext.Post(new SendOrPostCallback(this.LoadDeviceCalibrationSuccess), response);
		}

		private void LoadDeviceCalibrationSuccess(object state)
		{
			this.LoadingForm.Close();
			// The closed form stays modal while the operator prompt below runs inside its dialog
			// loop, so the upload's loading dialog is a new one.
			this.loadingForm = null;
			// The as cast gives null both when no record exists and when the response has another
			// type, and both cases take the prompt path.
			DeviceCalibrationAPIModel deviceCalibrationAPIModel = state as DeviceCalibrationAPIModel;
			// No matching record on the server: the operator confirms or edits the name, and the
			// right button uploads the report. An existing record is previewed directly.
			if (deviceCalibrationAPIModel == null)
			{
				this._alertForm = new AlertBaseOKCanelForm();
				this._alertForm.ControlBox = false;
				// NormalError holds the prompt text: the current-name label followed by the
				// operator name.
				this._alertForm.NormalError = ResourceCulture.GetString("qcDataListFormCurrentNameTitle") + ":" + GlobalAttributes.OperatorName;
				this._alertForm.Size = new Size(460, 276);
				this._alertForm.LeftButton.Text = ResourceCulture.GetString("qcDataListFormUpdateNameTitle");
				this._alertForm.RightButton.Text = ResourceCulture.GetString("qcDataListFormGetReportTitle");
				this._alertForm.RightButton.BackColor = CommonColor.MainColorWithJaldeVexBlue;
				this._alertForm.RightButton.ForeColor = Color.White;
				// A new prompt is built for each report, so these handlers are attached once per
				// prompt instance.
				this._alertForm.RightButton.Click += new EventHandler(this.RightButton_Click);
				this._alertForm.LeftButton.Click += new EventHandler(this.LeftButton_Click);
				// ShowDialog blocks here. RightButton_Click closes the prompt and opens the
				// upload's loading dialog from within this call.
				this._alertForm.ShowDialog();
				return;
			}
			AlertHtmlTargetReportForm alertHtmlTargetReportForm = new AlertHtmlTargetReportForm(deviceCalibrationAPIModel);
			alertHtmlTargetReportForm.ShowDialog();
		}

		private void LeftButton_Click(object sender, EventArgs e)
		{
			// The save callback points at EditOperatorNameLister, which closes this settings form
			// and refreshes the prompt text.
			this._alertSystemSettingForm = new AlertSystemSettingForm();
			this._alertSystemSettingForm.SaveAccountInfo = new AlertSystemSettingForm.SaveAccountInfoHandler(this.EditOperatorNameLister);
			this._alertSystemSettingForm.ShowDialog();
		}

		private void EditOperatorNameLister(AccountInfoModel model)
		{
			// Closes the settings form and refreshes the name shown in the open prompt, then
			// forwards the name to the owner's listener.
			if (this._alertSystemSettingForm != null)
			{
				this._alertSystemSettingForm.Close();
			}
			if (this._alertForm != null)
			{
				this._alertForm.NormalError = ResourceCulture.GetString("qcDataListFormCurrentNameTitle") + ":" + GlobalAttributes.OperatorName;
			}
			if (this.EditOperatorNameListerCallback != null)
			{
				this.EditOperatorNameListerCallback(GlobalAttributes.OperatorName);
			}
		}

		private void RightButton_Click(object sender, EventArgs e)
		{
			// Uploads the model held in _deviceCalibration from the last preview lookup.
			this.AddDeviceCalibration();
		}

		private void AddDeviceCalibration()
		{
			// The prompt is closed before the upload. Doctor and operator name both take the
			// current operator name.
			this._alertForm.Close();
			this._deviceCalibration.DoctorName = GlobalAttributes.OperatorName;
			this._deviceCalibration.OperatorName = GlobalAttributes.OperatorName;
			// Reads the stored pressure unit setting. Only the value 0 leads to the rescale below.
			int num = LocalFileManagerTool.ReadEnvPressureUnit();
			int? atmosUnit = this._deviceCalibration.AtmosUnit;
			// Rescales only when the stored unit setting is 0 and the model is not already marked
			// 0. AtmosUnit is set first, so a second upload of the same model does not scale the
			// pressures again.
			if ((atmosUnit.GetValueOrDefault() != num || atmosUnit == null) && num == 0)
			{
				this._deviceCalibration.AtmosUnit = new int?(num);
				// Multiplies by 3 and then divides by 4 in integer arithmetic, which truncates;
				// null stays null. Example: 1013 becomes 3039, then 759.
				Func<int?, int?> func = delegate(int? atmo)
				{
					if (atmo == null)
					{
						return null;
					}
					int? num2 = atmo;
					int? num3;
					int? num4;
					if (!num2.HasValue)
					{
						num3 = null;
						num4 = num3;
					}
					else
					{
						num4 = new int?(num2.GetValueOrDefault() * 3);
					}
					int? num5 = num4;
					if (num5 == null)
					{
						return null;
					}
					return new int?(num5.GetValueOrDefault() / 4);
				};
				// All three pressure fields use the same conversion, so the current, last and
				// verify values end up in one unit.
				this._deviceCalibration.Atmos = func(this._deviceCalibration.Atmos);
				this._deviceCalibration.LastAtmos = func(this._deviceCalibration.LastAtmos);
				this._deviceCalibration.VerifyAtmos = func(this._deviceCalibration.VerifyAtmos);
			}
			ResponseLister responseLister = new ResponseLister();
			responseLister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(this.AddDeviceCalibrationSuccess);
			responseLister.ResponseError = new ResponseLister.ResponseErrorHandler(this.AddDeviceCalibrationError);
			// The model instance itself is sent. The success reply is expected to carry the
			// server's record for the grid and the preview.
			DetectionClient.GetInstance().AddDeviceCalibration(this._deviceCalibration, responseLister);
			// Opened inside the prompt's click handler, after the prompt's Close has been
			// requested.
			this.LoadingForm.ShowDialog();
		}

		private void AddDeviceCalibrationError(string errorCode, string errorMg, Dictionary<string, object> parames)
		{
			this.mSycContext.Post(new SendOrPostCallback(this.AddDeviceCalibrationError), errorCode);
		}

		private void AddDeviceCalibrationError(object state)
		{
			// The code in state is ignored, and a generic system error text is shown.
			this.LoadingForm.Close();
			this.AlertErrorForm(ResourceCulture.GetString("loginFormLoginErrorTypeSystemError"));
		}

		private void AddDeviceCalibrationSuccess(object response, Dictionary<string, object> parames)
		{
			this.mSycContext.Post(new SendOrPostCallback(this.AddDeviceCalibrationSuccess), response);
		}

		private void AddDeviceCalibrationSuccess(object state)
		{
			this.LoadingForm.Close();
			// A null model leaves the list unchanged, because ReloadDgvData(model) ignores null.
			DeviceCalibrationAPIModel deviceCalibrationAPIModel = state as DeviceCalibrationAPIModel;
			// The uploaded record is merged into the list before the preview opens.
			this.ReloadDgvData(deviceCalibrationAPIModel);
			AlertHtmlTargetReportForm alertHtmlTargetReportForm = new AlertHtmlTargetReportForm(deviceCalibrationAPIModel);
			alertHtmlTargetReportForm.ShowDialog();
		}

		private void AlertErrorForm(string error)
		{
			// A modal alert with a confirm button. Callers continue only after it is dismissed.
			new AlertBaseOKForm
			{
				NormalError = error,
				OKButton = 
				{
					Text = ResourceCulture.GetString("qcDataListFormSureTitle")
				}
			}.ShowDialog();
		}

		private void ReloadDgvData(DeviceCalibrationAPIModel model)
		{
			// A null model is ignored, and the grid and pager stay as they are.
			if (model != null)
			{
				if (this._dataList == null)
				{
					this._dataList = new List<DeviceCalibrationAPIModel>();
				}
				bool flag = false;
				// Linear scan over the records of the current page.
				for (int i = 0; i < this._dataList.Count; i++)
				{
					DeviceCalibrationAPIModel deviceCalibrationAPIModel = this._dataList[i];
					// Duplicate key: type, serial, calibration time and verify time, where two
					// null verify times count as equal.
					if (deviceCalibrationAPIModel.DeviceType == model.DeviceType && deviceCalibrationAPIModel.DeviceSn == model.DeviceSn && model.CalibrationTime == deviceCalibrationAPIModel.CalibrationTime)
					{
						long? verifyTime = model.VerifyTime;
						long? verifyTime2 = deviceCalibrationAPIModel.VerifyTime;
						// Lifted comparison: the values must match and both must have or lack a
						// value. Example: null and 0 differ, because only one of them has a value.
						if (verifyTime.GetValueOrDefault() == verifyTime2.GetValueOrDefault() && verifyTime != null == (verifyTime2 != null))
						{
							flag = true;
							break;
						}
					}
				}
				if (!flag)
				{
					// New records go to the top, and the total count is read again from the
					// client. The list is cut back to one page by dropping the last row, and only
					// then is the total page count read again.
					this._dataList.Insert(0, model);
					int allDeviceCalibrationsTotalCount = DetectionClient.GetInstance().GetAllDeviceCalibrationsTotalCount();
					this.pc_page.TotalCount = allDeviceCalibrationsTotalCount;
					// Example: with 14 rows, an insert makes 15, the last row is dropped and 14
					// remain.
					if (this._dataList.Count > this._pageSize)
					{
						this._dataList.RemoveAt(this._dataList.Count - 1);
						int allDeviceCalibrationsTotalPage = DetectionClient.GetInstance().GetAllDeviceCalibrationsTotalPage();
						this.pc_page.TotalPage = allDeviceCalibrationsTotalPage;
					}
					this.ReloadDgvData();
				}
			}
		}

		private void AddDeviceCalibrationLister(DeviceCalibrationAPIModel data)
		{
			// Called by the linear verification dialog with the record it added.
			this.ReloadDgvData(data);
		}

		private void dgv_data_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Index 6 is the link column Column5, which the designer adds last. RowIndex indexes
			// _dataList directly, so the grid rows and _dataList must stay in the same order.
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.ColumnIndex == 6)
			{
				DeviceCalibrationAPIModel model = this._dataList[e.RowIndex];
				AlertHtmlTargetReportForm alertHtmlTargetReportForm = new AlertHtmlTargetReportForm(model);
				alertHtmlTargetReportForm.ShowDialog();
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Only designer components are disposed here. Event unsubscription is done earlier, in
			// the FormClosed handler.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: a three-column table with 30 px side margins. Its rows hold the device
		/// header (80), the action items (60), the history title (35), the grid (fill), a 1 px
		/// separator and the pager (50).
		/// </summary>
		private void InitializeComponent()
		{
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.titleLabel = new DALabel();
            this.pc_page = new PageControl();
            this.pl_dgv = new Panel();
            this.dgv_data = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewLinkColumn();
            this.pl_line = new LinePanel();
            this.panel1 = new Panel();
            this.lbl_alert = new DALabel();
            this.lbl_deviceName = new DALabel();
            this.currentDeviceTitleLabel = new DALabel();
            this.pl_mid = new Panel();
            this.qsi_report = new QCSelectedItem();
            this.qsi_lv = new QCSelectedItem();
            this.qsi_cc = new QCSelectedItem();
            this.qsi_env = new QCSelectedItem();
            this.tableLayoutPanel1.SuspendLayout();
            this.pl_dgv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_data)).BeginInit();
            this.panel1.SuspendLayout();
            this.pl_mid.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Controls.Add(this.titleLabel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.pc_page, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.pl_dgv, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.pl_line, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.pl_mid, 1, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.tableLayoutPanel1.Size = new Size(1040, 668);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // titleLabel
            // 
            this.titleLabel.Dock = DockStyle.Fill;
            this.titleLabel.Font = ResourceCulture.GetFont(12F);
            this.titleLabel.Location = new Point(33, 140);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(974, 35);
            this.titleLabel.TabIndex = 3;
            this.titleLabel.Text = "历史定标报告";
            this.titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pc_page
            // 
            this.pc_page.BackColor = Color.White;
            this.pc_page.Dock = DockStyle.Fill;
            this.pc_page.Location = new Point(30, 618);
            this.pc_page.Margin = new Padding(0);
            this.pc_page.Name = "pc_page";
            this.pc_page.Size = new Size(980, 50);
            this.pc_page.TabIndex = 8;
            this.pc_page.TotalCount = 0;
            this.pc_page.TotalPage = 1;
            // 
            // pl_dgv
            // 
            this.pl_dgv.Controls.Add(this.dgv_data);
            this.pl_dgv.Dock = DockStyle.Fill;
            this.pl_dgv.Location = new Point(30, 175);
            this.pl_dgv.Margin = new Padding(0);
            this.pl_dgv.Name = "pl_dgv";
            this.pl_dgv.Size = new Size(980, 442);
            this.pl_dgv.TabIndex = 9;
            // 
            // dgv_data
            // 
            this.dgv_data.AllowUserToAddRows = false;
            this.dgv_data.AllowUserToDeleteRows = false;
            this.dgv_data.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_data.Columns.AddRange(new DataGridViewColumn[]
            {
                this.Column1,
                this.Column2,
                this.Column3,
                this.Column4,
                this.Column6,
                this.Column7,
                this.Column5
            });
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = ResourceCulture.GetFont(9F);
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dgv_data.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_data.Dock = DockStyle.Fill;
            this.dgv_data.GridColor = Color.FromArgb(208, 215, 229);
            this.dgv_data.Location = new Point(0, 0);
            this.dgv_data.Margin = new Padding(0);
            this.dgv_data.Name = "dgv_data";
            this.dgv_data.ReadOnly = true;
            this.dgv_data.RowTemplate.Height = 23;
            this.dgv_data.Size = new Size(980, 442);
            this.dgv_data.TabIndex = 11;
            this.dgv_data.CellClick += new DataGridViewCellEventHandler(this.dgv_data_CellClick);
            // 
            // Column1
            // 
            this.Column1.FillWeight = 123F;
            this.Column1.HeaderText = "报告单号";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.FillWeight = 159F;
            this.Column2.HeaderText = "容量定标时间";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.FillWeight = 159F;
            this.Column3.HeaderText = "线性验证时间";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            this.Column4.FillWeight = 203F;
            this.Column4.HeaderText = "仪器SN";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column6
            // 
            this.Column6.FillWeight = 133F;
            this.Column6.HeaderText = ResourceCulture.GetString("qcDataListFormReportNameTitle");
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            // 
            // Column7
            // 
            this.Column7.FillWeight = 159F;
            this.Column7.HeaderText = ResourceCulture.GetString("qcDataListFormReportTimeTitle");
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            // 
            // Column5
            // 
            this.Column5.FillWeight = 81F;
            this.Column5.HeaderText = ResourceCulture.GetString("qcDataListFormOperateTitle");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Resizable = DataGridViewTriState.True;
            this.Column5.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // pl_line
            // 
            this.pl_line.BackColor = Color.FromArgb(199, 199, 204);
            this.pl_line.Dock = DockStyle.Fill;
            this.pl_line.Location = new Point(30, 617);
            this.pl_line.Margin = new Padding(0);
            this.pl_line.Name = "pl_line";
            this.pl_line.Size = new Size(980, 1);
            this.pl_line.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbl_alert);
            this.panel1.Controls.Add(this.lbl_deviceName);
            this.panel1.Controls.Add(this.currentDeviceTitleLabel);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(30, 0);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(980, 80);
            this.panel1.TabIndex = 11;
            // 
            // lbl_alert
            // 
            this.lbl_alert.AutoSize = true;
            this.lbl_alert.Font = ResourceCulture.GetFont(10.5F);
            this.lbl_alert.ForeColor = Color.Black;
            this.lbl_alert.Location = new Point(4, 56);
            this.lbl_alert.Name = "lbl_alert";
            this.lbl_alert.Size = new Size(280, 14);
            this.lbl_alert.TabIndex = 4;
            this.lbl_alert.Text = "当前质控功能仅适用于PF680型肺功能测定仪";
            this.lbl_alert.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_deviceName
            // 
            this.lbl_deviceName.AutoSize = true;
            this.lbl_deviceName.Font = ResourceCulture.GetFont(12F);
            this.lbl_deviceName.Location = new Point(79, 30);
            this.lbl_deviceName.Name = "lbl_deviceName";
            this.lbl_deviceName.Size = new Size(168, 16);
            this.lbl_deviceName.TabIndex = 3;
            this.lbl_deviceName.Text = "【PF680】22111000008";
            this.lbl_deviceName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // currentDeviceTitleLabel
            // 
            this.currentDeviceTitleLabel.AutoSize = true;
            this.currentDeviceTitleLabel.Font = ResourceCulture.GetFont(12F);
            this.currentDeviceTitleLabel.Location = new Point(3, 30);
            this.currentDeviceTitleLabel.Name = "currentDeviceTitleLabel";
            this.currentDeviceTitleLabel.Size = new Size(80, 16);
            this.currentDeviceTitleLabel.TabIndex = 2;
            this.currentDeviceTitleLabel.Text = "当前设备:";
            this.currentDeviceTitleLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pl_mid
            // 
            this.pl_mid.BackColor = Color.White;
            this.pl_mid.Controls.Add(this.qsi_report);
            this.pl_mid.Controls.Add(this.qsi_lv);
            this.pl_mid.Controls.Add(this.qsi_cc);
            this.pl_mid.Controls.Add(this.qsi_env);
            this.pl_mid.Dock = DockStyle.Fill;
            this.pl_mid.Location = new Point(30, 80);
            this.pl_mid.Margin = new Padding(0);
            this.pl_mid.Name = "pl_mid";
            this.pl_mid.Size = new Size(980, 60);
            this.pl_mid.TabIndex = 12;
            // 
            // qsi_report
            // 
            this.qsi_report.Location = new Point(690, 5);
            this.qsi_report.Name = "qsi_report";
            this.qsi_report.Size = new Size(165, 50);
            this.qsi_report.TabIndex = 3;
            this.qsi_report.Tag = "1003";
            // 
            // qsi_lv
            // 
            this.qsi_lv.Location = new Point(470, 6);
            this.qsi_lv.Name = "qsi_lv";
            this.qsi_lv.Size = new Size(165, 50);
            this.qsi_lv.TabIndex = 2;
            this.qsi_lv.Tag = "1002";
            // 
            // qsi_cc
            // 
            this.qsi_cc.Location = new Point(250, 6);
            this.qsi_cc.Name = "qsi_cc";
            this.qsi_cc.Size = new Size(165, 50);
            this.qsi_cc.TabIndex = 1;
            this.qsi_cc.Tag = "1001";
            // 
            // qsi_env
            // 
            this.qsi_env.Location = new Point(30, 5);
            this.qsi_env.Name = "qsi_env";
            this.qsi_env.Size = new Size(165, 50);
            this.qsi_env.TabIndex = 0;
            this.qsi_env.Tag = "1000";
            // 
            // AlertQCDataListForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1040, 668);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AlertQCDataListForm";
            this.Text = "AlertQCDataListForm";
            this.Title = "AlertQCDataListForm";
            this.Load += new EventHandler(this.AlertQCDataListForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pl_dgv.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_data)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pl_mid.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
