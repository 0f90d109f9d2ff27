/*
 * Holds the FEF25 value read from an external-data frame.
 */
namespace PfmController.Data {
    public class BTExternalValues {
        public int FEF25 { get; set; }
    }
}
