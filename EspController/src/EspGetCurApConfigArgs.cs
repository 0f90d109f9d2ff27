namespace EspController
{
    /// <summary>
    /// Current access point settings, with encryption, connection limit and hidden flag kept as raw
    /// numbers.
    /// </summary>
    public class EspGetCurApConfigArgs : EspArgs
    {

        /// <summary>
        /// the ssid
        /// </summary>
        public string Ssid { get; set; }

        /// <summary>
        /// the passwd
        /// </summary>
        public string Passwd { get; set; }

        /// <summary>
        /// the channel
        /// </summary>
        public int Channel { get; set; }

        /// <summary>
        /// the <see cref="Encryption"/>
        /// </summary>
        public int Encryption { get; set; }

        /// <summary>
        /// the MaxConnection
        /// </summary>
        public int MaxConnection { get; set; }

        /// <summary>
        /// the SsidHiden
        /// </summary>
        public int SsidHiden { get; set; }
    }
}
