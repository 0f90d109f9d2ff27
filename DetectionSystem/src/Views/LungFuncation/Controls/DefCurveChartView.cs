/*
 * Paints a two-axis line chart in the control's own OnPaint from a CurveConfig plus optional
 * curves, dotted guide lines and extra polylines, each of which repaints the control when set.
 * Every data value becomes a pixel through Value2XPosition and Value2YPosition, which map the
 * config's axis ranges onto the rectangle left after ChartPadding. Painting runs in a fixed order:
 * the subclass hook, then grid, ticks and labels, then the axes, then titles, and last the clipped
 * dotted lines, custom polylines, curves and their marks. Nothing at all is drawn until a config
 * with both axis ranges is set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DetectionSystem.Views.LungFuncation.Controls
{
    /// <summary>
    /// Draws one chart from a CurveConfig: the plot is the control less ChartPadding, the X axis
    /// line lies at y = XAxisValue and the Y axis line at x = YAxisValue. Ticks of an X label run
    /// from LineStart to LineEnd pixels above the axis (negative is below) with the text Offset
    /// pixels under the tick; ticks of a Y label run from LineStart to LineEnd pixels right of the
    /// axis with the text ending Offset pixels left of the tick.
    /// </summary>
    public class DefCurveChartView : UserControl
    {
        /// <summary>
        /// Read on every paint; protected so subclasses can use it in PaintCustorm. Changes made to
        /// its fields after it is assigned show only on the next repaint.
        /// </summary>
        protected CurveConfig _curveConfig;
        /// <summary>
        /// Null entries in the array are skipped when painting.
        /// </summary>
        protected Curve[] _curveList;
        private CurveDottedConfig _dottedConfig;
        private CustomCurveConfig[] _customizeCurveConfigs;

        public DefCurveChartView()
        {
            // All painting happens in OnPaint into an off-screen buffer, and the control repaints
            // whenever it is resized, so partial redraws do not flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            SizeChanged += DefCurveChartView_SizeChanged;
        }

        public virtual CurveConfig Config
        {
            get { return _curveConfig; }
            // Each setter only stores the value and invalidates, so assigning several properties
            // in a row costs one paint.
            set { _curveConfig = value; Invalidate(); }
        }

        public virtual Curve[] Curves
        {
            get { return _curveList; }
            set { _curveList = value; Invalidate(); }
        }

        /// <summary>Vertical dotted lines at XStartPoints and horizontal ones at YStartPoints; null draws none.</summary>
        public CurveDottedConfig DottedConfig
        {
            get { return _dottedConfig; }
            set { _dottedConfig = value; Invalidate(); }
        }

        /// <summary>Extra polylines, each drawn with its own pen.</summary>
        public CustomCurveConfig[] CustomizeCurveConfigs
        {
            get { return _customizeCurveConfigs; }
            set { _customizeCurveConfigs = value; Invalidate(); }
        }

        public virtual void DefCurveChartView_SizeChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>Drawn under the axes and the curves; subclasses add bands and notes here.</summary>
        public virtual void PaintCustorm(Graphics graphics)
        {
        }

        protected Rectangle ChartRectangle()
        {
            // A missing config means no padding, so the plot fills the whole control.
            Padding p = _curveConfig == null ? Padding.Empty : _curveConfig.ChartPadding;
            // Width and height clamp at zero. For example, a control 60 pixels wide with padding
            // 20 left and 50 right gives a plot 0 pixels wide rather than a negative one.
            return new Rectangle(p.Left, p.Top, Math.Max(0, Width - p.Left - p.Right), Math.Max(0, Height - p.Top - p.Bottom));
        }

        protected int Value2XPosition(float value, Rectangle chartRect)
        {
            CurveConfig.Range r = _curveConfig.XAxisRange;
            float span = r.MaxValue - r.MinValue;
            // With range 0..60, a plot left edge of 20 and a width of 600, the value 30 maps to 20
            // + 30 * 600 / 60 = 320. A zero span would divide by zero, so every value goes to the
            // left edge instead.
            return span == 0 ? chartRect.Left : (int)Math.Round(chartRect.Left + (value - r.MinValue) * chartRect.Width / span);
        }

        protected int Value2YPosition(float value, Rectangle chartRect)
        {
            CurveConfig.Range r = _curveConfig.YAxisRange;
            float span = r.MaxValue - r.MinValue;
            // Pixel Y grows downward, so the minimum value sits at the plot bottom. With range
            // -8..14, bottom 300 and height 220, the value 0 maps to 300 - 8 * 220 / 22 = 220.
            return span == 0 ? chartRect.Bottom : (int)Math.Round(chartRect.Bottom - (value - r.MinValue) * chartRect.Height / span);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            CurveConfig config = _curveConfig;
            // Both mappings dereference the ranges, so painting stops before anything is drawn if
            // either range is missing.
            if (config == null || config.XAxisRange == null || config.YAxisRange == null)
            {
                return;
            }
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle rect = ChartRectangle();
            // Runs before the grid and axes, so whatever a subclass draws here ends up underneath
            // them.
            PaintCustorm(g);
            // The X axis line is drawn at the pixel row of XAxisValue, and the Y axis line at the
            // pixel column of YAxisValue. With Y range -8..14 and XAxisValue 0, the X axis crosses
            // the plot above its bottom edge.
            int axisY = Value2YPosition(config.XAxisValue, rect);
            int axisX = Value2XPosition(config.YAxisValue, rect);
            // Config fonts are optional; the control's own Font fills in for them.
            Font labelFont = config.FontLabel ?? Font;
            // A width left at 0 becomes 0.1, so every pen gets a positive width.
            using (Pen gridPen = new Pen(config.ColorGrid, Math.Max(config.LineWidthGrid, 0.1f)))
            using (Pen axisPen = new Pen(config.ColorAxis, Math.Max(config.LineWidthAxis, 0.1f)))
            using (Pen labelPen = new Pen(config.ColorAxis, Math.Max(config.LineWidthAxisLabel, 0.1f)))
            using (Brush labelBrush = new SolidBrush(config.ColorAxisLabel))
            {
                if (config.XAxisLabels != null)
                {
                    foreach (CurveConfig.Axislabel label in config.XAxisLabels)
                    {
                        if (label == null) continue;
                        int x = Value2XPosition(label.Value, rect);
                        // Grid lines span the full plot height at each labelled X value.
                        if (config.ShowGrid) g.DrawLine(gridPen, x, rect.Top, x, rect.Bottom);
                        // LineStart 0 and LineEnd -4 draw a tick from the axis to 4 pixels below
                        // it.
                        g.DrawLine(labelPen, x, axisY - label.LineStart, x, axisY - label.LineEnd);
                        if (!string.IsNullOrEmpty(label.Text))
                        {
                            SizeF size = g.MeasureString(label.Text, labelFont);
                            // The text is centred on the tick. Its top sits Offset pixels below
                            // the lower tick end; for LineStart 0, LineEnd -4 and Offset 2, that
                            // is axisY + 4 + 2.
                            g.DrawString(label.Text, labelFont, labelBrush, x - size.Width / 2, axisY - Math.Min(label.LineStart, label.LineEnd) + label.Offset);
                        }
                    }
                }
                if (config.YAxisLabels != null)
                {
                    foreach (CurveConfig.Axislabel label in config.YAxisLabels)
                    {
                        if (label == null) continue;
                        int y = Value2YPosition(label.Value, rect);
                        if (config.ShowGrid) g.DrawLine(gridPen, rect.Left, y, rect.Right, y);
                        // LineStart -4 and LineEnd 0 draw a tick from 4 pixels left of the Y axis
                        // up to the axis.
                        g.DrawLine(labelPen, axisX + label.LineStart, y, axisX + label.LineEnd, y);
                        if (!string.IsNullOrEmpty(label.Text))
                        {
                            SizeF size = g.MeasureString(label.Text, labelFont);
                            // The text is right-aligned and vertically centred on the tick. For
                            // LineStart -4 and Offset -5, its right edge lands at axisX - 9.
                            g.DrawString(label.Text, labelFont, labelBrush, axisX + Math.Min(label.LineStart, label.LineEnd) + label.Offset - size.Width, y - size.Height / 2);
                        }
                    }
                }
                // The axes are drawn after the grid and ticks, so they lie on top of them.
                g.DrawLine(axisPen, rect.Left, axisY, rect.Right, axisY);
                g.DrawLine(axisPen, axisX, rect.Top, axisX, rect.Bottom);
            }
            using (Brush titleBrush = new SolidBrush(config.ColorTitle))
            {
                Font titleFont = config.FontTitle ?? Font;
                if (config.XAxisTitle != null && !string.IsNullOrEmpty(config.XAxisTitle.Text))
                {
                    // The X title starts 2 pixels right of its value and Offset pixels below the
                    // axis; a negative Offset lifts it above the axis.
                    g.DrawString(config.XAxisTitle.Text, titleFont, titleBrush, Value2XPosition(config.XAxisTitle.Value, rect) + 2, axisY + config.XAxisTitle.Offset);
                }
                if (config.YAxisTitle != null && !string.IsNullOrEmpty(config.YAxisTitle.Text))
                {
                    SizeF size = g.MeasureString(config.YAxisTitle.Text, titleFont);
                    // The Y title is centred on the Y axis shifted by Offset, with its top at the
                    // pixel row of its value.
                    g.DrawString(config.YAxisTitle.Text, titleFont, titleBrush, axisX + config.YAxisTitle.Offset - size.Width / 2, Value2YPosition(config.YAxisTitle.Value, rect));
                }
            }
            // Everything above is drawn unclipped, so titles and labels can reach into the
            // padding. Data drawn from here on is cut at the plot edge when it falls outside the
            // axis ranges.
            g.SetClip(rect);
            if (_dottedConfig != null)
            {
                // Every dotted guide line uses one dashed 1-pixel pen in the configured colour.
                using (Pen dotted = new Pen(_dottedConfig.Color, 1f) { DashStyle = DashStyle.Dash })
                {
                    if (_dottedConfig.XStartPoints != null)
                    {
                        foreach (float v in _dottedConfig.XStartPoints)
                        {
                            int x = Value2XPosition(v, rect);
                            g.DrawLine(dotted, x, rect.Top, x, rect.Bottom);
                        }
                    }
                    if (_dottedConfig.YStartPoints != null)
                    {
                        foreach (float v in _dottedConfig.YStartPoints)
                        {
                            int y = Value2YPosition(v, rect);
                            g.DrawLine(dotted, rect.Left, y, rect.Right, y);
                        }
                    }
                }
            }
            if (_customizeCurveConfigs != null)
            {
                foreach (CustomCurveConfig custom in _customizeCurveConfigs)
                {
                    if (custom == null) continue;
                    // A dashed pen in the axis colour is made, and disposed, for each entry
                    // whether or not it is used. A DottedPen supplied by the caller is not
                    // disposed here.
                    using (Pen fallback = new Pen(config.ColorAxis) { DashStyle = DashStyle.Dash })
                    {
                        DrawPolyline(g, custom.DottedPen ?? fallback, custom.xValues, custom.yValues, rect);
                    }
                }
            }
            if (_curveList != null)
            {
                foreach (Curve curve in _curveList)
                {
                    if (curve == null) continue;
                    // A curve left at Color.Empty is drawn in the config's ColorCurve.
                    Color color = curve.Color.IsEmpty ? config.ColorCurve : curve.Color;
                    // The same pen draws the polyline and its marks, so the marks match the
                    // curve's colour and width.
                    using (Pen pen = new Pen(color, Math.Max(config.LineWidthCurve, 0.1f)))
                    {
                        DrawPolyline(g, pen, curve.xValues, curve.yValues, rect);
                        DrawMarks(g, pen, curve, rect);
                    }
                }
            }
            // Removes the clip so it does not carry over to later drawing on this Graphics.
            g.ResetClip();
        }

        private void DrawPolyline(Graphics g, Pen pen, float[] xValues, float[] yValues, Rectangle rect)
        {
            if (xValues == null || yValues == null) return;
            // Only pairs present in both arrays are drawn. For example, 10 X values and 8 Y values
            // give 8 points.
            int count = Math.Min(xValues.Length, yValues.Length);
            // DrawLines needs at least two points, so shorter data draws nothing.
            if (count < 2) return;
            Point[] points = new Point[count];
            for (int i = 0; i < count; i++)
            {
                points[i] = new Point(Value2XPosition(xValues[i], rect), Value2YPosition(yValues[i], rect));
            }
            g.DrawLines(pen, points);
        }

        /// <summary>
        /// A mark with InCurve set sits on the curve at its X (Y taken from the nearest point);
        /// otherwise it sits on the X axis.
        /// </summary>
        private void DrawMarks(Graphics g, Pen pen, Curve curve, Rectangle rect)
        {
            if (curve.MarkValues == null || curve.CurveMarkType == CurveMarkType.CurveMarkTypeNone || curve.xValues == null || curve.yValues == null) return;
            // A RectWidth of 0 or less falls back to 8 pixels, giving half = 4.
            float half = (curve.RectWidth > 0 ? curve.RectWidth : 8) / 2;
            foreach (MarkPoint mark in curve.MarkValues)
            {
                if (mark == null) continue;
                // Marks not on the curve use the value where the X axis line lies, so they sit on
                // that line.
                float y = _curveConfig.XAxisValue;
                if (mark.InCurve != 0)
                {
                    int nearest = -1;
                    for (int i = 0; i < Math.Min(curve.xValues.Length, curve.yValues.Length); i++)
                    {
                        // Strict less-than keeps the first of equally near points. With X values
                        // 1, 2, 3 and mark X 2.5, index 1 (X 2) is found first, and index 2 (X 3)
                        // is not nearer, so it stays.
                        if (nearest < 0 || Math.Abs(curve.xValues[i] - mark.X) < Math.Abs(curve.xValues[nearest] - mark.X)) nearest = i;
                    }
                    // Only reached with empty arrays; the mark is then skipped.
                    if (nearest < 0) continue;
                    y = curve.yValues[nearest];
                }
                float cx = Value2XPosition(mark.X, rect), cy = Value2YPosition(y, rect);
                // CurveMarkTypeNone returns earlier, so a value outside the four shapes draws
                // nothing.
                switch (curve.CurveMarkType)
                {
                    case CurveMarkType.CurveMarkTypeRound:
                        g.DrawEllipse(pen, cx - half, cy - half, half * 2, half * 2);
                        break;
                    case CurveMarkType.CurveMarkTypeSquare:
                        g.DrawRectangle(pen, cx - half, cy - half, half * 2, half * 2);
                        break;
                    case CurveMarkType.CurveMarkTypeDiamond:
                        // The four vertices are top, right, bottom and left, each half away from
                        // the centre.
                        g.DrawPolygon(pen, new PointF[] { new PointF(cx, cy - half), new PointF(cx + half, cy), new PointF(cx, cy + half), new PointF(cx - half, cy) });
                        break;
                    case CurveMarkType.CurveMarkTypeTriangle:
                        // The apex is at the top and the base lies half below the centre.
                        g.DrawPolygon(pen, new PointF[] { new PointF(cx, cy - half), new PointF(cx + half, cy + half), new PointF(cx - half, cy + half) });
                        break;
                }
            }
        }

        /// <summary>
        /// Chooses the shape drawn at each of a curve's MarkValues; None draws no marks.
        /// </summary>
        public enum CurveMarkType
        {
            CurveMarkTypeNone,
            CurveMarkTypeRound,
            CurveMarkTypeSquare,
            CurveMarkTypeDiamond,
            CurveMarkTypeTriangle
        }

        /// <summary>
        /// One data series: paired X and Y values in axis units, plus optional marks.
        /// </summary>
        public class Curve
        {
            /// <summary>Color.Empty draws in the config's ColorCurve.</summary>
            public Color Color { get; set; }
            public CurveMarkType CurveMarkType { get; set; }
            public float[] xValues { get; set; }
            public float[] yValues { get; set; }
            public MarkPoint[] MarkValues { get; set; }
            /// <summary>Size of each mark in pixels.</summary>
            public float RectWidth { get; set; }
        }

        public class MarkPoint
        {
            public float X { get; set; }
            /// <summary>1: on the curve; 0: on the X axis.</summary>
            public int InCurve { get; set; }
        }

        /// <summary>
        /// A polyline drawn after the dotted lines and before the curves. A null DottedPen falls
        /// back to a dashed pen in the axis colour.
        /// </summary>
        public class CustomCurveConfig
        {
            public float[] xValues { get; set; }
            public float[] yValues { get; set; }
            public Pen DottedPen { get; set; }
        }

        /// <summary>
        /// Guide lines spanning the whole plot at the given axis values, all dashed in one colour.
        /// </summary>
        public class CurveDottedConfig
        {
            public Color Color { get; set; }
            public float[] XStartPoints { get; set; }
            public float[] YStartPoints { get; set; }
        }
    }
}
