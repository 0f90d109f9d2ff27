/*
 * Carries the data length in the result of a broadcast send.
 */
namespace EspController
{
    public class EspSendBroadcastDataArgs : EspArgs
    {
        public int Length { get; set; }
    }
}
