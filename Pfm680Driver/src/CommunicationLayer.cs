/*
 * Declares the transport the device pool drives. The layer is started, and restarted while it is
 * not ready. It can host an access point and send broadcast, UDP and per-connection TCP data. It
 * reports received data, connection changes, readiness changes and access point results through
 * settable delegate properties.
 */
using System.Net.Sockets;
namespace Pfm680Driver
{
    public delegate void ApConfigChangedHandler(string ssid, string passwd, bool IsSuccess);
    public delegate void ComunicationLayerChanged(bool IsReady, string port);
    /// <summary>
    /// Pfm680DevicePool reads connectionState as 0 connected, 1 disconnected and 2 disconnected by
    /// error, and ignores any other value.
    /// </summary>
    public delegate void ConnectionChangedHandler(int connectionId, int connectionState);

    internal interface CommunicationLayer
    {
        void Start();
        void Restart();
        void Stop();

        /// <summary>
        /// Stop and LayerName are part of the contract though nothing calls them; SendTcpData is
        /// called by Pfm680Context.Send.
        /// </summary>
        bool StartAp(string ssid, string passwd, bool randomChannel);
        bool SendTcpData(int connectionId, byte[] data);
        bool SendBroadcast(byte[] data);
        bool SendUdpData(string remoteIpAddress, int remotePort, byte[] data);
        bool CloseConnection(int connectionId);
        string GetRemoteAddressByConnectionId(int connectionId);
        int GetRemotePortByConnectionId(int connectionId);

        string LayerName { get; }
        string Ssid { get; }
        string Passwd { get; }
        ApConfigChangedHandler ApConfigChangedCallback { get; set; }
        DataReceivedHandler DataReceived { get; set; }
        ConnectionChangedHandler ConnectionChanged { get; set; }
        ComunicationLayerChanged LayerChanged { get; set; }

        bool IsReady { get; }
        string LocalIpAddress { get; }
        int LocalUdpPort { get; }
        int LocalTcpPort { get; }

    }

}
