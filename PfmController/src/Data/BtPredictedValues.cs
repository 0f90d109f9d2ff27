/*
 * A plain holder for the eight predicted values that PfmDeviceController.PredictedValues stores
 * and passes to SetPredictedValueServlet. Every value is 0 until set, and no range is checked.
 */
namespace PfmController.Data {
    public class BtPredictedValues {
        int pef;
        int fev1;
        int fvc;
        int fev1per;
        int fef25;
        int fef50;
        int fef75;
        int mmef;
        public int PEF { get { return pef; } set { pef = value; } }
        public int FEV1 { get{ return fev1;} set { fev1 = value; } }
        public int FVC { get { return fvc; } set { fvc = value; } }
        public int FEV1PER { get { return fev1per; } set { fev1per = value; } }
        public int FEF25 { get { return fef25; } set { fef25 = value; } }
        public int FEF50 { get { return fef50; } set { fef50 = value; } }
        public int FEF75 { get { return fef75; } set { fef75 = value; } }
        public int MMEF { get { return mmef; } set { mmef = value; } }
    }
}
