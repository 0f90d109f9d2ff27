/*
 * Sets up the two charts of a user control that shows a volume–time chart above a second chart in
 * a 32/68 height split, under a caption whose width follows its localized text. The constructor
 * only builds the designer layout, which leaves both charts with a null Config.
 * InitVolumeTimeCurve and InitMvvTimeCurve each build a fresh CurveConfig and assign it to one
 * chart. Both configs use the same colours, 0.5-wide lines and 20/30/50/20 padding, and differ
 * only in the Y range and its tick labels. Both read the control's Font at the time they run.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Pfm680Driver;
using BleController;
using DevComponents.DotNetBar;
using DetectionSystem.Control;
using DetectionSystem.Views.Control;

namespace DetectionSystem.Views.LungFuncation.Controls
{
    public partial class MvvInTimeCurveView :  UserControl
    {
        /// <summary>
        /// Only the designer layout is built here, so neither chart gets a Config until its Init
        /// method is called.
        /// </summary>
        public MvvInTimeCurveView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Configures chartVolumeTimeCurve with time 0 to 12 on X and volume −4 to 4 on Y, after
        /// first refitting the caption label to its text.
        /// </summary>
        public void InitVolumeTimeCurve()
        {
            CurveConfig config = new CurveConfig();
            this.daLabel2.Text ="V-T "+ ResourceCulture.GetString("systemSettingFormCurveTitle");//V-T预计值曲线
            // The caption is measured in the label's font and the label is widened to that width
            // plus 50, so a longer translated caption gets room. The label's height stays as laid
            // out.
            float width = FormManager.GetInstance().GetStringWidth(this.daLabel2.Text, this.CreateGraphics(), this.daLabel2.Font, int.MaxValue);
            this.daLabel2.Size = new Size((int)(width + 50), this.daLabel2.Height);

            config.ColorTitle = CommonColor.TextColorWithBreathDarkGray;
            config.ColorAxis = CommonColor.TextColorWithBreathDarkGray;
            config.ColorAxisLabel = CommonColor.TextColorWithBreathDarkGray;
            config.ColorCurve = CommonColor.MainColorWithJaldeVexBlue;
            config.FontLabel = this.Font;
            config.FontTitle = this.Font;
            config.LineWidthAxis = 0.5f;
            config.LineWidthAxisLabel = 0.5f;
            config.LineWidthCurve = 0.5f;
            config.ChartPadding = new Padding(20, 30, 50, 20);

            config.XAxisTitle = new CurveConfig.AxisTitle();
            config.XAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormTimeTitle");//时间
            // The title Values match the range maxima: 12 on X and 4 on Y.
            config.XAxisTitle.Value = 12f;
            config.XAxisTitle.Offset = -22;

            config.YAxisTitle = new CurveConfig.AxisTitle();
            config.YAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle");//容量
            config.YAxisTitle.Value = 4;
            config.YAxisTitle.Offset = 0;

            config.XAxisValue = -0f;

            config.XAxisRange = new CurveConfig.Range();
            config.XAxisRange.MinValue = 0;
            config.XAxisRange.MaxValue = 12;
            float vx = 0;
            // There are thirteen labels, one for each whole unit from 0 to 12. Even positions get
            // a number and a LineEnd of −4, and odd positions get blank text and a shorter LineEnd
            // of −2. So 2, 4, …, 12 are printed and 1, 3, …, 11 show only a tick.
            config.XAxisLabels = new CurveConfig.Axislabel[13];
            for (int i = 0; i <= 12; i++)
            {
                CurveConfig.Axislabel axislabel = new CurveConfig.Axislabel();
                config.XAxisLabels[i] = axislabel;
                axislabel.Value = vx;
                if (i % 2 == 0)
                {
                    axislabel.Text = string.Format("{0}", vx);
                    axislabel.Offset = 2;
                    axislabel.LineStart = 0;
                    axislabel.LineEnd = -4;
                }
                else
                {
                    axislabel.Text ="";
                    axislabel.Offset = 2;
                    axislabel.LineStart = 0;
                    axislabel.LineEnd = -2;
                }
                // This runs after the even branch has set "0", so the X origin keeps its long tick
                // but prints no number.
                if (i == 0)
                {
                    axislabel.Text = "";
                }
                vx += 1;
            }


            config.YAxisValue = 0;

            config.YAxisRange = new CurveConfig.Range();
            config.YAxisRange.MinValue = -4;
            config.YAxisRange.MaxValue = 4;
            // Five labels are placed at −4, −2, 0, 2 and 4, and the counter −2..2 is shifted by 2
            // to index the array. In C#, −1 % 2 is −1 rather than 1, so i = −1 and i = 1 take the
            // else branch. As a result −4, 0 and 4 get text, while −2 and 2 get only a short tick.
            config.YAxisLabels = new CurveConfig.Axislabel[5];

            float vy = -4;
            for (int i = -2; i <= 2; i++)
            {
                CurveConfig.Axislabel axislabel = new CurveConfig.Axislabel();
                config.YAxisLabels[i + 2] = axislabel;
                axislabel.Value = vy;
                if (i % 2 == 0)
                {
                    axislabel.Text = string.Format("{0}", vy);
                    axislabel.LineStart = -4;
                    axislabel.LineEnd = 0;
                    axislabel.Offset = -5;
                }
                else
                {
                    axislabel.Text = "";
                    axislabel.LineStart = -2;
                    axislabel.LineEnd = 0;
                    axislabel.Offset = -5;
                }
                vy += 2;
            }

            this.chartVolumeTimeCurve.Config = config;
        }

        /// <summary>
        /// Same as the volume chart except for the Y axis, which runs from 0 to 50 and whose title
        /// Value is 50.
        /// </summary>
        public void InitMvvTimeCurve()
        {
            CurveConfig config = new CurveConfig();
            config.ColorTitle = CommonColor.TextColorWithBreathDarkGray;
            config.ColorAxis = CommonColor.TextColorWithBreathDarkGray;
            config.ColorAxisLabel = CommonColor.TextColorWithBreathDarkGray;
            config.ColorCurve = CommonColor.MainColorWithJaldeVexBlue;
            config.FontLabel = this.Font;
            config.FontTitle = this.Font;
            config.LineWidthAxis = 0.5f;
            config.LineWidthAxisLabel = 0.5f;
            config.LineWidthCurve = 0.5f;
            config.ChartPadding = new Padding(20, 30, 50, 20);

            config.XAxisTitle = new CurveConfig.AxisTitle();
            config.XAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormTimeTitle");//时间
            config.XAxisTitle.Value = 12f;
            config.XAxisTitle.Offset = -22;

            config.YAxisTitle = new CurveConfig.AxisTitle();
            config.YAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle");//容量
            config.YAxisTitle.Value = 50f;
            config.YAxisTitle.Offset = 0;

            config.XAxisValue = -0f;

            config.XAxisRange = new CurveConfig.Range();
            config.XAxisRange.MinValue = 0;
            config.XAxisRange.MaxValue = 12;
            float vx = 0;
            config.XAxisLabels = new CurveConfig.Axislabel[13];
            for (int i = 0; i <= 12; i++)
            {
                CurveConfig.Axislabel axislabel = new CurveConfig.Axislabel();
                config.XAxisLabels[i] = axislabel;
                axislabel.Value = vx;
                if (i % 2 == 0)
                {
                    axislabel.Text = string.Format("{0}", vx);
                    axislabel.Offset = 2;
                    axislabel.LineStart = 0;
                    axislabel.LineEnd = -4;
                }
                else
                {
                    axislabel.Text ="";
                    axislabel.Offset = 2;
                    axislabel.LineStart = 0;
                    axislabel.LineEnd = -2;
                }
                if (i == 0)
                {
                    axislabel.Text = "";
                }
                vx += 1;
            }

            config.YAxisValue = 0;

            config.YAxisRange = new CurveConfig.Range();
            config.YAxisRange.MinValue = 0;
            config.YAxisRange.MaxValue = 50;
            // Eleven labels are placed 5 units apart (0, 5, …, 50). Even indices print 0, 10, 20,
            // 30, 40 and 50, and odd indices get only the shorter tick.
            config.YAxisLabels = new CurveConfig.Axislabel[11];

            float vy = 0;
            for (int i = 0; i <= 10; i++)
            {
                CurveConfig.Axislabel axislabel = new CurveConfig.Axislabel();
                config.YAxisLabels[i] = axislabel;
                axislabel.Value = vy;
                if (i % 2 == 0)
                {
                    axislabel.Text = string.Format("{0}", vy);
                    axislabel.LineStart = -4;
                    axislabel.LineEnd = 0;
                    axislabel.Offset = -5;
                }
                else
                {
                    axislabel.Text = "";
                    axislabel.LineStart = -2;
                    axislabel.LineEnd = 0;
                    axislabel.Offset = -5;
                }
                vy += 5;
            }

            this.chartMvvTimeCurve.Config = config;
        }
    }
}
