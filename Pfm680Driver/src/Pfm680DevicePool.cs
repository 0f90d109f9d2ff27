/*
 * Keeps one process-wide pool that finds Pfm680 devices on the local network and asks them to
 * connect. GetInstance builds the pool, wires its EspComunication layer's callbacks and starts a
 * background loop. That loop creates an access point if none is set, disconnects devices whose
 * heartbeat lapsed, restarts the layer, and drives auto-connect or a delayed reconnect. A search
 * broadcasts a type 1 package, and checked replies on connection id 0 fill the searched list. A
 * type 2 package sent to one device asks it to connect. When the layer reports that TCP
 * connection, the device is matched by remote IP and registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pfm680Driver.Data;
using System.Net.Sockets;
using System.Security.Cryptography;
namespace Pfm680Driver
{
    public class Pfm680DevicePool
    {

       /// <summary>
       /// Guards only the creation of the singleton in GetInstance.
       /// </summary>
       private static object _lockObj = new object();

        /// <summary>
        /// Assigned only after Init has run, so the unlocked fast path in GetInstance never returns
        /// a pool whose layer callbacks are not yet wired.
        /// </summary>
        private static Pfm680DevicePool _devicePool = null;

        public const int CONNECT_ERROR_VERSION_UNSUPPORT = 224;

        //pfm680协议目前只有V1
        private const int MAX_VERSION = 1000;
        /// <summary>
        /// Both bounds go into every search and connect package, so equal values offer exactly one
        /// protocol version.
        /// </summary>
        private const int MIN_VERSION = 1000;

        /// <summary>
        /// Generated SSIDs are this 16-character prefix plus the 8-digit password, so a generated
        /// SSID is always 24 characters; StartAp relies on that length to recognise one.
        /// </summary>
        private const string SSID_PREFIX = "FENTEREL_HOSTED_";

        private const int CONNECTION_CONNECTED = 0;
        private const int CONNECTION_DISCONNECTED = 1;
        private const int CONNECTION_ERROR_DISCONNECTED = 2;

        /// <summary>
        /// Cap on connected devices, checked by Connect, by auto-connect and again when the layer
        /// reports a new TCP connection.
        /// </summary>
        private int _maxConnectionCount = 1;

        /// <summary>
        /// Devices that answered a search and are not yet connected; every access locks on the list
        /// itself.
        /// </summary>
        private List<Pfm680Device> _searchedDeviceList = new List<Pfm680Device>();
        /// <summary>
        /// Devices known by connection, filled through AddPfmDevice and looked up by connection id
        /// or remote IP; every access locks on the list itself.
        /// </summary>
        private List<Pfm680Device> _deviceList = new List<Pfm680Device>();




        /// <summary>
        /// True while a DoSearching run is sending broadcasts; clearing it and pulsing
        /// _searchingLock ends that run before its next broadcast.
        /// </summary>
        private bool _isSearching = false;
        private object _searchingLock = new object();
        private RandomNumberGenerator random = new RNGCryptoServiceProvider();

        /// <summary>
        /// Draws an unsigned 32-bit value and redraws while it is 4,200,000,000 or more, a multiple
        /// of 100,000,000, so the remainder below is evenly spread. The result is zero-padded to 8
        /// digits. For example, 4,123,456,789 becomes "23456789" and 123 becomes "00000123".
        /// </summary>
        private string NewApPassword()
        {
            byte[] buf = new byte[4];
            uint value;
            do
            {
                // The generator is shared by the loop thread and any caller of StartAp, so calls
                // to it are serialised.
                lock (random)
                {
                    random.GetBytes(buf);
                }
                value = BitConverter.ToUInt32(buf, 0);
            } while (value >= 4200000000u);
            return string.Format("{0:d8}", value % 100000000u);
        }


        private CommunicationLayer _communicationLayer = new EspComunication();

        /// <summary>
        /// Private so that instances come only from GetInstance.
        /// </summary>
        private Pfm680DevicePool()
        {
        }
        /// <summary>
        /// Double-checked creation: the first check skips the lock once the pool exists, and the
        /// second check inside the lock stops two threads from both building and initialising a
        /// pool.
        /// </summary>
        public static Pfm680DevicePool GetInstance()
        {
            if (_devicePool != null) return _devicePool;

            lock (_lockObj)
            {
                if (_devicePool == null)
                {
                    Pfm680DevicePool tempPool = new Pfm680DevicePool();
                    tempPool.Init();
                    _devicePool = tempPool;
                }
                return _devicePool;
            }
        }
        private void Init()
        {
            // Handlers are attached before Start so that events raised as soon as the layer starts
            // reach the pool.
            _communicationLayer.DataReceived += new DataReceivedHandler(DataReceived);
            _communicationLayer.ConnectionChanged += new ConnectionChangedHandler(DeviceConnectionChanged);
            _communicationLayer.LayerChanged += new ComunicationLayerChanged(ComunicationLayerChanged);
            _communicationLayer.ApConfigChangedCallback += new Pfm680Driver.ApConfigChangedHandler(DeviceApConfigChanged);
            _communicationLayer.Start();

            Thread t = new Thread(new ThreadStart(DoLoop));
            // A background thread, so the endless DoLoop does not keep the process alive.
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// With both arguments given they are passed through unchanged. If either is null, the
        /// layer's current pair is reused, but only when its SSID has the generated shape.
        /// Otherwise a new password is drawn and the SSID becomes the prefix plus that password.
        /// </summary>
        public void StartAp(string ssid, string passwd, bool randomChannel)
        {

            if (ssid == null || passwd == null)
            {
                ssid = _communicationLayer.Ssid;
                passwd = _communicationLayer.Passwd;
                // A current SSID is reused only when it starts with the prefix and is exactly 8
                // characters longer; any other SSID, or none, gets a freshly generated pair.
                if (ssid == null || !ssid.StartsWith(SSID_PREFIX) || ssid.Length != SSID_PREFIX.Length + 8)
                {
                    passwd = NewApPassword();
                    ssid = SSID_PREFIX + passwd;
                }
                _communicationLayer.StartAp(ssid, passwd, randomChannel);
            }
            else
            {
                _communicationLayer.StartAp(ssid, passwd, randomChannel);
            }

        }


        /// <summary>
        /// Accepts only devices still in the searched state, refuses when the connected count has
        /// reached the cap, and stops any running search first. A true result means the connect
        /// request was sent; the device counts as connected only after DeviceConnectionChanged sees
        /// the layer report the TCP connection.
        /// </summary>
        public bool Connect(Pfm680Device device)
        {
            if (device.DeviceState != Pfm680Context.STATE_SEARCHED)
            {
                return false;
            }
            if (GetConnectedPfmDevices().Count() >= _maxConnectionCount)
            {
                Console.WriteLine("max count....");
                return false;
            }
            CancelSearch();
            return DoConnect(device.SearchedDevice);
        }


        /// <summary>
        /// Refused while auto-connect is on, because DoLoop then searches by itself. Otherwise it
        /// clears the searched list and starts 10 broadcasts about one second apart on a background
        /// thread. It returns false if a search is already running.
        /// </summary>
        public bool StartSearch()
        {
            if (autoConnect)
            {
                return false;
            }
            if (!_isSearching)
            {
                ClearSearchedDevices();
                Thread t = new Thread(new ParameterizedThreadStart(DoSearching));
                t.IsBackground = true;
                t.Start(10);
                return true;
            }
            return false;
        }

        public bool CancelSearch()
        {
            // Setting the flag under the same lock DoSearching waits on, then pulsing, wakes its
            // one-second wait at once instead of after the timeout.
            lock (_searchingLock)
            {
                _isSearching = false;
                Monitor.PulseAll(_searchingLock);
            }
            return true;
        }



        public bool IsLinkerConnect
        {
            get { return _communicationLayer.IsReady; }
        }

        /// <summary>
        /// On by default. While true, DoLoop searches every cycle, search replies are connected
        /// automatically, StartSearch is refused, and scheduled reconnects are ignored.
        /// </summary>
        private bool autoConnect = true;
        public bool AutoConnect
        {
            get { return autoConnect; }
            set { autoConnect = value; }
        }

        public string Ssid
        {
            get { return _communicationLayer.Ssid; }
        }
        public string Passwd
        {
            get { return _communicationLayer.Passwd; }
        }

        /// <summary>
        /// No range check: a value of 0 or less makes Connect always return false and closes every
        /// reported connection.
        /// </summary>
        public int MaxConnectedDeviceCount
        {
            get { return _maxConnectionCount; }
            set { _maxConnectionCount = value; }
        }


        public delegate bool SyncInfoReceivedHandler(DataSyncInfo syncInfo, Pfm680Device device);
        public delegate void MvvDataRecordReceivedHandler(MvvDataRecord dataRecord, Pfm680Device device);
        public delegate void VcDataRecordReceivedHandler(VcDataRecord dataRecord, Pfm680Device device);
        public delegate void FvcDataRecordReceivedHandler(FvcDataRecord dataRecord, Pfm680Device device);
        public delegate void IntimeCurveReceivedHandler(IntimeCurve intimeCurve, Pfm680Device device);
        public delegate void ScanCodeContentReceivedHandler(String content, Pfm680Device device);
        public delegate void PushAndPullTimesReceivedHandler(PushAndPullTimes dataRecord, Pfm680Device device);
        public delegate void CalibrationDataReceivedHandler(CalibrationData dataRecord, Pfm680Device device);
        public delegate void CalibrationTrisFlowDataReceivedHandler(TrisFlowCalibrationData dataRecord, Pfm680Device device);
        public delegate void LinkerConnectionChangedHandler(bool isReady);
        public delegate void ApConfigChangedHandler(string ssid, string passwd, bool isSuccess);
        public delegate void DeviceConnectedHandler(Pfm680Device device);
        public delegate void DeviceDisconnectedHandler(Pfm680Device device);
        public delegate void DeviceStatechangedHandler(int deviceState, Pfm680Device device);
        public delegate void DeviceInitializedHandler(Pfm680Device device);
        public delegate void ConnectFailedHandler(int errorCode, Pfm680Device device);
        public delegate void DeviceSearchedHandler(Pfm680Device device);
        public delegate void SearchFinishedHandler();


        /// <summary>
        /// Callbacks are single delegate properties, so assigning one replaces the previous
        /// handler. Those raised in this class run on the search thread, the loop thread or the
        /// layer's callback thread.
        /// </summary>
        public LinkerConnectionChangedHandler LinkerConnectionChanged { get; set; }
        public ApConfigChangedHandler ApConfigChanged { get; set; }

        public DeviceConnectedHandler DeviceConnected { get; set; }
        public DeviceDisconnectedHandler DeviceDisconnected { get; set; }
        public DeviceInitializedHandler DeviceInitialized { get; set; }
        public DeviceStatechangedHandler DeviceStateChanged { get; set; }
        public FvcDataRecordReceivedHandler FvcDataRecordReceived { get; set; }
        public VcDataRecordReceivedHandler VcDataRecordReceived { get; set; }
        public MvvDataRecordReceivedHandler MvvDataRecordReceived { get; set; }
        public IntimeCurveReceivedHandler IntimeCurveReceived { get; set; }
        public ScanCodeContentReceivedHandler ScanCodeContentReceived { get; set; }
        public PushAndPullTimesReceivedHandler PushAndPullTimesReceived { get; set; }
        public CalibrationDataReceivedHandler CalibrationDataReceived { get; set; }
        public CalibrationTrisFlowDataReceivedHandler CalibrationTrisFlowDataReceived { get; set; }
        public SyncInfoReceivedHandler SyncInfoReceived { get; set; }
        public SearchFinishedHandler SearchFinished { get; set; }
        public ConnectFailedHandler DeviceConnectFailed { get; set; }
        public DeviceSearchedHandler DeviceSearched { get; set; }










        /// <summary>
        /// Walks backwards so that RemoveAt does not skip the entry after a removed one; every
        /// entry equal to the device is removed, not just the first.
        /// </summary>
        private void RemoveSearchedDevice(Pfm680Device device)
        {
            lock (_searchedDeviceList)
            {
                for (int i = _searchedDeviceList.Count - 1; i >= 0; i--)
                {
                    if (_searchedDeviceList[i].Equals(device))
                    {
                        _searchedDeviceList.RemoveAt(i);
                    }
                }
            }
        }
        private void ClearSearchedDevices()
        {
            lock (_searchedDeviceList)
            {
                _searchedDeviceList.Clear();
            }
        }
        /// <summary>
        /// Returns true when DeviceSearched should fire, meaning the device is new or its address
        /// changed. A serial already in the searched list only updates the stored address, and the
        /// incoming object is dropped. A serial in the device list is refused while connected;
        /// otherwise that entry is dropped so the device is tracked as searched only.
        /// </summary>
        private bool AddSearchedDevice(Pfm680Device device)
        {
            //检查设备是否已经搜索到
            lock (_searchedDeviceList)
            {

                for (int i = 0; i < _searchedDeviceList.Count(); i++)
                {
                    Pfm680Device theDevice = _searchedDeviceList[i];
                    if (theDevice.DeviceSN.Equals(device.DeviceSN))
                    {
                        if (theDevice.RemoteIpAddress != device.RemoteIpAddress)
                        {
                            // The stored SearchedDevice is updated in place and wrapped in a fresh
                            // Pfm680Device that replaces the old list entry.
                            theDevice.SearchedDevice.RemoteIpAddress = device.RemoteIpAddress;
                            theDevice = new Pfm680Device(theDevice.SearchedDevice, _communicationLayer, this);
                            _searchedDeviceList[i] = theDevice;
                            return true;

                        }
                        return false;
                    }
                }
            }

            //检查设备是否已经在设备列表中
            lock (_deviceList)
            {
                for (int i = _deviceList.Count() - 1; i >= 0; i--)
                {

                    Pfm680Device theDevice = _deviceList[i];
                    if (theDevice.DeviceSN.Equals(device.DeviceSN))
                    {
                        if (theDevice.RemoteIpAddress != device.RemoteIpAddress && !theDevice.IsConnected())
                        {
                            theDevice.SearchedDevice.RemoteIpAddress = device.RemoteIpAddress;
                            theDevice = new Pfm680Device(theDevice.SearchedDevice, _communicationLayer, this);
                            _deviceList[i] = theDevice;
                        }
                        if (theDevice.IsConnected())
                        {
                            return false;
                        }
                        // Only a device that is not connected reaches this point, so it leaves the
                        // device list before the incoming device joins the searched list.
                        _deviceList.RemoveAt(i);
                        break;
                    }
                }
            }
            lock (_searchedDeviceList)
            {
                _searchedDeviceList.Add(device);
            }
            return true;
        }
        /// <summary>
        /// Returns the first entry whose serial matches, or null.
        /// </summary>
        private Pfm680Device GetSearchedDeviceBySN(string deviceSN)
        {
            lock (_searchedDeviceList)
            {
                for (int i = 0; i < _searchedDeviceList.Count(); i++)
                {
                    if (_searchedDeviceList[i].DeviceSN.Equals(deviceSN))
                    {
                        return _searchedDeviceList[i];
                    }
                }
                return null;
            }
        }
        private Pfm680Device GetSearchedDeviceByRemoteAddress(string remoteAddress)
        {
            lock (_searchedDeviceList)
            {
                for (int i = 0; i < _searchedDeviceList.Count(); i++)
                {
                    if (_searchedDeviceList[i].RemoteIpAddress.Equals(remoteAddress))
                    {
                        return _searchedDeviceList[i];
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Returns a copy so that callers can iterate without holding the list lock.
        /// </summary>
        public List<Pfm680Device> GetSearchedDeviceList()
        {
            List<Pfm680Device> devices;
            lock (_searchedDeviceList)
            {
                devices = new List<Pfm680Device>(_searchedDeviceList);
                return devices;
            }
        }
        /// <summary>
        /// If this exact instance is already listed, nothing changes. Otherwise every entry with
        /// the same serial is replaced by it, and it is appended only when no serial matched. For
        /// example, [A(SN1)] plus B(SN1) gives [B].
        /// </summary>
        internal void AddPfmDevice(Pfm680Device device)
        {
            lock (_deviceList)
            {
                bool isFound = false;
                for (int i = 0; i < _deviceList.Count(); i++)
                {
                    Pfm680Device d = _deviceList[i];
                    if (ReferenceEquals(device, d))
                    {
                        isFound = true;
                        break;
                    }
                    if (device.DeviceSN.Equals(d.DeviceSN))
                    {
                        isFound = true;
                        _deviceList[i] = device;
                    }
                }
                if (!isFound)
                {
                    _deviceList.Add(device);
                }
            }
        }
        private void RemovePfmDevice(Pfm680Device device)
        {
            lock (_deviceList)
            {
                _deviceList.Remove(device);
            }
        }
        private Pfm680Device GetPfm680DeviceByConnectionId(int connectionId)
        {
            lock (_deviceList)
            {
                for (int i = 0; i < _deviceList.Count(); i++)
                {
                    if (_deviceList[i].ConnectionId == connectionId)
                    {
                        return _deviceList[i];
                    }
                }
                return null;
            }
        }
        public List<Pfm680Device> GetPfm680Devices()
        {
            lock (_deviceList)
            {
                return new List<Pfm680Device>(_deviceList);
            }
        }
        public List<Pfm680Device> GetConnectedPfmDevices()
        {
            lock (_deviceList)
            {
                List<Pfm680Device> devices = new List<Pfm680Device>(_deviceList.Count());
                for (int i = 0; i < _deviceList.Count(); i++)
                {
                    if (_deviceList[i].IsConnected())
                    {
                        devices.Add(_deviceList[i]);
                    }
                }
                return devices;
            }
        }
        /// <summary>
        /// Collects connected devices that are not locked and that have received nothing for more
        /// than MAX_HEARTBEAT_INTERVAL. For example, a device last heard 10.5 s ago qualifies,
        /// while one heard 9 s ago does not.
        /// </summary>
        private List<Pfm680Device> GetTimeoutPfmDevices()
        {
            lock (_deviceList)
            {
                List<Pfm680Device> devices = new List<Pfm680Device>(_deviceList.Count());
                DateTime now = DateTime.Now;
                for (int i = 0; i < _deviceList.Count(); i++)
                {
                    Pfm680Device device = _deviceList[i];
                    if (device.IsConnected() && !device.IsDeviceLocked)
                    {
                        if ((now - device.LastReceivedTime).TotalMilliseconds > MAX_HEARTBEAT_INTERVAL)
                        {
                            devices.Add(device);
                        }
                    }
                }
                return devices;
            }
        }


        private Pfm680Device GetPfm680DeviceByRemoteIpAddress(String remoteIpAddress)
        {
            lock (_deviceList)
            {
                for (int i = 0; i < _deviceList.Count(); i++)
                {
                    if (_deviceList[i].RemoteIpAddress.Equals(remoteIpAddress))
                    {
                        return _deviceList[i];
                    }
                }
                return null;
            }
        }

        public void OnDeviceSearchFinished()
        {
            if (SearchFinished != null)
            {
                SearchFinished();
            }
        }

        /// <summary>
        /// Reports the failure against the searched wrapper with the same serial, and stays silent
        /// if that device is no longer in the searched list.
        /// </summary>
        public void OnDeviceConnectFailed(SearchedPf680Device device, int errorCode)
        {
            Pfm680Device d = GetSearchedDeviceBySN(device.DeviceSN);
            if (d == null) return;
            if (DeviceConnectFailed != null)
            {
                DeviceConnectFailed(errorCode, d);
            }
        }





        /// <summary>
        /// Heartbeat limit in milliseconds used by GetTimeoutPfmDevices.
        /// </summary>
        private long MAX_HEARTBEAT_INTERVAL = 10000;
        /// <summary>
        /// A non-int argument falls back to 10 broadcasts. The check-and-set under _searchingLock
        /// keeps two runs from overlapping. SearchFinished fires after the broadcast loop, but not
        /// on the early returns for an overlapping run or an unusable local address.
        /// </summary>
        private void DoSearching(Object times)
        {
            if (!(times is int)) { times = 10; };
            lock (_searchingLock)
            {
                if (_isSearching) return;
                _isSearching = true;
            }
            BroadcastPackage broadcastPackage = new BroadcastPackage();
            String slocalIp = _communicationLayer.LocalIpAddress;
            if (slocalIp == null) { _isSearching = false; return; }
            String[] ips = slocalIp.Split('.');
            if (ips.Length != 4)
            {
                _isSearching = false;
                return;
            }
            byte[] localIp = new byte[4]{
	    						 (byte)int.Parse(ips[0]),
	    						 (byte)int.Parse(ips[1]),
	    						 (byte)int.Parse(ips[2]),
	    						 (byte)int.Parse(ips[3])
	    	};
            broadcastPackage.IP = localIp;
            broadcastPackage.UdpIP = localIp;
            broadcastPackage.Port = _communicationLayer.LocalTcpPort;
            broadcastPackage.UdpPort = _communicationLayer.LocalUdpPort;
            broadcastPackage.MaxVersion = MAX_VERSION;
            broadcastPackage.MinVersion = MIN_VERSION;
            broadcastPackage.Type = 1;
            byte[] packageData = broadcastPackage.ToBytes();
            int i = 0;
            // The flag is re-read on every pass, so CancelSearch or a failed broadcast ends the
            // run early.
            for (; i < (int)times && _isSearching; i++)
            {
                if (!_communicationLayer.SendBroadcast(packageData)) break;
                lock (_searchingLock)
                {
                    // Wait releases the lock while waiting and returns after one second or as soon
                    // as CancelSearch pulses.
                    Monitor.Wait(_searchingLock, 1000);
                }
            }
            _isSearching = false;
            if (SearchFinished != null)
            {
                SearchFinished();
            }


        }
        /// <summary>
        /// Counts connect requests sent by auto-connect since the last reset, so that several
        /// replies to one search cannot push past the cap. It is reset before each auto search and
        /// when a connection registers.
        /// </summary>
        private int tryAutoConnectCnt = 0;
        /// <summary>
        /// Runs a single broadcast on the calling loop thread, which blocks for up to one second in
        /// the wait after it.
        /// </summary>
        private bool DoAutoConnect()
        {
            tryAutoConnectCnt = 0;
            DoSearching(1);
            return true;
        }
        /// <summary>
        /// Builds the same package as a search but with Type 2, and sends it by UDP to the device's
        /// own address and port instead of broadcasting it. It returns false only when the local
        /// address is missing or has fewer than four parts. The result of the send itself is not
        /// checked.
        /// </summary>
        private bool DoConnect(SearchedPf680Device device)
        {
            BroadcastPackage broadcastPackage = new BroadcastPackage();
            String slocalIp = _communicationLayer.LocalIpAddress;
            if (slocalIp == null) { return false; }
            String[] ips = slocalIp.Split('.');
            // Unlike DoSearching, an address with more than four dot-separated parts passes here,
            // and only the first four are used.
            if (ips.Length < 4)
            {
                return false;
            }
            byte[] localIp = new byte[4]{
	    						 (byte)int.Parse(ips[0]),
	    						 (byte)int.Parse(ips[1]),
	    						 (byte)int.Parse(ips[2]),
	    						 (byte)int.Parse(ips[3])
	    	};
            broadcastPackage.IP = localIp;
            broadcastPackage.UdpIP = localIp;
            broadcastPackage.Port = _communicationLayer.LocalTcpPort;
            broadcastPackage.UdpPort = _communicationLayer.LocalUdpPort;
            broadcastPackage.Type = 2;
            broadcastPackage.MaxVersion = MAX_VERSION;
            broadcastPackage.MinVersion = MIN_VERSION;
            _communicationLayer.SendUdpData(device.RemoteIpAddress, device.RemotePort, broadcastPackage.ToBytes());

            return true;
        }



        /// <summary>
        /// Waits 3 s, then creates an access point with a generated pair if the layer has no SSID.
        /// About every 4 s it then disconnects timed-out devices and restarts the layer if it is
        /// not ready. It also sends a due reconnect, when auto-connect is off, or runs a
        /// one-broadcast search, when auto-connect is on and below the cap.
        /// </summary>
        private void DoLoop()
        {
            Thread.Sleep(3000);
            if (_communicationLayer.Ssid == null)
            {
                String pass = NewApPassword();
                String ssid = SSID_PREFIX + pass;
                _communicationLayer.StartAp(ssid, pass, false);
            }
            while (true)
            {
                //检查列表中的设备，有没有超时没收到心跳包的	
                List<Pfm680Device> devices = GetTimeoutPfmDevices();
                for (int i = 0; i < devices.Count(); i++)
                {
                    Pfm680Device device = devices[i];
                    Console.WriteLine("last received time: " + device.LastReceivedTime);
                    Console.WriteLine("received timeout");
                    Console.WriteLine("TIMEOUT AT: " + DateTime.Now);

                    device.Disconnect();
                }
                if (!_communicationLayer.IsReady)
                {
                    Thread.Sleep(1000);
                    Console.WriteLine("restart...");
                    _communicationLayer.Restart();
                }
                if (!autoConnect && reconnectDevice != null && DateTime.Now > reconnectTime)
                {
                    Console.WriteLine("RECONNECT.....");
                    DoConnect(reconnectDevice);
                    // Cleared after one attempt, so each scheduled reconnect is sent only once.
                    reconnectDevice = null;
                }
                if (autoConnect && GetConnectedPfmDevices().Count() < _maxConnectionCount)
                {
                    DoAutoConnect();
                }
                Thread.Sleep(4000);
            }
        }
        /// <summary>
        /// Only data on connection id 0 with more than two bytes is treated as a search reply, and
        /// true is returned in every case. The last two bytes hold the low 16 bits of the sum of
        /// the bytes before them, low byte first. For example, the payload 0x10 0x20 0xF0 sums to
        /// 0x120 and must end 0x20 0x01. A mismatch drops the reply silently.
        /// </summary>
        private bool DataReceived(int connectionId, String remoteIpAddress, int remotePort, byte[] data)
        {
            if (connectionId == 0 && data.Length > 2)
            {
                int checkSum = 0;
                for (int i = 0; i < data.Length - 2; i++)
                {
                    checkSum += data[i] & 0xff;
                }
                int dataCheckSum = (data[data.Length - 2]) | (data[data.Length - 1] << 8);

                if (dataCheckSum != (checkSum & 0xffff))
                {
                    return true;
                }
                int headerIndex = 0;
                // The serial number and the firmware version are read as consecutive strings, and
                // the index skips each string plus one separator byte.
                String deviceSN = DevDataHandler.StringUtils.FromBytes(data, headerIndex);
                headerIndex += deviceSN.Length + 1;
                String firmwareVersion = DevDataHandler.StringUtils.FromBytes(data, headerIndex);
                headerIndex += firmwareVersion.Length + 1;
                if (headerIndex < data.Length - 2)
                {
                    byte devType = data[headerIndex];
                }

                SearchedPf680Device device = new SearchedPf680Device();
                // The server address recorded for the device is the layer's current local address.
                device.ServerIp = _communicationLayer.LocalIpAddress;
                device.RemoteIpAddress = remoteIpAddress;
                device.RemotePort = remotePort;
                device.DeviceSN = deviceSN;
                device.FirmwareVersion = firmwareVersion;
                Pfm680Device pfm680Device = new Pfm680Device(device, _communicationLayer, this);
                pfm680Device.DeviceState = Pfm680Context.STATE_SEARCHED;
                if (AddSearchedDevice(pfm680Device))
                {
                    if (DeviceSearched != null)
                    {
                        DeviceSearched(pfm680Device);
                    }
                }
                // Runs even when AddSearchedDevice rejected the reply. With a cap of 1, no device
                // connected and a count of 0, one request is sent and the count becomes 1, so a
                // second reply in the same window sees 1 + 0 >= 1 and is skipped.
                if (autoConnect && tryAutoConnectCnt + GetConnectedPfmDevices().Count() < _maxConnectionCount)
                {
                    tryAutoConnectCnt++;
                    DoConnect(device);
                }

            }
            return true;
        }


        /// <summary>
        /// Forwards only the readiness flag; the port is dropped.
        /// </summary>
        private void ComunicationLayerChanged(bool isReady, String port)
        {
            if (LinkerConnectionChanged != null)
            {
                LinkerConnectionChanged(isReady);
            }
        }
        private void DeviceApConfigChanged(String ssid, String passwd, bool isSuccess)
        {
            if (ApConfigChanged != null)
            {
                ApConfigChanged(ssid, passwd, isSuccess);
            }
        }
        /// <summary>
        /// For a new connection it first closes it if the cap is reached. Otherwise it matches the
        /// remote IP against the searched list, then against disconnected entries of the device
        /// list. Such an entry is removed and rewrapped fresh. An unmatched connection, including
        /// one with a null remote address, is closed. A matched device leaves the searched list, is
        /// registered with the connection id, and the auto-connect count resets.
        /// </summary>
        private void DeviceConnectionChanged(int connectionId, int connectionState)
        {
            switch (connectionState)
            {
                case CONNECTION_CONNECTED:
                    {
                        if (GetConnectedPfmDevices().Count() >= _maxConnectionCount)
                        {
                            _communicationLayer.CloseConnection(connectionId);
                            break;
                        }
                        Console.WriteLine("CONNECTED: " + connectionId);
                        Console.WriteLine("AT " + DateTime.Now);
                        String remoteIp = _communicationLayer.GetRemoteAddressByConnectionId(connectionId);
                        int remotePort;
                        remotePort = _communicationLayer.GetRemotePortByConnectionId(connectionId);
                        Pfm680Device device = null;
                        if (remoteIp != null)
                        {
                            device = GetSearchedDeviceByRemoteAddress(remoteIp);
                        }
                        if (device == null)
                        {
                            device = GetPfm680DeviceByRemoteIpAddress(remoteIp);
                            if (device != null && device.IsConnected()) { device = null; }
                            if (device != null)
                            {
                                RemovePfmDevice(device);
                                device = new Pfm680Device(device.SearchedDevice, _communicationLayer, this);
                            }
                        }
                        if (device == null)
                        {
                            _communicationLayer.CloseConnection(connectionId);
                            break;
                        }

                        RemoveSearchedDevice(device);
                        device.RegisterDevice(connectionId);
                        tryAutoConnectCnt = 0;
                        break;
                    }
                case CONNECTION_DISCONNECTED:
                    {

                        // Unknown connection ids are ignored; a known device is released without
                        // any reconnect being scheduled.
                        Pfm680Device device = GetPfm680DeviceByConnectionId(connectionId);
                        if (device == null) break;
                        Console.WriteLine("DISCONNECT AT " + DateTime.Now);


                        device.ReleaseDevice();

                        break;

                    }
                case CONNECTION_ERROR_DISCONNECTED:
                    {
                        Pfm680Device device = GetPfm680DeviceByConnectionId(connectionId);
                        if (device == null) break;
                        Console.WriteLine("DISCONNECT AT " + DateTime.Now);
                        device.ReleaseDevice();

                        Console.WriteLine("LAST RECEIVED TIME: " + device.LastReceivedTime);
                        Console.WriteLine("RECONNECT DEVICE/////////");
                        Console.WriteLine("AT " + DateTime.Now);

                        // Keeps one pending reconnect, 15 s from now, so a later error disconnect
                        // overwrites an earlier one. DoLoop acts on it only while auto-connect is
                        // off.
                        this.reconnectTime = DateTime.Now.Add(TimeSpan.FromMilliseconds(15000));
                        this.reconnectDevice = device.SearchedDevice;

                        break;
                    }
                default:
                    {
                        break;
                    }

            }
        }

        /// <summary>
        /// Written by the connection callback and read and cleared by DoLoop, without a lock.
        /// </summary>
        private DateTime reconnectTime;
        private SearchedPf680Device reconnectDevice;

    }
}
