/*
 * Holds six integer counts, each filled from a single unsigned byte by PushAndPullTimesHandler.
 */
namespace Pfm680Driver.DevData
{
    public class DevPushAndPullTimes
    {
        public int Lx { get; set; }

        public int Li { get; set; }

        public int Mx { get; set; }

        public int Mi { get; set; }

        public int Hx { get; set; }

        public int Hi { get; set; }
    }
}
