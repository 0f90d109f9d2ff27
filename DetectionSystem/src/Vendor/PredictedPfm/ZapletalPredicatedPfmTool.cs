using System;

namespace DetectionSystem.Vendor.PredictedPfm
{
    /// <summary>
    //唯一参考文献
    //Z. Zapletal, T. Samánek, S. Paul. Lung Function In Children And Adolescents. Methods and references. Karger. 
    /// </summary>
    public class ZapletalPredicatedPfmTool
    {
        /// <summary>
        /// Sex 1 maps to 0 and every other value maps to 1. Age is divided by ten and truncated, so
        /// 179 becomes 17, unlike the rounding in YGStandardPredicatedPfmTool.
        /// </summary>
        private static void InitData(ref int sex, ref int age, ref double height)
        {
            if (age < 0)
            {
                age = 0;
            }
            //1代表男，2代表女
            //0 代表男，1代表女
            sex = sex == 1 ? 0 : 1;
            height = System.Math.Round(height, 1, System.MidpointRounding.AwayFromZero);
            age = (int)(age * 0.1);
        }

       

        /// <summary>
        /// 肺活量在用力呼出25%时的流速 
        /// PredictedPFM.FEF25
        /// </summary>
        /// <param name="sex"></param>
        /// <param name="age"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static double GetFEF25PredicatedValue(int sex, int age, double height)
        {
            InitData(ref sex, ref age, ref height);
            // The value stays 0 when the truncated age is 18 or more. Height 150 gives 10^(-4.0164
            // + 2.1541 × 2.1761), about 4.69.
            double fValue = 0;
            if (sex == 1)
            {
                if (age < 18)
                {
                    fValue = Math.Pow(10, -4.0164 + 2.1541 * Math.Log10(height));
                }
            }
            else
            {
                if (age < 18)
                {
                    fValue = Math.Pow(10, -4.0164 + 2.1541 * Math.Log10(height));
                }
            }
            return fValue;
        }
    }
}
