/*
 * Runs the network layer over an ESP device found by scanning serial ports. It hosts an AP, a TCP
 * server on port 9000 and a UDP listener on 9001, and turns device events into DataReceived,
 * ConnectionChanged, LayerChanged and ApConfigChangedCallback calls. Start, Restart and Stop run
 * DoStart or DoStop on background threads that lock on the instance. Device commands answer
 * through callbacks, so connect and close ids are cached in fields until the connection list
 * returns. A disconnect that comes more than 1500 ms after the last CloseConnection marks the
 * channel dirty and moves the AP to another channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Pfm680Driver
{
    class EspComunication : CommunicationLayer
    {

        /// <summary>
        /// Filled from the device's current AP config or a confirmed StartAp; DoJumpChannel does
        /// nothing while either is null.
        /// </summary>
        private String ssid;
        private String passwd;
        private EspController.EspDevice espDevice;
        /// <summary>
        /// AP channel: DoJumpChannel keeps it within 1 to 13, and a random StartAp picks from 1 to
        /// 12.
        /// </summary>
        private int channel = 11;
        /// <summary>
        /// Channels DoJumpChannel avoids. The constructor seeds four, and each unexpected
        /// disconnect appends the current channel.
        /// </summary>
        private List<int> dirtyChannel = new List<int>();
        private int udpConnectionId;
        private String localIpAddress = "192.168.4.1";
        private int localTcpPort = 9000;
        private int localUdpPort = 9001;
        private String remoteBroadcastAddress = "192.168.4.0";
        private int remoteBroadcastPort = 7680;
        /// <summary>
        /// Connection id waiting to be reported once the connection list returns. -1 means none is
        /// pending, and only ids above 0 are reported.
        /// </summary>
        private int cachedConnectionId = -1;
        private int cachedConnectionState;
        /// <summary>
        /// Id that CloseConnection was last asked to close; -1 until the first call.
        /// </summary>
        private int cachedDisconnectConnectionId = -1;
        /// <summary>
        /// Time of the last CloseConnection. Disconnects within 1500 ms of it count as requested
        /// and trigger no channel jump.
        /// </summary>
        private DateTime lastDisconnectCmdTime = DateTime.Now;
        /// <summary>
        /// Last connection list fetched from the device, used for address and port lookups; lookups
        /// and refreshes lock on it.
        /// </summary>
        private List<EspController.EspConnection> connections = new List<EspController.EspConnection>(4);

        /// <summary>
        /// Returned as LayerName and passed with each LayerChanged call.
        /// </summary>
        private String port = "COM";

        public ApConfigChangedHandler ApConfigChangedCallback { get; set; }

        public DataReceivedHandler DataReceived { get; set; }

        public ComunicationLayerChanged LayerChanged { get; set; }

        public ConnectionChangedHandler ConnectionChanged { get; set; }

        public EspComunication()
        {
            // Channels 2, 3, 13 and 14 start out dirty, so a jump picks them only when all three
            // tries fail.
            this.dirtyChannel.Add(2);
            this.dirtyChannel.Add(3);
            this.dirtyChannel.Add(13);
            this.dirtyChannel.Add(14);
        }

        /// <summary>
        /// Returns at once, while scanning and setup run on a background thread, so IsReady may
        /// still be false right after the call.
        /// </summary>
        public void Start()
        {
            Thread thr = new Thread(() =>
                {
                    DoStart();
                });
            thr.IsBackground = true;
            thr.Start();
        }

        /// <summary>
        /// Behaves like Start: DoStart returns early if a device is already open, so this only
        /// reopens a closed or missing device.
        /// </summary>
        public void Restart()
        {
            Thread thr = new Thread(() =>
            {
                DoStart();
            });
            thr.IsBackground = true;
            thr.Start();
        }

        /// <summary>
        /// Closes the device on a background thread. Its event handlers stay attached until the
        /// next DoStart replaces the device.
        /// </summary>
        public void Stop()
        {
            Thread thr = new Thread(() =>
            {
                DoStop();
            });
            thr.IsBackground = true;
            thr.Start();
        }

        /// <summary>
        /// The ssid and password are not stored here; EspStartApCallback keeps them only once the
        /// device confirms. Next(12) + 1 picks a channel from 1 to 12.
        /// </summary>
        public bool StartAp(String ssid, String passwd, bool randomChannel)
        {
            if (!this.IsReady)
            {
                return false;
            }
            if (randomChannel)
            {
                this.channel = new Random().Next(12) + 1;
            }
            this.espDevice.CmdStartAp(ssid, passwd, this.channel, EspStartApCallback);
            return true;
        }

        /// <summary>
        /// true means the command was handed to the device, not that the data arrived. A null data
        /// array throws at data.Length.
        /// </summary>
        public bool SendTcpData(int connectionId, byte[] data)
        {
            if (!this.IsReady)
            {
                return false;
            }
            this.espDevice.CmdSendTcp(connectionId, data, 0, data.Length, EspSendTcpCallback);
            return true;
        }

        /// <summary>
        /// Broadcasts to port 7680 through the stored UDP connection id.
        /// </summary>
        public bool SendBroadcast(byte[] data)
        {
            if (!this.IsReady)
            {
                return false;
            }
            this.espDevice.CmdSendBroadcast(this.udpConnectionId, this.remoteBroadcastPort, data, 0, data.Length, this.EspSendBroadcastCallback);
            return true;
        }

        public bool SendUdpData(String remoteIpAddress, int remotePort, byte[] data)
        {
            if (!this.IsReady)
            {
                return false;
            }
            this.espDevice.CmdSendUdp(this.udpConnectionId, remoteIpAddress, remotePort, data, 0, data.Length, this.EspSendUdpCallback);
            return true;
        }

        /// <summary>
        /// With no open device, the connection is reported closed (state 1) at once and false is
        /// returned. Otherwise the close is sent only if the id still appears in a fresh connection
        /// list; see EspPreCloseConnectionCheckCallback.
        /// </summary>
        public bool CloseConnection(int connectionId)
        {
            if (!this.IsReady)
            {
                if (this.ConnectionChanged != null)
                {
                    this.ConnectionChanged(connectionId, 1);
                }
                return false;
            }
            this.cachedDisconnectConnectionId = connectionId;
            // Opens the 1500 ms window in which the resulting disconnect is not treated as an
            // unexpected drop.
            this.lastDisconnectCmdTime = DateTime.Now;
            this.espDevice.CmdGetConnections((s, a) =>
            {
                // Writes this call's id back before the check, so the check uses it even if a
                // later CloseConnection changed the field in the meantime.
                this.cachedDisconnectConnectionId = connectionId;
                this.EspPreCloseConnectionCheckCallback(s, a);
            });
            return true;
        }

        public String LocalIpAddress
        {
            get { return this.localIpAddress; }
        }

        public int LocalTcpPort
        {
            get { return this.localTcpPort; }
        }

        public int LocalUdpPort
        {
            get { return this.localUdpPort; }
        }
        
        /// <summary>
        /// True only while a device was found and reports itself open. Every command method checks
        /// this first.
        /// </summary>
        public bool IsReady
        {
            get { return this.espDevice != null && this.espDevice.IsOpen; }
        }

        public String LayerName
        {
            get { return this.port; }
        }

        public String Ssid
        {
            get { return this.ssid; }
        }

        public String Passwd
        {
            get { return this.passwd; }
        }

        /// <summary>
        /// Searches the last fetched connection list; an unknown id gives null.
        /// </summary>
        public String GetRemoteAddressByConnectionId(int connectionId)
        {
            lock (this.connections)
            {
                for (int i = 0; i < this.connections.Count(); i++)
                {
                    if (this.connections[i].ConnectionId == connectionId)
                    {
                        return this.connections[i].RemoteIpAddress;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Gives -1 for an id not in the last fetched list.
        /// </summary>
        public int GetRemotePortByConnectionId(int connectionId)
        {
            lock (this.connections)
            {
                for (int i = 0; i < this.connections.Count(); i++)
                {
                    if (this.connections[i].ConnectionId == connectionId)
                    {
                        return this.connections[i].RemotePort;
                    }
                }
                return -1;
            }
        }

        private void DoStart()
        {
            // Locking on the instance keeps DoStart and DoStop from interleaving when several of
            // their threads run at once.
            lock (this)
            {
                if (this.espDevice != null && this.espDevice.IsOpen)
                {
                    return;
                }
                // Detaching the handlers stops the old device's events from reaching this object
                // before another device is scanned.
                if (this.espDevice != null)
                {
                    this.espDevice.DeviceStateChanged -= this.EspDeviceStateChanged;
                    this.espDevice.DataReceived -= this.EspDataReceived;
                    this.espDevice.ResponseTimeout -= this.EspResponseTimeout;
                    this.espDevice.ConnectionChanged -= this.EspConnectionChanged;
                }
                this.espDevice = EspController.EspDevice.ScanEspSerialPort();
                // A null scan result leaves the layer not ready and raises no event.
                if (this.espDevice != null)
                {
                    // Reads the AP config already on the device, then closes any connections left
                    // from before; both results arrive through their callbacks.
                    this.espDevice.CmdGetCurApConfig(this.EspGetCurApConfigCallback);
                    this.espDevice.CmdGetConnections(this.EspDisconnectAllCallback);
                    this.espDevice.DeviceStateChanged += this.EspDeviceStateChanged;
                    this.espDevice.DataReceived += this.EspDataReceived;
                    this.espDevice.ResponseTimeout += this.EspResponseTimeout;
                    this.espDevice.ConnectionChanged += this.EspConnectionChanged;
                    // The open event is raised by hand so that LayerChanged(true) fires for the
                    // newly found device.
                    EspController.EspDeviceStateChangedArgs args = new EspController.EspDeviceStateChangedArgs();
                    args.IsOk = true;
                    args.State = EspController.EspDeviceStateChangedArgs.STATE_OPEN;
                    this.EspDeviceStateChanged(this.espDevice, args);
                    this.espDevice.CmdSetRfPower(82, null);
                    // UDP listening and the TCP server are started here, and again after each
                    // confirmed StartAp.
                    this.espDevice.CmdStartListenUdp(this.localUdpPort,
                        0, 
                        this.EspStartListenUdpCallback);
                    this.espDevice.CmdStartTcpServer(this.LocalTcpPort, this.EspStartTcpServerCallback);
                }                
            }
        }

        private void DoStop()
        {
            lock (this)
            {
                // Stopping a missing or closed device does nothing.
                if (this.espDevice == null || !this.espDevice.IsOpen)
                {
                    return;
                }
                this.espDevice.Close();
            }
        }

        /// <summary>
        /// Moves the AP after an unexpected disconnect. Each try steps 7 channels ahead within 1 to
        /// 13; from 11 this gives ((10 + 7) % 13) + 1 = 5. A dirty channel or the starting channel
        /// is rejected, and after three tries the last candidate is used anyway.
        /// </summary>
        private void DoJumpChannel()
        {
            if (this.ssid == null || this.passwd == null)
            {
                return;
            }
            int previousChannel = this.channel;
            int attempts = 0;
            while (attempts++ < 3)
            {
                this.channel = ((this.channel - 1 + 7) % 13) + 1;
                bool contain = false;
                for (int i = 0; i < this.dirtyChannel.Count(); i++)
                {
                    if (this.dirtyChannel[i] == this.channel)
                    {
                        contain = true;
                        break;
                    }
                }
                // A difference below 1 means the candidate equals the channel the jump started
                // from.
                if (Math.Abs(previousChannel - this.channel) < 1)
                {
                    contain = true;
                }
                if (!contain)
                {
                    break;
                }
            }
            // randomChannel is false, so StartAp uses the channel chosen above.
            this.StartAp(this.ssid, this.passwd, false);
            Console.WriteLine("JUMP CHANNEL: " + this.channel);
        }

        private void EspDataReceived(EspController.EspDevice device, EspController.EspDataReceivedArgs args)
        {
            // Passes the data on unchanged, with its connection id and remote endpoint.
            if (this.DataReceived != null)
            {
                this.DataReceived(args.ConnectionId, args.RemoteIpAddress, args.RemotePort, args.Data);
            }
        }

        private void EspResponseTimeout(EspController.EspDevice device, EspController.EspResponseTimeoutArgs args)
        {
            
        }

        private void EspDeviceStateChanged(EspController.EspDevice device, EspController.EspDeviceStateChangedArgs args)
        {
            // On any state other than open, every tracked connection with an id above 0 is
            // reported closed (state 1) before LayerChanged(false).
            if (args.State == EspController.EspDeviceStateChangedArgs.STATE_OPEN)
            {
                if (this.LayerChanged != null)
                {
                    this.LayerChanged(true, this.port);
                }
            }
            else
            {
                for (int i = 0; i < this.connections.Count(); i++)
                {
                    if (this.connections[i].ConnectionId > 0 && this.ConnectionChanged != null)
                    {
                        this.ConnectionChanged(this.connections[i].ConnectionId, 1);
                    }
                }
                if (this.LayerChanged != null)
                {
                    this.LayerChanged(false, this.port);
                }
            }
            
        }

        private void EspConnectionChanged(EspController.EspDevice device, EspController.EspConnectArgs args)
        {
            // STATE_CONNECT is a new connection. The list is refreshed first so its remote address
            // can be looked up when the event is raised.
            if (args.ConnectionState == EspController.EspConnectArgs.STATE_CONNECT)
            {
                int connectionId = args.ConnectionId;
                int connectionState = args.ConnectionState;
                // The lambda also captures the id and state and writes them back. A second connect
                // that arrives before this list returns therefore does not change which connection
                // this refresh reports.
                this.cachedConnectionId = connectionId;
                this.cachedConnectionState = connectionState;
                device.CmdGetConnections((s, a) =>
                {
                    this.cachedConnectionId = connectionId;
                    this.cachedConnectionState = connectionState;
                    this.EspGetConnectionsCallback(s, a);
                });
            }
            else
            {
                // Other states are reported at once, then checked against the 1500 ms window
                // opened by CloseConnection.
                if (this.ConnectionChanged != null)
                {
                    this.ConnectionChanged(args.ConnectionId, args.ConnectionState);
                }
                if ((DateTime.Now - this.lastDisconnectCmdTime).TotalMilliseconds > 1500)
                {
                    // Trimming at index 4 keeps the four seeded channels. The list then holds at
                    // most six entries, and the last two are the most recent dirty channels.
                    if (this.dirtyChannel.Count() > 5)
                    {
                        this.dirtyChannel.RemoveAt(4);
                    }
                    this.dirtyChannel.Add(this.channel);
                    this.DoJumpChannel();
                }
            }
        }

        private void EspStartApCallback(object sender, EspController.EspStartApArgs args)
        {
            // On success the confirmed ssid, password and channel replace the stored ones, and the
            // UDP listener and TCP server are started again. On failure the callback gets the ssid
            // and password from args with false.
            if (args.IsOk)
            {
                this.ssid = args.Ssid;
                this.passwd = args.Passwd;
                this.channel = args.Channel;
                if (this.ApConfigChangedCallback != null)
                {
                    this.ApConfigChangedCallback.Invoke(args.Ssid, args.Passwd, true);
                }
                this.espDevice.CmdStartListenUdp(this.localUdpPort, 
                    0, 
                    this.EspStartListenUdpCallback);
                this.espDevice.CmdStartTcpServer(this.LocalTcpPort, this.EspStartTcpServerCallback);
            }
            else
            {
                if (this.ApConfigChangedCallback != null)
                {
                    this.ApConfigChangedCallback.Invoke(args.Ssid, args.Passwd, false);
                }
            }
        }

        private void EspSendTcpCallback(object sender, EspController.EspSendTcpDataArgs args)
        {
            
        }

        private void EspSendBroadcastCallback(object sender, EspController.EspSendBroadcastDataArgs args)
        {
           
        }

        private void EspSendUdpCallback(object sender, EspController.EspSendUdpDataArgs args)
        {
            
        }

        /// <summary>
        /// Runs on the fresh connection list. An id still present is closed on the device; an id no
        /// longer listed is reported closed (state 1) here.
        /// </summary>
        private void EspPreCloseConnectionCheckCallback(object sender, EspController.EspGetConnectionArgs args)
        {
            int targetConnectionId = this.cachedDisconnectConnectionId;
            if (this.cachedDisconnectConnectionId < 0)
            {
                return;
            }
            foreach (EspController.EspConnection conn in args.Connections)
            {
                Console.WriteLine("pre check connectionid: " + conn.ConnectionId + ", " + targetConnectionId);
                if (conn.ConnectionId == targetConnectionId)
                {
                    this.espDevice.CmdCloseConnection(targetConnectionId, this.EspCloseConnectionCallback);
                    return;
                }
            }
            if (this.ConnectionChanged != null)
            {
                this.ConnectionChanged(targetConnectionId, 1);
            }
        }

        private void EspCloseConnectionCallback(object sender, EspController.EspArgs args)
        {
           
        }

        private void EspStartTcpServerCallback(object sender, EspController.EspStartTcpServerArgs args)
        {

        }

        private void EspStartListenUdpCallback(object sender, EspController.EspStartListenUdpArgs args)
        {
            
        }

        /// <summary>
        /// A failed refresh keeps the old list, but a pending connect is still reported. It is then
        /// reset to -1 so it is reported only once.
        /// </summary>
        private void EspGetConnectionsCallback(object sender, EspController.EspGetConnectionArgs args)
        {
            if (args.IsOk)
            {
                lock (this.connections)
                {
                    this.connections.Clear();
                    this.connections.AddRange(args.Connections);
                }
            }
            if (this.cachedConnectionId > 0)
            {
                if (this.ConnectionChanged != null)
                {
                    this.ConnectionChanged(this.cachedConnectionId, this.cachedConnectionState);
                }
                this.cachedConnectionId = -1;
            }
        }

        /// <summary>
        /// Closes every connection with an id above 0 found when the device was opened, with no
        /// callback attached to these closes.
        /// </summary>
        private void EspDisconnectAllCallback(object sender, EspController.EspGetConnectionArgs args)
        {
            if (args.IsOk)
            {
                for (int i = 0; i < args.Connections.Count(); i++)
                {
                    if (args.Connections[i].ConnectionId > 0)
                    {
                        this.espDevice.CmdCloseConnection(args.Connections[i].ConnectionId, null);
                    }
                }
            }
        }

        /// <summary>
        /// Adopts the AP the device already runs, which gives DoJumpChannel the ssid and password
        /// it needs without calling StartAp.
        /// </summary>
        private void EspGetCurApConfigCallback(object sender, EspController.EspGetCurApConfigArgs args)
        {
            if (args.IsOk)
            {
                this.ssid = args.Ssid;
                this.passwd = args.Passwd;
                this.channel = args.Channel;
                if (this.ApConfigChangedCallback != null)
                {
                    this.ApConfigChangedCallback.Invoke(args.Ssid, args.Passwd, true);
                }
            }
        }
    }
}
