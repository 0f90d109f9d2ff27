/*
 * Builds a calibration report page from a DeviceCalibrationAPIModel and shows it in the embedded
 * WebBrowser, with buttons to print it or save it as PDF. The constructor first renders four PNG
 * images into the image folder under PageBasePath: two bar histograms from JSON test arrays and
 * two flow curves from raw short samples. It then fills an HTML template with the calibration
 * JSON, writes the result as a copy whose name ends in "1", and navigates to that copy.
 * GetXValuesAndYValues turns raw samples into x/y lists, RefrashCurves splits them into curves at
 * each sign change of y, and DrawCurve and DrawHistogram draw off-screen bitmaps. The print
 * fallback and the save handler rebuild the generated file name from _fileName, so they depend on
 * the constructor having produced that file.
 */
using BasicModule;
using BasicModule.Client.DeviceCalibration;
using DetectionSystem.Views;
using DetectionSystem.Views.Control;
using DetectionSystem.Views.Home;
using DetectionSystem.Views.LungFuncation.Controls;
using DetectionSystem.Views.Vendor.Forms;
using Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
namespace DetectionSystem.Views.Home
{
    public partial class AlertHtmlTargetReportForm : DetectionSystem.Views.Vendor.Forms.AlertBaseForm
    {
        /// <summary>
        /// 校正详情
        /// </summary>
        DeviceCalibrationAPIModel _deviceCalibration;

        /// <summary>
        /// Scale factor applied to every pixel size and font size in DrawCurve and DrawHistogram;
        /// at 2 the curve image is 660 by 330 pixels and the histogram image is 740 pixels wide.
        /// </summary>
        double _rate = 2;
        /// <summary>
        /// Bar colors for the three groups of three rows in the verification histogram (rows 0–2
        /// low, 3–5 mid, 6–8 high); the mid color is also used for every bar in the current
        /// histogram and for every curve.
        /// </summary>
        Color _lowColor = Color.FromArgb(198, 223, 243);
        Color _midColor = Color.FromArgb(158, 189, 214);
        Color _highColor = Color.FromArgb(134, 163, 185);

        /// <summary>
        /// Base name shared by the template (name + ".html"), the generated page (name + "1.html")
        /// and both button handlers; English adds "_en" in the constructor, giving
        /// calibrationReport_en.html and calibrationReport_en1.html.
        /// </summary>
        string _fileName = "calibrationReport";

        public AlertHtmlTargetReportForm(DeviceCalibrationAPIModel deviceCalibration)
        {
            InitializeComponent();
            if (ResourceCulture.language == ResourceCulture.Language.English)
            {
                this._fileName += "_en";
            }
            // These font settings run after InitializeComponent, so they replace the 12-point
            // fonts the designer assigned to both buttons.
            btn_paint.Font = ResourceCulture.GetFont(10.5f);
            btn_save.Font = ResourceCulture.GetFont(10.5f);
            // The form is made 40 pixels shorter than the primary screen's working area, e.g. 1000
            // for a 1040-pixel working area.
            int height = Screen.PrimaryScreen.WorkingArea.Height;
            this.Height = height - 40;

            this._deviceCalibration = deviceCalibration;

            // With a null model nothing is drawn or loaded, the browser stays empty, and the save
            // button can only report failure.
            if (deviceCalibration != null)
            {
                // 绘画吹气直方图
                List<int> breathValues = GetTestList(_deviceCalibration.BreathTest, 3);
                List<int> inhaleValues = GetTestList(_deviceCalibration.InhaleTest, 3);
                // Current calibration: three expiration and three inhale values, padded with
                // zeros, drawn in a single color with the ±10% reference lines.
                DrawHistogram(breathValues, inhaleValues, true, "curCalibrationHistogram");
                // 绘画校正直方图
                List<int> verBreathValues = GetTestList(_deviceCalibration.VerifyBreathTest, 9);
                List<int> verInhaleValues = GetTestList(_deviceCalibration.VerifyInhaleTest, 9);
                // Verification: nine values per side, drawn in three color groups with only the
                // ±3% lines.
                DrawHistogram(verBreathValues, verInhaleValues, false, "verCalibrationHistogram");

                // 绘画曲线
                List<short> vvalues = new List<short>();
                List<short> fvalues = new List<short>();
                // The same two lists are reused for both curves; GetXValuesAndYValues clears them
                // before refilling, so the verification samples do not append to the calibration
                // samples.
                GetXValuesAndYValues(_deviceCalibration.CalibrationData, ref vvalues, ref fvalues);
                List<DefCurveChartView.Curve> curves = RefrashCurves(_midColor, vvalues, fvalues);
                // The calibration curve is drawn without dotted guides; only the verification
                // curve below gets them.
                DrawCurve(curves, "curCalibrationCurve", false);

                // 校正曲线
                GetXValuesAndYValues(deviceCalibration.VerifyData, ref vvalues, ref fvalues);
                curves = RefrashCurves(_midColor, vvalues, fvalues);
                DrawCurve(curves, "verCalibrationCurve", true);
                // All four images are written before the page is generated and loaded; the
                // template path is PageBasePath plus the base name plus ".html".
                string pagePath = DetectionClient.GetInstance().PageBasePath + this._fileName + ".html";
                ReloadWebBorwer(pagePath);
            }
        }

        /// <summary>
        /// Reads the template at filePath as UTF-8, substitutes the placeholders, writes the result
        /// beside it under a name with "1" before the extension, and navigates the browser to that
        /// copy; the template itself is left unmodified.
        /// </summary>
        private void ReloadWebBorwer(string filePath)
        {
            byte[] fbts = System.IO.File.ReadAllBytes(filePath);
            if (fbts == null)
            {
                return;
            }
            string bytesString = System.Text.Encoding.GetEncoding("UTF-8").GetString(fbts);

            // Splitting on every dot and rejoining all but the last piece keeps dots inside the
            // folder path, e.g. C:\a.b\calibrationReport.html becomes
            // C:\a.b\calibrationReport1.html.
            string[] fArr = filePath.Split('.');
            string fileName = "";
            if (fArr == null || fArr.Length < 1)
            {
                return;
            }
            // 数据处理
            DeviceCalibrationAPIModel _deviceCalibrationClone = new DeviceCalibrationAPIModel();
            // The arrays are nulled on this separate object, so the three sample arrays are left
            // out of the JSON while the form's own _deviceCalibration keeps its references.
            Tool.ToolManager.ModelCopy(_deviceCalibration, _deviceCalibrationClone);
            _deviceCalibrationClone.LastCalibrationData = null;
            _deviceCalibrationClone.CalibrationData = null;
            _deviceCalibrationClone.VerifyData = null;

            // The JSON holds every remaining property of the model and is inserted verbatim in
            // place of the $info placeholder.
            var htmlStr = JsonConvert.SerializeObject(_deviceCalibrationClone);
            for (int i = 0; i < fArr.Length - 1; i++)
            {
                fileName += (i > 0 ? "." : "") + fArr[i];
            }
            fileName = fileName + "1." + fArr.Last();

            string organization = ResourceCulture.GetString("qcReportHtmlFormTitleTitle");


            // Every occurrence of $organization and $info in the template is replaced; a template
            // without them is written out unchanged.
            bytesString = bytesString.Replace("$organization", organization)
                .Replace("$info", htmlStr);

            //保存到 path中
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName, false);

            //写入Html
            sw.WriteLine(bytesString);

            //关闭文件流释放资源
            sw.Close();
            // This is the same file btn_paint_Click and btn_save_Click build from PageBasePath and
            // _fileName.
            this.webBrowser.Navigate(fileName);
        }

        /// <summary>
        /// 计算x轴的值和y轴的值
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="xValue"></param>
        /// <param name="yValue"></param>
        private void GetXValuesAndYValues(short[] datas, ref List<short> xValue, ref List<short> yValue)
        {
            // Fills xValue and yValue from raw samples, creating each list if null and clearing it
            // otherwise, so both always start empty; a null datas leaves them empty.
            if (xValue == null)
            {
                xValue = new List<short>();
            }
            else
            {
                xValue.Clear();
            }
            if (yValue == null)
            {
                yValue = new List<short>();
            }
            else
            {
                yValue.Clear();
            }
            if (datas == null)
            {
            }
            else
            {
                // DeviceType 2 stores interleaved pairs: even indexes go to x and odd to y, so
                // [10, 3, 12, 5, 14] gives x [10, 12, 14] and y [3, 5], x being one longer for an
                // odd length.
                if (_deviceCalibration.DeviceType == 2)
                {
                    for (int i = 0; i < datas.Length; i++)
                    {
                        short value = datas[i];
                        if (i % 2 == 0)
                        {
                            xValue.Add(value);
                        }
                        else
                        {
                            yValue.Add(value);
                        }
                    }
                }
                else
                {
                    // Other device types store only y samples; x is synthesized as a running
                    // position that moves 4 per sample: up for a positive value, down for a
                    // negative one, and in the last direction for zero (upward before any sign is
                    // seen).
                    short sum = 0;

                    bool previous = true; //之前是正还是负
                    for (int i = 0; i < datas.Count(); i++)
                    {
                        short value = datas[i];
                        if (value < 0)
                        {
                            previous = false;
                            sum -= 4;
                        }
                        else if (value == 0)
                        {
                            if (previous == true)
                            {
                                sum += 4;
                            }
                            else
                            {
                                sum -= 4;
                            }
                        }
                        else
                        {
                            previous = true;
                            sum += 4;
                        }
                        xValue.Add(sum);
                        yValue.Add(value);
                    }
                    // The positions are then shifted so the smallest is 0: [-2, -1, 0, 3] gives
                    // -4, -8, -12, -8 and then 8, 4, 0, 4.
                    if (xValue.Count > 0)
                    {
                        short minValue = xValue.Min(); 
                        if (minValue != 0)
                        {
                            for (int i = 0; i < xValue.Count; i++)
                            {
                                var x = xValue[i];
                                x -= minValue;
                                xValue[i] = x;
                            }
                        }
                    }
                }
            }


        }
        /// <summary>
        /// 绘画校准曲线
        /// </summary>
        /// <param name="color"></param>
        /// <param name="vvalues"></param>
        /// <param name="fvalues"></param>
        /// <returns></returns>
        private List<DefCurveChartView.Curve> RefrashCurves(Color color, List<short> vvalues, List<short> fvalues)
        {
            // Splits the sample pairs into one curve per run of same-signed f, with each run's x
            // measured from the v at which the run began, and returns the runs last first; vvalues
            // must have at least as many items as fvalues.
            List<DefCurveChartView.Curve> curves = new List<DefCurveChartView.Curve>();

            List<float> datasF = new List<float>();
            List<float> datasV = new List<float>();
            List<int> datasValueIndex = new List<int>();
            // Starts as positive, so a leading positive run begins at index 0 with baseline 0,
            // while a leading negative sample records index 0 a second time.
            bool previous = true; //之前是正还是负
            int datasSum = 0;
            datasValueIndex.Add(datasSum);

            for (int i = 0; i < fvalues.Count; i++)
            {
                var f = fvalues[i];
                var v = vvalues[i];
                // A sign change of f records i as a new run start and makes its v the baseline; a
                // zero f never starts a run.
                if (f > 0)
                {
                    if (!previous)//如果是负才变成正
                    {
                        datasSum = v;
                        datasValueIndex.Add(i);
                    }
                    previous = true;
                }
                else if (f < 0)
                {
                    if (previous)
                    {
                        datasSum = v;
                        datasValueIndex.Add(i);
                    }
                    previous = false;
                }
                // DeviceType 2 divides the distance from the baseline by 60 and scales f by 0.05;
                // other types scale both by 0.01, so 150 units become 1.5 on the chart.
                if (_deviceCalibration.DeviceType == 2)
                {
                    datasF.Add((float)(Math.Abs(v - datasSum) * 1f / 60));
                    datasV.Add((float)(f * 0.05f));
                }
                else
                {
                    datasF.Add((float)(Math.Abs(v - datasSum) * 0.01f));
                    datasV.Add((float)(f * 0.01f));
                }
            }
            long fcount = datasF.Count;
            // Runs are cut from the end backwards, each ending where the later one began: f [3, 2,
            // -1, -4, 5] with v [0, 10, 20, 30, 40] records starts 0, 2, 4, giving x runs [0,
            // 0.1], [0, 0.1] and [0] for indexes 0–1, 2–3 and 4, returned in the order 4, 2, 0.
            for (int i = datasValueIndex.Count - 1; i >= 0; i--)
            {
                var index = datasValueIndex[i];
                DefCurveChartView.Curve curve2 = new DefCurveChartView.Curve();
                curve2.Color = color;
                float[] xValues = new float[fcount - index];
                float[] yValues = new float[fcount - index];
                Array.Copy(datasF.ToArray(), index, xValues, 0, fcount - index);
                Array.Copy(datasV.ToArray(), index, yValues, 0, fcount - index);
                // An empty run, such as the one from a duplicate index 0, is skipped and leaves
                // fcount unchanged.
                if (xValues.Length == 0 || yValues.Length == 0)
                {

                }
                else
                {
                    // Each curve gets two extra points: y becomes 0, the run, 0, and x becomes the
                    // run plus its last value twice, so both arrays are two longer than the run.
                    List<float> curve2Values = new List<float>();
                    curve2Values.Add(0);
                    curve2Values.AddRange(yValues);
                    curve2Values.Add(0);
                    List<float> curveFs = new List<float>();
                    curveFs.AddRange(xValues);
                    curveFs.Add(xValues.Last());
                    curveFs.Add(xValues.Last());
                    curve2.xValues = curveFs.ToArray();
                    curve2.yValues = curve2Values.ToArray();
                    curves.Add(curve2);
                    // The next, earlier run ends where this one starts.
                    fcount = index;
                }

            }
            return curves;
        }

        /// <summary>
        /// 绘画校正曲线
        /// </summary>
        /// <param name="curves"></param>
        /// <param name="imgName"></param>
        private void DrawCurve(List<DefCurveChartView.Curve> curves, string imgName, bool showDptted)
        {

            // Renders the curves on an off-screen DefCurveChartView with fixed axes and saves it
            // as image/imgName.png under PageBasePath, overwriting any earlier file; a null list
            // leaves the chart without curves.
            CurveConfig config = new CurveConfig();
            config.ColorTitle = Color.Black;
            config.ColorAxis = Color.Black;
            config.ColorAxisLabel = Color.Black;
            config.ColorCurve = CommonColor.MainColorWithJaldeVexBlue;


            config.LineWidthAxis = 0.5f;
            config.LineWidthAxisLabel = 0.5f;
            config.LineWidthCurve = 0.5f;
            // Fonts are scaled by _rate, giving 15 and 18 at the default of 2.
            config.FontLabel = ResourceCulture.GetFont((float)(7.5 * _rate));
            config.FontTitle = ResourceCulture.GetFont((float)(9 * _rate));
            config.ChartPadding = new Padding(40, 30, 50, 20);

            CurveConfig.AxisTitle axisTitleX = new CurveConfig.AxisTitle();
            config.XAxisTitle = axisTitleX;
            axisTitleX.Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle");
            axisTitleX.Value = 3.4f;
            axisTitleX.Offset = -22;

            CurveConfig.AxisTitle axisTitleY = new CurveConfig.AxisTitle();
            config.YAxisTitle = axisTitleY;
            axisTitleY.Text = ResourceCulture.GetString("pulmonaryScreeningFormFlowTitle");
            axisTitleY.Value = 13;
            axisTitleY.Offset = -5;


            config.XAxisValue = -(0 / 1);
            CurveConfig.Range axisRangeX = new CurveConfig.Range();
            config.XAxisRange = axisRangeX;
            // The x range (just below 0 to 3.8) and y range (-12 to 12) are fixed whatever the
            // data holds.
            axisRangeX.MinValue = -0.01f;
            axisRangeX.MaxValue = 3.8f;
            float labelValue = 0;
            CurveConfig.Axislabel[] xAxisLabels = new CurveConfig.Axislabel[20];
            config.XAxisLabels = xAxisLabels;
            // Twenty x ticks at 0.2 steps from 0 to 3.8: long labeled ticks at 1, 2 and 3, a long
            // unlabeled tick at 0, a short tick labeled with one decimal at 3.6, no tick at 3.8,
            // and short unlabeled ticks elsewhere.
            for (int i = 0; i <= 19; i++)
            {
                CurveConfig.Axislabel axisLabel2 = new CurveConfig.Axislabel();
                xAxisLabels[i] = axisLabel2;
                axisLabel2.Value = labelValue;
                if (i % 5 == 0)
                {
                    if (i != 0)
                    {
                        axisLabel2.Text = string.Format("{0}", labelValue);
                    }
                    axisLabel2.Offset = 2;
                    axisLabel2.LineStart = 0;
                    axisLabel2.LineEnd = -4;
                }
                else if (i == 18)
                {
                    axisLabel2.Text = string.Format("{0:N1}", labelValue);
                    axisLabel2.Offset = 2;
                    axisLabel2.LineStart = 0;
                    axisLabel2.LineEnd = -2;
                }
                else if (i == 19)
                {
                    axisLabel2.Text = "";
                    axisLabel2.Offset = 0;
                    axisLabel2.LineStart = 0;
                    axisLabel2.LineEnd = 0;
                }
                else
                {
                    axisLabel2.Text = "";
                    axisLabel2.Offset = 2;
                    axisLabel2.LineStart = 0;
                    axisLabel2.LineEnd = -2;
                }
                labelValue += 0.2f;
            }
            config.YAxisValue = 0;
            CurveConfig.Range axisRangeY = new CurveConfig.Range();
            config.YAxisRange = axisRangeY;
            axisRangeY.MinValue = -12;
            axisRangeY.MaxValue = 12;
            CurveConfig.Axislabel[] yAxisLabels = new CurveConfig.Axislabel[13];
            config.YAxisLabels = yAxisLabels;
            labelValue = -12;
            // Thirteen y ticks at 2-unit steps from -12 to 12; every even i, negative ones
            // included since -6 % 2 is 0, gets a long labeled tick, so labels read -12, -8, -4, 0,
            // 4, 8, 12.
            for (int i = -6; i <= 6; i++)
            {
                CurveConfig.Axislabel axisLabel4 = new CurveConfig.Axislabel();
                yAxisLabels[i + 6] = axisLabel4;
                axisLabel4.Value = labelValue;
                if (i % 2 == 0)
                {
                    axisLabel4.Text = string.Format("{0}", labelValue);
                    axisLabel4.LineStart = -4;
                    axisLabel4.LineEnd = 0;
                    axisLabel4.Offset = -5;
                }
                else
                {
                    axisLabel4.Text = "";
                    axisLabel4.LineStart = -2;
                    axisLabel4.LineEnd = 0;
                    axisLabel4.Offset = -5;
                }
                labelValue += 2;
            }


            // At _rate 2 the image is 660 by 330 pixels.
            Size size = new Size((int)(330 * _rate), (int)(165 * _rate));
            DefCurveChartView curveView = new DefCurveChartView();
            if (curves == null)
            {
                curveView.Curves = null;
            }
            else
            {
                curveView.Curves = curves.ToArray();
            }
            curveView.BackColor = Color.White;
            curveView.Size = size;
            curveView.Config = config;
            // Dotted guides at y -5, -1.5, 1.5 and 5 are added only when showDptted is true, which
            // the constructor passes only for the verification curve.
            if (showDptted)
            {
                DetectionSystem.Views.LungFuncation.Controls.DefCurveChartView.CurveDottedConfig dottedConfig = new DetectionSystem.Views.LungFuncation.Controls.DefCurveChartView.CurveDottedConfig();
                dottedConfig.Color = CommonColor.TextColorWithBreathDarkGray;
                dottedConfig.YStartPoints = new float[] { -5, -1.5f, 1.5f, 5 };
                curveView.DottedConfig = dottedConfig;
            }
            string path = DetectionClient.GetInstance().PageBasePath + "image/" + imgName + ".png";

            Bitmap btm = new Bitmap(size.Width, size.Height);
            Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);
            // DrawToBitmap renders the control without it ever being shown or added to the form.
            curveView.DrawToBitmap(btm, rect);
            btm.Save(path);
        }

        /// <summary>
        /// 获取检测的所有值
        /// </summary>
        /// <param name="jsonStr"></param>
        /// <returns></returns>
        private List<int> GetTestList(string jsonStr, int lenght)
        {
            // Parses jsonStr as a JSON integer array and returns exactly lenght items, truncating
            // extras and padding with zeros, so "[250,310]" with 3 gives [250, 310, 0]; a null
            // result counts as empty, while text that is not an integer array makes JsonConvert
            // throw.
            var values = JsonConvert.DeserializeObject<int[]>(jsonStr ?? "");
            var originalCount = values == null ? 0 : values.Length;

            List<int> datas = new List<int>();
            for (int i = 0; i < lenght; i++)
            {
                if (i >= originalCount)
                {
                    datas.Add(0);
                }
                else
                {
                    datas.Add(values[i]);
                }
            }
            return datas;
        }

        private void DrawHistogram(List<int> expirationList, List<int> inhaleList, bool show10Per, string imageName)
        {
            // Draws the expiration and inhale bars on a white bitmap and saves it as
            // image/imageName.png under PageBasePath; the form's Graphics is used only to measure
            // text and as the bitmap's resolution reference.
            Graphics g = this.CreateGraphics();
            Font font = ResourceCulture.GetFont((float)(9 * _rate));
            Font titleFont = ResourceCulture.GetFont((float)(7.5 * _rate));
            StringFormat sf = new StringFormat();

            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            SizeF size0 = g.MeasureString(ResourceCulture.GetString("ccFormExpirationTitle"), font, int.MaxValue, sf);

            // 指示器的宽度
            int wCount = (int)(10 * _rate);
            int margin0 = (int)(2 * _rate);
            int margin1 = (int)(2 * _rate);
            int margin2 = (int)(5 * _rate);
            // At _rate 2 bars are 20 pixels thick and start at x 70, and x 602 marks the 3.00L
            // reference, giving a 532-pixel span.
            int lengtX = (int)(301 * _rate);
            int offW = (int)(35 * _rate);
            int xy = 0;
            // Height of the expiration block at 30 pixels per row: 90 for three rows, 270 for
            // nine; the inhale block is placed below it.
            int lengthRY = wCount * expirationList.Count + expirationList.Count * margin2;
            int lengthYY = 0;

            // The reference lines reach lower for the nine-row histogram: (150 + h/2)·2 versus
            // (282 + h/2)·2, where h is the title height.
            if (show10Per)
            {
                xy = (int)((150 + size0.Height * 0.5) * _rate);
            }
            else
            {
                xy = (int)((282 + size0.Height * 0.5) * _rate);
            }
            // The bitmap height leaves half a bar and one title height below the lines for the ±3%
            // labels.
            lengthYY = (int)(xy + wCount * 0.5 + size0.Height);

            Image btm = new Bitmap((int)(370 * _rate), lengthYY, g);
            Graphics gp = Graphics.FromImage(btm);
            gp.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            gp.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            gp.Clear(Color.White);
            Pen blackPen = new Pen(Color.Black);
            Pen midPen = new Pen(_midColor, wCount);
            Pen lightGrayPen = new Pen(CommonColor.LineColorWithLightGray, 1);
            lightGrayPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            lightGrayPen.DashPattern = new float[] { 5, 5 };

            // The 3% and 10% offsets of the span are 15.96 px and 53.2
            // px at rate 2. The ±3% lines are always drawn, and the ±10% lines only when show10Per
            // is set.
            double p3LengthX = (lengtX - offW) * 0.03;
            double p10LengthX = (lengtX - offW) * 0.10;
            // Vertical dashed lines run from half the title height down to xy, at the 3.00L
            // position and at ±3% of the span.
            gp.DrawLine(lightGrayPen, new Point(lengtX, (int)(size0.Height * 0.5)), new Point(lengtX, xy));
            gp.DrawLine(lightGrayPen, new Point((int)(lengtX + p3LengthX), (int)(size0.Height * 0.5)), new Point((int)(lengtX + p3LengthX), xy));
            gp.DrawLine(lightGrayPen, new Point((int)(lengtX - p3LengthX), (int)(size0.Height * 0.5)), new Point((int)(lengtX - p3LengthX), xy));
            gp.DrawString(ResourceCulture.GetString("ccFormExpirationTitle"), font, blackPen.Brush, new PointF(0, 0));
            gp.DrawString("3.00L", titleFont, blackPen.Brush, new PointF((float)(int)(286 * _rate), 0));

            if (show10Per)
            {
                gp.DrawLine(lightGrayPen, new Point((int)(lengtX + p10LengthX), (int)(size0.Height * 0.5)), new Point((int)(lengtX + p10LengthX), xy));
                gp.DrawLine(lightGrayPen, new Point((int)(lengtX - p10LengthX), (int)(size0.Height * 0.5)), new Point((int)(lengtX - p10LengthX), xy));
                gp.DrawString("-10%", titleFont, blackPen.Brush, new PointF((float)(int)(252 * _rate), 0));
                gp.DrawString("+10%", titleFont, blackPen.Brush, new PointF((float)(int)(326 * _rate), 0));
            }
            gp.DrawString("-3.0%", titleFont, blackPen.Brush, new PointF((float)(int)(270 * _rate), xy + margin1));
            gp.DrawString("+3.0%", titleFont, blackPen.Brush, new PointF((float)(int)(305 * _rate), xy + margin1));
            // 绘画呼气数据
            for (int i = 0; i < expirationList.Count; i++)
            {
                // Values are in hundredths: 300 becomes 3.00 and a bar of 532·3.00/3 = 532 pixels
                // ending exactly on the 3.00L line; 309 would end 15.96 pixels further, on the +3%
                // line.
                double v = expirationList[i] * 0.01;
                double fW = (lengtX - offW) * v / 3;
                SizeF size3 = g.MeasureString(v.ToString(), titleFont, int.MaxValue, sf);
                // Only the nine-row histogram switches pens, by row group i / 3; the three-row one
                // keeps the mid-color pen created above.
                if (!show10Per)
                {
                    if (i / 3 == 0)
                    {
                        midPen = new Pen(_lowColor, wCount);
                    }
                    else if (i / 3 == 1)
                    {
                        midPen = new Pen(_midColor, wCount);
                    }
                    else
                    {
                        midPen = new Pen(_highColor, wCount);
                    }
                }
                // A zero value, including padding from GetTestList, draws neither text nor bar,
                // but later rows keep their positions because each is placed by its index.
                if (v != 0)
                {
                    gp.DrawString(v.ToString("0.00"), titleFont, blackPen.Brush, new PointF((float)(10 * _rate), (float)(size0.Height + (size3.Height + margin1) * i)));
                    // Text rows are spaced by the measured text height plus margin1, bars by
                    // wCount plus margin2.
                    int y = (int)(size0.Height + margin0 + wCount * 0.5 + (wCount + margin2) * i);
                    gp.DrawLine(midPen, new Point(offW, y), new Point((int)(fW + offW), y));
                }
            }


            SizeF size4 = g.MeasureString(ResourceCulture.GetString("ccFormInhaleTitle"), font, int.MaxValue, sf);
            // The inhale title sits one title height below the expiration block, and its rows
            // start two title heights below that block.
            gp.DrawString(ResourceCulture.GetString("ccFormInhaleTitle"), font, blackPen.Brush, new PointF(0, lengthRY + size4.Height));

            for (int i = 0; i < inhaleList.Count; i++)
            {
                double v = inhaleList[i] * 0.01;
                double fW = (lengtX - offW) * v / 3;
                SizeF size3 = g.MeasureString(v.ToString(), titleFont, 200, sf);
                if (!show10Per)
                {
                    if (i / 3 == 0)
                    {
                        midPen = new Pen(_lowColor, wCount);
                    }
                    else if (i / 3 == 1)
                    {
                        midPen = new Pen(_midColor, wCount);
                    }
                    else
                    {
                        midPen = new Pen(_highColor, wCount);
                    }
                }
                if (v != 0)
                {
                    gp.DrawString(v.ToString("0.00"), titleFont, blackPen.Brush, new PointF((float)(10 * _rate), (float)(size4.Height * 2 + lengthRY + (size3.Height + margin1) * i)));
                    int y = (int)(size4.Height * 2 + lengthRY + margin0 + wCount * 0.5 + (wCount + margin2) * i);
                    gp.DrawLine(midPen, new Point(offW, y), new Point((int)(fW + offW), y));
                }
            }
            gp.DrawImage(btm, 0, 0);
            // Saved to the same image folder DrawCurve uses, replacing any earlier file of that
            // name.
            string path = DetectionClient.GetInstance().PageBasePath + "image/" + imageName + ".png";
            btm.Save(path);
            gp.Dispose();
            btm.Dispose();
        }

        #region 事件
        /// <summary>
        /// Printing tries the browser's print preview and, if that throws NotImplementedException,
        /// opens the generated page through FileTypeConversionManager instead.
        /// </summary>
        private void btn_paint_Click(object sender, EventArgs e)
        {
            try
            {
                webBrowser.ShowPrintPreviewDialog();
            }
            catch (NotImplementedException)
            {
                FileTypeConversionManager.GetInstance().OpenInBrowser(DetectionClient.GetInstance().PageBasePath + this._fileName + "1.html");
            }
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            // This is the file the constructor generated; with no model no file was generated, and
            // the method only shows the failure dialog.
            string pathFile = DetectionClient.GetInstance().PageBasePath + this._fileName + "1.html";
            string fileName = "";
            if (this._deviceCalibration != null)
            {
                var now = Tool.ToolManager.ConvertToDateTime(_deviceCalibration.CalibrationTime.ToString());
                // The PDF name is a fixed prefix plus the calibration time as two digits each of
                // year, month, day, hour, minute and second.
                fileName = "PF680-" + now.ToString("yyMMddHHmmss");
                // The result of SavePdfToLocal picks a success or failure message for the same
                // dialog, and the return keeps the fallback failure dialog below from also
                // appearing.
                bool flg = FileTypeConversionManager.GetInstance().SavePdfToLocal(fileName, pathFile);
                var form2 = new AlertBaseOKForm();
                if (flg)
                {
                    form2.NormalNoBtnSuccess = ResourceCulture.GetString("reportHtmlFormSavePdfSuccessTitle");
                }
                else
                {
                    form2.NormalNoBtnError = ResourceCulture.GetString("reportHtmlFormSavePdfFailTitle");
                }
                form2.ShowDialog();
                return;
            }

            var form = new AlertBaseOKForm();
            form.NormalNoBtnError = ResourceCulture.GetString("reportHtmlFormSavePdfFailTitle");
            form.ShowDialog();
        }
        #endregion
    }
}
