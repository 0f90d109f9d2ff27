namespace EspController
{
    /// <summary>
    /// Result of a TCP send, with the length and connection id.
    /// </summary>
    public class EspSendTcpDataArgs : EspArgs
    {
        /// <summary>
        /// Gets or sets the data length.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        public int Length { get; set; }

        /// <summary>
        /// Gets or sets the connection.
        /// </summary>
        /// <value>
        /// The <see cref="ConnectionId"/>.
        /// </value>
        public int ConnectionId { get; set; }
    }
}
