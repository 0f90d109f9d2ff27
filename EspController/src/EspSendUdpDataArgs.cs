namespace EspController
{
    /// <summary>
    /// Result of a UDP send; Length is the clamped count actually requested, not the caller's
    /// count.
    /// </summary>
    public class EspSendUdpDataArgs : EspArgs
    {
        /// <summary>
        /// Gets or sets the connection id.
        /// </summary>
        /// <value>
        /// The connection id.
        /// </value>
        public int ConnectionId { get; set; }

        /// <summary>
        /// Gets or sets the data length.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        public int Length { get; set; }

        /// <summary>
        /// Gets or sets the ip address.
        /// </summary>
        /// <value>
        /// The ip address.
        /// </value>
        public string IpAddress { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public int Port { get; set; }

    }
}
