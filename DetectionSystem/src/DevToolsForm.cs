/*
 * A developer utility form. Its constructor builds a chart inside pl_curve and draws a sample
 * curve from hard-coded integer arrays. Its buttons move resource strings between files: one
 * exports the data entries of a .resx file to an Excel sheet, and another reads that sheet back
 * and prints a .resx-shaped string to the console. A third rewrites text in HTML files using a
 * two-column Excel mapping. The constructor must create sampleChart and add it to pl_curve before
 * it calls btn_drawSample_Click, because that handler assigns the chart's Config,
 * CustomizeCurveConfigs and Curves.
 */
using DetectionSystem.Views.LungFuncation.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Tool;

namespace DetectionSystem
{
    public partial class DevToolsForm : Form
    {
        public DevToolsForm()
        {
            InitializeComponent();
            this.SizeChanged += DevToolsForm_SizeChanged;
            // Gives the hidden text box focus as soon as the form is built. Setting its foreground
            // to its own background colour means typed characters are drawn in the same colour as
            // the box.
            tb_hiddenKeys.Select();
            tb_hiddenKeys.BackColor = CommonColor.LineColorWithLightGray;
            tb_hiddenKeys.ForeColor = tb_hiddenKeys.BackColor;
            // The chart has to exist before btn_drawSample_Click runs, because that handler writes
            // sampleChart's Config and Curves.
            sampleChart = new SymmetryCurveChartView(1, true, 2, 1, 1);
            sampleChart.Dock = DockStyle.Fill;
            pl_curve.Controls.Add(sampleChart);
            // Called directly with null sender and args, which the handler never reads, so the
            // sample chart is filled before the form is first shown.
            btn_drawSample_Click(null, null);

        }

        private void DevToolsForm_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both switch branches only break, so no key currently changes anything.
        /// </summary>
        private void tb_hiddenKeys_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.A:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Convert.FromBase64String runs outside the try, so malformed Base64 throws
        /// FormatException to the caller. Only a failure in looking up code_type or decoding the
        /// bytes is caught, and then the original Base64 text is returned unchanged instead of
        /// decoded text.
        /// </summary>
        public static string DecodeBase64(string code_type, string code)
        {
            string decode = "";
            byte[] bytes = Convert.FromBase64String(code);
            try
            {
                decode = Encoding.GetEncoding(code_type).GetString(bytes);
            }
            catch
            {
                decode = code;
            }
            return decode;
        }

        /// <summary>
        /// Url解码
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string UrlDecode(string url)
        {
            // Delegates to System.Web.HttpUtility, which turns percent escapes and '+' into
            // characters, e.g. "a%20b+c" becomes "a b c".
            return System.Web.HttpUtility.UrlDecode(url);
        }

        private void DevToolsForm_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Builds the chart configuration, turns each list in inputs into one curve with four
        /// evenly spaced mark points, and gives the first curve extra overlay segments. Finally it
        /// assigns all curves to sampleChart at once.
        /// </summary>
        private void btn_drawSample_Click(object sender, EventArgs e)
        {
            CurveConfig config = new CurveConfig();
            config.ColorTitle = CommonColor.TextColorWithBreathDarkGray;
            config.ColorAxis = CommonColor.TextColorWithBreathDarkGray;
            config.ColorAxisLabel = CommonColor.TextColorWithBreathDarkGray;
            config.ColorCurve = CommonColor.MainColorWithJaldeVexBlue;
            config.ShowGrid = false;
            config.FontLabel = this.Font;
            config.FontTitle = this.Font;
            config.LineWidthAxis = 2f;
            config.LineWidthAxisLabel = 0.5f;
            config.LineWidthCurve = 0.5f;
            config.ChartPadding = new Padding(20, 30, 50, 20);
            CurveConfig.AxisTitle xTitle = new CurveConfig.AxisTitle();
            config.XAxisTitle = xTitle;
            xTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormVolumnTitle");
            xTitle.Offset = -22;
            CurveConfig.AxisTitle yTitle = new CurveConfig.AxisTitle();
            config.YAxisTitle = yTitle;
            yTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormFlowTitle");
            yTitle.Offset = 0;
            config.XAxisValue = 0f;
            CurveConfig.Range xRange = new CurveConfig.Range();
            config.XAxisRange = xRange;
            xRange.MinValue = 0f;
            config.YAxisValue = 0f;
            CurveConfig.Range yRange = new CurveConfig.Range();
            config.YAxisRange = yRange;
            // The visible y range is fixed at -6 to 6, which matches the raw samples once they are
            // scaled by 0.01 at the x computation below.
            yRange.MinValue = -6f;
            yRange.MaxValue = 6f;
            sampleChart.DefultMaxY = 10;
            sampleChart.DefultMinY = -10;
            sampleChart.Config = config;

            string s = "[0,-106,-150,-186,-220,-257,-280,-312,-333,-357,-374,-395,-412,-425,-434,-444,-461,-476,-487,-497,-507,-517,-526,-535,-543,-547,-562,-573,-581,-585,-594,-601,-608,-616,-625,-635,-645,-653,-660,-657,-667,-675,-684,-684,-692,-694,-691,-694,-697,-700,-696,-695,-691,-690,-692,-689,-688,-684,-683,-682,-675,-670,-670,-669,-671,-675,-676,-678,-678,-679,-679,-677,-679,-678,-675,-669,-668,-664,-657,-649,-645,-640,-641,-636,-628,-610,-595,-589,-574,-569,-559,-549,-540,-528,-520,-507,-503,-492,-480,-464,-453,-446,-434,-418,-399,-384,-364,-346,-327,-310,-300,-294,-283,-275,-262,-246,-232,-222,-217,-216,-219,-224,-232,-239,-244,-245,-227,-79,68,88,131,165,186,211,234,253,285,308,325,351,361,378,401,415,430,444,463,480,486,510,511,536,548,555,581,590,600,606,621,623,643,661,685,698,700,701,723,741,750,761,773,781,810,810,816,814,828,836,853,860,848,850,851,841,830,828,830,828,810,800,791,798,811,806,791,788,783,775,766,766,776,775,765,741,741,735,735,731,728,705,688,685,678,666,653,635,628,621,601,586,580,570,546,533,520,505,490,466,451,436,416,400,366,345,316,300,285,263,240,225,205,183,168,158,150,145,130,66,11,0]";
            // Each bracketed string is parsed into integers and copied into a List so it can be
            // indexed by position in the loop below.
            List<int> input = Enumerable.ToList<int>(ToolManager.JsonToIntList(s));
            string s2 = "[0,-191,-282,-355,-416,-447,-485,-522,-546,-565,-581,-601,-624,-639,-649,-667,-686,-688,-690,-701,-706,-715,-724,-726,-727,-729,-732,-733,-733,-738,-734,-734,-728,-722,-721,-716,-716,-715,-716,-713,-705,-697,-694,-689,-681,-670,-654,-641,-629,-616,-608,-595,-578,-562,-541,-525,-509,-476,-457,-432,-402,-367,-318,-272,-214,-86,166,258,330,393,431,463,496,528,558,573,578,591,606,620,631,631,636,648,655,670,676,673,670,675,686,698,701,710,706,708,711,708,705,705,706,695,688,685,676,671,671,660,651,638,631,628,613,596,583,565,561,550,531,516,506,491,468,466,453,438,430,416,405,393,376,361,300,213,133,43,0]";
            List<int> input2 = Enumerable.ToList<int>(ToolManager.JsonToIntList(s2));

            string s3 = "[0,-105,-169,-214,-236,-260,-286,-309,-327,-347,-364,-391,-409,-427,-444,-454,-470,-488,-498,-513,-522,-530,-542,-552,-563,-572,-583,-591,-595,-607,-613,-617,-627,-637,-641,-650,-658,-670,-668,-670,-675,-685,-692,-702,-706,-708,-717,-722,-728,-731,-727,-728,-728,-731,-736,-730,-727,-729,-724,-721,-721,-722,-726,-723,-713,-714,-716,-718,-715,-712,-711,-706,-702,-702,-701,-699,-698,-690,-682,-678,-678,-670,-668,-663,-658,-654,-649,-632,-620,-617,-605,-595,-592,-584,-576,-571,-559,-545,-536,-523,-515,-509,-503,-495,-487,-480,-469,-456,-451,-443,-433,-429,-423,-418,-411,-405,-400,-393,-387,-386,-381,-377,-368,-361,-352,-346,-336,-323,-306,-114,71,113,150,191,234,276,321,350,396,436,469,525,581,631,683,735,783,806,866,895,920,950,968,985,1011,1028,1033,1041,1053,1075,1071,1068,1075,1088,1096,1105,1118,1113,1108,1110,1108,1106,1105,1085,1075,1080,1086,1090,1091,1090,1071,1058,1050,1050,1051,1040,1026,1025,1013,996,978,963,946,926,920,911,878,864,845,831,805,791,758,745,721,698,680,653,638,615,581,561,540,526,488,473,441,411,385,355,330,296,261,233,190,141,61,143,240,288,311,328,336,336,331,318,300,276,243,200,148,83,70,145,191,218,230,228,215,185,143,73,0]";
            List<int> input3 = Enumerable.ToList<int>(ToolManager.JsonToIntList(s3));
            string s4 = "[0,-89,-104,-118,-122,-136,-142,-147,-146,-144,-138,-133,-128,-131,-136,-134,-139,-139,-144,-153,-155,-160,-161,-163,-159,-163,-159,-157,-148,-142,-135,-138,-140,-138,-135,-131,-132,-132,-131,-129,-132,-133,-133,-134,-136,-145,-144,-142,-144,-147,-151,-154,-158,-158,-166,-173,-182,-186,-189,-192,-197,-200,-197,-189,-176,-162,-145,-138,-137,-139,-137,-135,-134,-142,-149,-149,-148,-142,-143,-148,-155,-158,-155,-152,-150,-149,-151,-153,-150,-148,-148,-153,-159,-159,-154,-146,-143,-148,-159,-176,-192,-206,-215,-219,-221,-228,-231,-226,-220,-216,-209,-202,-191,-181,-171,-156,-145,-136,-139,-145,-150,-150,-148,-145,-136,-120,-98,-71,51,80,90,100,118,123,135,140,145,151,153,148,146,160,181,205,226,233,234,233,221,221,230,238,250,261,276,288,290,293,296,308,318,336,348,370,380,371,373,366,365,368,368,371,376,381,396,410,415,426,428,423,418,421,410,406,411,418,425,428,435,438,440,450,455,453,461,451,443,458,451,453,466,461,468,478,471,478,476,478,471,465,451,450,450,443,436,428,438,431,431,433,428,421,423,415,406,410,390,383,375,363,353,346,340,338,326,326,320,310,306,298,293,291,286,285,280,270,253,231,198,155,83,21,0]";
            List<int> input4 = Enumerable.ToList<int>(ToolManager.JsonToIntList(s4));

            string s5 = "[0,121,170,203,215,218,211,195,176,158,143,125,96,86,66,73,141,175,196,186,175,145,81,78,151,198,226,236,236,225,208,181,141,65,110,206,265,300,333,361,381,398,425,450,480,498,518,528,546,546,553,556,545,543,526,481,466,441,411,380,335,286,181,68,50,0,-50,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,-166,-188,-206,-215,-216,-194,-133,0]";
            List<int> input5 = Enumerable.ToList<int>(ToolManager.JsonToIntList(s5));



            // Only the lists added here become curves; the loop index i also selects the colour
            // and the mark type.
            List<List<int>> inputs = new List<List<int>>();
            inputs.Add(input);

            List<DefCurveChartView.Curve> lst = new List<DefCurveChartView.Curve>();
            for (int i = 0; i < inputs.Count; i++)
            {
                DefCurveChartView.Curve curve = new DefCurveChartView.Curve();
                //曲线的x值
                List<float> curvesValue = new List<float>();
                //曲线的y值
                List<float> curveTimeValue = new List<float>();
                //采样周期
                var sample = 0.2f;
                curve.Color = PfmRecordTool.Colors[i];
                curve.CurveMarkType = (DefCurveChartView.CurveMarkType)i;
                float timeM = 0;
                var tempDot = 0;
                for (int j = 0; j < inputs[i].Count; j++)
                {
                    // Scales raw integers to chart units, e.g. -106 becomes -1.06.
                    var d = inputs[i][j] * 0.01f;
                    curveTimeValue.Add(d);
                    // Builds the x position by walking one sample step per value: a positive value
                    // moves +0.2 and a negative value moves -0.2. A zero continues in the
                    // direction of the last non-zero value, and leading zeros before any non-zero
                    // value leave x unchanged. For example, 0, -1.06, -1.5 give x values 0, -0.2,
                    // -0.4.
                    if (d > 0)
                    {
                        timeM += sample;
                        tempDot = 1;
                    }
                    else if (d < 0)
                    {
                        timeM -= sample;
                        tempDot = -1;
                    }
                    else if (tempDot > 0)
                    {
                        timeM += sample;
                    }
                    else if (tempDot < 0)
                    {
                        timeM -= sample;
                    }
                    curvesValue.Add(timeM);
                }
                // Shifts every x so the smallest becomes 0; continuing the example, 0, -0.2, -0.4
                // become 0.4, 0.2, 0. Min throws InvalidOperationException on an empty list, so
                // each input needs at least one value.
                float min = curvesValue.Min();
                List<float> tempXs = new List<float>();

                curvesValue.ForEach(item => tempXs.Add(item - min));
                curvesValue = tempXs;
                // Collects x positions only where y is above zero, so the mark range covers just
                // the positive part of the curve. Min and Max below throw if no value is positive.
                List<float> positiveDot = new List<float>();
                for (int j = 0; j < curveTimeValue.Count; j++)
                {
                    var tempD = curveTimeValue[j];
                    if (tempD > 0)//加入坐标点进行计算
                    {
                        positiveDot.Add(curvesValue[j]);
                    }
                }
                //坐标轴x的最小值
                float minCurveX = positiveDot.Min() - sample;
                //坐标轴x的最大值
                float maxCurveX = positiveDot.Max() + sample;
                float sX = maxCurveX - minCurveX;
                //标记点的x坐标
                List<DefCurveChartView.MarkPoint> MarkXs = new List<DefCurveChartView.MarkPoint>();
                // Places four marks at 25%, 50%, 75% and 100% of the padded span; for example, a
                // min of 1 and a max of 5 give marks at 2, 3, 4 and 5.
                for (int j = 1; j < 5; j++)
                {
                    DefCurveChartView.MarkPoint mp = new DefCurveChartView.MarkPoint();
                    mp.InCurve = 1;
                    mp.X = minCurveX + (sX) * 0.25f * j;
                    MarkXs.Add(mp);
                }
                //设置标记点
                curve.MarkValues = MarkXs.ToArray();
                // Overwrites the mark type set before the loop, so curve i uses type i + 1.
                curve.CurveMarkType = (DefCurveChartView.CurveMarkType)(i + 1);
                curve.xValues = curvesValue.ToArray();
                curve.yValues = curveTimeValue.ToArray();

                // Only the first curve gets the custom overlay segments, and they are stored on
                // the chart, not on the curve.
                if (i == 0)
                {
                    Pen p1 = new Pen(Color.LightBlue, 1);
                    Pen p2 = new Pen(Color.LightBlue, 1.5f);
                    // The three pairs are matched by index to MarkXs[0..2], so these lists must
                    // not be longer than the four marks.
                    List<float> ys = new List<float> { 1.5f, 5.6f, 4.5f };
                    List<float> xs = new List<float> { 1f, 4.6f, 3.1f };
                    List<DefCurveChartView.CustomCurveConfig> customs = new List<DefCurveChartView.CustomCurveConfig>();
                    for (int j = 0; j < ys.Count; j++)
                    {
                        //x坐标
                        var dd = MarkXs[j];
                        //y坐标
                        float d1 = ys[j];
                        float d2 = xs[j];

                        //设置虚线
                        float[] tempX = new float[2] { dd.X, dd.X };
                        // Draws a vertical segment at the mark from d2 to 2*d1 - d2, which puts d1
                        // at its midpoint. For j = 0, d1 = 1.5 and d2 = 1 give a segment from 1.0
                        // to 2.0.
                        float[] tempY = new float[2] { d1 - d2 + d1, d2 };
                        DefCurveChartView.CustomCurveConfig config1 = new DefCurveChartView.CustomCurveConfig();
                        config1.xValues = tempX;
                        config1.yValues = tempY;
                        config1.DottedPen = p1;

                        //设置标志点
                        List<float> dySizes = new List<float>() { d2, d1, d1 - d2 + d1 };
                        for (int k = 0; k < dySizes.Count; k++)
                        {
                            float bx = dd.X;
                            float by = dySizes[k];

                            float[] x2 = new float[2] { bx - .1f, bx + .1f };
                            float[] y2 = new float[2] { by, by };

                            DefCurveChartView.CustomCurveConfig config2 = new DefCurveChartView.CustomCurveConfig();
                            config2.xValues = x2;
                            config2.yValues = y2;
                            config2.DottedPen = p2;

                            customs.Add(config2);
                        }
                        // Each mark adds its three ticks and then its vertical segment, so three
                        // marks produce twelve custom entries.
                        customs.Add(config1);
                    }
                    sampleChart.CustomizeCurveConfigs = customs.ToArray();
                }

                lst.Add(curve);
            }
            sampleChart.Curves = lst.ToArray();
        }

        /// <summary>
        /// Outlines a 20 by 20 circle in the panel's top-left corner on every repaint.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(Color.LightCoral);
            e.Graphics.DrawEllipse(pen, 0, 0, 20, 20);
        }

        /// <summary>
        /// Reads every data element of a .resx file into a three-column table and passes it to
        /// ImportDataTool.ExportToExcel.
        /// </summary>
        private void btn_exportResxToExcel_Click(object sender, EventArgs e)
        {
            string path = "D:\\cs_pmes\\DetectionSystem\\DetectionSystem\\Resources\\Resource.zh-CN.resx";
            XmlDocument doc = new XmlDocument();
            // With no resolver, the document loads without fetching any external resources it
            // references.
            doc.XmlResolver = null;
            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            // GetElementsByTagName searches the whole tree, so it finds data elements at any depth
            // under the root.
            XmlNodeList XmlDatas = root.GetElementsByTagName("data");
            //创建excel对象
            DataSet ds = new DataSet();
            //创建excel表对象
            DataTable tableData = new DataTable();
            // The headers say, in order, that the first column is a code identifier to leave
            // alone, the second is the text to translate, and the third is its English
            // translation.
            string[] titles = new string[] { "代码中的唯一标示，不需要管", "待翻译文本", "对应的英文翻译" };

            //设置表头
            for (int i = 0; i < titles.Length; i++)
            {
                DataColumn title = new DataColumn();
                title.ColumnName = titles[i];
                tableData.Columns.Add(title);
            }

            string destinationPath = "E:\\桌面\\资源文件\\test.xls";

            for (int i = 0; i < XmlDatas.Count; i++)
            {

                XmlNode xmlData = XmlDatas[i];
                DataRow row = tableData.NewRow();
                // Takes the element's first attribute as the key and the text of its second child
                // node as the value. The third column is left empty.
                row[0] = xmlData.Attributes[0].Value;
                row[1] = xmlData.ChildNodes[1].InnerText;
                tableData.Rows.Add(row);
            }
            // The sheet name and column titles are the layout that btn_importExcelToResx_Click reads back by
            // column index.
            tableData.TableName = "sheet1";
            ds.Tables.Add(tableData);
            DetectionSystem.ImportDataTool.ExportToExcel(ds, destinationPath, 1);


            Console.WriteLine("================================end====================================");
        }

        /// <summary>
        /// Reads the sheet written by the export button and appends one data element per row to the
        /// text of a base .resx file. It uses column 0 as the name and column 2 as the value. The
        /// result is only printed to the console and is not written to disk.
        /// </summary>
        private void btn_importExcelToResx_Click(object sender, EventArgs e)
        {
            string path = "E:\\桌面\\资源文件\\test.xls";
            string tablerxx = "E:\\桌面\\资源文件\\base.resx";
            string tabler;
            DataSet ds = DetectionSystem.ImportDataTool.ImportFromExcel(path, 0, out tabler);
            DataTable tableData = ds.Tables[0];
            byte[] readFileObj = File.ReadAllBytes(tablerxx);

            string fileStr = Encoding.GetEncoding("UTF-8").GetString(readFileObj);

            // Replace removes every closing root tag, so the closing tag appended after the loop
            // is the only one in the output.
            fileStr=fileStr.Replace("</root>","");
            // Each row's cells are concatenated as-is between the element tags.
            foreach(DataRow dr in tableData.Rows)
            {
                fileStr += "<data name=\"";
                fileStr +=dr[0];
                fileStr += "\" xml:space=\"preserve\">\r\n<value>";
                fileStr +=dr[2];
                fileStr += "</value>\r\n</data>\r\n";
            }
            fileStr += "</root>";
            Console.WriteLine(fileStr);
        }

        /// <summary>
        /// Loads a text mapping from the first two columns of an Excel sheet and applies it to
        /// every file in a folder whose name ends in "_en.html". Each file is rewritten in place.
        /// </summary>
        private void btn_replaceHtmlText_Click(object sender, EventArgs e)
        {
            string path = "D:\\cs_pmes\\DetectionSystem\\DetectionSystem\\bin\\x86\\Release\\Page";
            string path2 = "E:\\桌面\\资源文件\\肺筛报告中文字段.xls";
            string tabler;
            DataSet ds = ImportDataTool.ImportFromExcel(path2, 0, out tabler);
            DataTable dt = ds.Tables[0];
            Dictionary<string, string> pairs = new Dictionary<string, string>();
            foreach (DataRow dr in dt.Rows)
            {
                // Uses indexer assignment, so a repeated key keeps the value from its last row
                // instead of throwing.
                pairs[dr[0].ToString()] = dr[1].ToString();
            }
            String[] files = Directory.GetFiles(path, "*.html");
            DirectoryInfo dir = new DirectoryInfo(path);
            foreach (var item in files)
            {
                if (!item.EndsWith("_en.html"))
                {
                    continue;
                }
                byte[] readFileObj = File.ReadAllBytes(item);
                if (readFileObj != null)
                {
                    string fileStr = Encoding.GetEncoding("UTF-8").GetString(readFileObj);

                    // Replacements run one after another in dictionary order, so their order
                    // matters. For example, if "ab" is replaced after "a", no "ab" remains to be
                    // matched, because "a" was already replaced.
                    foreach (var a in pairs.Keys)
                    {
                        fileStr = fileStr.Replace(a, pairs[a]);
                    }
                    // Passing false makes the writer overwrite the file. StreamWriter writes UTF-8
                    // without a byte-order mark, and WriteLine adds a trailing newline to the
                    // content.
                    StreamWriter sw = new StreamWriter(item, false);
                    sw.WriteLine(fileStr);
                    sw.Close();
                }
            }
        }


    }
}
