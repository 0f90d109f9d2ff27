/*
 * Holds one device error report; handleCmdError reads Time as seconds after 1970.
 */
namespace PfmController.Data {
    public class BtErrorInfo {
        public long Time { get; set; }
        public int Errorcode { get; set; }
    }
}
