/*
 * Public holder for predicted values, with one int per quantity. SetPredictedValuesHandler sends
 * only PEF through MMEF, each as two bytes, and reads none of the other fields.
 */
namespace Pfm680Driver.DevData
{
    public class DevPredictedValues
    {
        public int PEF { get; set; }
        public int FEV1 { get; set; }
        public int FVC { get; set; }
        public int FEV1pFVC { get; set; }
        public int FEF25 { get; set; }
        public int FEF50 { get; set; }
        public int FEF75 { get; set; }
        public int MMEF { get; set; }
        public int VC { get; set; }
        public int VCVT { get; set; }
        public int IRV { get; set; }
        public int ERV { get; set; }
        public int IC { get; set; }
        public int MVV { get; set; }
        public int MVVVT { get; set; }
        public int RR { get; set; }
    }
}
