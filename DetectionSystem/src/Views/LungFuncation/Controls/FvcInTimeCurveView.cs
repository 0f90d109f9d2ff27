/*
 * Shows a live spirometry trial as two side-by-side DefCurveChartView charts, flow against volume
 * on the left and volume against time on the right, above a bar with the trial's expiration time.
 * The Init methods give each chart a fixed config. ReDrawFvcVtCurveAxise later widens the time
 * axis and keeps the current curves. ReloadColorPanel reads CurrentPfmRecord, so the record must
 * be assigned before calling it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BasicModule.Investigation.Model;

namespace DetectionSystem.Views.LungFuncation.Controls
{
    /// <summary>
    /// FVC实时曲线：左边流速-容积图，右边容积-时间图（横轴随呼气时间加长），
    /// 时间栏显示当前试验的呼气时间（不足6秒为橙色）。
    /// </summary>
    public class FvcInTimeCurveView : System.Windows.Forms.UserControl
    {
        public DefCurveChartView chartVTCurve;
        public DefCurveChartView chartFVCurve;
        /// <summary>当前显示的试验（实时或已保存），时间栏据此显示呼气时间。</summary>
        public FvcPfmRecordAPIModel CurrentPfmRecord;

        private Panel pl_time;
        private DetectionSystem.Control.DALabel lbl_time;

        public FvcInTimeCurveView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化容积-时间图：时间0–60秒，容积0–8升。
        /// </summary>
        public void InitVTCurve()
        {
            // The time axis runs 0 to 60 s with a tick every 5 s; volume runs 0 to 8 with a tick
            // every 1.
            chartVTCurve.Config = CreateConfig(ResourceCulture.GetString("pulmonaryScreeningFormTimeTitle"), ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle"), 0, 60, 5, 0, 8, 1);
        }

        /// <summary>
        /// 初始化流速-容积图：容积0–8升，流速-8–14升/秒。
        /// </summary>
        public void InitFVCurve()
        {
            // Volume is on X here and flow on Y; the Y range reaches below zero, so the X axis
            // line crosses the plot above its bottom.
            chartFVCurve.Config = CreateConfig(ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle"), ResourceCulture.GetString("pulmonaryScreeningFormFlowTitle"), 0, 8, 1, -8, 14, 2);
        }

        /// <summary>
        /// 按时间数据（百分之一秒）重画容积-时间图的横轴：取整到5秒，至少60秒。null 恢复60秒。
        /// </summary>
        public void ReDrawFvcVtCurveAxise(short[] tValues)
        {
            int maxX = 60;
            if (tValues != null && tValues.Length > 0)
            {
                // The values are hundredths of a second. A maximum of 7234 gives 72.34 s, and
                // ceil(72.34 / 5) * 5 = 75. A maximum of 4500 gives 45, which is raised to 60.
                maxX = Math.Max(60, (int)Math.Ceiling(tValues.Max() * 0.01 / 5) * 5);
            }
            ReDrawFvcVtCurveAxise(maxX, 5);
        }

        public void ReDrawFvcVtCurveAxise(int maxX, int step)
        {
            // Does nothing until InitVTCurve has set a config.
            CurveConfig config = chartVTCurve.Config;
            if (config == null)
            {
                return;
            }
            // Keeps the titles and the Y range from the current config and rebuilds only the X
            // axis, with Y ticks every 1.
            CurveConfig newConfig = CreateConfig(config.XAxisTitle.Text, config.YAxisTitle.Text, 0, maxX, step, config.YAxisRange.MinValue, config.YAxisRange.MaxValue, 1);
            // The current curves are read before the config changes and then assigned again, so
            // the same data is shown on the new axis.
            DefCurveChartView.Curve[] curves = chartVTCurve.Curves;
            chartVTCurve.Config = newConfig;
            chartVTCurve.Curves = curves;
        }

        /// <summary>
        /// 按 CurrentPfmRecord 刷新时间栏。
        /// </summary>
        public void ReloadColorPanel()
        {
            float seconds = 0;
            if (CurrentPfmRecord != null && CurrentPfmRecord.RawTValue != null && CurrentPfmRecord.RawTValue.Length > 0)
            {
                // RawTValue is in hundredths of a second; a maximum of 612 shows as 6.12 s.
                // Without a record the bar reads 0.00 s.
                seconds = CurrentPfmRecord.RawTValue.Max() * 0.01f;
            }
            lbl_time.Text = PfmRecordTool.FETNAME + ": " + seconds.ToString("0.00") + " s";
            // Times of 6 s or more show in green, and shorter ones in orange.
            lbl_time.ForeColor = seconds >= 6 ? CommonColor.AdjuvantColorWithBreathDarkGreen : CommonColor.AdjuvantColorWithBreathOrange;
        }

        public void ShowTimePanel()
        {
            pl_time.Visible = true;
        }

        public void HideTimePanel()
        {
            pl_time.Visible = false;
        }

        private CurveConfig CreateConfig(string xTitle, string yTitle, float xMin, float xMax, float xStep, float yMin, float yMax, float yStep)
        {
            CurveConfig config = new CurveConfig();
            config.ColorTitle = CommonColor.TextColorWithBreathDarkGray;
            config.ColorAxis = CommonColor.TextColorWithBreathDarkGray;
            config.ColorAxisLabel = CommonColor.TextColorWithBreathDarkGray;
            config.ColorCurve = CommonColor.MainColorWithJaldeVexBlue;
            config.FontLabel = Font;
            config.FontTitle = Font;
            config.LineWidthAxis = 0.5f;
            config.LineWidthAxisLabel = 0.5f;
            config.LineWidthCurve = 0.5f;
            // The 50-pixel right padding leaves room for the X title, which starts at the last
            // tick.
            config.ChartPadding = new Padding(20, 30, 50, 20);

            // An Offset of -22 lifts the X title above the axis line.
            config.XAxisTitle = new CurveConfig.AxisTitle() { Text = xTitle, Value = xMax, Offset = -22 };
            config.YAxisTitle = new CurveConfig.AxisTitle() { Text = yTitle, Value = yMax, Offset = 0 };
            config.XAxisValue = 0;
            config.YAxisValue = 0;
            config.XAxisRange = new CurveConfig.Range() { MinValue = xMin, MaxValue = xMax };
            config.YAxisRange = new CurveConfig.Range() { MinValue = yMin, MaxValue = yMax };
            config.XAxisLabels = CreateLabels(xMin, xMax, xStep, true);
            config.YAxisLabels = CreateLabels(yMin, yMax, yStep, false);
            return config;
        }

        /// <summary>
        /// 每个刻度一个标签，隔一个刻度显示数值，零点不显示。
        /// </summary>
        private CurveConfig.Axislabel[] CreateLabels(float min, float max, float step, bool xAxis)
        {
            // 0..60 with step 5 gives 13 labels; -8..14 with step 2 gives 12.
            int count = (int)Math.Round((max - min) / step) + 1;
            CurveConfig.Axislabel[] labels = new CurveConfig.Axislabel[count];
            for (int i = 0; i < count; i++)
            {
                float value = min + i * step;
                CurveConfig.Axislabel label = new CurveConfig.Axislabel();
                label.Value = value;
                // Only even-indexed labels get text, and zero never does. For -8..14 step 2, the Y
                // texts are -8, -4, 4, 8 and 12; 14 has an odd index and shows none.
                label.Text = i % 2 == 0 && value != 0 ? string.Format("{0}", value) : "";
                label.Offset = xAxis ? 2 : -5;
                // Even-indexed ticks are 4 pixels long and odd ones 2. X ticks point below the
                // axis and Y ticks point left of it.
                label.LineStart = xAxis ? 0 : (i % 2 == 0 ? -4 : -2);
                label.LineEnd = xAxis ? (i % 2 == 0 ? -4 : -2) : 0;
                labels[i] = label;
            }
            return labels;
        }

        private void InitializeComponent()
        {
            this.chartVTCurve = new DefCurveChartView();
            this.chartFVCurve = new DefCurveChartView();
            this.pl_time = new Panel();
            this.lbl_time = new DetectionSystem.Control.DALabel();
            TableLayoutPanel table = new TableLayoutPanel();
            this.SuspendLayout();

            this.lbl_time.Dock = DockStyle.Left;
            this.lbl_time.Width = 200;
            this.lbl_time.Font = ResourceCulture.GetFont(12f);
            this.lbl_time.TextAlign = ContentAlignment.MiddleLeft;
            this.pl_time.Dock = DockStyle.Top;
            this.pl_time.Height = 30;
            this.pl_time.Padding = new Padding(20, 0, 0, 0);
            this.pl_time.Controls.Add(this.lbl_time);

            this.chartFVCurve.Dock = DockStyle.Fill;
            this.chartFVCurve.BackColor = Color.White;
            this.chartVTCurve.Dock = DockStyle.Fill;
            this.chartVTCurve.BackColor = Color.White;
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            table.RowCount = 1;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            table.Controls.Add(this.chartFVCurve, 0, 0);
            table.Controls.Add(this.chartVTCurve, 1, 0);

            this.BackColor = Color.White;
            this.Controls.Add(table);
            this.Controls.Add(this.pl_time);
            this.Name = "FvcInTimeCurveView";
            this.Size = new Size(804, 595);
            this.ResumeLayout(false);
        }
    }
}
