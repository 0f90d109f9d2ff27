namespace EspController
{
    /// <summary>
    /// Result of a status query, with the overall status code and one entry for each open
    /// connection.
    /// </summary>
    public class EspGetConnectionArgs : EspArgs
    {
        /// <summary>
        /// ESP8266 is connected to AP, and created TCP or UDP
        /// </summary>
        public const int STATUS_CONNECT_TO_AP = 2;

        /// <summary>
        /// ESP8266 has created TCP or UDP transmission
        /// </summary>
        public const int STATUS_CONNECT_TCP_OR_UDP = 3;

        /// <summary>
        /// ESP8266 has disconnected TCP or UDP transmission
        /// </summary>
        public const int STATUS_DISCONNECT_CONNECTION = 4;

        /// <summary>
        /// ESP8266 does NOT connect to an AP
        /// </summary>
        public const int STATUS_NOT_CONNECT_TO_AP = 5;

        /// <summary>
        /// ESP8266 connection status
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// ESP8266 Connection infomation.
        /// </summary>
        public EspConnection[] Connections { get; set; } 
    }
}
