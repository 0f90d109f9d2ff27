/*
 * Chooses a FEF25 predicted-value equation by age band. InitData rounds height to one decimal and
 * reduces a copy of age: negative values become 0, then the value is divided by ten and rounded
 * away from zero. That reduced age only selects the equation, and both equations receive the
 * caller's unreduced age together with the rounded height.
 */
namespace DetectionSystem.Vendor.PredictedPfm
{
    public class YGStandardPredicatedPfmTool
    {
        private static void InitData(ref int age, ref double height)
        {
            if (age < 0)
            {
                age = 0;
            }
            height = System.Math.Round(height, 1, System.MidpointRounding.AwayFromZero);
            age = (int)System.Math.Round( age * 0.1, 0, System.MidpointRounding.AwayFromZero);
        }

        /// <summary>
        ///  肺活量在用力呼出25%时的流速 PredictedPFM.FEF25
        /// </summary>
        /// <param name="sex"></param>
        /// <param name="age"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static double GetFEF25PredicatedValue(int sex, int age, double height)
        {
            int lAge = age;
            double fValue = 0;
            InitData(ref lAge, ref height);
            // The reduced age decides the branch: 174 becomes 17 and goes to the Zapletal
            // equation, while 175 becomes 18 and goes to Fudan2011.
            if (lAge < 18)
            {
                fValue = ZapletalPredicatedPfmTool.GetFEF25PredicatedValue(sex, age, height);
            }
            else
            {
                fValue = Fudan2011PredicatedPfmTool.GetFEF25PredicatedValue(sex, age, height);
            }
            return fValue;
        }
    }
}
