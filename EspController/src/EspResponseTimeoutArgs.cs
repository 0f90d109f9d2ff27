/*
 * Carries a timeout value, held as a long, in the result.
 */
namespace EspController
{
    public class EspResponseTimeoutArgs : EspArgs
    {
        public long Timeout { get; set; }
    }
}
