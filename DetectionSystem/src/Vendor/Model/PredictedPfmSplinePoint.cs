
/*
 * Data holder: Age, M, S and L as strings, plus an integer Sex.
 */
namespace DetectionSystem.Vendor.Model
{
    public class PredictedPfmSplinePoint
    {
        public string Age { get; set; }
        public string M { get; set; }
        public string S { get; set; }
        public string L { get; set; }
        public int Sex { get; set; }
    }
}
