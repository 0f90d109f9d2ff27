/*
 * Holds one measurement record from a data frame. PfmDeviceController sets DeviceSN from the
 * cached serial number before reporting it, and Id is nullable and starts null.
 */
namespace PfmController.Data {
    public class BTPfmDataRecord {
        public int? Id { get; set; }
        public long Time { get; set; }
        public int Temperature { get; set; }
        public int PEF { get; set; }
        public int FEV1 { get; set; }
        public int FVC { get; set; }
        public int FEV1Per { get; set; }
        public int FEF50 { get; set; }
        public int FEF75 { get; set; }
        public int FEVd5 { get; set; }
        public int MMEF { get; set; }
        public string DeviceSN { get; set; }
    }
}
