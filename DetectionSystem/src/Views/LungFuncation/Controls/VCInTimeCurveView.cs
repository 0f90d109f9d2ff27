/*
 * User control that places a titled header above a fill-docked chart. Through InitVTCurve, it
 * builds the chart's configuration for a volume-over-time curve. The chart created by the designer
 * starts with no config, so it has no axes, labels or colors until InitVTCurve runs. Assigning
 * chartVTCurve.Config is the last step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DetectionSystem.Views.LungFuncation.Controls
{
    public class VCInTimeCurveView : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel4;
        public DefCurveChartView chartVTCurve;
        private DetectionSystem.Views.Control.LinePanel linePanel2;
        private System.Windows.Forms.Panel panel5;
        private DetectionSystem.Control.DALabel daLabel2;

        public VCInTimeCurveView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化肺容量变化图。
        /// </summary>
        public void InitVTCurve()
        {
            CurveConfig config = new CurveConfig();

            daLabel2.Text = "V-T " + ResourceCulture.GetString("systemSettingFormCurveTitle");
            // The header label is sized to its measured text plus 50 pixels so the left-docked
            // label is not clipped at its designer width.
            float width = FormManager.GetInstance().GetStringWidth(daLabel2.Text, CreateGraphics(), daLabel2.Font, int.MaxValue);
            daLabel2.Size = new Size((int)(width + 50), daLabel2.Height);

            config.ColorTitle = CommonColor.TextColorWithBreathDarkGray;
            config.ColorAxis = CommonColor.TextColorWithBreathDarkGray;
            config.ColorAxisLabel = CommonColor.TextColorWithBreathDarkGray;
            config.ColorCurve = CommonColor.MainColorWithJaldeVexBlue;
            config.FontLabel = Font;
            config.FontTitle = Font;
            config.LineWidthAxis = 0.5f;
            config.LineWidthAxisLabel = 0.5f;
            config.LineWidthCurve = 0.5f;
            config.ChartPadding = new Padding(20, 30, 50, 20);

            CurveConfig.AxisTitle xAxisTitle = new CurveConfig.AxisTitle();
            config.XAxisTitle = xAxisTitle;
            xAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormTimeTitle");
            xAxisTitle.Value = 60;
            xAxisTitle.Offset = -22;

            CurveConfig.AxisTitle yAxisTitle = new CurveConfig.AxisTitle();
            config.YAxisTitle = yAxisTitle;
            yAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle");
            yAxisTitle.Value = 6;
            yAxisTitle.Offset = 0;

            config.XAxisValue = -0;//Y轴的值

            // The X range runs from -0.5 to 60, and the values of the 61 tick labels step by 5
            // starting at 0. Even-indexed ticks carry text and a longer mark; odd-indexed ones get
            // a shorter mark with no text.
            CurveConfig.Range xRange = new CurveConfig.Range();
            config.XAxisRange = xRange;
            xRange.MinValue = -0.5f;
            xRange.MaxValue = 60;

            float xValue = 0;
            CurveConfig.Axislabel[] xLabels = new CurveConfig.Axislabel[61];
            config.XAxisLabels = xLabels;
            for (int i = 0; i <= 60; i++)
            {
                CurveConfig.Axislabel label = new CurveConfig.Axislabel();
                xLabels[i] = label;
                label.Value = xValue;
                if (i % 2 == 0)
                {
                    label.Text = string.Format("{0}", xValue);

                    label.Offset = 2;
                    label.LineStart = 0;
                    label.LineEnd = -4;
                }
                else
                {
                    label.Text = "";
                    label.Offset = 2;
                    label.LineStart = 0;
                    label.LineEnd = -2;
                }
                xValue += 5f;
            }

            config.YAxisValue = -0;
            CurveConfig.Range yRange = new CurveConfig.Range();
            config.YAxisRange = yRange;
            yRange.MinValue = -6f;
            yRange.MaxValue = 6f;

            // Thirteen Y ticks cover -6 to 6 at unit spacing, stored at index i + 6. Even values
            // get text. C# returns -1 as the remainder for negative odd values, so those also take
            // the unlabeled branch.
            CurveConfig.Axislabel[] yLabels = new CurveConfig.Axislabel[13];
            config.YAxisLabels = yLabels;
            float yValue = -6.0f;
            for (int i = -6; i <= 6; i++)
            {
                CurveConfig.Axislabel label = new CurveConfig.Axislabel();
                yLabels[i + 6] = label;
                label.Value = yValue;
                if (i % 2 == 0)
                {
                    label.Text = string.Format("{0}", i);
                    label.LineStart = -4;
                    label.LineEnd = 0;
                    label.Offset = -5;
                }
                else
                {
                    label.Text = "";
                    label.LineStart = -2;
                    label.LineEnd = 0;
                    label.Offset = -5;
                }
                // The zero tick loses its text, leaving the origin unlabeled.
                if (yValue == 0) { label.Text = ""; };
                yValue += 1;
            }

            chartVTCurve.Config = config;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel5 and the one-pixel linePanel2 are docked Top, and chartVTCurve fills the space
        /// left below them inside panel4.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel4 = new System.Windows.Forms.Panel();
            this.chartVTCurve = new DefCurveChartView();
            this.linePanel2 = new DetectionSystem.Views.Control.LinePanel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.daLabel2 = new DetectionSystem.Control.DALabel();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.chartVTCurve);
            this.panel4.Controls.Add(this.linePanel2);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(804, 595);
            this.panel4.TabIndex = 2;
            // 
            // chartVTCurve
            // 
            this.chartVTCurve.BackColor = System.Drawing.Color.White;
            this.chartVTCurve.Config = null;
            this.chartVTCurve.Curves = null;
            this.chartVTCurve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartVTCurve.Location = new System.Drawing.Point(0, 31);
            this.chartVTCurve.Margin = new System.Windows.Forms.Padding(0);
            this.chartVTCurve.Name = "chartVTCurve";
            this.chartVTCurve.Size = new System.Drawing.Size(804, 564);
            this.chartVTCurve.TabIndex = 5;
            // 
            // linePanel2
            // 
            this.linePanel2.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
            this.linePanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel2.Location = new System.Drawing.Point(0, 30);
            this.linePanel2.Name = "linePanel2";
            this.linePanel2.Size = new System.Drawing.Size(804, 1);
            this.linePanel2.TabIndex = 2;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.daLabel2);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(804, 30);
            this.panel5.TabIndex = 1;
            // 
            // daLabel2
            // 
            this.daLabel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.daLabel2.Font = ResourceCulture.GetFont(12f);
            this.daLabel2.Location = new System.Drawing.Point(0, 0);
            this.daLabel2.Name = "daLabel2";
            this.daLabel2.Size = new System.Drawing.Size(97, 30);
            this.daLabel2.TabIndex = 0;
            this.daLabel2.Text = "V-T " + ResourceCulture.GetString("systemSettingFormCurveTitle");
            this.daLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // VCInTimeCurveView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel4);
            this.Name = "VCInTimeCurveView";
            this.Size = new System.Drawing.Size(804, 595);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
