namespace EspController
{
    /// <summary>
    /// Result of starting the TCP server, with the port requested.
    /// </summary>
    public class EspStartTcpServerArgs : EspArgs
    {
        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public int Port { get; set; }
    }
}
