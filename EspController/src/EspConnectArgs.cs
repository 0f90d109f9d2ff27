/*
 * Reports a connection's outcome as one of three state codes, together with its connection id.
 */
namespace EspController
{
    public class EspConnectArgs : EspArgs
    {
        public const int STATE_CONNECT = 0;
        public const int STATE_CLOSED = 1;
        public const int STATE_CONNECT_FAIL = 2;

        public int ConnectionState { get; set; }

        public int ConnectionId { get; set; }
    }
}
