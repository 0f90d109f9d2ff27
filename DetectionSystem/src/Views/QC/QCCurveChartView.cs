/*
 * Draws a flow–volume chart on top of DefCurveChartView, with flow in L/s from -12 to 12 on the y
 * axis and volume in litres from 0 to 3.8 on the x axis. The constructor works out four tolerance
 * volumes, at -10%, -3%, +3% and +10% of the given volume, and then calls InitCurve, which copies
 * them into the dashed vertical lines. PaintCustorm later draws percentage labels at those same x
 * positions. It also shades horizontal strips bounded by the flow levels ±1.5, ±5 and ±12.
 * GetCriticalYs returns those levels as pixel rows so other code can line up with the strips.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Views.LungFuncation.Controls;

namespace DetectionSystem.Views.QC
{
    public partial class QCCurveChartView : DefCurveChartView
    {
        private int _volume;
        /// <summary>
        /// The tolerance volumes are set once, in the constructor. For a volume of 3 they are 2.7,
        /// 2.91, 3.09 and 3.3 litres. They are never recomputed, so a different volume needs a new
        /// instance.
        /// </summary>
        private float _less10perVolume;
        private float _less3perVolume;
        private float _more3perVolume;
        private float _more10perVolume;
        /// <summary>
        /// Decides whether PaintCustorm adds the extra LV strips.
        /// </summary>
        private CurveType _type;
        public QCCurveChartView(CurveType type,int volume)
        {
            InitializeComponent();
            _volume = volume;
            _less10perVolume = _volume * 0.9f;
            _less3perVolume = _volume * 0.97f;
            _more3perVolume = _volume * 1.03f;
            _more10perVolume = _volume * 1.1f;
            _type = type;
            InitCurve();
        }

        public void InitCurve()
        {
            CurveConfig config = new CurveConfig();
            // 标题和坐标轴颜色
            config.ColorTitle = Color.Black;
            config.ColorAxis = CommonColor.TextColorWithBreathDarkGray;
            config.ColorAxisLabel = Color.Black;
            config.ColorCurve = CommonColor.MainColorWithJaldeVexBlue;
            // 直线的粗细
            config.FontLabel = ResourceCulture.GetFont(12f);
            config.FontTitle = ResourceCulture.GetFont(12f);
            config.LineWidthAxis = 0.5f;
            config.LineWidthAxisLabel = 0.5f;
            config.LineWidthCurve = 1f;
            // 统计表盒子
            config.ChartPadding = new Padding(75, 15, 0, 120);
            // 标题
            CurveConfig.AxisTitle xat = new CurveConfig.AxisTitle();
            config.XAxisTitle = xat;
            xat.Text = "L";
            // Value places each axis title along its axis in data units. "L" sits at 3.67, near
            // the right end of the 0–3.8 range; "L/s" sits at 12.6, just past the top of the ±12
            // range.
            xat.Value = 3.67f;
            xat.Offset = 2;
            CurveConfig.AxisTitle yat = new CurveConfig.AxisTitle();
            config.YAxisTitle = yat;
            yat.Text = "L/s";
            yat.Value = 12.6f;
            yat.Offset = 0;
            // 显示场景
            config.XAxisValue = -0f;
            CurveConfig.Range xr = new CurveConfig.Range();
            config.XAxisRange = xr;
            xr.MinValue = 0f;
            xr.MaxValue = 3.8f;
            // X坐标轴显示，并设置起点
            float sv = 0f;
            // Twenty ticks spaced 0.2 apart cover 0 to 3.8. The longer, labelled ticks (LineEnd
            // -4) fall at i = 5, 10, 15 and 18, which gives 1.0, 2.0, 3.0 and 3.6. Tick 0 is also
            // long but has its text cleared, and tick 19 at 3.8 has zero length.
            CurveConfig.Axislabel[] xals = new CurveConfig.Axislabel[20];
            config.XAxisLabels = xals;
            for (int i = 0; i < 20; i++)
            {
                CurveConfig.Axislabel al = new CurveConfig.Axislabel();
                xals[i] = al;
                al.Value = sv;
                if (i % 5 == 0 || i == 18)
                {
                    al.Text = string.Format("{0:N1}", sv);
                    al.Offset = 2;
                    al.LineStart = 0;
                    al.LineEnd = -4;
                }
                else
                {
                    al.Text = "";
                    al.Offset = 2;
                    al.LineStart = 0;
                    al.LineEnd = -2;
                    if (i == 19)
                    {
                        al.Offset = 0;
                        al.LineStart = 0;
                        al.LineEnd = 0;
                    }
                }
                if (i == 0)
                    al.Text = "";
                // sv is added up in float, so its values drift slightly from exact multiples of
                // 0.2. The {0:N1} format rounds this away in the label text.
                sv += 0.2f;
            }
            // Y坐标轴显示，并设置起点
            config.YAxisValue = 0f;
            CurveConfig.Range yr = new CurveConfig.Range();
            config.YAxisRange = yr;
            yr.MinValue = -12f;
            yr.MaxValue = 12f;
            // Seven labels from -12 to 12 in steps of 4. Each of these values is a whole multiple
            // of 4, so every one gets text and a tick.
            CurveConfig.Axislabel[] yals = new CurveConfig.Axislabel[7];
            config.YAxisLabels = yals;
            float v = -12f;
            for (int i = 0; i <= 6; i++)
            {
                CurveConfig.Axislabel al = new CurveConfig.Axislabel();
                yals[i] = al;
                al.Value = v;
                if (v % 4 == 0)
                {
                    al.Text = string.Format("{0}", v);
                    al.LineStart = -4;
                    al.LineEnd = 0;
                    al.Offset = -5;
                }
                v += 4f;
            }
            // PaintCustorm reads Config.FontLabel, so it depends on InitCurve having assigned
            // Config first.
            Config = config;
            CurveDottedConfig cfg = new CurveDottedConfig();
            cfg.Color = CommonColor.TextColorWithBreathDarkGray;
            // Dashed lines start at these five x values: the target volume and the two tolerance
            // pairs around it.
            cfg.XStartPoints = new float[] {
                _less10perVolume,
                _less3perVolume,
                _volume,
                _more3perVolume,
                _more10perVolume
            };
            DottedConfig = cfg;
        }

        public void ClearCurve()
        {
            // Drops the plotted curves by setting Curves to null. Config and DottedConfig stay as
            // InitCurve set them.
            Curves = null;
        }

        public Rectangle GetChartRectangle()
        {
            return ChartRectangle();
        }

        /// <summary>
        /// Pixel rows for the flows 12, 5, 1.5, 0, -1.5, -5 and -12, in that order. They are
        /// computed from ChartRectangle at call time, so call this again after the layout changes.
        /// </summary>
        public int[] GetCriticalYs()
        {
            Rectangle chartRect = ChartRectangle();
            return new int[]{
                Value2YPosition(12f,chartRect),
                Value2YPosition(5f,chartRect),
                Value2YPosition(1.5f,chartRect),
                Value2YPosition(0f,chartRect),
                Value2YPosition(-1.5f,chartRect),
                Value2YPosition(-5f,chartRect),
                Value2YPosition(-12f,chartRect)
            };
        }

        /// <summary>
        /// The base painting runs first, and the strips and labels are then drawn over it.
        /// </summary>
        public override void PaintCustorm(Graphics graphics)
        {
            base.PaintCustorm(graphics);
            Rectangle chartRect = ChartRectangle();
            // 阴影
            int sy = Value2XPosition(0, chartRect);
            int ey = Value2YPosition(1.5f, chartRect);
            int lty = Value2YPosition(5f, chartRect);
            // Each strip is a single line whose pen width equals the pixel gap between its two
            // flow levels, drawn along the midpoint row mty, so the stroke covers the band. The
            // same MidColor pen draws the 1.5–5 strip and its mirror from -1.5 to -5.
            Pen bandPen = new Pen(CommonColor.MidColor, ey - lty);
            int mty = (int)((ey + lty) * 0.5);
            graphics.DrawLine(bandPen, new Point(chartRect.Left, mty), new Point(chartRect.Right, mty));
            ey = Value2YPosition(-1.5f, chartRect);
            lty = Value2YPosition(-5f, chartRect);
            mty = (int)((ey + lty) * 0.5);
            graphics.DrawLine(bandPen, new Point(chartRect.Left, mty), new Point(chartRect.Right, mty));
            // Only the LV type adds the LowColor strip from -1.5 to 1.5 and the HighColor strips
            // from 5 to 12 and from -12 to -5, which shades the whole flow range. Other types
            // leave those areas unshaded.
            if (_type == CurveType.CurveTypeLV)
            {
                ey = Value2YPosition(-1.5f, chartRect);
                lty = Value2YPosition(1.5f, chartRect);
                bandPen = new Pen(CommonColor.LowColor, ey - lty);
                mty = (int)((ey + lty) * 0.5);
                graphics.DrawLine(bandPen, new Point(chartRect.Left, mty), new Point(chartRect.Right, mty));
                ey = Value2YPosition(5f, chartRect);
                lty = Value2YPosition(12f, chartRect);
                bandPen = new Pen(CommonColor.HighColor, ey - lty);
                mty = (int)((ey + lty) * 0.5);
                graphics.DrawLine(bandPen, new Point(chartRect.Left, mty), new Point(chartRect.Right, mty));
                ey = Value2YPosition(-12f, chartRect);
                lty = Value2YPosition(-5f, chartRect);
                bandPen = new Pen(CommonColor.HighColor, ey - lty);
                mty = (int)((ey + lty) * 0.5);
                graphics.DrawLine(bandPen, new Point(chartRect.Left, mty), new Point(chartRect.Right, mty));
            }
            // 文本
            Pen p_1 = new Pen(Color.Black, 1.0f);
            Font f = ResourceCulture.GetFont(9f);
            int mm = 5;
            // Height of an x-axis label in the axis font. The -3% and 3% labels are placed at the
            // chart bottom plus 5 plus their own height minus this value.
            float stheight = FormManager.GetInstance().GetStringHeight("3.6", graphics, Config.FontLabel, Int32.MaxValue);
            string label = "-10%";
            float labelHeight = FormManager.GetInstance().GetStringHeight(label, graphics, f, Int32.MaxValue);
            float labelWidth = FormManager.GetInstance().GetStringWidth(label, graphics, f, Int32.MaxValue);
            sy = Value2XPosition(_less10perVolume, chartRect);
            // Each label is centred on its tolerance line by subtracting half its measured width.
            // The ±10% labels sit above the chart top and the ±3% labels sit below its bottom. At
            // a volume of 3, the ±3% lines are only 0.18 L apart.
            graphics.DrawString(label, f, p_1.Brush, new Point((int)(sy - (labelWidth * 0.5)), (int)(chartRect.Top - labelHeight)));
            label = "-3%";
            labelHeight = FormManager.GetInstance().GetStringHeight(label, graphics, f, Int32.MaxValue);
            labelWidth = FormManager.GetInstance().GetStringWidth(label, graphics, f, Int32.MaxValue);
            sy = Value2XPosition(_less3perVolume, chartRect);
            graphics.DrawString(label, f, p_1.Brush, new Point((int)(sy - (labelWidth * 0.5)), (int)(chartRect.Bottom + mm + labelHeight - stheight)));
            label = "3%";
            labelHeight = FormManager.GetInstance().GetStringHeight(label, graphics, f, Int32.MaxValue);
            labelWidth = FormManager.GetInstance().GetStringWidth(label, graphics, f, Int32.MaxValue);
            sy = Value2XPosition(_more3perVolume, chartRect);
            graphics.DrawString(label, f, p_1.Brush, new Point((int)(sy - (labelWidth * 0.5)), (int)(chartRect.Bottom + mm + labelHeight - stheight)));
            label = "10%";
            labelHeight = FormManager.GetInstance().GetStringHeight(label, graphics, f, Int32.MaxValue);
            labelWidth = FormManager.GetInstance().GetStringWidth(label, graphics, f, Int32.MaxValue);
            sy = Value2XPosition(_more10perVolume, chartRect);
            graphics.DrawString(label, f, p_1.Brush, new Point((int)(sy - (labelWidth * 0.5)), (int)(chartRect.Top - labelHeight)));
            bandPen.Dispose();
            p_1.Dispose();
        }
    }
}
