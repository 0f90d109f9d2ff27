/*
 * Holds one lung-function measurement as string fields, and orders such records by time with the
 * latest first.
 */
using System;

namespace BasicModule.Desensitization.Model
{
    public class PfmDataAPIModel : IComparable
    {
        public string device_sn { get; set; }
        public string patient_id { get; set; }
        public string pef { get; set; }
        public string fev0d5 { get; set; }
        public string fev1 { get; set; }
        public string fvc { get; set; }
        public string mmef { get; set; }
        public string time { get; set; }
        public string fev1_rate { get; set; }
        public string fef50 { get; set; }
        public string fef75 { get; set; }
        public string ft_curve { get; set; }
        public string fv_curve { get; set; }
        public string vt_curve { get; set; }
        public string patient_name { get; set; }
        public int CompareTo(object obj)
        {
            PfmDataAPIModel other = (PfmDataAPIModel)obj;

            // Comparing other's time with this one's gives a descending sort: this at 100 and
            // other at 200 gives a positive result, so this goes after. A time that is not a whole
            // number throws.
            return long.Parse(other.time).CompareTo(long.Parse(this.time));
        }

    }
}
