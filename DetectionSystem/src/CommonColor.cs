/*
 * Holds a shared palette of public static System.Drawing.Color fields that any code can read
 * without creating an instance; each is built by FromArgb from red, green and blue values with
 * full opacity.
 */
namespace DetectionSystem
{
    /// <summary>
    /// The class holds only static fields, and its public constructor sets nothing, so an instance
    /// carries no state of its own.
    /// </summary>
    public class CommonColor
    {
        public CommonColor() { }
        /// <summary>
        /// These fields are not readonly, so assigning one replaces that color for every later
        /// reader in the process.
        /// </summary>
        public static System.Drawing.Color MainColorWithJaldeVexBlue = System.Drawing.Color.FromArgb(0, 141, 255);
        public static System.Drawing.Color AdjuvantColorWithLightBlue = System.Drawing.Color.FromArgb(242, 249, 255);
        public static System.Drawing.Color LineColorWithLightGray = System.Drawing.Color.FromArgb(199, 199, 204);
        public static System.Drawing.Color TextColorWithBreathDarkGray = System.Drawing.Color.FromArgb(136, 136, 141);
        public static System.Drawing.Color TextColorWithBreathLightGray = System.Drawing.Color.FromArgb(207, 207, 207);
        /// <summary>
        /// This differs from MainColorWithJaldeVexBlue only in red and green (4,143 against 0,141),
        /// so the two look almost alike but do not compare equal.
        /// </summary>
        public static System.Drawing.Color TextColorWithBreathBlue= System.Drawing.Color.FromArgb(4, 143, 255);
        public static System.Drawing.Color ButtonColorWithBreathDarkGray = System.Drawing.Color.FromArgb(230, 231, 234);
        public static System.Drawing.Color ButtonColorWithBreathBlack = System.Drawing.Color.FromArgb(86, 86, 86);
        public static System.Drawing.Color AdjuvantColorWithBreathRed = System.Drawing.Color.FromArgb(244, 53, 48);
        public static System.Drawing.Color BackgroupColorWithMainColor = System.Drawing.Color.FromArgb(245, 245, 245);
        public static System.Drawing.Color AdjuvantColorWithBreathOrange= System.Drawing.Color.FromArgb(251, 140, 21);
        public static System.Drawing.Color AdjuvantColorWithBreathBlue = System.Drawing.Color.FromArgb(0, 13, 134);
        public static System.Drawing.Color AdjuvantColorWithBreathLightGreen= System.Drawing.Color.FromArgb(113, 207, 131);
        public static System.Drawing.Color AdjuvantColorWithBreathDarkGreen= System.Drawing.Color.FromArgb(1, 144, 25);
        public static System.Drawing.Color AdjuvantColorWithBreathYellow= System.Drawing.Color.FromArgb(255, 211, 15);
        public static System.Drawing.Color ButtonColorWithBreathGreen= System.Drawing.Color.FromArgb(46, 145, 16);
        public static System.Drawing.Color CurveColorWithBreathBlue= System.Drawing.Color.FromArgb(0, 85, 153);

        /// <summary>
        /// These three run from light to dark blue, LowColor through HighColor, and each trailing
        /// hex code matches its arguments, for example 236,244,248 is ECF4F8.
        /// </summary>
        public static System.Drawing.Color LowColor = System.Drawing.Color.FromArgb(236, 244, 248);       //低氧80    #ECF4F8  
        public static System.Drawing.Color MidColor = System.Drawing.Color.FromArgb(144, 215, 250);        //正常氧80   #90D7FA
        public static System.Drawing.Color HighColor = System.Drawing.Color.FromArgb(80, 167, 209);     //高氧80    #50 A7 D1 
    }
}
