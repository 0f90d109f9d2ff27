/*
 * Shows the hotspot's 680 devices in a dialog, one row per device, and lets the user connect or
 * disconnect a device and start a new search. The device list comes from the Pfm680DeviceListenter
 * singleton, and hotspot state comes from the Pfm680DevicePool singleton. The handlers are
 * subscribed in Load and removed in FormClosing. Each listener event is handled in two steps. The
 * typed overload packs its arguments and posts them through the SynchronizationContext captured in
 * the constructor, and the object overload then updates the rows on that context.
 * _pfm680DeviceList and contentPanel.Controls are kept parallel by index: row i has Tag 1000+i,
 * and _selectedIndex names the row whose button was last pressed.
 */
using BasicModule;
using DetectionSystem.Control;
using DetectionSystem.Views.Equipment;
using DetectionSystem.Views.Vendor.Forms;
using Pfm680Driver;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;

namespace DetectionSystem.Views.Equipment
{
    /// <summary>
    /// 680设备列表窗体
    /// </summary>
    public class Alert680DeviceListForm : AlertBaseForm
    {
        /// <summary>
        /// 通讯上下文
        /// </summary>
        private SynchronizationContext mSycContext;

        /// <summary>
        /// 鉴权错误描述
        /// </summary>
        private String _errorStr;

        /// <summary>
        /// 热点启用状态
        /// </summary>
        private Boolean _success;

        /// <summary>
        /// 管理界面上的联网设备
        /// </summary>
        private List<Pfm680Device> _pfm680DeviceList = new List<Pfm680Device>();

        /// <summary>
        /// Index into _pfm680DeviceList of the row whose button was last pressed, or -1 for none.
        /// OperateButtonAction sets it. The connect-failed and disconnected handlers reset it, and
        /// Pfm680DeviceConnected uses it to decide which row shows as linked.
        /// </summary>
        private int _selectedIndex = -1;

        private LoadingForm loadingForm;

        /// <summary>
        /// Creates the loading dialog on first use and creates a new one if the old one has been
        /// disposed. Interval is set to 3500 on every read, so a caller that changes it has that
        /// value overwritten on the next access.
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
                loadingForm.Interval = 3.5 * 1000;

                return loadingForm;
            }
        }

        /// <summary>
        /// Must be constructed on the UI thread: the captured SynchronizationContext is the only
        /// route the event handlers use to reach the controls. If it were null, every Post call
        /// would throw.
        /// </summary>
        public Alert680DeviceListForm()
        {
            InitializeComponent();
            //保存UI线程同步上下文
            mSycContext = SynchronizationContext.Current;

            this.daLabel1.Text = "*" + ResourceCulture.GetString("deviceListFormCannotConnectTitle");

            this.daLabel1.Font = ResourceCulture.GetFont(10.5f);
            this.flashButton.Font = ResourceCulture.GetFont(10.5f);

            // Turned on whenever the dialog opens; Pfm680DeviceDisconnected turns it off again.
            Pfm680DevicePool.GetInstance().AutoConnect = true;
            //初始化数据
            String ssid = Pfm680DevicePool.GetInstance().Ssid;
            String passwd = Pfm680DevicePool.GetInstance().Passwd;
            // The title shows hotspot name and password only when both are non-empty and the
            // linker is connected. The same condition sets _success, which flashButton_Click
            // checks before starting a search.
            if (!string.IsNullOrEmpty(ssid) && !string.IsNullOrEmpty(passwd) && Pfm680DevicePool.GetInstance().IsLinkerConnect)
            {
                Title = ResourceCulture.GetString("deviceListFormDeviceListTitle") + "(" + ResourceCulture.GetString("deviceListFormHotPointTitle") + ":" + ssid + ";" + ResourceCulture.GetString("loginFormPasswordTitle") + ":" + passwd + ")";
                _success = true;
                // Searched devices come first, then the listener's connected devices, and list
                // position becomes row position. No duplicates are removed, so a device present in
                // both lists gets two rows.
                Pfm680DeviceListenter.GetInstance().SearchedDevices.ForEach(item => { _pfm680DeviceList.Add(item); });
                Pfm680DeviceListenter.GetInstance().Pfm680Devices.ForEach(item => { if (item.IsConnected()) { _pfm680DeviceList.Add(item); } });
                if (_pfm680DeviceList != null && _pfm680DeviceList.Count > 0)
                {
                    this.ReloadDeviceList(_pfm680DeviceList);
                }
            }
            else
            {
                _success = false;
                Title = ResourceCulture.GetString("deviceListFormDeviceListTitle");
            }
        }

        /// <summary>
        /// Centres the refresh button in the bottom panel. For example, panel 586 by 50 with a 120
        /// by 30 button gives x = 233 and y = 10. The nine subscriptions below must match the nine
        /// removals in FormClosing, or the listener keeps calling handlers on a closed form.
        /// </summary>
        private void Alert680DeviceListForm_Load(object sender, EventArgs e)
        {
            flashButton.Width = 120;
            int x = (int)((pl_bottom.Width - flashButton.Width) * 0.5);
            int y = (int)((pl_bottom.Height - flashButton.Height) * 0.5);
            flashButton.Location = new Point(x, y);
            Pfm680DeviceListenter.GetInstance().DeviceConnected += Pfm680DeviceConnected;
            Pfm680DeviceListenter.GetInstance().DeviceDisconnected += Pfm680DeviceDisconnected;
            Pfm680DeviceListenter.GetInstance().DeviceInitialized += Pfm680DeviceInitialized;
            Pfm680DeviceListenter.GetInstance().DeviceStateChanged += Pfm680DeviceStateChanged;
            Pfm680DeviceListenter.GetInstance().DeviceSearched += Pfm680DeviceSearched;
            Pfm680DeviceListenter.GetInstance().SearchFinished += Pfm680SearchFinished;
            Pfm680DeviceListenter.GetInstance().DeviceConnectFailed += Pfm680DeviceConnectFailed;
            Pfm680DeviceListenter.GetInstance().LinkerConnectionChanged += LinkerConnectionChanged;
            Pfm680DeviceListenter.GetInstance().ApConfigChanged += ApConfigChanged;

            pl_bottom.Visible = true;
            pl_bottom.BackColor = Color.White;
            // The bottom panel with the hint label is shown, but the refresh button is hidden.
            flashButton.Visible = false;
        }

        /// <summary>
        /// Removes exactly the handlers added in Load, so that later listener events no longer post
        /// updates to this form.
        /// </summary>
        private void Alert680DeviceListForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            Pfm680DeviceListenter.GetInstance().DeviceConnected -= Pfm680DeviceConnected;
            Pfm680DeviceListenter.GetInstance().DeviceDisconnected -= Pfm680DeviceDisconnected;
            Pfm680DeviceListenter.GetInstance().DeviceInitialized -= Pfm680DeviceInitialized;
            Pfm680DeviceListenter.GetInstance().DeviceStateChanged -= Pfm680DeviceStateChanged;
            Pfm680DeviceListenter.GetInstance().DeviceSearched -= Pfm680DeviceSearched;
            Pfm680DeviceListenter.GetInstance().SearchFinished -= Pfm680SearchFinished;
            Pfm680DeviceListenter.GetInstance().DeviceConnectFailed -= Pfm680DeviceConnectFailed;
            Pfm680DeviceListenter.GetInstance().LinkerConnectionChanged -= LinkerConnectionChanged;
            Pfm680DeviceListenter.GetInstance().ApConfigChanged -= ApConfigChanged;
        }

    

        /// <summary>
        /// Moves focus off the button, then greys it out and shows the refreshing text before
        /// checking _success. When no hotspot is active it returns at that point, and the button is
        /// re-enabled only by Pfm680SearchFinished.
        /// </summary>
        private void flashButton_Click(object sender, EventArgs e)
        {
            contentPanel.Select();

            flashButton.BackColor = CommonColor.ButtonColorWithBreathDarkGray;
            flashButton.Enabled = false;
            flashButton.Text = ResourceCulture.GetString("deviceListFormFreshTitle") + "...";
            if (!_success)
            {
                return;
            }
            // The list is emptied before searching; the search-found and search-finished handlers
            // rebuild it from the listener.
            _pfm680DeviceList.Clear();
            Pfm680DeviceListenter.GetInstance().StartSearch();
        }

        /// <summary>
        /// 添加空设备
        /// </summary>
        /// <param name="content"></param>
        private void AddEmptyComView(String content)
        {
            // Replaces every row with a single placeholder form. After this, contentPanel.Controls
            // no longer holds EquipmentItemControl rows, which is why the other handlers use 'as'
            // and skip nulls.
            contentPanel.Controls.Clear();
            EmptyEquipmentForm view = new EmptyEquipmentForm();
            view.TopLevel = false;
            view.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            view.Dock = System.Windows.Forms.DockStyle.Fill;
            view.contentLabel.Text = content;
            view.iconPicture.Image = global::DetectionSystem.Properties.Resources.caveat_red;
            contentPanel.Controls.Add(view);
            view.Show();
        }

        /// <summary>
        /// Post carries a single state object, so the error code and device travel together in a
        /// dictionary whose keys must match the ones read on the UI side.
        /// </summary>
        private void Pfm680DeviceConnectFailed(int errorCode, Pfm680Device device)
        {
            //数据上线文
            Dictionary<String, Object> contextDic = new Dictionary<string, object>();
            contextDic.Add("errorCode", errorCode);
            contextDic.Add("device", device);
            //向UI线程发送刷新请求
            mSycContext.Post(Pfm680DeviceConnectFailed, contextDic);
        }

        private void Pfm680DeviceConnectFailed(Object state)
        {
            Dictionary<String, Object> errorDic = (Dictionary<String, Object>)state;
            int errorCode = (int)errorDic["errorCode"];
            Pfm680Device errorDevice = (Pfm680Device)errorDic["device"];

            // Closes the loading dialog opened by OperateButtonAction. If a row was selected,
            // every row goes back to UnLink, not only the failed device's row.
            LoadingForm.Close();
            if (_selectedIndex >= 0)
            {
                for (int i = 0; i < contentPanel.Controls.Count; i++)
                {
                    EquipmentItemControl item = contentPanel.Controls[i] as EquipmentItemControl;
                    if (item == null) continue;
                    item.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateUnLink;
                }
            }
            _selectedIndex = -1;
        }

        /// <summary>
        /// _success is written immediately on the calling thread. The posted UI overload reads the
        /// field rather than the posted state, so it uses the newest value when it runs.
        /// </summary>
        private void ApConfigChanged(String ssid, String passwd, Boolean isSuccess)
        {
            //保存上下文
            this._success = isSuccess;
            Dictionary<String, String> contextDic = new Dictionary<string, string>();
            contextDic.Add("ssid", ssid);
            contextDic.Add("passwd", passwd);
            mSycContext.Post(ApConfigChanged, contextDic);

        }

        void ApConfigChanged(Object state)
        {
            // On success the title shows ssid and password from the posted dictionary. Otherwise
            // the title is reset to the plain list title.
            if (_success)
            {
                //如果开启成功，显示热点信息
                Dictionary<String, String> stateDic = (Dictionary<String, String>)state;
                String ssid = stateDic["ssid"];
                String passwd = stateDic["passwd"];
                Title = ResourceCulture.GetString("deviceListFormDeviceListTitle") + "(" + ResourceCulture.GetString("deviceListFormHotPointTitle") + ":" + ssid + ";" + ResourceCulture.GetString("loginFormPasswordTitle") + ":" + passwd + ")";
            }
            else
            {
                Title = ResourceCulture.GetString("deviceListFormDeviceListTitle");
            }
        }

        private void LinkerConnectionChanged(bool isReady)
        {
            mSycContext.Post(LinkerConnectionChanged, isReady);
        }

        /// <summary>
        /// The state is a boxed bool, so ToString gives "True" or "False", which Boolean.Parse
        /// turns back into a bool. Only a lost linker changes the UI: the rows are replaced with
        /// the disconnected message and the hotspot details are dropped from the title.
        /// </summary>
        private void LinkerConnectionChanged(Object state)
        {
            Boolean isReady = Boolean.Parse(state.ToString());
            if (!isReady)
            {
                AddEmptyComView(ResourceCulture.GetString("mainForm680HasDisconnectedTitle"));
                Title = ResourceCulture.GetString("deviceListFormDeviceListTitle");
            }
        }

        /// <summary>
        /// 搜索到结束
        /// </summary>
        private void Pfm680SearchFinished()
        {
            // No data needs to travel to the UI side, so the state is null.
            mSycContext.Post(Pfm680SearchFinished, null);
        }

        /// <summary>
        /// Restores the refresh button, then rebuilds the list in the same order the constructor
        /// uses: searched devices first, then connected ones. An empty result shows the not-open
        /// placeholder instead of rows.
        /// </summary>
        private void Pfm680SearchFinished(Object state)
        {
            contentPanel.Select();
            this.flashButton.BackColor = CommonColor.MainColorWithJaldeVexBlue;
            this.flashButton.Enabled = true;
            this.flashButton.Text = ResourceCulture.GetString("envParameCaliFormReshTitle");
            List<Pfm680Device> temp = new List<Pfm680Device>();
            _pfm680DeviceList.ForEach(item => { temp.Add(item); });
            _pfm680DeviceList.Clear();
            Pfm680DeviceListenter.GetInstance().SearchedDevices.ForEach(item => { _pfm680DeviceList.Add(item); });
            Pfm680DeviceListenter.GetInstance().Pfm680Devices.ForEach(item => { if (item.IsConnected()) { _pfm680DeviceList.Add(item); } });
            if (_pfm680DeviceList == null || _pfm680DeviceList.Count == 0)
            {
                AddEmptyComView(ResourceCulture.GetString("deviceListForm680NotOpenTitle"));
                return;
            }
            this.ReloadDeviceList(_pfm680DeviceList);
        }

        //搜索到设备
        private void Pfm680DeviceSearched(Pfm680Device device)
        {
            mSycContext.Post(Pfm680DeviceSearched, device);
        }

        /// <summary>
        /// Every device found triggers a full rebuild from the listener's lists. All rows are
        /// recreated and renumbered, and the posted device itself is not read.
        /// </summary>
        private void Pfm680DeviceSearched(Object state)
        {
            //数据有变化，需要刷新
            List<Pfm680Device> temp = new List<Pfm680Device>();
            _pfm680DeviceList.ForEach(item => { temp.Add(item); });
            _pfm680DeviceList.Clear();
            Pfm680DeviceListenter.GetInstance().SearchedDevices.ForEach(item => { _pfm680DeviceList.Add(item); });
            Pfm680DeviceListenter.GetInstance().Pfm680Devices.ForEach(item => { if (item.IsConnected()) { _pfm680DeviceList.Add(item); } });
            this.ReloadDeviceList(_pfm680DeviceList);
        }

        //设备状态变化
        private void Pfm680DeviceStateChanged(int deviceState, Pfm680Device device)
        {
            Dictionary<String, Object> deviceStateDictionary = new Dictionary<string, object>();
            deviceStateDictionary.Add("deviceState", deviceState);
            deviceStateDictionary.Add("device", device);
            mSycContext.Post(Pfm680DeviceStateChanged, deviceStateDictionary);
        }

        /// <summary>
        /// Only deviceState 0 changes rows. The reported device's row becomes HasLink. Every other
        /// row becomes CannotLink if the reported device is connected, and UnLink if it is not. The
        /// loop is bounded by both counts because the panel may hold the placeholder or fewer rows.
        /// </summary>
        private void Pfm680DeviceStateChanged(Object state)
        {
            Dictionary<String, Object> stateDic = (Dictionary<String, Object>)state;
            int deviceState = (int)stateDic["deviceState"];
            Pfm680Device device = (Pfm680Device)stateDic["device"];
            if (deviceState == 0)
            {
                for (int i = 0; i < contentPanel.Controls.Count; i++)
                {
                    if (i < _pfm680DeviceList.Count)
                    {
                        Pfm680Device tempDevice = _pfm680DeviceList[i];
                        EquipmentItemControl control = contentPanel.Controls[i] as EquipmentItemControl;
                        if (control == null) continue;
                        // Pfm680Device defines no operator ==, so this compares references. The row
                        // must hold the very instance the listener reported, not just one with the
                        // same serial number.
                        if (tempDevice == device)
                        {
                            control.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateHasLink;
                        }
                        else if (device.IsConnected())
                        {
                            control.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateCannotLink;
                        }
                        else
                        {
                            control.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateUnLink;
                        }
                    }
                }
            }
        }

 

        private void Pfm680DeviceInitialized(Pfm680Device device)
        {
        }

        /// <summary>
        /// 上次断开的设备，重新扫描时需要提示连接
        /// </summary>
        private bool disconnect = false;

        private void Pfm680DeviceDisconnected(Pfm680Device device)
        {
            mSycContext.Post(Pfm680DeviceDisconnected, device);
        }

        /// <summary>
        /// Closes the loading dialog and updates every row. The selected row becomes HasUnLink. Any
        /// other row becomes HasUnLink if the listener still holds its device in Pfm680Devices, and
        /// UnLink otherwise. Afterwards the selection is cleared and auto-connect is switched off.
        /// </summary>
        private void Pfm680DeviceDisconnected(Object state)
        {
            LoadingForm.Close();
            for (int i = 0; i < contentPanel.Controls.Count; i++)
            {
                if (i < _pfm680DeviceList.Count)
                {
                    Pfm680Device tempDevice = _pfm680DeviceList[i];
                    EquipmentItemControl control = contentPanel.Controls[i] as EquipmentItemControl;
                    if (control == null) continue;

                    if (i == _selectedIndex)
                    {
                        control.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateHasUnLink;
                    }
                    else
                    {
                        if (Pfm680DeviceListenter.GetInstance().Pfm680Devices.Contains(tempDevice))
                        {
                            control.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateHasUnLink;
                        }
                        else
                        {
                            control.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateUnLink;
                        }
                    }
                }
            }
            _selectedIndex = -1;
            Pfm680DevicePool.GetInstance().AutoConnect = false;

            //上一个设备是主动断开的，旧设备信息要去掉
            if (disconnect)
            {
                Pfm680DeviceListenter.GetInstance().OldDevoiceSn = "";
                disconnect = false;
            }
        }

        private void Pfm680DeviceConnected(Pfm680Device device)
        {
            mSycContext.Post(Pfm680DeviceConnected, device);
        }

        /// <summary>
        /// The posted device is not read; the selected index alone picks the row. For example,
        /// _selectedIndex 2 matches the row tagged 1002, which becomes HasLink, and every other row
        /// becomes CannotLink. When no row is selected, the rows are left unchanged.
        /// </summary>
        private void Pfm680DeviceConnected(Object state)
        {
            LoadingForm.Close();
            if (_selectedIndex >= 0)
            {
                for (int i = 0; i < contentPanel.Controls.Count; i++)
                {
                    EquipmentItemControl control = contentPanel.Controls[i] as EquipmentItemControl;
                    if (control == null) continue;
                    if (_selectedIndex + 1000 == int.Parse(control.Tag.ToString()))
                    {
                        control.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateHasLink;
                    }
                    else
                    {
                        control.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateCannotLink;
                    }
                }
            }
        }

        /// <summary>
        /// 查询设备的序列(基于678的设备序列号，从0开始)
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        private int IndexOfDeviceList(Pfm680Device device)
        {
            // Linear search by DeviceSN string equality; it returns the first matching position,
            // or -1 when no entry matches.
            for (int i = 0; i < _pfm680DeviceList.Count; i++)
            {
                if (i < _pfm680DeviceList.Count)
                {
                    Pfm680Device tempDevice = _pfm680DeviceList[i];
                    if (tempDevice.DeviceSN == device.DeviceSN)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds the rows in two passes. The first pass creates one row per device and records
        /// whether any device is connected. The second pass sets connected rows to HasLink and the
        /// others to CannotLink if some device is connected, or UnLink if none is. For example, [A
        /// off, B on] gives A CannotLink and B HasLink. The second pass indexes deviceList by
        /// control index, which holds because the panel was just cleared and one row was added per
        /// device.
        /// </summary>
        private void ReloadDeviceList(List<Pfm680Device> deviceList)
        {
            this.contentPanel.Controls.Clear();
            this.contentPanel.AutoScroll = true;
            Boolean temp = false;
            for (int i = 0; i < deviceList.Count; i++)
            {
                Pfm680Device device = deviceList[i];
                EquipmentItemControl equipmentControl = new EquipmentItemControl();
                // The 1000 offset is undone in OperateButtonAction and compared against in
                // Pfm680DeviceConnected; all three places must use the same offset.
                equipmentControl.Tag = 1000 + i;
                equipmentControl.Size = new Size(contentPanel.Width, equipmentControl.Height);
                // Rows are stacked top to bottom by their own height; AutoScroll lets a long list
                // scroll.
                equipmentControl.Location = new Point(0, i * equipmentControl.Height);
                equipmentControl.EquipmentName = device.DeviceSN;
                equipmentControl.OperateButtonAction = OperateButtonAction;
                if (device.IsConnected() == true)
                {
                    temp = true;
                    equipmentControl.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateHasLink;
                }
                this.contentPanel.Controls.Add(equipmentControl);
            }

            for (int i = 0; i < this.contentPanel.Controls.Count; i++)
            {
                EquipmentItemControl control = contentPanel.Controls[i] as EquipmentItemControl;
                Pfm680Device device = deviceList[i];
                if (!device.IsConnected())
                {
                    if (temp)
                    {
                        control.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateCannotLink;
                    }
                    else
                    {
                        control.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateUnLink;
                    }
                }
                else
                {
                    control.EquipmentLinkState = EquipmentItemControl.EquipmentState.EquipmentStateHasLink;
                }
            }

        }

        /// <summary>
        /// Converts the tag back to a list index, for example tag 1003 gives 3, and records it as
        /// the selection before the bounds checks. A button text equal to the localized connect
        /// title means connect; any other text is treated as disconnect.
        /// </summary>
        private void OperateButtonAction(int tag, string text)
        {
            int index = tag - 1000;
            _selectedIndex = index;
            if (index >= 0)
            {
                if (text == ResourceCulture.GetString("deviceListFormConnectTitle"))
                {
                    if (index < _pfm680DeviceList.Count)
                    {
                        Pfm680Device device = _pfm680DeviceList[index];
                        // The running search is cancelled before connecting. ShowDialog then
                        // blocks here in a modal loop, and the posted connected, disconnected or
                        // failed handlers run inside that loop and close the dialog.
                        Pfm680DeviceListenter.GetInstance().CancelSearch();
                        device.Connect();
                        if (!LoadingForm.Visible)
                        {
                            LoadingForm.ShowDialog();
                        }
                    }
                }
                else
                {
                    if (index < _pfm680DeviceList.Count)
                    {
                        Pfm680Device device = _pfm680DeviceList[index];
                        
                        //标记主动断开标记
                        disconnect = true;
                        device.Disconnect();
                        FormGlobalAttributes.InitiativeDisconnected = true;
                        if (!LoadingForm.Visible)
                        {
                            LoadingForm.ShowDialog();

                        }
                    }
                }
            }

        }

        /// <summary>
        /// Disposes the designer component container when disposing is true, then lets the base
        /// form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 刷新按钮
        /// </summary>
        private OtherSystem.DAButton flashButton;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel contentPanel;
        private System.Windows.Forms.Panel pl_bottom;
        private DALabel daLabel1;

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.flashButton = new OtherSystem.DAButton();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.pl_bottom = new System.Windows.Forms.Panel();
            this.daLabel1 = new DetectionSystem.Control.DALabel();
            this.pl_bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // flashButton
            // 
            this.flashButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.flashButton.FlatAppearance.BorderSize = 0;
            this.flashButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flashButton.Font = ResourceCulture.GetFont(12f);
            this.flashButton.ForeColor = System.Drawing.Color.White;
            this.flashButton.Location = new System.Drawing.Point(435, 10);
            this.flashButton.Margin = new System.Windows.Forms.Padding(0);
            this.flashButton.Name = "flashButton";
            this.flashButton.Size = new System.Drawing.Size(124, 30);
            this.flashButton.TabIndex = 0;
            this.flashButton.Text = ResourceCulture.GetString("envParameCaliFormReshTitle");
            this.flashButton.UseVisualStyleBackColor = false;
            this.flashButton.Click += new System.EventHandler(this.flashButton_Click);
            // 
            // contentPanel
            // 
            this.contentPanel.AutoScroll = true;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(586, 249);
            this.contentPanel.TabIndex = 3;
            // 
            // pl_bottom
            // 
            this.pl_bottom.BackColor = System.Drawing.SystemColors.Control;
            this.pl_bottom.Controls.Add(this.daLabel1);
            this.pl_bottom.Controls.Add(this.flashButton);
            this.pl_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pl_bottom.Location = new System.Drawing.Point(0, 249);
            this.pl_bottom.Margin = new System.Windows.Forms.Padding(0);
            this.pl_bottom.Name = "pl_bottom";
            this.pl_bottom.Size = new System.Drawing.Size(586, 50);
            this.pl_bottom.TabIndex = 2;
            this.pl_bottom.Visible = false;
            // 
            // daLabel1
            // 
            this.daLabel1.AutoSize = true;
            this.daLabel1.Font = ResourceCulture.GetFont(12f);
            this.daLabel1.Location = new System.Drawing.Point(12, 17);
            this.daLabel1.Name = "daLabel1";
            this.daLabel1.Size = new System.Drawing.Size(400, 16);
            this.daLabel1.TabIndex = 1;
            this.daLabel1.Text = "*如果无法连接仪器，请检查仪器是否连接到本机热点。";
            this.daLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Alert680DeviceListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(586, 299);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.pl_bottom);
            this.Name = "Alert680DeviceListForm";
            this.Text = "Alert680DeviceListForm";
            this.Title = "Alert680DeviceListForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Alert680DeviceListForm_FormClosing);
            this.Load += new System.EventHandler(this.Alert680DeviceListForm_Load);
            this.pl_bottom.ResumeLayout(false);
            this.pl_bottom.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
