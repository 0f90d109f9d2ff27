/*
 * Computes predicted flow values as linear functions of height in metres and age in years, chosen
 * by sex. Every public method first normalises its inputs through InitData, then evaluates one of
 * two coefficient sets.
 */
using System;
using DetectionSystem;
namespace DetectionSystem
{
    public class ERS93PredicatedPfmTool
    {
        /// <summary>
        /// 数据进行初始化处理
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        private static void InitData(ref int sex, ref double age, ref double height)
        {
            // Negative ages become 0. Ages above any bound are left as they are, since no upper
            // clamp is applied.
            if (age < 0)
            {
                age = 0;
            }
            // Input 1 becomes 0 and every other value becomes 1. The sex == 1 branches therefore
            // run for input other than 1.
            sex = (sex == 1) ? 0 : 1;
            // Height goes from cm to metres at three decimals, for example 175 → 1.75. Age goes
            // from tenths to years at one decimal, for example 355 → 35.5.
            height = Math.Round(height * 0.01, 3, MidpointRounding.AwayFromZero);
            age = Math.Round(age * 0.1, 1, MidpointRounding.AwayFromZero);
        }

        public static double GetPEFPredicatedValue(int sex, int age, double height)
        {
            double ageTs = age;

            InitData(ref sex, ref ageTs, ref height);

            if (sex == 1)
            {
                // Worked example for height 1.75 and age 35.5: 10.745 − 1.5265 + 0.15 ≈ 9.37. The
                // trailing * 1.0 leaves the value unchanged.
                return (((6.14 * height) - (0.043 * ageTs)) + 0.15) * 1.0;
            }
            else
            {
                return (((5.50 * height) - (0.03 * ageTs)) - 1.11) * 1.0;
            }
        }
        public static double GetFEV1PERPredicatedValue(int sex, int age, double height)
        {
            double ageTs = age;

            InitData(ref sex, ref ageTs, ref height);

            if (sex == 1)
            {
                return (((-0.18 * ageTs) + 87.21)) * 1.0;
            }
            else
            {
                return (((-0.19 * ageTs) + 89.10)) * 1.0;
            }
        }

        public static double GetFEF25PredicatedValue(int sex, int age, double height)
        {
            double ageTs = age;

            InitData(ref sex, ref ageTs, ref height);

            if (sex == 1)
            {
                return (((5.46 * height) - (0.029 * ageTs)) - 0.47) * 1.0;
            }
            else
            {
                return (((3.221 * height) - (0.025 * ageTs)) + 1.60) * 1.0;
            }
        }

        public static double GetFEF50PredicatedValue(int sex, int age, double height)
        {
            double ageTs = age;

            InitData(ref sex, ref ageTs, ref height);

            if (sex == 1)
            {
                return (((3.79 * height) - (0.031 * ageTs)) - 0.35) * 1.0;
            }
            else
            {
                return (((2.450 * height) - (0.025 * ageTs)) + 1.16) * 1.0;
            }
        }

        public static double GetFEF75PredicatedValue(int sex, int age, double height)
        {
            double ageTs = age;

            InitData(ref sex, ref ageTs, ref height);

            if (sex == 1)
            {
                return (((2.610 * height) - (0.026 * ageTs)) - 1.340) * 1.0;
            }
            else
            {
                return (((1.05 * height) - (0.025 * ageTs)) + 1.11) * 1.0;
            }
        }

        public static double GetMMEFPredicatedValue(int sex, int age, double height)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            if (sex == 1)
            {
                return (((1.94 * height) - (0.043 * ageTs)) + 2.70) * 1.0;
            }
            else
            {
                return (((1.250 * height) - (0.034 * ageTs)) + 2.92) * 1.0;
            }
        }

    }

}
