/*
 * Holds the volume read from an extrapolated-volume frame.
 */
namespace PfmController.Data {
    public class BTExtrapolatedVolume {
        public int Volume { get; set; }
    }
}
