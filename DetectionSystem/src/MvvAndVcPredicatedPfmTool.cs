/*
 * Computes predicted MVV, VC, ERV and IC from sex, age, height and weight with fixed linear
 * formulas and no spline tables. Each public method first normalises its inputs through the
 * private InitData pair, changing sex, age, height and weight in place. It then picks a formula by
 * the remapped sex and by whether the scaled age exceeds 14.
 */
using System;

namespace DetectionSystem
{
    /// <summary>
    /// MVV，VC预计值计算工具
    /// </summary>
    public class MvvAndVcPredicatedPfmTool
    {
        /// <summary>
        /// Rounds weight to one decimal away from zero, then applies the shared sex, age and height
        /// normalisation.
        /// </summary>
        private static void InitData(ref int sex, ref double age, ref double height, ref double weight)
        {
            weight = Math.Round(weight, 1, MidpointRounding.AwayFromZero);
            InitData(ref sex, ref age, ref height);
        }
        /// <summary>
        /// Negative ages become 0 before scaling.
        /// </summary>
        private static void InitData(ref int sex, ref double age, ref double height)
        {
            if (age < 0)
            {
                age = 0;
            }
            // Sex is remapped: 1 becomes 0 and every other value, 0 included, becomes 1. The
            // public methods test sex == 1, so that branch is taken for input 0.
            sex = sex == 1 ? 0 : 1;
            // Height is rounded to one decimal away from zero: 170.25 → 170.3.
            height = Math.Round(height, 1, MidpointRounding.AwayFromZero);
            // Age is multiplied by 0.1 and rounded to one decimal: 45 → 4.5, 150 → 15.0. The ageV
            // > 14 tests use this scaled value, so they hold only for age 141 and above.
            age = Math.Round(age * 0.1, 1, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// 计算MVV预计值
        /// </summary>
        /// <param name="sex">性别(0男/1女)</param>
        /// <param name="age">年龄</param>
        /// <param name="height">身高(单位:cm)</param>
        /// <param name="weight">体重(单位:kg)</param>
        /// <returns></returns>
        public static double GetMVVPredicatedValue(int sex, int age, double height, double weight)
        {
            // Example: input sex 0, age 300, height 170, weight 65 becomes sex 1 and ageV 30,
            // giving 227.222 + 21.034 − 24.108 − 83.8558 = 140.2922.
            double ageV = age;
            InitData(ref sex, ref ageV, ref height, ref weight);

            if (sex == 1)
            {
                if (ageV > 14)
                {
                    return (1.3366 * height) + (0.3236 * weight) - (0.8036 * ageV) - 83.8558;
                }
                else
                {
                    return (1.3366 * height) + (0.3236 * weight) - (0.8036 * ageV) - 83.8558;
                }
            }
            else
            {
                if (ageV > 14)
                {
                    return (0.9651 * height) + (0.357 * weight) - (0.4677 * ageV) - 58.0497;
                }
                else
                {
                    return (0.9651 * height) + (0.357 * weight) - (0.4677 * ageV) - 58.0497;
                }
            }
        }

        /// <summary>
        /// 计算VC预计值
        /// </summary>
        /// <param name="sex">性别(0男/1女)</param>
        /// <param name="age">年龄</param>
        /// <param name="height">身高(cm)</param>
        /// <param name="weight">体重(kg)</param>
        /// <returns></returns>
        public static double GetVCPredicatedValue(int sex, int age, double height, double weight)
        {
            // Example: input sex 0, age 200, height 170, weight 65 gives ageV 20 and 8.483 + 0.78
            // − 0.4 − 4.1952 = 4.6678.
            double ageV = age;
            InitData(ref sex, ref ageV, ref height, ref weight);

            if (sex == 1)
            {
                if (ageV > 14)
                {
                    return (0.0499 * height) + (0.012 * weight) - (0.02 * ageV) - 4.1952;
                }
                else
                {
                    // At ageV 14 or below, only height counts: height 120 gives 4.08 − 2.487 =
                    // 1.593.
                    return (0.034 * height) - 2.487;
                }
            }
            else
            {
                if (ageV > 14)
                {
                    return (0.0447 * height) + (0.0103 * weight) - (0.0128 * ageV) - 4.0555;
                }
                else
                {
                    return (0.0343 * height) - 2.609;
                }
            }
        }

        /// <summary>
        /// 计算ERV预计值
        /// </summary>
        /// <param name="sex">性别(0男/1女)</param>
        /// <param name="age">年龄</param>
        /// <param name="height">身高(cm)</param>
        /// <param name="weight">体重(kg)</param>
        /// <returns></returns>
        public static double GetERVPredicatedValue(int sex, int age, double height, double weight)
        {
            double ageV = age;
            InitData(ref sex, ref ageV, ref height, ref weight);

            if (sex == 1)
            {
                if (ageV > 14)
                {
                    return 0.0361 * height - 0.0174 * weight - 0.0125 * ageV - 3.0982;
                }
                else
                {
                    // At ageV 14 or below the age term is added rather than subtracted, with a
                    // different intercept.
                    return 0.0202 * height - 0.0294 * weight + 0.0075 * ageV - 1.39;
                }
            }
            else
            {
                if (ageV > 14)
                {
                    return 0.0316 * height - 0.0137 * weight - 0.0049 * ageV - 3.0043;
                }
                else
                {
                    return 0.0212 * height - 0.024 * weight + 0.0079 * ageV - 1.5578;
                }
            }
        }

        /// <summary>
        /// 计算IC预计值
        /// </summary>
        /// <param name="sex">性别(0男/1女)</param>
        /// <param name="age">年龄</param>
        /// <param name="height">身高(cm)</param>
        /// <param name="weight">体重(kg)</param>
        /// <returns></returns>
        public static double GetICPredicatedValue(int sex, int age, double height, double weight)
        {
            // Example: input sex 0, age 300, height 170, weight 65 gives 2.346 + 1.911 − 0.225 −
            // 1.097 = 2.935.
            double ageV = age;
            InitData(ref sex, ref ageV, ref height, ref weight);

            if (sex == 1)
            {
                if (ageV > 14)
                {
                    return 0.0138 * height + 0.0294 * weight - 0.0075 * ageV - 1.0970;
                }
                else
                {
                    return 0.0138 * height + 0.0294 * weight - 0.0075 * ageV - 1.0970;
                }
            }
            else
            {
                if (ageV > 14)
                {
                    return 0.0131 * height + 0.0240 * weight - 0.0079 * ageV - 1.0512;
                }
                else
                {
                    return 0.0131 * height + 0.0240 * weight - 0.0079 * ageV - 1.0512;
                }
            }
        }
    }
}
