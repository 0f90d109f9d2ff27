using BasicModule;
using BasicModule.Investigation.Model;
using Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Tool;

namespace DetectionSystem
{
    /// <summary>
    /// 生成html窗口管理类
    /// </summary>
    public class WebHtmlManager
    {
        /// <summary>
        /// DateName and TimeName are column titles in the bronchial title list, not property names.
        /// GetRenmefenDataDict finds no property for them and leaves them empty; the caller fills
        /// them from the first record's time.
        /// </summary>
        public const string DateName = "Level Date";
        public const string TimeName = "Level Time";
        /// <summary>
        /// AcceptName is the one title that GetRenmefenDataDict reads from IsAccept, and only for an
        /// FvcPfmRecordAPIModel. Predicted and best-result rows always get an empty string for it.
        /// </summary>
        public const string AcceptName = "质控可否接受";

        /// <summary>
        /// Single shared instance, created on the first GetInstance call.
        /// </summary>
        private static WebHtmlManager _webBrowserManager = null;

        /// <summary>
        /// Creates the instance on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static WebHtmlManager GetInstance()
        {
            if (_webBrowserManager == null)
            {
                _webBrowserManager = new WebHtmlManager();
            }
            return _webBrowserManager;
        }

        /// <summary>
        /// 根据实体类数据，返回报告属性名与展示值的字典集合
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dataDict">最终结果数据集</param>
        /// <param name="data">业务逻辑实体类数据</param>
        /// <param name="state">1:肺功能记录，2:Z分数，3:最好值，4:预计值，5:LLN</param>
        /// <param name="vcMax"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetValue<T>(Dictionary<string, string> dataDict, T data, int state, int? vcMax)
        {
            // A null dictionary starts a fresh one. A non-null one is merged into, which lets
            // callers pass FVC, MVV and VC results through the same dictionary one after another.
            if (dataDict == null)
            {
                dataDict = new Dictionary<string, string>();
            }
            // A new PfmRecordTool is built only so its public fields can be read by reflection.
            // Each field whose name ends in "NAME" holds one display name, and every such name
            // becomes a key of the result.
            PfmRecordTool tool = new PfmRecordTool();
            FieldInfo[] infos = tool.GetType().GetFields();
            foreach (FieldInfo info in infos)
            {
                if (info.Name.EndsWith("NAME"))
                {
                    string name = info.GetValue(tool).ToString();
                    // FEV1*30 is skipped here because it is not read from a property; it is
                    // computed from FEV1 further down, or set to "--" after the loop.
                    if (name == "FEV1*30")
                    {
                        continue;
                    }
                    // Default property name: drop every '%', uppercase the first character and
                    // lowercase the rest, so "FEF25%" becomes "Fef25" and "PEF" becomes "Pef".
                    StringBuilder sb = new StringBuilder();
                    //格式：修改后属性中的百分号为Key
                    for (int i = 0; i < name.Length; i++)
                    {
                        char x = name[i];
                        if (x == '%')
                        {
                            continue;
                        }
                        //首字母大写，其他字母小写
                        if (i == 0)
                        {
                            sb.Append(x.ToString().ToUpper());
                        }
                        else
                        {
                            sb.Append(x.ToString().ToLower());
                        }
                    }
                    //报告Key中属性名
                    string key = sb.ToString();
                    // Names whose property does not follow the default rule are mapped by hand;
                    // for example "FEV1/FVC" would give "Fev1/fvc" by the rule but is stored as
                    // "Fev1per".
                    switch (name)
                    {
                        case "FET":
                            // Trial records (state 1) name the property "FET" in capitals; the
                            // other states use "Fet", which then becomes "BestFet", "FetZscore" or
                            // "FetLln".
                            if (state == 1)
                            {
                                key = "FET";
                            }
                            else
                            {
                                key = "Fet";
                            }
                            break;
                        case "FEV1/FVC":
                            key = "Fev1per";
                            break;
                        case "Vexp":
                            // Only trial records use "Vexp"; for the other states the base name is
                            // "Ev", giving for example "BestEv" or "EvLln".
                            if (state != 1)
                            {
                                key = "Ev";
                            }
                            else
                            {
                                key = "Vexp";
                            }
                            break;
                        case "FEF25%-75%":
                            key = "Mmef";
                            break;
                        case "FEV1/VCmax":
                            key = "Fev1pvcMax";
                            break;
                        case "FEF50%/FIF50%":
                            key = "Fef50pfif50";
                            break;
                        case "FEV1*30":
                            key = "Fev1M30";
                            break;
                        case "VCmax":
                            key = "VcMax";
                            break;
                        case "FEV0.5":
                            key = "Fevdot5";
                            break;
                        case "FIVC":
                            key = "Fic";
                            break;
                        case "FEV1/FEV6":
                            key = "Fev1pfev6";
                            break;
                        case "Vexp/FVC":
                            key = "Vexppfvc";
                            break;
                        default:
                            break;
                    }
                    //报告中显示的字符
                    string info_value = "--";
                    string keyName = key;
                    // The state picks the property variant: 3 gives "Best" + key, 2 gives key +
                    // "Zscore", 5 gives key + "Lln", and 1 and 4 use the key as is. FVC with state
                    // 5 reads "FvcLln".
                    if (state == 3)
                    {
                        keyName = "Best" + key;
                    }
                    else if (state == 2)
                    {
                        keyName = key + "Zscore";
                    }
                    else if (state == 5)
                    {
                        keyName = key + "Lln";
                    }
                    //获得实体类中属性的值
                    if (data != null)
                    {
                        // Stored values are integers scaled up; this divides them back. Ratios and
                        // FET use 0.001, MVV uses 0.01 with one decimal, RR uses 0.1, and all
                        // others use 0.01 with two decimals. Fvc = 345 shows "3.45", MVV = 9876
                        // shows "98.8", RR = 155 shows "15.5".
                        if (state == 4 || state == 5 || state == 1 || state == 3)
                        {
                            PropertyInfo pInfo = data.GetType().GetProperty(keyName);
                            if (pInfo != null)
                            {
                                object object_value = pInfo.GetValue(data, null);
                                int value;
                                // A null value or one whose text is not a whole number leaves "--"
                                // in place.
                                if (object_value != null && int.TryParse(object_value.ToString(), out value))
                                {
                                    int v = int.Parse(object_value.ToString());
                                    // A zero predicted value is treated as no prediction and shown
                                    // as "--".
                                    if (state == 4 && v == 0)
                                    {
                                        info_value = "--";
                                    }
                                    else if (name == "FEV1/FVC" || name == "FET" || (name == "FEV1/VCmax" && (state == 4 || state == 5)))
                                    {
                                        double x = Math.Round(v * 0.001, 2, MidpointRounding.AwayFromZero);
                                        info_value = x.ToString("0.00");
                                    }
                                    else if (name == "MVV")
                                    {
                                        double x = Math.Round(v * 0.01, 1, MidpointRounding.AwayFromZero);
                                        info_value = x.ToString("0.0");
                                    }
                                    else if (name == "RR")
                                    {
                                        double x = Math.Round(v * 0.1, 1, MidpointRounding.AwayFromZero);
                                        info_value = x.ToString("0.0");
                                    }
                                    else
                                    {
                                        double x = Math.Round(v * 0.01, 2, MidpointRounding.AwayFromZero);
                                        info_value = x.ToString("0.00");
                                    }
                                }
                            }
                        }
                        else if (state == 2)
                        {
                            // Z-scores are stored times 1000 and shown with three decimals: -1234
                            // becomes "-1.234".
                            PropertyInfo pInfo = data.GetType().GetProperty(keyName);
                            if (pInfo != null)
                            {
                                object object_value = pInfo.GetValue(data, null);
                                int value;
                                if (object_value != null && int.TryParse(object_value.ToString(), out value))
                                {
                                    int v = int.Parse(object_value.ToString());
                                    double x = Math.Round(v * 0.001, 3, MidpointRounding.AwayFromZero);
                                    info_value = x.ToString("0.000");
                                }
                            }
                        }
                    }
                    //如果数据未录入过，从tool取数据
                    if (info_value == "--" && dataDict.Keys.Contains(name) && dataDict[name] != "--")
                    {
                        continue;
                    }
                    //在str里只需要给枚举里包含的属性赋值就可以了，但还需要单独处理有可能为空的字段给它赋“--”
                    //处理实体类的Fev成员值
                    if (state == 1 || state == 3)
                    {
                        // The delegate reads a property by name and formats it with
                        // ToolManager.GetDataByType using the property's type name; it returns
                        // null when the record has no such property.
                        if (data != null)
                        {
                            Func<string, object> func = delegate(string ownName)
                            {
                                Object object_value = null;
                                PropertyInfo pInfo = data.GetType().GetProperty(ownName);
                                if (pInfo != null)
                                {
                                    object data_value = pInfo.GetValue(data, null);
                                    //格式化对象
                                    object_value = ToolManager.GetDataByType(pInfo.PropertyType.ToString(), data_value);
                                }
                                return object_value;
                            };
                            // FEV1*30 is the displayed FEV1 times 30 with one decimal, so "3.45"
                            // gives "103.5"; a FEV1 of "--" gives "--". This happens only for
                            // trials and best results.
                            if (name == "FEV1")
                            {
                                double x;
                                if (double.TryParse(info_value, out x))
                                {
                                    dataDict["FEV1*30"] = Math.Round(double.Parse(info_value) * 30, 1, MidpointRounding.AwayFromZero).ToString("0.0");
                                }
                                else
                                {
                                    dataDict["FEV1*30"] = "--";
                                }
                            }
                            else if (name == "FEV1/FEV6" || name == "Vexp/FVC")
                            {
                                // For trials the two ratios are recomputed from the raw properties
                                // instead of read: FEV1/FEV6 = Fev1 / Fev6 and Vexp/FVC = Vexp /
                                // Fvc. Fev1 = 280 and Fev6 = 350 give 0.8, shown "0.80".
                                if (state == 1)
                                {
                                    Object value1 = null;
                                    Object value2 = null;
                                    if (name == "FEV1/FEV6")
                                    {
                                        value1 = func.Invoke("Fev6");
                                        value2 = func.Invoke("Fev1");
                                    }
                                    else
                                    {
                                        value2 = func.Invoke("Vexp");
                                        value1 = func.Invoke("Fvc");
                                    }
                                    // Resetting to "--" first means the ratio shows a dash unless
                                    // both values parse as nonzero whole numbers.
                                    info_value = "--";
                                    if (value1 != null && value2 != null)
                                    {
                                        int v1 = 0;
                                        int v2 = 0;
                                        if (int.TryParse(value2.ToString(), out v2) && int.TryParse(value1.ToString(), out v1) && v2 != 0 && v1 != 0)
                                        {
                                            double x = (v2 * 1.0) / v1;
                                            double roundedRatio = Math.Round(x, 2, MidpointRounding.AwayFromZero);
                                            info_value = roundedRatio.ToString("0.00");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // VT appears in both MVV and VC records, so the record type decides the key:
                    // MVV data stores it as "MVVVT" and VC data as "VCVT". For any other type the
                    // key stays "VT" and is removed after the loop.
                    if (name == "VT")
                    {
                        if (data is MvvRawPfmRecordAPIModel || data is InspectionSheetAPIModel.MvvInspectionResultAPIModel)
                        {
                            name = "MVVVT";
                        }
                        if (data is VcRawPfmRecordAPIModel || data is InspectionSheetAPIModel.VcInspectionResultAPIModel)
                        {
                            name = "VCVT";
                        }
                    }
                    // For trials, VCmax and FEV1/VCmax come from the vcMax argument, not from the
                    // record, and are "--" when vcMax is null or zero.
                    if (state == 1)
                    {
                        if (name == "VCmax" || name == "FEV1/VCmax")
                        {
                            info_value = "--";
                            if (vcMax != null && vcMax != 0)
                            {
                                // FEV1/VCmax divides the already displayed FEV1 by vcMax scaled by
                                // 0.01: FEV1 "3.45" and vcMax 412 give 3.45 / 4.12 = 0.837, shown
                                // "0.84". The FEV1 entry must already be in the dictionary, or the
                                // lookup throws.
                                if (name == "FEV1/VCmax")
                                {
                                    double value;
                                    if (double.TryParse(dataDict["FEV1"], out value))
                                    {
                                        double x = double.Parse(dataDict["FEV1"]);
                                        double ratio = Math.Round(x, 2, MidpointRounding.AwayFromZero) / Math.Round(((int)vcMax) * 0.01, 2, MidpointRounding.AwayFromZero);
                                        double roundedRatio = Math.Round(ratio, 2, MidpointRounding.AwayFromZero);
                                        info_value = roundedRatio.ToString("0.00");
                                    }
                                }
                                else
                                {
                                    // VCmax alone is vcMax scaled by 0.01 with two decimals, so
                                    // 412 shows "4.12".
                                    info_value = Math.Round(((int)vcMax) * 0.01, 2, MidpointRounding.AwayFromZero).ToString("0.00");
                                }
                            }
                        }
                    }
                    // The value is stored under the display name, possibly renamed above, and
                    // replaces any earlier value for that name.
                    dataDict[name] = info_value;
                }
            }
            // A leftover "VT" key comes only from records that are neither MVV nor VC types and is
            // dropped so it never reaches the report.
            if (dataDict.Keys.Contains("VT"))
            {
                dataDict.Remove("VT");
            }
            // Every result carries a FEV1*30 key, even for states that never compute it.
            if (!dataDict.Keys.Contains("FEV1*30"))
            {
                dataDict["FEV1*30"] = "--";
            }
            // These two calls make sure MVVVT and VCVT are always present: from the predicted
            // model for states 4 and 5, otherwise "--".
            dataDict = GetMvvVtDataDict(dataDict, data, state);
            dataDict = GetVcVtDataDict(dataDict, data, state);
            return dataDict;
        }

        /// <summary>
        /// 格式化传入的数字类型，保留number位数字
        /// </summary>
        /// <param name="value">需要格式化的数字</param>
        /// <param name="number">需要保留的数字位数</param>
        /// <returns></returns>
        private string GetData(int? value, int number)
        {
            // The rate is 10 to the power of minus number, built by repeated division: number 2
            // gives 0.01 and the format "0.00", so 123 becomes "1.23". A number of zero keeps the
            // value whole with format "0".
            double rate = 1;
            for (int i = 0; i < number; i++)
            {
                rate /= 10.0;
            }
            string formatString = number > 0 ? "0." + new string('0', number) : "0";
            return GetData(value, rate, number, formatString);
        }

        /// <summary>
        /// 格式化传入的数字类型，保留number位数字
        /// </summary>
        /// <param name="value">需要格式化的数字</param>
        /// <param name="rate">转化率</param>
        /// <param name="number">需要保留的数字位数</param>
        /// <param name="format">格式化字符串</param>
        /// <returns></returns>
        private string GetData(int? value, double rate, int number, string format)
        {
            // A null value gives "--" instead of a number.
            string info_value = "--";
            if (value != null)
            {
                double x = Math.Round(((int)value) * rate, number, MidpointRounding.AwayFromZero);
                info_value = x.ToString(format);
            }
            return info_value;
        }

        /// <summary>
        /// 把需要计算的MVVVT计算出来
        /// </summary>
        /// <param name="dataDict"></param>
        /// <param name="data"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetMvvVtDataDict<T>(Dictionary<string, string> dataDict, T data, int state)
        {
            // The key is only filled when no earlier step set it, so an MVVVT value taken from MVV
            // records is never overwritten.
            if (!dataDict.Keys.Contains("MVVVT"))
            {
                int? value = null;
                // Only the predicted model carries MVV tidal volume figures; the cast goes through
                // object because T is generic. State 4 reads the predicted value and state 5 the
                // lower limit; any other state leaves the value null, which GetData turns into
                // "--".
                if (data is PredictedPfmAPIModel)
                {
                    PredictedPfmAPIModel model = (PredictedPfmAPIModel)(object)data;
                    if (state == 4)
                    {
                        value = model.MvvVt;
                    }
                    else if (state == 5)
                    {
                        value = model.MvvVtLln;
                    }
                    dataDict["MVVVT"] = GetData(value, 2);
                }
                else
                {
                    dataDict["MVVVT"] = "--";
                }
            }
            return dataDict;
        }

        /// <summary>
        /// 把需要计算的VCVT计算出来
        /// </summary>
        /// <param name="dataDict"></param>
        /// <param name="data"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetVcVtDataDict<T>(Dictionary<string, string> dataDict, T data, int state)
        {
            // Same rule as the MVVVT step: the key is filled only when VC records did not already
            // supply it.
            if (!dataDict.Keys.Contains("VCVT"))
            {
                int? value = null;
                // State 4 reads VcVt and state 5 VcVtLln from the predicted model, both shown with
                // two decimals; anything else gives "--".
                if (data is PredictedPfmAPIModel)
                {
                    PredictedPfmAPIModel model = (PredictedPfmAPIModel)(object)data;
                    if (state == 4)
                    {
                        value = model.VcVt;
                    }
                    else if (state == 5)
                    {
                        value = model.VcVtLln;
                    }
                    dataDict["VCVT"] = GetData(value, 2);
                }
                else
                {
                    dataDict["VCVT"] = "--";
                }
            }
            return dataDict;
        }

        /// <summary>
        /// 根据转化率把传入的fvc记录中的值转化成ml
        /// </summary>
        /// <param name="lln"></param>
        /// <param name="rate"></param>
        /// <returns></returns>
        private FvcPfmRecordAPIModel GetFvcPfmRecord(FvcPfmRecordAPIModel lln, double rate, params string[] shields)
        {
            // Builds a new record whose numeric properties are the source values times rate. Names
            // listed in shields are copied unscaled.
            double num;
            FvcPfmRecordAPIModel mlModel = new FvcPfmRecordAPIModel();
            foreach (PropertyInfo pro in lln.GetType().GetProperties())
            {
                object value = pro.GetValue(lln, null);
                // Properties that are null or whose text does not parse as a double are not passed
                // on, so the new record keeps its own default for them.
                if (value != null)
                {
                    if (double.TryParse(value.ToString(), out num))
                    {
                        double x = double.Parse(value.ToString());
                        //如果属性与mlModel一致，则找到mlModel对应属性
                        PropertyInfo mlPro = mlModel.GetType().GetProperty(pro.Name);
                        double mlValue = x;
                        if (!shields.Contains(pro.Name))
                        {
                            mlValue = x * rate;
                        }
                        ToolManager.SetModel(mlPro, mlValue, mlModel, lln);
                    }
                }
            }
            return mlModel;
        }

        /// <summary>
        /// 生成定制支气管舒张报告
        /// </summary>
        /// <param name="inspectionSheet"></param>
        /// <param name="webBrowser"></param>
        public bool GenerateRenmefenReportWebBrowser(InspectionSheetAPIModel inspectionSheet, WebBrowser webBrowser, List<Dictionary<int, FvcPfmRecordAPIModel>> dataDictList)
        {
            // Fills the bronchial template and writes it beside the template as
            // "renmefenBronchialDilationReport1.html", overwriting any earlier copy.
            // InspectionItemList must not be null. Height and Weight must parse with double.Parse,
            // which throws otherwise. dataDictList needs at least two entries: [0] holds the
            // trials before medication and [1] the trials after, each keyed by trial number.
            // Returns false when there are no items or the template is missing.
            if (inspectionSheet != null && inspectionSheet.InspectionItemList.Count > 0)
            {
                // 名称
                string name = inspectionSheet.Name;
                // 性别
                string sex = "";
                // A Sex of "0" is male; any other value, including null or empty, gets the female
                // title.
                if (inspectionSheet.Sex == "0")
                {
                    sex = ResourceCulture.GetString("editPatientFormMaleTitle");
                }
                else
                {
                    sex = ResourceCulture.GetString("editPatientFormFemaleTitle");
                }
                // 年龄
                string age = inspectionSheet.Age;
                // 身高
                double heightDouble = Math.Round(double.Parse(inspectionSheet.Height), 1, MidpointRounding.AwayFromZero);
                string height = heightDouble.ToString("0.0") + "cm";
                // 体重
                double weightDouble = Math.Round(double.Parse(inspectionSheet.Weight), 1, MidpointRounding.AwayFromZero);
                string weight = weightDouble.ToString("0.0") + "kg";
                // 编号
                string number = inspectionSheet.Number;
                // 医疗机构
                string organization = WebUtility.HtmlEncode(inspectionSheet.Institution).Replace("\r\n", "<br>");
                string fileName = "renmefenBronchialDilationReport";
                // 读取HTML字符串
                string htmlName = DetectionClient.GetInstance().PageBasePath + fileName + ".html";
                // The template has the same base name as the page written below, without the "1"
                // suffix.
                if (!File.Exists(htmlName))
                {
                    return false;
                }
                byte[] HTMLData = File.ReadAllBytes(htmlName);
                if (HTMLData == null)
                {
                    return false;
                }
                string html = Encoding.GetEncoding("UTF-8").GetString(HTMLData);
                // 基础数据
                html = html.Replace("$number", WebUtility.HtmlEncode(number)).Replace("$name", WebUtility.HtmlEncode(name)).Replace("$sex", sex).Replace("$height", height).Replace("$weight", weight).Replace("$organization", organization).Replace("$age", WebUtility.HtmlEncode(age));
                //肺功能数据
                List<FvcPfmRecordAPIModel> beforeList = new List<FvcPfmRecordAPIModel>();
                List<FvcPfmRecordAPIModel> afterList = new List<FvcPfmRecordAPIModel>();
                // Splits the sheet's FVC trials into before- and after-medication lists; only
                // their counts and first entries are used here.
                PfmRecordTool.RefInspectionSheetFvcPfmRecordList(inspectionSheet, beforeList, afterList, -1);
                string beforeTestCount = beforeList.Count.ToString();
                string afterTestCount = afterList.Count.ToString();
                html = html.Replace("$beforeTestCount", beforeTestCount).Replace("$afterTestCount", afterTestCount);
                InspectionSheetAPIModel.FvcInspectionResultAPIModel beforeBestResult = new InspectionSheetAPIModel.FvcInspectionResultAPIModel();
                InspectionSheetAPIModel.FvcInspectionResultAPIModel afterBestResult = new InspectionSheetAPIModel.FvcInspectionResultAPIModel();
                PfmRecordTool.RefInspectionSheetFvcResult(inspectionSheet, ref beforeBestResult, ref afterBestResult);
                // The title list fixes the columns and key order of every row dictionary built by
                // GetRenmefenDataDict on this page.
                string[] titleList = { WebHtmlManager.DateName, WebHtmlManager.TimeName, "FVC", "FEV1", "FEV3", "FEV6", "FEV1/FVC", "FEV1/FEV6", "FEV3/FVC", "PEF", "FEF25%-75%", "FEF25%", "FEF50%", "FEF75%", "Vexp", "Vexp/FVC", WebHtmlManager.AcceptName };
                // The first item decides the device type: a reference item uses the device of the
                // reference FVC item loaded from the client, and if that load returns null the
                // loop moves on to the next item.
                int pef_type = 0;
                foreach (var item in inspectionSheet.InspectionItemList)
                {
                    // 如果是参照肺功能
                    if (item.IsReference == 1)
                    {
                        // 看看参照里使用的是哪个设备
                        InspectionItem referenceInspectionItem = DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(inspectionSheet.Id);
                        if (referenceInspectionItem == null)
                        {
                            continue;
                        }
                        pef_type = referenceInspectionItem.DeviceType;
                        break;
                    }
                    else
                    {
                        pef_type = item.DeviceType;
                        break;
                    }
                }
                // Device type 1 shows "PF280", 2 shows "PF680", and any other value leaves the
                // name empty.
                string deviceTypeName = "";
                if (pef_type == 1)
                {
                    deviceTypeName = "PF280";
                }
                else if (pef_type == 2)
                {
                    deviceTypeName = "PF680";
                }
                string deviceSn = "";
                string beforeTimeStr = "";
                string afterTimeStr = "";
                // The serial number comes from the first before-trial and falls back to the first
                // after-trial; each group's first trial also supplies the date and time used for
                // its best row.
                if (beforeList.Count > 0)
                {
                    deviceSn = beforeList[0].DeviceSn;
                    beforeTimeStr = beforeList[0].Time;
                }
                if (afterList.Count > 0)
                {
                    if (string.IsNullOrEmpty(deviceSn))
                    {
                        deviceSn = afterList[0].DeviceSn;
                    }
                    afterTimeStr = afterList[0].Time;
                }
                html = html.Replace("$deviceTypeName", deviceTypeName).Replace("$deviceSn", WebUtility.HtmlEncode(deviceSn));
                string beforeDataStr = GetRenmefenDataStr(dataDictList[0], titleList);
                string afterDataStr = GetRenmefenDataStr(dataDictList[1], titleList);
                List<int> beforeKeyList = new List<int>();
                List<int> afterKeyList = new List<int>();
                // The trial numbers are sorted so that they line up with the rows from
                // GetRenmefenDataStr, which walks the same keys in ascending order. Keys {3, 1}
                // give "[1,3]" and rows for trials 1 and 3 in that order.
                beforeKeyList.AddRange(dataDictList[0].Keys);
                afterKeyList.AddRange(dataDictList[1].Keys);
                beforeKeyList.Sort();
                string beforeNumberStr = JsonConvert.SerializeObject(beforeKeyList);
                afterKeyList.Sort();
                string afterNumberStr = JsonConvert.SerializeObject(afterKeyList);
                // Predicted zeros come out as empty strings here, which GetRateDict then treats as
                // having no percentage.
                Dictionary<string, string> predicatedDict = GetRenmefenDataDict(inspectionSheet.PredictedPfmRecord, titleList);
                string predicatedStr = JsonConvert.SerializeObject(predicatedDict);
                // The best rows carry no time of their own, so their date and time columns are
                // filled from the first trial of the matching group.
                Dictionary<string, string> beforeBestDict = GetRenmefenDataDict(beforeBestResult, titleList);
                if (!string.IsNullOrEmpty(beforeTimeStr))
                {
                    beforeBestDict[WebHtmlManager.DateName] = beforeTimeStr.ConvertToDateTime().ToString("yyyy-MM-dd");
                    beforeBestDict[WebHtmlManager.TimeName] = beforeTimeStr.ConvertToDateTime().ToString("HH:mm");
                }
                Dictionary<string, string> afterBestDict = GetRenmefenDataDict(afterBestResult, titleList);
                if (!string.IsNullOrEmpty(afterTimeStr))
                {
                    afterBestDict[WebHtmlManager.DateName] = afterTimeStr.ConvertToDateTime().ToString("yyyy-MM-dd");
                    afterBestDict[WebHtmlManager.TimeName] = afterTimeStr.ConvertToDateTime().ToString("HH:mm");
                }
                string beforeBestStr = JsonConvert.SerializeObject(beforeBestDict);
                string afterBestStr = JsonConvert.SerializeObject(afterBestDict);
                // Three percentage tables: before best over predicted, after best over predicted,
                // and after best over before best. An after FEV1 of "2.20" over a before FEV1 of
                // "2.00" gives "110.0%".
                Dictionary<string, string> beforeBestPPredDict = GetRateDict(beforeBestDict, predicatedDict);
                Dictionary<string, string> afterBestPPredDict = GetRateDict(afterBestDict, predicatedDict);
                Dictionary<string, string> afterBestPBeforeBestDict = GetRateDict(afterBestDict, beforeBestDict);
                string beforeBestpPredStr = JsonConvert.SerializeObject(beforeBestPPredDict);
                string afterBestpPredStr = JsonConvert.SerializeObject(afterBestPPredDict);
                string afterBestpBeforeBestStr = JsonConvert.SerializeObject(afterBestPBeforeBestDict);
                html = html.Replace("$beforeIndexsStr", beforeNumberStr).Replace("$afterIndexsStr", afterNumberStr).Replace("$beforeDatasStr", beforeDataStr).Replace("$afterDatasStr", afterDataStr).Replace("$predicatedStr", predicatedStr).Replace("$beforeBestStr", beforeBestStr).Replace("$afterBestStr", afterBestStr).Replace("$beforeBestpPredStr", beforeBestpPredStr).Replace("$afterBestpPredStr", afterBestpPredStr).Replace("$afterBestpBeforeBestStr", afterBestpBeforeBestStr);
                // The false argument makes the writer overwrite any page already at this path.
                System.IO.StreamWriter sw = new System.IO.StreamWriter(DetectionClient.GetInstance().PageBasePath + fileName + "1.html", false);
                sw.WriteLine(html);
                sw.Close();
                // Without a browser the page is still written and the method still returns true.
                if (webBrowser != null)
                {
                    webBrowser.Navigate(DetectionClient.GetInstance().PageBasePath + fileName + "1.html");
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Divides each numerator entry by the entry with the same key and shows it as a percentage
        /// with one decimal. denominatorDict must contain every key in numeratorDict. Empty, non-numeric or
        /// zero-denominator pairs give "", so date and time columns always come out empty.
        /// </summary>
        public Dictionary<string, string> GetRateDict(Dictionary<string, string> numeratorDict, Dictionary<string, string> denominatorDict)
        {
            // Only keys in numeratorDict are visited, so the result has exactly its keys. For
            // example "3.40" over "4.00" gives 85.0, shown "85.0%".
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (var key in numeratorDict.Keys)
            {
                string numeratorText = numeratorDict[key];
                string denominatorText = denominatorDict[key];
                string rate = "";
                double value;
                if (!string.IsNullOrEmpty(numeratorText) && !string.IsNullOrEmpty(denominatorText) && double.TryParse(numeratorText, out value) && double.TryParse(denominatorText, out value))
                {
                    double numerator = double.Parse(numeratorText);
                    double denominator = double.Parse(denominatorText);
                    if (denominator != 0)
                    {
                        // The percentage is rounded to one decimal with midpoints away from zero
                        // before the "%" sign is added.
                        rate = Math.Round((numerator * 100) / denominator, 1, MidpointRounding.AwayFromZero).ToString("0.0") + "%";
                    }
                }
                dict[key] = rate;
            }
            return dict;
        }

        /// <summary>
        /// Builds one report row keyed by each title in titleList, in that order. Missing or
        /// unreadable values give an empty string, never "--". Best-result objects read properties
        /// with a "Best" prefix, and predicted zeros count as missing.
        /// </summary>
        public Dictionary<string, string> GetRenmefenDataDict<T>(T t, string[] titleList)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (var title in titleList)
            {
                string info_value = "";
                // The accept column is filled only for a trial record; other types leave it empty.
                if (title == AcceptName)
                {
                    if (t is FvcPfmRecordAPIModel)
                    {
                        FvcPfmRecordAPIModel model = (FvcPfmRecordAPIModel)(object)t;
                        info_value = model.IsAccept.ToString();
                    }
                }
                else
                {
                    // The key does not depend on the property being visited, so the loop only
                    // looks for the single property whose name equals the key and stops there.
                    PropertyInfo[] proArry = t.GetType().GetProperties();
                    foreach (var item in proArry)
                    {
                        string key = "";
                        if (title == "FEV1/FVC")
                        {
                            key = "Fev1per";
                        }
                        else if (title == "FEF25%-75%")
                        {
                            key = "Mmef";
                        }
                        else if (title == "Vexp" && t is InspectionSheetAPIModel.FvcInspectionResultAPIModel)
                        {
                            key = "Ev";
                        }
                        else
                        {
                            // Titles not handled above go through GetRenmefenKey, for example
                            // "FEV3/FVC" becomes "Fev3pfvc". Date and time titles give names with
                            // a space, which match no property.
                            key = GetRenmefenKey(title);
                        }
                        // Best results add the "Best" prefix, so "FVC" looks up "BestFvc".
                        if (t is InspectionSheetAPIModel.FvcInspectionResultAPIModel)
                        {
                            key = "Best" + key;
                        }
                        if (item.Name == key)
                        {
                            object value = item.GetValue(t, null);
                            int tempValue;
                            // A null value or one that is not a whole number leaves the cell
                            // empty.
                            if (value == null || !int.TryParse(value.ToString(), out tempValue))
                            {
                                break;
                            }
                            if ((t is PredictedPfmAPIModel) && tempValue == 0)
                            {
                                info_value = "";
                                break;
                            }
                            // FEV1/FVC is stored times 1000 and the other columns times 100; 812
                            // shows "0.81" and 345 shows "3.45".
                            if (title == "FEV1/FVC")
                            {
                                double temp = Math.Round(tempValue * 0.001, 2, MidpointRounding.AwayFromZero);
                                info_value = temp.ToString("0.00");
                            }
                            else
                            {
                                double temp = Math.Round(tempValue * 0.01, 2, MidpointRounding.AwayFromZero);
                                info_value = temp.ToString("0.00");
                            }
                            break;
                        }
                    }
                    // For best results FEV3/FVC is recomputed from BestFev3 / BestFvc and replaces
                    // any value read above: 300 over 360 gives "0.83". A null or zero BestFvc or a
                    // null BestFev3 leaves the earlier value.
                    if (t is InspectionSheetAPIModel.FvcInspectionResultAPIModel)
                    {
                        if (title == "FEV3/FVC")
                        {
                            InspectionSheetAPIModel.FvcInspectionResultAPIModel model = t as InspectionSheetAPIModel.FvcInspectionResultAPIModel;
                            if (model.BestFvc != null && model.BestFvc != 0)
                            {
                                if (model.BestFev3 != null)
                                {
                                    info_value = Math.Round((((int)model.BestFev3) * 1.0) / model.BestFvc.Value, 2, MidpointRounding.AwayFromZero).ToString("0.00");
                                }
                            }
                        }
                    }
                }
                dict[title] = info_value;
            }
            return dict;
        }

        /// <summary>
        /// Trial numbers are sorted ascending so the rows come out in the same order as the sorted
        /// index list the caller writes beside them. An empty dictionary gives "[]".
        /// </summary>
        public string GetRenmefenDataStr(Dictionary<int, FvcPfmRecordAPIModel> sourceDataDict, string[] titleList)
        {
            List<int> indexList = new List<int>();
            foreach (var index in sourceDataDict.Keys)
            {
                indexList.Add(index);
            }
            indexList.Sort();
            List<Dictionary<string, string>> dataDictList = new List<Dictionary<string, string>>();
            for (int i = 0; i < indexList.Count; i++)
            {
                int index = indexList[i];
                FvcPfmRecordAPIModel model = sourceDataDict[index];
                Dictionary<string, string> dataDict = GetRenmefenDataDict(model, titleList);
                dataDictList.Add(dataDict);
            }
            return JsonConvert.SerializeObject(dataDictList);
        }

        /// <summary>
        /// Lowercases all but the first character, turns '/' into 'p' and drops '%': "FEV1/FEV6"
        /// gives "Fev1pfev6" and "FEF25%" gives "Fef25". The first character is only uppercased,
        /// never replaced or dropped, and an empty title gives an empty key.
        /// </summary>
        public string GetRenmefenKey(string title)
        {
            string key = "";
            for (int i = 0; i < title.Length; i++)
            {
                char x = title[i];
                if (i == 0)
                {
                    key += x.ToString().ToUpper();
                }
                else if (x == '/')
                {
                    key += "p";
                }
                else if (x == '%')
                {
                    continue;
                }
                else
                {
                    key += x.ToString().ToLower();
                }
            }
            return key;
        }

        /// <summary>
        /// 生成报告
        /// </summary>
        /// <param name="inspectionSheet"></param>
        /// <param name="webBrowser"></param>
        public bool GenerateReportWebBrowser(InspectionSheetAPIModel inspectionSheet, WebBrowser webBrowser)
        {
            // Returns false for a null sheet or one with no items; the item list itself must not
            // be null.
            if (inspectionSheet != null && inspectionSheet.InspectionItemList.Count > 0)
            {
                #region 查询检查单类型
                // The same ReportInfo JSON is read into both version shapes; a null ReportInfo is
                // passed in as an empty string.
                InspectionSheetAPIModel.SheetReportInfoVer101 info = JsonConvert.DeserializeObject<InspectionSheetAPIModel.SheetReportInfoVer101>(inspectionSheet.ReportInfo ?? "", new JsonSerializerSettings { ContractResolver = new CustormContractResolver() });//2016-3-8 添加报告信息
                InspectionSheetAPIModel.SheetReportInfoVer102 info2 = JsonConvert.DeserializeObject<InspectionSheetAPIModel.SheetReportInfoVer102>(inspectionSheet.ReportInfo ?? "", new JsonSerializerSettings { ContractResolver = new CustormContractResolver() });//2016-6-16 添加新报告信息

                #region Ver101 ReportInfo
                // Without saved settings, users with edit rights get template 3 and others
                // template 1; both choose the Standard page below, so only the $template value
                // differs.
                bool canEdit = ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.Editor);
                string sheetReportSubHead = "";
                string sheetReportAddress = "";
                string sheetPhone = "";
                bool showBestCurveVer101 = false;
                int fvcTemplateSettingVer101 = canEdit ? 3 : 1;
                bool fvcUseQualityLevelVer101 = false;
                int broTemplateSettingVer101 = canEdit ? 3 : 1;
                bool broUseQualityLevelVer101 = false;
                bool showPredicateVer102 = false;
                bool showAfterMedicateVer102 = false;
                if (info != null)
                {
                    sheetReportSubHead = info.ReportSubHead ?? "";
                    sheetReportAddress = info.ReportAddress ?? "";
                    sheetPhone = info.ReportPhone ?? "";
                    // Version "1.0.1" stores each setting separately. Version "1.0.2" shares one
                    // quality-level flag between both report kinds and applies its template type
                    // to the FVC or the bronchial report depending on SheetType. Other versions
                    // keep the defaults but still use the subhead, address and phone.
                    if (info.Version == "1.0.1")
                    {
                        showBestCurveVer101 = info.ShowBestCurve ?? false;
                        fvcTemplateSettingVer101 = info.FvcTemplateSetting ?? (canEdit ? 3 : 1);
                        fvcUseQualityLevelVer101 = info.FvcUseQualityLevel ?? false;
                        broTemplateSettingVer101 = info.BroTemplateSetting ?? (canEdit ? 3 : 1);
                        broUseQualityLevelVer101 = info.BroUseQualityLevel ?? false;
                    }
                    else if (info.Version == "1.0.2")
                    {
                        bool useQualityLevel = info2.QualityLevel ?? false;
                        broUseQualityLevelVer101 = useQualityLevel;
                        fvcUseQualityLevelVer101 = useQualityLevel;
                        showPredicateVer102 = info2.ShowPredicate ?? false;
                        showBestCurveVer101 = info2.ShowBestCurve ?? false;
                        showAfterMedicateVer102 = info2.ShowAfterMedicate ?? false;
                        if (info2.SheetType == 1)
                        {
                            fvcTemplateSettingVer101 = info2.TemplateType;
                        }
                        else if (info2.SheetType == 2)
                        {
                            broTemplateSettingVer101 = info2.TemplateType;
                        }
                    }
                }
                #endregion
                #endregion
                // 检查单类型
                int type = 0;
                //判断请求的检查单中是否含有大小气道或用气呼吸
                int fvcMvvVc = 0;
                //检查项类型集合
                List<int> typeList = new List<int>();
                List<int> refenceTypeList = new List<int>();
                List<FvcPfmRecordAPIModel> fvcPfmList = new List<FvcPfmRecordAPIModel>();
                List<MvvRawPfmRecordAPIModel> mvvPfmList = new List<MvvRawPfmRecordAPIModel>();
                List<VcRawPfmRecordAPIModel> vcPfmList = new List<VcRawPfmRecordAPIModel>();
                List<InspectionSheetAPIModel.InspectionItemAPIModel> refenceItemList = new List<InspectionSheetAPIModel.InspectionItemAPIModel>();
                int? beforeVcMax = null;
                int? afterVcMax = null;
                // Fills the before and after VC maximums used for the VCmax and FEV1/VCmax
                // columns.
                PfmRecordTool.RefVcMax(inspectionSheet, ref beforeVcMax, ref afterVcMax, 1);
                foreach (var item in inspectionSheet.InspectionItemList)
                {
                    typeList.Add(item.Type);
                    if (item.Type == 1)
                    {
                        fvcMvvVc = 1;
                        // A null trial list on the item is replaced with an empty list, which
                        // changes the sheet passed in.
                        if (item.FvcPfmRecordList == null)
                        {
                            item.FvcPfmRecordList = new List<FvcPfmRecordAPIModel>();
                        }
                        List<FvcPfmRecordAPIModel> fvcTempList = item.FvcPfmRecordList;
                        fvcTempList.ForEach(delegate(FvcPfmRecordAPIModel pfm)
                        {
                            // Only trials marked IsSelect == 1 reach the report.
                            if (pfm.IsSelect == 1)
                            {
                                fvcPfmList.Add(pfm);
                            }
                        });
                    }
                    else if (item.Type == 2)
                    {
                        fvcMvvVc = 2;
                    }
                    else if (item.Type == 3)
                    {
                        fvcMvvVc = 1;
                        if (item.MvvPfmRecordList == null)
                        {
                            item.MvvPfmRecordList = new List<MvvRawPfmRecordAPIModel>();
                        }
                        List<MvvRawPfmRecordAPIModel> mvvTempList = item.MvvPfmRecordList;
                        mvvTempList.ForEach(delegate(MvvRawPfmRecordAPIModel pfm)
                        {
                            if (pfm.IsSelect == 1)
                            {
                                mvvPfmList.Add(pfm);
                            }
                        });
                    }
                    else if (item.Type == 4)
                    {
                        fvcMvvVc = 1;
                        if (item.VcPfmRecordList == null)
                        {
                            item.VcPfmRecordList = new List<VcRawPfmRecordAPIModel>();
                        }
                        List<VcRawPfmRecordAPIModel> vcTempList = item.VcPfmRecordList;
                        vcTempList.ForEach(delegate(VcRawPfmRecordAPIModel pfm)
                        {
                            if (pfm.IsSelect == 1)
                            {
                                vcPfmList.Add(pfm);
                            }
                        });
                    }
                    // A reference item takes its device type from the reference FVC item loaded
                    // from the client. The reference items themselves are loaded only when the
                    // bronchial template is 2, so their types can switch on the MVV and VC
                    // sections.
                    if (item.IsReference == 1)
                    {
                        InspectionItem referenceInspectionItem = DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(inspectionSheet.Id);
                        if (referenceInspectionItem != null)
                        {
                            type = referenceInspectionItem.DeviceType;
                        }
                        if (broTemplateSettingVer101 == 2)
                        {
                            refenceItemList = DetectionClient.GetInstance().SyncLoadReferenceInspectionItemAPIModels(inspectionSheet.Id, false);
                            List<InspectionSheetAPIModel.InspectionItemAPIModel> tempList1 = refenceItemList;
                            tempList1.ForEach(delegate(InspectionSheetAPIModel.InspectionItemAPIModel refer)
                            {
                                refenceTypeList.Add(refer.Type);
                            });
                        }
                    }
                    else
                    {
                        // Assigned per item, so the last item processed decides the device type.
                        type = item.DeviceType;
                    }
                }
                string patientName = inspectionSheet.Name;
                // Same sex rule as the renmefen page: "0" is male, anything else female.
                string sex = inspectionSheet.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle");
                string birth = inspectionSheet.Birth.ConvertToDateTime().ToString("yyyy-MM-dd");
                // Height and weight must parse as numbers; double.Parse throws otherwise.
                string height = Math.Round(double.Parse(inspectionSheet.Height), 1, MidpointRounding.AwayFromZero).ToString("0.0") + "cm";
                string weight = Math.Round(double.Parse(inspectionSheet.Weight), 1, MidpointRounding.AwayFromZero).ToString("0.0") + "kg";
                string phone = string.IsNullOrEmpty(inspectionSheet.Phone) ? "" : inspectionSheet.Phone;
                string position = string.IsNullOrEmpty(inspectionSheet.Position) ? "" : inspectionSheet.Position;
                // 工龄
                string workingLife = inspectionSheet.WorkAge == 0 ? "" : inspectionSheet.WorkAge + ResourceCulture.GetString("pulmonaryScreeningFormYearTitle");
                // 民族
                string nation = inspectionSheet.EthnicityName;
                #region Ver102 SaveInfo
                // 吸烟史
                string smokingHistory = "";
                // 门诊/住院/体检编号
                string hospitalNumber = "";
                // 编号类型
                string numberType = "";
                // 血氧饱和度
                string spo2 = "";
                //药物使用史
                string medicationHistory = "";
                //申请原因
                string applyReason = "";
                //申请科室
                string applyDepartment = "";
                //申请医生
                string applyDoctor = "";
                // Without basic sheet info these fields stay empty strings.
                if (inspectionSheet.SheetBasicInfo != null)
                {
                    smokingHistory = inspectionSheet.SheetBasicInfo.SmokingHistory;
                    hospitalNumber = inspectionSheet.SheetBasicInfo.HospitalNumber;
                    numberType = inspectionSheet.SheetBasicInfo.NumberType;
                    // Blood oxygen gets a "%" sign only when a value exists.
                    spo2 = string.IsNullOrEmpty(inspectionSheet.SheetBasicInfo.Spo2) ? "" : inspectionSheet.SheetBasicInfo.Spo2 + "%";
                    medicationHistory = inspectionSheet.SheetBasicInfo.MedicationHistory;
                    applyReason = inspectionSheet.SheetBasicInfo.ApplyReason;
                    applyDepartment = inspectionSheet.SheetBasicInfo.ApplyDepartment;
                    applyDoctor = inspectionSheet.SheetBasicInfo.ApplyDoctor;
                }
                #endregion
                // 体温
                string temperature = "";
                // The temperature unit follows the interface language: " Celsius" in English, "℃"
                // otherwise.
                if (ResourceCulture.language == ResourceCulture.Language.English)
                {
                    temperature = string.IsNullOrEmpty(inspectionSheet.Temperature) ? "" : inspectionSheet.Temperature + " Celsius";
                }
                else
                {
                    temperature = string.IsNullOrEmpty(inspectionSheet.Temperature) ? "" : inspectionSheet.Temperature + "℃";
                }
                // 大气压
                string atmosUnit = "";
                // Atmospheric unit 0 is mmHg, 1 is hpa, and any other value adds no unit to the
                // pressure.
                if (inspectionSheet.AtmosUnit == 0)
                {
                    atmosUnit = "mmHg";
                }
                else if (inspectionSheet.AtmosUnit == 1)
                {
                    atmosUnit = "hpa";
                }
                string atmos = string.IsNullOrEmpty(inspectionSheet.Atmos) ? "" : inspectionSheet.Atmos + atmosUnit;
                // 预计值算法名称
                string algorithmName = "";
                if (inspectionSheet.PredictedPfmRecord != null)
                {
                    algorithmName = inspectionSheet.PredictedPfmRecord.AlgorithmName;
                }
                // The FVC section shows for item types 1 or 2; MVV and VC sections also show when
                // only a loaded reference item has that type.
                bool showFvcItem = typeList.Contains(1) || typeList.Contains(2);
                bool showMvvItem = typeList.Contains(3) || refenceTypeList.Contains(3);
                bool showVcItem = typeList.Contains(4) || refenceTypeList.Contains(4);
                // 地址
                string address = "";
                if (string.IsNullOrEmpty(inspectionSheet.Address))
                {
                    address = "";
                }
                else
                {
                    // Splitting on ", " and joining the parts removes those separators, so "A, B,
                    // C" becomes "ABC".
                    string[] street = inspectionSheet.Address.Split(new[] { ", " }, StringSplitOptions.None);
                    for (int i = 0; i < street.Length; i++)
                    {
                        address += street[i];
                    }
                }
                // 诊断
                string result = string.IsNullOrEmpty(inspectionSheet.Result) ? "" : inspectionSheet.Result;
                // 医疗机构
                string organization = inspectionSheet.Institution;
                // 操作者
                string operatorName = inspectionSheet.DoctorName;
                // 检查单号
                string sheetNumber = inspectionSheet.SheetNumber;
                // 备注
                string remark = inspectionSheet.Remark;
                // 报告日期
                string reportTime = "";
                if (!string.IsNullOrEmpty(inspectionSheet.ReportTime))
                {
                    reportTime = inspectionSheet.ReportTime.ConvertToDateTime().ToString("yyyy-MM-dd");
                }
                else
                {
                    reportTime = "";
                }
                // 设备型号
                string deviceModel = "";
                if (type == 1)
                {
                    deviceModel = "PF280";
                }
                else if (type == 2)
                {
                    deviceModel = "PF680";
                }
                string inspectTime = "";
                long inspectionTime;
                // InspectionTime must parse as a long to be shown; otherwise the date stays empty.
                if (!long.TryParse(inspectionSheet.InspectionTime, out inspectionTime))
                {
                    inspectTime = "";
                }
                else
                {
                    inspectTime = inspectionSheet.InspectionTime.ConvertToDateTime().ToString("yyyy/MM/dd HH:mm");
                }
                bool haveLogo = LocalFileManagerTool.ExistLogo();
                // The page receives 0 when a logo file exists and 1 when it does not.
                int logo = haveLogo ? 0 : 1;
                string htmlName = DetectionClient.GetInstance().PageBasePath;
                string name = "";
                int templateType = 0;//模板样式(HTML界面可用样式)
                // Bronchial sheets use the bronchial templates and every other kind the
                // forced-ventilation ones; template settings 1 and 3 pick Standard and any other
                // value picks Convention. GetHtmlFileName applies the same rule when finding the
                // page afterwards.
                if (fvcMvvVc == 2)
                {
                    //--大小气道--展示模板--------2016-6-16加
                    if (broTemplateSettingVer101 == 1 || broTemplateSettingVer101 == 3)
                    {
                        name = "bronchialDilationReportStandard";
                    }
                    else
                    {
                        name = "bronchialDilationReportConvention";
                    }
                    templateType = broTemplateSettingVer101;
                }
                else
                {
                    //--小气道--展示模板--------2016-6-16加
                    if (fvcTemplateSettingVer101 == 1 || fvcTemplateSettingVer101 == 3)
                    {
                        name = "forcedLungVentilationReportStandard";
                    }
                    else
                    {
                        name = "forcedLungVentilationReportConvention";
                    }
                    templateType = fvcTemplateSettingVer101;
                }
                // English pages use a template with an "_en" suffix, and the written page keeps
                // that suffix.
                if (ResourceCulture.language == ResourceCulture.Language.English)
                {
                    name = name + "_en";
                }
                htmlName += name + ".html";
                List<Dictionary<string, string>> testItemSettings = new List<Dictionary<string, string>>();
                // Test item settings come only from the version 1.0.1 shape; with no setting the
                // JSON text is empty.
                string testItemSettingsJsonStr = (info == null || info.TestItemSetting == null) ? "" : info.TestItemSetting;
                Dictionary<string, string>[] testItemSettingsArry = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(testItemSettingsJsonStr);
                testItemSettings = PfmRecordTool.GetTestItemSettings(testItemSettingsArry);
                string textItemStr = JsonConvert.SerializeObject(testItemSettings);
                // The template is checked only after the settings are parsed; a missing template
                // returns false and writes nothing.
                if (!File.Exists(htmlName))
                {
                    return false;
                }
                byte[] HTMLData = File.ReadAllBytes(htmlName);
                if (HTMLData == null)
                {
                    return false;
                }
                string html = Encoding.GetEncoding("UTF-8").GetString(HTMLData);
                // Booleans are lowercased so the page receives "true" or "false" as script
                // literals.
                html = html.Replace("$showMvvItem", showMvvItem.ToString().ToLower()).Replace("$showVcItem", showVcItem.ToString().ToLower()).Replace("$showFvcItem", showFvcItem.ToString().ToLower()).Replace("$showPredicate", showPredicateVer102.ToString().ToLower()).Replace("$showBest", showBestCurveVer101.ToString().ToLower()).Replace("$testItemSetting", textItemStr).Replace("$template", templateType.ToString()).Replace("$showMedcialAfterTime", showAfterMedicateVer102.ToString().ToLower());
                // The quality-level flag comes from the FVC or the bronchial setting depending on
                // the report kind.
                if (fvcMvvVc == 1)
                {
                    html = html.Replace("$showQualityLevel", fvcUseQualityLevelVer101.ToString().ToLower());
                }
                if (fvcMvvVc == 2)
                {
                    html = html.Replace("$showQualityLevel", broUseQualityLevelVer101.ToString().ToLower());
                }
                html = html.Replace("$subHead", WebUtility.HtmlEncode(sheetReportSubHead)).Replace("$accountAddress", WebUtility.HtmlEncode(sheetReportAddress)).Replace("$accountPhone", WebUtility.HtmlEncode(sheetPhone));
                //--logo--加入---2016-6-16加
                html = html.Replace("$logo", logo.ToString());
                //体检时间
                html = html.Replace("$inspectDate", inspectTime).Replace("$sheetNumber", WebUtility.HtmlEncode(sheetNumber)).Replace("$deviceType", type.ToString()).Replace("$name", WebUtility.HtmlEncode(patientName)).Replace("$sex", sex).Replace("$age", WebUtility.HtmlEncode(inspectionSheet.Age)).Replace("$birth", birth).Replace("$height", height).Replace("$weight", weight).Replace("$phone", WebUtility.HtmlEncode(phone))
                .Replace("$address", WebUtility.HtmlEncode(address)).Replace("$workingLife", WebUtility.HtmlEncode(workingLife)).Replace("$position", WebUtility.HtmlEncode(position)).Replace("$numberType", WebUtility.HtmlEncode(numberType));
                // 编号
                string number = string.IsNullOrEmpty(inspectionSheet.Number) ? "" : inspectionSheet.Number;
                html = html.Replace("$number", WebUtility.HtmlEncode(number));
                //描述
                html = html.Replace("$result", WebUtility.HtmlEncode(result)).Replace("$note", WebUtility.HtmlEncode(remark)).Replace("$organization", WebUtility.HtmlEncode(organization)).Replace("$operator", WebUtility.HtmlEncode(operatorName)).Replace("$reportTime", reportTime).Replace("$deviceModel", deviceModel);
                //--民族--吸烟史--门诊/住院/体检编号--血氧饱和度--药物使用史--申请信息--体温--大气压--
                html = html.Replace("$nation", WebUtility.HtmlEncode(nation)).Replace("$smokingHistory", WebUtility.HtmlEncode(smokingHistory)).Replace("$hospitalNumber", WebUtility.HtmlEncode(hospitalNumber)).Replace("$spo2", WebUtility.HtmlEncode(spo2))
                    .Replace("$medicationHistory", WebUtility.HtmlEncode(medicationHistory)).Replace("$applyReason", WebUtility.HtmlEncode(applyReason)).Replace("$applyDepartment", WebUtility.HtmlEncode(applyDepartment)).Replace("$applyDoctor", WebUtility.HtmlEncode(applyDoctor))
                    .Replace("$temperature", WebUtility.HtmlEncode(temperature)).Replace("$atmos", WebUtility.HtmlEncode(atmos)).Replace("$algorithmName", WebUtility.HtmlEncode(algorithmName));
                int preicatePfmType = 1;
                if (inspectionSheet.PredictedPfmRecord != null)
                {
                    preicatePfmType = inspectionSheet.PredictedPfmRecord.AlgorithmType;
                    if (preicatePfmType == 0)
                    {
                        preicatePfmType = LocalFileManagerTool.ReadFvcPredicatePfmType();
                    }
                }
                // Predicted and LLN tables are built for both report kinds and inserted unchanged
                // in each branch.
                Dictionary<string, string> predicatedDict = GetPredicatedDict(inspectionSheet);
                string predicatedStr = JsonConvert.SerializeObject(predicatedDict);
                Dictionary<string, string> LLNDict = GetLLNDict(inspectionSheet);
                string llnStr = JsonConvert.SerializeObject(LLNDict);
                if (fvcMvvVc == 1)
                {
                    Dictionary<string, string> beforeDict = new Dictionary<string, string>();
                    Dictionary<string, string> beforeBestZScoreDict = new Dictionary<string, string>();
                    Dictionary<string, string> beforeBestPerPredicateDict = new Dictionary<string, string>();
                    InspectionSheetAPIModel.InspectionItemAPIModel beforeItem = null;
                    InspectionSheetAPIModel.FvcInspectionResultAPIModel beforeBestFvc = null;
                    // Results of item types 1, 3 and 4 are merged into one best dictionary in that
                    // order. Later results keep the earlier numbers for fields they lack. Each
                    // GetLungInspectionItem call is expected to find the item, since its result is
                    // read without a null check.
                    if (typeList.Contains(1))
                    {
                        beforeItem = PfmRecordTool.GetLungInspectionItem(inspectionSheet, 1, 0);
                        beforeDict = GetValue(beforeDict, beforeItem.FvcInspectionResult, 3, beforeVcMax);
                        beforeBestFvc = beforeItem.FvcInspectionResult;
                        beforeBestZScoreDict = GetValue(beforeBestZScoreDict, beforeBestFvc, 2, null);
                    }
                    if (typeList.Contains(3))
                    {
                        beforeItem = PfmRecordTool.GetLungInspectionItem(inspectionSheet, 3, 0);
                        beforeDict = GetValue(beforeDict, beforeItem.MvvInspectionResult, 3, beforeVcMax);
                        beforeBestZScoreDict = GetValue(beforeBestZScoreDict, beforeItem.MvvInspectionResult, 2, null);
                    }
                    if (typeList.Contains(4))
                    {
                        beforeItem = PfmRecordTool.GetLungInspectionItem(inspectionSheet, 4, 0);
                        beforeDict = GetValue(beforeDict, beforeItem.VcInspectionResult, 3, beforeVcMax);
                        beforeBestZScoreDict = GetValue(beforeBestZScoreDict, beforeItem.VcInspectionResult, 2, null);
                    }
                    string beforeBestJsonStr = JsonConvert.SerializeObject(beforeDict);
                    // Percent of predicted is "--" unless both values parse and both are nonzero:
                    // FVC "3.20" with predicted "4.00" gives "80.0", without a "%" sign.
                    foreach (var key in beforeDict.Keys)
                    {
                        beforeBestPerPredicateDict[key] = "--";
                        double real_value;
                        if (double.TryParse(beforeDict[key], out real_value) && predicatedDict.Keys.Contains(key) && double.TryParse(predicatedDict[key], out real_value))
                        {
                            double measuredValue = double.Parse(beforeDict[key]);
                            //得到预计值
                            double predictedValue = double.Parse(predicatedDict[key]);
                            if (predictedValue != 0 && measuredValue != 0)
                            {
                                double x = Math.Round((measuredValue * 100) / predictedValue, 1, MidpointRounding.AwayFromZero);
                                string info_value = x.ToString("0.0");
                                beforeBestPerPredicateDict[key] = info_value;
                            }
                        }
                    }
                    string beforeBestPerPredicateDictStr = JsonConvert.SerializeObject(beforeBestPerPredicateDict);
                    string beforeBestZScoreJsonStr = JsonConvert.SerializeObject(beforeBestZScoreDict);
                    string beforeLevel = "";
                    if (beforeBestFvc == null)
                    {
                        beforeLevel = "";
                    }
                    else
                    {
                        // Missing quality grades are computed from the selected FVC trials and the
                        // patient's age, which must parse as an integer. They are stored on the
                        // result and sent to the client with EditFvcInspectionResult before being
                        // shown as "FVC-x, FEV1-y.".
                        if (string.IsNullOrEmpty(beforeBestFvc.FvcQualityLevel) || string.IsNullOrEmpty(beforeBestFvc.Fev1QualityLevel))
                        {
                            if (fvcPfmList.Count <= 0)
                            {
                                beforeLevel = "";
                            }
                            else
                            {
                                string fev1Level = PfmRecordTool.GetFev1QualityLevel(fvcPfmList, int.Parse(inspectionSheet.Age));
                                string fvcLevel = PfmRecordTool.GetFvcQualityLevel(fvcPfmList, int.Parse(inspectionSheet.Age));
                                beforeBestFvc.Fev1QualityLevel = fev1Level;
                                beforeBestFvc.FvcQualityLevel = fvcLevel;
                                DetectionClient.GetInstance().EditFvcInspectionResult(beforeBestFvc, new ResponseLister());
                                beforeLevel = "FVC-" + beforeBestFvc.FvcQualityLevel + ", FEV1-" + beforeBestFvc.Fev1QualityLevel + ".";
                            }
                        }
                        else
                        {
                            beforeLevel = "FVC-" + beforeBestFvc.FvcQualityLevel + ", FEV1-" + beforeBestFvc.Fev1QualityLevel + ".";
                        }
                        // The note is added even when no grade could be computed; a null grade
                        // then gives the unacceptable note.
                        string[] evels = new[] { beforeBestFvc.FvcQualityLevel, beforeBestFvc.Fev1QualityLevel };
                        beforeLevel += GetNotStandardResult(evels);
                    }
                    html = html.Replace("$beforeLevel", WebUtility.HtmlEncode(beforeLevel));
                    // Always three before-trial slots; a slot with no trial of any type is null
                    // and appears as null in the JSON.
                    List<Dictionary<string, string>> beforeDataDictList = GetBeforeDataDictList(fvcPfmList, mvvPfmList, vcPfmList, beforeVcMax);
                    string beforeDatasStr = JsonConvert.SerializeObject(beforeDataDictList);
                    html = html.Replace("$predictedPfm", predicatedStr).Replace("$beforeBestPfm", beforeBestJsonStr).Replace("$beforeDatas", beforeDatasStr).Replace("$beforePredicatePerBest", beforeBestPerPredicateDictStr).Replace("$llnPfm", llnStr).Replace("$zscorePfm", beforeBestZScoreJsonStr);
                    // The written page has the template name plus "1", matching what
                    // GetHtmlFileName returns.
                    System.IO.StreamWriter toolproduct = new System.IO.StreamWriter(DetectionClient.GetInstance().PageBasePath + name + "1.html", false);
                    toolproduct.WriteLine(html);
                    toolproduct.Close();
                    if (webBrowser != null)
                    {
                        webBrowser.Navigate(DetectionClient.GetInstance().PageBasePath + name + "1.html");
                    }
                }
                else
                {
                    string beforeLevel = "";
                    string afterLevel = "";
                    string beforeBestStr = "";
                    string afterBestStr = "";
                    // 吸入后的数据字典串集合
                    string afterStr = "";
                    Dictionary<string, string> beforeBestDataDict = new Dictionary<string, string>();
                    Dictionary<string, string> afterBestDict = new Dictionary<string, string>();
                    // Time from inhaling the medication to the after-medication trial, or to now
                    // when there is none.
                    string dateStr = GetTimeStr(inspectionSheet);
                    InspectionSheetAPIModel.FvcInspectionResultAPIModel beforeBest = null;
                    InspectionSheetAPIModel.FvcInspectionResultAPIModel afterBest = null;
                    PfmRecordTool.RefInspectionSheetFvcResult(inspectionSheet, ref beforeBest, ref afterBest);
                    List<FvcPfmRecordAPIModel> beforeFvcPfmList = new List<FvcPfmRecordAPIModel>();
                    List<FvcPfmRecordAPIModel> afterFvcPfmList = new List<FvcPfmRecordAPIModel>();
                    // Before and after FVC trial lists feed the quality grading and the three
                    // after-trial slots.
                    PfmRecordTool.RefInspectionSheetFvcPfmRecordList(inspectionSheet, beforeFvcPfmList, afterFvcPfmList, 1);
                    List<Dictionary<string, string>> afterDataDictList = GetAfterDataDictList(afterFvcPfmList, afterVcMax);
                    afterStr = JsonConvert.SerializeObject(afterDataDictList);
                    if (beforeBest == null)
                    {
                        beforeLevel = "";
                    }
                    else
                    {
                        // Called on the best result before its quality grades are checked.
                        PfmRecordTool.FvcResultToPfmRecord(beforeBest);
                        if (string.IsNullOrEmpty(beforeBest.FvcQualityLevel) || string.IsNullOrEmpty(beforeBest.Fev1QualityLevel))
                        {
                            if (beforeFvcPfmList.Count <= 0)
                            {
                                beforeLevel = "";
                            }
                            else
                            {
                                string fev1Level = PfmRecordTool.GetFev1QualityLevel(beforeFvcPfmList, int.Parse(inspectionSheet.Age));
                                string fvcLevel = PfmRecordTool.GetFvcQualityLevel(beforeFvcPfmList, int.Parse(inspectionSheet.Age));
                                beforeBest.Fev1QualityLevel = fev1Level;
                                beforeBest.FvcQualityLevel = fvcLevel;
                                DetectionClient.GetInstance().EditFvcInspectionResult(beforeBest, new ResponseLister());
                                beforeLevel = "FVC-" + beforeBest.FvcQualityLevel + ", FEV1-" + beforeBest.Fev1QualityLevel + ".";
                            }
                        }
                        else
                        {
                            beforeLevel = "FVC-" + beforeBest.FvcQualityLevel + ", FEV1-" + beforeBest.Fev1QualityLevel + ".";
                        }
                    }
                    // A null before-best result gives a dictionary of "--" values, since GetValue
                    // reads nothing from null data.
                    beforeBestDataDict = GetValue(beforeBestDataDict, beforeBest, 3, beforeVcMax);
                    // Reference MVV and VC results are merged into the before-best dictionary; the
                    // list is only filled when the bronchial template is 2.
                    if (refenceItemList != null && refenceItemList.Count > 0)
                    {
                        foreach (var item in refenceItemList)
                        {
                            if (item.Type == 3)
                            {
                                beforeBestDataDict = GetValue(beforeBestDataDict, item.MvvInspectionResult, 3, beforeVcMax);
                            }
                            else if (item.Type == 4)
                            {
                                beforeBestDataDict = GetValue(beforeBestDataDict, item.VcInspectionResult, 3, beforeVcMax);
                            }
                        }
                    }
                    beforeBestStr = JsonConvert.SerializeObject(beforeBestDataDict);
                    Dictionary<string, string> beforeBestZscoreDataDict = new Dictionary<string, string>();
                    // Z-scores come from the before-best FVC result only.
                    beforeBestZscoreDataDict = GetValue(beforeBestZscoreDataDict, beforeBest, 2, null);
                    string beforeBestZscoreStr = JsonConvert.SerializeObject(beforeBestZscoreDataDict);
                    if (afterBest == null)
                    {
                        afterLevel = "";
                    }
                    else
                    {
                        PfmRecordTool.FvcResultToPfmRecord(afterBest);
                        if (string.IsNullOrEmpty(afterBest.FvcQualityLevel) || string.IsNullOrEmpty(afterBest.Fev1QualityLevel))
                        {
                            if (afterFvcPfmList.Count <= 0)
                            {
                                afterLevel = "";
                            }
                            else
                            {
                                string fev1Level = PfmRecordTool.GetFev1QualityLevel(afterFvcPfmList, int.Parse(inspectionSheet.Age));
                                string fvcLevel = PfmRecordTool.GetFvcQualityLevel(afterFvcPfmList, int.Parse(inspectionSheet.Age));
                                afterBest.Fev1QualityLevel = fev1Level;
                                afterBest.FvcQualityLevel = fvcLevel;
                                DetectionClient.GetInstance().EditFvcInspectionResult(afterBest, new ResponseLister());
                                afterLevel = "FVC-" + afterBest.FvcQualityLevel + ", FEV1-" + afterBest.Fev1QualityLevel + ".";
                            }
                        }
                        else
                        {
                            afterLevel = "FVC-" + afterBest.FvcQualityLevel + ", FEV1-" + afterBest.Fev1QualityLevel + ".";
                        }
                        // The acceptability note needs both best results and checks all four
                        // grades together.
                        if (beforeBest != null && afterBest != null)
                        {
                            string[] evels = new[] { beforeBest.FvcQualityLevel, beforeBest.Fev1QualityLevel, afterBest.FvcQualityLevel, afterBest.Fev1QualityLevel };
                            afterLevel += GetNotStandardResult(evels);
                        }
                    }
                    afterBestDict = GetValue(afterBestDict, afterBest, 3, afterVcMax);
                    afterBestStr = JsonConvert.SerializeObject(afterBestDict);
                    // 药品
                    string medication = "";
                    // The medication name is taken from the first bronchial item marked as after
                    // medication.
                    for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
                    {
                        InspectionSheetAPIModel.InspectionItemAPIModel item = inspectionSheet.InspectionItemList[i];
                        if (item.MedicationState == 1 && item.Type == 2)
                        {
                            medication = item.Medication;
                            break;
                        }
                    }
                    //变化值
                    Dictionary<string, string> changeValueDict = new Dictionary<string, string>();
                    //变化率
                    Dictionary<string, string> changeRateDict = new Dictionary<string, string>();
                    Dictionary<string, string> afterBestPerPredicateDict = new Dictionary<string, string>();
                    Dictionary<string, string> beforeBestPerPredicateDict = new Dictionary<string, string>();
                    //吸入后每一次的变化率--吸入后三次肺功能
                    List<Dictionary<string, string>> afterDataDictList1 = new List<Dictionary<string, string>>();
                    // GetAfterDataDictList always returns three slots, so indexes 0 to 2 exist. A
                    // null slot stays null, and each filled one gets a change rate per before-best
                    // key.
                    for (int i = 0; i < 3; i++)
                    {
                        Dictionary<string, string> afterDict = afterDataDictList[i];
                        Dictionary<string, string> changeRate = null;
                        if (afterDict != null)
                        {
                            changeRate = new Dictionary<string, string>();
                            foreach (string key in beforeBestDataDict.Keys)
                            {
                                string beforeValue = beforeBestDataDict[key];
                                // Both dictionaries come from GetValue, so they share the same key
                                // set; a key missing from afterDict would throw here.
                                string afterValue = afterDict[key];
                                string rate = "--";
                                double real_value;
                                if (double.TryParse(beforeValue, out real_value) && double.TryParse(afterValue, out real_value))
                                {
                                    double before_x = Math.Round(double.Parse(beforeValue), 2, MidpointRounding.AwayFromZero);
                                    double after_x = Math.Round(double.Parse(afterValue), 2, MidpointRounding.AwayFromZero);
                                    var change_value = Math.Round(after_x - before_x, 2, MidpointRounding.AwayFromZero);
                                    if (before_x != 0)
                                    {
                                        // The change is rounded to two decimals before the rate:
                                        // before "2.00" and after "2.30" give 0.30 and "15.0".
                                        double change_rate = Math.Round((change_value * 100) / before_x, 1, MidpointRounding.AwayFromZero);
                                        rate = change_rate.ToString("0.0");
                                    }
                                }
                                changeRate[key] = rate;
                            }
                        }
                        afterDataDictList1.Add(changeRate);
                    }
                    // For each after-best key this builds the change value, the change rate
                    // against before, and both percents of predicted; every key must also exist in
                    // the before-best dictionary.
                    foreach (string key in afterBestDict.Keys)
                    {
                        string info_Best = "--";
                        string beforeDiff = "--";
                        string afterBestPerPredicate = "--";
                        string beforeBestPerPredicate = "--";
                        string beforeValue = beforeBestDataDict[key];
                        string afterValue = afterBestDict[key];
                        string prdValue = "";
                        if (predicatedDict.Keys.Contains(key))
                        {
                            prdValue = predicatedDict[key];
                        }
                        double real_value;
                        // Percent of predicted needs a numeric, nonzero predicted value; keys with
                        // no prediction stay "--".
                        if (double.TryParse(beforeValue, out real_value))
                        {
                            //吸入前最好值
                            double before_x = Math.Round(double.Parse(beforeValue), 2, MidpointRounding.AwayFromZero);
                            if (double.TryParse(prdValue, out real_value))
                            {
                                //预计值
                                double d = double.Parse(prdValue);
                                if (d != 0)
                                {
                                    double rate = Math.Round((before_x * 100) / d, 1, MidpointRounding.AwayFromZero);
                                    beforeBestPerPredicate = rate.ToString("0.0");
                                }
                            }
                        }
                        if (double.TryParse(afterValue, out real_value))
                        {
                            //吸入后的最好值
                            double after_x = Math.Round(double.Parse(afterValue), 2, MidpointRounding.AwayFromZero);
                            if (double.TryParse(prdValue, out real_value))
                            {
                                //预计值
                                double d = double.Parse(prdValue);
                                if (d != 0)
                                {
                                    double rate = Math.Round((after_x * 100) / d, 1, MidpointRounding.AwayFromZero);
                                    afterBestPerPredicate = rate.ToString("0.0");
                                }
                            }
                        }
                        if (double.TryParse(afterValue, out real_value) && double.TryParse(beforeValue, out real_value))
                        {
                            //吸入后的最好值
                            double after_x = Math.Round(double.Parse(afterValue), 2, MidpointRounding.AwayFromZero);
                            //吸入前最好值
                            double before_x = Math.Round(double.Parse(beforeValue), 2, MidpointRounding.AwayFromZero);
                            var change_value = Math.Round(after_x - before_x, 2, MidpointRounding.AwayFromZero);
                            info_Best = change_value.ToString("0.00");
                            if (before_x != 0)
                            {
                                // The rate reuses the rounded change parsed back from its text, so
                                // it matches the change value shown.
                                double rate = Math.Round((double.Parse(info_Best) * 100) / before_x, 1, MidpointRounding.AwayFromZero);
                                beforeDiff = rate.ToString("0.0");
                            }
                        }
                        changeValueDict[key] = info_Best;
                        changeRateDict[key] = beforeDiff;
                        afterBestPerPredicateDict[key] = afterBestPerPredicate;
                        beforeBestPerPredicateDict[key] = beforeBestPerPredicate;
                    }
                    html = html.Replace("$medication", WebUtility.HtmlEncode(medication));
                    html = html.Replace("$beforeLevel", WebUtility.HtmlEncode(beforeLevel)).Replace("$afterLevel", WebUtility.HtmlEncode(afterLevel));
                    html = html.Replace("$time", dateStr);
                    string changeValueStr = JsonConvert.SerializeObject(changeValueDict);
                    string changeRateStr = JsonConvert.SerializeObject(changeRateDict);
                    string afterBestPerPredicateStr = JsonConvert.SerializeObject(afterBestPerPredicateDict);
                    string beforeBestPerPredicateStr = JsonConvert.SerializeObject(beforeBestPerPredicateDict);
                    string afterChangeRatesStr = JsonConvert.SerializeObject(afterDataDictList1);
                    html = html.Replace("$predictedPfm", predicatedStr).Replace("$beforeBestPfm", beforeBestStr).Replace("$afterBestPfm", afterBestStr).Replace("$afterDatas", afterStr).Replace("$afterBestPerPredicate", afterBestPerPredicateStr).Replace("$beforeBestPerPredicate", beforeBestPerPredicateStr).Replace("$changeValue", changeValueStr).Replace("$changeRate", changeRateStr).Replace("$afterChangeRates", afterChangeRatesStr).Replace("$llnPfm", llnStr).Replace("$zscorePfm", beforeBestZscoreStr);
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(DetectionClient.GetInstance().PageBasePath + name + "1.html", false);
                    sw.WriteLine(html);
                    sw.Close();
                    if (webBrowser != null)
                    {
                        webBrowser.Navigate(DetectionClient.GetInstance().PageBasePath + name + "1.html");
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获得LLN字典集合
        /// </summary>
        /// <param name="inspectionSheet"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetLLNDict(InspectionSheetAPIModel inspectionSheet)
        {
            Dictionary<string, string> predicatedDict = new Dictionary<string, string>();
            // FEV1*30 has no lower limit, so it is forced to "--".
            predicatedDict = GetValue(predicatedDict, inspectionSheet.PredictedPfmRecord, 5, null);
            predicatedDict["FEV1*30"] = "--";
            return predicatedDict;
        }

        /// <summary>
        /// 获取吸入前三次肺功能数据模型集合
        /// </summary>
        /// <param name="fvcPfmList"></param>
        /// <param name="mvvPfmList"></param>
        /// <param name="vcPfmList"></param>
        /// <param name="beforeVcMax"></param>
        /// <returns></returns>
        public List<Dictionary<string, string>> GetBeforeDataDictList(List<FvcPfmRecordAPIModel> fvcPfmList, List<MvvRawPfmRecordAPIModel> mvvPfmList, List<VcRawPfmRecordAPIModel> vcPfmList, int? beforeVcMax)
        {
            List<Dictionary<string, string>> beforeDataDictList = new List<Dictionary<string, string>>();
            // Slot i merges the i-th selected FVC, MVV and VC trials into one row; a slot with
            // none of them stays null. Lists shorter than three are padded with nulls.
            for (int i = 0; i < 3; i++)
            {
                Dictionary<string, string> beforeDataDict = null;
                if (fvcPfmList != null && i < fvcPfmList.Count)
                {
                    beforeDataDict = GetValue(beforeDataDict, fvcPfmList[i], 1, beforeVcMax);
                }
                if (mvvPfmList != null && i < mvvPfmList.Count)
                {
                    beforeDataDict = GetValue(beforeDataDict, mvvPfmList[i], 1, beforeVcMax);
                }
                if (vcPfmList != null && i < vcPfmList.Count)
                {
                    beforeDataDict = GetValue(beforeDataDict, vcPfmList[i], 1, beforeVcMax);
                }
                beforeDataDictList.Add(beforeDataDict);
            }
            return beforeDataDictList;
        }

        /// <summary>
        /// 获取吸入后的数据集合
        /// </summary>
        /// <param name="afterPfmList"></param>
        /// <param name="afterVcMax"></param>
        /// <returns></returns>
        public List<Dictionary<string, string>> GetAfterDataDictList(List<FvcPfmRecordAPIModel> afterPfmList, int? afterVcMax)
        {
            List<Dictionary<string, string>> afterDataDictList = new List<Dictionary<string, string>>();
            // Always three slots; trials beyond the third are ignored and missing ones leave null.
            for (int i = 0; i < 3; i++)
            {
                Dictionary<string, string> afterDataDict = null;
                if (afterPfmList != null && i < afterPfmList.Count)
                {
                    afterDataDict = GetValue(afterDataDict, afterPfmList[i], 1, afterVcMax);
                }
                afterDataDictList.Add(afterDataDict);
            }
            return afterDataDictList;
        }

        /// <summary>
        /// 获得预计值字典集合
        /// </summary>
        /// <param name="inspectionSheet"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetPredicatedDict(InspectionSheetAPIModel inspectionSheet)
        {
            Dictionary<string, string> predicatedDict = new Dictionary<string, string>();
            predicatedDict = GetValue(predicatedDict, inspectionSheet.PredictedPfmRecord, 4, null);
            // The predicted FEV1*30 column shows the predicted MVV value.
            predicatedDict["FEV1*30"] = predicatedDict["MVV"];
            return predicatedDict;
        }

        /// <summary>
        /// 根据吸入前最好值检查结果对象生成吸入前最好值肺功能数据集合
        /// </summary>
        /// <param name="inspectionSheet"></param>
        /// <param name="beforeVcMax"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetBeforeBestDict(InspectionSheetAPIModel inspectionSheet, int? beforeVcMax)
        {
            // Collects item types so the merge below adds only results whose item exists.
            List<int> typeList = new List<int>();
            foreach (var item in inspectionSheet.InspectionItemList)
            {
                typeList.Add(item.Type);
            }
            Dictionary<string, string> beforeBestDict = new Dictionary<string, string>();
            InspectionSheetAPIModel.InspectionItemAPIModel beforeItem = null;
            // SheetType 1 merges FVC, MVV and VC best results in that order. Any other sheet type
            // uses the FVC result of the reference item when the client reports one, otherwise
            // that of the bronchial item.
            if (inspectionSheet.SheetType == 1)
            {
                if (typeList.Contains(1))
                {
                    beforeItem = PfmRecordTool.GetLungInspectionItem(inspectionSheet, 1, 0);
                    beforeBestDict = GetValue(beforeBestDict, beforeItem.FvcInspectionResult, 3, beforeVcMax);
                }
                {
                    if (typeList.Contains(3))
                    {
                        beforeItem = PfmRecordTool.GetLungInspectionItem(inspectionSheet, 3, 0);
                        beforeBestDict = GetValue(beforeBestDict, beforeItem.MvvInspectionResult, 3, beforeVcMax);
                    }
                }
                if (typeList.Contains(4))
                {
                    beforeItem = PfmRecordTool.GetLungInspectionItem(inspectionSheet, 4, 0);
                    beforeBestDict = GetValue(beforeBestDict, beforeItem.VcInspectionResult, 3, beforeVcMax);
                }
            }
            else
            {
                if (DetectionClient.GetInstance().SyncExistReference(inspectionSheet.Id))
                {
                    beforeItem = DetectionClient.GetInstance().SyncLoadReferenceInspectionItemAPIModel(inspectionSheet.Id);
                }
                else
                {
                    beforeItem = PfmRecordTool.GetLungInspectionItem(inspectionSheet, 2, 0);
                }
                beforeBestDict = GetValue(beforeBestDict, beforeItem.FvcInspectionResult, 3, beforeVcMax);
            }
            return beforeBestDict;
        }

        /// <summary>
        /// 根据吸入后最好值检查结果对象生成吸入后最好值肺功能数据集合
        /// </summary>
        /// <param name="inspectionSheet"></param>
        /// <param name="bestFvc"></param>
        /// <param name="vcMax"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetAfterBestDict(InspectionSheetAPIModel inspectionSheet, InspectionSheetAPIModel.FvcInspectionResultAPIModel bestFvc, int? vcMax)
        {
            Dictionary<string, string> afterBestDict = new Dictionary<string, string>();
            // A null bestFvc gives a dictionary of "--" values.
            afterBestDict = GetValue(afterBestDict, bestFvc, 3, vcMax);
            return afterBestDict;
        }

        /// <summary>
        /// Percent of predicted for each key of bestDict, with "--" when either value is missing,
        /// non-numeric or the prediction is zero. Both values are rounded to two decimals first.
        /// FEV1/VCmax alone is multiplied by 1000 instead of 100 before dividing.
        /// </summary>
        public Dictionary<string, string> GetBestPerPredicateDict(Dictionary<string, string> bestDict, Dictionary<string, string> predicateDict)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (var key in bestDict.Keys)
            {
                string diff = "--";
                double value;
                string afterValueStr = bestDict[key];
                string predStr = "";
                if (predicateDict.Keys.Contains(key))
                {
                    predStr = predicateDict[key];
                }
                if (double.TryParse(afterValueStr, out value))
                {
                    double afterBest = Math.Round(double.Parse(afterValueStr), 2, MidpointRounding.AwayFromZero);
                    if (double.TryParse(predStr, out value))
                    {
                        double preValue = double.Parse(predStr);
                        if (preValue != 0)
                        {
                            string temp = "";
                            if (key == "FEV1/VCmax")
                            {
                                double other = Math.Round(afterBest * 1000 / preValue, 1, MidpointRounding.AwayFromZero);
                                temp = other.ToString("0.0");
                            }
                            else
                            {
                                temp = Math.Round((afterBest * 100) / preValue, 1, MidpointRounding.AwayFromZero).ToString("0.0");
                            }
                            diff = temp;
                        }
                    }
                }
                dict[key] = diff;
            }
            return dict;
        }

        /// <summary>
        /// Collects the selected trials of types 1, 3 and 4 into new lists and hands them back
        /// through the ref parameters; the lists passed in are replaced, not added to.
        /// </summary>
        public void GetAllSelectedPfmData(ref List<FvcPfmRecordAPIModel> fvcPfmList, ref List<MvvRawPfmRecordAPIModel> mvvPfmList, ref List<VcRawPfmRecordAPIModel> vcPfmList, InspectionSheetAPIModel inspectionSheet)
        {
            List<FvcPfmRecordAPIModel> fvcList = new List<FvcPfmRecordAPIModel>();
            List<MvvRawPfmRecordAPIModel> mvvList = new List<MvvRawPfmRecordAPIModel>();
            List<VcRawPfmRecordAPIModel> vcList = new List<VcRawPfmRecordAPIModel>();
            foreach (var item in inspectionSheet.InspectionItemList)
            {
                if (item.Type == 1)
                {
                    // Null trial lists on the items are replaced with empty lists, which changes
                    // the sheet passed in.
                    if (item.FvcPfmRecordList == null)
                    {
                        item.FvcPfmRecordList = new List<FvcPfmRecordAPIModel>();
                    }
                    List<FvcPfmRecordAPIModel> fvcTempList = item.FvcPfmRecordList;
                    fvcTempList.ForEach(delegate(FvcPfmRecordAPIModel pfm)
                    {
                        if (pfm.IsSelect == 1)
                        {
                            fvcList.Add(pfm);
                        }
                    });
                }
                else if (item.Type == 3)
                {
                    if (item.MvvPfmRecordList == null)
                    {
                        item.MvvPfmRecordList = new List<MvvRawPfmRecordAPIModel>();
                    }
                    List<MvvRawPfmRecordAPIModel> mvvTempList = item.MvvPfmRecordList;
                    mvvTempList.ForEach(delegate(MvvRawPfmRecordAPIModel pfm)
                    {
                        if (pfm.IsSelect == 1)
                        {
                            mvvList.Add(pfm);
                        }
                    });
                }
                else if (item.Type == 4)
                {
                    if (item.VcPfmRecordList == null)
                    {
                        item.VcPfmRecordList = new List<VcRawPfmRecordAPIModel>();
                    }
                    List<VcRawPfmRecordAPIModel> vcTempList = item.VcPfmRecordList;
                    vcTempList.ForEach(delegate(VcRawPfmRecordAPIModel pfm)
                    {
                        if (pfm.IsSelect == 1)
                        {
                            vcList.Add(pfm);
                        }
                    });
                }
            }
            fvcPfmList = fvcList;
            mvvPfmList = mvvList;
            vcPfmList = vcList;
        }

        /// <summary>
        /// 得到需要展示的html页面
        /// </summary>
        /// <param name="inspectionSheet"></param>
        /// <returns></returns>
        public string GetHtmlFileName(InspectionSheetAPIModel inspectionSheet)
        {
            // An empty string means there is no page to show for this sheet.
            if (inspectionSheet == null || inspectionSheet.InspectionItemList == null || inspectionSheet.InspectionItemList.Count == 0)
            {
                return "";
            }
            string htmlName = DetectionClient.GetInstance().PageBasePath;
            //检查项类型集合
            List<int> typeList = new List<int>();
            foreach (var item in inspectionSheet.InspectionItemList)
            {
                typeList.Add(item.Type);
            }
            InspectionSheetAPIModel.SheetReportInfoVer101 info = JsonConvert.DeserializeObject<InspectionSheetAPIModel.SheetReportInfoVer101>(inspectionSheet.ReportInfo ?? "", new JsonSerializerSettings { ContractResolver = new CustormContractResolver() });//2016-3-8 添加报告信息
            InspectionSheetAPIModel.SheetReportInfoVer102 info2 = JsonConvert.DeserializeObject<InspectionSheetAPIModel.SheetReportInfoVer102>(inspectionSheet.ReportInfo ?? "", new JsonSerializerSettings { ContractResolver = new CustormContractResolver() });//2016-6-16 添加新报告信息
            //检查单类型
            #region Ver101 ReportInfo
            int fvcTemplateSetting = 1;
            // Defaults are 1 regardless of role, unlike GenerateReportWebBrowser; since 1 and 3
            // both pick the Standard page, the file name comes out the same.
            int broTemplateSetting = 1;
            if (info != null)
            {
                if (info.Version == "1.0.1")
                {
                    fvcTemplateSetting = info.FvcTemplateSetting ?? 1;
                    broTemplateSetting = info.BroTemplateSetting ?? 1;
                }
                else if (info.Version == "1.0.2")
                {
                    if (info2.SheetType == 1)
                    {
                        fvcTemplateSetting = info2.TemplateType;
                    }
                    else if (info2.SheetType == 2)
                    {
                        broTemplateSetting = info2.TemplateType;
                    }
                }
            }
            #endregion
            string name = "";
            // Any type 2 item selects the bronchial pages here, whereas GenerateReportWebBrowser
            // goes by the last item of types 1 to 4.
            if (typeList.Contains(2))
            {
                // Template type 4 on a sheet with a type 2 item selects the page written by
                // GenerateRenmefenReportWebBrowser. This holds whatever the sheet's version or
                // SheetType.
                if (info2 != null && info2.TemplateType == 4)
                {
                    name = "renmefenBronchialDilationReport";
                }
                else
                {
                    //--大小气道--展示模板--------2016-6-16加
                    if (broTemplateSetting == 1 || broTemplateSetting == 3)
                    {
                        name = "bronchialDilationReportStandard";
                    }
                    else
                    {
                        name = "bronchialDilationReportConvention";
                    }
                }
            }
            else
            {
                //--小气道--展示模板--------2016-6-16加
                if (fvcTemplateSetting == 1 || fvcTemplateSetting == 3)
                {
                    name = "forcedLungVentilationReportStandard";
                }
                else
                {
                    name = "forcedLungVentilationReportConvention";
                }
            }

            // The type-4 page has no English variant: GenerateRenmefenReportWebBrowser writes it
            // without "_en".
            if (ResourceCulture.language == ResourceCulture.Language.English && name != "renmefenBronchialDilationReport")
            {
                name = name + "_en";
            }
            // The "1" suffix matches the pages written by both generate methods, not the templates
            // they read.
            htmlName += name + "1.html";
            return htmlName;
        }

        /// <summary>
        /// 得到不是标准结果的字符串
        /// </summary>
        /// <param name="levels"></param>
        /// <returns></returns>
        private string GetNotStandardResult(string[] levels)
        {
            // The first null or "F" grade returns the unacceptable note at once. Otherwise any "E"
            // gives the reference-only note, and no note is added when neither appears. Grades "A"
            // and "E" give reference-only; "E" and null give unacceptable.
            bool isESign = false;
            for (int i = 0; i < levels.Length; i++)
            {
                string item = levels[i];
                if (item == null || item.ToUpper() == "F")
                {
                    // Both notes start with four spaces so they sit apart from the grade text they
                    // are appended to.
                    return "    " + ResourceCulture.GetString("reportUnAcceptableTitle");
                }
                else if (item.ToUpper() == "E")
                {
                    isESign = true;
                }
            }
            if (isESign)
            {
                return "    " + ResourceCulture.GetString("reportOnlyReferenceTitle");
            }
            return "";
        }

        /// <summary>
        /// 获取时间隔数原型
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private string GetTimeStr(InspectionSheetAPIModel sheet)
        {
            if (sheet == null || sheet.InspectionItemList == null || sheet.InspectionItemList.Count == 0)
            {
                return "";
            }
            // The first item with a medication time supplies the inhalation time; later items are
            // not checked.
            long? inhaleTime = null;
            //得到吸入药品时间
            for (int i = 0; i < sheet.InspectionItemList.Count; i++)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel item = sheet.InspectionItemList[i];
                if (item.MedicationTime != null)
                {
                    inhaleTime = item.MedicationTime;
                    break;
                }
            }
            if (inhaleTime.HasValue)
            {
                DateTime inHDate = ((long)inhaleTime).ToString().ConvertToDateTime();
                DateTime nowDate = DateTime.Now;
                //如果吸入后数据存在，以吸入后最近一次进行比较，如果不存在以当前系统时间对比
                FvcPfmRecordAPIModel model = PfmRecordTool.AfterMedicineSelectedPfmMinTime(sheet);
                string dateStr = "";
                // When after-medication trials exist, the interval runs to the time of the record
                // returned by AfterMedicineSelectedPfmMinTime, or is empty if that returns null.
                // Without such trials it runs to the current time.
                if (PfmRecordTool.ExistAfterMedicinePfm(sheet))
                {
                    if (model != null)
                    {
                        dateStr = PfmRecordTool.GetTimeStr(model.Time.ConvertToDateTime().Subtract(inHDate));
                    }
                    else
                    {
                        dateStr = "";
                    }
                }
                else
                {
                    dateStr = PfmRecordTool.GetTimeStr(nowDate.Subtract(inHDate));
                }
                return dateStr;
            }
            else
            {
                return "";
            }
        }
    }
}
