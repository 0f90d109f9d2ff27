/*
 * Holds y-axis range settings, maximum, minimum and gap, for two separate charts.
 */
namespace BasicModule.Client.Investigation.Model
{
    public class CoordinateInterval
    {
        public CIItem FvCi { get; set; }
        public CIItem VtCi { get; set; }

        public class CIItem
        {
            public int MaxY { get; set; }
            public int MinY { get; set; }
            public int GapY { get; set; }
        }
    }
}
