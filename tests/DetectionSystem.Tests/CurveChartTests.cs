/*
 * Draws one rising curve in a SymmetryCurveChartView into a bitmap and checks pixel colours where
 * the curve should and should not be. The test maps values to pixels itself, from the padding and
 * from the axis ranges that the view holds after drawing. RedNear accepts a point when any nearby
 * pixel is close to pure red.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Views.LungFuncation.Controls;
using Xunit;

namespace DetectionSystem.Tests
{
    public class CurveChartTests
    {
        // A V-T chart built as the report form builds it: a symmetric view whose X range follows
        // from the Y range and the size, a curve, then DrawToBitmap.
        [Fact]
        public void CurveDrawnIntoBitmapLandsAtItsValues()
        {
            Color red = Color.FromArgb(255, 0, 0);
            SymmetryCurveChartView view = new SymmetryCurveChartView(1, true, 1, 1, 1);
            view.BackColor = Color.White;
            view.Size = new Size(400, 300);
            CurveConfig config = new CurveConfig
            {
                ColorAxis = Color.Gray,
                ColorAxisLabel = Color.Black,
                ColorTitle = Color.Black,
                FontLabel = new Font(FontFamily.GenericSansSerif, 8),
                FontTitle = new Font(FontFamily.GenericSansSerif, 8),
                LineWidthAxis = 1,
                LineWidthAxisLabel = 1,
                LineWidthCurve = 2,
                ChartPadding = new Padding(30, 30, 70, 20),
                XAxisTitle = new CurveConfig.AxisTitle { Text = "s", Offset = -22 },
                YAxisTitle = new CurveConfig.AxisTitle { Text = "L" },
                XAxisRange = new CurveConfig.Range { MinValue = 0 },
                YAxisRange = new CurveConfig.Range { MinValue = 0, MaxValue = 4 }
            };
            view.DefultMaxY = 4;
            view.DefultMinY = 0;
            view.Config = config;
            // There are 61 points from x = 0 to 6 in steps of 0.1, with y = 3(1 − e^−x) rising
            // from 0 toward 3. For example, x = 2 gives about 2.59.
            float[] xs = new float[61], ys = new float[61];
            for (int i = 0; i < xs.Length; i++)
            {
                xs[i] = i * 0.1f;
                ys[i] = 3f * (1 - (float)Math.Exp(-xs[i]));
            }
            view.Curves = new[] { new DefCurveChartView.Curve { Color = red, xValues = xs, yValues = ys } };

            Bitmap bitmap = new Bitmap(400, 300);
            view.DrawToBitmap(bitmap, new Rectangle(0, 0, 400, 300));

            // The ranges are read after drawing because the config never set an X maximum.
            CurveConfig drawn = view.Config;
            // Padding of 30 left, 30 top, 70 right and 20 bottom on 400×300 leaves a 300×250 plot
            // from (30,30) to (330,280).
            Rectangle plot = new Rectangle(30, 30, 400 - 30 - 70, 300 - 30 - 20);
            Func<float, float> px = x => plot.Left + (x - drawn.XAxisRange.MinValue) * plot.Width / (drawn.XAxisRange.MaxValue - drawn.XAxisRange.MinValue);
            // Pixel y grows downward, so values are measured up from the plot bottom. With Y from
            // 0 to 4, one litre is 62.5 pixels.
            Func<float, float> py = y => plot.Bottom - (y - drawn.YAxisRange.MinValue) * plot.Height / (drawn.YAxisRange.MaxValue - drawn.YAxisRange.MinValue);
            foreach (int i in new[] { 5, 20, 40, 60 })
            {
                Assert.True(RedNear(bitmap, px(xs[i]), py(ys[i])), "no curve at point " + i);
            }
            // Where the curve is not: the same X at the top of the plot, and below the start.
            Assert.False(RedNear(bitmap, px(xs[40]), py(ys[40]) - 40));
            // At x = 3 the curve is near 2.85, far above a point 5 pixels over the bottom, which
            // is about 0.08.
            Assert.False(RedNear(bitmap, px(3f), plot.Bottom - 5));
        }

        private static bool RedNear(Bitmap bitmap, float x, float y)
        {
            // Searches a 5×5 window around the rounded point and skips pixels outside the bitmap,
            // which absorbs rounding and line width.
            for (int dx = -2; dx <= 2; dx++)
            {
                for (int dy = -2; dy <= 2; dy++)
                {
                    int cx = (int)Math.Round(x) + dx, cy = (int)Math.Round(y) + dy;
                    if (cx < 0 || cy < 0 || cx >= bitmap.Width || cy >= bitmap.Height) continue;
                    Color c = bitmap.GetPixel(cx, cy);
                    // A pixel counts as red when R is above 200 and G and B are below 90, so
                    // partly blended edge pixels can still match.
                    if (c.R > 200 && c.G < 90 && c.B < 90) return true;
                }
            }
            return false;
        }
    }
}
