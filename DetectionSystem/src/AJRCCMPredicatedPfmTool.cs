/*
 * Computes predicted spirometry values (FEV1, FVC, PEF, MMEF) and their lower limits of normal
 * from sex, integer age and height. Every method is a stateless static function of the form b0 +
 * b1·age + b2·age² + b3·height². It picks one coefficient set by sex and an age cutoff, and for
 * PEF also by race. Each LLN method repeats the intercept and age terms of its predicted-value
 * twin and uses a smaller height coefficient, so predicted minus LLN grows only with height². Only
 * the PEF pair reads the race argument.
 */
using System;

namespace DetectionSystem
{
    /*设置非参考人群数据*/
    public class AJRCCMPredicatedPfmTool
    {
        //参考人群是推导出来的，算法都是一样的
        public enum Race { Caucasian, AfrAm }

        /// <summary>
        /// FEV1预计值
        /// </summary>
        /// <param name="sex">0 male 1 female</param>
        /// <param name="age"></param>
        /// <param name="height">厘米</param>
        /// <param name="race"></param>
        /// <returns></returns>
        public static double GetFEV1PredicatedValue(int sex, int age, double height, Race race)
        {
            //0 male 1 female
            sex = sex == 1 ? 0 : 1;

            // After the remap, 1 stands for an input of 0 and 0 for an input of 1. Any input other
            // than 1, such as 2 or -1, also lands in this branch. This branch splits at age 20,
            // the other at 18.
            if (sex == 1)
            {
                if (age < 20)
                    return -0.7453
                        + -0.04106 * age
                        + 0.004477 * Math.Pow(age, 2.0)
                        + 0.00014098 * Math.Pow(height, 2.0);

                // Worked example, input sex 0, age 30, height 175: 0.5536 − 0.3909 − 0.1548 +
                // 0.00014098·30625 (4.3175) ≈ 4.33.
                return 0.5536
                    + -0.01303 * age
                    + -0.000172 * Math.Pow(age, 2.0)
                    + 0.00014098 * Math.Pow(height, 2.0);
            }

            // Only input sex 1 lands here, with its cutoff at 18 rather than 20. The 0.0 factor
            // zeroes the age² term, leaving a straight line in age below 18.
            if (age < 18)
                return -0.8710
                    + 0.06537 * age
                    + 0.0 * Math.Pow(age, 2.0)
                    + 0.00011496 * Math.Pow(height, 2.0);

            // Height enters only squared, so a negative height gives the same result as its
            // absolute value; age 0 leaves just the intercept plus the height term.
            return 0.4333
                + -0.00361 * age
                + -0.000194 * Math.Pow(age, 2.0)
                + 0.00011496 * Math.Pow(height, 2.0);
        }

        /// <summary>
        /// FVC prediction with the same sex remap, cutoffs (20 and 18) and formula shape as FEV1
        /// but its own coefficients; race is accepted but not read.
        /// </summary>
        public static double GetFVCPredicatedValue(int sex, int age, double height, Race race)
        {
            //0 male 1 female
            sex = sex == 1 ? 0 : 1;

            if (sex == 1)
            {
                if (age < 20)
                    return -0.2584
                         + -0.20415 * age
                         + 0.010133 * Math.Pow(age, 2.0)
                         + 0.00018642 * Math.Pow(height, 2.0);


                return -0.1933
                    + 0.00064 * age
                    + -0.000269 * Math.Pow(age, 2.0)
                    + 0.00018642 * Math.Pow(height, 2.0);
            }


            if (age < 18)
                return -1.2082
                    + 0.05916 * age
                    + 0.0 * Math.Pow(age, 2.0)
                    + 0.00014815 * Math.Pow(height, 2.0);

            return -0.356
                + 0.0187 * age
                + -0.000382 * Math.Pow(age, 2.0)
                + 0.00014815 * Math.Pow(height, 2.0);
        }

        /// <summary>
        /// PEF prediction; the only predicted-value method whose coefficients depend on race.
        /// </summary>
        public static double GetPEFPredicatedValue(int sex, int age, double height, Race race)
        {
            //0 male 1 female
            sex = sex == 1 ? 0 : 1;

            // Only Race.Caucasian takes this block; AfrAm, or any other value cast to Race, falls
            // through to the second coefficient table below.
            if (race == Race.Caucasian)
            {
                if (sex == 1)
                {
                    if (age < 20)
                        return -0.5962
                            + -0.12357 * age
                            + 0.013135 * Math.Pow(age, 2.0)
                            + 0.00024962 * Math.Pow(height, 2.0);

                    return 1.0523
                        + 0.08272 * age
                        + -0.001301 * Math.Pow(age, 2.0)
                        + 0.00024962 * Math.Pow(height, 2.0);
                }


                if (age < 18)
                    return -3.6181
                        + 0.60644 * age
                        + -0.016846 * Math.Pow(age, 2.0)
                        + 0.00018623 * Math.Pow(height, 2.0);

                return 0.9267
                    + 0.06929 * age
                    + -0.001031 * Math.Pow(age, 2.0)
                    + 0.00018623 * Math.Pow(height, 2.0);
            }


            // Non-Caucasian table, with the same sex remap and age cutoffs (20 for input 0, 18 for
            // input 1).
            if (sex == 1)
            {
                if (age < 20)
                    return -0.2684
                        + -0.28016 * age
                        + 0.018202 * Math.Pow(age, 2.0)
                        + 0.00027333 * Math.Pow(height, 2.0);

                // Here the 0.0 age² factor makes the adult value fall linearly with age.
                return 2.2257
                    + -0.04082 * age
                    + 0.0 * Math.Pow(age, 2.0)
                    + 0.00027333 * Math.Pow(height, 2.0);
            }


            if (age < 18)
                return -1.2398
                    + 0.16375 * age
                    + 0.0 * Math.Pow(age, 2.0)
                    + 0.00019746 * Math.Pow(height, 2.0);

            return 1.3597
                + 0.03458 * age
                + -0.000847 * Math.Pow(age, 2.0)
                + 0.00019746 * Math.Pow(height, 2.0);
        }

        /// <summary>
        /// MMEF prediction, same shape and cutoffs as FEV1; race is not read.
        /// </summary>
        public static double GetMMEFPredicatedValue(int sex, int age, double height, Race race)
        {
            //0 male 1 female
            sex = sex == 1 ? 0 : 1;

            if (sex == 1)
            {
                // Both branches for input sex 0 have a zero age² factor, so this value is linear
                // in age within each age band.
                if (age < 20)
                    return -1.0863
                        + 0.13939 * age
                        + 0.0 * Math.Pow(age, 2.0)
                        + 0.00010345 * Math.Pow(height, 2.0);

                return 2.7006
                    + -0.04995 * age
                    + 0.0 * Math.Pow(age, 2.0)
                    + 0.00010345 * Math.Pow(height, 2.0);
            }

            if (age < 18)
                return -2.5284
                    + 0.5249 * age
                    + -0.015309 * Math.Pow(age, 2.0)
                    + 0.00006982 * Math.Pow(height, 2.0);

            return 2.3670
                + -0.01904 * age
                + -0.000200 * Math.Pow(age, 2.0)
                + 0.00006982 * Math.Pow(height, 2.0);
        }

        /// <summary>
        /// Lower limit of normal for FEV1. The intercept and age terms match GetFEV1PredicatedValue
        /// term for term; only the height² coefficient is smaller, so the two results differ by a
        /// fixed multiple of height².
        /// </summary>
        public static double GetFEV1LLN(int sex, int age, double height, Race race)
        {
            //0 male 1 female
            sex = sex == 1 ? 0 : 1;

            if (sex == 1)
            {
                // 116.07e-06 is the same number as 0.00011607 in the adult branch below, written
                // in exponent form.
                if (age < 20)
                    return -0.7453
                        + -0.04106 * age
                        + 0.004477 * Math.Pow(age, 2.0)
                        + 116.07e-06 * Math.Pow(height, 2.0);

                // Worked example, input sex 0, age 30, height 175: the shared terms give 0.0079
                // and 0.00011607·30625 adds 3.5546, so the LLN ≈ 3.56 against a predicted ≈ 4.33.
                return 0.5536
                    + -0.01303 * age
                    + -0.000172 * Math.Pow(age, 2.0)
                    + 0.00011607 * Math.Pow(height, 2.0);
            }

            if (age < 18)
                return -0.8710
                    + 0.06537 * age
                    + 0.0 * Math.Pow(age, 2.0)
                    + 0.00009283 * Math.Pow(height, 2.0);

            return 0.4333
                + -0.00361 * age
                + -0.000194 * Math.Pow(age, 2.0)
                + 0.00009283 * Math.Pow(height, 2.0);
        }

        /// <summary>
        /// FVC lower limit: the intercept and age terms of GetFVCPredicatedValue with smaller
        /// height² coefficients; race is not read.
        /// </summary>
        public static double GetFVCLLN(int sex, int age, double height, Race race)
        {
            //0 male 1 female
            sex = sex == 1 ? 0 : 1;

            if (sex == 1)
            {
                if (age < 20)
                    return -0.2584
                         + -0.20415 * age
                         + 0.010133 * Math.Pow(age, 2.0)
                        + 0.00015695 * Math.Pow(height, 2.0);


                return -0.1933
                    + 0.00064 * age
                    + -0.000269 * Math.Pow(age, 2.0)
                    + 0.00015695 * Math.Pow(height, 2.0);
            }


            if (age < 18)
                return -1.2082
                    + 0.05916 * age
                        + 0.0 * Math.Pow(age, 2.0)
                        + 0.00012198 * Math.Pow(height, 2.0);

            return -0.356
                + 0.0187 * age
                + -0.000382 * Math.Pow(age, 2.0)
                    + 0.00012198 * Math.Pow(height, 2.0);
        }

        /// <summary>
        /// PEF lower limit, branching on race exactly as GetPEFPredicatedValue does and reusing its
        /// intercepts and age terms.
        /// </summary>
        public static double GetPEFLLN(int sex, int age, double height, Race race)
        {
            //0 male 1 female
            sex = sex == 1 ? 0 : 1;

            if (race == Race.Caucasian)
            {
                if (sex == 1)
                {
                    if (age < 20)
                        return -0.5962
                            + -0.12357 * age
                            + 0.013135 * Math.Pow(age, 2.0)
                            + 0.00017635 * Math.Pow(height, 2.0);

                    return 1.0523
                        + 0.08272 * age
                        + -0.001301 * Math.Pow(age, 2.0)
                        + 0.00017635 * Math.Pow(height, 2.0);
                }


                if (age < 18)
                    return -3.6181
                        + 0.60644 * age
                        + -0.016846 * Math.Pow(age, 2.0)
                        + 0.00012148 * Math.Pow(height, 2.0);

                return 0.9267
                    + 0.06929 * age
                    + -0.001031 * Math.Pow(age, 2.0)
                    + 0.00012148 * Math.Pow(height, 2.0);
            }


            // Non-Caucasian lower limits; the height² coefficients are the only values that differ
            // from the matching predicted-value branches.
            if (sex == 1)
            {
                if (age < 20)
                    return -0.2684
                        + -0.28016 * age
                        + 0.018202 * Math.Pow(age, 2.0)
                        + 0.00018938 * Math.Pow(height, 2.0);

                return 2.2257
                    + -0.04082 * age
                    + 0.0 * Math.Pow(age, 2.0)
                    + 0.00018938 * Math.Pow(height, 2.0);
            }


            if (age < 18)
                return -1.2398
                    + 0.16375 * age
                    + 0.0 * Math.Pow(age, 2.0)
                    + 0.0001216 * Math.Pow(height, 2.0);

            return 1.3597
                + 0.03458 * age
                + -0.000847 * Math.Pow(age, 2.0)
                + 0.0001216 * Math.Pow(height, 2.0);
        }

        /// <summary>
        /// MMEF lower limit, again the predicted-value polynomial with a reduced height²
        /// coefficient.
        /// </summary>
        public static double GetMMEFLLN(int sex, int age, double height, Race race)
        {
            //0 male 1 female
            sex = sex == 1 ? 0 : 1;

            if (sex == 1)
            {
                if (age < 20)
                    return -1.0863
                        + 0.13939 * age
                            + 0.0 * Math.Pow(age, 2.0)
                        + 0.00005294 * Math.Pow(height, 2.0);

                return 2.7006
                    + -0.04995 * age
                    + 0.0 * Math.Pow(age, 2.0)
                        + 0.00005294 * Math.Pow(height, 2.0);
            }

            if (age < 18)
                return -2.5284
                    + 0.5249 * age
                    + -0.015309 * Math.Pow(age, 2.0)
                        + 0.00002302 * Math.Pow(height, 2.0);

            return 2.3670
                + -0.01904 * age
                + -0.000200 * Math.Pow(age, 2.0)
                    + 0.00002302 * Math.Pow(height, 2.0);
        }
    }

}
