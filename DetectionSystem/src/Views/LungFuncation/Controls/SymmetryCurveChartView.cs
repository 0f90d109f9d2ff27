/*
 * Chart control that keeps one Y unit and one X unit at a fixed on-screen proportion. The X range
 * is derived from the Y range and the control size, not set directly. Setting Config, setting
 * Curves or resizing all lead to ReCalConfigXAxisLabels, which recomputes the visible X maximum
 * and rebuilds both tick label arrays. In adaptive mode, ReCalCurveList first widens or narrows
 * the Y range by whole jump spans so it covers the curve data. Each path rewrites the inherited
 * _curveConfig in place and then calls Refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DetectionSystem.Views.LungFuncation.Controls
{
    public class SymmetryCurveChartView : DefCurveChartView
    {
        private bool _adaptiveAxis;
        /// <summary>
        /// Step, in Y units, by which the adaptive Y range grows or shrinks; it is also the step
        /// used when the X range must widen.
        /// </summary>
        private int _adaptiveJumpSpan;
        /// <summary>
        /// A text label is placed every _xSpan integer X values, counted from the range minimum.
        /// </summary>
        private int _xSpan;
        /// <summary>
        /// The same spacing rule, applied to Y labels.
        /// </summary>
        private int _ySpan;
        /// <summary>
        /// Default Y bounds are restored when adaptive mode has no curves, and the shrink step
        /// never goes below them. A non-zero DefultMinY also makes growth driven by the maximum
        /// move the minimum down by the same amount.
        /// </summary>
        public int DefultMaxY;
        public int DefultMinY;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This hides rather than overrides the base property, so only assignments made through a
        /// SymmetryCurveChartView reference rebuild the X range and labels. The rebuild returns
        /// null when the computed scale is zero, and that null is stored.
        /// </summary>
        public new CurveConfig Config
        {
            get { return _curveConfig; }
            set
            {
                _curveConfig = ReCalConfigXAxisLabels(value);
                Refresh();
            }
        }

        /// <summary>
        /// This also hides the base member; assigning it recalculates the axes from the new curves
        /// before repainting.
        /// </summary>
        public new Curve[] Curves
        {
            get { return _curveList; }
            set
            {
                _curveList = value;
                ReCalCurveList();
                Refresh();
            }
        }

        /// <summary>
        /// Pixels per Y unit divided by this value gives pixels per X unit, so 1.0 keeps both axes
        /// at equal scale.
        /// </summary>
        private float _relationshipXAndY = 1.0f;//横纵轴关系缩放
        /// <summary>
        /// Adaptive mode lets the Y range follow the curve data; otherwise only the X range tracks
        /// the control size.
        /// </summary>
        public SymmetryCurveChartView(float relationship = 1.0f, bool adaptiveAxis = false, int adaptiveJumpSpan = 1, int xSpan = 1, int ySpan = 1)
        {
            InitializeComponent();
            _relationshipXAndY = relationship;
            _adaptiveAxis = adaptiveAxis;
            _adaptiveJumpSpan = adaptiveJumpSpan;
            _xSpan = xSpan;
            _ySpan = ySpan;
        }

        /// <summary>
        /// A resize changes the available plot width and height, so the X range must be derived
        /// again; when curves are present, the adaptive Y fit is redone first.
        /// </summary>
        public override void DefCurveChartView_SizeChanged(object sender, EventArgs e)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            if (_curveList != null && _curveList.Count() > 0)
            {
                ReCalCurveList();
            }
            else
            {
                _curveConfig = ReCalConfigXAxisLabels(_curveConfig);
            }
            Refresh();
        }

        /// <summary>
        /// Chooses how to recompute the axes. Adaptive mode with curves fits Y to the data, and
        /// adaptive mode without curves resets Y to the defaults. Non-adaptive mode keeps Y and
        /// only rebuilds X. Nothing happens while no config is set.
        /// </summary>
        private void ReCalCurveList()
        {
            if (_curveConfig != null)
            {
                if (_adaptiveAxis)
                {
                    if (_curveList != null && _curveList.Count() > 0)
                    {
                        //先将窗口大小计算好
                        List<float> xMaxList = new List<float>(), yMaxList = new List<float>(), xMinList = new List<float>(), yMinList = new List<float>();
                        // Each curve needs at least one x and one y value, because Max and Min
                        // throw on an empty sequence.
                        for (int i = 0; i < _curveList.Length; i++)
                        {
                            Curve curve = _curveList[i];
                            xMaxList.Add(curve.xValues.Max());
                            xMinList.Add(curve.xValues.Min());
                            yMaxList.Add(curve.yValues.Max());
                            yMinList.Add(curve.yValues.Min());
                        }
                        if (xMaxList.Count() > 0)
                        {
                            float realXMax = xMaxList.Max();
                            float realXMin = xMinList.Min();
                            float realYMax = yMaxList.Max();
                            float realYMin = yMinList.Min();
                            // Custom curve values can only raise the Y maximum here; they never
                            // lower it and do not affect the minimum.
                            if (CustomizeCurveConfigs != null)
                            {
                                List<float> allYValues = new List<float>();
                                foreach (CustomCurveConfig customCurveConfig in CustomizeCurveConfigs)
                                {
                                    allYValues.AddRange(customCurveConfig.yValues);
                                }
                                if (allYValues.Count > 0)
                                {
                                    if (realYMax < allYValues.Max())
                                    {
                                        realYMax = allYValues.Max();
                                    }
                                }
                            }

                            _curveConfig = ReCalAxisYMaxAndMin(_curveConfig, realXMax, realYMax, realYMin, _adaptiveJumpSpan);
                        }
                    }
                    else
                    {
                        // With no curves, the adaptive Y range falls back to the default bounds
                        // before X is rebuilt.
                        _curveConfig.YAxisRange.MaxValue = DefultMaxY;
                        _curveConfig.YAxisRange.MinValue = DefultMinY;
                        _curveConfig = ReCalConfigXAxisLabels(_curveConfig);
                    }
                }
                else
                {
                    _curveConfig = ReCalConfigXAxisLabels(_curveConfig);
                }
            }
        }

        //比较最大值计算
        private CurveConfig ReCalAxisYMaxAndMin(CurveConfig config, float maxX, float maxY, float minY, int span)
        {
            // Whichever of maxY and minY is larger in magnitude drives the fit. The range first
            // grows by span until it covers that value. It then shrinks by whole spans while it
            // still reaches both the data and the default bound.
            int everyMove = 1000;
            //当两个Y轴数中最大值的绝对值比最小值的绝对值大时以最大值确认Y轴上限，反之，以最小值确认Y轴下限
            //设定每变化一次移动的刻度值 重置控件的高度
            if (Math.Abs(maxY) > Math.Abs(minY))
            {
                while (maxY > config.YAxisRange.MaxValue)
                {
                    config.YAxisRange.MaxValue += span;
                    if (DefultMinY != 0)
                    {
                        config.YAxisRange.MinValue -= span;
                    }
                }

                if (maxY < config.YAxisRange.MaxValue)
                {
                    if (config.YAxisRange.MaxValue > DefultMaxY)
                    {
                        int step = 0;
                        float copyMaxY = config.YAxisRange.MaxValue;
                        // step is the number of spans that can be removed. With MaxValue 10, span
                        // 1, DefultMaxY 6 and maxY 7.5, the copies are 9, 8, 7, and the loop
                        // breaks at i = 2, so MaxValue becomes 8. If no break happens within 1000
                        // iterations, step stays 0 and nothing shrinks.
                        for (int i = 0; i < everyMove; i++)
                        {
                            copyMaxY -= span;
                            float valif = DefultMaxY > maxY ? DefultMaxY : maxY;
                            if (copyMaxY < valif)
                            {
                                step = i;
                                break;
                            }
                        }

                        config.YAxisRange.MaxValue -= span * step;
                        if (DefultMinY != 0)
                        {
                            config.YAxisRange.MinValue += span * step;
                        }
                    }
                }
                //先将其他坐标值最大最小值重置
                config = ReCalConfigXAxisLabels(config);
            }
            else
            {
                // When the minimum drives the fit, growth always moves both bounds, so the range
                // stays centred regardless of DefultMinY.
                while (minY < config.YAxisRange.MinValue)
                {
                    config.YAxisRange.MaxValue += span;
                    config.YAxisRange.MinValue -= span;
                }

                if (minY > config.YAxisRange.MinValue)
                {
                    if (config.YAxisRange.MinValue < DefultMinY)
                    {
                        int step = 0;
                        float copyMinY = config.YAxisRange.MinValue;
                        // This mirrors the maximum case. With MinValue -10, span 1, DefultMinY -6
                        // and minY -7.5, the copies are -9, -8, -7, and the loop breaks at i = 2,
                        // so both ends move in by 2.
                        for (int i = 0; i < everyMove; i++)
                        {
                            copyMinY += span;
                            float valif = DefultMinY < minY ? DefultMinY : minY;
                            if (copyMinY > valif)
                            {
                                step = i;
                                break;
                            }
                        }

                        config.YAxisRange.MaxValue -= span * step;
                        config.YAxisRange.MinValue += span * step;
                    }
                }

                //先将其他坐标值最大最小值重置
                config = ReCalConfigXAxisLabels(config);
            }

            // The X maximum is derived from the Y range. Widening Y lowers pixels per unit and
            // lets more X units fit, so Y keeps growing by span and the labels are rebuilt until
            // the X range reaches maxX.
            while (config.XAxisRange.MaxValue < maxX)
            {
                config.YAxisRange.MaxValue += span;
                if (DefultMinY != 0)
                {
                    config.YAxisRange.MinValue -= span;
                }
                config = ReCalConfigXAxisLabels(config);
            }
            return config;
        }

        /// <summary>
        /// Pixels per Y unit are plot height divided by the Y extent, and pixels per X unit are
        /// that value divided by the ratio. The X maximum is the minimum plus as many whole X units
        /// as fit. For example, height 564 with paddings 30/20 and Y -6..6 gives 514 / 12 ≈ 42.8.
        /// With ratio 1 and width 804 with paddings 20/50, 734 / 42.8 ≈ 17.1, so XMax = XMin + 17.
        /// The config is returned unchanged while the control has no size.
        /// </summary>
        protected CurveConfig ReCalConfigXAxisLabels(CurveConfig config)
        {
            if (config != null && Height > 0 && Width > 0)
            {
                //设定窗口高度为实际测量数值 左右两边距离默认为左右刻度距离上下限的差值，重置窗口高度和实际高度比例
                //设定窗口宽度为实际测量数值 上下边距为左右对称上下限的差值，重置窗口宽度和实际宽度比例
                float maxYtoMinY = config.YAxisRange.MaxValue - config.YAxisRange.MinValue;
                float heightRelationship = (Height - config.ChartPadding.Top - config.ChartPadding.Bottom) / maxYtoMinY;
                float WidthRelationship = heightRelationship / _relationshipXAndY;

                // Returns null, not the config, when the scale is zero.
                if (heightRelationship == 0 || WidthRelationship == 0) return null;
                //重绘X轴显示标签 刻度值
                int widthValue = (int)((Width - config.ChartPadding.Left - config.ChartPadding.Right) / WidthRelationship);
                config.XAxisRange.MaxValue = config.XAxisRange.MinValue + widthValue;
                List<CurveConfig.Axislabel> xAxislabelList = new List<CurveConfig.Axislabel>();

                int span = (int)config.XAxisRange.MinValue;
                // There is one label per integer X value. Text appears at the minimum and then
                // every _xSpan units. The zero position stays blank but still advances the
                // counter, so XMin 0 with _xSpan 5 labels blank, 5, 10, 15.
                for (int i = (int)config.XAxisRange.MinValue; i <= (int)config.XAxisRange.MaxValue; i++)
                {
                    CurveConfig.Axislabel label = new CurveConfig.Axislabel();
                    label.Value = i;
                    if (i == 0)
                    {
                        label.Text = "";
                        label.LineStart = 0;
                        label.LineEnd = 0;
                        label.Offset = 0;
                        span += _xSpan;
                    }
                    else if (span == i)
                    {
                        label.Text = string.Format("{0}", i);
                        label.Offset = 2;
                        label.LineStart = 0;
                        label.LineEnd = -2;
                        span += _xSpan;
                    }
                    else
                    {
                        label.Text = "";
                        label.LineStart = 0;
                        label.LineEnd = 0;
                        label.Offset = 0;
                    }

                    // 计算x轴 刻度label  

                    xAxislabelList.Add(label);
                }

                //显示标签
                config.XAxisLabels = xAxislabelList.ToArray();//本身开始刻度-显示刻度

                //重绘Y轴显示标签 刻度值
                List<CurveConfig.Axislabel> yAxislabelList = new List<CurveConfig.Axislabel>();

                int span_y = (int)config.YAxisRange.MinValue;
                // Y uses the same scheme without the zero exception, so YMin -6 with _ySpan 2
                // labels -6, -4 and so on up to 6, including 0.
                for (int i = (int)config.YAxisRange.MinValue; i <= (int)config.YAxisRange.MaxValue; i++)
                {
                    CurveConfig.Axislabel label = new CurveConfig.Axislabel();
                    label.Value = i;
                    if (span_y == i)
                    {
                        label.Text = string.Format("{0}", i);
                        label.LineStart = -4;
                        label.LineEnd = 0;
                        label.Offset = -5;
                        span_y += _ySpan;
                    }
                    else
                    {
                        label.Text = "";
                        label.LineStart = 0;
                        label.LineEnd = 0;
                        label.Offset = 0;
                    }
                    // 计算y轴 刻度label  
                    yAxislabelList.Add(label);
                }

                //显示标签
                config.YAxisLabels = yAxislabelList.ToArray();

                // The Y title is raised above the top by its own text height, converted to Y units
                // by dividing pixels by pixels per unit.
                config.XAxisTitle.Value = config.XAxisRange.MaxValue;
                float YAxisTitleHeight = FormManager.GetInstance().GetStringHeight(config.YAxisTitle.Text, CreateGraphics(), config.FontTitle, int.MaxValue);
                config.YAxisTitle.Value = config.YAxisRange.MaxValue + YAxisTitleHeight / heightRelationship;
            }
            return config;
        }

        /// <summary>
        /// Keeps both ranges and adjusts padding instead. The axis that would overflow at the
        /// shared scale sets the scale, and the right or bottom padding absorbs the leftover
        /// pixels.
        /// </summary>
        protected CurveConfig ReCalConfigYAxisLabels(CurveConfig config)
        {
            if (config != null)
            {
                //按比较长的一边缩放，计算得出窗口高度和实际高度比例和窗口宽度和实际宽度比例
                float maxXtoMinX = config.XAxisRange.MaxValue - config.XAxisRange.MinValue;
                float widthRelationship = (Width - config.ChartPadding.Left - config.ChartPadding.Right) / maxXtoMinX;
                float heightRelationship = widthRelationship * _relationshipXAndY;
                float reHeightRelationship = (Height - config.ChartPadding.Top - config.ChartPadding.Bottom) / (config.YAxisRange.MaxValue - config.YAxisRange.MinValue);

                //根据比例计算窗口Padding 配合左右边距为中心值绘图 或配合上下边距为中心值绘图
                int reright = config.ChartPadding.Right;
                int rebottom = config.ChartPadding.Bottom;
                // Y would not fit at the scale derived from width, so height sets the scale and
                // the right padding takes the unused width.
                if (heightRelationship > reHeightRelationship)
                {
                    widthRelationship = reHeightRelationship / _relationshipXAndY;
                    reright = (int)(Width - (config.XAxisRange.MaxValue - config.XAxisRange.MinValue) * widthRelationship - config.ChartPadding.Left);
                }
                else
                {
                    // Otherwise width sets the scale, and the bottom padding takes the unused
                    // height.
                    rebottom = (int)(Height - (config.YAxisRange.MaxValue - config.YAxisRange.MinValue) * (heightRelationship) - config.ChartPadding.Top);
                }
                config.ChartPadding = new Padding(config.ChartPadding.Left, config.ChartPadding.Top, reright, rebottom);
            }
            return config;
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
        /// Only creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
