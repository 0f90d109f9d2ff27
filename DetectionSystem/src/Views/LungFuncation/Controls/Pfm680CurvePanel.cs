/*
 * Draws lung-function curves in two stacked panels, a volume-time chart on top and a second chart
 * below, and switches between two drawing modes by test type. For FVC and SVC it turns each
 * selected record into scaled point arrays and hands them to two SymmetryCurveChartView children
 * that fill the panels. For MVV and MVC it removes those children, recomputes square grid cells
 * from the control size, resizes the panels and paints grids and curves itself in their Paint
 * handlers. Assigning a record list sets Type, which picks the mode. SizeChanged reruns the same
 * sizing path, and every path reads the shared _type, record lists and span fields.
 */
using BasicModule.Client.Investigation.Model;
using BasicModule.Investigation.Model;
using static DetectionSystem.Views.LungFuncation.Controls.DefCurveChartView;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Tool;

namespace DetectionSystem.Views.LungFuncation.Controls
{
    /// <summary>
    /// 肺功能680机型绘图控件。
    /// </summary>
    public partial class Pfm680CurvePanel : UserControl
    {
        /// <summary>
        /// Relative heights of the flow-volume and volume-time charts, used only as a ratio. With
        /// an 800x805 control the inner area is 785 high, so the bottom panel gets 785*434/769 =
        /// 443 and the top panel 785*335/769 = 341, with one pixel lost to integer truncation.
        /// </summary>
        private const int _fvcFvOriginalHeight = 434;

        private const int _fvcVtOriginalHeight = 335;

        /// <summary>
        /// Relative heights of the MVV volume-time and MVV charts. ReCalculationSpan uses them as a
        /// 155:335 ratio of the inner height before fitting square grid cells into each part.
        /// </summary>
        private const int _mvvVtOriginalHeight = 155;

        private const int _mvvMvvOriginalHeight = 335;

        private const int _vcVtOriginalHeight = 395;

        private int _fvcVtXCount = 8;

        private int _fvcVtYCount = 12;

        private int _fvcVtXSpan = 36;

        private int _fvcVtYSpan = 18;

        private int _fvcFvXCount = 9;

        private int _fvcFvYCount = 24;

        private int _fvcFvXSpan = 28;

        private int _fvcFvYSpan = 14;

        /// <summary>
        /// MVC grid: 6 columns and 6 rows of square cells. The spans start at 60 and
        /// ReCalculationSpan overwrites them with the smaller of the width-fit and height-fit cell
        /// sizes.
        /// </summary>
        private int _vcVtXCount = 6;
        private int _vcVtYCount = 6;
        private int _vcVtXSpan = 60;
        private int _vcVtYSpan = 60;

        /// <summary>
        /// MVV volume-time grid: 6 columns by 2 rows. The two spans are always set to the same
        /// value so the cells stay square.
        /// </summary>
        private int _mvvVtXCount = 6;
        private int _mvvVtYCount = 2;
        private int _mvvVtXSpan = 60;
        private int _mvvVtYSpan = 60;

        /// <summary>
        /// MVV chart grid: 6 columns by 5 rows. The right-hand scale that Init680MVVCurve draws
        /// from 250 down to 0 in steps of 50 lines up with these 5 rows.
        /// </summary>
        private int _mvvMvvXCount = 6;
        private int _mvvMvvYCount = 5;
        private int _mvvMvvXSpan = 60;
        private int _mvvMvvYSpan = 60;

        /// <summary>
        /// Chart padding in the order left, top, right, bottom. The wide right margin leaves room
        /// for the x-axis title that is drawn to the right of the last grid line, and for the MVV
        /// right-hand scale.
        /// </summary>
        private Padding _fvcMargin = new Padding(20, 20, 53, 15);
        private Padding _vcMargin = new Padding(20, 20, 53, 15);
        private Padding _mvvMargin = new Padding(20, 20, 53, 20);

        /// <summary>
        /// Only one of these lists drives what is drawn, and _type decides which one. The Paint
        /// handlers read them each time they run, so a list has to be stored before Type is set.
        /// </summary>
        private List<FvcPfmRecordAPIModel> _fvcPfmRecordList;
        private List<MvvRawPfmRecordAPIModel> _mvvPfmRecordList;
        private List<VcRawPfmRecordAPIModel> _vcPfmRecordList;

        /// <summary>
        /// fvc的频谱获取
        /// </summary>
        public List<FvcPfmRecordAPIModel> FvcPfmRecordList
        {
            // Write-only setter. It sets Type to 1 first, so that mode's layout is applied and the
            // chart views are in place before curve arrays are built for them.
            set
            {
                _fvcPfmRecordList = value;
                Type = 1;
                if (_fvcPfmRecordList != null)
                {
                    List<DefCurveChartView.Curve> vtCurveList = new List<DefCurveChartView.Curve>();
                    List<DefCurveChartView.Curve> fvCurveList = new List<DefCurveChartView.Curve>();
                    for (int i = 0; i < _fvcPfmRecordList.Count; i++)
                    {
                        FvcPfmRecordAPIModel item = _fvcPfmRecordList[i];
                        // Unselected records are skipped, but i still counts them. A record's
                        // color therefore follows its position in the full list.
                        if (item.IsSelect == 0)
                            continue;
                        // Both curves come from JSON integer arrays. For the Pft680Pro branch
                        // below, the VT array must be non-empty and Fvc must parse as an int.
                        int[] vtIntArr = ToolManager.JsonToIntList(item.VtCurve);
                        int[] fvIntArr = ToolManager.JsonToIntList(item.FvCurve);

                        // For Pft680Pro records the VT curve is rescaled so its last sample
                        // matches the reported FVC. A gap of 5 units or less is left alone.
                        double scale = 1.0;
                        if (item.Source == (int)DeviceSourceType.Pft680Pro)
                        {
                            int max = vtIntArr[vtIntArr.Length - 1];
                            if (Math.Abs(max - int.Parse(item.Fvc)) > 5)
                            {
                                // Example: last sample 300 and Fvc "320" gives a scale of 320/300
                                // ≈ 1.0667, so a sample of 150 becomes (int)160.0 = 160.
                                scale = int.Parse(item.Fvc) * 1.0 / max;
                            }
                        }
                        List<int> vtIntList = new List<int>();
                        if (scale != 1.0)
                        {
                            for (int j = 0; j < vtIntArr.Length; j++)
                            {
                                vtIntList.Add((int)(vtIntArr[j] * scale));
                            }
                        }
                        else
                        {
                            vtIntArr.ToList().ForEach(item => vtIntList.Add(item));
                        }

                        // Records beyond the shared palette are drawn in black.
                        Color color = i >= PfmRecordTool.Colors.Count ? Color.Black : PfmRecordTool.Colors[i];
                        List<float> x = new List<float>();
                        List<float> y = new List<float>();

                        List<float> x1 = new List<float>();
                        List<float> y1 = new List<float>();

                        // VT time axis: the first 100 samples are 0.02 apart and later samples are
                        // 0.04 apart. Sample 99 sits at 1.98, sample 100 at 2.0 and sample 150 at
                        // 4.0.
                        for (int j = 0; j < vtIntList.Count; j++)
                        {
                            if (j < 100)
                            {
                                x.Add(j * 0.02f);
                            }
                            else
                            {
                                x.Add((j - 100) * 0.04f + 2f);
                            }
                            // Values are divided by 100 for the chart, so 320 plots at 3.2.
                            y.Add(vtIntList[j] * 0.01f);
                        }

                        // For Pft680Pro records the FV curve is lengthened. The code finds the
                        // longest run of positive samples and pads it with zeros until its length
                        // matches the sample count implied by FVC at 0.025 per sample.
                        if (item.Source == (int)DeviceSourceType.Pft680Pro)
                        {
                            int temp = 0;
                            int currMax = 0;
                            int tempStatus = 0;

                            int newIndex = 0;
                            int newMax = 0;
                            int newTimeMax = 0;

                            #region 计算时间最长的值

                            // fvList starts as a copy of fvIntArr, and the zeros are inserted into
                            // it later.
                            List<int> fvList = new List<int>();
                            for (int j = 0; j < fvIntArr.Length; j++)
                            {
                                if (currMax > temp && currMax - temp > newTimeMax)
                                {
                                    newTimeMax = currMax - temp;
                                }

                                int curValue = fvIntArr[j];
                                // A run starts at the first positive sample seen while no run is
                                // open (tempStatus 0).
                                if (curValue > 0 && tempStatus == 0)
                                {
                                    temp = j;
                                    tempStatus = 1;
                                }
                                if (tempStatus == 1)
                                {
                                    // A run ends at the first negative sample or at the last
                                    // sample. Zeros after a run starts do not end it.
                                    if (curValue < 0 || j == fvIntArr.Length - 1)
                                    {
                                        currMax = j;
                                        tempStatus = 0;
                                        if (currMax > temp)
                                        {
                                            int localMax = currMax - temp;
                                            if (localMax > newTimeMax)
                                            {
                                                newTimeMax = localMax;
                                                // newIndex is the index of the sample that ended the
                                                // longest run, so padding goes just before that
                                                // sample. Example: [0,5,8,-3] gives a run from index
                                                // 1 to 3 of length 2, and newIndex is 3.
                                                newIndex = currMax;
                                            }
                                        }
                                    }
                                }
                                fvList.Add(curValue);
                            }

                            // If no run was recorded, the full array length counts as the run
                            // length. newIndex then stays 0, so any padding goes at the front.
                            if (newTimeMax == 0)
                                newTimeMax = fvIntArr.Length;

                            int tempFvc = int.Parse(item.Fvc);
                            // Expected sample count is FVC/100 divided by 0.025. Example: Fvc 320
                            // gives 3.2/0.025 = 128 samples.
                            int fvcCount = (int)(tempFvc * 0.01 / 0.025);

                            // Padding is added only when more than 2 samples are missing. With 128
                            // expected and a run of 100, 28 zeros are inserted.
                            int fillIntValue = fvcCount - newTimeMax;
                            if (fillIntValue > 2)
                            {
                                for (int j = 0; j < fillIntValue; j++)
                                {
                                    // Inserting at the same index each time just pushes the
                                    // earlier zeros along. The result is one block of zeros placed
                                    // before the sample at newIndex.
                                    fvList.Insert(newIndex, 0);
                                }
                            }
                            fvIntArr = fvList.ToArray();

                            #endregion
                        }

                        // x1 is built by stepping 0.025 forward for each positive sample and 0.025
                        // back for each negative one. Zero samples keep the direction of the last
                        // non-zero sample and count as forward before any sign has been seen.
                        int statusTemp = 0;
                        float sumTimeValue = 0;
                        for (int j = 0; j < fvIntArr.Length; j++)
                        {
                            int fvValue = fvIntArr[j];
                            // Example: [5,8,0,-3,0] gives x 0.025, 0.05, 0.075, 0.05, 0.025. The
                            // zero after -3 keeps stepping back.
                            if (fvValue < 0)
                            {
                                sumTimeValue -= 0.025f;
                                statusTemp = -1;
                            }
                            else if (fvValue > 0)
                            {
                                sumTimeValue += 0.025f;
                                statusTemp = 1;
                            }
                            else if (statusTemp >= 0)
                            {
                                sumTimeValue += 0.025f;
                            }
                            else
                            {
                                sumTimeValue -= 0.025f;
                            }
                            x1.Add(sumTimeValue);
                            y1.Add(fvValue * 0.01f);
                        }

                        // Every x is shifted by the minimum so the curve starts at 0. In the
                        // example above the minimum is 0.025, giving 0, 0.025, 0.05, 0.025, 0. The
                        // check avoids calling Min on an empty list.
                        if (x1.Count > 0)
                        {
                            float minX = x1.Min();
                            for (int j = 0; j < x1.Count; j++)
                            {
                                float currX = x1[j];
                                currX -= minX;
                                x1[j] = currX;
                            }
                        }

                        // Each selected record adds one curve to each view, in the same color on
                        // both, so the two charts can be matched by color.
                        DefCurveChartView.Curve vtCurve = new DefCurveChartView.Curve();
                        vtCurve.Color = color;
                        vtCurve.CurveMarkType = CurveMarkType.CurveMarkTypeNone;
                        vtCurve.xValues = x.ToArray();
                        vtCurve.yValues = y.ToArray();
                        vtCurveList.Add(vtCurve);

                        DefCurveChartView.Curve fvCurve = new Curve();
                        fvCurve.Color = color;
                        fvCurve.CurveMarkType = CurveMarkType.CurveMarkTypeNone;
                        fvCurve.xValues = x1.ToArray();
                        fvCurve.yValues = y1.ToArray();
                        fvCurveList.Add(fvCurve);
                    }
                    // Curve arrays are assigned once, after all records are processed. An empty
                    // but non-null list gives empty arrays rather than null.
                    _vtView.Curves = vtCurveList.ToArray();
                    _fvView.Curves = fvCurveList.ToArray();
                }
                else
                {
                    // A null list clears both charts. ClearCurve relies on this by assigning null.
                    _vtView.Curves = null;
                    _fvView.Curves = null;
                }
            }
        }

        /// <summary>
        /// Chart views used only in FVC/SVC mode. They are created once here and then added to or
        /// removed from pl_top and pl_bottom as the mode changes.
        /// </summary>
        private SymmetryCurveChartView _vtView;
        private SymmetryCurveChartView _fvView;
        /// <summary>
        /// Y bounds last applied to the views. RelCalSetInterval compares them with the stored
        /// coordinate interval to decide whether the views need updating.
        /// </summary>
        private int _defaultFvcVtYMax;
        private int _defaultFvcFvYMax;
        private int _defaultFvcFvYMin;

        public Pfm680CurvePanel()
        {
            InitializeComponent();
            // The y-axis bounds and grid gaps come from the locally stored coordinate interval.
            // The views are built here, but they are only placed in the panels by
            // RelCalFvcCurveRect.
            CoordinateInterval coordinateInterval = LocalFileManagerTool.ReadCoordinateInterval();
            _vtView = new SymmetryCurveChartView(1f, true, coordinateInterval.VtCi.GapY, 1, 1);
            _fvView = new SymmetryCurveChartView(0.5f, true, coordinateInterval.FvCi.GapY, 1, 2);
            _defaultFvcVtYMax = coordinateInterval.VtCi.MaxY;
            _defaultFvcFvYMax = coordinateInterval.FvCi.MaxY;
            _defaultFvcFvYMin = coordinateInterval.FvCi.MinY;
            // Subscribed after InitializeComponent, so the designer's initial sizing does not run
            // the layout code before the views and defaults exist.
            this.SizeChanged += new System.EventHandler(Pfm680CurvePanel_SizeChanged);
        }

        /// <summary>
        /// 发送后台更改后重载坐标
        /// </summary>
        public void RelCalSetInterval()
        {
            // Only FVC/SVC mode uses the chart views, so other modes ignore a changed interval.
            if (_type == (int)PfmType.Fvc || _type == (int)PfmType.Svc)
            {
                CoordinateInterval coordinateInterval = LocalFileManagerTool.ReadCoordinateInterval();
                // Configs are rewritten only when the max or min has actually changed. A change to
                // the gap values alone is not applied here.
                if (_defaultFvcFvYMax != coordinateInterval.FvCi.MaxY
                    || _defaultFvcFvYMin != coordinateInterval.FvCi.MinY
                    || _defaultFvcVtYMax != coordinateInterval.VtCi.MaxY)
                {
                    _defaultFvcVtYMax = coordinateInterval.VtCi.MaxY;
                    _defaultFvcFvYMax = coordinateInterval.FvCi.MaxY;
                    _defaultFvcFvYMin = coordinateInterval.FvCi.MinY;

                    // The existing configs are changed and then assigned back through Config, so
                    // each view gets the new ranges through its setter. This assumes
                    // RelCalFvcCurveRect already gave them configs with YAxisRange set.
                    CurveConfig fvConfig = _fvView.Config;
                    CurveConfig vtConfig = _vtView.Config;
                    fvConfig.YAxisRange.MaxValue = _defaultFvcFvYMax;
                    fvConfig.YAxisRange.MinValue = _defaultFvcFvYMin;
                    vtConfig.YAxisRange.MaxValue = _defaultFvcVtYMax;

                    _fvView.DefultMaxY = _defaultFvcFvYMax;
                    _fvView.DefultMinY = _defaultFvcFvYMin;
                    _fvView.Config = fvConfig;

                    _vtView.DefultMaxY = _defaultFvcVtYMax;
                    _vtView.Config = vtConfig;
                }
            }
        }

        /// <summary>
        /// Re-runs the layout for the current mode whenever the control is resized.
        /// </summary>
        private void Pfm680CurvePanel_SizeChanged(object sender, EventArgs e)
        {
            if (_type == (int)PfmType.Fvc || _type == (int)PfmType.Svc)
            {
                RelCalFvcCurveRect();
            }
            else
            {
                // In the drawn modes the spans are recomputed before the panels are resized,
                // because RefreshCurve sizes the panels from those spans.
                ReCalculationSpan();
                RefreshCurve();
            }
        }

        /// <summary>
        /// Returns a new config on every call, so the top and bottom views never share one mutable
        /// config object.
        /// </summary>
        private CurveConfig InitCommonConfig()
        {
            //基础配置            
            CurveConfig config = new CurveConfig()
            {
                ColorTitle = Color.Black,
                ColorAxis = CommonColor.LineColorWithLightGray,
                ColorAxisLabel = Color.Black,
                ColorCurve = CommonColor.LineColorWithLightGray,
                ColorGrid = CommonColor.LineColorWithLightGray,
                ShowGrid = true,
                FontLabel = this.Font,
                FontTitle = this.Font,
                LineWidthAxis = 2,
                LineWidthAxisLabel = 0.5f,
                LineWidthCurve = 2,
                LineWidthGrid = 0.5f,
                ChartPadding = new Padding(25, 30, 60, 20),
            };
            return config;
        }

        /// <summary>
        /// Places the chart views in the panels if needed and splits the inner area between them in
        /// the 335:434 ratio.
        /// </summary>
        private void RelCalFvcCurveRect()
        {
            //上半部分
            if (pl_top.Controls != null && pl_top.Controls.Count == 0)
            {
                // A view is configured and added only when its panel is empty. That happens on
                // first use, or after Type has cleared the panels for an MVV/MVC switch. Otherwise
                // only the panel sizes change.
                CurveConfig config = InitCommonConfig();
                CurveConfig.AxisTitle xAxisTitle = new CurveConfig.AxisTitle();
                config.XAxisTitle = xAxisTitle;
                xAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormTimeTitle");
                xAxisTitle.Offset = -22;

                CurveConfig.AxisTitle yAxisTitle = new CurveConfig.AxisTitle();
                config.YAxisTitle = yAxisTitle;
                yAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle");
                yAxisTitle.Offset = 0;

                // The volume-time chart's y range runs from 0 to the stored maximum, so negative
                // volume is not shown on it.
                config.XAxisValue = 0;
                CurveConfig.Range xRange = new CurveConfig.Range();
                config.XAxisRange = xRange;
                xRange.MinValue = 0;

                config.YAxisValue = 0;
                CurveConfig.Range yRange = new CurveConfig.Range();
                config.YAxisRange = yRange;
                yRange.MinValue = 0;
                yRange.MaxValue = _defaultFvcVtYMax;

                // Docked to fill, the view follows whatever size the panel is given below.
                _vtView.Dock = DockStyle.Fill;
                //长坐标个数
                _vtView.DefultMaxY = _defaultFvcVtYMax;
                _vtView.DefultMinY = 0;
                _vtView.Config = config;
                pl_top.Controls.Add(_vtView);
            }

            //下半部分
            if (pl_bottom.Controls != null && pl_bottom.Controls.Count == 0)
            {
                CurveConfig config = InitCommonConfig();
                CurveConfig.AxisTitle xAxisTitle = new CurveConfig.AxisTitle();
                config.XAxisTitle = xAxisTitle;
                xAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle");
                xAxisTitle.Offset = -22;

                CurveConfig.AxisTitle yAxisTitle = new CurveConfig.AxisTitle();
                config.YAxisTitle = yAxisTitle;
                yAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormFlowTitle");
                yAxisTitle.Offset = 0;

                config.XAxisValue = 0;
                CurveConfig.Range xRange = new CurveConfig.Range();
                config.XAxisRange = xRange;
                xRange.MinValue = 0;


                config.YAxisValue = 0;
                CurveConfig.Range yRange = new CurveConfig.Range();
                config.YAxisRange = yRange;
                // The flow chart's y range spans the stored min and max, so negative flow can be
                // shown on it.
                yRange.MinValue = _defaultFvcFvYMin;
                yRange.MaxValue = _defaultFvcFvYMax;

                _fvView.Dock = DockStyle.Fill;
                //长坐标个数
                _fvView.DefultMaxY = _defaultFvcFvYMax;
                _fvView.DefultMinY = _defaultFvcFvYMin;
                _fvView.Config = config;
                pl_bottom.Controls.Add(_fvView);
            }

            // Inner size is the table size minus the fixed 5 px side columns and 10 px top and
            // bottom rows. For 800x805 that gives 790x785.
            int width = tableLayoutPanel1.Width - (int)tableLayoutPanel1.ColumnStyles[0].Width - (int)tableLayoutPanel1.ColumnStyles[2].Width;
            int height = tableLayoutPanel1.Height - (int)tableLayoutPanel1.RowStyles[0].Height - (int)tableLayoutPanel1.RowStyles[2].Height;


            int fvHeight = height * _fvcFvOriginalHeight / (_fvcFvOriginalHeight + _fvcVtOriginalHeight);
            int vtHeight = height * _fvcVtOriginalHeight / (_fvcFvOriginalHeight + _fvcVtOriginalHeight);
            // The bottom panel is placed right under the top one. Both are given explicit sizes
            // because neither panel is docked.
            pl_top.Size = new Size(width, vtHeight);
            pl_bottom.Location = new Point(0, pl_top.Size.Height);
            pl_bottom.Size = new Size(width, fvHeight);
            // Both panels are shown again because MVC mode may have hidden the bottom one.
            pl_top.Visible = pl_bottom.Visible = true;
        }

        /// <summary>
        /// Sizes and repaints the panels for the drawn modes. Panel heights come from the current
        /// spans and margins, not from the available height.
        /// </summary>
        private void RefreshCurve()
        {
            int width = tableLayoutPanel1.Width - (int)tableLayoutPanel1.ColumnStyles[0].Width - (int)tableLayoutPanel1.ColumnStyles[2].Width;

            int topHeight = 0;
            int bottomHeight = 0;
            pl_top.Location = new Point(0, 0);
            // MVC uses the top panel only. Example: with a span of 92 it is 6*92+20+15 = 587 high.
            if (_type == (int)PfmType.Mvc)
            {
                pl_bottom.Visible = false;

                bottomHeight = _vcVtYCount * _vcVtYSpan + _vcMargin.Top + _vcMargin.Bottom;

                pl_top.Size = new Size(width, bottomHeight);
                pl_top.Refresh();
            }
            else
            {
                pl_bottom.Visible = true;

                // For MVV, bottomHeight holds the VT grid height and goes to pl_top, while
                // topHeight holds the MVV grid height and goes to pl_bottom. Example: spans of 104
                // and 99 give 2*104+40 = 248 and 5*99+40 = 535.
                if (_type == (int)PfmType.Mvv)
                {
                    bottomHeight = _mvvVtYCount * _mvvVtYSpan + _mvvMargin.Top + _mvvMargin.Bottom;
                    topHeight = _mvvMvvYCount * _mvvMvvYSpan + _mvvMargin.Top + _mvvMargin.Bottom;
                }

                // For any other type both heights stay 0, so the panels collapse to zero height.
                pl_top.Size = new Size(width, bottomHeight);
                pl_bottom.Location = new Point(0, pl_top.Size.Height);
                pl_bottom.Size = new Size(width, topHeight);

                // Refresh repaints right away, so the Paint handlers run with the new spans.
                pl_top.Refresh();
                pl_bottom.Refresh();
            }
        }

        /// <summary>
        /// Fits square grid cells into the available space. Each span is the smaller of the
        /// width-fit and height-fit cell sizes, so the grid never overflows in either direction.
        /// </summary>
        private void ReCalculationSpan()
        {
            int width = tableLayoutPanel1.Width - (int)tableLayoutPanel1.ColumnStyles[0].Width - (int)tableLayoutPanel1.ColumnStyles[2].Width;
            int height = tableLayoutPanel1.Height - (int)tableLayoutPanel1.RowStyles[0].Height - (int)tableLayoutPanel1.RowStyles[2].Height;
            if (_type == (int)PfmType.Mvv)
            {
                // Example with a 790x785 inner area: the VT part is 785*155/490 = 248 and the MVV
                // part is 785*335/490 = 536.
                int mvvVtHeight = height * _mvvVtOriginalHeight / (_mvvMvvOriginalHeight + _mvvVtOriginalHeight);
                int mvvMvvHeight = height * _mvvMvvOriginalHeight / (_mvvMvvOriginalHeight + _mvvVtOriginalHeight);

                // Cell width: (790-20-53)/6 = 119.
                int mvvVtX = (width - _mvvMargin.Left - _mvvMargin.Right) / _mvvVtXCount;
                int mvvVtY = (mvvVtHeight - _mvvMargin.Top - _mvvMargin.Bottom) / _mvvVtYCount;

                int mvvMvvX = (width - _mvvMargin.Left - _mvvMargin.Right) / _mvvMvvXCount;
                int mvvMvvY = (mvvMvvHeight - _mvvMargin.Top - _mvvMargin.Bottom) / _mvvMvvYCount;

                // VT cell height is (248-40)/2 = 104, smaller than 119, so both spans become 104.
                // For the MVV chart, (536-40)/5 = 99 is smaller than 119, so both spans become 99.
                if (mvvVtX > mvvVtY)
                {
                    _mvvVtXSpan = mvvVtY;
                    _mvvVtYSpan = mvvVtY;
                }
                else
                {
                    _mvvVtXSpan = mvvVtX;
                    _mvvVtYSpan = mvvVtX;
                }

                if (mvvMvvX > mvvMvvY)
                {
                    _mvvMvvXSpan = mvvMvvY;
                    _mvvMvvYSpan = mvvMvvY;
                }
                else
                {
                    _mvvMvvXSpan = mvvMvvX;
                    _mvvMvvYSpan = mvvMvvX;
                }
            }
            else if (_type == (int)PfmType.Mvc)
            {
                // MVC takes three quarters of the inner height. Example: 785*3/4 = 588.
                int mvcHeight = height * 3 / 4;

                int mvcX = (width - _vcMargin.Left - _vcMargin.Right) / _vcVtXCount;
                int mvcY = (mvcHeight - _vcMargin.Top - _vcMargin.Bottom) / _vcVtYCount;

                // Example: the width fit (790-73)/6 = 119 and the height fit (588-35)/6 = 92, so
                // both spans become 92.
                if (mvcX > mvcY)
                {
                    _vcVtXSpan = mvcY;
                    _vcVtYSpan = mvcY;
                }
                else
                {
                    _vcVtXSpan = mvcX;
                    _vcVtYSpan = mvcX;
                }
            }
        }

        /// <summary>
        /// 设置控制的是肺功能（用于判断数据正确性）
        /// </summary>
        private int _type;

        /// <summary>
        /// 设置控件的肺功能类型
        /// 0-没有 1-FVC 2-svc 3-mvv 4-mvc
        /// </summary>
        public int Type
        {
            // Write-only setter. Each assignment also redoes the layout, so it must run on the UI
            // thread after InitializeComponent.
            set
            {
                _type = value;
                // FVC/SVC mode keeps the chart views and only re-lays them out. It returns early
                // because the views paint the curves themselves.
                if (_type == (int)PfmType.Fvc || _type == (int)PfmType.Svc)
                {
                    RelCalFvcCurveRect();
                    return;
                }
                // In the drawn modes the child views are removed. Otherwise they would cover the
                // panels and the panels' own Paint drawing would not be seen.
                if (pl_top.Controls != null && pl_top.Controls.Count > 0)
                {
                    pl_top.Controls.Clear();
                }
                if (pl_bottom.Controls != null && pl_bottom.Controls.Count > 0)
                {
                    pl_bottom.Controls.Clear();
                }
                // Spans must be recomputed before RefreshCurve, because it sizes the panels from
                // them.
                ReCalculationSpan();
                RefreshCurve();
            }
        }

        /// <summary>
        /// 设置mvv的频谱获取
        /// </summary>
        public List<MvvRawPfmRecordAPIModel> MvvPfmRecordList
        {
            set
            {
                // The list is stored before Type is set, because setting Type repaints the panels
                // and the Paint handlers read this field.
                _mvvPfmRecordList = value;
                Type = (int)PfmType.Mvv;
            }
        }

        /// <summary>
        /// 设置mvc的频谱获取
        /// </summary>
        public List<VcRawPfmRecordAPIModel> VcPfmRecordList
        {
            set
            {
                // Same order as for MVV: store the list first, then set Type, which repaints.
                _vcPfmRecordList = value;
                Type = (int)PfmType.Mvc;
            }
        }

        /// <summary>
        /// 清除曲线
        /// </summary>
        /// <param name="inspectionSheet">检查单</param>
        public void ClearCurve(InspectionSheetAPIModel inspectionSheet)
        {
            // All three lists are cleared before any setter runs, so the repaint triggered by the
            // setter draws no curves.
            List<int> typeList = PfmRecordTool.GetInspectionSheetTypes(inspectionSheet);
            _fvcPfmRecordList = null;
            _mvvPfmRecordList = null;
            _vcPfmRecordList = null;
            // With no test types, the FVC path is used and its views are emptied.
            if (typeList == null || typeList.Count == 0)
            {
                this.FvcPfmRecordList = null;
                return;
            }

            // Checked in priority order: FVC or SVC first, then MVC, then MVV. A sheet with
            // several types is cleared using the first match, and any other type falls back to the
            // FVC path.
            if (typeList.Contains((int)PfmType.Fvc) || typeList.Contains((int)PfmType.Svc))
            {
                this.FvcPfmRecordList = null;
            }
            else if (typeList.Contains((int)PfmType.Mvc))
            {
                this.VcPfmRecordList = null;
            }
            else if (typeList.Contains((int)PfmType.Mvv))
            {
                this.MvvPfmRecordList = null;
            }
            else
            {
                this.FvcPfmRecordList = null;
            }
        }

        #region 680

        /// <summary>
        /// 绘制680，VT曲线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pl_vt_Paint(object sender, PaintEventArgs e)
        {
            // Paints the top panel. Exceptions are written to the log and not rethrown, so a bad
            // record leaves the panel partly drawn instead of breaking painting.
            try
            {
                // Drawing goes into an off-screen buffer the size of the clip rectangle and is
                // copied to the screen in one step, which avoids flicker.
                BufferedGraphics bufferedGraphics = BufferedGraphicsManager.Current.Allocate(e.Graphics, e.ClipRectangle);
                Graphics graphics = bufferedGraphics.Graphics;

                Font labelFont = ResourceCulture.GetFont(10.5f);
                Font titleFont = ResourceCulture.GetFont(10.5f);
                CurveConfig config = new CurveConfig();
                config.ColorGrid = CommonColor.LineColorWithLightGray;
                config.ColorAxis = CommonColor.LineColorWithLightGray;
                config.ColorAxisLabel = Color.Black;
                config.LineWidthAxis = 2;
                config.LineWidthCurve = 2;
                config.FontLabel = labelFont;
                config.FontTitle = titleFont;
                config.XAxisTitle = new CurveConfig.AxisTitle();
                config.YAxisTitle = new CurveConfig.AxisTitle();
                config.XAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormTimeTitle");
                config.YAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle");

                // In FVC/SVC mode nothing is drawn here, because the docked chart view covers the
                // panel.
                if (_type == (int)PfmType.Fvc || _type == (int)PfmType.Svc)
                {
                    //fvc已经是重绘模式了
                }
                else if (_type == (int)PfmType.Mvv)
                {
                    config.ChartPadding = _mvvMargin;
                    config.XAxisSpan = _mvvVtXSpan;
                    config.YAxisSpan = _mvvVtYSpan;

                    // MVV VT axes: 7 x labels 0, 2, …, 12 and 3 y labels -4, 0 and 4. Labels must
                    // be integer strings because Init680Curve parses them to find the zero line.
                    List<CurveConfig.Axislabel> xAxisLabels = new List<CurveConfig.Axislabel>();
                    for (int i = 0; i < _mvvVtXCount + 1; i++)
                    {
                        CurveConfig.Axislabel label = new CurveConfig.Axislabel();
                        label.Text = (i * 2).ToString();
                        xAxisLabels.Add(label);
                    }
                    List<CurveConfig.Axislabel> yAxisLabels = new List<CurveConfig.Axislabel>();
                    for (int i = 0; i < _mvvVtYCount + 1; i++)
                    {
                        CurveConfig.Axislabel label = new CurveConfig.Axislabel();
                        label.Text = ((i - 1) * 4).ToString();
                        yAxisLabels.Add(label);
                    }
                    config.XAxisLabels = xAxisLabels.ToArray();
                    config.YAxisLabels = yAxisLabels.ToArray();
                    // The background grid is drawn before the curves so the curves sit on top of
                    // it.
                    Init680Curve(graphics, config);

                    Paint680MVVVT(graphics, config);
                }
                else
                {
                    config.ChartPadding = _vcMargin;
                    config.XAxisSpan = _vcVtXSpan;
                    config.YAxisSpan = _vcVtYSpan;

                    // The else branch covers MVC and any type that is not FVC, SVC or MVV. Axes: x
                    // labels 0 to 60 in steps of 10, and y labels -6 to 6 in steps of 2.
                    List<CurveConfig.Axislabel> xAxisLabels = new List<CurveConfig.Axislabel>();
                    for (int i = 0; i < _vcVtXCount + 1; i++)
                    {
                        CurveConfig.Axislabel label = new CurveConfig.Axislabel();
                        label.Text = (i * 10).ToString();
                        xAxisLabels.Add(label);
                    }
                    List<CurveConfig.Axislabel> yAxisLabels = new List<CurveConfig.Axislabel>();
                    for (int i = 0; i < _vcVtYCount + 1; i++)
                    {
                        CurveConfig.Axislabel label = new CurveConfig.Axislabel();
                        label.Text = ((i - 3) * 2).ToString();
                        yAxisLabels.Add(label);
                    }
                    config.XAxisLabels = xAxisLabels.ToArray();
                    config.YAxisLabels = yAxisLabels.ToArray();
                    Init680Curve(graphics, config);

                    Paint680VCVT(graphics, config);
                }

                // The buffer is copied to the screen and then released. An exception before this
                // line skips both steps.
                bufferedGraphics.Render(e.Graphics);
                bufferedGraphics.Graphics.Dispose();
                bufferedGraphics.Dispose();
            }
            catch (Exception ex)
            {
                // The log entry records the exception type, message and stack trace along with the
                // current time.
                string errorMsg = "在绘制680VT曲线时出现异常：" + DateTime.Now + "\r\n";
                errorMsg = string.Format(errorMsg + "异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n",
                    ex.GetType().Name, ex.Message, ex.StackTrace);
                ToolManager.WriteLog(errorMsg);
            }
        }

        /// <summary>
        /// 绘制680，FV曲线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pl_fv_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                BufferedGraphics bufferedGraphics = BufferedGraphicsManager.Current.Allocate(e.Graphics, e.ClipRectangle);
                Graphics graphics = bufferedGraphics.Graphics;

                Font labelFont = ResourceCulture.GetFont(10.5f);
                Font titleFont = ResourceCulture.GetFont(10.5f);
                CurveConfig config = new CurveConfig();
                config.ColorGrid = CommonColor.LineColorWithLightGray;
                config.ColorAxis = CommonColor.LineColorWithLightGray;
                config.ColorAxisLabel = Color.Black;
                config.LineWidthAxis = 2;
                config.LineWidthCurve = 2;
                config.FontLabel = labelFont;
                config.FontTitle = titleFont;
                config.XAxisTitle = new CurveConfig.AxisTitle();
                config.YAxisTitle = new CurveConfig.AxisTitle();

                // Only MVV draws in the bottom panel. In MVC mode RefreshCurve hides this panel,
                // and in FVC/SVC mode a chart view covers it.
                if (_type == (int)PfmType.Fvc || _type == (int)PfmType.Svc)
                {
                    //fvc已经是重绘模式了
                }
                else if (_type == (int)PfmType.Mvv)
                {
                    config.YAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle");
                    config.XAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormTimeTitle");

                    config.ChartPadding = _mvvMargin;
                    config.XAxisSpan = _mvvMvvXSpan;
                    config.YAxisSpan = _mvvMvvYSpan;

                    List<CurveConfig.Axislabel> xAxisLabels = new List<CurveConfig.Axislabel>();
                    for (int i = 0; i < _mvvMvvXCount + 1; i++)
                    {
                        CurveConfig.Axislabel label = new CurveConfig.Axislabel();
                        label.Text = (i * 2).ToString();
                        xAxisLabels.Add(label);
                    }
                    List<CurveConfig.Axislabel> yAxisLabels = new List<CurveConfig.Axislabel>();
                    // Left y labels 0 to 5, one per row. A separate right-hand scale is added by
                    // Init680MVVCurve.
                    for (int i = 0; i < _mvvMvvYCount + 1; i++)
                    {
                        CurveConfig.Axislabel label = new CurveConfig.Axislabel();
                        label.Text = i.ToString();
                        yAxisLabels.Add(label);
                    }
                    config.XAxisLabels = xAxisLabels.ToArray();
                    config.YAxisLabels = yAxisLabels.ToArray();
                    Init680Curve(graphics, config);

                    // Init680MVVCurve draws the background a second time, now with the x title
                    // moved below the grid, and then adds the right-hand MVV scale.
                    Init680MVVCurve(graphics, config);
                    Paint680MVVSuperimposedVT(graphics, config);
                }

                bufferedGraphics.Render(e.Graphics);
                bufferedGraphics.Graphics.Dispose();
                bufferedGraphics.Dispose();
            }
            catch (Exception ex)
            {
                // Same logging as the top panel, with a different leading text.
                string errorMsg = "在绘制680FV曲线时出现异常：" + DateTime.Now + "\r\n";
                errorMsg = string.Format(errorMsg + "异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n",
                    ex.GetType().Name, ex.Message, ex.StackTrace);
                ToolManager.WriteLog(errorMsg);
            }
        }

        /// <summary>
        /// 绘制680曲线背景
        /// </summary>
        /// <param name="graphics">绘图面</param>
        /// <param name="config">曲线配置，必须设置XAxisSpan,YAxisSpan,XAxisLabels,YAxisLabels,XAxisTitle.Offset,YAxisOffset</param>
        private void Init680Curve(Graphics graphics, CurveConfig config)
        {
            //高质量
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            //高质量效果
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            // Clears the whole buffer to white before drawing, so nothing from an earlier paint
            // shows through.
            graphics.Clear(Color.White);
            Pen gridPen = new Pen(config.ColorGrid);
            Pen axisLabelPen = new Pen(config.ColorAxisLabel);
            Pen axisPen = new Pen(config.ColorAxis, config.LineWidthAxis);

            // The grid's top-left corner is the chart padding. Cells are XAxisSpan by YAxisSpan,
            // with one vertical line per x label and one horizontal line per y label.
            int leftLocation = config.ChartPadding.Left;
            int topLocation = config.ChartPadding.Top;
            int xSpan = (int)config.XAxisSpan;
            int ySpan = (int)config.YAxisSpan;

            List<CurveConfig.Axislabel> xLabels = config.XAxisLabels.ToList();
            List<CurveConfig.Axislabel> yLabels = config.YAxisLabels.ToList();

            int bottomValue = 0;
            int leftValue = 0;

            #region 绘制网格

            // Vertical lines. The line whose label parses to 0 uses the thicker axis pen and the
            // rest use the grid pen. After the loop bottomValue is the x of the last line, which
            // is the right edge.
            for (int i = 0; i < xLabels.Count; i++)
            {
                bottomValue = leftLocation + i * xSpan;
                int linePenValue = int.Parse(xLabels[i].Text);
                Pen linePen = null;
                if (linePenValue == 0)
                    linePen = axisPen;
                else
                    linePen = gridPen;
                graphics.DrawLine(linePen, new Point(bottomValue, topLocation),
                    new Point(bottomValue, ((yLabels.Count - 1) * ySpan + topLocation)));
            }

            // y labels are read in reverse, so the top line belongs to the last label. Example for
            // MVV VT with span 104: lines at 20, 124 and 228 carry 4, 0 and -4, and the 124 line
            // gets the axis pen. After the loop leftValue is the y of the bottom edge.
            for (int i = 0; i < yLabels.Count; i++)
            {
                int linePenValue = int.Parse(yLabels[yLabels.Count - i - 1].Text);
                Pen linePen = null;
                if (linePenValue == 0)
                    linePen = axisPen;
                else
                    linePen = gridPen;
                leftValue = topLocation + i * ySpan;
                graphics.DrawLine(linePen, new Point(leftLocation, leftValue),
                    new Point((xLabels.Count - 1) * xSpan + leftLocation, leftValue));
            }

            #endregion

            Font font = config.FontLabel;
            //根据刻度及偏移量，绘制横坐标刻度
            SizeF size = SizeF.Empty;
            // x labels are centered under each vertical line, starting at the bottom edge.
            for (int i = 0; i < xLabels.Count; i++)
            {
                string text = xLabels[i].Text;
                size = graphics.MeasureString(text, font);
                PointF location = new PointF(leftLocation - (size.Width * 0.5f) + xSpan * i, leftValue);
                graphics.DrawString(text, font, axisLabelPen.Brush, location);
            }

            //根据刻度及偏移量，绘制纵坐标刻度
            int end = yLabels.Count();
            // y labels are right-aligned against the left edge and centered on their line. Label i
            // goes on row end-i-1, so the first label is at the bottom.
            for (int i = 0; i < yLabels.Count(); i++)
            {
                string text = yLabels[i].Text;
                size = graphics.MeasureString(text, font);
                PointF location = new PointF(leftLocation - size.Width, topLocation + (end - i - 1) * ySpan - size.Height * 0.5f);
                graphics.DrawString(text, font, axisLabelPen.Brush, location);
            }

            //根据字体绘制坐标轴标题
            size = graphics.MeasureString(config.YAxisTitle.Text, config.FontTitle);
            // By default the y title sits just above the grid's top-left corner and the x title
            // sits to the right of the last vertical line, 15 px above the bottom edge. A
            // non-empty Location overrides either one, which means (0,0) cannot be chosen as an
            // explicit position.
            PointF p = new PointF(leftLocation, (float)(topLocation - size.Height) + 2);
            if (config.YAxisTitle.Location != Point.Empty)
            {
                p = (PointF)config.YAxisTitle.Location;
            }
            graphics.DrawString(config.YAxisTitle.Text, config.FontTitle, axisLabelPen.Brush, p);
            p = new PointF(bottomValue + 5, leftValue - 15);
            if (config.XAxisTitle.Location != Point.Empty)
            {
                p = (PointF)config.XAxisTitle.Location;
            }
            graphics.DrawString(config.XAxisTitle.Text, config.FontTitle, axisLabelPen.Brush, p);
        }

        /// <summary>
        /// 绘制680MVV曲线
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="config"></param>
        private void Init680MVVCurve(Graphics graphics, CurveConfig config)
        {
            // Adds the MVV right-hand scale and axis on top of the grid that Init680Curve draws.
            int leftLocation = config.ChartPadding.Left;
            int topLocation = config.ChartPadding.Top;
            int xSpan = (int)config.XAxisSpan;
            int ySpan = (int)config.YAxisSpan;
            Pen gridPen = new Pen(config.ColorGrid);
            Pen linePen = new Pen(config.ColorAxisLabel);
            Pen axisPen = new Pen(config.ColorAxis, config.LineWidthAxis);

            List<CurveConfig.Axislabel> xLabels = config.XAxisLabels.ToList();
            List<CurveConfig.Axislabel> yLabels = config.YAxisLabels.ToList();
            int bottomValue = 0;
            int leftValue = 0;
            // Right edge and bottom edge of the grid. They are computed before the grid is drawn
            // so the x title can be placed from them.
            bottomValue = leftLocation + (xLabels.Count - 1) * xSpan;
            leftValue = topLocation + (yLabels.Count - 1) * xSpan;
            // Moves the x title just below and to the right of the bottom-right corner, which
            // frees the right side for the scale labels. The change stays in config, so it is used
            // by the Init680Curve call below.
            config.XAxisTitle.Location = new Point(bottomValue + 5, leftValue + 5);

            Init680Curve(graphics, config);
            SizeF size = SizeF.Empty;
            // Right-hand labels run from 250 at the top line down by 50 per row. With 6 y labels
            // this ends at 0 on the bottom line.
            int text = 250;
            for (int i = 0; i < yLabels.Count; i++)
            {
                size = graphics.MeasureString(text.ToString(), config.FontLabel);
                Point location = new Point(bottomValue + 5, (int)(topLocation + i * ySpan - size.Height * 0.5));
                graphics.DrawString(text.ToString(), config.FontLabel, linePen.Brush, location);
                text -= 50;
            }

            // A thick line along the right edge acts as the MVV axis.
            graphics.DrawLine(axisPen, new Point(bottomValue, leftValue), new Point(bottomValue, topLocation));
            string mvValue = "MVV(L/min)";
            size = graphics.MeasureString(mvValue, config.FontLabel);
            // The unit title is right-aligned to the right edge, above the top of the grid.
            graphics.DrawString(mvValue, config.FontTitle, linePen.Brush, new Point(
                (int)(bottomValue - size.Width),
                (int)(topLocation - size.Height + 2)));
        }

        /// <summary>
        /// 绘制680，FVC，VT曲线
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="config"></param>
        private void Paint680FVCVTCurve(Graphics graphics, CurveConfig config)
        {
            // Draws FVC volume-time curves straight onto the grid, using the same FVC scaling and
            // time stepping as the FvcPfmRecordList setter.
            int leftLocation = config.ChartPadding.Left;
            int topLocation = config.ChartPadding.Top;
            int xSpan = (int)config.XAxisSpan;
            int ySpan = (int)config.YAxisSpan;
            List<CurveConfig.Axislabel> xLabels = config.XAxisLabels.ToList();
            List<CurveConfig.Axislabel> yLabels = config.YAxisLabels.ToList();
            // bottomLocation is the bottom edge of the grid, where volume 0 sits.
            int bottomLocation = topLocation + (yLabels.Count - 1) * ySpan;
            if (_fvcPfmRecordList != null)
            {

                for (int i = 0; i < _fvcPfmRecordList.Count; i++)
                {
                    FvcPfmRecordAPIModel item = _fvcPfmRecordList[i];
                    if (item.IsSelect == 0)
                        continue;
                    int[] vtIntArr = ToolManager.JsonToIntList(item.VtCurve);
                    double scale = 1.0;
                    // Same Pft680Pro rescaling as in the setter: when the last sample differs from
                    // FVC by more than 5, every sample is scaled to match.
                    if (item.Source == (int)DeviceSourceType.Pft680Pro)
                    {
                        int max = vtIntArr[vtIntArr.Length - 1];
                        if (Math.Abs(max - int.Parse(item.Fvc)) > 5)
                        {
                            scale = int.Parse(item.Fvc) * 1.0 / max;
                        }
                    }
                    List<int> vtIntList = new List<int>();
                    if (scale != 1.0)
                    {
                        for (int j = 0; j < vtIntArr.Length; j++)
                        {
                            vtIntList.Add((int)(vtIntArr[j] * scale));
                        }
                    }
                    else
                    {
                        vtIntArr.ToList().ForEach(item => vtIntList.Add(item));
                    }

                    double currentXSpan = 0.04 * xSpan;
                    // The curve starts from the bottom-left corner, so the first segment runs from
                    // the origin to the first sample.
                    Point previousPoint = new Point(leftLocation, bottomLocation);
                    for (int j = 0; j < vtIntList.Count; j++)
                    {
                        int vtValue = vtIntList[j];

                        double x = vtValue * 0.01;
                        int src = 0;
                        // The first 100 samples step 0.02 of a cell and later samples step 0.04
                        // after a 2-cell offset. Example with xSpan 36: sample 150 lands at
                        // 50*1.44+72 = 144 px.
                        if (j < 100)
                        {
                            currentXSpan = 0.02 * xSpan;
                            src = (int)(j * currentXSpan);
                        }
                        else
                        {
                            currentXSpan = 0.04 * xSpan;
                            src = (int)((j - 100) * currentXSpan + (2 * xSpan));
                        }

                        // Drawing stops at the first sample past the last vertical line, so long
                        // recordings are cut off at the right edge.
                        if (src > (xLabels.Count - 1) * xSpan)
                            break;

                        // One cell per 100 units. Example with ySpan 18: a value of 250 is 2.5
                        // cells, or 45 px above the bottom edge.
                        int point_y = (int)(bottomLocation - (x * ySpan));
                        Point point = new Point(leftLocation + src, point_y);
                        Color curveColor = i >= PfmRecordTool.Colors.Count ? Color.Black : PfmRecordTool.Colors[i];
                        Pen curvePen = new Pen(curveColor, config.LineWidthCurve);
                        graphics.DrawLine(curvePen, previousPoint, point);
                        previousPoint = point;
                    }
                }
            }
        }

        /// <summary>
        /// 绘制680，MVV，VT曲线
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="config"></param>
        private void Paint680MVVVT(Graphics graphics, CurveConfig config)
        {
            // Draws one MVV volume-time trace per selected record from CommonVtCurve, with 200
            // samples per grid column.
            if (_mvvPfmRecordList != null)
            {
                for (int i = 0; i < _mvvPfmRecordList.Count; i++)
                {
                    Color curveColor = i >= PfmRecordTool.Colors.Count ? Color.Black : PfmRecordTool.Colors[i];

                    MvvRawPfmRecordAPIModel item = _mvvPfmRecordList[i];
                    // Colors follow the list position even when a record is skipped.
                    if (item.IsSelect == 0)
                        continue;
                    int leftLocation = config.ChartPadding.Left;
                    int topLocation = config.ChartPadding.Top;
                    int xSpan = (int)config.XAxisSpan;
                    int ySpan = (int)config.YAxisSpan;
                    Pen curvePen = new Pen(curveColor, config.LineWidthCurve);
                    // Point.Empty marks that there is no previous point, so the first sample only
                    // starts the line.
                    Point previousPoint = Point.Empty;
                    for (int j = 0; j < item.CommonVtCurve.Length; j++)
                    {
                        int xValue = j;
                        int yValue = item.CommonVtCurve[j];
                        // Example with span 104: sample 200 gives 104*200*0.01/2 = 104 px, which
                        // is one column, at the label 2.
                        float xLocation = xSpan * xValue * 0.01f / 2;
                        float yLocation = ySpan * yValue * 0.01f / 4;
                        // Values are measured from the second horizontal line, the 0 label, at 4
                        // per cell. They are added to screen y, so a value of 400 lands one cell
                        // lower.
                        Point point = new Point((int)xLocation + leftLocation, (int)yLocation + topLocation + ySpan);
                        if (previousPoint != Point.Empty)
                        {
                            graphics.DrawLine(curvePen, point, previousPoint);
                        }
                        previousPoint = point;
                    }
                }
            }
        }

        /// <summary>
        ///  绘制680，MVV，MVV曲线
        /// </summary>
        /// <param name="graphics">绘图的画布</param>
        /// <param name="config">曲线配置，必须设置XAxisSpan,YAxisSpan</param>
        private void Paint680MVVSuperimposedVT(Graphics graphics, CurveConfig config)
        {
            // Draws two traces per selected record on the MVV grid: MvvCurve against the
            // right-hand 0 to 250 scale and MvvVtCurve against the left-hand 0 to 5 scale. Both
            // share one time axis.
            if (_mvvPfmRecordList != null)
            {
                for (int i = 0; i < _mvvPfmRecordList.Count; i++)
                {
                    Color curveColor = i >= PfmRecordTool.Colors.Count ? Color.Black : PfmRecordTool.Colors[i];

                    MvvRawPfmRecordAPIModel item = _mvvPfmRecordList[i];
                    if (item.IsSelect == 0)
                        continue;
                    int leftLocation = config.ChartPadding.Left;
                    int topLocation = config.ChartPadding.Top;
                    int xSpan = (int)config.XAxisSpan;
                    int ySpan = (int)config.YAxisSpan;

                    Pen curvePen = new Pen(curveColor, config.LineWidthCurve);
                    Point previousPoint = Point.Empty;
                    Point previousPoint2 = Point.Empty;

                    // Both arrays are indexed by the MvvCurve position, so MvvVtCurve must be at
                    // least as long as MvvCurve.
                    List<short> mvvVtCurveList = item.MvvVtCurve.ToList();
                    List<short> mvvCurveList = item.MvvCurve.ToList();

                    float tempTValue = 0;

                    for (int j = 0; j < mvvCurveList.Count; j++)
                    {
                        int yValue = mvvCurveList[j];
                        int xValue = mvvVtCurveList[j];

                        // Without raw flow data, time advances 2.5 per sample, so 80 samples make
                        // one column. With raw flow data the sample index itself is the time.
                        if (item.RawFValue == null || item.RawFValue.Count() == 0)
                        {
                            tempTValue += 2.5f;
                        }
                        else
                        {
                            tempTValue = j;
                        }

                        // Example with xSpan 104: a time of 200 gives 104*200*0.01/2 = 104 px, one
                        // column, at the label 2.
                        float xLocation = xSpan * tempTValue * 0.01f / 2;
                        // Negated so larger values go up from the bottom line. 5000 units per cell
                        // means 5000*0.01/50 = 1 cell, which reads 50 on the right-hand scale.
                        float yLocation = ySpan * yValue * 0.01f * (-1) / 50f;

                        float yLocation2 = 0;
                        // A zero MvvVtCurve sample produces no point. The second trace breaks
                        // there and starts again at the next non-zero sample.
                        if (xValue != 0)
                        {
                            yLocation2 = ySpan * xValue * 0.01f * (-1) / 1f;
                        }

                        // Both traces use the bottom grid line, the 0 label, as their baseline.
                        // 100 MvvVtCurve units equal one cell, matching the left labels.
                        Point point = new Point((int)xLocation + leftLocation, (int)yLocation + topLocation + ySpan * 5);
                        Point point2 = Point.Empty;
                        if (yLocation2 != 0)
                        {
                            point2 = new Point((int)xLocation + leftLocation, (int)yLocation2 + topLocation + ySpan * 5);
                        }

                        if (previousPoint != Point.Empty)
                        {
                            graphics.DrawLine(curvePen, point, previousPoint);
                        }
                        // A segment of the second trace is drawn only when both of its ends exist.
                        if (previousPoint2 != Point.Empty && point2 != Point.Empty)
                        {
                            graphics.DrawLine(curvePen, point2, previousPoint2);
                        }
                        previousPoint = point;
                        previousPoint2 = point2;
                    }
                }
            }
        }

        /// <summary>
        /// Draws MVC volume-time traces on a grid whose zero line is the fourth horizontal line,
        /// the 0 label among -6 to 6. Raw time and volume arrays are used when raw flow data
        /// exists, otherwise VtCurve.
        /// </summary>
        private void Paint680VCVT(Graphics graphics, CurveConfig config)
        {
            if (_vcPfmRecordList != null)
            {
                for (int i = 0; i < _vcPfmRecordList.Count; i++)
                {
                    Color curveColor = i >= PfmRecordTool.Colors.Count ? Color.Black : PfmRecordTool.Colors[i];

                    VcRawPfmRecordAPIModel item = _vcPfmRecordList[i];
                    if (item.IsSelect == 0)
                        continue;
                    short[] tList = item.RawTValue;
                    short[] fList = item.RawFValue;
                    short[] vList = item.RawVValue;
                    int leftLocation = config.ChartPadding.Left;
                    int topLocation = config.ChartPadding.Top;
                    int xSpan = (int)config.XAxisSpan;
                    int ySpan = (int)config.YAxisSpan;
                    Pen curvePen = new Pen(curveColor, config.LineWidthCurve);
                    Point previousPoint = Point.Empty;
                    // Having raw flow data selects the raw path. tList and vList are then read at
                    // the same index, so vList must be at least as long as tList.
                    if (fList != null && fList.Count() > 0)
                    {
                        for (int j = 0; j < tList.Length; j++)
                        {
                            int tValue = tList[j];
                            int vValue = vList[j];
                            // 1000 time units per column, matching x labels in steps of 10.
                            // Example with xSpan 92: t = 1000 gives 92 px.
                            float xLocation = xSpan * tValue * 0.01f / 10f;
                            float yLocation = ySpan * vValue * 0.01f * (1) / 2;
                            // Raw volume is added to screen y at 200 units per cell, so a positive
                            // raw volume is drawn below the zero line.
                            Point point = new Point((int)xLocation + leftLocation, (int)yLocation + topLocation + ySpan * 3);

                            if (previousPoint != Point.Empty)
                            {
                                graphics.DrawLine(curvePen, point, previousPoint);
                            }
                            previousPoint = point;
                        }
                    }
                    else if (item.VtCurve != null && item.VtCurve.Count() > 0)
                    {
                        // Without raw data, time is synthetic: sample j sits at 12.5*(j+1), so 80
                        // samples fill one column.
                        float tempTValue = 0;
                        for (int j = 0; j < item.VtCurve.Count(); j++)
                        {
                            int vValue = item.VtCurve[j];
                            tempTValue += 12.5f;
                            float xLocation = xSpan * tempTValue * 0.01f / 10f;
                            // VtCurve values are negated so positive volume rises. Example: 200
                            // units gives 200*0.01/2 = 1 cell above the zero line, at the label 2.
                            float yLocation = ySpan * vValue * (-0.01f) * (1) / 2;
                            Point point = new Point((int)xLocation + leftLocation, (int)yLocation + topLocation + ySpan * 3);

                            if (previousPoint != Point.Empty)
                            {
                                graphics.DrawLine(curvePen, point, previousPoint);
                            }
                            previousPoint = point;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
