/*
 * Computes predicted lung-function values and their 5% lower limits from sex, age in tenths of a
 * year and height in cm. The five log-scale predictors clamp age to 4.0–81.0 years and pick a male
 * or female spline list from the base class. Each one builds ln(prediction) from ln(height),
 * ln(age) and a spline term, then exponentiates it. The FEF25/50/75 methods use plain formulas
 * that also take weight and use no splines. Each LLN method calls its matching predictor first,
 * then applies a spread term S and a shape term L to that prediction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;
using DetectionSystem.Vendor;

namespace DetectionSystem
{
    /// <summary>
    /// Deriving from SplineBased lets GetMspline be called unqualified; GetSspline and GetLspline
    /// are reached through the base name. Every member is static and no state is kept between
    /// calls.
    /// </summary>
    public class DomesticPredicatedPfmTool : DetectionSystem.Vendor.SplineBased
    {

        #region Standard domestic

        /// <summary>
        /// 获取PEF预计值
        /// </summary>
        /// <param name="sex">性别（女性：0，男性：1）</param>
        /// <param name="age">年龄（单位：0.1岁）</param>
        /// <param name="heigth">身高（单位：cm）</param>
        public static double GetPEFPredicatedValue(int sex, int age, double heigth)
        {
            // Age is in tenths of a year, so 40–810 means 4.0–81.0 years. For example, 30 becomes
            // 40 and 900 becomes 810, so ages outside the range get the prediction for the nearest
            // edge age instead of an error.
            if (age < 40)
            {
                age = 40;
            }
            else if (age > 810)
            {
                age = 810;
            }

            double predicatedResult; 	// 预计结果

            double ageD = age * 0.1; //年龄 （单位：岁）

            double msplineResult; // 样条函数计算结果
            // Only 0 takes the SplineTypePEFMale list and the first coefficient set; every other
            // value, not just 1, takes the Female list. The LLN methods branch on the same test,
            // so their spline lists match this prediction.
            if (0 == sex)
            {
                List<DetectionSystem.Vendor.Model.PredictedPfmSplinePoint> splinePointList = SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypePEFMale, SplineBased.EstimatedStandard.JianWH2017);
                // The spline is looked up with the clamped tenths value, not with ageD in years.
                msplineResult = GetMspline(age, splinePointList);

                // Worked example for height 170 cm and age 355: ln 170 ≈ 5.1358 and ln 35.5 ≈
                // 3.5695, so −7.0972 + 8.4967 + 0.8260 ≈ 2.2255 before the spline term, which
                // gives about 9.26 once exponentiated.
                predicatedResult = -7.0972 + 1.6544 * Math.Log(heigth, Math.E) + 0.2314 * Math.Log(ageD, Math.E) + msplineResult;
            }
            else
            {
                List<DetectionSystem.Vendor.Model.PredictedPfmSplinePoint> splinePointList = SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypePEFFemale, SplineBased.EstimatedStandard.JianWH2017);
                msplineResult = GetMspline(age, splinePointList);

                predicatedResult = -6.63189 + 1.61459 * Math.Log(heigth, Math.E) + 0.08976 * Math.Log(ageD, Math.E) + msplineResult;

            }

            // Exponentiating undoes the log-scale model, so the result is always positive for any
            // height above zero.
            return Math.Pow(Math.E, predicatedResult);
        }

        /// <summary>
        /// 获取FVC预计值
        /// </summary>
        /// <param name="sex">性别（女性：0，男性：1）</param>
        /// <param name="age">年龄（单位：0.1岁）</param>
        /// <param name="heigth">身高（单位：cm）</param>
        public static double GetFVCPredicatedValue(int sex, int age, double heigth)
        {
            if (age < 40)
            {
                age = 40;
            }
            else if (age > 810)
            {
                age = 810;
            }

            double predicatedResult; 	// 预计结果

            double ageD = age * 0.1; //年龄 （单位：岁）

            double msplineResult; // 样条函数计算结果
            // Same branch rule as PEF. GetFVCLLN later uses the FVC lists chosen by the same test,
            // so both methods must keep this condition in step.
            if (0 == sex)
            {
                List<DetectionSystem.Vendor.Model.PredictedPfmSplinePoint> splinePointList = SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFVCMale, SplineBased.EstimatedStandard.JianWH2017);
                msplineResult = GetMspline(age, splinePointList);

                predicatedResult = -11.60152 + 2.48807 * Math.Log(heigth, Math.E) + 0.08186 * Math.Log(ageD, Math.E) + msplineResult;
            }
            else
            {
                List<DetectionSystem.Vendor.Model.PredictedPfmSplinePoint> splinePointList = SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFVCFemale, SplineBased.EstimatedStandard.JianWH2017);
                msplineResult = GetMspline(age, splinePointList);

                predicatedResult = -10.43245 + 2.24283 * Math.Log(heigth, Math.E) + 0.06361 * Math.Log(ageD, Math.E) + msplineResult;

            }

            return Math.Pow(Math.E, predicatedResult);
        }

        /// <summary>
        /// 获取FEV1/FVC预计值
        /// </summary>
        /// <param name="sex">性别（女性：0，男性：1）</param>
        /// <param name="age">年龄（单位：0.1岁）</param>
        /// <param name="heigth">身高（单位：cm）</param>
        public static double GetFEV1PERPredicatedValue(int sex, int age, double heigth)
        {
            if (age < 40)
            {
                age = 40;
            }
            else if (age > 810)
            {
                age = 810;
            }

            double predicatedResult; 	// 预计结果

            double ageD = age * 0.1; //年龄 （单位：岁）

            double msplineResult; // 样条函数计算结果
            if (0 == sex)
            {
                List<DetectionSystem.Vendor.Model.PredictedPfmSplinePoint> splinePointList = SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFEV1PerMale, SplineBased.EstimatedStandard.JianWH2017);
                msplineResult = GetMspline(age, splinePointList);

                // For height 170 and age 35.5, 5.12465 − 0.5693 − 0.1330 ≈ 4.4224, which is about
                // 83.3 once exponentiated, before the spline term is added.
                predicatedResult = 5.12465 - 0.11084 * Math.Log(heigth, Math.E) - 0.03726 * Math.Log(ageD, Math.E) + msplineResult;
            }
            else
            {
                List<DetectionSystem.Vendor.Model.PredictedPfmSplinePoint> splinePointList = SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFEV1PerFemale, SplineBased.EstimatedStandard.JianWH2017);
                msplineResult = GetMspline(age, splinePointList);

                predicatedResult = 5.01251 - 0.07453 * Math.Log(heigth, Math.E) - 0.05649 * Math.Log(ageD, Math.E) + msplineResult;

            }

            return Math.Pow(Math.E, predicatedResult);
        }

        /// <summary>
        /// 获取FEV1预计值
        /// </summary>
        /// <param name="sex">性别（女性：0，男性：1）</param>
        /// <param name="age">年龄（单位：0.1岁）</param>
        /// <param name="heigth">身高（单位：cm）</param>
        public static double GetFEV1PredicatedValue(int sex, int age, double heigth)
        {
            if (age < 40)
            {
                age = 40;
            }
            else if (age > 810)
            {
                age = 810;
            }

            double predicatedResult; 	// 预计结果

            double ageD = age * 0.1; //年龄 （单位：岁）

            double msplineResult; // 样条函数计算结果
            if (0 == sex)
            {
                List<DetectionSystem.Vendor.Model.PredictedPfmSplinePoint> splinePointList = SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFEV1Male, SplineBased.EstimatedStandard.JianWH2017);
                msplineResult = GetMspline(age, splinePointList);

                predicatedResult = -10.61669 + 2.27078 * Math.Log(heigth, Math.E) + 0.06622 * Math.Log(ageD, Math.E) + msplineResult;
            }
            else
            {
                List<DetectionSystem.Vendor.Model.PredictedPfmSplinePoint> splinePointList = SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFEV1Female, SplineBased.EstimatedStandard.JianWH2017);
                msplineResult = GetMspline(age, splinePointList);

                predicatedResult = -9.69716 + 2.09385 * Math.Log(heigth, Math.E) + 0.02006 * Math.Log(ageD, Math.E) + msplineResult;
            }

            return Math.Pow(Math.E, predicatedResult);
        }

        /// <summary>
        /// 获取MMEF预计值
        /// </summary>
        /// <param name="sex">性别（女性：0，男性：1）</param>
        /// <param name="age">年龄（单位：0.1岁）</param>
        /// <param name="heigth">身高（单位：cm）</param>
        public static double GetMMEFPredicatedValue(int sex, int age, double heigth)
        {
            if (age < 40)
            {
                age = 40;
            }
            else if (age > 810)
            {
                age = 810;
            }

            double predicatedResult; 	// 预计结果

            double ageD = age * 0.1; //年龄 （单位：岁）

            double msplineResult; // 样条函数计算结果
            if (0 == sex)
            {
                List<DetectionSystem.Vendor.Model.PredictedPfmSplinePoint> splinePointList = SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeMMEFMale, SplineBased.EstimatedStandard.JianWH2017);
                msplineResult = GetMspline(age, splinePointList);

                predicatedResult = -7.9064 + 1.75688 * Math.Log(heigth, Math.E) + 0.04649 * Math.Log(ageD, Math.E) + msplineResult;
            }
            else
            {
                List<DetectionSystem.Vendor.Model.PredictedPfmSplinePoint> splinePointList = SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeMMEFFemale, SplineBased.EstimatedStandard.JianWH2017);
                msplineResult = GetMspline(age, splinePointList);

                // In this branch the ln(age) coefficient is negative, so apart from the spline the
                // prediction falls with age.
                predicatedResult = -7.3652 + 1.7026 * Math.Log(heigth, Math.E) - 0.0659 * Math.Log(ageD, Math.E) + msplineResult;

            }

            return Math.Pow(Math.E, predicatedResult);
        }

        /// <summary>
        /// 获取FEF25预计值
        /// </summary>
        public static double GetFEF25PredicatedValue(int sex, int age, double heigth, double weight)
        {
            // Casting to int truncates the age to whole years, so 355 becomes 35. The clamp bounds
            // 4 and 81 are therefore in years, not tenths.
            age = (int)(age * 0.1);
            if (age < 4)
            {
                age = 4;
            }
            else if (age > 81)
            {
                age = 81;
            }
            // The flip turns input 1 into 0 and every other value into 1. The tests below use the
            // flipped value, so the sex == 1 branch runs for input other than 1, and the 1.784 *
            // sex term only adds for such input.
            sex = sex == 1 ? 0 : 1;

            // Ages up to 14 use formulas that include weight. Older ages use the linear formula,
            // which has the same coefficients as Fudan2011's FEF25, except that age is truncated
            // here.
            if (age <= 14)
            {
                if (sex == 1)
                {
                    // Worked example for height 140, age 10 and weight 35: 0.437 + 0.000146·19600
                    // + 0.0033·350 = 0.437 + 2.8616 + 1.155 ≈ 4.45.
                    return 0.437 + 0.000146 * Math.Pow(heigth, 2) + 0.0033 * age * weight;
                }
                else
                {
                    return -2.924 + 0.0379 * heigth + 0.0198 * weight + 0.154 * age;
                }
            }
            else
            {
                return -0.338 + 1.784 * sex - 0.018 * age + 0.043 * heigth;
            }
        }

        /// <summary>
        /// 获取FEF50预计值
        /// </summary>
        public static double GetFEF50PredicatedValue(int sex, int age, double heigth, double weidth)
        {
            age = (int)(age * 0.1);
            if (age < 4)
            {
                age = 4;
            }
            else if (age > 81)
            {
                age = 81;
            }
            sex = sex == 1 ? 0 : 1;
            if (age <= 14)
            {
                if (sex == 1)
                {
                    // Float literals combine with the double weidth, so the weight term is
                    // computed in double. The exponential is cast to float before scaling. e^age
                    // grows fast: at age 4 the term is about 0.0000435, and at age 14 it is about
                    // 0.96.
                    return 1.687999963760376f + 0.0034f * age * weidth + 0.000000797f * (float)Math.Pow(Math.E, age);
                }
                else
                {
                    return -1.6130000352859497f + 0.019f * heigth + 0.0283f * weidth + 0.127f * age;
                }
            }
            else
            {
                // The float coefficients times the int sex and age are added to a double height
                // term, so the result returned is a double.
                return 0.836f + 0.572f * sex - 0.027f * age + 0.025f * heigth;
            }
        }

        /// <summary>
        /// 获取FEF75预计值
        /// </summary>
        public static double GetFEF75PredicatedValue(int sex, int age, double heigth, double weight)
        {
            age = (int)(age * 0.1);
            if (age < 4)
            {
                age = 4;
            }
            else if (age > 81)
            {
                age = 81;
            }
            sex = sex == 1 ? 0 : 1;
            if (age <= 14)
            {
                if (sex == 1)
                {
                    // The exponential term adds about 0.69 at age 14 but almost nothing at age 4,
                    // so it matters mostly near the top of the child range.
                    return -0.029 + 0.0000743 * Math.Pow(heigth, 2) + 0.000000573 * Math.Pow(Math.E, age);
                }
                else
                {
                    return -2.264 + 0.0223 * heigth + 0.0859 * age;
                }
            }
            else
            {
                return -1.542 + 0.135 * sex - 0.029 * age + 0.027 * heigth;
            }


        }


        /// <summary>
        /// FVC固定界值5%
        /// </summary>
        public static double GetFVCLLN(int age, int sex, double height)
        {
            // The parameter order here is (age, sex, height), unlike the predictors' (sex, age,
            // height). Ages outside 40–810 return 0.0 at once instead of being clamped as the
            // predictors do.
            if (age < 40 || age > 810)
            {
                return 0.0;
            }

            double lln = 0.0;

            double ageD = age * 0.1;

            //预计值
            double predResult = GetFVCPredicatedValue(sex, age, height);

            if (0 == sex)
            {
                // S is exp(a + b·ln ageD + Sspline). Like GetMspline, the spline receives the
                // tenths value and the same Male/Female list the predictor used.
                double sdsplineResult = Math.Pow(Math.E, -2.07986 - 0.02848 * Math.Log(ageD) + SplineBased.GetSspline(age, SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFVCMale, SplineBased.EstimatedStandard.JianWH2017)));

                // For the sex-0 branch L depends on age. At age 35.5, 2.1201 − 0.4893·3.5695 ≈
                // 0.3735.
                double mseLengthResult = 2.1201 - 0.4893 * Math.Log(ageD);

                // This is prediction·(1 − 1.645·L·S)^(1/L), the LMS percentile form with z =
                // −1.645. If 1 − 1.645·L·S is zero, Math.Log gives −∞ and the result is 0. If it
                // is negative, the result is NaN.
                lln = Math.Pow(Math.E, Math.Log(predResult) + Math.Log(1 - 1.645 * mseLengthResult * sdsplineResult) / mseLengthResult);

            }
            else
            {
                // Unlike the sex-0 branch, this S also has a ln(height) term, and L is a constant.
                double sdsplineResult = Math.Pow(Math.E, -5.39540 + 0.70141 * Math.Log(height) - 0.08967 * Math.Log(ageD) + SplineBased.GetSspline(age, SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFVCFemale, SplineBased.EstimatedStandard.JianWH2017)));

                double mseLengthResult = 0.4573;

                lln = Math.Pow(Math.E, Math.Log(predResult) + Math.Log(1 - 1.645 * mseLengthResult * sdsplineResult) / mseLengthResult);
            }


            return lln;
        }

        /// <summary>
        /// FEV1固定界值5%
        /// </summary>
        public static double GetFEV1LLN(int age, int sex, double height)
        {
            if (age < 40 || age > 810)
            {
                return 0.0;
            }

            double lln = 0.0;

            double ageD = age * 0.1;

            //预计值
            double predResult = GetFEV1PredicatedValue(sex, age, height);

            if (0 == sex)
            {
                double sdsplineResult = Math.Pow(Math.E, -2.15233 - 0.02138 * Math.Log(ageD) + SplineBased.GetSspline(age, SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFEV1Male, SplineBased.EstimatedStandard.JianWH2017)));

                // Both branches use a constant L here; only the S terms change with age through
                // the spline.
                double mseLengthResult = 0.5836;

                lln = Math.Pow(Math.E, Math.Log(predResult) + Math.Log(1 - 1.645 * mseLengthResult * sdsplineResult) / mseLengthResult);

            }
            else
            {
                double sdsplineResult = Math.Pow(Math.E, -2.363 + 0.05648 * Math.Log(ageD) + SplineBased.GetSspline(age, SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFEV1Female, SplineBased.EstimatedStandard.JianWH2017)));

                double mseLengthResult = 0.4662;

                lln = Math.Pow(Math.E, Math.Log(predResult) + Math.Log(1 - 1.645 * mseLengthResult * sdsplineResult) / mseLengthResult);
            }


            return lln;
        }

        /// <summary>
        /// FEV1/FCV 自适应性界值5%
        /// </summary>
        public static double GetFEV1PERLLN(int age, int sex, double height)
        {
            if (age < 40 || age > 810)
            {
                return 0.0;
            }

            double lln = 0.0;

            double ageD = age * 0.1;

            //预计值
            double predResult = GetFEV1PERPredicatedValue(sex, age, height);

            if (0 == sex)
            {
                // For sex 0 the S term includes height, and L falls linearly with ln(age).
                double sdsplineResult = Math.Pow(Math.E, -8.3848 + 1.203 * Math.Log(height) - 0.1214 * Math.Log(ageD) + SplineBased.GetSspline(age, SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFEV1PerMale, SplineBased.EstimatedStandard.JianWH2017)));
                double mseLengthResult = 5.2356 - 0.9546 * Math.Log(ageD);

                lln = Math.Pow(Math.E, Math.Log(predResult) + Math.Log(1 - 1.645 * mseLengthResult * sdsplineResult) / mseLengthResult);
            }
            else
            {
                double sdsplineResult = Math.Pow(Math.E, -3.1856 + 0.1298 * Math.Log(ageD) + SplineBased.GetSspline(age, SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFEV1PerFemale, SplineBased.EstimatedStandard.JianWH2017)));
                // In the non-zero branch L also adds an Lspline term, looked up from the same
                // FEV1/FVC female list as S.
                double mseLengthResult = 9.601 - 2.177 * Math.Log(ageD) + SplineBased.GetLspline(age, SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeFEV1PerFemale, SplineBased.EstimatedStandard.JianWH2017));

                lln = Math.Pow(Math.E, Math.Log(predResult) + Math.Log(1 - 1.645 * mseLengthResult * sdsplineResult) / mseLengthResult);
            }


            return lln;
        }

        /// <summary>
        /// PEF固定界值5%
        /// </summary>
        public static double GetPEFLLN(int age, int sex, double height)
        {
            if (age < 40 || age > 810)
            {
                return 0.0;
            }

            double lln = 0.0;

            double ageD = age * 0.1;

            //预计值
            double predResult = GetPEFPredicatedValue(sex, age, height);

            if (0 == sex)
            {
                double sdsplineResult = Math.Pow(Math.E, -2.12487 + 0.07994 * Math.Log(ageD) + SplineBased.GetSspline(age, SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypePEFMale, SplineBased.EstimatedStandard.JianWH2017)));

                // L here can be negative. In that case 1 − 1.645·L·S exceeds 1, its log is
                // positive, and dividing by a negative L still yields a limit below the
                // prediction.
                double mseLengthResult = -0.7302 + 0.4091 * Math.Log(ageD) + SplineBased.GetLspline(age, SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypePEFMale, SplineBased.EstimatedStandard.JianWH2017));

                lln = Math.Pow(Math.E, Math.Log(predResult) + Math.Log(1 - 1.645 * mseLengthResult * sdsplineResult) / mseLengthResult);
            }
            else
            {
                double sdsplineResult = Math.Pow(Math.E, -2.14335 + 0.08554 * Math.Log(ageD) + SplineBased.GetSspline(age, SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypePEFFemale, SplineBased.EstimatedStandard.JianWH2017)));

                double mseLengthResult = 0.549;

                lln = Math.Pow(Math.E, Math.Log(predResult) + Math.Log(1 - 1.645 * mseLengthResult * sdsplineResult) / mseLengthResult);

            }

            return lln;
        }

        /// <summary>
        /// MMEF固定界值5%
        /// </summary>
        public static double GetMMEFLLN(int age, int sex, double height)
        {
            if (age < 40 || age > 810)
            {
                return 0.0;
            }

            // This 0.0 is always overwritten by one branch; the only 0.0 returned by design comes
            // from the range check above.
            double lln = 0.0;

            double ageD = age * 0.1;

            //预计值
            double predResult = GetMMEFPredicatedValue(sex, age, height);

            if (0 == sex)
            {

                double sdsplineResult = Math.Pow(Math.E, -1.57628 + 0.05703 * Math.Log(ageD) + SplineBased.GetSspline(age, SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeMMEFMale, SplineBased.EstimatedStandard.JianWH2017)));

                double mseLengthResult = 0.4376;

                lln = Math.Pow(Math.E, Math.Log(predResult) + Math.Log(1 - 1.645 * mseLengthResult * sdsplineResult) / mseLengthResult);
            }
            else
            {
                double sdsplineResult = Math.Pow(Math.E, -1.67172 + 0.08597 * Math.Log(ageD) + SplineBased.GetSspline(age, SplineBased.GetPredictedPfmSplinePointList(SplineBased.SplineXMLType.SplineTypeMMEFFemale, SplineBased.EstimatedStandard.JianWH2017)));

                double mseLengthResult = 0.455;

                lln = Math.Pow(Math.E, Math.Log(predResult) + Math.Log(1 - 1.645 * mseLengthResult * sdsplineResult) / mseLengthResult);
            }

            return lln;
        }

        #endregion

    }
}
