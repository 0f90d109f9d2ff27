namespace EspController
{
    /// <summary>
    /// Access point settings used by the start command, copied from its constructor arguments.
    /// </summary>
    public class EspStartApArgs : EspArgs
    {

        /// <summary>
        /// the ssid
        /// </summary>
        public string Ssid { get; set; }

        /// <summary>
        /// the password
        /// </summary>
        public string Passwd { get; set; }

        /// <summary>
        /// the channel
        /// </summary>
        public int Channel { get; set; }

    }
}
