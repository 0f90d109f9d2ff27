using System;

namespace EspController
{
    /// <summary>
    /// One entry of the module's connection status listing.
    /// </summary>
    public class EspConnection
    {
        /// <summary>
        /// TCP Client.
        /// </summary>
        public const int TELTYPE_CLIENT = 0;

        /// <summary>
        /// TCP Server.
        /// </summary>
        public const int TELTYPE_SERVER = 1;

        /// <summary>
        /// Connection specific ID. Range: 0-4.
        /// </summary>
        public int ConnectionId { get; set; }

        /// <summary>
        /// TYPE;<“TCP”or“UDP”>* 
        /// </summary>
        public String Type { get; set; }

        /// <summary>
        /// IP address of the remote host. 
        /// </summary>
        public String RemoteIpAddress { get; set; }

        /// <summary>
        /// Remote port value. 
        /// </summary>
        public int RemotePort { get; set; }

        /// <summary>
        /// ESP8266 local port value.
        /// </summary>
        public int LocalPort { get; set; }

        /// <summary>
        /// TCP Entity Type. 0: TCP client. 1: TCP server
        /// </summary>
        public int Tetype { get; set; }
    }
}
