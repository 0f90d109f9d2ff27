/*
 * Computes predicted values and lower limits of normal for five lung-function measures from sex,
 * age, height and race, using per-sex coefficient arrays and spline tables fetched from
 * SplineBased for the GLI2012 standard. Each public getter only picks coefficients and a spline
 * type, then hands off to GeneralMFormula for the predicted value or GeneralLLNFormula for the
 * lower limit. GeneralLLNFormula calls GeneralMFormula with its first coefficient array to get the
 * median it scales down. Both formulas clamp age to the table's range and round it to a half-year
 * step through MaxAge and HandleAge before reading the splines. No state is kept between calls.
 */
using DetectionSystem.Vendor;
using System;

namespace DetectionSystem
{
    /// <summary>
    /// Holds only static methods and inherits the spline lookups and SplineXMLType from
    /// SplineBased.
    /// </summary>
    public class GLI2012PredicatedPfmTool : SplineBased
    {
        /// <summary>
        /// The race value chooses one offset from coefficient indices 3 to 6; Caucasian, and any
        /// integer outside 2 to 5 cast to Race, adds no offset.
        /// </summary>
        public enum Race
        {
            Caucasian = 1,
            AfrAm = 2,
            NEastAsia = 3,
            SEastAsia = 4,
            Other = 5
        }

        /// <summary>
        /// Age is in tenths of a year, and height must be positive because its natural logarithm is
        /// taken.
        /// </summary>
        public static double GetFEV1PredicatedValue(int sex, int age, double height, Race race)
        {
            // Only an input of 1 maps to 0 and so reaches the Female coefficients and spline type
            // below; 0, 2 or any other value maps to 1 and selects the Male branch. Every getter
            // repeats this mapping.
            sex = (sex == 1) ? 0 : 1;
            double[] b;
            SplineBased.SplineXMLType type;

            if (sex == 1)
            {
                b = new double[] { -10.342, 2.2196, 0.0574, -0.1589, -0.0351, -0.0881, -0.0708 };
                type = SplineXMLType.SplineTypeFEV1Male;
            }
            else
            {
                b = new double[] { -9.6987, 2.1211, -0.027, -0.1484, -0.0149, -0.1208, -0.0708 };
                type = SplineXMLType.SplineTypeFEV1Female;
            }

            return GeneralMFormula(age, height, b, race, type);
        }

        public static double GetFVCPredicatedValue(int sex, int age, double height, Race race)
        {
            sex = (sex == 1) ? 0 : 1;
            double[] b = null;
            SplineBased.SplineXMLType type = 0;

            if (sex == 1)
            {
                b = new double[] { -11.2281, 2.4135, 0.0865, -0.1684, -0.0405, -0.1177, -0.0825 };
                type = SplineXMLType.SplineTypeFVCMale;
            }
            else
            {
                b = new double[] { -10.403, 2.2633, 0.0234, -0.1555, -0.0262, -0.1516, -0.0833 };
                type = SplineXMLType.SplineTypeFVCFemale;
            }

            return GeneralMFormula(age, height, b, race, type);
        }


        /// <summary>
        /// Here the height coefficient b[1] is negative, so a taller input lowers the predicted
        /// value instead of raising it.
        /// </summary>
        public static double GetFEV1PERPredicatedValue(int sex, int age, double height, Race race)
        {
            sex = (sex == 1) ? 0 : 1;
            double[] b = null;
            SplineBased.SplineXMLType type = 0;

            if (sex == 1)
            {
                b = new double[] { 0.7403, -0.1595, -0.0366, 0.0079, 0.0055, 0.0283, 0.0106 };
                type = SplineXMLType.SplineTypeFEV1PerMale;
            }
            else
            {
                b = new double[] { 0.5506, -0.1078, -0.0544, 0.0055, 0.0088, 0.0285, 0.0106 };
                type = SplineXMLType.SplineTypeFEV1PerFemale;
            }

            return GeneralMFormula(age, height, b, race, type);
        }


        /// <summary>
        /// FEF75 types are capped at 900 tenths by MaxAge, so any age past 90 years returns the
        /// 90-year value.
        /// </summary>
        public static double GetFEF75PredicatedValue(int sex, int age, double height, Race race)
        {
            sex = (sex == 1) ? 0 : 1;
            double[] b = null;
            SplineBased.SplineXMLType type = 0;

            if (sex == 1)
            {
                b = new double[] { -9.1978, 2.1023, -0.3656, -0.2879, 0.1142, 0.1364, -0.0272 };
                type = SplineXMLType.SplineTypeFEF75Male;
            }
            else
            {
                b = new double[] { -8.2711, 2.0092, -0.5252, -0.3004, 0.0496, 0.0704, -0.0272 };
                type = SplineXMLType.SplineTypeFEF75Female;
            }

            return GeneralMFormula(age, height, b, race, type);
        }


        public static double GetMMEFPredicatedValue(int sex, int age, double height, Race race)
        {
            sex = (sex == 1) ? 0 : 1;
            double[] b = null;
            SplineBased.SplineXMLType type = 0;

            if (sex == 1)
            {
                b = new double[] { -6.9189, 1.6895, -0.1425, -0.1384, -0.0327, -0.0094, -0.0531 };
                type = SplineXMLType.SplineTypeMMEFMale;
            }
            else
            {
                b = new double[] { -5.1682, 1.4066, -0.2618, -0.1244, -0.0799, -0.0398, -0.0531 };
                type = SplineXMLType.SplineTypeMMEFFemale;
            }

            return GeneralMFormula(age, height, b, race, type);
        }

        /// <summary>
        /// The array a repeats the GetFVCPredicatedValue coefficients, so the median used inside
        /// matches that method's result for the same inputs; b feeds the spread term and c the
        /// power term in GeneralLLNFormula.
        /// </summary>
        public static double GetFVCLLN(int sex, int age, double height, Race race)
        {
            sex = (sex == 1) ? 0 : 1;
            double[] a, b;
            double[] c;
            SplineBased.SplineXMLType type = 0;

            if (sex == 1)
            {
                a = new double[] { -11.2281, 2.4135, 0.0865, -0.1684, -0.0405, -0.1177, -0.0825 };

                // In b, index 0 is the intercept of the spread exponent, index 2 multiplies ln of
                // age in years and indices 3 to 6 are race offsets.
                b = new double[] { -2.2963, 0, 0.0718, 0.0794, -0.46, 0.0325, -0.0503 };
                // c holds the intercept and ln-age slope of the power term; with a zero slope that
                // term varies with age only through the L spline.
                c = new double[] { 0.9481, 0 };

                type = SplineXMLType.SplineTypeFVCMale;
            }
            else
            {
                a = new double[] { -10.403, 2.2633, 0.0234, -0.1555, -0.0262, -0.1516, -0.0833 };

                b = new double[] { -2.3549, 0, 0.1017, 0.081, -0.1809, 0.0459, -0.0503 };
                c = new double[] { 0.8236, 0 };

                type = SplineXMLType.SplineTypeFVCFemale;
            }

            return GeneralLLNFormula(age, height, a, b, c, race, type);
        }

        /// <summary>
        /// Unlike FVC, the male c has a nonzero age slope, so the power term changes with ln(age)
        /// as well as with the L spline.
        /// </summary>
        public static double GetFEV1LLN(int sex, int age, double height, Race race)
        {
            sex = (sex == 1) ? 0 : 1;
            double[] a, b;
            double[] c;
            SplineBased.SplineXMLType type = 0;

            if (sex == 1)
            {
                a = new double[] { -10.342, 2.2196, 0.0574, -0.1589, -0.0351, -0.0881, -0.0708 };

                b = new double[] { -2.3268, 0, 0.0798, 0.1096, -0.3973, 0.0327, 0.0114 };
                c = new double[] { 0.8866, 0.085 };

                type = SplineXMLType.SplineTypeFEV1Male;
            }
            else
            {
                a = new double[] { -9.6987, 2.1211, -0.027, -0.1484, -0.0149, -0.1208, -0.0708 };

                b = new double[] { -2.3765, 0, 0.0972, 0.1016, -0.0109, 0.0733, 0.0114 };
                c = new double[] { 1.154, 0 };

                type = SplineXMLType.SplineTypeFEV1Female;
            }

            return GeneralLLNFormula(age, height, a, b, c, race, type);
        }


        public static double GetFEV1PERLLN(int sex, int age, double height, Race race)
        {
            sex = (sex == 1) ? 0 : 1;
            double[] a, b;
            double[] c;
            SplineBased.SplineXMLType type = 0;

            if (sex == 1)
            {
                a = new double[] { 0.7403, -0.1595, -0.0366, 0.0079, 0.0055, 0.0283, 0.0106 };

                b = new double[] { -2.9595, 0, 0.1156, -0.0381, -0.2227, -0.1414, -0.086 };
                c = new double[] { 4.7101, -0.6774 };

                type = SplineXMLType.SplineTypeFEV1PerMale;
            }
            else
            {
                a = new double[] { 0.5506, -0.1078, -0.0544, 0.0055, 0.0088, 0.0285, 0.0106 };

                b = new double[] { -3.2395, 0, 0.185, 0.0307, -0.164, -0.1521, -0.086 };
                c = new double[] { 7.032, -1.197 };

                type = SplineXMLType.SplineTypeFEV1PerFemale;
            }

            return GeneralLLNFormula(age, height, a, b, c, race, type);
        }


        /// <summary>
        /// Pairs the predicted-value coefficients in a with its own spread and power coefficients;
        /// the FEF75 spline type also caps age at 90 years.
        /// </summary>
        public static double GetFEF75LLN(int sex, int age, double height, Race race)
        {
            sex = (sex == 1) ? 0 : 1;
            double[] a, b;
            double[] c;
            SplineBased.SplineXMLType type = 0;

            if (sex == 1)
            {
                a = new double[] { -9.1978, 2.1023, -0.3656, -0.2879, 0.1142, 0.1364, -0.0272 };

                b = new double[] { -1.5769, 0, 0.1959, 0.1205, -0.2037, -0.1664, -0.0381 };
                c = new double[] { 0.6289, -0.1342 };

                type = SplineXMLType.SplineTypeFEF75Male;
            }
            else
            {
                a = new double[] { -8.2711, 2.0092, -0.5252, -0.3004, 0.0496, 0.0704, -0.0272 };

                b = new double[] { 4.1543, 0, -1.8154, 0.133, -0.1515, -0.0367, -0.0381 };
                c = new double[] { 0.7088, -0.1462 };

                type = SplineXMLType.SplineTypeFEF75Female;
            }

            return GeneralLLNFormula(age, height, a, b, c, race, type);
        }


        public static double GetMMEFLLN(int sex, int age, double height, Race race)
        {
            sex = (sex == 1) ? 0 : 1;
            double[] a, b;
            double[] c;
            SplineBased.SplineXMLType type = 0;

            if (sex == 1)
            {
                a = new double[] { -6.9189, 1.6895, -0.1425, -0.1384, -0.0327, -0.0094, -0.0531 };

                b = new double[] { -2.1034, 0, 0.2463, 0.1625, -0.1413, -0.1039, 0.0057 };
                c = new double[] { 0.4986, 0 };

                type = SplineXMLType.SplineTypeMMEFMale;
            }
            else
            {
                a = new double[] { -5.1682, 1.4066, -0.2618, -0.1244, -0.0799, -0.0398, -0.0531 };

                b = new double[] { -2.2968, 0, 0.2847, 0.1869, -0.0114, -0.0473, 0.0057 };
                c = new double[] { 1.2172, -0.1781 };

                type = SplineXMLType.SplineTypeMMEFFemale;
            }

            return GeneralLLNFormula(age, height, a, b, c, race, type);
        }


        /// <summary>
        /// Computes the LMS lower limit: with median OT_LMS, power STDLLN and spread STDLLN2, it
        /// returns OT_LMS·(1 − 1.645·STDLLN·STDLLN2)^(1/STDLLN), the value at z = −1.645, the 5th
        /// percentile of a normal distribution.
        /// </summary>
        private static double GeneralLLNFormula(int age, double height, double[] a, double[] p, double[] q, Race race, SplineXMLType type)
        {
            if (age < 30)
            {
                age = 30;
            }
            else if (age > MaxAge(type))
            {
                age = MaxAge(type);
            }
            // The clamped bounds 30, 900 and 950 are multiples of 5 and survive rounding
            // unchanged; GeneralMFormula repeats the clamp and rounding and arrives at the same
            // age.
            age = HandleAge(age);
            // The logarithms use AA, so the age range 30..950 (900 for FEF75 and MMEF) maps to
            // 3.0..95.0 (90.0).
            double AA = age * 0.1;
            // All three spline values are read for the rounded age from the same GLI2012 point
            // list for this type.
            double M = SplineBased.GetMspline(age, SplineBased.GetPredictedPfmSplinePointList(type, SplineBased.EstimatedStandard.GLI2012));
            double S = SplineBased.GetSspline(age, SplineBased.GetPredictedPfmSplinePointList(type, SplineBased.EstimatedStandard.GLI2012));
            double L = SplineBased.GetLspline(age, SplineBased.GetPredictedPfmSplinePointList(type, SplineBased.EstimatedStandard.GLI2012));
            double R = 0;

            // This race offset comes from the spread coefficients p; the offset from a is applied
            // separately inside GeneralMFormula.
            if (race == Race.AfrAm)
            {
                R = p[3];
            }
            else if (race == Race.NEastAsia)
            {
                R = p[4];
            }
            else if (race == Race.SEastAsia)
            {
                R = p[5];
            }
            else if (race == Race.Other)
            {
                R = p[6];
            }
            else
            {
                R = 0;
            }

            double OT_LMS = GeneralMFormula(age, height, a, race, type);
            // Power term. For a male FEV1 at AA = 50.0 it is 0.8866 + 0.085·ln 50 ≈ 0.8866 +
            // 0.3325 = 1.2191, plus the L spline.
            double STDLLN = q[0] + q[1] * Math.Log(AA) + L;
            // Spread term; as a power of e it is always positive, so a zero or negative bracket
            // below can only occur when STDLLN is positive.
            double STDLLN2 = Math.Pow(Math.E, p[0] + p[2] * Math.Log(AA) + R + S);
            // When the bracket is zero, Math.Log gives negative infinity and the result is 0; a
            // negative bracket gives NaN, and a STDLLN of zero gives 0/0 and NaN.
            return Math.Pow(Math.E, Math.Log(OT_LMS) + Math.Log(1 - 1.645 * STDLLN * STDLLN2) / STDLLN);
        }


        /// <summary>
        /// Predicted median: e to a[0] + a[1]·ln(height) + a[2]·ln(AA) + spline M + the race offset
        /// taken from a.
        /// </summary>
        private static double GeneralMFormula(int age, double height, double[] a, Race race, SplineXMLType type)
        {
            // Ages outside 30..MaxAge are clamped, so any age beyond the range returns the value at
            // the boundary.
            if (age < 30)
            {
                age = 30;
            }
            else if (age > MaxAge(type))
            {
                age = MaxAge(type);
            }
            // Age 127 becomes 125 and age 123 becomes 120, so AA below is 12.5 or 12.0.
            age = HandleAge(age);
            double AA = age * 0.1;
            double R = 0;
            // The lookup uses the rounded tenths value, so all ages within one half-year step
            // share a single M.
            double M = SplineBased.GetMspline(age, SplineBased.GetPredictedPfmSplinePointList(type, SplineBased.EstimatedStandard.GLI2012));

            if (race == Race.AfrAm)
            {
                R = a[3];
            }
            else if (race == Race.NEastAsia)
            {
                R = a[4];
            }
            else if (race == Race.SEastAsia)
            {
                R = a[5];
            }
            else if (race == Race.Other)
            {
                R = a[6];
            }
            else
            {
                R = 0;
            }

            // Math.Pow(Math.E, x) is e^x, so the coefficients act on a log scale; a race offset of
            // −0.0708 multiplies the result by about 0.932.
            return Math.Pow(Math.E, a[0] + a[1] * Math.Log(height) + a[2] * Math.Log(AA) + M + R);
        }


        /// <summary>
        /// Upper age in tenths: the FEF75 and MMEF tables end at 90 years, the others at 95.
        /// </summary>
        private static int MaxAge(SplineXMLType type)
        {
            // Relies on enum ordering: SplineTypeFEF75Male and every SplineXMLType member whose
            // value is at or above it get 900, and all lower members get 950.
            return type >= SplineXMLType.SplineTypeFEF75Male ? 900 : 950;
        }

        /// <summary>
        /// Rounds a positive age down to a multiple of 5 tenths; both callers pass values already
        /// clamped to at least 30.
        /// </summary>
        private static int HandleAge(int age)
        {
            // Integer division splits the value into whole years a and the tenths digit part; for
            // 127, a is 12 and part is 7.
            int a = age / 10;
            int part = age - a * 10;

            // Digits 5 to 9 become 5 and digits 0 to 4 become 0, so 127 yields 12·10 + 5 = 125.
            if (part >= 5)
                part = 5;
            else
                part = 0;

            return a * 10 + part;
        }

    }
}
