/*
 * Turns one inspection sheet into an on-screen report with optional file output. The code first
 * draws curve charts, z-score gauges and legend images as PNG files in the "image" folder under
 * DetectionClient's page base path. It then asks WebHtmlManager to load the report into the
 * embedded WebBrowser. The sheet is either passed to the first constructor or fetched by id; fetch
 * callbacks are posted back through the captured SynchronizationContext and then follow the same
 * render path. When the browser finishes loading and file output was requested, background tasks
 * write Excel, PDF or JPG files and may upload data to a third-party interface. The _flag counter
 * tracks pending jobs so the shared loading dialog closes when the count returns to zero.
 */
using BasicModule;
using BasicModule.Investigation.Model;
using BasicModule.Client.Investigation.Model;
using DataSync;
using DetectionSystem.Views.LungFuncation.Controls;
using DetectionSystem.Views.Vendor;
using DetectionSystem.Views.Vendor.Forms;
using Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Tool;

namespace DetectionSystem.Views.PatientInfo
{
    public partial class AlertHtmlReportForm : AlertBaseForm
    {
        /// <summary>
        /// The sheet that every render and export step reads. The first constructor sets it
        /// directly; LoadInvestigationRecordSuccess sets it from the response, and it stays null
        /// there when the response is not an InspectionSheetAPIModel.
        /// </summary>
        private InspectionSheetAPIModel _inspectionSheet;
        /// <summary>
        /// Captured on the thread that builds the form. Network and upload callbacks Post their
        /// work through it so that controls and dialogs are touched only on that thread.
        /// </summary>
        private SynchronizationContext mSycContext = null;  //线程辅助对象
        /// <summary>
        /// FVC records to plot, in drawing order. Curve i takes _colors[i]. In the 680 charts the
        /// last entry also gets the square marker and the predicted-value overlays, so appending to
        /// or reordering this list changes what the charts show.
        /// </summary>
        private List<FvcPfmRecordAPIModel> _pfmRecordList = null;
        /// <summary>
        /// VC records that Paint680vcVt draws. The list is created lazily in ReloadLocalCurveImage,
        /// and each entry is drawn only when its IsSelect is non-zero.
        /// </summary>
        private List<VcRawPfmRecordAPIModel> _vcPfmRecordList = null;
        /// <summary>
        /// Receives the MVV records marked IsSelect == 1 while ReloadLocalCurveImage scans the
        /// sheet. It is created on the first selected record, so it stays null when none are
        /// selected.
        /// </summary>
        private List<MvvRawPfmRecordAPIModel> _mvvPfmRecordList = null;
        /// <summary>
        /// Filled in webBrowser_DocumentCompleted from ConfigManager. GenerateJpg and GenerateExcel
        /// read its interface name and output settings, so they must run after that assignment.
        /// </summary>
        private BasicModule.Config _localConfig = null;
        /// <summary>
        /// Axis ranges for the volume-time (VtCi) and flow-volume (FvCi) charts.
        /// ReCalCoordinateInterval sets it, and each draw path falls back to the default interval
        /// while it is still null.
        /// </summary>
        BasicModule.Client.Investigation.Model.CoordinateInterval _ci;
        /// <summary>
        /// Raised on the UI thread once an upload finishes. It receives the PushResultState value
        /// as an int: PushSucess on success, or whatever PushResult the error and fail callbacks
        /// stored.
        /// </summary>
        public UploadThirdDataLiserHandler UploadThirdDataLiser;
        /// <summary>
        /// Colours parallel to _pfmRecordList and _vcPfmRecordList. Any curve whose index is at or
        /// beyond this list's count is drawn in white.
        /// </summary>
        private List<Color> _colors = null;
        /// <summary>
        /// Assigned from DetectionClient when a sheet loaded by id arrives.
        /// </summary>
        private List<FvcPfmRecordAPIModel> _referencePfmRecordList;

        /// <summary>
        /// Scale factor for chart bitmap sizes, marker widths and pen widths. InitSpan sets it to
        /// 1.4, and DrawRenmefenImage resets it to 1 before drawing.
        /// </summary>
        private float _rate;
        /// <summary>
        /// Multiplier for chart fonts, line widths and padding in InitCommonConfig and
        /// Paint680vcVt. InitSpan sets it to (29.4 + 20) / 29.4, about 1.68. DrawRenmefenImage
        /// resets it to 1.
        /// </summary>
        private float _fontRate;

        /// <summary>
        /// Backing field for LoadingForm; use the property rather than this field.
        /// </summary>
        private LoadingForm loadingForm;
        /// <summary>
        /// Returns one shared loading dialog and recreates it when it is missing or disposed.
        /// Constructors and export code call ShowDialog on it, and the completion handlers call
        /// Close on it, so every caller must go through this property to reach the same instance.
        /// </summary>
        private LoadingForm LoadingForm
        {
            get
            {
                if (loadingForm == null)
                {
                    loadingForm = new LoadingForm();
                }
                if (loadingForm.IsDisposed)
                {
                    loadingForm = new LoadingForm();
                }
                return loadingForm;
            }
        }

        /// <summary>
        /// Pixel sizes of the bitmaps written for the 280 and 680 chart variants. InitSpan computes
        /// them, and DrawRenmefenImage replaces them with fixed sizes for its own images.
        /// </summary>
        private int _vt280Width;
        private int _vt280Height;
        private int _fv280Width;
        private int _fv280Height;
        private int _vt680Width;
        private int _vt680Height;
        private int _fv680Width;
        private int _fv680Height;
        /// <summary>
        /// Canvas size and grid geometry for the vcVtChart image: the origin (X, Y) and the pixel
        /// width and height of one grid cell (xSpan, ySpan), as used by Paint680vcVt.
        /// </summary>
        private int _vcVt680Width;
        private int _vcVt680Height;
        private int _vcVt680X;
        private int _vcVt680Y;
        private int _vcVt680xSpan;
        private int _vcVt680ySpan;
        /// <summary>
        /// When true, webBrowser_DocumentCompleted writes report files after the page loads. Only
        /// the first constructor can set it, so a form opened by sheet id never writes files.
        /// </summary>
        private bool _gengerateFile = false;
        /// <summary>
        /// Two slot dictionaries from GetDataDicsList: index 0 feeds the "before" images and rows,
        /// index 1 the "after" ones. Keys are slot numbers 0–9 and each dictionary holds at most
        /// three records.
        /// </summary>
        private List<Dictionary<int, FvcPfmRecordAPIModel>> _dataDictList = null;
        /// <summary>
        /// Parsed report settings. TemplateType 4 together with SheetType 2 switches to the
        /// Renmefen images, HTML and Excel layout.
        /// </summary>
        private BasicModule.Investigation.Model.InspectionSheetAPIModel.SheetReportInfoVer102 _reportInfo102 = null;
        /*
         * 0，生成了一个文件
         * 1，生成了两个文件
         * 2，生成了三个文件
         */
        private int _flag = 0;
        /// <summary>
        /// Builds the report from a sheet that is already loaded. Axis ranges and image sizes must
        /// be set before any images are drawn, and the images are written before the browser
        /// content is generated. Passing generateFile true lets DocumentCompleted export files
        /// afterwards.
        /// </summary>
        public AlertHtmlReportForm(InspectionSheetAPIModel inspectionSheet, bool generateFile = false)
        {
            // Must run first, because the steps below use webBrowser and the buttons.
            InitializeComponent();
            // Captured here so callbacks from later uploads can return to this thread.
            mSycContext = SynchronizationContext.Current;
            _gengerateFile = generateFile;
            //设置界面高度、先设置这个，不然后面计算的时候会不准确
            int screenHeight = Screen.PrimaryScreen.WorkingArea.Height;
            // Example: a working area 1040 pixels high gives a form 1000 pixels high.
            Height = screenHeight - 40;
            _inspectionSheet = inspectionSheet;
            ReCalCoordinateInterval(inspectionSheet);
            // Sets _rate, _fontRate and every bitmap size used by ReloadLocalCurveImage. The
            // Renmefen branch later overrides them.
            InitSpan();

            // A null ReportInfo is passed as an empty string. The null check on the next line then
            // selects the standard branch whenever no report info could be parsed.
            _reportInfo102 = JsonConvert.DeserializeObject<InspectionSheetAPIModel.SheetReportInfoVer102>(_inspectionSheet.ReportInfo ?? "", new JsonSerializerSettings()
            {
                ContractResolver = new CustormContractResolver(CustormContractResolver.DataType.FromServer)
            });

            // Renmefen layout: both conditions must hold. Any other template or sheet type uses
            // the standard curve and z-score images.
            if (_reportInfo102!=null&&_reportInfo102.TemplateType == 4 && _reportInfo102.SheetType == 2)
            {
                // Slot dictionaries come first, because DrawRenmefenImage, the HTML generator and
                // GenerateRenmefenExcel all index _dataDictList[0] and [1].
                _dataDictList = GetDataDicsList(_inspectionSheet);
                //生成循环测试图片
                DrawRenmefenImage(_dataDictList);
                // Called after the before/after PNGs have been written to the same image folder.
                WebHtmlManager.GetInstance().GenerateRenmefenReportWebBrowser(_inspectionSheet, webBrowser, _dataDictList);
            }
            else
            {
                // Writes vtChart, fvChart and vcVtChart PNGs. After that, ReloadZscoreChart writes
                // beforeZscore and afterZscore before the HTML is generated.
                ReloadLocalCurveImage();
                ReloadZscoreChart();
                WebHtmlManager.GetInstance().GenerateReportWebBrowser(_inspectionSheet, webBrowser);
            }
        }

        /// <summary>
        /// Opens the report for a sheet id. It starts an asynchronous load and then blocks in
        /// ShowDialog until a load callback closes the loading dialog. The rendering work happens
        /// in LoadInvestigationRecordSuccess.
        /// </summary>
        public AlertHtmlReportForm(string inspectionSheetId)
        {
            InitializeComponent();
            //设置界面高度、先设置这个，不然后面计算的时候会不准确
            int screenHeight = Screen.PrimaryScreen.WorkingArea.Height;
            Height = screenHeight - 40;
            mSycContext = SynchronizationContext.Current;

            Dictionary<string, object> parames = new Dictionary<string, object>();
            // The request sends the sheet id together with a state value of 0.
            parames["inspectionSheetId"] = inspectionSheetId;
            parames["state"] = 0;
            ResponseLister responseListener = new ResponseLister();
            // Success, error and fail all arrive on the client's thread. Each handler below posts
            // to mSycContext before touching the form.
            responseListener.ResponseSuccess += new ResponseLister.ResponseSuccessHandler(LoadInvestigationRecordSuccess);
            responseListener.ResponseError += new ResponseLister.ResponseErrorHandler(LoadInvestigationRecordError);
            responseListener.ResponseFail += new ResponseLister.ResponseFailHandler(LoadInvestigationRecordFail);
            // Returns at once; the listener fires later.
            DetectionClient.GetInstance().LoadInvestigationRecord(parames, responseListener);

            // Modal until LoadInvestigationRecordSuccess or LoadInvestigationRecordError calls
            // LoadingForm.Close, so the constructor does not return before the load settles.
            LoadingForm.ShowDialog();
        }
        //计算横纵比
        private void ReCalCoordinateInterval(InspectionSheetAPIModel inspectionSheet)
        {
            // SheetType 1 takes the axis ranges of the first item with Type 1, or the default
            // interval when that item has no FVC result. If no item has Type 1, _ci keeps its
            // previous value, and the draw paths fall back to the default when it is null.
            if (inspectionSheet.SheetType == 1)//功能检查
            {
                //获取检查单检查项的坐标系
                foreach (InspectionSheetAPIModel.InspectionItemAPIModel temp in inspectionSheet.InspectionItemList)
                {
                    if (temp.Type == 1)
                    {
                        InspectionSheetAPIModel.FvcInspectionResultAPIModel fvcResult = temp.FvcInspectionResult;
                        if (fvcResult != null)
                        {
                            // Reads the stored interval from JSON; a null string is passed as
                            // empty.
                            _ci = JsonConvert.DeserializeObject<CoordinateInterval>(fvcResult.CoordinateInterval ?? "");
                        }
                        else
                        {
                            _ci = LocalFileManagerTool.GetDefaultCoordinateInterval();
                        }
                        // Stops at the first Type 1 item, so later items never supply the ranges.
                        break;
                    }
                }
            }
            else if (inspectionSheet.SheetType == 2)//波动分析
            {
                //获取检查单检查项的坐标系
                InspectionSheetAPIModel.FvcInspectionResultAPIModel actualResult = new InspectionSheetAPIModel.FvcInspectionResultAPIModel();
                // Both results are created here and then refilled by the ref call. The null checks
                // below handle the case where the tool sets either one to null.
                InspectionSheetAPIModel.FvcInspectionResultAPIModel referenceResult = new InspectionSheetAPIModel.FvcInspectionResultAPIModel();

                PfmRecordTool.RefInspectionSheetFvcResult(inspectionSheet, ref actualResult, ref referenceResult);
                CoordinateInterval actualCi = null;
                CoordinateInterval referenceCi = null;
                if (actualResult != null)
                {
                    actualCi = JsonConvert.DeserializeObject<CoordinateInterval>(actualResult.CoordinateInterval ?? "");
                }
                if (referenceResult != null)
                {
                    referenceCi = JsonConvert.DeserializeObject<CoordinateInterval>(referenceResult.CoordinateInterval ?? "");
                }
                // Either side falls back to the default interval, so both are non-null before
                // their bounds are compared.
                if (actualCi == null)
                {
                    actualCi = LocalFileManagerTool.GetDefaultCoordinateInterval();
                }
                if (referenceCi == null)
                {
                    referenceCi = LocalFileManagerTool.GetDefaultCoordinateInterval();
                }
                //寻找最大、最小的值
                List<int> tempFvYList = new List<int>() { actualCi.FvCi.MaxY, actualCi.FvCi.MinY, referenceCi.FvCi.MaxY, referenceCi.FvCi.MinY };
                // The four Y bounds of each chart from both results. Their max and min give one
                // range that fits the actual and the reference curves.
                List<int> tempVtYList = new List<int>() { actualCi.VtCi.MaxY, actualCi.VtCi.MinY, referenceCi.VtCi.MaxY, referenceCi.VtCi.MinY };
                // The rest of the interval, such as X settings and GapY, comes from the locally
                // stored configuration. Only the Y bounds are overwritten below.
                _ci = LocalFileManagerTool.ReadCoordinateInterval();
                // Example: VT bounds 6/0 (actual) and 5/-1 (reference) give MaxY 6 and MinY -1
                // before the symmetry step below.
                _ci.VtCi.MaxY = tempVtYList.Max();
                _ci.VtCi.MinY = tempVtYList.Min();
                _ci.FvCi.MaxY = tempFvYList.Max();
                _ci.FvCi.MinY = tempFvYList.Min();

                //最大值、最小值取相对绝对值最大的
                if (_ci.FvCi.MinY != 0)
                {
                    // Makes the FV range symmetric around zero using the larger magnitude.
                    // Example: MaxY 8, MinY -6 gives MinY -8; MaxY 5, MinY -9 gives MaxY 9. When
                    // MinY is 0 the range stays 0..MaxY.
                    if (Math.Abs(_ci.FvCi.MaxY) > Math.Abs(_ci.FvCi.MinY))
                    {
                        _ci.FvCi.MinY = _ci.FvCi.MaxY * -1;
                    }
                    else
                    {
                        _ci.FvCi.MaxY = _ci.FvCi.MinY * -1;
                    }
                }
                if (_ci.VtCi.MinY != 0)
                {
                    // Same symmetry rule for the VT chart. Continuing the example above: 6 and -1
                    // become 6 and -6.
                    if (Math.Abs(_ci.VtCi.MaxY) > Math.Abs(_ci.VtCi.MinY))
                    {
                        _ci.VtCi.MinY = _ci.VtCi.MaxY * -1;
                    }
                    else
                    {
                        _ci.VtCi.MaxY = _ci.VtCi.MinY * -1;
                    }
                }
            }
            else//MVV-VC
            {
                // Any other sheet type (MVV-VC) uses the locally stored interval unchanged.
                _ci = LocalFileManagerTool.ReadCoordinateInterval();
            }
        }

        //控件间隔
        private void InitSpan()
        {
            // Button fonts go from the designer's 12 pt to 10.5 pt. The Load handler repeats this.
            btn_paint.Font = ResourceCulture.GetFont(10.5f);
            btn_save.Font = ResourceCulture.GetFont(10.5f);

            //放大比例
            _rate = 1.4f;

            // Extra pixel margin added to every chart canvas so the axis titles and labels fit.
            int xSpan = 20;
            //转换为280的宽高
            _vt280Width = (int)(243.80f * _rate);
            _vt280Height = (int)(161.00f * _rate);
            // Example: 243.80 × 1.4 = 341.32, truncated to 341, plus 20 × 2 × 7 = 280, gives width
            // 621. The height is (int)(161 × 1.4) = 225, plus 200, giving 425.
            _vt280Width += xSpan * 2 * 7;
            _vt280Height += xSpan * 10;
            // Example: (int)(208.25 × 1.4) = 291, plus 200, gives width 491. (int)(184.45 × 1.4) =
            // 258, plus 180, gives height 438.
            _fv280Width = (int)(208.25f * _rate);
            _fv280Height = (int)(184.45f * _rate);
            _fv280Width += xSpan * 10;
            _fv280Height += xSpan * 9;

            // Example: 280 × 1.4 = 392, plus 280, gives 672. (int)(188 × 1.4) = 263, plus 200,
            // gives 463.
            _vt680Width = (int)(280f * _rate);
            _vt680Height = (int)(188f * _rate);
            _vt680Width += xSpan * 2 * 7;
            _vt680Height += xSpan * 10;
            // Example: 210 × 1.4 = 294, plus 220, gives 514. (int)(249.2 × 1.4) = 348, plus 260,
            // gives 608.
            _fv680Width = (int)(210d * _rate);
            _fv680Height = (int)(249.2 * _rate);
            _fv680Width += xSpan * 11;
            _fv680Height += xSpan * 13;

            // Example: the canvas is (int)(194.4 × 1.4) + 160 = 432 by (int)(189 × 1.4) + 160 =
            // 424. The origin is 24 + 20 = 44, 13 + 20 = 33, and each cell is 39 + 20 = 59 pixels.
            // Six cells span 354 pixels, so the grid ends at x = 398, inside the canvas.
            _vcVt680Width = (int)(194.4 * _rate);
            _vcVt680Height = (int)(189 * _rate);
            _vcVt680X = (int)(17.55 * _rate);
            _vcVt680Y = (int)(9.45 * _rate);
            _vcVt680xSpan = (int)(28.35 * _rate);
            _vcVt680ySpan = (int)(28.35 * _rate);
            _vcVt680X += xSpan;
            _vcVt680Y += xSpan;
            _vcVt680xSpan += xSpan;
            _vcVt680ySpan += xSpan;
            _vcVt680Width += xSpan * 8;
            _vcVt680Height += xSpan * 8;

            // Scales fonts and pens by the same proportion as the added margin: 49.4 / 29.4 ≈
            // 1.68.
            _fontRate = (29.4f + xSpan) / 29.4f;
        }

        /// <summary>
        /// Turns a z-score record into three gauge values. Each string is multiplied by 0.001 and
        /// clamped to [-5, 3]; a string that does not parse yields 6, and a null record sets all
        /// three to 6. Because 6 lies outside [-5, 3], GraphicsMeterIconToZcoreChart draws no
        /// marker for it.
        /// </summary>
        private void GetData(ref double fvcZ, ref double fev1Z, ref double fev1per, FvcPfmRecordAPIModel zscore)
        {
            Func<string, double> func = (dataStr) =>
            {
                double rate = 6;
                double outDouble;
                if(double.TryParse(dataStr, out outDouble))
                {
                    // Examples: "-1234" gives -1.234, "4500" gives 4.5 clamped to 3, and "-7000"
                    // gives -7 clamped to -5.
                    rate = double.Parse(dataStr) * 0.001;
                    if (rate > 3)
                    {
                        rate = 3;
                    }
                    else if (rate < -5)
                    {
                        rate = -5;
                    }
                }
                
                return rate;
            };
            // A missing record reuses the out-of-range value 6, so its gauges stay empty rather
            // than showing zero.
            if (zscore != null)
            {
                fvcZ = func(zscore.Fvc);
                fev1Z = func(zscore.Fev1);
                fev1per = func(zscore.Fev1per);
            }
            else
            {
                fvcZ = 6;
                fev1Z = 6;
                fev1per = 6;
            }
        }

        /// <summary>
        /// Writes beforeZscore.png from the actual result and afterZscore.png from the reference
        /// result. The afterZscore image is first written without markers so that it exists even
        /// when there is no reference.
        /// </summary>
        private void ReloadZscoreChart()
        {
            //初始化Zscore
            InitZscoreChart();
            InspectionSheetAPIModel.FvcInspectionResultAPIModel actualResults = null;   //实测
            InspectionSheetAPIModel.FvcInspectionResultAPIModel referenceResults = null;  //参考
            // Fills the current and reference FVC results. A null reference skips the second chart
            // below.
            PfmRecordTool.RefInspectionSheetFvcResult(_inspectionSheet, ref actualResults, ref referenceResults);
            PredictedPfmAPIModel predictedPfmRecord = _inspectionSheet.PredictedPfmRecord;

            double fvcZ = 6;
            double fev1Z = 6;
            double fev1per = 6;
            // Defaults to algorithm type 1. A predicted record with AlgorithmType 0 defers to the
            // locally configured FVC prediction type.
            int predType = 1;
            if (predictedPfmRecord != null)
            {
                predType = predictedPfmRecord.AlgorithmType;
                if(predType == 0)
                {
                    predType = LocalFileManagerTool.ReadFvcPredicatePfmType();
                }
            }
            FvcPfmRecordAPIModel actualPfm = PfmRecordTool.FvcResultToPfmRecord(actualResults);
            // A z-score attached to the result is used first. Otherwise one is computed from the
            // predicted record and the patient data. Sex must parse as int and Height and Weight
            // as double there, because int.Parse and double.Parse throw on other text.
            FvcPfmRecordAPIModel zscore = PredictedPfmManager.GetInstance().GetZscorePfm(actualResults);
            if(zscore==null)
            {
                zscore = PredictedPfmManager.GetInstance().GetZscorePfm(actualPfm, predictedPfmRecord,
                int.Parse(_inspectionSheet.Sex), ToolManager.GetMoreAccurateAge(_inspectionSheet.Birth, _inspectionSheet.InspectionTime), double.Parse(_inspectionSheet.Height),
                    double.Parse(_inspectionSheet.Weight), predType,_inspectionSheet.Ethnicity);
            }
            // Overwrites all three values, so nothing from the defaults above leaks into the
            // chart.
            GetData(ref fvcZ, ref fev1Z, ref fev1per, zscore);
            GraphicsZcoreChart(fvcZ, fev1Z, fev1per,"beforeZscore");

            // Only a sheet with a reference result gets markers on the second chart; otherwise it
            // keeps the blank image from InitZscoreChart.
            if (referenceResults != null)
            {
                FvcPfmRecordAPIModel referencePfm = PfmRecordTool.FvcResultToPfmRecord(referenceResults);
                zscore = PredictedPfmManager.GetInstance().GetZscorePfm(referenceResults);
                if (zscore == null)
                {
                    zscore = PredictedPfmManager.GetInstance().GetZscorePfm(referencePfm, predictedPfmRecord,
                        int.Parse(_inspectionSheet.Sex), ToolManager.GetMoreAccurateAge(_inspectionSheet.Birth, _inspectionSheet.InspectionTime), double.Parse(_inspectionSheet.Height),
                        double.Parse(_inspectionSheet.Weight), predType,_inspectionSheet.Ethnicity);

                }
             
                // Reuses the same variables; GetData assigns every one, so the before values do
                // not carry over.
                GetData(ref fvcZ, ref fev1Z,ref fev1per, zscore);
                GraphicsZcoreChart(fvcZ, fev1Z, fev1per,"afterZscore");
            }
        }

        /// <summary>
        /// Draws the Renmefen legend and curve images. It resets _rate and _fontRate to 1, so
        /// InitSpan's enlargement does not apply. dataList needs at least two dictionaries;
        /// GetDataDicsList always returns exactly two.
        /// </summary>
        private void DrawRenmefenImage(List<Dictionary<int, FvcPfmRecordAPIModel>> dataList)
        {
            _fontRate = 1;
            _rate = 1;
            int logoWidth = (int)(_rate * 505);
            int logoHeight = (int)(_rate * 303);
            //生成logo
            DrawRenmefenLogo(dataList[0], "beforeLogo",(int)(_rate*149),(int)(_rate*149),_rate);
            DrawRenmefenLogo(dataList[1], "afterLogo",(int)(_rate*149),(int)(_rate*149),_rate);

            // Both FV sizes become 303 pixels wide and 505 pixels tall. Both VT sizes become 333 ×
            // 174. These values also replace the standard sizes from InitSpan for anything drawn
            // later on this form.
            _fv280Height = _fv680Height = logoWidth;
            _fv280Width = _fv680Width = logoHeight;
            _vt280Height = _vt680Height = (int)(174f*_rate);
            _vt280Width = _vt680Width = (int)(333 * _rate);

            // The prefixes give beforevtChart.png, beforefvChart.png and so on. A non-empty prefix
            // also skips the vcVtChart image.
            DrawRenmefenCurve(dataList[0], "before");
            DrawRenmefenCurve(dataList[1], "after");
        }

        /// <summary>
        /// Plots one slot dictionary. The curve order follows the sorted slot numbers, each colour
        /// comes from PfmRecordTool.Colors at that slot, and the optimum curve is appended in
        /// black. The method replaces the shared _pfmRecordList and _colors, so the second call
        /// discards what the first one set.
        /// </summary>
        private void DrawRenmefenCurve(Dictionary<int, FvcPfmRecordAPIModel> dataDict, string append)
        {
            //检查项
            if (_inspectionSheet != null && _inspectionSheet.InspectionItemList != null && _inspectionSheet.InspectionItemList.Count > 0)
            {
                int deviceType = 0;
                //是否存在参考值
                if (DetectionClient.GetInstance().SyncExistReference(_inspectionSheet.Id))
                {
                    // Synchronous client calls on the calling thread; the form waits for them.
                    Model.InspectionItem referenceInspectionItem = DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(_inspectionSheet.Id);
                    deviceType = referenceInspectionItem.DeviceType;
                }
                else
                {
                    foreach (InspectionSheetAPIModel.InspectionItemAPIModel item in _inspectionSheet.InspectionItemList)
                    {
                        if (item.DeviceType != 0)
                        {
                            deviceType = item.DeviceType;
                            break;
                        }
                    }
                }
                List<Color> colors = new List<Color>();
                List<FvcPfmRecordAPIModel> pfmRecordList = new List<FvcPfmRecordAPIModel>();
                List<int> order = new List<int>();
                foreach (int index in dataDict.Keys)
                {
                    order.Add(index);
                }
                // Example: keys {4, 0, 2} give curves in the order 0, 2, 4, coloured Colors[0],
                // Colors[2] and Colors[4]. This matches the legend order from DrawRenmefenLogo.
                order.Sort();

                for (int i = 0; i < order.Count; i++)
                {
                    int index = order[i];
                    colors.Add(PfmRecordTool.Colors[index]);
                    pfmRecordList.Add(dataDict[index]);
                }
                this._colors = colors;
                this._pfmRecordList = pfmRecordList;
                //添加最佳曲线
                FvcPfmRecordAPIModel optimuFvm = PfmRecordTool.GetFvcOptimunPfm(_pfmRecordList);
                if (optimuFvm != null)
                {
                    _pfmRecordList.Add(optimuFvm);
                    _colors.Add(Color.Black);
                }
                // The Renmefen path can reach here with _ci unset, for example when
                // ReCalCoordinateInterval found no Type 1 item.
                if (_ci == null)
                {
                    _ci = LocalFileManagerTool.GetDefaultCoordinateInterval();
                }
                string basePath = DetectionClient.GetInstance().PageBasePath + "image/";
                // Passed to the Bitmap constructors so the bitmaps take this graphics' resolution.
                Graphics graphics = CreateGraphics();
                // Device types 0 and 1 use the 280 charts and type 2 uses the 680 charts. Any
                // other value writes no curve images.
                if (deviceType == 1 || deviceType == 0)
                {
                    Draw280CurveImg(graphics, basePath, append, 10.5f);
                }
                else if (deviceType == 2)
                {
                    Draw680CurveImg(graphics, basePath, append, 10.5f);
                }
            }
        }

        /// <summary>
        /// Returns the smallest x among samples whose y is positive, minus span. Example with span
        /// 0.025: x {0, 0.025, 0.05, 0.075} and y {0, 1.2, 3.4, 0} give 0.025 - 0.025 = 0. With no
        /// positive y it returns 0. xValues must be at least as long as yValues.
        /// </summary>
        private float GetFefStart(float[] xValues, float[] yValues, float span = 0.2f)
        {
            List<float> tempArray = new List<float>();
            for (int i = 0; i < yValues.Length; i++)
            {
                float dataFloat = yValues[i];
                if (dataFloat > 0)
                {
                    tempArray.Add(xValues[i]);
                }
            }
            float result = 0f;
            if (tempArray.Count > 0)
            {
                result = tempArray.Min() - span;
            }
            return result;
        }

        /// <summary>
        /// Mirror of GetFefStart: the largest x with positive y, plus span. The same example gives
        /// 0.05 + 0.025 = 0.075. With no positive y it returns 0.
        /// </summary>
        private float GetFefEnd(float[] xValues, float[] yValues, float span = 0.2f)
        {
            List<float> tempArray = new List<float>();
            for (int i = 0; i < yValues.Length; i++)
            {
                float dataFloat = yValues[i];
                if (dataFloat > 0)
                {
                    tempArray.Add(xValues[i]);
                }
            }
            float result = 0f;
            if (tempArray.Count > 0)
            {
                result = tempArray.Max() + span;
            }
            return result;
        }

        /// <summary>
        /// Draws a legend image and saves it as imageName.png. The top row is a black line with a
        /// square and the best-curve title. Below it comes one row per slot, in sorted key order,
        /// with its colour and a triangle, circle or diamond for the first three rows. Rows are 30
        /// × rate pixels apart.
        /// </summary>
        private void DrawRenmefenLogo(Dictionary<int, FvcPfmRecordAPIModel> dataDict, string imageName, int logoWidth, int logoHeight, float rate)
        {
            List<int> order = new List<int>();
            foreach (int index in dataDict.Keys)
            {
                order.Add(index);
            }
            order.Sort();
            string basePath = DetectionClient.GetInstance().PageBasePath + "image/";
            Image curveImg = new Bitmap(logoWidth, logoHeight, this.CreateGraphics());
            Graphics graphics = Graphics.FromImage(curveImg);
            graphics.Clear(Color.White);

            // Example at rate 1 with a 149-pixel image: dataWidth = 149 - 20 - 40 = 89. Each line
            // runs from x 20 to 109, its marker is centred at 64.5 with size 16, and its label
            // starts at x 119.
            int xSpan = (int)(20 * rate);
            int ySpan = (int)(30 * rate);
            int logoXSpace = (int)(40 * rate);//logo最佳区域与图片边距
            int logoSpan = (int)(16 * rate);//logo 宽高
            Font font = ResourceCulture.GetFont(10.5f * rate);
            int dataWidth = logoWidth - xSpan - logoXSpace;
            // An empty dictionary still produces and saves a plain white image.
            if (order.Count > 0)
            {
                Pen pen = new Pen(Color.Black, 2 * rate);
                // The text height is used to centre each label vertically on its line.
                float titleHeight = FormManager.GetInstance().GetStringHeight(ResourceCulture.GetString("reportFormBestTitle"), graphics, font, Int32.MaxValue);

                graphics.DrawLine(pen, new Point(xSpan, ySpan), new Point(dataWidth + xSpan, ySpan));
                graphics.DrawRectangle(pen, new Rectangle((int)(xSpan + dataWidth * 0.5 - logoSpan * 0.5), (int)(ySpan - logoSpan * 0.5), logoSpan, logoSpan));
                //logo图片文字
                graphics.DrawString(ResourceCulture.GetString("reportFormBestTitle"), font, pen.Brush, new PointF(xSpan + dataWidth + 10 * rate, ySpan - titleHeight * 0.5f));

                for (int i = 0; i < order.Count; i++)
                {
                    // Each row first moves down 30 × rate, so the first slot row sits at 60 ×
                    // rate, below the best row at 30 × rate.
                    ySpan += (int)(30 * rate);
                    int index = order[i];
                    Pen tempPen = new Pen(PfmRecordTool.Colors[index], 2 * rate);
                    titleHeight = FormManager.GetInstance().GetStringHeight(index.ToString(), graphics, font, Int32.MaxValue);
                    graphics.DrawLine(tempPen, new Point(xSpan, ySpan), new Point(dataWidth + xSpan, ySpan));
                    // The shapes match the markers Draw680FvCurve and Draw680VtCurve give curves
                    // 0, 1 and 2. Rows from the fourth on get a line and label but no shape.
                    if (i == 0)
                    {
                        Point[] points = new Point[3];
                        Point p1 = new Point((int)(xSpan + dataWidth * 0.5), (int)(ySpan - logoSpan * 0.5));
                        Point p2 = new Point((int)(xSpan + dataWidth * 0.5 - logoSpan * 0.5), (int)(ySpan + logoSpan * 0.5));
                        Point p3 = new Point((int)(xSpan + dataWidth * 0.5 + logoSpan * 0.5), (int)(ySpan + logoSpan * 0.5));
                        points[0] = p1;
                        points[1] = p2;
                        points[2] = p3;
                        graphics.DrawPolygon(tempPen, points);
                    }
                    else if (i == 1)
                    {
                        graphics.DrawEllipse(tempPen, (int)(xSpan + dataWidth * 0.5 - logoSpan * 0.5), (int)(ySpan - logoSpan * 0.5), logoSpan, logoSpan);
                    }
                    else if (i == 2)
                    {
                        Point[] points = new Point[4];
                        Point p1 = new Point((int)(xSpan + dataWidth * 0.5), (int)(ySpan - logoSpan * 0.5));
                        Point p2 = new Point((int)(xSpan + dataWidth * 0.5 - logoSpan * 0.5), ySpan);
                        Point p3 = new Point((int)(xSpan + dataWidth * 0.5 + logoSpan * 0.5), ySpan);
                        Point p4 = new Point((int)(xSpan + dataWidth * 0.5), (int)(ySpan + logoSpan * 0.5));
                        points[0] = p1;
                        points[1] = p2;
                        points[2] = p4;
                        points[3] = p3;
                        graphics.DrawPolygon(tempPen, points);
                    }
                    //logo图片文字
                    graphics.DrawString((index + 1).ToString(), font, tempPen.Brush, new PointF(xSpan + dataWidth + 10 * rate, ySpan - titleHeight * 0.5f));
                }
            }
            graphics.DrawImage(curveImg, 0, 0);
            string imagePath = basePath + imageName + ".png";
            // Overwrites any earlier file with the same name.
            curveImg.Save(imagePath);
            graphics.Dispose();
            curveImg.Dispose();
        }

        /// <summary>
        /// Fills _pfmRecordList, _colors, _vcPfmRecordList and _mvvPfmRecordList from the sheet,
        /// then writes the 280 or 680 chart images. Bronchodilation sheets plot the optimum of each
        /// phase, or the optimum plus the comparison records. Other sheets plot the selected lung
        /// records or their optimum, plus selected or merged VC records. TemplateType 4 returns
        /// before any image is drawn.
        /// </summary>
        private void ReloadLocalCurveImage()
        {
            //检查项
            if (_inspectionSheet != null && _inspectionSheet.InspectionItemList != null && _inspectionSheet.InspectionItemList.Count > 0)
            {
                List<int> typeList = new List<int>();
                int deviceType = 0;
                InspectionItem referenceInspectionItem = null;
                //是否存在参考值
                if (DetectionClient.GetInstance().SyncExistReference(_inspectionSheet.Id))
                {
                    referenceInspectionItem = DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(_inspectionSheet.Id);
                    deviceType = referenceInspectionItem.DeviceType;
                }
                foreach (InspectionSheetAPIModel.InspectionItemAPIModel item in _inspectionSheet.InspectionItemList)
                {
                    typeList.Add(item.Type);
                    if (item.DeviceType != 0)
                    {
                        deviceType = item.DeviceType;
                    }
                }
                //读取报表信息
                InspectionSheetAPIModel.SheetReportInfoVer101 sheetReportInfo = JsonConvert.DeserializeObject<InspectionSheetAPIModel.SheetReportInfoVer101>(_inspectionSheet.ReportInfo ?? "", new JsonSerializerSettings()
                {
                    ContractResolver = new CustormContractResolver(CustormContractResolver.DataType.FromServer)
                });
                //读取报表信息
                InspectionSheetAPIModel.SheetReportInfoVer102 report102 = JsonConvert.DeserializeObject<InspectionSheetAPIModel.SheetReportInfoVer102>(_inspectionSheet.ReportInfo ?? "", new JsonSerializerSettings()
                {
                    ContractResolver = new CustormContractResolver(CustormContractResolver.DataType.FromServer)
                });
                //是否显示最佳曲线
                bool bestCurveShow = false;
                // The best-curve flag is read only when both report versions parse. Version
                // "1.0.1" takes it from the 1.0.1 model and "1.0.2" from the 1.0.2 model; any
                // other version leaves it false.
                if (sheetReportInfo != null && report102!=null)
                {
                    if (sheetReportInfo.Version == "1.0.1")
                    {
                        bestCurveShow = sheetReportInfo.ShowBestCurve ?? false;
                    }
                    else if (sheetReportInfo.Version == "1.0.2")
                    {
                        bestCurveShow = report102.ShowBestCurve ?? false;
                    }
                }
               

                // An existing list is kept and appended to, not cleared.
                if (_pfmRecordList == null)
                {
                    _pfmRecordList = new List<FvcPfmRecordAPIModel>();
                }
                //功能检查
                if (typeList.Contains((int)BasicModule.InspectionType.Bronchodilation))
                {
                    // Direction 1 fills the first-phase records and the comparison records. The
                    // first-phase optimum is always the first curve, drawn in black.
                    List<FvcPfmRecordAPIModel> fvcpfmRecordList = new List<FvcPfmRecordAPIModel>();
                    List<FvcPfmRecordAPIModel> fv_fvcpfmRecordList = new List<FvcPfmRecordAPIModel>();
                    PfmRecordTool.RefInspectionSheetFvcPfmRecordList(_inspectionSheet, fvcpfmRecordList, fv_fvcpfmRecordList, 1);
                    FvcPfmRecordAPIModel optimunFvcPfmRecord = PfmRecordTool.GetFvcOptimunPfm(fvcpfmRecordList);
                    // Template 4 sheets are drawn by the Renmefen path, so this path writes no
                    // chart images for them.
                    if (report102 != null && report102.TemplateType == 4)
                    {
                        return;
                    }
                    else if (bestCurveShow)
                    {
                        // Best-curve mode: two curves, the first-phase optimum in black and the
                        // comparison optimum in the orange colour.
                        this._colors = new List<Color>() { Color.FromArgb(0, 0, 0), CommonColor.AdjuvantColorWithBreathOrange };
                        FvcPfmRecordAPIModel comparisionOptimunPfmRecord = PfmRecordTool.GetFvcOptimunPfm(fv_fvcpfmRecordList);
                        if (optimunFvcPfmRecord != null)
                        {
                            _pfmRecordList.Add(optimunFvcPfmRecord);
                        }
                        if (comparisionOptimunPfmRecord != null)
                        {
                            _pfmRecordList.Add(comparisionOptimunPfmRecord);
                        }
                    }
                    else
                    {
                        // Full mode: the black optimum followed by every comparison record. Three
                        // colours are available for them; a fifth or later curve is drawn white.
                        this._colors = new List<Color>() { Color.FromArgb(0, 0, 0), CommonColor.AdjuvantColorWithBreathDarkGreen, CommonColor.AdjuvantColorWithBreathOrange, CommonColor.AdjuvantColorWithBreathBlue };
                        if (optimunFvcPfmRecord != null)
                        {
                            _pfmRecordList.Add(optimunFvcPfmRecord);
                        }
                        fv_fvcpfmRecordList.ForEach((pfm) =>
                        {
                            _pfmRecordList.Add(pfm);
                        });
                    }
                }
                else
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel item = null;
                    //添加参考颜色组
                    if (bestCurveShow)
                    {
                        // Without a bronchodilation item the colour lists start with the
                        // comparison colours, and curve i takes entry i.
                        this._colors = new List<Color>() { CommonColor.AdjuvantColorWithBreathOrange };
                    }
                    else
                    {
                        this._colors = new List<Color>() { CommonColor.AdjuvantColorWithBreathDarkGreen, CommonColor.AdjuvantColorWithBreathOrange, CommonColor.AdjuvantColorWithBreathBlue };
                    }

                    if (typeList.Contains((int)BasicModule.InspectionType.Lung))
                    {
                        // Takes the lung item's records that are marked IsSelect == 1.
                        item = PfmRecordTool.GetLungInspectionItem(_inspectionSheet, (int)BasicModule.InspectionType.Lung);
                        if (item != null)
                        {
                            List<FvcPfmRecordAPIModel> recordList = item.FvcPfmRecordList;
                            if (recordList != null)
                            {
                                List<FvcPfmRecordAPIModel> selectedList = new List<FvcPfmRecordAPIModel>();
                                for (int i = 0; i < recordList.Count; i++)
                                {
                                    FvcPfmRecordAPIModel temp = recordList[i];
                                    if (temp.IsSelect == 1 && _pfmRecordList.Count < _colors.Count)
                                    {
                                        selectedList.Add(temp);
                                    }
                                }
                                // Best-curve mode plots one optimum computed from the selected
                                // records; otherwise each selected record becomes its own curve.
                                if (bestCurveShow)
                                {
                                    FvcPfmRecordAPIModel optimuFvcPfm = PfmRecordTool.GetFvcOptimunPfm(selectedList);
                                    if (optimuFvcPfm != null)
                                    {
                                        _pfmRecordList.Add(optimuFvcPfm);
                                    }
                                }
                                else
                                {
                                    selectedList.ForEach((temp) =>
                                    {
                                        _pfmRecordList.Add(temp);
                                    });
                                }
                            }
                        }
                    }
                    if (typeList.Contains((int)BasicModule.InspectionType.MVV))
                    {
                        item = null;
                        item = PfmRecordTool.GetLungInspectionItem(_inspectionSheet, (int)BasicModule.InspectionType.MVV);
                        if (item != null)
                        {
                            List<MvvRawPfmRecordAPIModel> recordList = item.MvvPfmRecordList;
                            if (recordList != null)
                            {
                                // Only selected MVV records are collected.
                                recordList.ForEach((temp) =>
                                {
                                    if (temp.IsSelect == 1)
                                    {
                                        if (_mvvPfmRecordList == null)
                                        {
                                            _mvvPfmRecordList = new List<MvvRawPfmRecordAPIModel>();
                                        }
                                        _mvvPfmRecordList.Add(temp);
                                    }
                                });

                            }
                        }
                    }
                    if (typeList.Contains((int)BasicModule.InspectionType.VC))
                    {
                        item = null;
                        item = PfmRecordTool.GetLungInspectionItem(_inspectionSheet, (int)BasicModule.InspectionType.VC);
                        if (item != null)
                        {
                            List<VcRawPfmRecordAPIModel> vcPfmRecordList = item.VcPfmRecordList;
                            // VC selection works like the lung records: IsSelect == 1 only.
                            List<VcRawPfmRecordAPIModel> selectedList = new List<VcRawPfmRecordAPIModel>();
                            if (vcPfmRecordList != null)
                            {
                                vcPfmRecordList.ForEach((temp) =>
                                {
                                    if (temp.IsSelect == 1)
                                    {
                                        selectedList.Add(temp);
                                    }
                                });
                            }
                            if (_vcPfmRecordList == null)
                            {
                                _vcPfmRecordList = new List<VcRawPfmRecordAPIModel>();
                            }
                            if (bestCurveShow)
                            {
                                // Best-curve mode adds one entry built from the VC result. When
                                // its Vc equals the selected optimum's Vc, it takes the optimum's
                                // raw T, F and V arrays and its VT curve and is marked selected,
                                // so Paint680vcVt plots that trace. Otherwise the entry is added
                                // with its own fields.
                                VcRawPfmRecordAPIModel actualTemp = PfmRecordTool.VcResultToPfmRecord(item.VcInspectionResult);//实测数据
                                VcRawPfmRecordAPIModel bestTemp = PfmRecordTool.GetVcOptimunPfm(selectedList);//最佳数据
                                //实测的VC和最佳的VC一致
                                if (bestTemp != null && actualTemp != null && bestTemp.Vc == actualTemp.Vc)
                                {
                                    actualTemp.IsSelect = 1;
                                    actualTemp.RawTValue = bestTemp.RawTValue;
                                    actualTemp.RawFValue = bestTemp.RawFValue;
                                    actualTemp.RawVValue = bestTemp.RawVValue;
                                    actualTemp.VtCurve = bestTemp.VtCurve;
                                }
                                _vcPfmRecordList.Add(actualTemp);
                            }
                            else
                            {
                                selectedList.ForEach((temp) =>
                                {
                                    _vcPfmRecordList.Add(temp);
                                });
                            }
                        }
                    }
                }
                // Falls back to the default interval when ReCalCoordinateInterval left it unset.
                if (_ci == null)
                {
                    _ci = LocalFileManagerTool.GetDefaultCoordinateInterval();
                }
                string basePath = DetectionClient.GetInstance().PageBasePath + "image/";
                Graphics graphics = CreateGraphics();
                // Same device rule as in DrawRenmefenCurve, but without a prefix, so the files are
                // vtChart, fvChart and vcVtChart.
                if (deviceType == 1 || deviceType == 0)
                {
                    Draw280CurveImg(graphics, basePath);
                }
                else if (deviceType == 2)
                {
                    Draw680CurveImg(graphics, basePath);
                }

            }
        }

        /// <summary>
        /// Builds the two slot dictionaries for the Renmefen report. Each record in a first list is
        /// placed at its position in the matching second list, so its slot number is its position
        /// there. Index 0 pairs the first lists of directions 1 and -1; index 1 pairs their second
        /// lists.
        /// </summary>
        private List<Dictionary<int, FvcPfmRecordAPIModel>> GetDataDicsList(InspectionSheetAPIModel insepectionSheet)
        {
            //功能检查数据
            List<FvcPfmRecordAPIModel> actualSelectedPfmRecord = new List<FvcPfmRecordAPIModel>();
            List<FvcPfmRecordAPIModel> actualPfmRecord = new List<FvcPfmRecordAPIModel>();
            PfmRecordTool.RefInspectionSheetFvcPfmRecordList(insepectionSheet, actualSelectedPfmRecord, actualPfmRecord, 1);

            List<FvcPfmRecordAPIModel> referenceSelectedPfmRecord = new List<FvcPfmRecordAPIModel>();
            List<FvcPfmRecordAPIModel> referencePfmRecord = new List<FvcPfmRecordAPIModel>();
            PfmRecordTool.RefInspectionSheetFvcPfmRecordList(insepectionSheet, referenceSelectedPfmRecord, referencePfmRecord, -1);


            List<Dictionary<int, FvcPfmRecordAPIModel>> dataDicsList = new List<Dictionary<int, FvcPfmRecordAPIModel>>();

            // Positions 0–9 are used as keys directly. A match at position 10 or later takes the
            // lowest free key from 0–9. Example: records found at positions 2 and 12 get keys 2
            // and 0. A record with no Id match gets no key.
            Func<List<FvcPfmRecordAPIModel>, List<FvcPfmRecordAPIModel>, Dictionary<int, FvcPfmRecordAPIModel>> func = (selectedList, alllList) =>
            {
                Dictionary<int, FvcPfmRecordAPIModel> resultDic = new Dictionary<int, FvcPfmRecordAPIModel>();

                //选择的
                for (int i = 0; i < selectedList.Count; i++)
                {
                    FvcPfmRecordAPIModel temp = selectedList[i];
                    //从所有的测试数据中找到该数据
                    for (int j = 0; j < alllList.Count; j++)
                    {
                        // Once three keys exist, every remaining search stops at once, so each
                        // dictionary holds at most three records.
                        if (resultDic.Keys.Count == 3)
                        {
                            break;
                        }

                        FvcPfmRecordAPIModel record = alllList[j];
                        if (record.Id == temp.Id)
                        {
                            //出现比FvcJpg数量大的值（在循环次数大于10时），则进行补全
                            if (j < 10)
                            {
                                // Two records matching the same position share a key, and the
                                // later one replaces the earlier.
                                resultDic[j] = temp;
                                break;
                            }
                            else
                            {
                                bool flag = false;
                                for (int k = 0; k < 10; k++)
                                {
                                    if (!resultDic.Keys.Contains(k))
                                    {
                                        resultDic[k] = temp;
                                        flag = true;
                                        break;
                                    }
                                }
                                if (flag)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                return resultDic;
            };

            dataDicsList.Add(func(actualSelectedPfmRecord, referenceSelectedPfmRecord));
            dataDicsList.Add(func(actualPfmRecord, referencePfmRecord));

            return dataDicsList;
        }
        //初始化zScores图表

        private void InitZscoreChart()
        {
            // Writes both gauge images with the out-of-range value 6, so they exist without
            // markers until real scores are drawn.
            GraphicsZcoreChart(6, 6, 6, "beforeZscore");
            GraphicsZcoreChart(6, 6, 6, "afterZscore");
        }

        /// <summary>
        /// Copies the language-specific gauge background, draws up to three markers on rows 0, 1
        /// and 2 (FVC, FEV1, FEV1 ratio), and saves the result as imageName.png. The background
        /// must exist in the image folder.
        /// </summary>
        private void GraphicsZcoreChart(double fvcZ, double fev1Z, double fev1perZ, string imageName)
        {
            string basePath = DetectionClient.GetInstance().PageBasePath + "image/";
            string chartName = "";
            if (ResourceCulture.language == ResourceCulture.Language.English)
            {
                chartName = "ZscoreChart_en.png";
            }
            else
            {
                chartName = "ZscoreChart.png";
            }

            // Output goes to a different file name, so the background template is never
            // overwritten.
            Image curveImg = new Bitmap(basePath + chartName);
            Graphics graphics = Graphics.FromImage(curveImg);
            GraphicsMeterIconToZcoreChart(graphics, fvcZ, 0);
            GraphicsMeterIconToZcoreChart(graphics, fev1Z, 1);
            GraphicsMeterIconToZcoreChart(graphics, fev1perZ, 2);
            graphics.DrawImage(curveImg, 0, 0);
            //背景图片
            string imagePath = basePath + imageName + ".png";
            curveImg.Save(imagePath);
            graphics.Dispose();
            curveImg.Dispose();
        }

        //绘制参考标志
        private void GraphicsMeterIconToZcoreChart(Graphics graphics, double zscore, int type)
        {
            // Values outside [-5, 3], including the 6 used for missing data, draw nothing on that
            // row.
            if (zscore > 3 || zscore < -5)
            {
                return;
            }
            string basePath = DetectionClient.GetInstance().PageBasePath + "image/";
            Image meterIcon = new Bitmap(basePath + "MeterIcon.png");
            double limitSpan = 101;
            // Each z unit is 101 pixels and z = -5 sits at x 133. Example: z = 0 centres the icon
            // at 133 + 505 = 638, and z = 3 centres it at 941.
            double markX = 133 + limitSpan * 5 - meterIcon.Size.Width * 0.5 + zscore * limitSpan;
            // The icon is centred in a 30-pixel band starting at y 31, and each further row sits
            // 40 pixels lower.
            double markY = 31 + (30 - meterIcon.Size.Height) * 0.5 + type * 40;
            graphics.DrawImage(meterIcon, new Point((int)markX, (int)markY));
        }

        //加载检查单详情成功
        private void LoadInvestigationRecordSuccess(Object response, Dictionary<string, Object> parames)
        {
            // Runs on the client's callback thread, so the response is posted to the UI thread
            // before any control is touched.
            mSycContext.Post(LoadInvestigationRecordSuccess, response);
        }

        /// <summary>
        /// UI-thread half of a successful load. It closes the loading dialog, which releases the
        /// constructor's ShowDialog. It then repeats the first constructor's sequence, or hides
        /// both buttons when the response is not a sheet.
        /// </summary>
        private void LoadInvestigationRecordSuccess(Object state)
        {
            LoadingForm.Close();
            _inspectionSheet = state as InspectionSheetAPIModel;
            _referencePfmRecordList = DetectionClient.GetInstance().GetReferenceBeforePfmRecordList();
            if (_inspectionSheet != null)
            {
                ReCalCoordinateInterval(_inspectionSheet);
            }
            // Runs even without a sheet, so the button fonts and image sizes are always set.
            InitSpan();
            if (_inspectionSheet == null)
            {
                // Nothing can be printed or saved without a sheet.
                btn_paint.Visible = btn_save.Visible = false;
            }
            else
            {
                _reportInfo102 = JsonConvert.DeserializeObject<InspectionSheetAPIModel.SheetReportInfoVer102>(_inspectionSheet.ReportInfo ?? "", new JsonSerializerSettings()
                {
                    ContractResolver = new CustormContractResolver(CustormContractResolver.DataType.FromServer)
                });

                if (_reportInfo102 != null && _reportInfo102.TemplateType == 4 && _reportInfo102.SheetType == 2)
                {
                    _dataDictList = GetDataDicsList(_inspectionSheet);
                    //生成循环测试图片
                    DrawRenmefenImage(_dataDictList);
                    WebHtmlManager.GetInstance().GenerateRenmefenReportWebBrowser(_inspectionSheet, webBrowser, _dataDictList);
                }
                else
                {
                    ReloadLocalCurveImage();
                    ReloadZscoreChart();
                    WebHtmlManager.GetInstance().GenerateReportWebBrowser(_inspectionSheet, webBrowser);
                }
            }
        }

        //加载检查单详情失败
        private void LoadInvestigationRecordFail(Dictionary<string, Object> parames)
        {
            // A failure without an error code goes through the same UI-thread handler, with a null
            // state.
            mSycContext.Post(LoadInvestigationRecordError, null);
        }

        //加载检查单详情失败
        private void LoadInvestigationRecordError(string errorCode, string errorMg, Dictionary<string, Object> parames)
        {
            // The posted error code is not used by the handler, which only closes the loading
            // dialog.
            mSycContext.Post(LoadInvestigationRecordError, errorCode);
        }

        //加载检查单详情失败
        private void LoadInvestigationRecordError(Object state)
        {
            // Releases the blocked constructor. The form then opens with an empty browser, and the
            // buttons stay visible.
            LoadingForm.Close();
        }

        /// <summary>
        /// Renders the 280 charts into bitmaps and saves them. VT and FV are always written with
        /// the given prefix. vcVtChart.png is written only when the prefix is empty, so the
        /// Renmefen before/after calls do not produce it. The vcVt image uses the shared 680
        /// geometry here too.
        /// </summary>
        private void Draw280CurveImg(Graphics graphics, string basePath, string append = "", float fontSize = 9f)
        {
            //生成vt曲线
            Image vtImg = new Bitmap(_vt280Width, _vt280Height, graphics);
            SymmetryCurveChartView vtChartView = Draw280VtCurve(_pfmRecordList, _vt280Width, _vt280Height, _colors, fontSize);
            // The chart control is never shown; DrawToBitmap paints it straight into the bitmap at
            // full size.
            vtChartView.DrawToBitmap((Bitmap)vtImg, new Rectangle(0, 0, _vt280Width, _vt280Height));
            string vtImgPath = basePath + append + "vtChart.png";
            vtImg.Save(vtImgPath);
            vtImg.Dispose();

            //生成fv曲线
            Image fvImg = new Bitmap(_fv280Width, _fv280Height, graphics);
            SymmetryCurveChartView fvChartView = Draw280FvCurve(_pfmRecordList, _fv280Width, _fv280Height, _colors, fontSize);
            fvChartView.DrawToBitmap((Bitmap)fvImg, new Rectangle(0, 0, _fv280Width, _fv280Height));
            vtImgPath = basePath + append + "fvChart.png";
            fvImg.Save(vtImgPath);
            fvImg.Dispose();

            //生成vcvt曲线
            if (string.IsNullOrEmpty(append))
            {
                // Paint680vcVt draws onto a white canvas and plots the records in
                // _vcPfmRecordList.
                Image vcImg = new Bitmap(_vcVt680Width, _vcVt680Height, graphics);
                Graphics _graphics = Graphics.FromImage(vcImg);
                Paint680vcVt(_graphics, _vcVt680X, _vcVt680Y, _vcVt680xSpan, _vcVt680ySpan, 9f);
                _graphics.DrawImage(vcImg, 0, 0);
                vtImgPath = basePath + "vcVtChart.png";
                vcImg.Save(vtImgPath);
                _graphics.Dispose();
                vcImg.Dispose();
            }
        }

        /// <summary>
        /// Same three-file layout as Draw280CurveImg, but built from the 680 chart builders and
        /// sizes.
        /// </summary>
        private void Draw680CurveImg(Graphics graphics, string basePath, string append = "", float fontSize = 9f)
        {
            //生成vt曲线
            Image vtImg = new Bitmap(_vt680Width, _vt680Height, graphics);
            SymmetryCurveChartView vtChartView = Draw680VtCurve(_pfmRecordList, _vt680Width, _vt680Height, _colors, fontSize);
            vtChartView.DrawToBitmap((Bitmap)vtImg, new Rectangle(0, 0, _vt680Width, _vt680Height));
            string vtImgPath = basePath + append + "vtChart.png";
            vtImg.Save(vtImgPath);
            vtImg.Dispose();

            //生成fv曲线
            Image fvImg = new Bitmap(_fv680Width, _fv680Height, graphics);
            SymmetryCurveChartView fvChartView = Draw680FvCurve(_pfmRecordList, _fv680Width, _fv680Height, _colors, fontSize);
            fvChartView.DrawToBitmap((Bitmap)fvImg, new Rectangle(0, 0, _fv680Width, _fv680Height));
            vtImgPath = basePath + append + "fvChart.png";
            fvImg.Save(vtImgPath);
            fvImg.Dispose();

            //生成vcvt曲线
            if (string.IsNullOrEmpty(append))
            {
                Image vcImg = new Bitmap(_vcVt680Width, _vcVt680Height, graphics);
                Graphics _graphics = Graphics.FromImage(vcImg);
                Paint680vcVt(_graphics, _vcVt680X, _vcVt680Y, _vcVt680xSpan, _vcVt680ySpan, 9f);
                _graphics.DrawImage(vcImg, 0, 0);
                vtImgPath = basePath + "vcVtChart.png";
                vcImg.Save(vtImgPath);
                _graphics.Dispose();
                vcImg.Dispose();
            }
        }

        private void AlertHtmlReportForm_Load(object sender, EventArgs e)
        {
            // Repeats InitSpan's 10.5-point button font, so forms opened by sheet id get it too.
            btn_save.Font = ResourceCulture.GetFont(10.5f);
            btn_paint.Font = ResourceCulture.GetFont(10.5f);
            this.BackColor = Color.White;
            // Mono's WebBrowser has no engine and never raises DocumentCompleted, so the files are
            // generated once the form is up.
            if (Type.GetType("Mono.Runtime") != null)
            {
                // BeginInvoke runs the handler after Load returns. It passes null event args,
                // which the handler never reads.
                BeginInvoke(new Action(() => webBrowser_DocumentCompleted(webBrowser, null)));
            }
        }

        /// <summary>
        /// Saves the report as a PDF through SavePdfToLocal and then shows a success or failure
        /// alert based on its result.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            //本地保存
            string htmlFile = WebHtmlManager.GetInstance().GetHtmlFileName(_inspectionSheet);
            bool flag = AlertHtmlReportForm.SavePdfToLocal(_inspectionSheet, htmlFile);
            AlertBaseOKForm alerForm = new AlertBaseOKForm();
            if (flag)
            {
                alerForm.NormalNoBtnSuccess = ResourceCulture.GetString("reportHtmlFormSavePdfSuccessTitle");
            }
            else
            {
                alerForm.NormalNoBtnError = ResourceCulture.GetString("reportHtmlFormSavePdfFailTitle");
            }
            alerForm.ShowDialog();
        }

        //打印
        private void btn_paint_Click(object sender, EventArgs e)
        {
            try
            {
                // Where print preview throws NotImplementedException, the generated HTML file is
                // opened in a browser instead.
                webBrowser.ShowPrintPreviewDialog();
            }
            catch (NotImplementedException)
            {
                FileTypeConversionManager.GetInstance().OpenInBrowser(WebHtmlManager.GetInstance().GetHtmlFileName(_inspectionSheet));
            }
        }

        /// <summary>
        /// Returns false for a null sheet or an empty HTML path. Otherwise the suggested file name
        /// is the sheet's IdCard, a hyphen, and the report time as twelve digits: two-digit year,
        /// month, day, hour, minute and second.
        /// </summary>
        public static bool SavePdfToLocal(InspectionSheetAPIModel model, string htmlFile)
        {
            if (model == null || string.IsNullOrEmpty(htmlFile))
            {
                return false;
            }
            // FileTypeConversionManager asks where to save, offering this name.
            string fileName = model.IdCard + "-" + ToolManager.ConvertToDateTime(model.ReportTime).ToString("yyMMddHHmmss");
            return FileTypeConversionManager.GetInstance().SavePdfToLocal(fileName, htmlFile);
        }

        /// <summary>
        /// Chart style shared by every curve builder. Fonts, line widths and padding are scaled by
        /// _fontRate. Example with _fontRate ≈ 1.68 and fontSize 9: bold 15.1-point labels, and
        /// padding left 50, top 50, right 117, bottom 33.
        /// </summary>
        private CurveConfig InitCommonConfig(float fontSize)
        {
            CurveConfig config = new CurveConfig();
            config.ColorTitle = Color.Black;
            config.ColorAxis = CommonColor.LineColorWithLightGray;
            config.ColorAxisLabel = Color.Black;
            config.ColorCurve = CommonColor.LineColorWithLightGray;
            config.ColorGrid = CommonColor.LineColorWithLightGray;
            config.FontLabel = ResourceCulture.GetFont(fontSize * _fontRate, FontStyle.Bold);
            config.FontTitle = ResourceCulture.GetFont(fontSize * _fontRate, FontStyle.Bold);
            config.LineWidthAxis = 2 * _fontRate;
            config.LineWidthAxisLabel = 1.5f * _fontRate;
            config.LineWidthCurve = 2 * _fontRate;
            config.LineWidthGrid = 1 * _fontRate;
            config.ChartPadding = new Padding((int)(30 * _fontRate), (int)(30 * _fontRate), (int)(70 * _fontRate), (int)(20 * _fontRate));
            return config;
        }

        /// <summary>
        /// Builds the 280 volume-time chart: Y from 0 to VtCi.MaxY, X from 0. A new Config is
        /// filled only when the view has none. Sample j sits at j × 0.02 for the first 100 samples
        /// and then every 0.04 from 2.0. Example: j = 99 gives 1.98, j = 100 gives 2.0, j = 150
        /// gives 4.0; a value of 350 is plotted at 3.5.
        /// </summary>
        private SymmetryCurveChartView Draw280VtCurve(List<FvcPfmRecordAPIModel> pfmDataList, int width, int height, List<Color> colors, float fontSize = 9f)
        {
            SymmetryCurveChartView vtChartView = new SymmetryCurveChartView(1, true, _ci.VtCi.GapY, 1, 1);
            vtChartView.BackColor = Color.White;
            vtChartView.Size = new Size(width, height);
            int vMax = _ci.VtCi.MaxY;
            if (vtChartView.Config == null)
            {
                CurveConfig config = InitCommonConfig(fontSize);
                config.XAxisTitle = new CurveConfig.AxisTitle() { Text = ResourceCulture.GetString("pulmonaryScreeningFormTimeTitle"), Offset = -22 };
                config.YAxisTitle = new CurveConfig.AxisTitle()
                {
                    Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle"),
                    Offset = 0
                };
                config.XAxisValue = 0;
                config.XAxisRange = new CurveConfig.Range()
                {
                    MinValue = 0,
                };
                config.YAxisValue = 0;
                config.YAxisRange = new CurveConfig.Range()
                {
                    MinValue = 0,
                    MaxValue = vMax
                };
                vtChartView.DefultMaxY = vMax;
                vtChartView.DefultMinY = 0;
                vtChartView.Config = config;
            }
            if (pfmDataList != null)
            {
                List<SymmetryCurveChartView.Curve> addCurves = new List<SymmetryCurveChartView.Curve>();
                for (int i = 0; i < pfmDataList.Count; i++)
                {
                    FvcPfmRecordAPIModel item = pfmDataList[i];
                    int[] valuesInt = ToolManager.JsonToIntList(item.VtCurve);
                    List<float> valueX = new List<float>();
                    List<float> valueY = new List<float>();
                    for (int j = 0; j < valuesInt.Length; j++)
                    {
                        if (j < 100)
                        {
                            valueX.Add(j * 0.02f);
                        }
                        else
                        {
                            valueX.Add((j - 100) * 0.04f + 2f);
                        }

                        valueY.Add(valuesInt[j] * 0.01f);
                    }
                    SymmetryCurveChartView.Curve curve = new SymmetryCurveChartView.Curve();
                    // Curves beyond the colour list are drawn white.
                    Color color = i >= colors.Count ? Color.White : colors[i];

                    curve.Color = color;
                    curve.CurveMarkType = SymmetryCurveChartView.CurveMarkType.CurveMarkTypeNone;
                    curve.xValues = valueX.ToArray();
                    curve.yValues = valueY.ToArray();
                    addCurves.Add(curve);
                }
                vtChartView.Curves = addCurves.ToArray();
            }
            return vtChartView;
        }

        /// <summary>
        /// Builds the 280 flow-volume chart with Y from 0 to FvCi.MaxY. Negative samples are
        /// dropped, and they do not advance X, which steps by 0.04. Example: {120, -5, 300} gives x
        /// {0, 0.04} and y {1.2, 3.0}.
        /// </summary>
        private SymmetryCurveChartView Draw280FvCurve(List<FvcPfmRecordAPIModel> pfmDataList, int width, int height, List<Color> colors, float fontSize = 9f)
        {
            SymmetryCurveChartView fvChartView = new SymmetryCurveChartView(0.5f, true, _ci.FvCi.GapY, 1, 2);
            fvChartView.BackColor = Color.White;
            fvChartView.Size = new Size(width, height);
            int vMax = _ci.FvCi.MaxY;
            if (fvChartView.Config == null)
            {
                CurveConfig config = InitCommonConfig(fontSize);
                config.XAxisTitle = new CurveConfig.AxisTitle() { Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle"), Offset = -22 };
                config.YAxisTitle = new CurveConfig.AxisTitle()
                {
                    Text = ResourceCulture.GetString("pulmonaryScreeningFormFlowTitle"),
                    Offset = 0
                };
                config.XAxisValue = 0;
                config.XAxisRange = new CurveConfig.Range()
                {
                    MinValue = 0,
                };
                config.YAxisValue = 0;
                config.YAxisRange = new CurveConfig.Range()
                {
                    MinValue = 0,
                    MaxValue = vMax
                };
                fvChartView.DefultMaxY = vMax;
                fvChartView.DefultMinY = 0;
                fvChartView.Config = config;
            }
            if (pfmDataList != null)
            {
                List<SymmetryCurveChartView.Curve> addCurves = new List<SymmetryCurveChartView.Curve>();
                for (int i = 0; i < pfmDataList.Count; i++)
                {
                    FvcPfmRecordAPIModel item = pfmDataList[i];
                    int[] valuesInt = ToolManager.JsonToIntList(item.FvCurve);
                    List<float> valueX = new List<float>();
                    List<float> valueY = new List<float>();
                    int noLength = 0;
                    for (int j = 0; j < valuesInt.Length; j++)
                    {
                        float dataFloat = valuesInt[j];
                        if (dataFloat >= 0)
                        {
                            valueX.Add((j - noLength) * 0.04f);
                            valueY.Add(dataFloat * 0.01f);
                        }
                        else
                        {
                            noLength++;
                        }
                    }
                    // Closes the outline on the X axis. Continuing the example, a point (0, 0) is
                    // added in front and a point (0.04, 0) at the end, giving x {0, 0, 0.04, 0.04}
                    // and y {0, 1.2, 3.0, 0}.
                    if (valueY.Count > 0)
                    {
                        if (valueY.First() != 0)
                        {
                            valueY.Insert(0, 0);
                            valueX.Insert(0, 0f);
                        }
                        if (valueY.Last() != 0)
                        {
                            valueY.Add(0);
                            valueX.Add(valueX.Last());
                        }
                    }
                    Color color = i >= colors.Count ? Color.White : colors[i];
                    SymmetryCurveChartView.Curve curve = new SymmetryCurveChartView.Curve();
                    curve.Color = color;
                    curve.CurveMarkType = SymmetryCurveChartView.CurveMarkType.CurveMarkTypeNone;
                    curve.xValues = valueX.ToArray();
                    curve.yValues = valueY.ToArray();
                    addCurves.Add(curve);
                }
                fvChartView.Curves = addCurves.ToArray();
            }
            return fvChartView;
        }

        /// <summary>
        /// Builds the 680 flow-volume chart. Its Y range runs from FvCi.MinY to MaxY, so negative
        /// (inspiratory) flow appears. Source 1 records are padded with zeros first. With
        /// FEF_Report permission it also adds quarter-span, PEF and FEV1 marks, predicted-value
        /// bars on the last curve, and a predicted outline whenever the sheet has a predicted
        /// record.
        /// </summary>
        private SymmetryCurveChartView Draw680FvCurve(List<FvcPfmRecordAPIModel> pfmDataList, int width, int height, List<Color> colors, float fontSize = 9f)
        {
            SymmetryCurveChartView fvChartView = new SymmetryCurveChartView(0.5f, true, _ci.FvCi.GapY, 1, 2);
            fvChartView.BackColor = Color.White;
            fvChartView.Size = new Size(width, height);
            int vMax = _ci.FvCi.MaxY;
            int vMin = _ci.FvCi.MinY;
            if (fvChartView.Config == null)
            {
                CurveConfig config = InitCommonConfig(fontSize);
                config.XAxisTitle = new CurveConfig.AxisTitle() { Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle"), Offset = -22 };
                config.YAxisTitle = new CurveConfig.AxisTitle()
                {
                    Text = ResourceCulture.GetString("pulmonaryScreeningFormFlowTitle"),
                    Offset = 0
                };
                config.XAxisValue = 0;
                config.XAxisRange = new CurveConfig.Range()
                {
                    MinValue = 0,
                };
                config.YAxisValue = 0;
                config.YAxisRange = new CurveConfig.Range()
                {
                    MinValue = vMin,
                    MaxValue = vMax
                };
                fvChartView.DefultMaxY = vMax;
                fvChartView.DefultMinY = vMin;
                fvChartView.Config = config;
            }


            if (pfmDataList != null)
            {
                List<SymmetryCurveChartView.Curve> addCurves = new List<SymmetryCurveChartView.Curve>();
                for (int i = 0; i < pfmDataList.Count; i++)
                {
                    FvcPfmRecordAPIModel item = pfmDataList[i];
                    if (item != null)
                    {
                        int[] values = ToolManager.JsonToIntList(item.FvCurve);
                        List<float> valueX = new List<float>();
                        List<float> valueY = new List<float>();

                        //最佳值特殊处理
                        if (item.Source == 1)
                        {
                            // Source 1 records are scanned for runs of positive samples. A run
                            // ends at a negative sample or at the last sample, and maxEndIndex
                            // keeps the end of the run that set maxLength.
                            int startIndex = 0;
                            int endIndex = 0;
                            int lastState = 0;
                            int maxLength = 0;
                            int maxEndIndex = 0;
                            List<int> tempList = new List<int>();
                            for (int j = 0; j < values.Length; j++)
                            {
                                if (endIndex > startIndex)
                                {
                                    maxLength = (endIndex - startIndex);
                                }
                                int data = values[j];
                                if (data > 0 && lastState == 0)
                                {
                                    startIndex = j;
                                    lastState = 1;
                                }
                                if (lastState == 1)
                                {
                                    if (data < 0 || j == values.Length - 1)
                                    {

                                        endIndex = j;
                                        lastState = 0;
                                        if (endIndex > startIndex)
                                        {
                                            int tempLength = endIndex - startIndex;
                                            if (tempLength > maxLength)
                                            {
                                                maxLength = tempLength;
                                                maxEndIndex = endIndex;
                                            }
                                        }
                                    }
                                }
                                tempList.Add(data);
                            }
                            if (maxLength == 0)
                            {
                                maxLength = values.Length;
                            }
                            // Fvc must parse as an integer here.
                            int fvc = int.Parse(item.Fvc);
                            //FT低是因为间隔为0.025，与检查流程间隔不一致所致，现按照从流速线最后一个点向lastEndIndex插入0
                            int questFvcCount = (int)((fvc * 0.01) / 0.025);
                            int lackCount = questFvcCount - maxLength;
                            if (lackCount > 2)
                            {
                                for (int c = 0; c < lackCount; c++)
                                {
                                    tempList.Insert(maxEndIndex, 0);
                                }
                            }
                            values = tempList.ToArray();
                        }

                        // X is rebuilt at 0.025 per sample. Positive flow moves right and negative
                        // flow moves left, and zero keeps the direction of the last non-zero
                        // sample. Example: {0, 100, 200, 0, -50, -30, 0} gives x 0.025, 0.05,
                        // 0.075, 0.1, 0.075, 0.05, 0.025, so the inspiratory part runs back
                        // towards the start.
                        int noLength = 0;
                        float lastX = 0;
                        for (int j = 0; j < values.Length; j++)
                        {
                            float dataFloat = values[j] * 0.01f;
                            if (dataFloat < 0)
                            {
                                lastX -= 0.025f;
                                noLength = -1;
                            }
                            else if (dataFloat > 0)
                            {
                                lastX += 0.025f;
                                noLength = 1;
                            }
                            else
                            {
                                if (noLength >= 0)
                                {
                                    lastX += 0.025f;
                                }
                                else
                                {
                                    lastX -= 0.025f;
                                }
                            }
                            valueX.Add(lastX);
                            valueY.Add(dataFloat);
                        }
                        //以0为起始点
                        if (valueX.Count > 0)
                        {
                            // Shifts all X values so the smallest becomes 0. In the example above
                            // every X drops by 0.025, giving 0 to 0.075.
                            float minXValue = valueX.Min();
                            for (int c = 0; c < valueX.Count; c++)
                            {
                                float data = valueX[c];
                                data -= minXValue;
                                valueX[c] = data;
                            }
                        }

                        Color color = i >= colors.Count ? Color.White : colors[i];
                        SymmetryCurveChartView.Curve curve = new SymmetryCurveChartView.Curve();
                        curve.Color = color;
                        curve.xValues = valueX.ToArray();
                        curve.yValues = valueY.ToArray();
                        // The marks and overlays below require the FEF_Report permission; without
                        // it the curve is drawn plain.
                        if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.FEF_Report))
                        {
                            //创建fef值
                            float x1 = GetFefStart(valueX.ToArray(), valueY.ToArray(), 0.025f);
                            float x2 = GetFefEnd(valueX.ToArray(), valueY.ToArray(), 0.025f);
                            float xSpan = x2 - x1;

                            List<SymmetryCurveChartView.MarkPoint> markPoints = new List<SymmetryCurveChartView.MarkPoint>();
                            //1/4处记录四个百分比数据
                            for (int j = 1; j < 5; j++)
                            {
                                SymmetryCurveChartView.MarkPoint markPoint = new SymmetryCurveChartView.MarkPoint()
                                {
                                    InCurve = 1,
                                    X = x1 + xSpan * 0.25f * j
                                };
                                markPoints.Add(markPoint);
                            }
                            //极测
                            for (int j = 0; j < valueY.Count; j++)
                            {
                                float x = valueX[j];
                                float y = valueY[j];
                                // Takes the first sample that PfmRecordTool.ClosestX accepts
                                // against the recorded PEF (Pef × 0.01). Pef must parse as an
                                // integer.
                                if (PfmRecordTool.ClosestX(int.Parse(item.Pef) * 0.01f,y, valueY.ToArray()))
                                {
                                    SymmetryCurveChartView.MarkPoint markPoint = new SymmetryCurveChartView.MarkPoint()
                                    {
                                        InCurve = 1,
                                        X = x
                                    };
                                    markPoints.Add(markPoint);
                                    break;
                                }
                            }

                            //标志点——FEV1
                            SymmetryCurveChartView.MarkPoint fev1MarkPoint = new SymmetryCurveChartView.MarkPoint()
                            {
                                InCurve = 0,
                                X = x1 + int.Parse(item.Fev1) * 0.01f
                            };
                            // The FEV1 mark sits at x1 + Fev1 × 0.01, so "250" lands 2.5 to the
                            // right of the curve start. It is the only mark with InCurve 0.
                            markPoints.Add(fev1MarkPoint);

                            curve.MarkValues = markPoints.ToArray();
                            //设置标志符，实测为带边框的图片
                            if (i == pfmDataList.Count - 1)
                            {
                                // The last-index test comes first, so a chart with a single curve
                                // gets the square, not the triangle. Indexes 0, 1 and 2 match the
                                // legend shapes drawn by DrawRenmefenLogo.
                                curve.CurveMarkType = SymmetryCurveChartView.CurveMarkType.CurveMarkTypeSquare;
                            }
                            else if (i == 0)
                            {
                                curve.CurveMarkType = SymmetryCurveChartView.CurveMarkType.CurveMarkTypeTriangle;
                            }
                            else if (i == 1)
                            {
                                curve.CurveMarkType = SymmetryCurveChartView.CurveMarkType.CurveMarkTypeRound;
                            }
                            else if (i == 2)
                            {
                                curve.CurveMarkType = SymmetryCurveChartView.CurveMarkType.CurveMarkTypeDiamond;
                            }
                            // Marker size scales with _rate: 10 pixels in the Renmefen images and
                            // 14 after InitSpan.
                            curve.RectWidth = 10 * _rate;

                            if (i == pfmDataList.Count - 1 && _inspectionSheet.PredictedPfmRecord != null)
                            {
                                // Overlays for the last curve only, when the sheet has a predicted
                                // record. At PEF and at the 25, 50 and 75 percent marks it draws a
                                // vertical bar from the LLN up to the LLN mirrored above the
                                // predicted value, with short ticks at the LLN, the predicted
                                // value and the mirror.
                                Pen straightPen = new Pen(Color.Black, 2 * _rate);
                                Pen markPen = new Pen(Color.Black, 2.5f * _rate);

                                //预计值
                                PredictedPfmAPIModel predictedPfmAPIModel = _inspectionSheet.PredictedPfmRecord;
                                Func<int, float> pefFunc = (data) =>
                                {
                                    float result = data * 0.01f;
                                    return result;
                                };
                                // A missing LLN is taken as 80 percent of the predicted value.
                                // Example: Pef 800 with no LLN gives a predicted 8.0, an LLN of
                                // 6.4 and a bar top of 9.6.
                                Func<int,int?, float> llnFunc = (pred,lln) =>
                                {
                                    float result;
                                    if (lln==null)
                                    {
                                        result = pred * 0.01f*0.8f;
                                    }
                                    else
                                    {
                                        result = lln.Value * 0.01f;
                                    }
                                    return result;
                                };
                                List<float> yValues = new List<float>() { pefFunc(predictedPfmAPIModel.Pef),
                                                        pefFunc( predictedPfmAPIModel.Fef25), 
                                                        pefFunc(predictedPfmAPIModel.Fef50), 
                                                        pefFunc(predictedPfmAPIModel.Fef75)};
                                List<float> yValueMinuss = new List<float>() { llnFunc( predictedPfmAPIModel.Pef,predictedPfmAPIModel.PefLln),
                                                            llnFunc(predictedPfmAPIModel.Fef25,predictedPfmAPIModel.Fef25Lln),
                                                            llnFunc( predictedPfmAPIModel.Fef50,predictedPfmAPIModel.Fef50Lln),
                                                            llnFunc(predictedPfmAPIModel.Fef75,predictedPfmAPIModel.Fef75Lln)};

                                //直线点
                                List<SymmetryCurveChartView.CustomCurveConfig> markPointConfigs = new List<SymmetryCurveChartView.CustomCurveConfig>();
                                List<SymmetryCurveChartView.MarkPoint> markPointsTemp = new List<SymmetryCurveChartView.MarkPoint>();
                                // Reorders the marks so they pair with yValues in the order Pef,
                                // Fef25, Fef50, Fef75. Fef25 is therefore drawn at the first
                                // quarter point of the flow span.
                                markPointsTemp.Add(markPoints[4]);//PEF
                                markPointsTemp.Add(markPoints[0]);//Fef25
                                markPointsTemp.Add(markPoints[1]);//Fef50
                                markPointsTemp.Add(markPoints[2]);//Fef75
                                for (int j = 0; j < yValues.Count; j++)
                                {
                                    SymmetryCurveChartView.MarkPoint point = markPointsTemp[j];
                                    float yVal = yValues[j];
                                    float yLln = yValueMinuss[j];
                                    float[] xValuesMark = new float[] { point.X, point.X };
                                    float[] yValuesMark = new float[] { yVal - yLln + yVal, yLln };
                                    //竖线
                                    SymmetryCurveChartView.CustomCurveConfig customCurveConfigStraightLine = new SymmetryCurveChartView.CustomCurveConfig()
                                    {
                                        xValues = xValuesMark,
                                        yValues = yValuesMark,
                                        DottedPen = straightPen
                                    };
                                    List<float> points = new List<float>() { yLln, yVal, (yVal - yLln) + yVal };
                                    //圆点
                                    for (int k = 0; k < points.Count; k++)
                                    {
                                        // Each tick is a horizontal segment 0.1 wide, centred on
                                        // the mark's X.
                                        float[] xValues = new float[] { point.X - 0.05f, point.X + 0.05f };
                                        float[] yValuesPoint = new float[] { points[k], points[k] };

                                        SymmetryCurveChartView.CustomCurveConfig customCurveConfig = new SymmetryCurveChartView.CustomCurveConfig()
                                        {
                                            xValues = xValues,
                                            yValues = yValuesPoint,
                                            DottedPen = markPen
                                        };
                                        markPointConfigs.Add(customCurveConfig);
                                    }
                                    markPointConfigs.Add(customCurveConfigStraightLine);
                                }

                                // Replaces any earlier custom configs on this new view. The
                                // predicted outline below is then appended to this array.
                                fvChartView.CustomizeCurveConfigs = markPointConfigs.ToArray();
                            }
                        }
                        addCurves.Add(curve);

                    }
                }
                fvChartView.Curves = addCurves.ToArray();
            }

            // Draws the predicted outline whenever the sheet has a predicted record, even without
            // permission or curves. It is a gray triangle from (0, 0) to (Pef × 0.0005, Pef ×
            // 0.01) to (Fvc × 0.01, 0). Example: Pef 800 and Fvc 400 give (0, 0), (0.4, 8.0),
            // (4.0, 0).
            if (_inspectionSheet != null && _inspectionSheet.PredictedPfmRecord != null)
            {
                PredictedPfmAPIModel predictedPfm = _inspectionSheet.PredictedPfmRecord;
                SymmetryCurveChartView.CustomCurveConfig customCurveConfig = new SymmetryCurveChartView.CustomCurveConfig();
                Pen dashedPen = new Pen(CommonColor.TextColorWithBreathDarkGray, 2 * _rate);
                float[] xValuesLine = new float[3];
                float[] yValuesLine = new float[3];
                xValuesLine[0] = 0;
                yValuesLine[0] = 0;

                xValuesLine[1] = predictedPfm.Pef * 0.05f * 0.01f;
                yValuesLine[1] = predictedPfm.Pef * 0.01f;

                xValuesLine[2] = predictedPfm.Fvc * 0.01f;
                yValuesLine[2] = 0;

                customCurveConfig.xValues = xValuesLine;
                customCurveConfig.yValues = yValuesLine;
                customCurveConfig.DottedPen = dashedPen;
                List<SymmetryCurveChartView.CustomCurveConfig> tempConfigs = null;
                if (fvChartView.CustomizeCurveConfigs != null)
                {
                    tempConfigs = fvChartView.CustomizeCurveConfigs.ToList();
                    tempConfigs.Add(customCurveConfig);
                }
                else
                {
                    tempConfigs = new SymmetryCurveChartView.CustomCurveConfig[] { customCurveConfig }.ToList();
                }

                fvChartView.CustomizeCurveConfigs = tempConfigs.ToArray();
            }

            return fvChartView;
        }

        /// <summary>
        /// Walks the flow samples with the same X reconstruction as Draw680FvCurve and records the
        /// X where flow turns positive or stops being positive. It keeps the two adjacent crossings
        /// farthest apart and returns the 25, 50, 75 and 100 percent points between them. With
        /// fewer than two crossings all four values are 0.
        /// </summary>
        private List<float> GetFvIntersectWithXaxis(int[] datas)
        {
            List<float> values = new List<float>();
            // In the code, positive is 0 only before the first non-zero sample. It becomes 1 after
            // a positive sample and -1 after a negative one.
            int positive = 0;//0为正，1为负，-1为0
            float index = 0;//FV0点为起始点的X值
            for (int i = 0; i < datas.Length; i++)
            {
                float data = datas[i] * 0.01f;
                // A leading zero adds the current X when the next non-zero sample is positive,
                // marking where expiration starts.
                if (data == 0 && positive == 0)
                {
                    for (int j = i + 1; j < datas.Length; j++)
                    {
                        if (datas[j] > 0)
                        {
                            values.Add(index);
                            break;
                        }
                        else if (datas[j] < 0)
                        {
                            break;
                        }
                    }
                }

                // A positive sample after negative flow, or a zero or negative sample after
                // positive flow, records the current X as a crossing.
                if (data > 0 && positive == -1)
                {
                    values.Add(index);
                }
                else if (data <= 0 && positive == 1)
                {
                    values.Add(index);
                }

                if (data < 0)
                {
                    index -= 0.025f;
                    positive = -1;
                }
                else if (data > 0)
                {
                    index += 0.025f;
                    positive = 1;
                }
                else
                {
                    if (positive >= 0)
                    {
                        index += 0.025f;
                    }
                    else
                    {
                        index -= 0.025f;
                    }
                }
            }
            float minPoint = 0;
            float maxPoint = 0;
            // Example: crossings {0, 3.0} give 0.75, 1.5, 2.25 and 3.0.
            if (values.Count == 2)
            {
                maxPoint = values.Max();
                minPoint = values.Min();

            }
            else if (values.Count > 2)
            {
                //最大差值
                float maxDiff = 0;
                List<float> tempList = new List<float>();
                // Example: sorted crossings {0, 0.5, 3.0} keep the widest gap, 0.5 to 3.0. With a
                // width of 2.5 this gives 1.125, 1.75, 2.375 and 3.0.
                values.Sort();
                //寻找累计差值最大的
                for (int i = 0; i < values.Count; i++)
                {
                    if ((i + 1) < values.Count)
                    {
                        float diff = Math.Abs(values[i] - values[i + 1]);
                        if (diff > maxDiff)
                        {
                            maxDiff = diff;
                            tempList.Clear();
                            tempList.Add(values[i]);
                            tempList.Add(values[i + 1]);
                        }
                    }
                }
                if (tempList.Count > 0)
                {
                    maxPoint = tempList.Max();
                    minPoint = tempList.Min();
                }
            }
            float wid = maxPoint - minPoint;
            return new List<float>() { minPoint + wid * 0.25f, minPoint + wid * 0.5f, minPoint + wid * 0.75f, minPoint + wid * 1 };
        }

        /// <summary>
        /// Builds the 680 volume-time chart on the same time axis as the 280 version. Source 1
        /// curves are rescaled so their last point matches Fvc. With FEF_Report permission each
        /// curve gets one mark at its last time value and the same marker shapes as the FV chart.
        /// </summary>
        private SymmetryCurveChartView Draw680VtCurve(List<FvcPfmRecordAPIModel> pfmDataList, int width, int height, List<Color> colors, float fontSize = 9f)
        {
            SymmetryCurveChartView vtChartView = new SymmetryCurveChartView(1, true, _ci.VtCi.GapY, 1, 1);
            vtChartView.BackColor = Color.White;
            vtChartView.Size = new Size(width, height);
            int vMax = _ci.VtCi.MaxY;
            if (vtChartView.Config == null)
            {
                CurveConfig config = InitCommonConfig(fontSize);
                config.XAxisTitle = new CurveConfig.AxisTitle() { Text = ResourceCulture.GetString("pulmonaryScreeningFormTimeTitle"), Offset = -22 };
                config.YAxisTitle = new CurveConfig.AxisTitle()
                {
                    Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle"),
                    Offset = 0
                };
                config.XAxisValue = 0;
                config.XAxisRange = new CurveConfig.Range()
                {
                    MinValue = 0,
                };
                config.YAxisValue = 0;
                config.YAxisRange = new CurveConfig.Range()
                {
                    MinValue = 0,
                    MaxValue = vMax
                };
                vtChartView.DefultMaxY = vMax;
                vtChartView.DefultMinY = 0;
                vtChartView.Config = config;
            }
            if (pfmDataList != null)
            {
                List<SymmetryCurveChartView.Curve> addCurves = new List<SymmetryCurveChartView.Curve>();
                for (int i = 0; i < pfmDataList.Count; i++)
                {
                    FvcPfmRecordAPIModel item = pfmDataList[i];
                    if (item != null)
                    {
                        int[] valuesIntTemp = ToolManager.JsonToIntList(item.VtCurve);
                        double rate = 1;
                        //download没有容量值，从VT曲线中获取
                        if (item.Source == 1)
                        {
                            // The last VT sample is compared with Fvc, which must parse as an
                            // integer. A difference above 5 scales every point. Example: Fvc 300
                            // and a last value of 280 give a rate of about 1.071, so 140 becomes
                            // (int)150.0 = 150.
                            int vtLast = valuesIntTemp[valuesIntTemp.Length - 1];
                            if (Math.Abs(vtLast - int.Parse(item.Fvc)) > 5)
                            {
                                rate = int.Parse(item.Fvc) * 1.0 / vtLast;
                            }
                        }
                        List<int> vtIntList = new List<int>();
                        if (rate != 1)
                        {
                            for (int j = 0; j < valuesIntTemp.Length; j++)
                            {
                                vtIntList.Add((int)(valuesIntTemp[j] * rate));
                            }
                        }
                        else
                        {
                            valuesIntTemp.ToList().ForEach((value) =>
                            {
                                vtIntList.Add(value);
                            });
                        }

                        List<float> valueX = new List<float>();
                        List<float> valueY = new List<float>();
                        for (int j = 0; j < vtIntList.Count; j++)
                        {
                            if (j < 100)
                            {
                                valueX.Add(j * 0.02f);
                            }
                            else
                            {
                                valueX.Add((j - 100) * 0.04f + 2f);
                            }
                            valueY.Add(vtIntList[j] * 0.01f);
                        }
                        SymmetryCurveChartView.Curve curve = new SymmetryCurveChartView.Curve();
                        Color color = i >= colors.Count ? Color.White : colors[i];

                        curve.Color = color;
                        curve.CurveMarkType = SymmetryCurveChartView.CurveMarkType.CurveMarkTypeNone;
                        curve.xValues = valueX.ToArray();
                        curve.yValues = valueY.ToArray();
                        if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.FEF_Report))
                        {
                            List<SymmetryCurveChartView.MarkPoint> markPoints = new List<SymmetryCurveChartView.MarkPoint>();
                            SymmetryCurveChartView.MarkPoint maxMarkPoint = new SymmetryCurveChartView.MarkPoint()
                            {
                                InCurve = 1,
                                X = valueX.Max()
                            };
                            markPoints.Add(maxMarkPoint);
                            curve.MarkValues = markPoints.ToArray();
                            //设置标志符
                            if (i == pfmDataList.Count - 1)
                            {
                                curve.CurveMarkType = SymmetryCurveChartView.CurveMarkType.CurveMarkTypeSquare;
                            }
                            else if (i == 0)
                            {
                                curve.CurveMarkType = SymmetryCurveChartView.CurveMarkType.CurveMarkTypeTriangle;
                            }
                            else if (i == 1)
                            {
                                curve.CurveMarkType = SymmetryCurveChartView.CurveMarkType.CurveMarkTypeRound;
                            }
                            else if (i == 2)
                            {
                                curve.CurveMarkType = SymmetryCurveChartView.CurveMarkType.CurveMarkTypeDiamond;
                            }
                            curve.RectWidth = 10 * _rate;
                        }
                        addCurves.Add(curve);

                    }
                }
                vtChartView.Curves = addCurves.ToArray();
            }
            return vtChartView;
        }

        /// <summary>
        /// Draws the VC volume-time grid and curves onto graphics with the top-left cell at (x, y).
        /// There are seven vertical lines labelled 0–60 and seven horizontal lines labelled -6 to
        /// 6. Both zero lines use the heavier pen, and the horizontal zero line is the fourth one,
        /// at y + 3 × ySpan.
        /// </summary>
        private void Paint680vcVt(Graphics graphics, int x, int y, int xSpan, int ySpan, float fontSize = 9f)
        {
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.Clear(Color.White);
            Pen grayPen = new Pen(CommonColor.LineColorWithLightGray, 1 * _fontRate);
            Pen blackPen = new Pen(Color.Black, 1 * _fontRate);
            Pen bluePen = new Pen(CommonColor.LineColorWithLightGray, 2 * _fontRate);

            int _x = 0;
            int _y = 0;
            int[] xValues = new int[7];
            int[] yValues = new int[7];

            int xtemp = 0;
            for (int i = 0; i < xValues.Length; i++)
            {
                xValues[i] = xtemp++ * 10;
            }

            // Builds -6, -4, …, 6. Row i is drawn at y + i × ySpan, but its label is placed at row
            // 6 - i, so -6 appears at the bottom and 6 at the top.
            int ytemp = -8;
            for (int i = 0; i < yValues.Length; i++)
            {
                yValues[i] = ytemp + 2;
                ytemp += 2;
            }
            for (int i = 0; i < xValues.Count(); i++)
            {
                _x = x + i * xSpan;
                Pen tempPen;
                if (i == 0)
                {
                    tempPen = bluePen;
                }
                else
                {
                    tempPen = grayPen;
                }
                // After this loop _x holds the last vertical line, x + 6 × xSpan. After the next
                // loop _y holds the bottom line; the label code below uses both.
                graphics.DrawLine(tempPen, new Point(_x, y), new Point(_x, (yValues.Length - 1) * ySpan + y));
            }
            for (int i = 0; i < yValues.Count(); i++)
            {
                Pen tempPen;
                if (yValues[i] == 0)
                {
                    tempPen = bluePen;
                }
                else
                {
                    tempPen = grayPen;
                }
                _y = y + i * ySpan;
                graphics.DrawLine(tempPen, new Point(x, _y), new Point((xValues.Length - 1) * xSpan + x, _y));
            }
            // Labels use a fixed font family in bold, scaled by _fontRate.
            Font drawFont = new Font("宋体", fontSize * _fontRate, System.Drawing.FontStyle.Bold);
            for (int i = 0; i < xValues.Count(); i++)
            {
                SizeF size = graphics.MeasureString(xValues[i].ToString(), drawFont);
                PointF point = new PointF(x - size.Width * 0.5f + xSpan * i, _y);
                graphics.DrawString(xValues[i].ToString(), drawFont, blackPen.Brush, point);
            }
            int yCount = yValues.Count();
            for (int i = 0; i < yValues.Count(); i++)
            {
                SizeF size = graphics.MeasureString(yValues[i].ToString(), drawFont);
                PointF point = new PointF(x - size.Width, y + (yCount - i - 1) * ySpan - size.Height * 0.5f);
                graphics.DrawString(yValues[i].ToString(), drawFont, blackPen.Brush, point);
            }
            graphics.DrawString(ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle"), drawFont, blackPen.Brush, new PointF(x, 0));
            graphics.DrawString(ResourceCulture.GetString("pulmonaryScreeningFormTimeTitle"), drawFont, blackPen.Brush, new PointF(_x - 40 * _fontRate, _y - 17 * _fontRate));

            if (_vcPfmRecordList != null)
            {
                for (int i = 0; i < _vcPfmRecordList.Count; i++)
                {
                    Color color = i >= _colors.Count ? Color.White : _colors[i];
                    VcRawPfmRecordAPIModel vc = _vcPfmRecordList[i];
                    // Records with IsSelect 0 are skipped, whichever list they came from.
                    if (vc.IsSelect != 0)
                    {
                        short[] TValues = vc.RawTValue;//原始数据
                        short[] FValues = vc.RawFValue;
                        short[] VValues = vc.RawVValue;
                        Pen curvePen = new System.Drawing.Pen(color, 1.5f * _fontRate);

                        Point lastPoint = Point.Empty;
                        // Without raw time data, the stored VT curve is plotted at 12.5 time units
                        // per sample, measured from the zero line at y + 3 × ySpan. Volumes are
                        // negated so larger values plot higher. Example with 59-pixel cells: 1000
                        // time units span one column (label step 10), and a volume of 200 spans
                        // one row (label step 2).
                        if (TValues == null || TValues.Count() == 0)
                        {
                            if (vc.VtCurve != null && vc.VtCurve.Count() > 0)
                            {
                                float time = 0;
                                for (int j = 0; j < vc.VtCurve.Count(); j++)
                                {
                                    int curevV = vc.VtCurve[j];
                                    time += 12.5f;
                                    float curveX = xSpan * time * 0.01f / 10;
                                    float curveY = ySpan * curevV * -0.01f * 1f / 2;
                                    Point currentPoint = new Point((int)curveX + x, (int)curveY + y + ySpan * 3);
                                    if (lastPoint != Point.Empty)
                                    {
                                        graphics.DrawLine(curvePen, currentPoint, lastPoint);
                                    }
                                    lastPoint = currentPoint;
                                }
                            }
                        }
                        else
                        {
                            // Raw data pairs TValues[j] with VValues[j], so VValues must be at
                            // least as long as TValues. The same pixel scale as the VtCurve branch
                            // applies.
                            for (int j = 0; j < TValues.Length; j++)
                            {
                                int time = TValues[j];
                                int curevV = VValues[j];
                                float curveX = xSpan * time * 0.01f / 10;
                                float curveY = ySpan * curevV * 0.01f * 1f / 2;
                                Point currentPoint = new Point((int)curveX + x, (int)curveY + y + ySpan * 3);
                                if (lastPoint != Point.Empty)
                                {
                                    graphics.DrawLine(curvePen, currentPoint, lastPoint);
                                }
                                lastPoint = currentPoint;
                            }
                        }
                    }
                }
            }
        }

        //弹出提示框提示
        private void ShowErrorForm(string content)
        {
            // Shows the error on a background task so the calling handler can return at once.
            // Nothing is shown while another AlertBaseOKForm reports isShow.
            Task task = new Task(() =>
            {
                AlertBaseOKForm alertBaseForm = new AlertBaseOKForm();
                alertBaseForm.NormalError = content;
                alertBaseForm.OKButton.Text = ResourceCulture.GetString("mainFormCloseTitle");
                if (!AlertBaseOKForm.isShow)
                {
                    alertBaseForm.ShowDialog();
                }
            });
            task.Start();
        }

        //本地输出时生成JPG文件
        private void GenerateJpg(object state)
        {
            // Runs on the UI thread through mSycContext.Post, with the output folder as its state.
            // It builds the JPG path, converts the report HTML to PDF (the configured PDF path, or
            // temp.pdf under the page base path when PDF output is off), then converts the PDF to
            // JPG. Every step that fails is logged.
            string basePath = state.ToString();
            //生成jpg文件
            string imgPath = CommonManager.GetInstance().GetFilePath(basePath, _inspectionSheet, ".jpg");
            string pdfPath = "";
            // An empty image path skips both conversions but still runs the counter decrement
            // below.
            if (!string.IsNullOrEmpty(imgPath))
            {
                if (_localConfig.OutputInterface.ReportTypeEnum.HasFlag(BasicModule.ReportType.PDF))
                {
                    pdfPath = CommonManager.GetInstance().GetFilePath(basePath, _inspectionSheet, ".pdf");
                }
                else
                {
                    pdfPath = DetectionClient.GetInstance().PageBasePath + "temp.pdf";
                }
                //生成pdf文件
                string htmlFile = WebHtmlManager.GetInstance().GetHtmlFileName(_inspectionSheet);
                bool flag = FileTypeConversionManager.GetInstance().HtmlConvertToPdf(htmlFile, pdfPath);
                if (flag)
                {
                    //pdf转成jpg
                    string errorMg = "";
                    FileTypeConversionManager.GetInstance().PdfToJpg(pdfPath, imgPath, out errorMg, 2);
                    if (!string.IsNullOrEmpty(errorMg))
                    {
                        ToolManager.WriteLog(errorMg);
                    }

                    //如果是第三方接口（api、webservice），则上传报告
                    else if ((_localConfig.InterfaceName == InterfaceName.InterfaceNameApi && _inspectionSheet.Source == 4)
                        || (_localConfig.InterfaceName == InterfaceName.InterfaceNameWebservice && _inspectionSheet.Source == (int)EnumManager.DataSource.FromCloud))
                    {
                        // The extra count keeps the loading dialog open until one of the upload
                        // callbacks decrements it again.
                        _flag++;
                        UploadThirdData();
                    }
                }
                else
                {
                    ToolManager.WriteLog("生成pdf失败");
                }
            }
            // Balances the increment made before this job was posted.
            _flag--;
            ClosedLoading();
        }

        /// <summary>
        /// Collects the sheet's data for both phases and sends it through
        /// DetectionClient.UploadThirdData. It gathers the selected records, the best-value and
        /// per-record dictionaries, the predicted and LLN dictionaries and the percent-of-predicted
        /// dictionaries. The results arrive asynchronously on the three handlers below.
        /// </summary>
        private void UploadThirdData()
        {

            List<FvcPfmRecordAPIModel> selectedfvcList = null;
            List<MvvRawPfmRecordAPIModel> mvvSelectedList = null;
            List<VcRawPfmRecordAPIModel> vcSelectedlist = null;
            WebHtmlManager.GetInstance().GetAllSelectedPfmData(ref selectedfvcList, ref mvvSelectedList, ref vcSelectedlist, _inspectionSheet);
            List<FvcPfmRecordAPIModel> actualSelectedPfmRecord = new List<FvcPfmRecordAPIModel>();
            List<FvcPfmRecordAPIModel> actualPfmRecord = new List<FvcPfmRecordAPIModel>();
            PfmRecordTool.RefInspectionSheetFvcPfmRecordList(_inspectionSheet, actualSelectedPfmRecord, actualPfmRecord, 1);

            InspectionSheetAPIModel.FvcInspectionResultAPIModel actualResults = null;   //当前实测
            InspectionSheetAPIModel.FvcInspectionResultAPIModel referenceResults = null;  //参考实测

            PfmRecordTool.RefInspectionSheetFvcResult(this._inspectionSheet, ref actualResults, ref referenceResults);

            // VCmax of each phase, taken the same way as for the report page.
            int? beforeVcMax = null;
            int? afterVcMax = null;
            // VCmax for both phases, passed to the best-value and data dictionaries.
            PfmRecordTool.RefVcMax(_inspectionSheet, ref beforeVcMax, ref afterVcMax, 1);
            //最佳值——参考值
            Dictionary<string, string> actualDict = WebHtmlManager.GetInstance().GetBeforeBestDict(_inspectionSheet, beforeVcMax);
            //最佳值—实测
            Dictionary<string, string> afterDict = WebHtmlManager.GetInstance().GetAfterBestDict(_inspectionSheet, referenceResults, afterVcMax);
            //实测那一次全部数据
            List<Dictionary<string, string>> actualValueDicList = WebHtmlManager.GetInstance().GetBeforeDataDictList(actualSelectedPfmRecord, mvvSelectedList, vcSelectedlist, beforeVcMax);
            //参考那一次全部数据
            List<Dictionary<string, string>> referenceValueDicList = WebHtmlManager.GetInstance().GetAfterDataDictList(actualPfmRecord, afterVcMax);
            //预计值
            Dictionary<string, string> preDict = WebHtmlManager.GetInstance().GetPredicatedDict(_inspectionSheet);
            //LLN
            Dictionary<string, string> llnDict = WebHtmlManager.GetInstance().GetLLNDict(_inspectionSheet);

            // tempDict is the after-phase best as a percentage of predicted, and dict is the
            // before-phase best. They are sent below as bestPpreDict in the order before, after.
            Dictionary<string, string> tempDict = WebHtmlManager.GetInstance().GetBestPerPredicateDict(afterDict, preDict);
            Dictionary<string, string> dict = WebHtmlManager.GetInstance().GetBestPerPredicateDict(actualDict, preDict);

            Dictionary<string, Object> parames = new Dictionary<string, object>();
            parames["lln"] = llnDict;
            parames["inspectionSheet"] = _inspectionSheet;
            parames["unitDict"] = PfmRecordTool.GetUnitDict();
            // Each of the keys datasDict, bestDict and bestPpreDict lists the before phase first
            // and the after phase second.
            parames["datasDict"] = new Dictionary<string, List<Dictionary<string, string>>>()
            {
                { "before",actualValueDicList},{"after",referenceValueDicList}
            };
            parames["preDict"] = preDict;
            parames["bestDict"] = new List<Dictionary<string, string>>() { actualDict, afterDict };
            parames["bestPpreDict"] = new List<Dictionary<string, string>>() { dict, tempDict };

            ResponseLister responseLister = new ResponseLister();
            responseLister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(UploadThirdDataSuccess);
            responseLister.ResponseError = new ResponseLister.ResponseErrorHandler(UploadThirdDataError);
            responseLister.ResponseFail = new ResponseLister.ResponseFailHandler(UploadThirdDataFail);
            DetectionClient.GetInstance().UploadThirdData(parames, responseLister);
        }

        /// <summary>
        /// Runs on the client's thread. It records the push result on the sheet before posting the
        /// UI work.
        /// </summary>
        private void UploadThirdDataSuccess(object response, Dictionary<string, Object> parames)
        {
            _inspectionSheet.PushResult = (int)PushResultState.PushSucess;
            mSycContext.Post(UploadThirdDataSuccess, response);
        }

        /// <summary>
        /// UI-thread completion: sets a fixed success title, releases this job's count on the
        /// loading dialog, and reports PushSucess to the listener.
        /// </summary>
        private void UploadThirdDataSuccess(object state)
        {
            Title = "报告详情-上传成功";
            _flag--;
            ClosedLoading();
            if (UploadThirdDataLiser != null)
            {
                UploadThirdDataLiser((int)PushResultState.PushSucess);
            }
        }

        /// <summary>
        /// Stores PushFail and posts the error code, so the UI handler can show the service's own
        /// message.
        /// </summary>
        private void UploadThirdDataError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            _inspectionSheet.PushResult = (int)PushResultState.PushFail;
            mSycContext.Post(UploadThirdDataError, errorCode);
        }

        /// <summary>
        /// Stores ErrorOccurred and posts null, so the UI handler uses its fixed fallback message.
        /// </summary>
        private void UploadThirdDataFail(Dictionary<string, object> parames)
        {
            _inspectionSheet.PushResult = (int)PushResultState.ErrorOccurred;
            mSycContext.Post(UploadThirdDataError, null);
        }

        /// <summary>
        /// UI-thread failure path: releases the job count, reports the stored PushResult to the
        /// listener, sets a fixed failure title and shows an alert.
        /// </summary>
        private void UploadThirdDataError(object state)
        {
            _flag--;
            ClosedLoading();
            if (UploadThirdDataLiser != null)
            {
                UploadThirdDataLiser(_inspectionSheet.PushResult.Value);
            }
            Title = "报告详情-上传失败";
            string serviceError = DetectionClient.GetInstance().GetQueryErrorMg();
            AlertBaseOKForm alertBaseForm = new AlertBaseOKForm();
            // The client's query error text is shown when there is an error code. A null state
            // (the fail path) or an empty message uses the fixed text instead.
            if (state == null || string.IsNullOrEmpty(serviceError))
            {
                serviceError = "报告上传接口失败，请联系信息科";
            }
            alertBaseForm.NormalNoBtnError = serviceError;
            alertBaseForm.ShowDialog();
        }

        /// <summary>
        /// Closes the loading dialog once _flag has returned to exactly 0. BeginInvoke queues the
        /// close on the form's thread, so the export tasks can call this directly.
        /// </summary>
        private void ClosedLoading()
        {
            Action action = null;
            if (_flag == 0)
            {
                if (action == null)
                {
                    action = () =>
                    {
                        LoadingForm.Close();
                    };
                }
                BeginInvoke(action);
            }
        }

        //本地输出时生成EXCEL文件
        private void GenerateExcel(string basePath, out string errorMg)
        {
            // Writes the workbook from the export template. The template must exist, and the sheet
            // needs basic info and a predicted record; otherwise errorMg is set and the method
            // returns before writing. The workbook has a best-value table and three tables of
            // individual FVC, MVV and VC records. When the interface settings match, an upload
            // follows.
            errorMg = "";
            string templatePath = PfmRecordTool.DataBasePath + "数据导出模板.xls";
            if (!File.Exists(templatePath))
            {
                errorMg = "数据导出模板不存在";
                return;
            }
            InspectionSheetAPIModel.SheetBasicInfoAPIModel baseInfo = _inspectionSheet.SheetBasicInfo;
            if (baseInfo == null)
            {
                errorMg = "检查单号：" + _inspectionSheet.SheetNumber + ",检查单基本信息为空";
                return;
            }
            PredictedPfmAPIModel pred = _inspectionSheet.PredictedPfmRecord;
            if (pred == null)
            {
                errorMg = "检查单号：" + _inspectionSheet.SheetNumber + ",检查单预计值为空";
                return;
            }
            // A bronchodilation item's name replaces the label. Otherwise the first item's name is
            // followed by an opening parenthesis and a separator-terminated list of FVC, MVV and
            // VC. For SheetType 1 the trailing separator becomes a closing parenthesis. Example:
            // FVC then VC gives the name with "FVC、VC" in brackets.
            string itemName = "";
            List<int> typeList = new List<int>();
            for (int i = 0; i < _inspectionSheet.InspectionItemList.Count; i++)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel item = _inspectionSheet.InspectionItemList[i];
                if (item.Type == (int)BasicModule.InspectionType.Bronchodilation)
                {
                    itemName = item.Name;
                }
                else
                {
                    if (string.IsNullOrEmpty(itemName))
                    {
                        itemName = item.Name;
                        itemName += "（";
                    }
                    if (item.Type == (int)BasicModule.InspectionType.FVC)
                    {
                        itemName += "FVC、";
                    }
                    else if (item.Type == (int)BasicModule.InspectionType.MVV)
                    {
                        itemName += "MVV、";
                    }
                    else if (item.Type == (int)BasicModule.InspectionType.VC)
                    {
                        itemName += "VC、";
                    }
                }
                typeList.Add(item.Type);
            }
            if (itemName.Length > 2 && _inspectionSheet.SheetType == 1)
            {
                itemName = itemName.Substring(0, itemName.Length - 1) + ")";

            }

            //生成文件结束时间
            string fileTime = ToolManager.ConvertToDateTime(_inspectionSheet.ReportTime).ToString("yyyyMMddHHmmss");
            //生成xls文件
            string excelFile = CommonManager.GetInstance().GetFilePath(basePath, _inspectionSheet, ".xls");
            //复制模板
            File.SetAttributes(templatePath, FileAttributes.Hidden);
            // The template is copied only when no file exists at the target path. An existing
            // workbook at that path is reused and written into.
            FileInfo FI = new FileInfo(templatePath);
            if (!File.Exists(excelFile))
            {
                FI.CopyTo(excelFile);
                File.SetAttributes(excelFile, FileAttributes.Normal);
            }

            DataSet set = new DataSet();
            //最佳值
            DataTable bestDataTable = new DataTable();
            // Seventy columns: column 0 is a running number and 1–69 are the fields GetBestRow
            // fills.
            for (int i = 0; i < 70; i++)
            {
                DataColumn column = new DataColumn();
                bestDataTable.Columns.Add(column);
            }
            int bestCount = 1;
            // Bronchodilation sheets get one best row per item. Other sheets merge every item into
            // one row, because the same row is passed back in each time. In each section the
            // values come from the last item that has that result.
            if (typeList.Contains((int)BasicModule.InspectionType.Bronchodilation))
            {
                for (int i = 0; i < _inspectionSheet.InspectionItemList.Count; i++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel item = _inspectionSheet.InspectionItemList[i];
                    DataRow bestRow = GetBestRow(bestDataTable, _inspectionSheet, itemName, baseInfo, item);
                    bestRow[0] = (bestCount++).ToString();
                    bestDataTable.Rows.Add(bestRow);
                }
            }
            else
            {
                DataRow row = null;
                for (int i = 0; i < _inspectionSheet.InspectionItemList.Count; i++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel item = _inspectionSheet.InspectionItemList[i];
                    row = GetBestRow(bestDataTable, _inspectionSheet, itemName, baseInfo, item, row);
                }
                // Assumes the sheet has at least one item, since the merged row is created by the
                // first GetBestRow call.
                row[0] = (bestCount++).ToString();
                bestDataTable.Rows.Add(row);
            }

            bestDataTable.TableName = ResourceCulture.GetString("workLedgerFormBestTitle");
            set.Tables.Add(bestDataTable);

            //FVC实测
            DataTable fvcActualDataTable = new DataTable();
            DataTable mvvActualDataTable = new DataTable();
            DataTable vcActualDataTable = new DataTable();
            // Column counts match the row builders: 44 for FVC, 27 for MVV and 33 for VC.
            for (int i = 0; i < 44; i++)
            {
                DataColumn column = new DataColumn();
                fvcActualDataTable.Columns.Add(column);
            }
            for (int i = 0; i < 27; i++)
            {
                DataColumn column = new DataColumn();
                mvvActualDataTable.Columns.Add(column);
            }
            for (int i = 0; i < 33; i++)
            {
                DataColumn column = new DataColumn();
                vcActualDataTable.Columns.Add(column);
            }

            int fvcActualCount = 1;
            int mvvActualCount = 1;
            int vcActualCount = 1;
            // Every record of every item gets a row, selected or not. Each table numbers its own
            // rows from 1.
            for (int i = 0; i < _inspectionSheet.InspectionItemList.Count; i++)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel item = _inspectionSheet.InspectionItemList[i];
                if (item.FvcPfmRecordList != null)
                {
                    for (int j = 0; j < item.FvcPfmRecordList.Count; j++)
                    {
                        FvcPfmRecordAPIModel actualRecord = item.FvcPfmRecordList[j];
                        DataRow actualRow = GetFvcActRow(fvcActualDataTable, _inspectionSheet, itemName, baseInfo, item, actualRecord);
                        actualRow[0] = (fvcActualCount++).ToString();
                        fvcActualDataTable.Rows.Add(actualRow);
                    }
                }
                if (item.MvvPfmRecordList != null)
                {
                    for (int j = 0; j < item.MvvPfmRecordList.Count; j++)
                    {
                        MvvRawPfmRecordAPIModel actualRecord = item.MvvPfmRecordList[j];
                        DataRow actualRow = GetMvvActRow(mvvActualDataTable, _inspectionSheet, itemName, baseInfo, item, actualRecord);
                        actualRow[0] = (mvvActualCount++).ToString();
                        mvvActualDataTable.Rows.Add(actualRow);
                    }
                }
                if (item.VcPfmRecordList != null)
                {
                    for (int j = 0; j < item.VcPfmRecordList.Count; j++)
                    {
                        VcRawPfmRecordAPIModel actualRecord = item.VcPfmRecordList[j];
                        DataRow actualRow = GetVcActRow(vcActualDataTable, _inspectionSheet, itemName, baseInfo, item, actualRecord);
                        actualRow[0] = (vcActualCount++).ToString();
                        vcActualDataTable.Rows.Add(actualRow);
                    }
                }
            }
            fvcActualDataTable.TableName = "FVC实测值";
            mvvActualDataTable.TableName = "MVV实测值";
            vcActualDataTable.TableName = "VC实测值";
            set.Tables.Add(fvcActualDataTable);
            set.Tables.Add(mvvActualDataTable);
            set.Tables.Add(vcActualDataTable);
            ImportDataTool.ExportToExcelWithTemplate(set, excelFile, 2);
            //上传第三方数据
            if ((_localConfig.InterfaceName == InterfaceName.InterfaceNameApi && _inspectionSheet.Source == 4)
                        || (_localConfig.InterfaceName == InterfaceName.InterfaceNameWebservice && _inspectionSheet.Source == (int)EnumManager.DataSource.FromCloud))
            {
                // Same interface and Source rule as in GenerateJpg; here it runs after the
                // workbook is written.
                UploadThirdData();
            }
            // The early-error returns above do not reach this decrement.
            _flag--;
            ClosedLoading();
        }

        /// <summary>
        /// Returns "" for null, unparsable or zero input. Otherwise the value is multiplied by rate
        /// and rounded away from zero to num places. A genuine zero therefore appears blank in the
        /// exports.
        /// </summary>
        private string GetValue(object item, string format, double rate, int num)
        {
            if (item == null)
            {
                return "";
            }
            double v1;
            if (double.TryParse(item.ToString(), out v1) && double.Parse(item.ToString()) != 0)
            {
                return (Math.Round((double.Parse(item.ToString()) * rate), num, System.MidpointRounding.AwayFromZero).ToString(format));
            }
            else
            {
                return "";
            }
        }

        private string GetValue0(object item)
        {
            // Example: "1250" × 0.001 = 1.25, rounded to "1.3".
            return GetValue(item, "0.0", 0.001, 1);
        }

        private string GetValue1(object item)
        {
            // Example: "1234" × 0.01 gives "12.34".
            return GetValue(item, "0.00", 0.01, 2);
        }

        private string GetValue2(object item)
        {
            // Example: "85678" × 0.001 = 85.678, giving "85.68".
            return GetValue(item, "0.00", 0.001, 2);
        }

        /// <summary>
        /// Percentage of item2 that item1 represents, to one decimal place. Empty or unparsable
        /// input gives "". Example: "3.20" and "4.00" give "80.0".
        /// </summary>
        private string GetValue3(string item1, string item2)
        {
            if (string.IsNullOrEmpty(item1) || string.IsNullOrEmpty(item2))
            {
                return "";
            }
            double v1;
            double v2;
            if (!double.TryParse(item1, out v1) || !double.TryParse(item2, out v2))
            {
                return "";
            }
            else
            {
                return (Math.Round((v1 * 100 / v2), 1, System.MidpointRounding.AwayFromZero).ToString("0.0"));
            }
        }

        /// <summary>
        /// Fills one best-value row: columns 1–6 for the sheet, 7–14 for the patient, 15–22 for
        /// predicted FVC values, 23–32 for best FVC values, and 33–40 for best as a percentage of
        /// predicted. Columns 41–45 hold the times, result, remark and doctor; 46–54 the MVV group;
        /// and 55–69 the VC group. Column 0 is set by the caller.
        /// </summary>
        private DataRow GetBestRow(DataTable bestDt, InspectionSheetAPIModel model, string itemName, InspectionSheetAPIModel.SheetBasicInfoAPIModel baseInfo, InspectionSheetAPIModel.InspectionItemAPIModel item, DataRow row = null)
        {
            if (row == null)
            {
                row = bestDt.NewRow();
            }
            int i = 1;
            row[i++] = model.SheetNumber;
            row[i++] = baseInfo.NumberType;
            row[i++] = baseInfo.HospitalNumber;
            row[i++] = itemName;
            if (item.Type == (int)BasicModule.InspectionType.Bronchodilation)
            {
                // MedicationState 0 is labelled as before medication; any other value as after.
                row[i++] = item.MedicationState == 0 ? ResourceCulture.GetString("workLedgerFormMedBeforeTitle") : ResourceCulture.GetString("workLedgerFormMedAfterTitle");
            }
            else
            {
                row[i++] = "无";
            }
            if (item.IsReference == 1)
            {
                // A synchronous lookup of the reference sheet for each row that is marked as a
                // reference.
                Model.InspectionSheet referenceModel = DetectionClient.GetInstance().SyncLoadReferenceInspectionSheet(model.Id);
                if (referenceModel != null)
                {
                    row[i++] = referenceModel.SheetNumber;
                }
                else
                {
                    row[i++] = "无";
                }
            }
            else
            {
                row[i++] = "无";
            }

            row[i++] = model.Number;
            row[i++] = model.Name;
            // An IdCard starting with "##" is written as blank.
            row[i++] = model.IdCard.StartsWith("##") ? "" : model.IdCard;
            // Sex "0" is written as the male text; any other value as the female text.
            row[i++] = model.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle");
            row[i++] = ToolManager.ConvertToDateTime(model.Birth).ToString("yyyy/MM/dd");
            row[i++] = model.Age;
            row[i++] = model.Height;
            row[i++] = model.Weight;

            PredictedPfmAPIModel predictedPfmRecord = model.PredictedPfmRecord;
            // PredictedPfmRecord must be non-null; GenerateExcel returns earlier when it is
            // missing.
            string predictedFvc = GetValue1(predictedPfmRecord.Fvc);
            string predictedFev1 = GetValue1(predictedPfmRecord.Fev1);
            string predictedFev1per = GetValue2(predictedPfmRecord.Fev1per);
            string predictedPef = GetValue1(predictedPfmRecord.Pef);
            string predictedMef25 = GetValue1(predictedPfmRecord.Fef25);
            string predictedMef50 = GetValue1(predictedPfmRecord.Fef50);
            string predictedMef75 = GetValue1(predictedPfmRecord.Fef75);
            string predictedMmef = GetValue1(predictedPfmRecord.Mmef);

            row[i++] = predictedFvc;
            row[i++] = predictedFev1;
            row[i++] = predictedFev1per;
            row[i++] = predictedPef;
            row[i++] = predictedMef25;
            row[i++] = predictedMef50;
            row[i++] = predictedMef75;
            row[i++] = predictedMmef;

            //最佳肺功能值
            InspectionSheetAPIModel.FvcInspectionResultAPIModel fvcResult = item.FvcInspectionResult;
            if (fvcResult != null)
            {
                string bestFvc = GetValue1(fvcResult.BestFvc);
                string bestFev1 = GetValue1(fvcResult.BestFev1);
                string bestFev1per = GetValue2(fvcResult.BestFev1per);
                string bestPef = GetValue1((fvcResult.BestPef));
                string bestMef25 = GetValue1(fvcResult.BestFef25);
                string bestMef50 = GetValue1(fvcResult.BestFef50);
                string bestMef75 = GetValue1(fvcResult.BestFef75);
                string bestMmef = GetValue1(fvcResult.BestMmef);
                string bestFet = GetValue2(fvcResult.BestFet);
                string bestEv = GetValue1(fvcResult.BestEv);

                row[i++] = bestFvc;
                row[i++] = bestFev1;
                row[i++] = bestFev1per;
                row[i++] = bestPef;
                row[i++] = bestMef25;
                row[i++] = bestMef50;
                row[i++] = bestMef75;
                row[i++] = bestMmef;
                row[i++] = bestFet;
                row[i++] = bestEv;

                // The ratios use the already rounded strings, so rounding happens before the
                // percentage is taken.
                string bstVsFvc = GetValue3(bestFvc, predictedFvc);
                string bstVsFev1 = GetValue3(bestFev1, predictedFev1);
                string bstVsFev1per = GetValue3(bestFev1per, predictedFev1per);
                string bstVsPef = GetValue3(bestPef, predictedPef);
                string bstVsMef25 = GetValue3(bestMef25, predictedMef25);
                string bstVsMef50 = GetValue3(bestMef50, predictedMef50);
                string bstVsMef75 = GetValue3(bestMef75, predictedMef75);
                string bstVsMmef = GetValue3(bestMmef, predictedMmef);



                row[i++] = bstVsFvc;
                row[i++] = bstVsFev1;
                row[i++] = bstVsFev1per;
                row[i++] = bstVsPef;
                row[i++] = bstVsMef25;
                row[i++] = bstVsMef50;
                row[i++] = bstVsMef75;
                row[i++] = bstVsMmef;
            }
            else
            {
                // Without an FVC result the next field goes to column 41, the same column it
                // reaches after writing all 18 FVC values, so the FVC columns stay blank or keep
                // values from an earlier item.
                i = 41;
            }
            row[i++] = ToolManager.ConvertToDateTime(_inspectionSheet.InspectionTime).ToString("yyyy/MM/dd HH:mm:ss");
            row[i++] = ToolManager.ConvertToDateTime(_inspectionSheet.ReportTime).ToString("yyyy/MM/dd HH:mm:ss");
            row[i++] = _inspectionSheet.Result;
            row[i++] = _inspectionSheet.Remark;
            row[i++] = _inspectionSheet.DoctorName;

            //最佳MVV值（MVV）
            string predictedRr = GetValue(predictedPfmRecord.Rr, "0.0", 0.1, 1);
            // Respiratory rate is scaled by 0.1 ("180" gives "18.0"), and MVV by 0.01 with one
            // decimal.
            string predictedMvvVt = GetValue1(predictedPfmRecord.MvvVt);
            string predictedMvv = GetValue(predictedPfmRecord.Mvv, "0.0", 0.01, 1);
            row[i++] = predictedRr;
            row[i++] = predictedMvvVt;
            row[i++] = predictedMvv;

            InspectionSheetAPIModel.MvvInspectionResultAPIModel mvvResult = item.MvvInspectionResult;
            if (mvvResult != null)
            {
                string bestMvvRr = GetValue(mvvResult.BestRr, "0.0", 0.1, 1);
                string bestMvvVt = GetValue1(mvvResult.BestVt);
                string bestMvv = GetValue(mvvResult.BestMvv, "0.0", 0.01, 1);
                row[i++] = bestMvvRr;
                row[i++] = bestMvvVt;
                row[i++] = bestMvv;
                string bstVsRr = GetValue3(bestMvvRr, predictedRr);
                string bstVsMvvVt = GetValue3(bestMvvVt, predictedMvvVt);
                string bstVsMvv = GetValue3(bestMvv, predictedMvv);
                row[i++] = bstVsRr;
                row[i++] = bstVsMvvVt;
                row[i++] = bstVsMvv;
            }
            else
            {
                // Jumps to column 55, the same column reached after the six MVV result columns.
                i = 55;
            }
            //最佳肺活量值（VC）
            string predictedVc = GetValue1(predictedPfmRecord.Vc);
            // Without a VC result the last ten columns (60–69) stay blank or keep an earlier
            // item's values.
            string predictedVcVt = GetValue1(predictedPfmRecord.VcVt);
            string predictedIrv = GetValue1(predictedPfmRecord.Irv);
            string predictedErv = GetValue1(predictedPfmRecord.Erv);
            string predictedIc = GetValue1(predictedPfmRecord.Ic);
            row[i++] = predictedVc;
            row[i++] = predictedVcVt;
            row[i++] = predictedIrv;
            row[i++] = predictedErv;
            row[i++] = predictedIc;

            InspectionSheetAPIModel.VcInspectionResultAPIModel vcResult = item.VcInspectionResult;
            if (vcResult != null)
            {
                string bestVc = GetValue1(vcResult.BestVc);
                string bestVcVt = GetValue1(vcResult.BestVt);
                string bestIrv = GetValue1(vcResult.BestIrv);
                string bestErv = GetValue1(vcResult.BestErv);
                string bestIc = GetValue1(vcResult.BestIc);
                row[i++] = bestVc;
                row[i++] = bestVcVt;
                row[i++] = bestIrv;
                row[i++] = bestErv;
                row[i++] = bestIc;

                string bstVsVc = GetValue3(bestVc, predictedVc);
                string bstVsVcVt = GetValue3(bestVcVt, predictedVcVt);
                string bstVsIrv = GetValue3(bestIrv, predictedIrv);
                string bstVsErv = GetValue3(bestErv, predictedErv);
                string bstVsIc = GetValue3(bestIc, predictedIc);
                row[i++] = bstVsVc;
                row[i++] = bstVsVcVt;
                row[i++] = bstVsIrv;
                row[i++] = bstVsErv;
                row[i++] = bstVsIc;
            }
            return row;
        }

        /// <summary>
        /// One row per FVC record, with fixed columns. Columns 1–22 follow GetBestRow's layout,
        /// 23–32 hold this record's values, 33–40 the percentages of predicted, 41 the device
        /// serial number, 42 the time and 43 whether the record is selected.
        /// </summary>
        private DataRow GetFvcActRow(DataTable actDt, InspectionSheetAPIModel model, string itemName, InspectionSheetAPIModel.SheetBasicInfoAPIModel baseInfo, InspectionSheetAPIModel.InspectionItemAPIModel item, FvcPfmRecordAPIModel pfmRecord)
        {
            DataRow row = actDt.NewRow();
            row[1] = model.SheetNumber;
            row[2] = baseInfo.NumberType;
            row[3] = baseInfo.HospitalNumber;
            row[4] = itemName;
            if (item.Type == (int)BasicModule.InspectionType.Bronchodilation)
            {
                row[5] = item.MedicationState == 0 ? ResourceCulture.GetString("workLedgerFormMedBeforeTitle") : ResourceCulture.GetString("workLedgerFormMedAfterTitle");
            }
            else
            {
                row[5] = "无";
            }
            if (item.IsReference == 1)
            {
                Model.InspectionSheet referenceModel = DetectionClient.GetInstance().SyncLoadReferenceInspectionSheet(model.Id);
                if (referenceModel != null)
                {
                    row[6] = referenceModel.SheetNumber;
                }
                else
                {
                    row[6] = "无";
                }
            }
            else
            {
                row[6] = "无";
            }

            row[7] = model.Number;
            row[8] = model.Name;
            row[9] = model.IdCard.StartsWith("##") ? "" : model.IdCard;
            row[10] = model.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle");
            row[11] = ToolManager.ConvertToDateTime(model.Birth).ToString("yyyy/MM/dd");
            row[12] = model.Age;
            row[13] = model.Height;
            row[14] = model.Weight;

            PredictedPfmAPIModel predictedPfmRecord = model.PredictedPfmRecord;
            string predictedFvc = GetValue1(predictedPfmRecord.Fvc);
            string predictedFev1 = GetValue1(predictedPfmRecord.Fev1);
            string predictedFev1per = GetValue2(predictedPfmRecord.Fev1per);
            string predictedPef = GetValue1(predictedPfmRecord.Pef);
            string predictedMef25 = GetValue1(predictedPfmRecord.Fef25);
            string predictedMef50 = GetValue1(predictedPfmRecord.Fef50);
            string predictedMef75 = GetValue1(predictedPfmRecord.Fef75);
            string predictedMmef = GetValue1(predictedPfmRecord.Mmef);
            row[15] = predictedFvc;
            row[16] = predictedFev1;
            row[17] = predictedFev1per;
            row[18] = predictedPef;
            row[19] = predictedMef25;
            row[20] = predictedMef50;
            row[21] = predictedMef75;
            row[22] = predictedMmef;

            string bestFvc = GetValue1(pfmRecord.Fvc);
            string bestFev1 = GetValue1(pfmRecord.Fev1);
            string bestFev1per = GetValue2(pfmRecord.Fev1per);
            string bestPef = GetValue1(pfmRecord.Pef);
            string bestMef25 = GetValue1(pfmRecord.Fef25);
            string bestMef50 = GetValue1(pfmRecord.Fef50);
            string bestMef75 = GetValue1(pfmRecord.Fef75);
            string bestMmef = GetValue1(pfmRecord.Mmef);
            // FET and Vexp are converted to strings first and then use the same parsing as the
            // other fields.
            string bestFet = GetValue2(pfmRecord.FET.ToString());
            string bestEv = GetValue1(pfmRecord.Vexp.ToString());

            row[23] = bestFvc;
            row[24] = bestFev1;
            row[25] = bestFev1per;
            row[26] = bestPef;
            row[27] = bestMef25;
            row[28] = bestMef50;
            row[29] = bestMef75;
            row[30] = bestMmef;
            row[31] = bestFet;
            row[32] = bestEv;


            string bstVsFvc = GetValue3(bestFvc, predictedFvc);
            string bstVsFev1 = GetValue3(bestFev1, predictedFev1);
            string bstVsFev1per = GetValue3(bestFev1per, predictedFev1per);
            string bstVsPef = GetValue3(bestPef, predictedPef);
            string bstVsMef25 = GetValue3(bestMef25, predictedMef25);
            string bstVsMef50 = GetValue3(bestMef50, predictedMef50);
            string bstVsMef75 = GetValue3(bestMef75, predictedMef75);
            string bstVsMmef = GetValue3(bestMmef, predictedMmef);

            row[33] = bstVsFvc;
            row[34] = bstVsFev1;
            row[35] = bstVsFev1per;
            row[36] = bstVsPef;
            row[37] = bstVsMef25;
            row[38] = bstVsMef50;
            row[39] = bstVsMef75;
            row[40] = bstVsMmef;
            row[41] = pfmRecord.DeviceSn;
            row[42] = ToolManager.ConvertToDateTime(pfmRecord.Time).ToString("yyyy/MM/dd HH:mm:ss");
            row[43] = pfmRecord.IsSelect == 1 ? ResourceCulture.GetString("workLedgerFormYesTitle") : ResourceCulture.GetString("workLedgerFormNoTitle");
            return row;
        }

        /// <summary>
        /// One row per MVV record. Columns 1–14 match the other tables, 15–17 are predicted, 18–20
        /// actual, 21–23 percentages, and 24–26 device, time and selection, which fills the 27
        /// columns.
        /// </summary>
        private DataRow GetMvvActRow(DataTable actDt, InspectionSheetAPIModel model, string itemName, InspectionSheetAPIModel.SheetBasicInfoAPIModel baseInfo, InspectionSheetAPIModel.InspectionItemAPIModel item, MvvRawPfmRecordAPIModel pfmRecord)
        {
            int i = 1;
            DataRow row = actDt.NewRow();
            row[i++] = model.SheetNumber;
            row[i++] = baseInfo.NumberType;
            row[i++] = baseInfo.HospitalNumber;
            row[i++] = itemName;
            if (item.Type == (int)BasicModule.InspectionType.Bronchodilation)
            {
                row[i++] = item.MedicationState == 0 ? ResourceCulture.GetString("workLedgerFormMedBeforeTitle") : ResourceCulture.GetString("workLedgerFormMedAfterTitle");
            }
            else
            {
                row[i++] = "无";
            }
            if (item.IsReference == 1)
            {
                Model.InspectionSheet referenceModel = DetectionClient.GetInstance().SyncLoadReferenceInspectionSheet(model.Id);
                if (referenceModel != null)
                {
                    row[i++] = referenceModel.SheetNumber;
                }
                else
                {
                    row[i++] = "无";
                }
            }
            else
            {
                row[i++] = "无";
            }

            row[i++] = model.Number;
            row[i++] = model.Name;
            row[i++] = model.IdCard.StartsWith("##") ? "" : model.IdCard;
            row[i++] = model.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle");
            row[i++] = ToolManager.ConvertToDateTime(model.Birth).ToString("yyyy/MM/dd");
            row[i++] = model.Age;
            row[i++] = model.Height;
            row[i++] = model.Weight;

            PredictedPfmAPIModel predictedPfmRecord = model.PredictedPfmRecord;

            string predictedRr = GetValue(predictedPfmRecord.Rr, "0.0", 0.1, 1);
            string predictedMvvVt = GetValue1(predictedPfmRecord.MvvVt);
            string predictedMvv = GetValue(predictedPfmRecord.Mvv, "0.0", 0.01, 1);

            string actualRr = GetValue(pfmRecord.Rr, "0.0", 0.1, 1);
            string actualVt = GetValue1(pfmRecord.Vt);
            string actualMvv = GetValue(pfmRecord.Mvv, "0.0", 0.01, 1);

            row[i++] = predictedRr;
            row[i++] = predictedMvvVt;
            row[i++] = predictedMvv;

            row[i++] = actualRr;
            row[i++] = actualVt;
            row[i++] = actualMvv;

            string bstVsRr = GetValue3(actualRr, predictedRr);
            string bstVsMvvVt = GetValue3(actualVt, predictedMvvVt);
            string bstVsMvv = GetValue3(actualMvv, predictedMvv);

            row[i++] = bstVsRr;
            row[i++] = bstVsMvvVt;
            row[i++] = bstVsMvv;

            row[i++] = pfmRecord.DeviceSn;
            row[i++] = ToolManager.ConvertToDateTime(pfmRecord.Time).ToString("yyyy/MM/dd HH:mm:ss");
            row[i++] = pfmRecord.IsSelect == 1 ? ResourceCulture.GetString("workLedgerFormYesTitle") : ResourceCulture.GetString("workLedgerFormNoTitle");
            return row;
        }

        /// <summary>
        /// One row per VC record: predicted values in 15–19, actual in 20–24, percentages in 25–29,
        /// and device, time and selection in 30–32, which fills the 33 columns.
        /// </summary>
        private DataRow GetVcActRow(DataTable actDt, InspectionSheetAPIModel model, string itemName, InspectionSheetAPIModel.SheetBasicInfoAPIModel baseInfo, InspectionSheetAPIModel.InspectionItemAPIModel item, VcRawPfmRecordAPIModel pfmRecord)
        {
            int i = 1;
            DataRow row = actDt.NewRow();
            row[i++] = model.SheetNumber;
            row[i++] = baseInfo.NumberType;
            row[i++] = baseInfo.HospitalNumber;
            row[i++] = itemName;
            if (item.Type == (int)BasicModule.InspectionType.Bronchodilation)
            {
                row[i++] = item.MedicationState == 0 ? ResourceCulture.GetString("workLedgerFormMedBeforeTitle") : ResourceCulture.GetString("workLedgerFormMedAfterTitle");
            }
            else
            {
                row[i++] = "无";
            }
            if (item.IsReference == 1)
            {
                Model.InspectionSheet referenceModel = DetectionClient.GetInstance().SyncLoadReferenceInspectionSheet(model.Id);
                if (referenceModel != null)
                {
                    row[i++] = referenceModel.SheetNumber;
                }
                else
                {
                    row[i++] = "无";
                }
            }
            else
            {
                row[i++] = "无";
            }

            row[i++] = model.Number;
            row[i++] = model.Name;
            row[i++] = model.IdCard.StartsWith("##") ? "" : model.IdCard;
            row[i++] = model.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle");
            row[i++] = ToolManager.ConvertToDateTime(model.Birth).ToString("yyyy/MM/dd");
            row[i++] = model.Age;
            row[i++] = model.Height;
            row[i++] = model.Weight;

            PredictedPfmAPIModel predictedPfmRecord = model.PredictedPfmRecord;

            string predictedVc = GetValue1(predictedPfmRecord.Vc);
            string predictedVt = GetValue1(predictedPfmRecord.VcVt);
            string predictedIrv = GetValue1(predictedPfmRecord.Irv);
            string predictedErv = GetValue1(predictedPfmRecord.Erv);
            string predictedIc = GetValue1(predictedPfmRecord.Ic);

            string actualVc = GetValue1(pfmRecord.Vc);
            string actualVt = GetValue1(pfmRecord.Vt);
            string actualIrv = GetValue1(pfmRecord.Irv);
            string actualErv = GetValue1(pfmRecord.Erv);
            string actualIc = GetValue1(pfmRecord.Ic);

            row[i++] = predictedVc;
            row[i++] = predictedVt;
            row[i++] = predictedIrv;
            row[i++] = predictedErv;
            row[i++] = predictedIc;

            row[i++] = actualVc;
            row[i++] = actualVt;
            row[i++] = actualIrv;
            row[i++] = actualErv;
            row[i++] = actualIc;

            string bstVsVc = GetValue3(actualVc, predictedVc);
            string bstVsVt = GetValue3(actualVt, predictedVt);
            string bstVsIrv = GetValue3(actualIrv, predictedIrv);
            string bstVsErv = GetValue3(actualErv, predictedErv);
            string bstVsIc = GetValue3(actualIc, predictedIc);

            row[i++] = bstVsVc;
            row[i++] = bstVsVt;
            row[i++] = bstVsIrv;
            row[i++] = bstVsErv;
            row[i++] = bstVsIc;

            row[i++] = pfmRecord.DeviceSn;
            row[i++] = ToolManager.ConvertToDateTime(pfmRecord.Time).ToString("yyyy/MM/dd HH:mm:ss");
            row[i++] = pfmRecord.IsSelect == 1 ? ResourceCulture.GetString("workLedgerFormYesTitle") : ResourceCulture.GetString("workLedgerFormNoTitle");
            return row;
        }

        /// <summary>
        /// Writes the Renmefen workbook as one table of 15 columns and 46 rows. Row 0 holds the
        /// pre-phase headers, rows 1–17 the pre-phase values, row 19 the post-phase headers and
        /// rows 20–36 the post-phase values. Rows 38, 40 and 42–45 hold patient labels, and the
        /// other rows stay blank. Column 0 is the measure name, 1 predicted, 2 best, 3 best versus
        /// predicted, 4–13 per-slot values, and 14 post versus pre.
        /// </summary>
        private void GenerateRenmefenExcel(string basePath, PredictedPfmAPIModel pred)
        {
            //生成xls文件
            string excelFile = CommonManager.GetInstance().GetFilePath(basePath, _inspectionSheet, ".xls");
            DataSet set = new DataSet();
            DataTable actualDataTable = new DataTable();
            for (int i = 0; i < 15; i++)
            {
                DataColumn column = new DataColumn();
                actualDataTable.Columns.Add(column);
            }
            string[] defaultList = new string[] { "", "Pred", "Best-Pre", "Pre%Pred" };
            List<string> column1Datas = new List<string>();
            column1Datas.AddRange(defaultList.ToList());
            for (int i = 1; i < 11; i++)
            {
                column1Datas.Add("Pre" + i);
            }
            List<string> column21Datas = new List<string>();

            // The first header row has already copied these entries, so only the post-phase
            // headers change.
            defaultList[2] = "Best-Post";
            defaultList[3] = "Post%Pred";
            column21Datas.AddRange(defaultList.ToList());
            InspectionSheetAPIModel.FvcInspectionResultAPIModel actualResults = new InspectionSheetAPIModel.FvcInspectionResultAPIModel();   //实测
            InspectionSheetAPIModel.FvcInspectionResultAPIModel referenceResults = new InspectionSheetAPIModel.FvcInspectionResultAPIModel();  //参考
            PfmRecordTool.RefInspectionSheetFvcResult(_inspectionSheet, ref actualResults, ref referenceResults);
            List<FvcPfmRecordAPIModel> actualSelectedPfmRecord = new List<FvcPfmRecordAPIModel>();
            List<FvcPfmRecordAPIModel> actualPfmRecord = new List<FvcPfmRecordAPIModel>();
            // Direction -1 here. The first record of each list supplies the date and time rows of
            // the actual and reference columns.
            PfmRecordTool.RefInspectionSheetFvcPfmRecordList(_inspectionSheet, actualSelectedPfmRecord, actualPfmRecord, -1);
            string actualTime = "";
            string refereneTime = "";
            if (actualSelectedPfmRecord.Count > 0)
            {
                actualTime = actualSelectedPfmRecord[0].Time;
            }
            if (actualPfmRecord.Count > 0)
            {
                refereneTime = actualPfmRecord[0].Time;
            }

            // Seventeen row names, used in the same order for both phases, so rows 1–17 and 20–36
            // line up.
            string[] rowNames = new string[]{"Level Date","Level Time","","VC MAX","IC","FVC","FEV1","FEV3","FEV6","FEF25%-75%","FEV1/FVC","FEV1/FEV6"
                    ,"FEV3/FVC","PEF","FEF25%","FEF50%","FEF75%"};
            //预计值
            Dictionary<string, string> preDict = WebHtmlManager.GetInstance().GetRenmefenDataDict<PredictedPfmAPIModel>(pred, rowNames);
            //实测
            Dictionary<string, string> actualDict = WebHtmlManager.GetInstance().GetRenmefenDataDict<InspectionSheetAPIModel.FvcInspectionResultAPIModel>(actualResults, rowNames);
            if (!string.IsNullOrEmpty(actualTime))
            {
                actualDict["Level Date"] = ToolManager.ConvertToDateTime(actualTime).ToString("yyyy-MM-dd");
                actualDict["Level Time"] = ToolManager.ConvertToDateTime(actualTime).ToString("HH:mm");
            }
            //参考
            Dictionary<string, string> referenceDict = WebHtmlManager.GetInstance().GetRenmefenDataDict<InspectionSheetAPIModel.FvcInspectionResultAPIModel>(referenceResults, rowNames);
            if (!string.IsNullOrEmpty(refereneTime))
            {
                referenceDict["Level Date"] = ToolManager.ConvertToDateTime(refereneTime).ToString("yyyy-MM-dd");
                referenceDict["Level Time"] = ToolManager.ConvertToDateTime(refereneTime).ToString("HH:mm");
            }
            //实测相对于预计
            Dictionary<string, string> actualVsPreDict = WebHtmlManager.GetInstance().GetRateDict(actualDict, preDict);
            //参考相对于预计
            Dictionary<string, string> referenceVsPreDict = WebHtmlManager.GetInstance().GetRateDict(referenceDict, preDict);
            // Reference versus actual feeds column 14 of the post-phase rows.
            Dictionary<string, string> referenceVsActualDict = WebHtmlManager.GetInstance().GetRateDict(referenceDict, actualDict);

            string actualValueDicListStr = WebHtmlManager.GetInstance().GetRenmefenDataStr(_dataDictList[0], rowNames);
            string referenceValueDicListStr = WebHtmlManager.GetInstance().GetRenmefenDataStr(_dataDictList[1], rowNames);
            List<int> actualOrder = new List<int>();
            List<int> referenceOrder = new List<int>();
            // The parsed per-slot dictionaries are matched by position to these sorted keys, and
            // each value goes to column key + 4. Example: keys {0, 3, 7} fill columns 4, 7 and 11.
            actualOrder.AddRange(_dataDictList[0].Keys);
            referenceOrder.AddRange(_dataDictList[1].Keys);
            actualOrder.Sort();
            referenceOrder.Sort();

            List<Dictionary<string, string>> actualValueDicList = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(actualValueDicListStr);
            List<Dictionary<string, string>> referenceValueDicList = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(referenceValueDicListStr);


            for (int i = 1; i < 11; i++)
            {
                column21Datas.Add("Post" + i);
            }
            // Header for column 14, shown only in the post-phase block.
            column21Datas.Add("Post%Pre");


            for (int i = 0; i < 46; i++)
            {
                DataRow newRow = actualDataTable.NewRow();
                if (i == 0)
                {
                    for (int j = 0; j < column1Datas.Count; j++)
                    {
                        newRow[j] = column1Datas[j];
                    }
                }
                else if (i == 19)
                {
                    for (int j = 0; j < column21Datas.Count; j++)
                    {
                        newRow[j] = column21Datas[j];
                    }
                }
                else if (i == 38)
                {
                    newRow[0] = "患者编号：";
                    newRow[1] = _inspectionSheet.Number;
                }
                else if (i == 40)
                {
                    newRow[0] = "姓名：";
                    newRow[1] = _inspectionSheet.Name;
                }
                else if (i == 42)
                {
                    newRow[0] = "性别：";
                    newRow[1] = _inspectionSheet.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle");
                }
                else if (i == 43)
                {
                    newRow[0] = "年龄：";
                    newRow[1] = _inspectionSheet.Age + " 岁";
                }
                else if (i == 44)
                {
                    newRow[0] = "身高：";
                    newRow[1] = _inspectionSheet.Height +" cm";
                }
                else if (i == 45)
                {
                    newRow[0] = "体重：";
                    newRow[1] = _inspectionSheet.Weight + " kg";
                }
                else if ((i > 0 && i < 18) || (i > 19 && i < 37))
                {
                    string rowName = "";
                    if (i > 19 && i < 37)//参考
                    {
                        rowName = rowNames[i - 20];
                        newRow[2] = referenceDict[rowName];
                        newRow[3] = referenceVsPreDict[rowName];
                        for (int j = 0; j < referenceOrder.Count; j++)
                        {
                            newRow[referenceOrder[j] + 4] = referenceValueDicList[j][rowName];
                        }
                        newRow[14] = referenceVsActualDict[rowName];
                    }
                    else
                    {
                        rowName = rowNames[i - 1];
                        newRow[2] = actualDict[rowName];
                        newRow[3] = actualVsPreDict[rowName];
                        for (int j = 0; j < actualOrder.Count; j++)
                        {
                            newRow[actualOrder[j] + 4] = actualValueDicList[j][rowName];
                        }
                    }

                    newRow[0] = rowName;
                    newRow[1] = preDict[rowName];
                }
                actualDataTable.Rows.Add(newRow);
            }
            set.Tables.Add(actualDataTable);
            ImportDataTool.ExportToExcel(set, excelFile, 0);

            // Releases the count added when this task was started.
            _flag--;
            ClosedLoading();
        }

        /// <summary>
        /// Runs when the report page has loaded and writes files only when the form holds a sheet
        /// and file output was requested. With FEF_Report permission a SheetType 2 sheet gets only
        /// the Renmefen workbook. Other sheets from the listed sources need both detection
        /// permissions and a folder, API or webservice interface; Excel runs on a background task
        /// and JPG/PDF on the UI thread.
        /// </summary>
        private void webBrowser_DocumentCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (_inspectionSheet != null && _gengerateFile)
            {
                if (_inspectionSheet.SheetType == 2 && ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.FEF_Report))
                {
                    string errorMg = "";
                    InspectionSheetAPIModel.SheetBasicInfoAPIModel baseInfo = _inspectionSheet.SheetBasicInfo;
                    PredictedPfmAPIModel pred = _inspectionSheet.PredictedPfmRecord;
                    // Basic info and a predicted record are required before anything is generated;
                    // otherwise an error is shown and nothing is written.
                    if (baseInfo == null)
                    {
                        errorMg = "检查单号：" + _inspectionSheet.SheetNumber + ",检查单基本信息为空";
                    }
                    else if (pred == null)
                    {
                        errorMg = "检查单号：" + _inspectionSheet.SheetNumber + ",检查单预计值为空";
                    }
                    if (!string.IsNullOrEmpty(errorMg))
                    {
                        ShowErrorForm(errorMg);
                        return;
                    }
                    _localConfig = BasicModule.ConfigManager.Getstance().GetLocalConfigs(out errorMg);
                    string basePath = "";
                    // A loaded configuration must be the folder-output interface with a save path
                    // and a file-name format. With no configuration at all, the files go to a
                    // "Src" folder under the database path, created when missing.
                    if (_localConfig != null)
                    {
                        if (_localConfig.InterfaceName != InterfaceName.FolderOutputInterface || _localConfig.OutputInterface == null || string.IsNullOrEmpty(_localConfig.OutputInterface.ReportSavePath) || string.IsNullOrEmpty(_localConfig.OutputInterface.ReportFilenameFormat))
                        {
                            ShowErrorForm("本地配置文件错误");
                            return;
                        }
                        basePath = _localConfig.OutputInterface.ReportSavePath;
                    }
                    else
                    {
                        basePath = PfmRecordTool.DataBasePath + "Src\\";
                        if (!Directory.Exists(basePath))
                        {
                            Directory.CreateDirectory(basePath);
                        }
                    }
                    //生成数据
                    Task task = new Task(() =>
                    {
                        // Runs on a task, so the modal loading dialog below can show while the
                        // workbook is written.
                        GenerateRenmefenExcel(basePath, pred);
                    });
                    task.Start();
                    // The count is raised after the task starts. GenerateRenmefenExcel decrements
                    // it and then closes the dialog through ClosedLoading.
                    _flag++;
                    LoadingForm.ShowDialog();
                    return;
                }
                if (_inspectionSheet.Source == (int)EnumManager.SheetSource.ClientInitiative || _inspectionSheet.Source == (int)EnumManager.DataSource.FromNewListener || _inspectionSheet.Source == (int)EnumManager.SheetSource.FromCloud
                || _inspectionSheet.Source == (int)EnumManager.DataSource.FromReading || _inspectionSheet.Source == (int)EnumManager.DataSource.FromCloud)
                {
                    // Only the listed sources reach this point.
                    string roleStr = BasicModule.GlobalAttributes.RoleStr;
                    // Both FVC and MVV/VC detection permissions are needed to export.
                    if (!ToolManager.CanOperate(roleStr, ToolManager.RoleOperate.FVC_Detection) || !ToolManager.CanOperate(roleStr, ToolManager.RoleOperate.MVV_VC_Detection))
                    {
                        return;
                    }
                    string errorMg;
                    _localConfig = BasicModule.ConfigManager.Getstance().GetLocalConfigs(out errorMg);
                    if (!string.IsNullOrEmpty(errorMg))
                    {
                        ShowErrorForm(errorMg);
                        return;
                    }
                    // The output section supplies the save path and the requested report types.
                    BasicModule.Output output = _localConfig.OutputInterface;
                    if (output == null)
                    {
                        ShowErrorForm("xml配置文件不完整");
                        return;
                    }
                    if (_localConfig.InterfaceName == InterfaceName.FolderInterface || _localConfig.InterfaceName == InterfaceName.FolderOutputInterface ||
                        _localConfig.InterfaceName == InterfaceName.InterfaceNameApi || 
                        _localConfig.InterfaceName == InterfaceName.InterfaceNameWebservice)
                    {
                        string basePath = output.ReportSavePath;

                        // JudgeFilePath returns a message when the save path is not usable, and
                        // the export stops here.
                        errorMg = ToolManager.JudgeFilePath(basePath);
                        if (!string.IsNullOrEmpty(errorMg))
                        {
                            ShowErrorForm("xml配置文件不完整");
                            return;
                        }

                        if (_inspectionSheet != null && _inspectionSheet.SheetBasicInfo != null)
                        {
                            InspectionSheetAPIModel.SheetBasicInfoAPIModel model = _inspectionSheet.SheetBasicInfo;
                            //输出文件
                            if (!string.IsNullOrEmpty(model.HospitalNumber) && !string.IsNullOrEmpty(model.NumberType) && !string.IsNullOrEmpty(_inspectionSheet.Name)
                                && _inspectionSheet.InspectionItemList.Count > 0 && !string.IsNullOrEmpty(_inspectionSheet.ReportTime))
                            {
                                Action action = () =>
                                {
                                    // The counter restarts at 0 for this export. Excel is counted
                                    // and handled on this task, and JPG/PDF is counted before it
                                    // is posted to the UI thread.
                                    _flag = 0;
                                    if (output.ReportTypeEnum.HasFlag(BasicModule.ReportType.Excel))
                                    {
                                        _flag++;
                                        string errorMgTemp;
                                        GenerateExcel(basePath, out errorMgTemp);
                                        if (!string.IsNullOrEmpty(errorMgTemp))
                                        {
                                            ToolManager.WriteLog(errorMgTemp);
                                        }
                                        _flag--;
                                        ClosedLoading();
                                    }
                                    if (output.ReportTypeEnum.HasFlag(BasicModule.ReportType.JPG)|| output.ReportTypeEnum.HasFlag(BasicModule.ReportType.PDF))
                                    {
                                        _flag++;
                                        // Runs GenerateJpg on the UI thread through the captured
                                        // context, with the output folder as its state.
                                        mSycContext.Post(GenerateJpg, basePath);
                                    }
                                };
                                Task task = new Task(action);
                                task.Start();
                                // Blocks the handler until ClosedLoading sees the counter back at
                                // 0.
                                LoadingForm.ShowDialog();
                            }
                        }
                    }
                }
            }
        }
    }
}
