namespace Pfm680Driver.Data
{
    /// <summary>
    /// 实时流速、容积、时间曲线
    /// </summary>
    public class IntimeCurve
    {
        /// <summary>
        /// 流速(x100)
        /// </summary>
        public int[] FValues { get; set; }

        /// <summary>
        /// 容积(x100)
        /// </summary>
        public int[] VValues { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public int[] TValues { get; set; }
    }
}
