namespace EspController
{
    /// <summary>
    /// Device open or closed state, held in State as STATE_CLOSED or STATE_OPEN.
    /// </summary>
    public class EspDeviceStateChangedArgs : EspArgs
    {
        public const int STATE_CLOSED = 0;
        public const int STATE_OPEN = 1;
        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public int State { get; set; }
    }
}
