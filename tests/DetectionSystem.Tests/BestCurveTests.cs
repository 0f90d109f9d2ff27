using BasicModule;
using Xunit;

namespace DetectionSystem.Tests
{
    public class BestCurveTests
    {
        [Theory]
        // Tidal breath, full inspiration, then the long forced expiration (a zero flow inside it) and inspiration.
        [InlineData(new short[] { 0, -40, -60, 30, 50, 10, -80, -500, -200, 0, 150, 600, 400, 0, 200, 100, 20, -50, -90, 0 }, 10, 16)]
        // The expiration runs to the end of the curve.
        [InlineData(new short[] { -10, 5, 0, 7 }, 1, 3)]
        // No expiration: (0, len) tells the caller to keep the curve.
        [InlineData(new short[] { 0, -10, -20, 0 }, 0, 4)]
        public void BestExpiratorySegmentIsTheLongestRunOfPositiveFlow(short[] curve, int start, int end)
        {
            int reStart, reEnd;
            Pfm680DeviceListenter.getBestExInCur(curve, curve.Length, out reStart, out reEnd);
            Assert.Equal(start, reStart);
            Assert.Equal(end, reEnd);
        }
    }
}
