/*
 * Shows one slot tile of the fast-test grid: a title row with the device state and serial number,
 * and a detail panel holding one of three reused sub-views (add device, standby with no patient,
 * patient sheet). The tile's Tag is 1000 plus its slot index, and every method subtracts 1000 to
 * reach the ExtremeSpeedClient slot; sub-view tags add 2000, 3000 or 4000 to that index. Slot
 * state lives in the ExtremeSpeedClient registry, which the constructor subscribes to, and device
 * state changes arrive from BtDeviceClient. A device is connected through a modal
 * AlertEquipmentListForm, during which serial-number events are also handled.
 */
using BasicModule;
using BasicModule.Investigation.Model;
using DetectionSystem.Control;
using DetectionSystem.Views.Equipment;
using DetectionSystem.Views.Vendor.Control;
using DetectionSystem.Views.Vendor.Forms;
using PfmDevicesPool;
using PfmDevicesPool.Data;
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DetectionSystem.Views.ExtremeSpeed
{
    /// <summary>
    /// 极速测试列表项控件
    /// </summary>
    public partial class ExtremeSpeedItemControl : UserControl
    {
        /// <summary>
        /// Written by the setter, and by DeviceDeviceSNReceived from the client's sheet for the slot.
        /// </summary>
        private InspectionSheetAPIModel _inspectionSheet = null;
        /// <summary>
        /// Write-only: assigning a value picks the detail sub-view, so reassigning the same sheet
        /// rebuilds the patient view.
        /// </summary>
        public InspectionSheetAPIModel InspectionSheet
        {
            set
            {
                _inspectionSheet = value;
                if (_inspectionSheet != null)//有检测项目
                {
                    AddPatientItem(_inspectionSheet);
                }
                else
                {
                    
                    // Tag 1003, for example, gives slot 3.
                    int _deviceIndex = int.Parse(this.Tag.ToString()) - 1000;
                    PfmDevice _defaultDevice = ExtremeSpeedClient.GetInstance().GetDeviceByIndex(_deviceIndex);
                    // With no sheet, a bound device means the slot is waiting for a patient;
                    // otherwise the tile asks for a device.
                    if (_defaultDevice!=null)
                    {
                        AddNotPatientItem();
                    }
                    else
                    {
                        AddAddDeviceItem();
                    }
                }
            }
        }

        /// <summary>
        /// Title background while the device is usable; the orange one below marks a disconnected
        /// device.
        /// </summary>
        private Color _titleNormlColor = Color.FromArgb(241, 249, 255);
        private Color _titleDisconnectedColor = Color.FromArgb(255, 153, 0);
        /// <summary>
        /// One instance of each sub-view lives for the tile's whole life and is swapped in and out
        /// of pl_detail, so state set on them carries over between swaps.
        /// </summary>
        private ExtremeSpeedSubItemPatientControl _subPatientItem = new ExtremeSpeedSubItemPatientControl();
        private ExtremeSpeedSubItemNotPatientControl _subNotPatientItem = new ExtremeSpeedSubItemNotPatientControl();
        private ExtremeSpeedAddDeviceControl _subAddDeviceItem = new ExtremeSpeedAddDeviceControl();

        public ExtremeSpeedItemControl(int tag)
        {
            InitializeComponent();
            // Tag must be set before AddAddDeviceItem and every later int.Parse(Tag) call, which
            // all read it as 1000 plus the slot index.
            this.Tag = tag;
            this.BackColor = Color.White;
            lbl_deviceName.Font = new Font("宋体", 12, FontStyle.Underline);
            tpl_title.BackColor = _titleNormlColor;
            pl_content.BorderColor = this.BackColor;
            // The add-device sub-view hands back its own tag, which AddDeviceAction turns into a
            // slot index.
            _subAddDeviceItem.AddDeviceAction = AddDeviceAction;
            InitDeviceTitle();
            // A new tile starts in the "add device" state regardless of what the registry already
            // holds for the slot.
            AddAddDeviceItem();
            // The slot registry tells this tile of its slot's sheet and device, and the PF280's
            // state changes reach the tile its device is bound to.
            int index = tag - 1000;
            ExtremeSpeedClient client = ExtremeSpeedClient.GetInstance();
            // Sheet events go through the InspectionSheet setter, so binding shows the patient
            // view and unbinding falls back to the standby or add-device view.
            client.BindingInspectionSheetLister += (i, sheet) => { if (i == index) InspectionSheet = sheet; };
            client.UnBindingInspectionSheetLister += i => { if (i == index) InspectionSheet = null; };
            client.UnBindingDeviceLister += (i, device) => { if (i == index) UnBindingDeviceLister(i, device); };
            BtDeviceClient.GetInstance().lister.DeviceStateChange += device =>
            {
                // BeginInvoke needs a window handle, and the device is compared with the one bound
                // to this slot at the moment the event fires, so events for other slots' devices
                // are ignored.
                if (IsHandleCreated && device != null && client.GetDeviceByIndex(index) == device)
                {
                    BeginInvoke(new Action(() => DeviceStateChange(device)));
                }
            };
        }
        /// <summary>
        /// A device whose serial number arrives while this tile's device list is open, and that
        /// no other slot holds, is bound to this slot.
        /// </summary>
        private void DeviceSNReceivedWhileAdding(string deviceSN, PfmDevice device)
        {
            // Marshalled with BeginInvoke so the labels and panels are touched on the UI thread.
            BeginInvoke(new Action(() =>
            {
                int index = ExtremeSpeedClient.GetInstance().GetIndexByDeviceSn(deviceSN);
                // -1 means no slot holds this serial number; a match with this tile's own slot is
                // also accepted, so a reconnect rebinds here.
                if (index == -1 || index == int.Parse(this.Tag.ToString()) - 1000)
                {
                    DeviceDeviceSNReceived(device);
                }
            }));
        }
        /// <summary>
        /// 初始化标题
        /// </summary>
        private void InitDeviceTitle()
        {
            lbl_deviceType.Text = "请添加设备";
            lbl_deviceName.Text = ResourceCulture.GetString("qcDataListFormNoHistoryReportTitle");
        }
        /// <summary>
        /// 添加设备回调
        /// </summary>
        /// <param name="tag"></param>
        private void AddDeviceAction(int tag)
        {
            AlertEquipmentListForm _addDevice = new AlertEquipmentListForm();
            // The 2000 offset matches the one AddAddDeviceItem gives the add-device sub-view, e.g.
            // tag 2003 gives slot 3.
            _addDevice.Index = tag - 2000;
            _addDevice.Flag = 0;//极速
            _addDevice.DeviceConnectedLister = DeviceConnectedLister;
            _addDevice.DeviceDisConnectedLister = DeviceDisConnectedLister;
            // The handler is attached only while the modal dialog is open: ShowDialog blocks until
            // it closes, and the handler is removed right after.
            BtDeviceClient.GetInstance().lister.DeviceDeviceSNReceived += DeviceSNReceivedWhileAdding;
            _addDevice.ShowDialog();
            BtDeviceClient.GetInstance().lister.DeviceDeviceSNReceived -= DeviceSNReceivedWhileAdding;
        }
        /// <summary>
        /// 设备断开连接
        /// </summary>
        /// <param name="device"></param>
        private void DeviceDisConnectedLister(int tag, PfmDevice device)
        {
            // The title is reset first; then the slot's device binding is released in the
            // registry.
            InitDeviceTitle();
            ExtremeSpeedClient.GetInstance().UnBindingDevice(tag);
        }
        /// <summary>
        /// 解绑设备的回调
        /// </summary>
        public void UnBindingDeviceLister(int index , PfmDevice device)
        {
            // The device is disconnected before the view is rebuilt, so the title below reflects
            // its new state.
            if (device != null)
            {
                device.Disconnect();
            }

            // Without a sheet the tile returns to the "add device" state; with one the patient
            // view stays and only the title signals the loss.
            if (_inspectionSheet == null)
            {
                InitDeviceTitle();
                AddAddDeviceItem();
            }
            else
            {
                AddPatientItem(_inspectionSheet);
                if (device != null && device.DeviceState == (int)PF680DeviceState.DISCONNECTED)
                {
                    tpl_title.BackColor = _titleDisconnectedColor;
                    lbl_deviceType.Text = "【PF280】" + device.DeviceStateString;
                }
            }

        }
        private void DeviceConnectedLister(int tag, PfmDevice device)
        {
            //绑定设备
            ExtremeSpeedClient.GetInstance().BindingDevice(tag, device);
            // An empty serial number shows the resource fallback text instead of a blank label.
            if (string.IsNullOrEmpty(device.DeviceSN))
            {
                lbl_deviceName.Text = ResourceCulture.GetString("qcDataListFormNoHistoryReportTitle");
            }
            else
            {
                lbl_deviceName.Text = device.DeviceSN;
            }
            lbl_deviceType.Text = "【PF280】" + device.DeviceStateString;
        }
        /// <summary>
        /// 设备发送数据
        /// </summary>
        /// <param name="record"></param>
        /// <param name="device"></param>
        public void DeviceDataReceived(PfmDataRecord record, PfmDevice device)
        {
            // Data always goes to the patient sub-view, even when it is not the one shown in
            // pl_detail.
            _subPatientItem.DeviceDataReceived(record, device);
        }
        /// <summary>
        /// 设备连接状态
        /// </summary>
        public void DeviceDisconnected(PfmDevice device)
        {
            // Only writes to the console; the title and binding are updated through
            // DeviceStateChange instead.
            Console.WriteLine("设备断开 =========");
        }
        /// <summary>
        /// 设备SN
        /// </summary>
        public void DeviceDeviceSNReceived(PfmDevice device)
        {
            if (device != null && string.IsNullOrEmpty(device.DeviceSN))
            {
                lbl_deviceName.Text = ResourceCulture.GetString("qcDataListFormNoHistoryReportTitle");
            }
            else
            {
                lbl_deviceName.Text = device.DeviceSN;
            }
            int _deviceIndex = int.Parse(this.Tag.ToString()) - 1000;

            // Binds the device to this tile's slot before reading the slot's sheet, so the
            // registry and view agree.
            ExtremeSpeedClient.GetInstance().BindingDevice(_deviceIndex, device);
            lbl_deviceType.Text = "【PF280】" + device.DeviceStateString;
            // The sheet is taken from the registry rather than kept from before, so a sheet bound
            // while no device was present is picked up here.
            _inspectionSheet = ExtremeSpeedClient.GetInstance().GetInspectionSheetByIndex(_deviceIndex);
            if (_inspectionSheet == null)
            {
                AddNotPatientItem();
            }
            else
            {
                AddPatientItem(_inspectionSheet);
            }
            // Clears any orange disconnected colour left from an earlier loss of the device.
            tpl_title.BackColor = _titleNormlColor;
        }
        /// <summary >
        /// 设备状态发生改变时
        /// </summary >
        /// <param name = "device" ></param >
        public void DeviceStateChange(PfmDevice device)
        {
            if (device != null)
            {
                if (device.DeviceState == (int)PF680DeviceState.DISCONNECTED)
                {
                    tpl_title.BackColor = _titleDisconnectedColor;
                    int deviceIndex = int.Parse(this.Tag.ToString()) - 1000;
                    ExtremeSpeedClient client = ExtremeSpeedClient.GetInstance();
                    // A disconnected device is unbound from the slot; with no sheet the tile goes
                    // back to asking for a device, while a patient view stays in place.
                    client.UnBindingDevice(deviceIndex);
                    if (_inspectionSheet == null)
                    {
                        AddAddDeviceItem();
                    }
                }
                else
                {
                    tpl_title.BackColor = _titleNormlColor;
                }
                // Runs for both branches, so the state text always matches the latest state.
                lbl_deviceType.Text = "【PF280】" + device.DeviceStateString;
            }
            else
            {
                Tool.ToolManager.WriteLog("device is empty in the state of device state change");
            }

        }
        /// <summary>
        /// 无病人
        /// </summary>
        private void AddNotPatientItem()
        {
            // Clear removes the previously shown sub-view without disposing it, since the same
            // instance is added back later.
            pl_detail.Controls.Clear();
            _subNotPatientItem.Dock = DockStyle.Fill;
            // Tag is slot index plus 3000, e.g. slot 3 gives 3003.
            _subNotPatientItem.Tag = int.Parse(this.Tag.ToString()) - 1000 + 3000; //新增 3000～3999  
            pl_detail.Controls.Add(_subNotPatientItem);
        }

        /// <summary>
        /// 有病人
        /// </summary>
        private void AddPatientItem(InspectionSheetAPIModel inspectionSheet)
        {
            pl_detail.Controls.Clear();
            _subPatientItem.Dock = DockStyle.Fill;
            // Tag is slot index plus 4000, e.g. slot 3 gives 4003.
            _subPatientItem.Tag = (int.Parse(this.Tag.ToString()) - 1000) + 4000;
            //绑定检测单模型
            _subPatientItem.InspectionSheet = inspectionSheet;
            pl_detail.Controls.Add(_subPatientItem);
        }
        private void AddAddDeviceItem()
        {
            pl_detail.Controls.Clear();
            _subAddDeviceItem.Dock = DockStyle.Fill;
            // Tag is slot index plus 2000; AddDeviceAction subtracts 2000 from the tag it is given
            // to recover the slot.
            _subAddDeviceItem.Tag = (int.Parse(this.Tag.ToString()) - 1000) + 2000;  //新增

            pl_detail.Controls.Add(_subAddDeviceItem);
        }
        private void lbl_deviceName_Click(object sender, EventArgs e)
        {
            int _deviceIndex = int.Parse(this.Tag.ToString()) - 1000;
            PfmDevice _device = ExtremeSpeedClient.GetInstance().GetDeviceByIndex(_deviceIndex);
            // A connected device makes the label a disconnect prompt; otherwise it opens the
            // device list, like the add-device sub-view does.
            if (_device != null && _device.IsConnected())
            {
                AlertBaseOKForm _confirm = new AlertBaseOKForm();
                // The prompt names the device by serial number, or by device name when no serial
                // number has been received.
                _confirm.NormalError = "是否断开设备【" + (string.IsNullOrEmpty(_device.DeviceSN) ? _device.DeviceName : _device.DeviceSN) + "】？";
                _confirm.OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
                _confirm.OKButton.Click += new EventHandler(DisconnectedOKButton_Click);
                _confirm.ShowDialog();
            }
            else
            {
                AlertEquipmentListForm _addDevice = new AlertEquipmentListForm();
                // Unlike AddDeviceAction, the slot index is passed straight through, since it
                // comes from the tile's own tag.
                _addDevice.Index = _deviceIndex;
                _addDevice.Flag = 0;//极速
                _addDevice.DeviceDisConnectedLister = DeviceDisConnectedLister;
                _addDevice.DeviceConnectedLister = DeviceConnectedLister;
                BtDeviceClient.GetInstance().lister.DeviceDeviceSNReceived += DeviceSNReceivedWhileAdding;
                _addDevice.ShowDialog();
                BtDeviceClient.GetInstance().lister.DeviceDeviceSNReceived -= DeviceSNReceivedWhileAdding;
            }

        }
        /// <summary >
        /// 设备断开连接
        /// </summary >
        private void DisconnectedOKButton_Click(object sender, EventArgs e)
        {
            int _deviceIndex = int.Parse(this.Tag.ToString()) - 1000;
            // The device is looked up again when OK is pressed, in case the slot's binding changed
            // while the dialog was open.
            PfmDevice _device = ExtremeSpeedClient.GetInstance().GetDeviceByIndex(_deviceIndex);
            if (_device != null)
            {
                _device.Disconnect();
            }
        }

        /// <summary>
        /// Leaving the label restores the default cursor.
        /// </summary>
        private void lbl_deviceName_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void lbl_deviceName_MouseMove(object sender, MouseEventArgs e)
        {
            // The hand cursor marks the device name label as clickable.
            this.Cursor = Cursors.Hand;
        }
    }
}
