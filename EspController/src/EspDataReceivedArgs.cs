using System;

namespace EspController
{
    /// <summary>
    /// Data received on a connection, with the remote address and port and the raw bytes.
    /// </summary>
    public class EspDataReceivedArgs : EspArgs
    {

        /// <summary>
        /// Gets or sets the connection id.
        /// </summary>
        /// <value>
        /// The connection id.
        /// </value>
        public int ConnectionId { get; set; }

        /// <summary>
        /// Gets or sets the remote ip address.
        /// </summary>
        /// <value>
        /// The remote ip address.
        /// </value>
        public String RemoteIpAddress { get; set; }
        /// <summary>
        /// Gets or sets the remote port.
        /// </summary>
        /// <value>
        /// The remote port.
        /// </value>
        public int RemotePort { get; set; }

        /// <summary>
        /// the binary data.
        /// </summary>
        public byte[] Data;
    }
}
