namespace EspController
{
    /// <summary>
    /// Base result passed to command callbacks; IsOk stays false unless a command sets it on
    /// success.
    /// </summary>
    public class EspArgs
    {
        /// <summary>
        /// Gets or sets the cmd .
        /// </summary>
        /// <value>
        /// The cmd.
        /// </value>
        internal EspCommand Command { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is ok.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is ok; otherwise, <c>false</c>.
        /// </value>
        public bool IsOk { get; set; }
    }
}
