using System;
using DetectionSystem;
namespace DetectionSystem
{
    /// <summary>
    /// 2011复旦标准
    /// </summary>
    public class Fudan2011PredicatedPfmTool
    {
        /// <summary>
        /// Rounds weight to 0.1 kg, then applies the shared age, sex and height handling.
        /// </summary>
        private static void InitData(ref int sex, ref double age, ref double height, ref double weight)
        {
            weight = Math.Round(weight, 1, MidpointRounding.AwayFromZero);
            InitData(ref sex, ref age, ref height);
        }

        /// <summary>
        /// 数据进行初始化处理
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        private static void InitData(ref int sex, ref double age, ref double height)
        {
            if (age < 0)
            {
                age = 0;
            }
            // Input 1 becomes 0 and any other value becomes 1, so each sex coefficient is added
            // only when the input is not 1. Example: GetFVCPredicatedValue with input 0, age 400
            // (40.0 years) and 170 cm gives -3.091 + 0.702 - 0.8 + 7.48 = 4.291.
            sex = (sex == 1) ? 0 : 1;
            // Height stays in cm, rounded to 0.1. Age goes from tenths to years without rounding
            // or an upper clamp, so these linear equations extrapolate at any age; only negative
            // ages are raised to 0.
            height = Math.Round(height, 1, MidpointRounding.AwayFromZero);
            age = age * 0.1;
        }

        /// <summary>
        /// PEF预计值
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（单位：0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <param name="weight">体重kg</param>
        /// <returns>PEF预计值</returns>
        public static double GetPEFPredicatedValue(int sex, int age, double height, double weight)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height, ref weight);

            // This uses the four-argument InitData, so weight is rounded to 0.1 kg here.
            return (-0.287 + 2.249 * sex - 0.026 * ageTs + 0.039 * height + 0.026 * weight);
        }
        /// <summary>
        /// FVC预计值
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（单位：0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>FVC预计值</returns>
        public static double GetFVCPredicatedValue(int sex, int age, double height)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            return (-3.091 + 0.702 * sex - 0.020 * ageTs + 0.044 * height);
        }
        /// <summary>
        /// FEV1/FVC预计值
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（单位：0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <param name="weight">体重kg</param>
        /// <returns>FEV1/FVC预计值</returns>
        public static double GetFEV1PERPredicatedValue(int sex, int age, double height, double weight)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            // This uses the three-argument InitData, so weight goes in unrounded. Sex and height
            // do not enter this equation.
            return (99.121 - 0.138 * ageTs - 0.147 * weight);
        }
        /// <summary>
        /// FEV1预计值
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>FEV1预计值</returns>
        public static double GetFEV1PredicatedValue(int sex, int age, double height)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            return (-1.653 + 0.564 * sex - 0.022 * ageTs + 0.033 * height);
        }
        /// <summary>
        /// MMEF预计值 MMEF没有预计标准值没有FEF25的预计标准值
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>MMEF预计值</returns>
        public static double GetMMEFPredicatedValue(int sex, int age, double height)
        {
            //复旦标准无MMEF预计值标准值
            return 0.0;
        }
        /// <summary>
        /// FEF25预计值
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>FEF25预计值</returns>
        public static double GetFEF25PredicatedValue(int sex, int age, double height)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            return (-0.338 + 1.784 * sex - 0.018 * ageTs + 0.043 * height);
        }
        /// <summary>
        /// FEF50预计值
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>FEF50预计值</returns>
        public static double GetFEF50PredicatedValue(int sex, int age, double height)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            return (0.836 + 0.572 * sex - 0.027 * ageTs + 0.025 * height);
        }
        /// <summary>
        /// FEF75预计值
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>FEF75预计值</returns>
        public static double GetFEF75PredicatedValue(int sex, int age, double height)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            return (-1.542 + 0.135 * sex - 0.029 * ageTs + 0.027 * height);
        }
        /// <summary>
        /// FVC固定界值5%
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>FVC固定界值5%</returns>
        public static double GetFVCLLN(int sex, int age, double height)
        {
            // The lower-limit methods take (sex, age, height), the reverse of the first two
            // arguments in DomesticPredicatedPfmTool's LLN methods. For the same example (input 0,
            // 40.0 years, 170 cm) this gives -2.402 + 0.650 - 0.76 + 6.12 = 3.608, against a
            // predicted 4.291.
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            return (-2.402 + 0.650 * sex - 0.019 * ageTs + 0.036 * height);
        }
        /// <summary>
        /// FEV1固定界值5%
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>FEV1固定界值5%</returns>
        public static double GetFEV1LLN(int sex, int age, double height)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            return (-3.729 + 0.295 * sex - 0.018 * ageTs + 0.042 * height);
        }
        /// <summary>
        /// FEV1/FVC固定界值5%
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>获取FEV1/FVC固定界值5%</returns>
        public static double GetFEV1PERLLN(int sex, int age, double height)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            // The ratio limit depends on age and height, while the predicted ratio uses age and
            // weight.
            return (101.924 - 0.144 * ageTs - 0.118 * height);
        }
        /// <summary>
        /// PEF固定界值5%
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>获取PEF固定界值5%</returns>
        public static double GetPEFLLN(int sex, int age, double height)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            return (-4.465 + 1.635 * sex - 0.030 * ageTs + 0.068 * height);
        }
        /// <summary>
        /// FEF25固定界值5%
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>获取FEF25固定界值5%</returns>
        public static double GetFEF25LLN(int sex, int age, double height)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            return (-2.409 + 0.980 * sex - 0.018 * ageTs + 0.049 * height);
        }
        /// <summary>
        /// FEF50固定界值5%
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>获取FEF50固定界值5%</returns>
        public static double GetFEF50LLN(int sex, int age, double height)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            return (-2.614 + 0.189 * sex - 0.024 * ageTs + 0.037 * height);
        }
        /// <summary>
        /// FEF75固定界值5%
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>获取FEF75固定界值5%</returns>
        public static double GetFEF75LLN(int sex, int age, double height)
        {
            double ageTs = age;
            InitData(ref sex, ref ageTs, ref height);
            // There is no sex term, so both sexes share this limit.
            return (-2.144 - 0.023 * ageTs + 0.028 * height);
        }
        /// <summary>
        /// MMEF固定界值5%
        /// </summary>
        /// <param name="sex">性别（女：0，男：1）</param>
        /// <param name="age">年龄（0.1岁）</param>
        /// <param name="height">身高cm</param>
        /// <returns>获取MMEF固定界值5%</returns>
        public static double GetMMEFLLN(int sex, int age, double height)
        {
            //没有MMEF数据
            return 0.0;
        }
    }
}
