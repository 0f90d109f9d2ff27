/*
 * Drives a BLE controller attached over a serial port. Public and internal methods encode commands
 * into DataFrame objects and queue them in mWriteBuffer. At most one background thread writes them
 * through ComManager in order, and it sends a keep-alive frame after each wait on an empty queue.
 * Incoming frames arrive at ComDataReceived, which switches on the report code and hands each
 * frame to a parser; the parser checks lengths, decodes little-endian fields, updates the searched
 * and connected device lists and raises the matching delegate. Init or Init(portName) must open a
 * port before the write thread starts, while InitByHandShake tries each system port in turn on a
 * worker thread until one answers the handshake frame. The device lists are guarded by their own
 * locks, the write queue by its monitor, and thread start-up by lock(this).
 */
using System;
using System.Collections.Generic;
using System.Text;
using BleController.Data;
using System.Threading;
/**
 *  协议参考 BLE_PC_Tool_protocol_v1.0.pdf
 */
namespace BleController
{

    public class BtDeviceManager
    {

        //controller to hci
        internal const int CMD_START_DISCOVERY = 0x01;
        internal const int CMD_CANCEL_DISCOVERY = 0x02;
        internal const int CMD_CONNECT_DEV = 0x03;
        internal const int CMD_DISCONNECT_DEV = 0x04;
        internal const int CMD_DISCOVERY_ALL_SERVICES = 0x05;
        internal const int CMD_DISCOVERY_ALL_CHARS = 0x06;
        internal const int CMD_WRITE_CHAR = 0x07;
        internal const int CMD_READ_CHAR = 0x08;
        internal const int CMD_SET_NOTIFICATION = 0x09;
        internal const int CMD_FEED_DOG = 0x0A;
        internal const int CMD_DISCOVERY_SERVICE_BY_UUID = 0x0B;
        internal const int CMD_DISCOVERY_CHAR_BY_UUID = 0x0C;
        /// <summary>
        /// CMD_* codes are written to DataFrame.Cmd by the sending methods. The handshake code 0xFE
        /// is the same number as REPORT_HANDSHAKE_RESPONSE, so both directions reuse it.
        /// </summary>
        internal const int CMD_HANDSHAKE = 0xFE;
        //hci to controller
        internal const int REPORT_DISCOVERY_STARTED = 0x01;
        /// <summary>
        /// REPORT_* codes are matched against DataFrame.Report in ComDataReceived, and their values
        /// overlap the CMD_* codes, so they only mean something in the receive direction.
        /// REPORT_DISCOVERY_STARTED has no case there.
        /// </summary>
        internal const int REPORT_DEV_DISCOVERYED = 0x02;
        internal const int REPORT_DISCOVERY_FINISHED = 0x03;
        internal const int REPORT_DEV_CONNECTED = 0x04;
        internal const int REPORT_DEV_DISCONNECTED = 0x05;
        internal const int REPORT_SERVICE_DISCOVERED = 0x06;
        internal const int REPORT_SERVICE_DISCOVERY_FINISHED = 0x07;
        internal const int REPORT_CHAR_DISCOVERED = 0x08;
        internal const int REPORT_CHAR_DISCOVERY_FINISHED = 0x09;
        internal const int REPORT_READ_CHAR = 0x0A;
        internal const int REPORT_NOTIFICATION = 0x0B;
        internal const int REPORT_HANDSHAKE_RESPONSE = 0xFE;

        /**
        *  获取当前系统可用的串口端口名称
        */
        public static String[] GetComPortNames()
        {
            // Static, so port names can be listed before any instance opens a port. GetPortNames
            // returns the same list.
            return ComManager.GetAllPortNames();
        }

        /**
         *  初始通信模块
         *  默认选择系统可用端口的第一个
         */
        public void Init()
        {
            // Order matters here. The port must be open before InitWriteThread, because the write
            // loop ends at once if IsOpen is false. InitHandle runs last and replaces any event
            // delegates assigned earlier, so handlers have to be attached after Init returns.
            mComManager.Init();
            InitReceiver();
            InitWriteThread();
            InitHandle();
        }

        /**
         *  初始通信模块
         *  需要指定端口
         */
        public void Init(string portName)
        {
            // Same sequence as Init() but for a named port. If a write thread is still alive,
            // InitWriteThread returns and that thread is kept.
            mComManager.Init(portName);
            InitReceiver();
            InitWriteThread();
            InitHandle();
        }

        /**
         *  初始化通信模块，需要启动全自动检测端口
         */
        public void InitByHandShake(HandShakeCallbackHandle handleShakeCallback)
        {
            // The callback is stored before the worker starts because RunHandShake reports its
            // outcome through it. If a handshake is already running, StartHandShake returns and
            // only the callback is replaced.
            this.HandShakeCallback = handleShakeCallback;
            StartHandShake();
        }

        /**
         *  init event handle delegation
         */
        protected void InitHandle()
        {
            // Each event field is set to a new single-target delegate on an empty protected
            // method, so the Report* methods can invoke them without null checks. This overwrites
            // whatever a caller assigned, and it happens again on every port RunHandShake tries.
            DeviceDiscovered = new DeviceDiscoveredHandle(OnDeviceDiscovered);
            DiscoveryFinished = new DiscoveryFinishedHandle(OnDiscoveryFinished);
            DeviceConnected = new DeviceConnectedHandle(OnDeviceConnected);
            DeviceDisconnected = new DeviceDisconnectedHandle(OnDeviceDisconnected);
            ServiceDiscovered = new ServicesDiscoveredHandle(OnServiceDiscovered);
            ServiceDiscoveryFinished = new ServiceDiscoveryFinishedHandle(OnServiceDiscoveryFinished);
            CharacteristicDiscovered = new CharacteristicDiscoveredHandle(OnCharacteristicDiscovered);
            CharacteristicDiscoveryFinished = new CharacteristicDiscoveryFinishedHandle(OnCharacteristicDiscoveryFinished);
            CharacteristicReaded = new CharacteristicReadedHandle(OnCharacteristicReaded);
            CharacteristicChanged = new CharacteristicChangedHandle(OnCharacteristicChanged);
            SerialPortClosed = new SerialPortClosedHandle(OnSerialPortClosed);
        }

        /**
         *  get current com port name
         */
        public string GetCurrentPortName()
        {
            return mComManager.GetName();
        }

        /**
         *  get all port names
         */
        public string[] GetPortNames()
        {
            return ComManager.GetAllPortNames();
        }

        /**
         *  是否为开启状态
         */
        public bool IsPortOpen()
        {
            return mComManager.IsOpen();
        }

        /**
         *  获取已搜索到的蓝牙设备
         */
        public BtDevice[] GetSearchedBtDevices()
        {
            // The list is copied under its lock into a new array, so callers can iterate while the
            // receive side keeps adding devices. The array holds the same BtDevice references as
            // the list.
            lock (mSearchedBtDevices)
            {
                BtDevice[] devices = new BtDevice[mSearchedBtDevices.Count];
                int i = 0;
                foreach (BtDevice device in mSearchedBtDevices)
                {
                    devices[i++] = device;
                }
                return devices;
            }
        }

        /**
         *  根据地址获取已搜索到的设备
         *  未发现则返回 空 值
         */
        public BtDevice GetSearchedBtDevice(byte[] address)
        {
            // Matches on the first six address bytes only, so address must hold at least six bytes
            // or the indexing throws. Returns the first match, or null when none is found.
            lock (mSearchedBtDevices)
            {
                foreach (BtDevice device in mSearchedBtDevices)
                {
                    bool isFounded = true;
                    byte[] addr = device.Address;
                    for (int i = 0; i < 6; i++)
                    {
                        if (addr[i] != address[i])
                        {
                            isFounded = false;
                            break;
                        }
                    }

                    if (isFounded)
                    {
                        return device;
                    }
                }
                return null;
            }
        }

        /**
         *  根据设备地址获取已连接的设备 
         *  不存在则返回空
         */
        protected BtDevice getConnectedDevice(byte[] addr)
        {
            // Same six-byte comparison as GetSearchedBtDevice, but over the connected list.
            // ReportDeviceDiscovered uses it to skip advertisements from devices already
            // connected.
            lock (mConnectedBtDevices)
            {
                foreach (BtDevice device in mConnectedBtDevices)
                {
                    byte[] _addr = device.Address;
                    bool isFounded = true;
                    for (int i = 0; i < 6; i++)
                    {
                        if (_addr[i] != addr[i])
                        {
                            isFounded = false;
                            break;
                        }
                    }

                    if (isFounded)
                    {
                        return device;
                    }
                }
                return null;
            }
        }

        /**
         *  添加连接到的设备，不允许重复添加
         *  如果重复添加则返回false
         */
        protected bool AddConnectedDevice(BtDevice device)
        {
            // getConnectedDevice re-enters the same lock, which Monitor allows, so the check and
            // the Add happen as one step and two entries with the same address cannot both be
            // stored. ReportConnected ignores the false result.
            lock (mConnectedBtDevices)
            {
                BtDevice dev = getConnectedDevice(device.Address);
                if (dev != null)
                {
                    return false;
                }
                mConnectedBtDevices.Add(device);
                return true;
            }
        }

        /**
         *  根据连接上的设备的连接 Handle 移除其缓存
         *  如果不存在则返回 false
         */
        protected bool RemoveConnectedDevice(ushort connectHandle)
        {
            bool isRemoved = false;
            lock (mConnectedBtDevices)
            {
                // Walking backwards keeps the remaining indices valid while entries are removed,
                // so the loop visits every entry and removes each one that carries this handle.
                for (int i = mConnectedBtDevices.Count - 1; i >= 0; i--)
                {
                    BtDevice device = mConnectedBtDevices[i];
                    if (device.ConnectHandle == connectHandle)
                    {
                        isRemoved = true;
                        mConnectedBtDevices.Remove(device);
                    }
                }
                return isRemoved;
            }
        }

        /**
         *  init data receiver and closed handle
         *
         */
        protected void InitReceiver()
        {
            // Both ComManager callbacks are assigned, not added, so each port attempt in
            // RunHandShake leaves one receiver and one close handler pointing at this instance.
            mComManager.DataReceiver = new ComManager.OnDataReceivedHandle(ComDataReceived);
            mComManager.SerialPortClosed = new ComManager.OnSerialPortClosedHandle(ReportSerialPortClosed);
        }


        /**
         *  receive com data from serial port
         *  transform the data to Report Event
         */
        private void ComDataReceived(DataFrame frame)
        {
            // Dispatches on the report code only. A code without a case falls out of the switch
            // and the frame is discarded.
            int report = frame.Report;
            switch (report)
            {
                case REPORT_DEV_DISCOVERYED :
                    {
                        ReportDeviceDiscovered(frame);
                        break;
                    }
                case REPORT_DISCOVERY_FINISHED :
                    {
                        ReportDiscoveryFinished(frame);
                        break;
                    }
                case REPORT_DEV_CONNECTED:
                    {
                        ReportConnected(frame);
                        break;
                    }
                case REPORT_DEV_DISCONNECTED:
                    {
                        ReportDisconnected(frame);
                        break;
                    }
                case REPORT_SERVICE_DISCOVERED:
                    {
                        ReportServiceDiscovered(frame);
                        break;
                    }
                case REPORT_SERVICE_DISCOVERY_FINISHED :
                    {
                        ReportServiceDiscoveryFinished(frame);
                        break;
                    }
                case REPORT_CHAR_DISCOVERED:
                    {
                        ReportCharacteristicDiscovered(frame);
                        break;
                    }
                case REPORT_CHAR_DISCOVERY_FINISHED:
                    {
                        ReportCharacteristicDiscoveryFinished(frame);
                        break;
                    }
                case REPORT_NOTIFICATION:
                    {
                        ReportNotification(frame);
                        break;
                    }
                case REPORT_READ_CHAR:
                    {
                        ReportCharacteristicReaded(frame);
                        break;
                    }
                case REPORT_HANDSHAKE_RESPONSE:
                //for test the connection of hardware
                    {
                        ReportResponseHandShake(frame);
                        break;
                    }
            }
        }

        /** 
         *  Handshake command is a *one-to-one* command.
         *  This kind of command needs one and only one REPORT.
         */
        private void ReportResponseHandShake(DataFrame frame)
        {
            // Only raises the flag, and the frame's parameters are not examined. RunHandShake
            // polls the flag every 50 ms.
            mHandShakeReceived = true;
        }


        /**
         * 找到设备会向主控发该指令
         * @param report
         * @param params  数据
         */
        private void ReportDeviceDiscovered(DataFrame frame)
        {
            byte[] param = frame.Params;
            // Needs six address bytes plus the address-type byte. Shorter frames are dropped
            // without an event.
            if (param == null || param.Length < 7)
            {
                return;
            }
            byte[] addr = new byte[6];    //address
            int offset = 0;
            for (int j = 0; j < 6; j++)
                addr[j] = param[offset++];
            byte addrType = param[offset++];    // Address type. 0-public, 1-random.
            // The name runs from offset 7 up to, but not including, the last byte. Example: a
            // 12-byte frame gives nameLen 12 - 7 - 1 = 4, so bytes 7 to 10 are used. A 7-byte
            // frame gives -1, which is clamped to 0, so the name is empty.
            int nameLen = param.Length - offset - 1;
            if (nameLen < 0)
            {
                nameLen = 0;
            }
            string name = Encoding.Default.GetString(param, offset, nameLen);

            // An address already in the connected list raises no DeviceDiscovered event.
            BtDevice device = getConnectedDevice(addr);
            if (device != null)
            {
                return;
            }

            bool isNew = false;
            // An existing searched entry keeps its original address type, and only its name is
            // refreshed. The lookup and the Add take the list lock separately. DeviceDiscovered
            // fires for repeat sightings too, not just new devices.
            device = GetSearchedBtDevice(addr);
            if (device == null)
            {
                device = new BtDevice();
                device.Address = addr;
                device.AddressType = addrType;
                isNew = true;
            }
            device.Name = name;
            if (isNew)
            {
                lock (mSearchedBtDevices)
                {
                    mSearchedBtDevices.Add(device);
                }
            }
            DeviceDiscovered(device);
        }

        /**
         *  搜索完成，信息通过Data.DataFrame.mParamss传回
         *  无需校验数据包
         *  @param report, params
         */
        private void ReportDiscoveryFinished(DataFrame frame)
        {
            // The frame's parameters are ignored, and the call only forwards to DiscoveryFinished.
            DiscoveryFinished();
        }

        /**
         *  连接设备成功，信息通过Data.DataFrame.mParamss传回
         *  无需校验
         *  @param report, params
         */
        private void ReportConnected(DataFrame frame)
        {
            byte[] param = frame.Params;
            // The layout is six address bytes, one address-type byte and a two-byte connection
            // handle, so nine bytes are the minimum. Extra bytes are ignored.
            if (param == null || param.Length < 9)
            {
                return;
            }
            int offset = 0;
            byte[] addr = new byte[6];
            for (int i = 0; i < addr.Length; i++)
            {
                addr[i] = param[offset++];
            }
            byte addrType = param[offset++];
            // The handle is little-endian: with param[7] = 0x34 and param[8] = 0x12 it becomes
            // 0x1234.
            ushort connHandle = param[offset + 1];
            connHandle = (ushort)((connHandle << 8) | param[offset]);

            // A new BtDevice goes into the connected list, not the instance held in the searched
            // list. A lookup by address in each list therefore returns a different object.
            BtDevice dev = new BtDevice();
            dev.Address = addr;
            dev.AddressType = addrType;
            dev.ConnectHandle = connHandle;
            AddConnectedDevice(dev);
            // Raised even when AddConnectedDevice rejected a duplicate address.
            DeviceConnected.Invoke(addr, addrType, connHandle);
        }

        /**
         *  连接中断，信息通过Data.DataFrame.mParamss传回
         * @param report, params  [0]:connectionHandle    校验
         */
        private void ReportDisconnected(DataFrame frame)
        {
            byte[] param = frame.Params;
            if (param == null || param.Length < 2)
            {
                return;
            }
            // Bytes 0 and 1 form the little-endian handle, the same result as UINT16(param[0],
            // param[1]).
            ushort connHandle = param[1];
            connHandle = (ushort)((connHandle << 8) | param[0]);

            // 因本地调用 disconnect 导致的 disconnected 报告不处理
            // DisconnectDevice 命令下发时无返回值所以会存在这个特殊处理的情形
            if (mDisconnectHandle == 0xFFFE && connHandle == (ushort)0x0000)
            {
                // Only the exact pair, marker 0xFFFE with reported handle 0x0000, is consumed here
                // and the marker reset. Any other value of mDisconnectHandle, including a handle
                // stored by DisconnectDevice, lets the report through.
                mDisconnectHandle = (ushort)0x0000;
                return;
            }
            // DeviceDisconnected fires whether or not a cached device had this handle.
            RemoveConnectedDevice(connHandle);
            DeviceDisconnected(connHandle);
        }
        
        /**
        * 发现服务信息，信息通过Data.DataFrame.mParamss传回
        *
        * @param report, params  [0:1]:connectionHandle, 每个服务: [0:1]:startHandle [2:3]endHandle [4:5]:uuid
        */
        private void ReportServiceDiscovered(DataFrame frame)
        {
            byte[] param = frame.Params;
            if (param == null || param.Length < 2)
            {
                return;
            }
            int offset = 0;
            // The first two bytes are the connection handle shared by every record in the frame. A
            // two-byte frame is accepted and simply contains no services.
            ushort connHandle = UINT16(param[offset], param[offset + 1]);
            offset += 2;
            // Each service record is six bytes, and trailing bytes that do not fill a whole record
            // are ignored. Example: a 15-byte frame holds (15 - 2) / 6 = 2 records and one
            // leftover byte. ServiceDiscovered is invoked once per record.
            while(offset + 6 <= param.Length)
            {
                ushort startHandle = UINT16(param[offset], param[offset+1]); 
                offset += 2;
                ushort endHanlde = UINT16(param[offset], param[offset+1]);
                offset += 2;
                UUID uuid;
                // Only two-byte UUIDs are carried, and the bytes are passed to UUID.FromBytes in
                // the order they arrive.
                uuid = UUID.FromBytes(new byte[2] { param[offset], param[offset + 1]});
                offset += 2;

                ServiceDiscovered(startHandle, endHanlde, uuid, connHandle);
            }
        }


        /**
         *  发现服务信息发现完成，信息通过Data.DataFrame.mParamss传回
         *
         * @param report, params
         */
        private void ReportServiceDiscoveryFinished(DataFrame frame)
        {
            byte[] param = frame.Params;
            if (param == null || param.Length < 2)
            {
                return;
            }
            ushort connHandle = UINT16(param[0], param[1]);
            ServiceDiscoveryFinished(connHandle);
        }

        /**
         * 发现服务的特性信息，信息通过Data.DataFrame.mParamss传回
         * 无需校验
         * @param report, params
         *     [0:1]:connectionHandle, 每个特性: [0:1]:readableHandle[2]permission[3:4]:writtableHandle[5:6]:uuid
         */
        private void ReportCharacteristicDiscovered(DataFrame frame)
        {
            byte[] param = frame.Params;
            if (param == null || param.Length < 2)
            {
                return;
            }
            int offset = 0;
            ushort connHandle = UINT16(param[offset], param[offset + 1]);
            offset += 2;
            // Each characteristic record is seven bytes: readable handle, permission byte,
            // writable handle and UUID. Example: a 16-byte frame gives (16 - 2) / 7 = 2 records. A
            // 15-byte frame yields only one, and its remaining six bytes are ignored.
            while (offset + 7 <= param.Length)
            {
                ushort readableHanlde = (UINT16(param[offset], param[offset + 1]));
                offset += 2;
                // The permission byte sits between the two handles, so offset advances by one here
                // instead of two.
                byte permission = (param[offset++]);
                ushort writtableHandle = (UINT16(param[offset], param[offset + 1]));
                offset += 2;
                UUID uuid;
                uuid = UUID.FromBytes(new byte[2] { param[offset], param[offset + 1] });
                offset += 2;

                CharacteristicDiscovered(readableHanlde, writtableHandle, permission, uuid, connHandle);
            }
        }

        /**
         * 发现服务的特性信息，发现完成会报此信息
         * 无需校验
         * @param report, params  [0:1]connectionHandle
         */
        private void ReportCharacteristicDiscoveryFinished(DataFrame frame)
        {
            byte[] param = frame.Params;
            if (param == null || param.Length < 2)
            {
                return;
            }
            ushort connHandle = UINT16(param[0], param[1]);
            CharacteristicDiscoveryFinished(connHandle);
        }

        /**
         * 收到设备方发下的通知数据
         * 无需校验
         * @param report, params  [0:1]:readHandle [2:3]:connectionHandle [4]valueLength [n]value
         */
        private void ReportNotification(DataFrame frame)
        {
            byte[] param = frame.Params;
            if (param == null || param.Length < 5)
            {
                return;
            }
            // The readable handle comes first and the connection handle second. This is the
            // reverse of the service and characteristic reports, where the connection handle
            // leads.
            ushort readHandle = UINT16(param[0], param[1]);
            ushort connHandle = UINT16(param[2], param[3]);
            int valueLen = param[4];
            // Byte 4 declares the value length. A frame carrying fewer bytes than that is dropped
            // whole, and extra bytes are ignored. Example: an 8-byte frame allows valueLen up to
            // 3.
            if (valueLen > param.Length - 5)
            {
                return;
            }
            byte[] value = new byte[valueLen];
            for (int i = 0; i < valueLen; i++)
            {
                value[i] = param[i + 5];
            }
            CharacteristicChanged(readHandle, connHandle, value);
        }

        /// <summary>
        /// Same layout and length checks as ReportNotification. Only the event raised differs.
        /// </summary>
        private void ReportCharacteristicReaded(DataFrame frame)
        {
            byte[] param = frame.Params;
            if (param == null || param.Length < 5)
            {
                return;
            }
            ushort readHandle = UINT16(param[0], param[1]);
            ushort connHandle = UINT16(param[2], param[3]);
            int valueLen = param[4];
            if (valueLen > param.Length - 5)
            {
                return;
            }
            byte[] value = new byte[valueLen];
            for (int i = 0; i < valueLen; i++)
            {
                value[i] = param[i + 5];
            }
            CharacteristicReaded(readHandle, connHandle, value);
        }

        /// <summary>
        /// Called from the write thread when its loop ends. The null check matters because this
        /// public field can be set to null.
        /// </summary>
        private void ReportSerialPortClosed()
        {
            if (this.SerialPortClosed != null)
            {
                this.SerialPortClosed();
            }
        }

        /**
         *  when device is connected
         */
        protected void OnDeviceConnected(byte[] addr, byte addrType, ushort connectHandle)
        {
        }

        /**
         *  when device is disconnected 
         */
        protected void OnDeviceDisconnected(ushort connectHandle)
        {
        }

        /**
         *  when service founded
         */
        protected void OnServiceDiscovered(ushort startHandle, ushort endHandle, UUID serviceUUID, ushort connectHandle)
        {

        }

        /**
         *  when all services are founded
         */
        protected void OnServiceDiscoveryFinished(ushort connectHandle)
        {
 
        }

        /**
         *  when characteristic founded
         */
        protected void OnCharacteristicDiscovered(ushort readableHandle, ushort writtableHandle, byte permission, UUID charUUID, ushort connectHandle)
        {

        }

        /**
         *  when all characteristic founded
         */
        protected void OnCharacteristicDiscoveryFinished(ushort connectHandle)
        {

        }

        /**
         *  when characteristic reaed
         */
        protected void OnCharacteristicReaded(ushort handle, ushort connectHandle, byte[] value)
        {

        }

        /**
         *  when characteristic is changed
         */
        protected void OnCharacteristicChanged(ushort handle, ushort connectHandle, byte[] value)
        {

        }

        /// <summary>
        /// No-op default installed by InitHandle for SerialPortClosed.
        /// </summary>
        public void OnSerialPortClosed()
        {

        }

        protected void InitWriteThread()
        {
            // lock(this) together with the null check keeps at most one write thread alive.
            // RunWriteThread clears mWriteThread under the same lock when it exits, so a later
            // Init can start a new one.
            lock (this)
            {
                if (this.mWriteThread != null)
                {
                    return;
                }
                this.mWriteThread = new Thread(RunWriteThread);
                // Background, so this thread does not keep the process alive on exit.
                this.mWriteThread.IsBackground = true;
                this.mWriteThread.Start();
            }
        }

        internal void WriteDataFrame(DataFrame frame)
        {
            // Frames are appended at the tail and sent in FIFO order. PulseAll wakes the write
            // thread out of its 100 ms wait.
            lock (this.mWriteBuffer)
            {
                mWriteBuffer.AddLast(frame);
                Monitor.PulseAll(this.mWriteBuffer);
            }
        }

        protected void RunWriteThread()
        {
            // Reused keep-alive frame.
            DataFrame keepAliveFrame = new DataFrame();
            keepAliveFrame.Cmd = CMD_FEED_DOG;

            // The port state is checked once per pass. When it reads closed, the loop ends,
            // SerialPortClosed is reported and the thread slot is cleared.
            while (mComManager.IsOpen())
            {
                lock (this.mWriteBuffer)
                {
                    if (this.mWriteBuffer.Count == 0)
                    {
                        // Wait releases the buffer lock until a pulse arrives or 100 ms pass. A
                        // keep-alive frame is then written whether or not a frame arrived, and the
                        // loop re-checks the queue, so a newly queued frame goes out on the next
                        // pass.
                        Monitor.Wait(this.mWriteBuffer, 100);
                        this.mComManager.WriteFrame(keepAliveFrame);
                        continue;
                    }

                    // The frame is removed only after WriteFrame returns, and the buffer lock is
                    // held throughout. Producers in WriteDataFrame block while a frame is being
                    // written.
                    DataFrame frame = this.mWriteBuffer.First.Value;
                    this.mComManager.WriteFrame(frame);
                    this.mWriteBuffer.RemoveFirst();
                }
            }
            ReportSerialPortClosed();
            lock (this)
            {
                mWriteThread = null;
            }
        }

        /**
         * start handshake connect
         * and report
         */
        protected void StartHandShake()
        {
            // The running flag is tested and set under lock(this), so two calls cannot start two
            // scanning threads. The thread is not marked background, so it keeps the process alive
            // until the scan ends.
            lock (this)
            {
                if (mHandShakeRunning)
                {
                    return;
                }

                mHandShakeRunning = true;
                Thread thread = new Thread(RunHandShake);
                thread.Start();
            }
        }

        /**
         *  start handshake thread
         */
        protected void RunHandShake()
        {
            // With no ports, the callback reports failure at once and the flag is cleared, so a
            // later StartHandShake can run again.
            String[] portNames = ComManager.GetAllPortNames();
            if (portNames == null || portNames.Length == 0)
            {
                this.HandShakeCallback(false);
                this.mHandShakeRunning = false;
                return;
            }

            foreach (String name in portNames)
            {
                Console.WriteLine("port:" + name);
            }

            // portIndex selects the port being tried, and tryTime counts 50 ms polls after the
            // handshake was sent. isTryHandshake separates the open-and-send step from the waiting
            // step.
            int portIndex = 0;
            int tryTime = 0;


            bool isTryHandshake = false;
            // mHandShakeRunning also works as a stop flag. Clearing it ends the loop, which leads
            // to the failure callback below unless a response arrived.
            while (mHandShakeRunning)
            {
                if (isTryHandshake)
                {
                    // On success the port stays open with its write thread running, and the
                    // callback fires on this worker thread.
                    if (mHandShakeReceived)
                    {
                        this.HandShakeCallback(true);
                        mHandShakeRunning = false;
                        isTryHandshake = false;
                        break;
                    }else{
                        // Each port gets about six polls after the send. tryTime climbs from 0 to
                        // 5 over five passes, and the sixth pass sees 5, closes the port and moves
                        // on. That is roughly 300 ms per port.
                        if (tryTime >= 5 && (!mHandShakeReceived))
                        {
                            mComManager.Close();
                            isTryHandshake = false;
                            // After the last port fails, the loop breaks and the failure callback
                            // below runs.
                            if (portIndex >= portNames.Length - 1)
                            {
                                //不成功
                                break;
                            }
                            ++portIndex;
                            this.mHandShakeReceived = false;
                        }
                        else
                        {
                            tryTime++;
                        }
                    }

                }else
                {
                    // A port that fails to open throws, and the exception is swallowed.
                    // The next port is tried on the next 50 ms pass, or the loop stops after the
                    // last port.
                    try
                    {
                        //init the serial port
                        mComManager.Init(portNames[portIndex]);
                        InitReceiver();
                        InitWriteThread();
                        InitHandle();
                        this.mHandShakeReceived = false;
                        tryTime = 0;
                        isTryHandshake = true;
                        SendHandShakeCommand();
                    }
                    catch (Exception) {
                        if (portIndex >= portNames.Length - 1)
                        {
                            break;
                        }
                        ++portIndex;
                    }
                }

                Thread.Sleep(50);
            }
            // Cleared on every exit from the loop, including the break after the last port, so a
            // new StartHandShake can run.
            mHandShakeRunning = false;

            // Success is reported inside the loop, so this branch covers the paths where no
            // response was seen.
            if (!mHandShakeReceived)
            {
                this.HandShakeCallback(false);
            }
        }

        internal void SendHandShakeCommand()
        {
            // Carries no parameters. The answer is detected by ReportResponseHandShake setting
            // mHandShakeReceived.
            DataFrame frame = new DataFrame();
            frame.Cmd = BtDeviceManager.CMD_HANDSHAKE;
            WriteDataFrame(frame);
        }

        /**
         *  开始搜索设备
         * 
         */
        public void StartDiscovery()
        {
            lock (mSearchedBtDevices)
            {
                // Cleared before the command is queued, so the list only holds devices reported by
                // this scan. Arrays returned earlier by GetSearchedBtDevices keep their contents.
                mSearchedBtDevices.Clear();
            }
            DataFrame frame = new DataFrame();
            frame.Cmd = BtDeviceManager.CMD_START_DISCOVERY;
            WriteDataFrame(frame);
        }

        /**
         *  取消搜索
         */
        public void CancelDiscovery()
        {
            DataFrame frame = new DataFrame();
            frame.Cmd = BtDeviceManager.CMD_CANCEL_DISCOVERY;
            WriteDataFrame(frame);
        }

        /// <summary>
        /// No-op default for DeviceDiscovered, installed by InitHandle.
        /// </summary>
        protected void OnDeviceDiscovered(BtDevice device)
        {

        }

        /**
         *  发现设备的停止
         */
        protected void OnDiscoveryFinished()
        {

        }


        /**
         * 连接设备指令
         */
        internal void ConnectDevice(BtDevice device)
        {
            DataFrame frame = new DataFrame();

            byte[] addr = device.Address;
            // Seven bytes: the six address bytes followed by the address type, the same layout as
            // the discovery report. device.Address must hold at least six bytes.
            byte[] param = new byte[7];
            int offset = 0;
            for (int i = 0; i < 6; ++i)
            {
                param[offset++] = addr[i];
            }
            param[offset++] = device.AddressType;

            frame.Cmd = BtDeviceManager.CMD_CONNECT_DEV;
            frame.Params = param;
            WriteDataFrame(frame);
        }

        /**
         * 断开连接指令
         */
        internal void DisconnectDevice(BtDevice device)
        {
            DataFrame frame = new DataFrame();

            byte[] param = new byte[2];
            // The handle is sent little-endian: 0x0102 goes out as 0x02, 0x01.
            ushort connHandle = device.ConnectHandle;
            param[0] = (byte)(connHandle & 0xFF);
            param[1] = (byte)(connHandle >> 8);

            frame.Cmd = BtDeviceManager.CMD_DISCONNECT_DEV;
            frame.Params = param;
            // Recorded before queuing, so mDisconnectHandle already holds this handle when the
            // disconnect report is compared in ReportDisconnected.
            mDisconnectHandle = connHandle;
            WriteDataFrame(frame);
        }

        /**
         * 发现服务指令
         */
        internal void DiscAllPrimaryServices(BtDevice device)
        {
            // Returns silently for a device not marked connected, so no frame is queued and no
            // report follows.
            if (!device.IsConnected)
            {
                return;
            }

            DataFrame frame = new DataFrame();

            byte[] param = new byte[2];
            ushort connHandle = device.ConnectHandle;
            param[0] = (byte)(connHandle & 0xFF);
            param[1] = (byte)(connHandle >> 8);

            frame.Cmd = BtDeviceManager.CMD_DISCOVERY_ALL_SERVICES;
            frame.Params = param;

            WriteDataFrame(frame);
        }

        /**
         * discover the characteristics
         * @param startCharHandle    last service's start handle
         * @param endCharHandle      last service's end handle
         * @param device
         */
        internal void DiscAllChars(ushort startCharHandle, ushort endCharHandle, BtDevice device)
        {
            DataFrame frame = new DataFrame();

            // Six bytes, each value little-endian: start handle, end handle, then connection
            // handle. Unlike DiscAllPrimaryServices, there is no IsConnected check.
            byte[] param = new byte[6];
            ushort connHandle = device.ConnectHandle;
            param[0] = LO_UINT16(startCharHandle);
            param[1] = HI_UINT16(startCharHandle);
            param[2] = LO_UINT16(endCharHandle);
            param[3] = HI_UINT16(endCharHandle);
            param[4] = LO_UINT16(connHandle);
            param[5] = HI_UINT16(connHandle);

            frame.Cmd = BtDeviceManager.CMD_DISCOVERY_ALL_CHARS;
            frame.Params = param;

            WriteDataFrame(frame);
        }

        /**
         * 根据Service的UUID指定，发现一个已知的Service
         * 注意：远程sdk不会返回数据，该数据的返回在mServiceDiscovery中，如果未找到irS，硬件会主动关掉连接
         * @param Service
         */
        internal void DiscPrimaryServiceByUUID(BtDevice device, UUID uuid)
        {
            // Only two-byte UUIDs fit the frame. A null byte array or any other length returns
            // without sending.
            if (uuid.uuidBytes == null || uuid.uuidBytes.Length != 2)
            {
                return;
            }

            DataFrame frame = new DataFrame();

            byte[] pData = new byte[4];
            // The UUID bytes are copied in stored order, ahead of the little-endian connection
            // handle.
            pData[0] = uuid.uuidBytes[0];
            pData[1] = uuid.uuidBytes[1];
            ushort connHandle = device.ConnectHandle;
            pData[2] = LO_UINT16(connHandle);
            pData[3] = HI_UINT16(connHandle);

            frame.Cmd = BtDeviceManager.CMD_DISCOVERY_SERVICE_BY_UUID;
            frame.Params = pData;

            WriteDataFrame(frame);
        }

        /**
        * 在制定的connection上，针对指定Service进行SceConnation搜索
        * 注意：远程sdk不会返回数据，该数据的返回在mDiscoverCharcteristicByUUIDListener中，如果未找到irS，硬件会主动关掉连接
        * @param Service
        */
        internal void DiscCharacteristicByUUID(BtDevice device, Service service, UUID uuid)
        {
            if (uuid.uuidBytes == null || uuid.uuidBytes.Length != 2)
            {
                return;
            }

            DataFrame frame = new DataFrame();

            // Eight bytes: UUID, service start handle, service end handle and connection handle.
            // Each handle is little-endian, and the UUID is copied as stored.
            byte[] param = new byte[8];
            param[0] = uuid.uuidBytes[0];
            param[1] = uuid.uuidBytes[1];
            ushort startHandle = service.StartHandle;
            ushort endHandle = service.EndHandle;
            param[2] = LO_UINT16(startHandle);
            param[3] = HI_UINT16(startHandle);
            param[4] = LO_UINT16(endHandle);
            param[5] = HI_UINT16(endHandle);
            ushort connHandle = device.ConnectHandle;
            param[6] = LO_UINT16(connHandle);
            param[7] = HI_UINT16(connHandle);

            frame.Cmd = BtDeviceManager.CMD_DISCOVERY_CHAR_BY_UUID;
            frame.Params = param;

            WriteDataFrame(frame);
        }

        internal void WriteCharValues(byte[] values, Characteristic characteristic, BtDevice device)
        {
            DataFrame frame = new DataFrame();

            ushort writibleHandle = characteristic.WritableHandle;

            ushort connHandle = device.ConnectHandle;
            // Five header bytes plus the data: writable handle, connection handle and one length
            // byte. Example: three values give an 8-byte frame with length byte 3. The length byte
            // keeps only the low eight bits of values.Length, so 300 values are announced as 44.
            byte[] param = new byte[5 + values.Length];
            int offset = 0;
            param[offset++] = LO_UINT16(writibleHandle);
            param[offset++] = HI_UINT16(writibleHandle);
            param[offset++] = LO_UINT16(connHandle);
            param[offset++] = HI_UINT16(connHandle);
            param[offset++] = (byte)values.Length;
            for (int i = 0; i < values.Length; i++)
            {
                param[offset++] = values[i];
            }

            frame.Cmd = BtDeviceManager.CMD_WRITE_CHAR;
            frame.Params = param;
            WriteDataFrame(frame);
        }

        internal void SetNotification(Characteristic characteristic, BtDevice device)
        {
            DataFrame frame = new DataFrame();

            // The handle sent is ReadableHandle + 2, computed as int and cast back to ushort, so
            // 0xFFFE wraps to 0x0000.
            ushort readableHandle = (ushort)(characteristic.ReadableHandle + 2);
            ushort connHandle = device.ConnectHandle;
            byte[] param = new byte[4];
            param[0] = LO_UINT16(readableHandle);
            param[1] = HI_UINT16(readableHandle);
            param[2] = LO_UINT16(connHandle);
            param[3] = HI_UINT16(connHandle);

            frame.Cmd = BtDeviceManager.CMD_SET_NOTIFICATION;
            frame.Params = param;
            WriteDataFrame(frame);
        }

        /// <summary>
        /// Builds a little-endian pair: lo = 0x34 and hi = 0x12 give 0x1234.
        /// </summary>
        protected ushort UINT16(byte lo, byte hi)
        {
            ushort u = (ushort)hi;
            u = (ushort)(u << 8 | lo);
            return u;
        }

        /// <summary>
        /// LO_UINT16 and HI_UINT16 split a value for little-endian framing: 0x1234 gives 0x34 and
        /// 0x12.
        /// </summary>
        protected byte LO_UINT16(ushort u)
        {
            return (byte)(u & 0xFF);
        }

        protected byte HI_UINT16(ushort u)
        {
            return (byte)(u >> 8);
        }


        /// <summary>
        /// The internal delegates type the per-frame events raised by the Report* methods. The
        /// public ones type the events outside callers can assign.
        /// </summary>
        internal delegate void DeviceConnectedHandle(byte[] addr, byte addrType, ushort connectHandle);
        internal delegate void DeviceDisconnectedHandle(ushort connectHandle);
        internal delegate void ServicesDiscoveredHandle(ushort startHandle, ushort endHandle, UUID serviceUUID, ushort connectHandle);
        internal delegate void ServiceDiscoveryFinishedHandle(ushort connectHandle);
        internal delegate void CharacteristicDiscoveredHandle(ushort readableHandle, ushort writtableHandle, byte permission, UUID charUUID, ushort connectHandle);
        internal delegate void CharacteristicDiscoveryFinishedHandle(ushort connectHandle);
        internal delegate void CharacteristicReadedHandle(ushort handle, ushort connectHandle, byte[] value);
        internal delegate void CharacteristicChangedHandle(ushort handle, ushort connectHandle, byte[] value);
        public delegate void SerialPortClosedHandle();
        public delegate void DeviceDiscoveredHandle(BtDevice device);
        public delegate void DiscoveryFinishedHandle();
        /// <summary>
        /// Receives true once a port answered the handshake, and false when the scan ends without a
        /// response.
        /// </summary>
        public delegate void HandShakeCallbackHandle(bool isSuccess);

        protected ComManager mComManager = new ComManager();
        protected Thread mWriteThread;
        /// <summary>
        /// Holds frames waiting for the write thread. It is also the monitor the writer waits on
        /// and WriteDataFrame pulses.
        /// </summary>
        internal LinkedList<DataFrame> mWriteBuffer = new LinkedList<DataFrame>();

        /// <summary>
        /// Each list is guarded by locking the list object itself.
        /// </summary>
        protected List<BtDevice> mConnectedBtDevices = new List<BtDevice>();
        protected List<BtDevice> mSearchedBtDevices = new List<BtDevice>();
        /// <summary>
        /// mHandShakeRunning guards StartHandShake and stops the scan loop. mHandShakeReceived is
        /// set by the handshake report and read by that loop.
        /// </summary>
        protected bool mHandShakeRunning = false;
        protected bool mHandShakeReceived = false;

        /// <summary>
        /// DisconnectDevice sets this to the handle being disconnected. ReportDisconnected resets
        /// it to 0 only when it holds 0xFFFE and the reported handle is 0.
        /// </summary>
        protected ushort mDisconnectHandle = 0;

        protected HandShakeCallbackHandle HandShakeCallback;
        internal DeviceConnectedHandle DeviceConnected;
        internal DeviceDisconnectedHandle DeviceDisconnected;
        internal ServicesDiscoveredHandle ServiceDiscovered;
        internal ServiceDiscoveryFinishedHandle ServiceDiscoveryFinished;
        internal CharacteristicDiscoveredHandle CharacteristicDiscovered;
        internal CharacteristicDiscoveryFinishedHandle CharacteristicDiscoveryFinished;
        internal CharacteristicReadedHandle CharacteristicReaded;
        internal CharacteristicChangedHandle CharacteristicChanged;
        /// <summary>
        /// These public event fields are plain delegate fields, so assigning one replaces its
        /// handler. InitHandle overwrites them with no-op defaults.
        /// </summary>
        public SerialPortClosedHandle SerialPortClosed;
        public DeviceDiscoveredHandle DeviceDiscovered;
        public DiscoveryFinishedHandle DiscoveryFinished;
    }
}
