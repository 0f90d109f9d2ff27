/*
 * Computes predicted values and lower limits under the JianWH2017 standard for PEF, FVC, FEV1,
 * FEV1%, FEF50, FEF75 and MMEF. Sex 0 selects the Male spline tables and any other value selects
 * the Female ones. Each predicted-value method normalises age and height through the inherited
 * InitData and turns the age into an integer spline key. It then adds the GetMspline offset for
 * that key to a model that is linear in ln height and ln age, and exponentiates the sum. Each
 * lower-limit method takes its measure's rounded predicted value as the median and adds a spread
 * term from the GetSspline value of the same table, plus the GetLspline value in two cases; FEF25
 * always yields 0.
 */
using DetectionSystem.Vendor;
using DetectionSystem.Vendor.Model;
using System;
using System.Collections.Generic;

namespace DetectionSystem
{
    /// <summary>
    /// 简卫华标准预计值计算工具
    /// </summary>
    public class JianWH2017PredicatedPfmTool : SplineBased
    {

        /// <summary>
        /// Result is e^(a + b·ln height + c·ln vv + M), where vv is the age after InitData and M is
        /// GetMspline at key (int)(vv·10). The other predicted-value methods repeat this shape with
        /// their own coefficients and tables.
        /// </summary>
        public static double GetPEFPredicatedValue(int sex, int age, double height)
        {
            // The age goes into a double local because a ref argument must match the parameter
            // type exactly; height is adjusted in place by the same call.
            double vv = age;
            InitData(ref vv, ref height);
            // The int parameter is reused as the spline key, vv × 10 truncated toward zero: vv
            // 45.56 gives 455.
            age = (int)(vv * 10);
            double value;
            if (sex == 0)
            {
                // Both the model coefficients and the spline table are chosen by sex, so a new sex
                // code lands in the else branch and gets the Female table.
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypePEFMale, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                // Math.Log(x, Math.E) is the natural log. Height and vv must be positive, because
                // Math.Log returns negative infinity at 0 and NaN below it, which carries through
                // to the result.
                value = (-7.0972 + 1.6544 * Math.Log(height, Math.E) + 0.2314 * Math.Log(vv, Math.E)) + msValue;
            }
            else
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypePEFFemale, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                value = (-6.63189 + 1.61459 * Math.Log(height, Math.E) + 0.08976 * Math.Log(vv, Math.E) + msValue);
            }
            // Exponentiating turns the log-scale spline offset into a multiplier: M = 0.1 scales
            // the result by about 1.105.
            return (Math.Pow(Math.E, value));
        }

        public static double GetFVCPredicatedValue(int sex, int age, double height)
        {
            double vv = age;
            InitData(ref vv, ref height);
            age = (int)(vv * 10);
            double value;
            if (sex == 0)
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFVCMale, EstimatedStandard.JianWH2017);

                double msValue = GetMspline(age, pspOutList);
                // Same shape as PEF with the FVC coefficients; the height slope is larger, so the
                // result grows about as height^2.49 for a fixed age.
                value = (-11.60152 + 2.48807 * Math.Log(height, Math.E) + 0.08186 * Math.Log(vv, Math.E)) + msValue;
            }
            else
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFVCFemale, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                value = (-10.43245 + 2.24283 * Math.Log(height, Math.E) + 0.06361 * Math.Log(vv, Math.E)) + msValue;
            }
            return (Math.Pow(Math.E, value));
        }

        public static double GetFEV1PERPredicatedValue(int sex, int age, double height)
        {
            double vv = age;
            InitData(ref vv, ref height);
            age = (int)(vv * 10);
            double value;
            if (sex == 0)
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEV1PerMale, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                // Both log terms carry negative coefficients here, so this value falls slightly as
                // height or vv rises.
                value = (5.12465 - 0.11084 * Math.Log(height, Math.E) - 0.03726 * Math.Log(vv, Math.E)) + msValue;
            }
            else
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEV1PerFemale, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                value = (5.01251 - 0.07453 * Math.Log(height, Math.E) - 0.05649 * Math.Log(vv, Math.E)) + msValue;
            }
            return (Math.Pow(Math.E, value));
        }

        public static double GetFEV1PredicatedValue(int sex, int age, double height)
        {
            double vv = age;
            InitData(ref vv, ref height);
            age = (int)(vv * 10);
            double value;
            if (sex == 0)
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEV1Male, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                // The female branch below has its own intercept and slopes and a much smaller age
                // slope.
                value = (-10.61669 + 2.27078 * Math.Log(height, Math.E) + 0.06622 * Math.Log(vv, Math.E)) + msValue;

            }
            else
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEV1Female, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                value = (-9.69716 + 2.09385 * Math.Log(height, Math.E) + 0.02006 * Math.Log(vv, Math.E)) + msValue;
            }
            return (Math.Pow(Math.E, value));
        }

        public static double GetFEF25PredicatedValue(int sex, int age, double height)
        {
            // No model is applied for FEF25: every call returns 0 whatever the inputs.
            return 0;
        }

        public static double GetFEF50PredicatedValue(int sex, int age, double height)
        {
            double vv = age;
            InitData(ref vv, ref height);
            age = (int)(vv * 10);
            double value;
            if (sex == 0)
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEF50Male, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                // Math.Log with one argument is the same natural log as the two-argument form used
                // elsewhere in this class.
                value = (-6.8234 + 1.5281 * Math.Log(height) + 0.1277 * Math.Log(vv)) + msValue;
            }
            else
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEF50Female, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                value = (-6.30827 + 1.47588 * Math.Log(height, Math.E) + 0.02043 * Math.Log(vv, Math.E)) + msValue;
            }
            return (Math.Pow(Math.E, value));
        }

        public static double GetFEF75PredicatedValue(int sex, int age, double height)
        {
            double vv = age;
            InitData(ref vv, ref height);
            age = (int)(vv * 10);
            double value;
            if (sex == 0)
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEF75Male, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                // The age term is negative for both sexes in this model, so the result falls as vv
                // rises.
                value = (-9.1918 + 1.9648 * Math.Log(height) - 0.1189 * Math.Log(vv)) + msValue;
            }
            else
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEF75Female, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                value = (-8.4004 + 1.865 * Math.Log(height, Math.E) - 0.2318 * Math.Log(vv, Math.E)) + msValue;
            }
            return (Math.Pow(Math.E, value));
        }

        public static double GetMMEFPredicatedValue(int sex, int age, double height)
        {
            double vv = age;
            InitData(ref vv, ref height);
            age = (int)(vv * 10);
            double value;
            if (sex == 0)
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeMMEFMale, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                // The male age slope is positive and the female one below is negative.
                value = (-7.9064 + 1.75688 * Math.Log(height, Math.E) + 0.04649 * Math.Log(vv, Math.E)) + msValue;
            }
            else
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeMMEFFemale, EstimatedStandard.JianWH2017);
                double msValue = GetMspline(age, pspOutList);
                value = (-7.3652 + 1.7026 * Math.Log(height, Math.E) - 0.0659 * Math.Log(vv, Math.E)) + msValue;
            }
            return (Math.Pow(Math.E, value));
        }

        /// <summary>
        /// FVC下限值
        /// </summary>
        public static double GetFVCLLN(int sex, int age, double height)
        {
            // Stays 0 only until one of the sex branches assigns it; both branches always do.
            double lln = 0;
            double age1 = age;
            // InitData runs once here. age1 supplies the spline key a and the ln age1 terms below.
            InitData(ref age1, ref height);
            int a = (int)(age1 * 10);

            // The predicted value, rounded to two decimals away from zero (3.4567 → 3.46), is the
            // median term. It receives the original int age and the height InitData has already
            // adjusted, and InitData runs again inside that call.
            double value = Math.Round(GetFVCPredicatedValue(sex, age, height), 2, MidpointRounding.AwayFromZero);

            if (sex == 0)
            {

                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFVCMale, EstimatedStandard.JianWH2017);

                // GetSspline reads the same table and key as the predicted value, but through
                // GetSspline rather than GetMspline.
                double ssValue = GetSspline(a, pspOutList);
                // S is e^(intercept + slope·ln age1 + S spline value at key a), so it is always
                // positive.
                double S = (Math.Pow(Math.E, (-2.07986 - 0.02848 * Math.Log(age1) + ssValue)));

                // For males sd changes with age1. It multiplies S and also divides the log, so an
                // age1 that makes it 0 divides by zero.
                double sd = 2.1201 - 0.4893 * Math.Log(age1);
                // Equals value × (1 − 1.645·sd·S)^(1/sd). Example: value 4, sd 0.5, S 0.1 gives 1
                // − 0.08225 = 0.91775, squared 0.842265, times 4 ≈ 3.369. If the inner term is 0
                // or negative, Math.Log yields −∞ or NaN, and so does the result.
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));

            }
            else
            {

                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFVCFemale, EstimatedStandard.JianWH2017);

                double ssValue = GetSspline(a, pspOutList);
                // The female spread also has a ln height term, unlike the male one.
                double S = (Math.Pow(Math.E, (-5.3954 + 0.70141 * Math.Log(height) - 0.08967 * Math.Log(age1) + ssValue)));
                double sd = 0.4573;
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));
            }
            return lln;
        }

        /// <summary>
        /// FEV1下限
        /// </summary>
        public static double GetFEV1LLN(int sex, int age, double height)
        {
            double lln = 0;
            double age1 = age;
            InitData(ref age1, ref height);
            int a = (int)(age1 * 10);

            // Same pattern as GetFVCLLN: predicted FEV1 rounded to two decimals is the median.
            double value = Math.Round(GetFEV1PredicatedValue(sex, age, height), 2, MidpointRounding.AwayFromZero);

            if (sex == 0)
            {

                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEV1Male, EstimatedStandard.JianWH2017);

                double ssValue = GetSspline(a, pspOutList);
                double S = (Math.Pow(Math.E, (-2.15233 - 0.02138 * Math.Log(age1) + ssValue)));
                // A fixed sd for both sexes here, so only S varies with age and table.
                double sd = 0.5836;
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));

            }
            else
            {

                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEV1Female, EstimatedStandard.JianWH2017);

                double ssValue = GetSspline(a, pspOutList);
                double S = (Math.Pow(Math.E, (-2.363 + 0.05648 * Math.Log(age1) + ssValue)));
                double sd = 0.4662;
                // With sd 0.4662 the exponent 1/sd is about 2.145, so small changes in S move the
                // limit noticeably.
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));

            }
            return lln;
        }

        /// <summary>
        /// FEV1%下限
        /// </summary>
        public static double GetFEV1PERLLN(int sex, int age, double height)
        {
            double lln = 0;
            double age1 = age;
            InitData(ref age1, ref height);
            int a = (int)(age1 * 10);

            // Rounded to whole units, not two decimals: 82.5 → 83.
            double value = Math.Round(GetFEV1PERPredicatedValue(sex, age, height), 0, MidpointRounding.AwayFromZero);

            if (sex == 0)
            {

                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEV1PerMale, EstimatedStandard.JianWH2017);

                double ssValue = GetSspline(a, pspOutList);
                // The male spread uses ln height as well as ln age1.
                double S = (Math.Pow(Math.E, (-8.3848 + 1.203 * Math.Log(height) - 0.1214 * Math.Log(age1) + ssValue)));
                // Age-dependent sd for males, with the same divide-by-zero point where 5.2356 =
                // 0.9546·ln age1.
                double sd = 5.2356 - 0.9546 * Math.Log(age1);
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));

            }
            else
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEV1PerFemale, EstimatedStandard.JianWH2017);
                double ssValue = GetSspline(a, pspOutList);
                // The same table is requested a second time to read the L spline value.
                List<PredictedPfmSplinePoint> pspOutList1 = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEV1PerFemale, EstimatedStandard.JianWH2017);
                double lsValue = GetLspline(a, pspOutList1);
                double S = (Math.Pow(Math.E, (-3.1856 + 0.1298 * Math.Log(age1) + ssValue)));
                // sd adds the L spline value at key a to a ln age1 line, so the exponent 1/sd
                // depends on both age1 and the table.
                double sd = 9.6010 - 2.1770 * Math.Log(age1) + lsValue;
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));

            }
            return lln;
        }

        /// <summary>
        /// PEF下限
        /// </summary>
        public static double GetPEFLLN(int sex, int age, double height)
        {
            double lln = 0;
            double age1 = age;
            InitData(ref age1, ref height);
            int a = (int)(age1 * 10);


            // Median term: predicted PEF rounded to two decimals away from zero.
            double value = Math.Round(GetPEFPredicatedValue(sex, age, height), 2, MidpointRounding.AwayFromZero);

            if (sex == 0)
            {
                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypePEFMale, EstimatedStandard.JianWH2017);
                double ssValue = GetSspline(a, pspOutList);
                List<PredictedPfmSplinePoint> pspOutList1 = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypePEFMale, EstimatedStandard.JianWH2017);
                // Male PEF is the other case where sd takes an L spline value.
                double lsValue = GetLspline(a, pspOutList1);
                double S = (Math.Pow(Math.E, (-2.12487 + 0.07994 * Math.Log(age1) + ssValue)));
                // The log-age slope is positive here, so sd rises with age1, plus the spline
                // offset.
                double sd = -0.7302 + 0.4091 * Math.Log(age1) + lsValue;
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));

            }
            else
            {

                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypePEFFemale, EstimatedStandard.JianWH2017);

                double ssValue = GetSspline(a, pspOutList);
                double S = (Math.Pow(Math.E, (-2.14335 + 0.08554 * Math.Log(age1) + ssValue)));
                // Females use a fixed sd.
                double sd = 0.549;
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));

            }

            return lln;
        }

        /// <summary>
        /// MMEF下限
        /// </summary>
        public static double GetMMEFLLN(int sex, int age, double height)
        {
            double lln = 0;
            double age1 = age;
            InitData(ref age1, ref height);
            int a = (int)(age1 * 10);


            // Predicted MMEF rounded to two decimals is the median term.
            double value = Math.Round(GetMMEFPredicatedValue(sex, age, height), 2, MidpointRounding.AwayFromZero);

            if (sex == 0)
            {

                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeMMEFMale, EstimatedStandard.JianWH2017);

                double ssValue = GetSspline(a, pspOutList);
                // Fixed sd for both sexes; S carries all the age dependence through ln age1 and
                // the S spline.
                double S = (Math.Pow(Math.E, (-1.57628 + 0.05703 * Math.Log(age1) + ssValue)));
                double sd = 0.4376;
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));

            }
            else
            {

                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeMMEFFemale, EstimatedStandard.JianWH2017);

                double ssValue = GetSspline(a, pspOutList);
                double S = (Math.Pow(Math.E, (-1.67172 + 0.08597 * Math.Log(age1) + ssValue)));
                double sd = 0.455;
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));

            }

            return lln;
        }

        /// <summary>
        /// FEF50下限
        /// </summary>
        public static double GetFEF50LLN(int sex, int age, double height)
        {
            double lln = 0;
            double age1 = age;
            InitData(ref age1, ref height);
            int a = (int)(age1 * 10);



            // Predicted FEF50 rounded to two decimals is the median term.
            double value = Math.Round(GetFEF50PredicatedValue(sex, age, height), 2, MidpointRounding.AwayFromZero);

            if (sex == 0)
            {

                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEF50Male, EstimatedStandard.JianWH2017);

                double ssValue = GetSspline(a, pspOutList);
                double S = (Math.Pow(Math.E, (-1.66196 + 0.08811 * Math.Log(age1) + ssValue)));
                // Same lower-limit form with a fixed sd of 0.3291 for males and 0.3944 for
                // females.
                double sd = 0.3291;
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));

            }
            else
            {

                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEF50Female, EstimatedStandard.JianWH2017);

                double ssValue = GetSspline(a, pspOutList);
                double S = (Math.Pow(Math.E, (-1.7195 + 0.1002 * Math.Log(age1) + ssValue)));
                double sd = 0.3944;
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));
            }
            return lln;
        }

        /// <summary>
        /// FEF75下限
        /// </summary>
        public static double GetFEF75LLN(int sex, int age, double height)
        {
            double lln = 0;
            double age1 = age;
            InitData(ref age1, ref height);
            int a = (int)(age1 * 10);


            // Predicted FEF75 rounded to two decimals is the median term.
            double value = Math.Round(GetFEF75PredicatedValue(sex, age, height), 2, MidpointRounding.AwayFromZero);

            if (sex == 0)
            {

                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEF75Male, EstimatedStandard.JianWH2017);

                double ssValue = GetSspline(a, pspOutList);
                double S = (Math.Pow(Math.E, (-1.32225 + 0.06276 * Math.Log(age1) + ssValue)));
                // The small fixed sd makes the exponent 1/sd about 5.97, so the limit is very
                // sensitive to S.
                double sd = 0.1675;
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));

            }
            else
            {

                List<PredictedPfmSplinePoint> pspOutList = GetPredictedPfmSplinePointList(SplineXMLType.SplineTypeFEF75Female, EstimatedStandard.JianWH2017);

                double ssValue = GetSspline(a, pspOutList);
                double S = (Math.Pow(Math.E, (-1.4731 + 0.1193 * Math.Log(age1) + ssValue)));
                double sd = 0.1698;
                lln = (Math.Pow(Math.E, (Math.Log(value) + Math.Log(1 - 1.645 * sd * S) / (sd))));

            }
            return lln;
        }
    }
}
