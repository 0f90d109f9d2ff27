namespace EspController
{
    /// <summary>
    /// Result of starting UDP listening, with the bound local port and connection id.
    /// </summary>
    public class EspStartListenUdpArgs : EspArgs
    {

        /// <summary>
        /// Gets or sets the bound port.
        /// </summary>
        /// <value>
        /// The bound port.
        /// </value>
        public int BoundPort { get; set; }

        /// <summary>
        /// Gets or sets the id of connection.
        /// </summary>
        /// <value>
        /// The <see cref="ConnectionId"/>.
        /// </value>
        public int ConnectionId { get; set; }
    }
}
