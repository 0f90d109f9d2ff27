using System.Linq;
using System.Windows.Forms;
using DetectionSystem.Views.QC;
using Pfm680Driver.Data;
using Xunit;

namespace DetectionSystem.Tests
{
    public class QCResultTests
    {
        static string Pass { get { return ResourceCulture.GetString("lvFormPassTitle"); } }
        static string NoPass { get { return ResourceCulture.GetString("lvFormNoPassTitle"); } }

        static string[][] Cells(System.Windows.Forms.Control panel)
        {
            DataGridView grid = All(panel).OfType<DataGridView>().Single();
            return grid.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Skip(1).Select(c => (string)c.Value).ToArray()).ToArray();
        }

        static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> All(System.Windows.Forms.Control c)
        {
            return c.Controls.Cast<System.Windows.Forms.Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        // Linear verification as AlertLinearVerificationForm fills its table: six averages
        // (hundredths of a litre) against 3.00 L, passing within ±3 % after rounding to 0.1 %; a
        // verdict only once that band has three strokes; a zero average was not measured.
        [Fact]
        public void LinearVerificationJudgesEachBandWithinThreePercent()
        {
            LVDataPanel panel = new LVDataPanel();
            panel.ReferenceValues = new[] { 300, 300, 300, 300, 300, 300 };
            panel.TestValues = new[] { 309, 310, 291, 290, 0, 300 };
            panel.Times = new PushAndPullTimes { Lx = 3, Li = 3, Mx = 3, Mi = 4, Hx = 3, Hi = 2 };
            panel.ReloadDgvData();
            Assert.Equal(new[]
            {
                new[] { "3.09", "3.00", "3.0", Pass },
                new[] { "3.10", "3.00", "3.3", NoPass },
                new[] { "2.91", "3.00", "-3.0", Pass },
                new[] { "2.90", "3.00", "-3.3", NoPass },
                new[] { "--", "3.00", "--", "--" },
                new[] { "3.00", "3.00", "0.0", "--" }
            }, Cells(panel));
        }

        // Capacity calibration as AlertCapacityCalibrationForm fills its two rows: expiration
        // and inspiration against the 3 L syringe, verdicts from the middle-band stroke counts.
        [Fact]
        public void CapacityCalibrationJudgesExpirationAndInspiration()
        {
            CCCalibratedPanel panel = new CCCalibratedPanel();
            panel.ReferenceValues = new[] { 300, 300 };
            panel.TestValues = new[] { 291, 311 };
            panel.ReloadDgvData();
            Assert.Equal(new[] { new[] { "2.91", "3.00", "-3.0", "--" }, new[] { "3.11", "3.00", "3.7", "--" } }, Cells(panel));

            panel.Times = new PushAndPullTimes { Mx = 3, Mi = 3 };
            panel.ReloadDgvData();
            Assert.Equal(new[] { Pass, NoPass }, Cells(panel).Select(r => r[3]).ToArray());
        }
    }
}
