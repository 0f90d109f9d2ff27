/*
 * Shows a dialog that lists nearby Bluetooth devices whose names start with a fixed prefix, and
 * lets the user connect to or disconnect from one of them. On load it opens the serial port
 * through BtDeviceClient and, once that reports success, subscribes to the device listener and
 * runs a discovery scan that fills the model list and rebuilds one EquipmentItemControl row per
 * model. Callbacks from the device layer arrive on other threads, so each event has a pair of
 * overloads: the event-signature one posts to the object-state one, which runs on the captured UI
 * SynchronizationContext. A connect or disconnect blocks on a modal loading dialog until the
 * matching SN-received or disconnected callback closes it. Subscriptions made during
 * initialisation are removed on close or when the serial port closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BasicModule;
using PfmDevicesPool;
using BleController;
using System.Threading.Tasks;
using System.Threading;
using DetectionSystem.Views.Vendor.Forms;
using DetectionSystem.Properties;
using DetectionSystem.Control;
using Pfm680Driver;

namespace DetectionSystem.Views.Equipment
{
    public partial class AlertEquipmentListForm : AlertBaseForm
    {
        /// <summary>
        /// Passed unchanged as the first argument to DeviceConnectedLister and
        /// DeviceDisConnectedLister, so the owner can tell which slot the device belongs to.
        /// </summary>
        public int Index;
        /// <summary>
        /// When extreme speed is closed, 0 makes EquipmentModelList show only unconnected models
        /// and any other value shows only connected ones; it has no effect otherwise.
        /// </summary>
        public int Flag=0;
        /// <summary>
        /// Called from the UI-thread connected/disconnected handlers, only while extreme speed is
        /// closed and a listener has been assigned.
        /// </summary>
        public delegate void DeviceConnectedHandler(int index,PfmDevice device);
        public delegate void DeviceDisConnectedHandler(int tag,PfmDevice device);
        public DeviceConnectedHandler DeviceConnectedLister;
        public DeviceDisConnectedHandler DeviceDisConnectedLister;
        /// <summary>
        /// Records the last serial-port init result; flashButton_Click uses it to choose between
        /// re-initialising the port and starting a scan.
        /// </summary>
        bool isSuccess = false;
        /// <summary>
        /// Captured in the constructor and used by every Post call, so the form must be constructed
        /// on the UI thread for posted handlers to run there.
        /// </summary>
        private SynchronizationContext mSycContext;
        private List<EquipmentItemControl> EquipmentList = new List<EquipmentItemControl>();
        private LoadingForm loadingForm;
        /// <summary>
        /// Returns a live instance, creating a new one when none exists or the previous one was
        /// disposed after closing, so ShowDialog can be called again on each connect or disconnect.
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
                // Evaluates to 15000 and is reassigned on every access.
                loadingForm.Interval = 150000/10;
                return loadingForm;
            }
        }
        private List<BtDeviceClient.EquipmentModel> _equipmentModelList;
        /// <summary>
        /// The getter never returns null and creates the backing list on first use. With extreme
        /// speed closed it returns a new filtered list, so adding to or clearing the result does
        /// not change the backing list; otherwise it returns the backing list itself. Row indexes
        /// used across the form are positions in this view.
        /// </summary>
        private List<BtDeviceClient.EquipmentModel> EquipmentModelList
        {
            get
            {
                if (_equipmentModelList == null)
                {
                    _equipmentModelList = new List<BtDeviceClient.EquipmentModel>();
                }

                // Example: with the backing list holding A(connected) and B(unconnected) and Flag
                // 0, the view is [B], so row 0 means B.
                List<BtDeviceClient.EquipmentModel> tempModels = new List<BtDeviceClient.EquipmentModel>();
                if (FormGlobalAttributes.ExtremeSpeedEnum == FormGlobalAttributes.ExtremeSpeed.ExtremeSpeedClosed)
                {
                    if (Flag == 0)
                    {
                        tempModels = _equipmentModelList.Where(item => !item.IsConnected).ToList();
                    }
                    else
                    {
                        tempModels = _equipmentModelList.Where(item => item.IsConnected).ToList();
                    }
                }
                else
                {
                    // Same instance as the field, so changes made through the view affect the
                    // stored list here.
                    tempModels = _equipmentModelList;
                }

                return tempModels;
            }
            set
            {
                _equipmentModelList = value;
            }
        }


        /// <summary>
        /// Looked up through the BtDeviceClient singleton on each access rather than cached.
        /// </summary>
        private BtDeviceManager mBtDeviceManager
        {
            get
            {
                return BtDeviceClient.GetInstance().BtDeviceManager;
            }
        }

        /// <summary>
        /// Designer layout runs first so the controls exist before their sizes are read below.
        /// </summary>
        public AlertEquipmentListForm()
        {
            InitializeComponent();
            // Disables the pool's automatic connection, leaving connections to the user's choice
            // in this list.
            Pfm680DevicePool.GetInstance().AutoConnect = false;
            Title = ResourceCulture.GetString("deviceListFormDeviceListTitle");
            // Must run on the UI thread; after InitializeComponent this is the Windows Forms
            // context that Post uses to return to the UI thread.
            mSycContext = SynchronizationContext.Current;
            this.FormClosed += new FormClosedEventHandler(AlertEquipmentListForm_FormClosed);

            // Narrows the designer's full-width button and recentres it in the bottom panel.
            flashButton.Width = 120;
            flashButton.Font = ResourceCulture.GetFont(10.5f);
            // With the designer sizes, x = (579 - 120) * 0.5 = 229 after truncation and y = (50 -
            // 30) * 0.5 = 10.
            int x = (int)((panel1.Width - flashButton.Width) * 0.5);
            int y = (int)((panel1.Height - flashButton.Height) * 0.5);
            flashButton.Location = new Point(x, y);

        }

        /// <summary>
        /// Undoes everything SerialPortInitLister and StartDiscover subscribed, so the singleton
        /// client no longer calls into a closed form.
        /// </summary>
        private void AlertEquipmentListForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (mBtDeviceManager != null)
            {
                mBtDeviceManager.CancelDiscovery();
            }
            // Removing a handler that was never added is a no-op, so this is harmless when init
            // failed and nothing was subscribed.
            BtDeviceClient.GetInstance().lister.DeviceDisconnected -= this.DeviceDisconnected;
            BtDeviceClient.GetInstance().lister.DeviceConnected -= this.DeviceConnected;
            BtDeviceClient.GetInstance().lister.DeviceStateChange -= this.DeviceStateChange;
            BtDeviceClient.GetInstance().lister.DeviceDeviceSNReceived -= this.DeviceDeviceSNReceived;
            BtDeviceClient.GetInstance().lister.DevicesListChanged -= this.DevicesListChanged;
            // Sets the pool's listener to the client's listener object, the same assignment made
            // on successful init.
            PfmDevicesPool.PfmDevicesPool.GetInstance().Listener = BtDeviceClient.GetInstance().lister;
            BtDeviceClient.SerialPortClosedCallback -= this.SerialPortClosedCallback;

            mBtDeviceManager.DeviceDiscovered -= DeviceDiscovered;
            mBtDeviceManager.DiscoveryFinished -= DiscoveryFinished;

            BtDeviceClient.SerialPortInitLister -= this.SerialPortInitLister;
        }

        /// <summary>
        /// Starts the serial-port init or scan as soon as the form is shown, exactly as a click on
        /// the refresh button would.
        /// </summary>
        private void AlertEquipmentListForm_Load(object sender, EventArgs e)
        {
            flashButton_Click(null, null);
        }

        /// <summary>
        /// Handles the connect/disconnect button of a row; the button's caption decides which
        /// action runs.
        /// </summary>
        private void operateButton_Click(object sender, EventArgs e)
        {
            contentPanel.Select();

            Button button = sender as Button;
            // The row button's Tag is 1000 + row, set in ReloadDataGridView; a Tag of 1002 gives
            // row 2.
            int row = int.Parse(button.Tag.ToString())-1000;
            // A caption equal to the connect resource string means a connect request; any other
            // caption is treated as a disconnect.
            if (button.Text == ResourceCulture.GetString("deviceListFormConnectTitle"))
            {
                // With extreme speed closed only one device is kept connected, so the current one
                // is disconnected before the new connect.
                if (FormGlobalAttributes.ExtremeSpeedEnum == FormGlobalAttributes.ExtremeSpeed.ExtremeSpeedClosed)
                {
                    //先把之前连接的设备断开
                    if (BtDeviceClient.GetInstance().CurrentEquipment != null)
                    {
                        BtDeviceClient.GetInstance().CurrentEquipment.PfmDevice.Disconnect();
                    }
                    // Checked after the disconnect, whose callbacks can change which models the
                    // filtered view contains, so the row may no longer be in range.
                    if (row >= EquipmentModelList.Count)
                    {
                        AlertBaseOKForm resultForm = new AlertBaseOKForm();
                        resultForm.NormalNoBtnError = ResourceCulture.GetString("loginFormLoginErrorTypeSystemError");
                        resultForm.ShowDialog();
                        return;
                    }
                }

                // The view is read again here, so the row refers to the list as it is at this
                // moment.
                BtDeviceClient.EquipmentModel equipmentModel = EquipmentModelList[row];
                object pfmDevice = ConnectDevice(equipmentModel.Device);
                // Modal: blocks here until DeviceDeviceSNReceived or DeviceDisconnected closes the
                // loading form. It is shown before the result is checked, so a failure message
                // appears only after the dialog returns.
                LoadingForm.ShowDialog();
                // On success the pool's device is attached to the model so it can be disconnected
                // later through the same model.
                if (pfmDevice != null)
                {
                    equipmentModel.PfmDevice = (PfmDevice)pfmDevice;
                }
                else
                {
                    LoadingForm.Close();
                    AlertBaseOKForm resultForm = new AlertBaseOKForm();
                    resultForm.NormalNoBtnError = ResourceCulture.GetString("mainFormDeviceTitle") + ":" + equipmentModel.Device.ToString() + " " + ResourceCulture.GetString("mainFormConnectFailTitle"); 
                    resultForm.ShowDialog();
                }

            }
            else
            {
                // Uses the PfmDevice attached during connect; the loading dialog then waits for
                // DeviceDisconnected to close it.
                BtDeviceClient.EquipmentModel equipmentModel = EquipmentModelList[row];
                equipmentModel.PfmDevice.Disconnect();
                LoadingForm.ShowDialog();
            }
        }

        #region 获取发卡机数据

        /// <summary>
        /// Greys out and disables the button while work is in progress; InitComFinish or
        /// DiscoveryFinished restore it.
        /// </summary>
        private void flashButton_Click(object sender, EventArgs e)
        {
            contentPanel.Select();
            // Gives visual feedback that a refresh is running before the slow init or scan begins.
            flashButton.BackColor = CommonColor.ButtonColorWithBreathDarkGray;
            flashButton.Enabled = false;
            flashButton.Text = ResourceCulture.GetString("deviceListFormFreshTitle")+"...";
            // Without a successful init the port is opened first, and SerialPortInitLister later
            // re-enters this method to start the scan.
            if (isSuccess == false)
            {
                System.Console.WriteLine("======" + BtDeviceClient.SerialPortInitLister?.GetInvocationList().Length);
                // Removing before adding keeps exactly one subscription even when the button is
                // clicked repeatedly.
                BtDeviceClient.SerialPortInitLister -= this.SerialPortInitLister;
                BtDeviceClient.SerialPortInitLister += this.SerialPortInitLister;
                BtDeviceClient.InitCom();
            }
            else
            {
                StartDiscover();
            }
        }

        /// <summary>
        /// Init callback from BtDeviceClient, possibly on a background thread; UI work is deferred
        /// through Post.
        /// </summary>
        private void SerialPortInitLister(bool isSuccess)
        {
            this.isSuccess = isSuccess;
            if (isSuccess)//成功
            {
                // These device events are subscribed only after a successful init and removed
                // again in SerialPortClosedCallback and on form close.
                BtDeviceClient.SerialPortClosedCallback += this.SerialPortClosedCallback;
                BtDeviceClient.GetInstance().lister.DeviceDisconnected += this.DeviceDisconnected;
                BtDeviceClient.GetInstance().lister.DeviceConnected += this.DeviceConnected;
                BtDeviceClient.GetInstance().lister.DeviceStateChange += this.DeviceStateChange;
                BtDeviceClient.GetInstance().lister.DeviceDeviceSNReceived += this.DeviceDeviceSNReceived;
                BtDeviceClient.GetInstance().lister.DevicesListChanged += this.DevicesListChanged;
                PfmDevicesPool.PfmDevicesPool.GetInstance().Listener = BtDeviceClient.GetInstance().lister;
                // Re-enters flashButton_Click on the UI thread; isSuccess is now true, so that
                // call goes straight to StartDiscover.
                mSycContext.Post(FlashButton, null);
            }
            else//失败
            {
                // A failed init takes the same cleanup and error-view path as a port that has
                // closed.
                this.SerialPortClosedCallback();
            }
        }

        private void FlashButton(object state)
        {
            flashButton_Click(null, null);
        }

        /// <summary>
        /// Runs when the serial port closes or init fails: removes the device subscriptions and
        /// then resets the UI on the UI thread.
        /// </summary>
        private void SerialPortClosedCallback()
        {
            BtDeviceClient.GetInstance().lister.DeviceDisconnected -= this.DeviceDisconnected;
            BtDeviceClient.GetInstance().lister.DeviceConnected -= this.DeviceConnected;
            BtDeviceClient.GetInstance().lister.DeviceStateChange -= this.DeviceStateChange;
            BtDeviceClient.GetInstance().lister.DeviceDeviceSNReceived -= this.DeviceDeviceSNReceived;
            BtDeviceClient.GetInstance().lister.DevicesListChanged -= this.DevicesListChanged;
            PfmDevicesPool.PfmDevicesPool.GetInstance().Listener = BtDeviceClient.GetInstance().lister;
            BtDeviceClient.SerialPortClosedCallback -= this.SerialPortClosedCallback;

            // Post takes a SendOrPostCallback, so this selects the object-state overload rather
            // than recursing into this method.
            mSycContext.Post(SerialPortClosedCallback, null);
            mSycContext.Post(InitComFinish, null);
        }

        /// <summary>
        /// Clearing isSuccess makes the next refresh click re-open the port instead of scanning.
        /// </summary>
        private void SerialPortClosedCallback(object state)
        {
            isSuccess = false;
            AddEmptyComView();
        }


        /// <summary>
        /// Discovery results arrive through DeviceDiscovered and DiscoveryFinished, which
        /// StartDiscover subscribes before calling this.
        /// </summary>
        public void StartDiscoveryDevice()
        {
            System.Console.WriteLine("Discovery Device...");                                        
            mBtDeviceManager.StartDiscovery();
        }

        public void CancelDiscoveryDevice()
        {
            System.Console.WriteLine("Cancel Discovery...");
            mBtDeviceManager.CancelDiscovery();
        }

        /// <summary>
        /// Returns the pool's PfmDevice for the device when the pool reports a successful connect;
        /// every other path returns null.
        /// </summary>
        private object ConnectDevice(BtDevice device)
        {
            // Stops any running scan before connecting.
            CancelDiscoveryDevice();
            try
            {
                bool result = PfmDevicesPool.PfmDevicesPool.GetInstance().Connect(device);

                if (!result)
                {
                    return null;
                }

                System.Console.WriteLine("========="+result);
                return PfmDevicesPool.PfmDevicesPool.GetInstance().GetPfmDevice(device);
            }
            catch (FormatException)
            {
            }

            // Both outcomes of this check return null, so a swallowed FormatException always ends
            // as a failed connect.
            if (!mBtDeviceManager.IsPortOpen())
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Forwards the list-changed event to the UI thread, where the object-state overload does
        /// nothing.
        /// </summary>
        private void DevicesListChanged()
        {
            mSycContext.Post(DevicesListChanged, null);
        }

        private void DevicesListChanged(object state)
        {
        }

        /// <summary>
        /// The serial number string is not passed on; the UI-thread handler reads it from the
        /// device's DeviceSN.
        /// </summary>
        private void DeviceDeviceSNReceived(string deviceSN, PfmDevice device)
        {
            mSycContext.Post(this.DeviceDeviceSNReceived, device);
        }

        /// <summary>
        /// Completes a connect: marks the row as linked, closes the loading dialog and, with
        /// extreme speed closed, closes this form.
        /// </summary>
        private void DeviceDeviceSNReceived(object state)
        {

            // Cleared first and set again only when the device is found in the current view, so an
            // unmatched device leaves no current equipment.
            BtDeviceClient.GetInstance().CurrentEquipment = null;
            PfmDevicesPool.PfmDevice pfmDevice = (PfmDevicesPool.PfmDevice)state;
            EditLinkStateUI(pfmDevice, true);
            System.Console.WriteLine("======连接成功");
            LoadingForm.Close();
            // A device not found in the view still had its link state applied and the loading
            // dialog closed before this return.
            int row = GetRowIndex(pfmDevice);
            if (row < 0)
            {
                return;
            }
     
            // Row controls carry Tag 10000 + row; row 1 gives 10001.
            int tag = (10000 + row);
            EquipmentItemControl itemControl = ControlWithTag(tag.ToString());
            itemControl.EquipmentName = pfmDevice.DeviceSN;
            BtDeviceClient.EquipmentModel equipmentModel = EquipmentModelList[row];
            BtDeviceClient.GetInstance().CurrentEquipment = equipmentModel;
            // With extreme speed closed the list closes after a successful connect.
            if (FormGlobalAttributes.ExtremeSpeedEnum == FormGlobalAttributes.ExtremeSpeed.ExtremeSpeedClosed)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Posts the state change to the UI thread, where the handler only casts the device.
        /// </summary>
        private void DeviceStateChange(PfmDevicesPool.PfmDevice device)
        {
            mSycContext.Post(this.DeviceStateChange, device);
        }

        private void DeviceStateChange(object state)
        {
            PfmDevicesPool.PfmDevice pfmDevice = (PfmDevicesPool.PfmDevice)state;
        }

        private void DeviceConnected(PfmDevicesPool.PfmDevice device)
        {
            mSycContext.Post(this.DeviceConnected, device);
        }

        /// <summary>
        /// Runs on the UI thread and only forwards the connect to the owner's listener.
        /// </summary>
        private void DeviceConnected(object state)
        {
            PfmDevicesPool.PfmDevice pfmDevice = (PfmDevicesPool.PfmDevice)state;
            // In the other extreme speed mode the owner is not notified of connects.
            if (FormGlobalAttributes.ExtremeSpeedEnum == FormGlobalAttributes.ExtremeSpeed.ExtremeSpeedClosed&&this.DeviceConnectedLister!=null)
            {
                this.DeviceConnectedLister(Index,pfmDevice);
            }
        }

        private void DeviceDisconnected(PfmDevicesPool.PfmDevice device)
        {
            mSycContext.Post(this.DeviceDisconnected, device);
        }

        /// <summary>
        /// Marks every row as unlinked, closes any loading dialog and tells the user which device
        /// disconnected.
        /// </summary>
        private void DeviceDisconnected(object state)
        {
            PfmDevicesPool.PfmDevice pfmDevice = (PfmDevicesPool.PfmDevice)state;
            EditLinkStateUI(pfmDevice, false);
            LoadingForm.Close();
            System.Console.WriteLine("======断开连接成功");
            // Skips the message while another AlertBaseOKForm is already shown.
            if (AlertBaseOKForm.isShow == false)
            {
                // Prefers the serial number and falls back to the Bluetooth device's text when no
                // serial number has been received.
                string name = String.IsNullOrEmpty(pfmDevice.DeviceSN) ? pfmDevice.BtDevice.ToString() : pfmDevice.DeviceSN;
                AlertBaseOKForm resultForm = new AlertBaseOKForm();
                resultForm.NormalNoBtnError = ResourceCulture.GetString("mainFormDeviceTitle") + ":" + name + " " + ResourceCulture.GetString("mainFormHasDisconnectedTitle");
                resultForm.ShowDialog();
            }

            // The owner is notified in the same mode as for connects.
            if (FormGlobalAttributes.ExtremeSpeedEnum == FormGlobalAttributes.ExtremeSpeed.ExtremeSpeedClosed && this.DeviceDisConnectedLister != null)
            {
                this.DeviceDisConnectedLister(Index,pfmDevice);
            }
        }
        #endregion

        /// <summary>
        /// Resets the model list, subscribes the discovery events once, adds already-connected
        /// devices and starts scanning.
        /// </summary>
        private void StartDiscover()
        {
            EquipmentList.Clear();
            // The field is cleared directly because, with extreme speed closed, the view below is
            // only a filtered copy.
            if (_equipmentModelList != null)
            {
                _equipmentModelList.Clear();
            }
            // Besides clearing the view, this getter call creates the backing list when it is
            // still null, which DeviceDiscovered and DisconnectDevice rely on when adding to the
            // field.
            EquipmentModelList.Clear();

            if (isSuccess)
            {
                // Removing and then adding keeps exactly one subscription of each handler across
                // repeated refreshes.
                if (mBtDeviceManager.DeviceDiscovered != null)
                {
                    mBtDeviceManager.DeviceDiscovered -= DeviceDiscovered;
                    mBtDeviceManager.DiscoveryFinished -= DiscoveryFinished;
                }
                mBtDeviceManager.DeviceDiscovered += DeviceDiscovered;
                mBtDeviceManager.DiscoveryFinished += DiscoveryFinished;

                // Adds models for pool devices that are already connected before the scan reports
                // new ones.
                DisconnectDevice();

                // Hands the same manager to BluetoothGatt before discovery starts.
                BluetoothGatt.BtDeviceManager = mBtDeviceManager;
                StartDiscoveryDevice();
            }
            else//显示串口错误
            {
                // Shows the port error view and, after a 2000 ms pause on a background task, posts
                // InitComFinish so the button becomes usable again.
                AddEmptyComView();
                Action emptyBlock = () => {
                    Thread.Sleep(2000);
                    mSycContext.Post(InitComFinish, null);    
                };
                Task task = new Task(emptyBlock);
                task.Start();              
            }
        }

        /// <summary>
        /// Restores the refresh button's colour, enabled state and caption; used after port errors.
        /// </summary>
        private void InitComFinish(object state)
        {
            flashButton.BackColor = CommonColor.MainColorWithJaldeVexBlue;
            flashButton.Enabled = true;
            flashButton.Text = ResourceCulture.GetString("envParameCaliFormReshTitle");
        }

        #region 页面显示处理
        /// <summary>
        /// 编辑连接状态，ui显示
        /// </summary>
        /// <param name="pfmDevice"></param>
        private void EditLinkStateUI(PfmDevice pfmDevice, bool state)
        {
            // Locates the device's row in the current view; devices not listed leave the UI
            // unchanged.
            int row = GetRowIndex(pfmDevice);
            if (row < 0)
            {
                return;
            }
            // Matches the Tag set on each row control in ReloadDataGridView.
            int tag = (10000+row);
            // When connected, the matching row shows as linked and all others as unable to link,
            // and the model becomes the current equipment.
            if (state)
            {
                BtDeviceClient.EquipmentModel equipmentModel = EquipmentModelList[row];
                BtDeviceClient.GetInstance().CurrentEquipment = equipmentModel;

                foreach (System.Windows.Forms.Control control in contentPanel.Controls)
                {
                    if (control is EquipmentItemControl)
                    {
                        EquipmentItemControl item = (EquipmentItemControl)control;
                        if (int.Parse(item.Tag.ToString()) != tag)
                        {
                            item.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateCannotLink;
                        }
                        else
                        {
                            item.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateHasLink;
                        }
                    }
                }
            }
            else
            {
               
                  // On disconnect every row returns to unlinked, and the model at the device's row
                  // is marked not connected.
                  foreach (System.Windows.Forms.Control control in contentPanel.Controls)
                    {
                        if (control is EquipmentItemControl)
                        {
                            EquipmentItemControl item = (EquipmentItemControl)control;
                          
                                item.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateUnLink;
                           // Set once for each row control, always on the same model.
                           BtDeviceClient.EquipmentModel  equipmentModel = EquipmentModelList[row];
                            equipmentModel.IsConnected = false;
                        }
                    }
            }
        }

        /// <summary>
        /// Returns the position in EquipmentModelList of the first model whose device text matches
        /// the device's Bluetooth device text, or -1.
        /// </summary>
        private int GetRowIndex(PfmDevice pfmDevice)
        {
            // Devices are matched by their ToString text, not by reference.
            var results = EquipmentModelList.Where(result => result.Device.ToString() == pfmDevice.BtDevice.ToString());
            List<BtDeviceClient.EquipmentModel> resultList = results.ToList();
            if (resultList.Count > 0)
            {
                return EquipmentModelList.IndexOf(resultList[0]);
            }

            return -1;
        }
        #endregion

        #region ble search recall

        /// <summary>
        /// Discovery callback; posts to the UI thread because it updates the model list and the
        /// rows.
        /// </summary>
        private void DeviceDiscovered(BleController.BtDevice device)
        {
            mSycContext.Post(this.DeviceDiscovered, device);
        }

        private void DiscoveryFinished()
        {
            System.Console.WriteLine("Device Discovery Finished");
            mSycContext.Post(DiscoveryFinished, null);
        }

        /// <summary>
        /// Ends a scan: shows the empty view when nothing is listed and restores the refresh
        /// button.
        /// </summary>
        private void DiscoveryFinished(object state)
        {
            // When a scan finds nothing, ReloadDataGridView shows the empty-list view instead of
            // leaving the panel as it was.
            if (EquipmentModelList.Count == 0)
            {
                ReloadDataGridView();
            }
            flashButton.BackColor = CommonColor.MainColorWithJaldeVexBlue;
            flashButton.Enabled = true;
            flashButton.Text = ResourceCulture.GetString("envParameCaliFormReshTitle");
        }

        // 搜索到一个设备
        private void DeviceDiscovered(object state)
        {
            // Handles one found device: unnamed devices are only logged, and named devices whose
            // name has the fixed prefix are added or replaced in the list.
            BleController.BtDevice device = state as BtDevice;

            // Unnamed devices are logged as their first six address bytes in hex and are not
            // listed.
            if (device.Name == null || device.Name.Length == 0)
            {
                byte[] add = device.Address;

                System.Console.Write("search device: ");
                for (int i = 0; i < 6; i++)
                {
                    System.Console.Write(String.Format("{0:X2} ", add[i]));
                }
                System.Console.WriteLine();
            }
            else
            {
                System.Console.WriteLine("search device: " + device.Name);
                // Only names with this prefix become models; other named devices still trigger the
                // reload below.
                if (device.Name.StartsWith("prinoRiaPF"))
                {
                    byte[] add = device.Address;
                    BtDeviceClient.EquipmentModel model = new BtDeviceClient.EquipmentModel(device);
                    // A device already listed is removed and the new model appended, so a repeated
                    // discovery moves it to the end with a fresh model.
                    int index = ContaineEquipment(model);
                    if (index < 0)
                    {
                        _equipmentModelList.Add(model);
                    }
                    else
                    {
                        // The index comes from the view, and the model at that position in the
                        // view is the one removed from the backing list.
                        _equipmentModelList.Remove(EquipmentModelList[index]);
                        _equipmentModelList.Add(model);
                    }
                }
                // Assigns the backing list to itself; the reload then rebuilds every row from the
                // view.
                EquipmentModelList = _equipmentModelList;
                ReloadDataGridView();
            }
        }

        #endregion

        #region 自动连接

        /// <summary>
        /// Adds models for pool devices that are already connected, so they appear in the list
        /// before any discovery results arrive.
        /// </summary>
        private void DisconnectDevice()
        {
            PfmDevice[] pfmDeviceList = PfmDevicesPool.PfmDevicesPool.GetInstance().GetPfmDevices();
            List<PfmDevice> connectDevices = new List<PfmDevice>();
            // Collects only the pool devices that currently report themselves as connected.
            foreach (PfmDevice pfmDevice in pfmDeviceList)
            {
                if (pfmDevice.IsConnected())
                {
                    connectDevices.Add(pfmDevice);
                }
            }
            if (connectDevices.Count == 0)
            {
                System.Console.WriteLine("No Connected Bluetooth Devices!");
            }
            else
            {
                for (int i = 0; i < connectDevices.Count; i++)
                {
                    PfmDevice pfmDevice = connectDevices[i];
                    // Only devices whose Bluetooth text starts with the same prefix used in
                    // discovery are listed.
                    if (pfmDevice.BtDevice != null && pfmDevice.BtDevice.ToString().StartsWith("prinoRiaPF"))
                    {
                        BtDeviceClient.EquipmentModel model = new BtDeviceClient.EquipmentModel(pfmDevice.BtDevice);
                        // Skipped unless the device reports connected and a current equipment with
                        // a device exists.
                        if (!model.Device.IsConnected || BtDeviceClient.GetInstance().CurrentEquipment == null || BtDeviceClient.GetInstance().CurrentEquipment.Device == null)
                        {
                            continue;
                        }

                        // Only the device matching the current equipment is marked connected,
                        // which makes the other rows show as unable to link.
                        if (model.Device.ToString() == BtDeviceClient.GetInstance().CurrentEquipment.Device.ToString())
                        {
                            model.IsConnected = true;
                        }

                        int index = ContaineEquipment(model);
                        if (index < 0)
                        {
                            _equipmentModelList.Add(model);
                        }
                        else
                        {
                            _equipmentModelList.Remove(EquipmentModelList[index]);
                            _equipmentModelList.Add(model);
                        }
                    }
                    EquipmentModelList = _equipmentModelList;
                }
                // Rows are rebuilt once after the loop, and only when at least one device was
                // connected.
                ReloadDataGridView();
            }
        }
        #endregion

        #region 添加空视图

        /// <summary>
        /// Fills the panel with a borderless child form showing a warning icon and the empty-list
        /// message.
        /// </summary>
        private void AddEmptyView()
        {
            contentPanel.Controls.Clear();
            EmptyEquipmentForm emptyForm = new EmptyEquipmentForm();
            emptyForm.TopLevel = false;
            emptyForm.FormBorderStyle = FormBorderStyle.None;
            emptyForm.Dock = DockStyle.Fill;
            emptyForm.contentLabel.Text = ResourceCulture.GetString("deviceListForm280NotOpenTitle");
            emptyForm.iconPicture.Image = Resources.caveat_red;
            contentPanel.Controls.Add(emptyForm);
            emptyForm.Show();
        }

        /// <summary>
        /// Same layout as AddEmptyView, but with the message for a serial port that could not be
        /// used.
        /// </summary>
        private void AddEmptyComView()
        {
            contentPanel.Controls.Clear();
            EmptyEquipmentForm emptyForm = new EmptyEquipmentForm();
            emptyForm.TopLevel = false;
            emptyForm.FormBorderStyle = FormBorderStyle.None;
            emptyForm.Dock = DockStyle.Fill;
            emptyForm.contentLabel.Text = ResourceCulture.GetString("deviceListFormBleNotInsertTitle");
            emptyForm.iconPicture.Image = Resources.caveat_red;
            contentPanel.Controls.Add(emptyForm);
            emptyForm.Show();
        }

        #endregion

        #region 
        /// <summary>
        /// Replaces every row with new controls built from the current view; an empty view shows
        /// the empty-list panel instead.
        /// </summary>
        private void ReloadDataGridView()
        {
            contentPanel.Controls.Clear();

            // With extreme speed closed and Flag 0, connected devices are filtered out, so the
            // view can be empty even when devices were found.
            if (EquipmentModelList.Count == 0)
            {
                AddEmptyView();
            }
            else
            {
                if (FormGlobalAttributes.ExtremeSpeedEnum == FormGlobalAttributes.ExtremeSpeed.ExtremeSpeedClosed)
                {
                    // If any listed model is connected, every other row is shown as unable to
                    // link.
                    bool isConnect = EquipmentModelList.Where(item => item.IsConnected).ToList().Count > 0;
                    for (int i = 0; i < EquipmentModelList.Count; i++)
                    {
                        BtDeviceClient.EquipmentModel equipmentModel = EquipmentModelList[i];

                        EquipmentItemControl equipmentItemControl = new EquipmentItemControl();
                        // Row i gets Tag 10000 + i and its button 1000 + i; the other handlers
                        // turn these tags back into row indexes.
                        equipmentItemControl.Tag = (10000 + i);
                        equipmentItemControl.EquipmentName = String.IsNullOrEmpty(equipmentModel.DeviceSN) ? equipmentModel.Device.ToString() : equipmentModel.DeviceSN;
                        equipmentItemControl.EquipmentLinkState = equipmentModel.IsConnected ? EquipmentItemControl.EquipmentState.EquipmentStateHasLink : (isConnect ? EquipmentItemControl.EquipmentState.EquipmentStateCannotLink : EquipmentItemControl.EquipmentState.EquipmentStateUnLink);
                        // Rows are 50 px high and stacked by index, so row 3 sits at y = 150.
                        equipmentItemControl.Size = new System.Drawing.Size(contentPanel.Width - 20, 50);
                        equipmentItemControl.Location = new System.Drawing.Point(0, i * 50);
                        equipmentItemControl.Margin = new System.Windows.Forms.Padding(0,0,0,0);
                        equipmentItemControl.operateButton.Tag = (1000 + i);
                        equipmentItemControl.operateButton.Click += new EventHandler(operateButton_Click);
                        contentPanel.Controls.Add(equipmentItemControl);
                    }
                }
                else
                {
                    // In the other mode several rows can be linked, and each row's state comes
                    // from its own device.
                    for (int i = 0; i < EquipmentModelList.Count; i++)
                    {
                        BtDeviceClient.EquipmentModel equipmentModel = EquipmentModelList[i];
                        bool isConnectModel = false;
                        // A row counts as connected only when a PfmDevice is attached and reports
                        // connected now.
                        if (equipmentModel.PfmDevice != null && equipmentModel.PfmDevice.IsConnected())
                        {
                            isConnectModel = true;
                        }
                        EquipmentItemControl equipmentItemControl = new EquipmentItemControl();
                        equipmentItemControl.Tag = (10000 + i);
                        equipmentItemControl.EquipmentName = String.IsNullOrEmpty(equipmentModel.DeviceSN) ? equipmentModel.Device.ToString() : equipmentModel.DeviceSN;
                        equipmentItemControl.EquipmentLinkState = isConnectModel ? EquipmentItemControl.EquipmentState.EquipmentStateHasLink : EquipmentItemControl.EquipmentState.EquipmentStateUnLink;
                        equipmentItemControl.Size = new System.Drawing.Size(contentPanel.Width - 20, 50);
                        equipmentItemControl.Location = new System.Drawing.Point(0,i*50);
                        equipmentItemControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                        equipmentItemControl.operateButton.Tag = (1000 + i);
                        equipmentItemControl.operateButton.Click += new EventHandler(operateButton_Click);
                        contentPanel.Controls.Add(equipmentItemControl);
                    }
                }
               
            }

        }

        /// <summary>
        /// Returns the first position in EquipmentModelList whose device text matches the model's,
        /// or -1 when none does.
        /// </summary>
        private int ContaineEquipment(BtDeviceClient.EquipmentModel model)
        {
            for (int i = 0; i < EquipmentModelList.Count; i++)
            {
                BtDeviceClient.EquipmentModel item = EquipmentModelList[i];
                if (item.Device.ToString() == model.Device.ToString())
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the row control whose Tag text equals the given string, or null when none
        /// matches.
        /// </summary>
        private EquipmentItemControl ControlWithTag(string tag)
        {
            foreach (System.Windows.Forms.Control control in contentPanel.Controls)
            {
                if (control is EquipmentItemControl && control.Tag.ToString() == tag)
                {
                    EquipmentItemControl itemControl = (EquipmentItemControl)control;
                    return itemControl;
                }
            }
            return null;
        }

        #endregion
    }
}
