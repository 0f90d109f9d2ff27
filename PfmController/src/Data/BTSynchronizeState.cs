/*
 * Holds a single Time value for the synchronize state.
 */
namespace PfmController.Data {
    public class BTSynchronizeState {
        public long Time { get; set; }
    }
}
