/*
 * Shows the selected entries of a record list as overlaid curves on two stacked
 * SymmetryCurveChartView charts: the upper one from each record's VtCurve, the lower one from its
 * FvCurve. The constructor creates both charts from the saved coordinate interval, docks them into
 * pl_vt and pl_fv, and applies their axis configs. Assigning PfmRecordList turns each selected
 * record's JSON sample arrays into scaled x/y points and gives both of its curves one colour.
 * RelCalSetInterval rebuilds the configs when the saved Y maxima change. The SizeChanged handler
 * splits the free height between the two panels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BasicModule.Investigation.Model;
using BasicModule.Client.Investigation.Model;


namespace DetectionSystem.Views.LungFuncation.Controls
{
    public partial class Pfm280CurvePanel : UserControl
    {
        /// <summary>
        /// These are reference heights; only their 245:261 ratio is used, to divide the height
        /// between the upper and lower chart.
        /// </summary>
        private const int _fvcFvOriginalHeight = 261;
        private const int _fvcVtOriginalHeight = 245;

        /// <summary>
        /// These hold the Y maxima from the saved coordinate interval, kept so RelCalSetInterval
        /// can tell whether they changed.
        /// </summary>
        private int _defaultVtYMax = 0;
        private int _defaultFvYMax = 0;

        private SymmetryCurveChartView _vtView = null;
        private SymmetryCurveChartView _fvView = null;

        private List<FvcPfmRecordAPIModel> _pfmRecordList = null;

        /// <summary>
        /// The setter is write-only. Null clears both charts. Any other value rebuilds all curves
        /// and replaces the previous ones, so an empty list, or one with nothing selected, leaves
        /// empty curve arrays rather than null.
        /// </summary>
        public List<FvcPfmRecordAPIModel> PfmRecordList
        {
            set
            {
                _pfmRecordList = value;
                if (_pfmRecordList != null)
                {
                    var vtc = new List<DefCurveChartView.Curve>();
                    var fvc = new List<DefCurveChartView.Curve>();
                    for (var i = 0; i < _pfmRecordList.Count; i++)
                    {
                        var record = _pfmRecordList[i];
                        // Unselected records are skipped, but i still advances. Colour therefore
                        // follows a record's position in the whole list, not its rank among the
                        // selected ones.
                        if (record.IsSelect == 0) continue;
                        var vtCurve = Tool.ToolManager.JsonToIntList(record.VtCurve);
                        var fvCurve = Tool.ToolManager.JsonToIntList(record.FvCurve);

                        var vtxValues = new List<float>();
                        var vtyValues = new List<float>();

                        var fvxValues = new List<float>();
                        var fvyValues = new List<float>();

                        // The first 100 samples are 0.02 apart, and later ones are 0.04 apart
                        // starting at 2. For example, sample 99 maps to 1.98, 100 to 2.0 and 150
                        // to 4.0. Each Y value is the raw integer divided by 100.
                        for (var x = 0; x < vtCurve.Length; x++)
                        {
                            if (x < 100) vtxValues.Add(x * 0.02f);
                            else vtxValues.Add((x-100) * 0.04f + 2);
                            vtyValues.Add(vtCurve[x] * 0.01f);
                        }

                        // Negative samples are dropped and counted, so the remaining ones stay
                        // evenly spaced 0.04 apart. For example, [5, −1, 7] gives the points (0,
                        // 0.05) and (0.04, 0.07).
                        var count = 0;
                        for (var x = 0; x < fvCurve.Length; x++)
                        {
                            var fy = fvCurve[x];
                            if (fy >= 0)
                            {
                                fvxValues.Add((x-count) * 0.04f);
                                fvyValues.Add(fy * 0.01f);
                            }
                            else
                                count++;
                        }

                        // Both ends of the curve are pinned to y = 0. A (0, 0) point is prepended
                        // if the first y is non-zero, and a y = 0 point at the last x is appended
                        // if the last y is non-zero. A curve with no non-negative samples stays
                        // empty.
                        if(fvyValues.Count()>0)
                        {
                            if (fvyValues.First() != 0)
                            {
                                fvyValues.Insert(0, 0);
                                fvxValues.Insert(0, 0);
                            }
                            if (fvyValues.Last() != 0)
                            {
                                fvyValues.Add(0);
                                fvxValues.Add(fvxValues.Last());
                            }
                        }


                        
                        var vtcurve = new DefCurveChartView.Curve();
                        // The colour comes from PfmRecordTool.Colors by list index; any index past
                        // its end is drawn in black.
                        var color = i >= PfmRecordTool.Colors.Count ? Color.Black : PfmRecordTool.Colors[i];
                        vtcurve.Color = color;
                        vtcurve.CurveMarkType = DefCurveChartView.CurveMarkType.CurveMarkTypeNone;
                        vtcurve.xValues = vtxValues.ToArray();
                        vtcurve.yValues = vtyValues.ToArray();
                        vtc.Add(vtcurve);

                        var fvcurve = new DefCurveChartView.Curve();
                        fvcurve.Color = color;
                        fvcurve.CurveMarkType = DefCurveChartView.CurveMarkType.CurveMarkTypeNone;
                        fvcurve.xValues = fvxValues.ToArray();
                        fvcurve.yValues = fvyValues.ToArray();
                        fvc.Add(fvcurve);
                    }

                    _vtView.Curves = vtc.ToArray();
                    _fvView.Curves = fvc.ToArray();
                }
                else
                {
                    ClearCurve();
                }
            }
        }

        public Pfm280CurvePanel()
        {
            InitializeComponent();
            CoordinateInterval ci = LocalFileManagerTool.ReadCoordinateInterval();
            // GapY is passed only to these constructors and MaxY is stored separately, so later
            // checks compare MaxY alone.
            _vtView = new SymmetryCurveChartView(1f, true, ci.VtCi.GapY, 1, 1);
            _fvView = new SymmetryCurveChartView(0.5f, true, ci.FvCi.GapY, 1, 2);
            _defaultFvYMax = ci.FvCi.MaxY;
            _defaultVtYMax = ci.VtCi.MaxY;
            _vtView.Dock = DockStyle.Fill;
            pl_vt.Controls.Add(_vtView);
            _fvView.Dock = DockStyle.Fill;
            pl_fv.Controls.Add(_fvView);
            InitCurveView();
            // The resize handler is attached last, so the panels keep their designer sizes until
            // the first size change.
            this.SizeChanged += Pfm280CurvePanel_SizeChanged;

        }
        /// <summary>
        /// Re-reads the saved interval and rebuilds both configs only if either Y maximum differs
        /// from the stored one. A change in GapY alone has no effect here.
        /// </summary>
        public void RelCalSetInterval()
        {
            CoordinateInterval ci = LocalFileManagerTool.ReadCoordinateInterval();
            if (_defaultFvYMax != ci.FvCi.MaxY || _defaultVtYMax != ci.VtCi.MaxY)
            {
                _defaultFvYMax = ci.FvCi.MaxY;
                _defaultVtYMax = ci.VtCi.MaxY;
                InitCurveView();
            }
        }

        private void ClearCurve()
        {
            _vtView.Curves = null;
            _fvView.Curves = null;
        }

        /// <summary>
        /// 调整大小
        /// </summary>
        private void Pfm280CurvePanel_SizeChanged(object sender, EventArgs e)
        {
            pl_vt.Location = new Point(0, 0);
            // The two 5-wide side columns and the 20-high top and bottom rows are subtracted, and
            // the remaining height is split 245:261 with integer division. At 702×750 this gives
            // width 692 and height 710, with an upper panel of 710·245/506 = 343 and a lower panel
            // of 710·261/506 = 366, leaving one pixel unused.
            var vtwidth = tableLayoutPanel1.Width - (int)tableLayoutPanel1.ColumnStyles[0].Width - (int)tableLayoutPanel1.ColumnStyles[2].Width;
            var vtheight = tableLayoutPanel1.Height - (int)tableLayoutPanel1.RowStyles[0].Height - (int)tableLayoutPanel1.RowStyles[2].Height;
            var vtH = vtheight * _fvcVtOriginalHeight / (_fvcVtOriginalHeight + _fvcFvOriginalHeight);
            var fvH = vtheight * _fvcFvOriginalHeight / (_fvcVtOriginalHeight + _fvcFvOriginalHeight);
            pl_vt.Size = new Size(vtwidth, vtH);
            // The lower panel starts directly below the upper one.
            pl_fv.Location = new Point(0, pl_vt.Size.Height);
            pl_fv.Size = new Size(vtwidth, fvH);
        }

        /// <summary>
        /// 初始化曲线图
        /// </summary>
        private void InitCurveView()
        {
            // The upper chart has a time title on X starting at 0, and a volume title on Y from 0
            // to the saved VT maximum.
            CurveConfig config = InitCommonConfig();

            config.XAxisTitle = new CurveConfig.AxisTitle();
            config.XAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormTimeTitle");
            config.XAxisTitle.Offset = -22;
            config.YAxisTitle = new CurveConfig.AxisTitle();
            config.YAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle");
            config.YAxisTitle.Offset = 0;
            config.XAxisValue = 0;
            config.XAxisRange = new CurveConfig.Range();
            config.XAxisRange.MinValue = 0;
            config.YAxisValue = 0;
            config.YAxisRange = new CurveConfig.Range();
            config.YAxisRange.MinValue = 0;
            config.YAxisRange.MaxValue = _defaultVtYMax;


            // The lower chart has a volume title on X and a flow title on Y, with Y from 0 to the
            // saved FV maximum.
            CurveConfig config2 = InitCommonConfig();

            config2.XAxisTitle = new CurveConfig.AxisTitle();
            config2.XAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle");
            config2.XAxisTitle.Offset = -22;
            config2.YAxisTitle = new CurveConfig.AxisTitle();
            config2.YAxisTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormFlowTitle");
            config2.YAxisTitle.Offset = 0;
            config2.XAxisValue = 0;
            config2.XAxisRange = new CurveConfig.Range();
            config2.XAxisRange.MinValue = 0;
            config2.YAxisValue = 0;
            config2.YAxisRange = new CurveConfig.Range();
            config2.YAxisRange.MinValue = 0;
            config2.YAxisRange.MaxValue = _defaultFvYMax;

            // Each view's default Y bounds are set to the same 0..max range as its config.
            _vtView.DefultMaxY = _defaultVtYMax;
            _vtView.DefultMinY = 0;
            _vtView.Config = config;
            _fvView.DefultMaxY = _defaultFvYMax;
            _fvView.DefultMinY = 0;
            _fvView.Config = config2;
        }

        /// <summary>
        /// 通用配置
        /// </summary>
        private CurveConfig InitCommonConfig()
        {
            return new CurveConfig
            {
                ColorTitle = Color.Black,
                ColorAxis = CommonColor.LineColorWithLightGray,
                ColorAxisLabel = Color.Black,
                ColorCurve = CommonColor.LineColorWithLightGray,
                ColorGrid = CommonColor.LineColorWithLightGray,
                ShowGrid = true,
                FontLabel = this.Font,
                FontTitle = this.Font,
                LineWidthAxis = 2f,
                LineWidthAxisLabel = 0.5f,
                LineWidthCurve = 2f,
                LineWidthGrid = 0.5f,
                ChartPadding = new Padding(25, 30, 60, 20),
            };
        }

    }
}
