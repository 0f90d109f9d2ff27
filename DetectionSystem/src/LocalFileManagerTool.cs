/*
 * Persists the application's local settings, login records and token as small per-topic files
 * under DetectionClient's PageBasePath, written through WriteDataToFile and read back through
 * ReadFileData, which pass the text through AesEncrypt and AesDecrypt with one fixed key. Most
 * settings are stored as Newtonsoft.Json JSON, while account records, account extras, environment
 * values and the token are plain ", "-separated text. Many readers fall back to defaults when a
 * file is missing or unparsable. Existing account lines are edited in place at character offsets
 * that GetIndex computes from the field lengths of earlier records, so the layout written by
 * WriteAccountToFile and that offset arithmetic must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using static BasicModule.GlobalAttributes;
using static Tool.ToolManager;
using static DetectionSystem.LocalFileManagerTool;
using BasicModule;
using DetectionSystem.Vendor.Model;
using Newtonsoft.Json;
using BasicModule.Account.Model;
using BasicModule.Client.Investigation.Model;
using BasicModule.Investigation.Model;

namespace DetectionSystem
{
    /// <summary>
    /// Each path field is built once, when the type is initialized, by appending a file name to
    /// DetectionClient.GetInstance().PageBasePath. PageBasePath must therefore hold its final value
    /// before any member of this class is first used, and later changes to it do not move these
    /// files.
    /// </summary>
    public class LocalFileManagerTool
    {
        #region 本地文件路径
        /// <summary>
        /// 账户缓存文件
        /// </summary>
        public static string AccountPath = DetectionClient.GetInstance().PageBasePath + "sys_rec.conf";
        /// <summary>
        /// 账户信息缓存文件
        /// </summary>
        public static string UniqueMarkPath = DetectionClient.GetInstance().PageBasePath + "sys_unique_mark_rec.conf";
        /// <summary>
        /// Holds one ", "-separated line of sub-heading, phone, address, report title and data-sync
        /// switch. WriteAccountToFile writes it, and ReadAllLocalUserRecord copies it into every
        /// parsed user record.
        /// </summary>
        public static string AccountInfoPath = DetectionClient.GetInstance().PageBasePath + "sys_rec_info.conf";
        /// <summary>
        /// 账户别名记录
        /// </summary>
        public static string AccountCodePath = DetectionClient.GetInstance().PageBasePath + "sys_code.conf";
        /// <summary>
        /// 数据同步时间缓存文件
        /// </summary>
        public static string SycDataTimePath = DetectionClient.GetInstance().PageBasePath + "sys_time.conf";
        /// <summary>
        /// 数据同步选择方式缓存文件
        /// </summary>
        public static string ChooseTypePath = DetectionClient.GetInstance().PageBasePath + "sys_type.conf";
        /// <summary>
        /// 数据同步类型文件版本
        /// </summary>
        public static string VersionPath = DetectionClient.GetInstance().PageBasePath + "sys_ver.conf";
        /// <summary>
        /// token缓存文件
        /// </summary>
        public static string TokenPath = DetectionClient.GetInstance().PageBasePath + "sys_token.conf";

        /// <summary>
        /// 环境信息记录
        /// </summary>
        public static string EnvirSettingPath = DetectionClient.GetInstance().PageBasePath + "sys_env.conf";

        /// <summary>
        /// 环境信息设置时间缓存记录文件
        /// </summary>
        public static string EnvirSettingTimePath = DetectionClient.GetInstance().PageBasePath + "sys_env_time.conf";

        /// <summary>
        /// 编号类型记录文件
        /// </summary>
        public static string IdTypePath = DetectionClient.GetInstance().PageBasePath + "sys_number_type.conf";

        /// <summary>
        /// 手持设备类型
        /// </summary>
        public static string DeviceTypePath = DetectionClient.GetInstance().PageBasePath + "sys_device_type.conf";

        /// <summary>
        /// 上一次logo的uuid
        /// </summary>
        public static string LogoUUIDPath = DetectionClient.GetInstance().PageBasePath + "sys_logo_uuid.conf";

        /// <summary>
        /// 报表设置
        /// </summary>
        public static string ReportSettingPath = DetectionClient.GetInstance().PageBasePath + "sys_report_setting.conf";

        /// <summary>
        /// 高级搜索记录
        /// </summary>
        public static string AdvancedSearchConditionPath = DetectionClient.GetInstance().PageBasePath + "sys_search_conditiong.conf";

        /// <summary>
        /// 导出设置
        /// </summary>
        public static string ImportSettingPath = DetectionClient.GetInstance().PageBasePath + "sys_import_setting.conf";

        /// <summary>
        /// 检测项目设置
        /// </summary>
        public static string TestItemSettingPath = DetectionClient.GetInstance().PageBasePath + "sys_test_item_setting.conf";

        /// <summary>
        /// 报告设置
        /// </summary>
        public static string ReportTestItemSettingPath = DetectionClient.GetInstance().PageBasePath + "sys_report_test_item_setting.conf";

        /// <summary>
        /// 报表参考
        /// </summary>
        public static string ReportOptionTestItemSettingPath = DetectionClient.GetInstance().PageBasePath + "sys_report_option_test_item_setting.conf";

        /// <summary>
        /// 病人信息设置
        /// </summary>
        public static string PatientInfoSettingPath = DetectionClient.GetInstance().PageBasePath + "sys_patient_info_setting.conf";

        /// <summary>
        /// 预计值类型记录文件
        /// </summary>
        public static string PredicatePfmTypePath = DetectionClient.GetInstance().PageBasePath + "sys_predicate_type_setting.conf";

        /// <summary>
        /// 扫描类型记录文件
        /// </summary>
        public static string ScanningTypePath = DetectionClient.GetInstance().PageBasePath + "sys_scanning_type.conf";

        /// <summary>
        /// 表头项目记录文件
        /// </summary>
        public static string SheetItemsPath = DetectionClient.GetInstance().PageBasePath + "sys_sheet_items.conf";

        /// <summary>
        /// 数据开关
        /// </summary>
        public static string IsDataSyncPath = DetectionClient.GetInstance().PageBasePath + "sys_is_data_sync.conf";
        /// <summary>
        /// nas弹窗记录
        /// </summary>
        public static string IsAlertShowPath = DetectionClient.GetInstance().PageBasePath + "sys_is_alert_show.conf";

        /// <summary>
        /// 崩溃故障日志上传时间
        /// </summary>
        public static string CrashErrorUpTimePath = DetectionClient.GetInstance().PageBasePath + "sys_crash_error_up_time.conf";

        /// <summary>
        /// Stores the last data-sync error upload time as DateTime.ToString() text, which
        /// ReadDataSyncErrorUpTime parses back.
        /// </summary>
        public static string DataSyncErrorUpTimePath = DetectionClient.GetInstance().PageBasePath + "sys_data_sync_error_up_time.conf";

        /// <summary>
        /// 坐标配置
        /// </summary>
        public static string CoordinateIntervalPath = DetectionClient.GetInstance().PageBasePath + "sys_coordinate_interval.conf";

        /// <summary>
        /// 已经检测结果
        /// </summary>
        public static string[] Alreadys = new string[] { "FVC", "FEV1", "FEV1/FVC", "PEF", "FEF25%-75%", "FET", "Vexp", "MVV", "VC" };

        /// <summary>
        /// 参考值
        /// </summary>
        public static string[] Optionals = new string[] { "VCmax", "FEF25%", "FEF50%", "FEF75%", "FEV0.5", "FEV6", 
            "FIVC", "FIF50%","PIF", "FEV3", "FEV3/FVC", "VC-VT", "IRV", "ERV", "IC", "RR", "MVV-VT", "FEV1/VCmax", "Vexp/FVC","FEF50%/FIF50%"};
        #endregion

        private const int SUBITEMMAXCOUNT = 8;
        /// <summary>
        /// Every member shown is static, so an instance carries no state of its own.
        /// </summary>
        public LocalFileManagerTool()
        {

        }

        /// <summary>
        /// Holds an AccountInfoModel as JSON. It is separate from AccountInfoPath, which keeps the
        /// comma-separated account extras.
        /// </summary>
        public static string LocalAccountInfoPath = DetectionClient.GetInstance().PageBasePath + "sys_account_info.conf";

        #region 坐标轴相关
        /// <summary>
        /// Loads the axis settings and fills whichever of FvCi and VtCi is missing with its
        /// default, so callers get both items. A missing file reads as an empty string, which
        /// JsonConvert turns into null, and that yields a fully default object.
        /// </summary>
        public static CoordinateInterval ReadCoordinateInterval()
        {
            string localData = ReadFileData(CoordinateIntervalPath);
            CoordinateInterval ci = JsonConvert.DeserializeObject<CoordinateInterval>(localData);
            if (ci == null)
            {
                ci = new CoordinateInterval();
                ci.FvCi = GetDefaultCIItem(1);
                ci.VtCi = GetDefaultCIItem(0);
            }
            else
            {
                // A file saved with only one of the two items keeps that item and gets a default
                // for the other.
                if (ci.FvCi == null)
                {
                    ci.FvCi = GetDefaultCIItem(1);
                }
                if (ci.VtCi == null)
                {
                    ci.VtCi = GetDefaultCIItem(0);
                }
            }
            return ci;
        }

        /// <summary>
        /// Builds the same defaults that ReadCoordinateInterval falls back to, without reading or
        /// writing the file.
        /// </summary>
        public static CoordinateInterval GetDefaultCoordinateInterval()
        {
            return new CoordinateInterval()
            {
                FvCi = GetDefaultCIItem(1),
                VtCi = GetDefaultCIItem(0),
            };
        }

        /// <summary>
        /// Overwrites the whole file with the given object; nothing already stored is merged in.
        /// </summary>
        public static void WriteCoordinateInterval(CoordinateInterval ci)
        {
            string json = JsonConvert.SerializeObject(ci);
            WriteDataToFile(json, CoordinateIntervalPath);
        }

        /// <summary>
        /// Maps state 0 to the VtCi range 0 to 6 and state 1 to the FvCi range -10 to 10, both with
        /// a gap of 2; any other state returns null. For state 1 the span of 20 divided by the gap
        /// of 2 gives 10 intervals.
        /// </summary>
        public static CoordinateInterval.CIItem GetDefaultCIItem(int state)
        {
            CoordinateInterval.CIItem item = null;
            if (state == 0)
            {
                item = new CoordinateInterval.CIItem();
                item.MaxY = 6;
                item.MinY = 0;
                item.GapY = 2;
            }
            else if (state == 1)
            {
                item = new CoordinateInterval.CIItem();
                item.MaxY = 10;
                item.MinY = -10;
                item.GapY = 2;
            }

            return item;
        }
        #endregion
        #region 唯一标识符
        /// <summary>
        /// Stores the mark exactly as given. DeleteAccount removes it together with the login
        /// records.
        /// </summary>
        public static void WriteUniqueMark(string mark)
        {
            WriteDataToFile(mark, UniqueMarkPath);
        }

        /// <summary>
        /// Returns an empty string when no mark has been written.
        /// </summary>
        public static string ReadUniqueMark()
        {
            return ReadFileData(UniqueMarkPath);
        }
        #endregion

        #region 云账户过期提示（弹窗展示）
        /// <summary>
        /// Stores the text "True" or "False" produced by bool.ToString().
        /// </summary>
        public static void WriteIsAlertShow(bool isShow)
        {
            WriteDataToFile(isShow.ToString(), IsAlertShowPath);
        }
        /// <summary>
        /// Defaults to true when the file is missing or holds text that bool.TryParse rejects, so
        /// the alert shows until it is explicitly turned off.
        /// </summary>
        public static bool ReadIsAlertShow()
        {
            string flag = ReadFileData(IsAlertShowPath);
            bool isShow;
            if (bool.TryParse(flag, out isShow))
            {
                return bool.Parse(flag);
            }
            return true;
        }

        #endregion
        #region 数据开关
        /// <summary>
        /// Stores the integer as text. ReadAllLocalUserRecord copies the value read back from this
        /// file into every parsed user record.
        /// </summary>
        public static void WriteIsDataSync(int isDataSync)
        {
            WriteDataToFile(isDataSync.ToString(), IsDataSyncPath);
        }
        /// <summary>
        /// Returns 1 when the file is missing or its text is not an integer.
        /// </summary>
        public static int ReadIsDataSync()
        {
            string flag = ReadFileData(IsDataSyncPath);
            int isDataSync;
            if (int.TryParse(flag, out isDataSync))
            {
                return int.Parse(flag);
            }
            return 1;
        }
        #endregion

        #region 搜索表头记录
        /// <summary>
        /// When nothing usable is stored, the default shows only the FVC column and turns MVV and
        /// VC off.
        /// </summary>
        public static SheetItems ReadSheetItems()
        {
            string localData = ReadFileData(SheetItemsPath);
            SheetItems model = JsonConvert.DeserializeObject<SheetItems>(localData);
            if (model == null)
            {
                model = new SheetItems();
                model.Fvc = true;
                model.Mvv = model.Vc = false;
            }
            return model;
        }
        /// <summary>
        /// Replaces the stored column choice with the serialized object.
        /// </summary>
        public static void WriteSheetItems(SheetItems items)
        {
            string localData = JsonConvert.SerializeObject(items);
            WriteDataToFile(localData, SheetItemsPath);
        }
        #endregion

        #region 故障日志上传时间
        /// <summary>
        /// DateTime.ToString() uses the current culture, so the readers below depend on
        /// DateTime.TryParse running under a culture that accepts the same format.
        /// </summary>
        public static void WriteCrashErrorUpTime(DateTime dt)
        {
            WriteDataToFile(dt.ToString(), CrashErrorUpTimePath);
        }
        public static void WriteDataSyncErrorUpTime(DateTime dt)
        {
            WriteDataToFile(dt.ToString(), DataSyncErrorUpTimePath);
        }
        /// <summary>
        /// Returns null when the file is missing or its text does not parse as a date.
        /// </summary>
        public static DateTime? ReadDataSyncErrorUpTime()
        {
            DateTime dt;
            DateTime? value = null;
            string timeStr = ReadFileData(DataSyncErrorUpTimePath);
            if (DateTime.TryParse(timeStr, out dt))
            {
                value = DateTime.Parse(timeStr);

            }
            return value;
        }

        /// <summary>
        /// Reads the crash log upload time the same way; a value that cannot be parsed gives null.
        /// </summary>
        public static DateTime? ReadCrashErrorUpTime()
        {
            DateTime dt;
            DateTime? value = null;
            string timeStr = ReadFileData(CrashErrorUpTimePath);
            if (DateTime.TryParse(timeStr, out dt))
            {
                value = dt;

            }
            return value;
        }
        #endregion

        #region 预计值类型记录
        /// <summary>
        /// Stores the three selected indexes as a JSON array; ReadPredicatePfmType accepts only an
        /// array of exactly three.
        /// </summary>
        public static void WritePredicatePfmType(int[] indexs)
        {
            string typesData = JsonConvert.SerializeObject(indexs);
            WriteDataToFile(typesData, PredicatePfmTypePath);
        }

        #endregion
        #region 扫描类型记录
        /// <summary>
        /// Stores "True" or "False" as text.
        /// </summary>
        public static void WriteScanningType(bool type)
        {
            WriteDataToFile(type.ToString(), ScanningTypePath);
        }

        /// <summary>
        /// Defaults to false when nothing parsable is stored, which is the opposite of the default
        /// in ReadIsAlertShow.
        /// </summary>
        public static bool ReadScanningType()
        {
            string scanningTp = ReadFileData(ScanningTypePath);
            bool tp;
            bool isScaning = false;
            if (bool.TryParse(scanningTp, out tp))
            {
                isScaning = bool.Parse(scanningTp);
            }
            return isScaning;
        }
        #endregion

        /// <summary>
        /// Starts from the default { 5, 1, 1 } and replaces it only with a stored array of exactly
        /// three values. A missing file, or an array of two or four values, therefore yields the
        /// default.
        /// </summary>
        public static int[] ReadPredicatePfmType()
        {
            string typesData = ReadFileData(PredicatePfmTypePath);
            int[] indexs = new int[] { 5, 1, 1 };
            int[] loads = JsonConvert.DeserializeObject<int[]>(typesData);
            if (loads != null && loads.Length == 3)
            {
                indexs = loads;
            }
            return indexs;
        }

        /// <summary>
        /// Returns the first of the three indexes, which is 5 when nothing valid is stored.
        /// </summary>
        public static int ReadFvcPredicatePfmType()
        {
            int[] types = ReadPredicatePfmType();
            if (types == null || types.Length != 3)
            {
                return 5;
            }
            return types[0];
        }
        #region 病人信息设置
        public static void WritePatientInfoSetting(PatientInfoSetting setting)
        {
            string settingData = JsonConvert.SerializeObject(setting);
            WriteDataToFile(settingData, PatientInfoSettingPath);
        }

        /// <summary>
        /// Returns a new PatientInfoSetting both when the file is empty and when the JSON
        /// deserializes to null, so callers get an object rather than null in those cases.
        /// </summary>
        public static PatientInfoSetting ReadPatientInfoSetting()
        {
            string settingData = ReadFileData(PatientInfoSettingPath);
            if (string.IsNullOrEmpty(settingData))
            {

                return new PatientInfoSetting();
            }
            var setting = JsonConvert.DeserializeObject<PatientInfoSetting>(settingData);
            if (setting == null)
            {
                setting = new PatientInfoSetting();

            }
            return setting;
        }
        #endregion
        #region 报告设置
        /// <summary>
        /// A null list is written as an empty string rather than as JSON null.
        /// </summary>
        public static void WriteReportTestItemSetting(List<TestItemSetting> settings)
        {
            string params_str = "";
            if (settings != null)
            {
                params_str = JsonConvert.SerializeObject(settings);
            }
            WriteDataToFile(params_str, ReportTestItemSettingPath);
        }

        /// <summary>
        /// Returns null when the file is missing or empty, so callers must handle null rather than
        /// an empty list.
        /// </summary>
        public static List<TestItemSetting> ReadReportTestItemSetting()
        {
            string params_str = ReadFileData(ReportTestItemSettingPath);
            if (string.IsNullOrEmpty(params_str))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<List<TestItemSetting>>(params_str);

        }

        /// <summary>
        /// Uses the same empty-string handling for null as WriteReportTestItemSetting, but for the
        /// report reference items.
        /// </summary>
        public static void WriteReportOptionTestItemSetting(List<TestItemSetting> settings)
        {
            string params_str = "";
            if (settings != null)
            {
                params_str = JsonConvert.SerializeObject(settings);
            }
            WriteDataToFile(params_str, ReportOptionTestItemSettingPath);
        }

        /// <summary>
        /// Returns null when nothing is stored, exactly as ReadReportTestItemSetting does.
        /// </summary>
        public static List<TestItemSetting> ReadReportOptionTestItemSetting()
        {
            string params_str = ReadFileData(ReportOptionTestItemSettingPath);
            if (string.IsNullOrEmpty(params_str))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<List<TestItemSetting>>(params_str);

        }

        #endregion
        #region 检测项目设置
        /// <summary>
        /// Stores the test-item list as JSON; a null list becomes an empty string.
        /// </summary>
        public static void WriteTestItemSetting(List<TestItemSetting> settings)
        {
            string params_str = "";
            if (settings != null)
            {
                params_str = JsonConvert.SerializeObject(settings);
            }
            WriteDataToFile(params_str, TestItemSettingPath);
        }

        /// <summary>
        /// Returns null when the file is missing or empty; otherwise it returns the deserialized
        /// list.
        /// </summary>
        public static List<TestItemSetting> ReadTestItemSetting()
        {
            string params_str = ReadFileData(TestItemSettingPath);
            if (string.IsNullOrEmpty(params_str))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<List<TestItemSetting>>(params_str);

        }
        #endregion
        #region 导出设置
        /// <summary>
        /// Saves to ImportSettingPath, the same path that ReadExportSetting reads.
        /// </summary>
        public static void WriteExportSetting(ExportSetting setting)
        {
            string params_str = JsonConvert.SerializeObject(setting);
            WriteDataToFile(params_str, ImportSettingPath);
        }

        /// <summary>
        /// When nothing is stored, builds a default with desensitization and rating off and "GOLD
        /// 2019" as the rating label. Its lists are new copies made by ToList from Optionals and
        /// Alreadys, so editing them does not change the static arrays.
        /// </summary>
        public static ExportSetting ReadExportSetting()
        {
            string params_str = ReadFileData(ImportSettingPath);
            if (string.IsNullOrEmpty(params_str))
            {
                return new ExportSetting()
                {
                    PatientInformationDesensitization = false,
                    ResultRating = false,
                    ResultRatingStr = "GOLD 2019",
                    OptionalList = Optionals.ToList(),
                    AlreadyList = Alreadys.ToList(),
                };
            }
            // Unlike ReadPatientInfoSetting, returns whatever JsonConvert yields, so a file
            // holding JSON null gives null.
            return JsonConvert.DeserializeObject<ExportSetting>(params_str);

        }
        #endregion
        #region 高级搜索

        /// <summary>
        /// Returns null when no condition is stored.
        /// </summary>
        public static SearchConditionModel ReadSearchCondition()
        {
            var searchCondition = ReadFileData(AdvancedSearchConditionPath);
            if (string.IsNullOrEmpty(searchCondition))
            {
                return null;
            }
            SearchConditionModel model = new SearchConditionModel();
            // This first pass fills the scalar fields; the list is then rebuilt item by item from
            // the raw JSON below.
            model = JsonConvert.DeserializeObject<SearchConditionModel>(searchCondition);
            var job = Newtonsoft.Json.Linq.JObject.Parse(searchCondition);
            // Indexing the parsed object requires the stored JSON to contain a
            // SearchConditionMoreList property. A JSON null value there has no children, so it
            // takes the empty branch.
            var moreList = job["SearchConditionMoreList"].Children().ToList();

            // An empty list is stored on the model as null, not as an empty list.
            if (moreList.Count > 0)
            {
                var searchCondMoreList = new List<SearchConditionMoreModel>();
                for (int i = 0; i < moreList.Count; i++)
                {

                    // Each element is deserialized from its own JSON text into a
                    // SearchConditionMoreModel.
                    var item = JsonConvert.DeserializeObject<SearchConditionMoreModel>(moreList[i].ToString());
                    searchCondMoreList.Add(item);
                }
                model.SearchConditionMoreList = searchCondMoreList;
            }
            else
            {
                model.SearchConditionMoreList = null;
            }
            return model;

        }

        /// <summary>
        /// Changes only the Effective flag through a read-modify-write. When no condition is
        /// stored, nothing is written.
        /// </summary>
        public static void EffiectSearchCondition(bool effiect)
        {
            SearchConditionModel model = ReadSearchCondition();
            if (model != null)
            {

                model.Effective = effiect;
                WriteSearchCondition(model);
            }
        }
        /// <summary>
        /// Clears the stored condition by writing an empty string, and always returns null.
        /// </summary>
        public static SearchConditionModel ResetSearchCondition()
        {

            SearchConditionModel model = ReadSearchCondition();
            model = null;
            WriteSearchCondition(model);
            return model;
        }

        /// <summary>
        /// A null model is stored as an empty string rather than as JSON null.
        /// </summary>
        public static void WriteSearchCondition(SearchConditionModel model)
        {
            string searchCondition;
            if (model == null)
            {
                searchCondition = "";
            }
            else
            {
                searchCondition = JsonConvert.SerializeObject(model);
            }

            WriteDataToFile(searchCondition, AdvancedSearchConditionPath);
        }
        #endregion

        #region 报表 (历史)

        /// <summary>
        /// Builds the legacy report settings with the curve and quality options off. Both template
        /// numbers become 3 when CanOperate grants RoleOperate.CR5 to the current
        /// GlobalAttributes.RoleStr, and 1 otherwise.
        /// </summary>
        public static ObsoleteReportSetting InitOldReportSetting()
        {
            ObsoleteReportSetting osr = new ObsoleteReportSetting();
            osr.OnlyShowBestCurve = false;
            osr.ShowUncheckedIndicator = false;
            bool canOperate = CanOperate(GlobalAttributes.RoleStr, RoleOperate.CR5);
            osr.LVTRTemplate = canOperate ? 3 : 1;
            osr.ShowLVTRQualityAssessment = false;
            osr.BDTRTemplate = canOperate ? 3 : 1;
            osr.ShowBDTRQualityAssessment = false;
            return osr;
        }
        /// <summary>
        /// 创建默认的报表设置(新的)
        /// </summary>
        /// <returns></returns>
        public static ReportSettingVer100 DefaultReportSetting()
        {
            return ReportSettingVer100.DefaultReportSetting();
        }

        /// <summary>
        /// 保存报表设置
        /// </summary>
        /// <param name="rs"></param>
        public static void SaveReportSetting(ReportSettingVer100 rs)
        {
            // A null argument stores the defaults instead, so this method always writes a complete
            // settings object.
            if (rs == null)
            {
                rs = DefaultReportSetting();
            }
            string rsStr = JsonConvert.SerializeObject(rs);
            WriteDataToFile(rsStr, ReportSettingPath);
        }
        /// <summary>
        /// 读取本地的报表设置(新的val1.0.0)
        /// </summary>
        /// <returns></returns>
        public static ReportSettingVer100 ReadReportSetting()
        {

            ReportSettingVer100 rs = new ReportSettingVer100();
            string rsStr = ReadFileData(ReportSettingPath);
            // With no local copy the server is the source. The newest type-3 template is used, or
            // defaults are created and uploaded, and SaveReportSetting then caches the result
            // locally so later calls take the local branch.
            if (string.IsNullOrEmpty(rsStr))
            {
                //获取服务器配置
                Dictionary<string, object> optionalData = new Dictionary<string, object>();
                // Requests templates of type 3, the same type used when new report settings are
                // uploaded below.
                optionalData["type"] = 3;
                List<TemplateAPIModel> templates = DetectionClient.GetInstance().SyncLoadTemplates(optionalData, null);
                // When the server has no template, the defaults are uploaded as a new type-3
                // template through AddTemplate.
                if (templates == null || templates.Count == 0)
                {
                    rs = DefaultReportSetting();
                    TemplateAPIModel newTM = new TemplateAPIModel();
                    newTM.Type = 3;
                    newTM.Content = JsonConvert.SerializeObject(rs);
                    DetectionClient.GetInstance().AddTemplate(newTM, new ResponseLister());

                }
                else
                {
                    int state = 0;//0标识没改变，1标识有改变
                    // Sorts by Id in descending order so that templates[0] is the one with the
                    // highest Id: Ids 3, 7 and 5 become 7, 5, 3, and template 7 is used. Calling
                    // Id.Value requires every template to carry an Id.
                    templates.Sort((TemplateAPIModel item1, TemplateAPIModel item2) =>
                   {
                       return item1.Id.Value.CompareTo(item2.Id.Value) * (-1);
                   });
                    var tm = templates[0];
                    try
                    {
                        // Empty template content is replaced by defaults and marked as changed, so
                        // the server copy gets filled in.
                        if (string.IsNullOrEmpty(tm.Content))
                        {
                            rs = DefaultReportSetting();
                            state = 1;
                        }
                        else
                        {
                            rs = JsonConvert.DeserializeObject<ReportSettingVer100>(tm.Content);

                            #region 尊享红数额采限制
                            // For roles granted RoleOperate.CR6, the BDTR template must use
                            // Custorm2. It is created from GetDefaultContentSetting(2, 4) when
                            // missing, and if it is not already selected it is selected while
                            // Standard, Regular and Custorm1 are cleared. A change is marked only
                            // in that last case.
                            if (CanOperate(GlobalAttributes.RoleStr, RoleOperate.CR6))
                            {
                                if (rs.BDTRTemplate.Custorm2 == null)
                                {
                                    rs.BDTRTemplate.Custorm2 = rs.GetDefaultContentSetting(2, 4);
                                }
                                if (rs.BDTRTemplate.Custorm2.Selected == false)
                                {
                                    rs.BDTRTemplate.Custorm2.Selected = true;
                                    rs.BDTRTemplate.Standard.Selected = rs.BDTRTemplate.Regular.Selected = rs.BDTRTemplate.Custorm1.Selected = false;
                                    state = 1;
                                }
                            }
                            #endregion end
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while reading the server content falls back to defaults
                        // and marks a change, so the defaults are written back to the server
                        // template.
                        rs = DefaultReportSetting();
                        state = 1;
                    }
                    // Sends the adjusted settings back to the same template through EditTemplate
                    // only when something changed.
                    if (state == 1)
                    {
                        tm.Content = Newtonsoft.Json.JsonConvert.SerializeObject(rs);
                        DetectionClient.GetInstance().EditTemplate(tm, new ResponseLister());
                    }
                }
                // Every server path ends here, writing the result to the local cache.
                SaveReportSetting(rs);
            }
            else
            {
                try
                {
                    // Local cache path: the server is not consulted at all.
                    rs = JsonConvert.DeserializeObject<ReportSettingVer100>(rsStr);
                }
                catch (Exception ex)
                {
                    // A corrupt local file yields defaults, and the file itself is left as it was.
                    rs = DefaultReportSetting();
                   
                }
            }


            return rs;
        }

        /// <summary>
        /// Checks only for image/logo.png under PageBasePath, the same file that DeleteAccount
        /// removes.
        /// </summary>
        public static bool ExistLogo()
        {
            return File.Exists(DetectionClient.GetInstance().PageBasePath + "image/logo.png");
        }

        /// <summary>
        /// Returns an empty string when no UUID has been saved.
        /// </summary>
        public static string GetLogoUuid()
        {
            if (!File.Exists(LogoUUIDPath))
            {
                return "";
            }
            return ReadFileData(LogoUUIDPath);
        }
        public static void SaveUuid(string uuid)
        {
            WriteDataToFile(uuid, LocalFileManagerTool.LogoUUIDPath);
        }
        #endregion

        #region 设备类型
        /// <summary>
        /// Returns 0 when the file is missing; otherwise int.Parse throws if the stored text is not
        /// an integer.
        /// </summary>
        public static int GetDeviceType()
        {
            if (!File.Exists(DeviceTypePath))
            {
                return 0;
            }
            string state = ReadFileData(DeviceTypePath);
            return int.Parse(state);
        }

        public static void SaveDeviceType(int state)
        {
            WriteDataToFile(state.ToString(), LocalFileManagerTool.DeviceTypePath);
        }
        #endregion

        #region 删除token
        /// <summary>
        /// Removes only the token file and leaves the account records in place.
        /// </summary>
        public static void DeleteToken()
        {
            LocalFileManagerTool.DeleteLocalFile(LocalFileManagerTool.TokenPath);
        }
        #endregion

        #region 数据类型
        /// <summary>
        /// Stores the number type text as given, with no validation.
        /// </summary>
        public static void WriteNumberType(string type)
        {
            WriteDataToFile(type, LocalFileManagerTool.IdTypePath);
        }
        public static string ReadNumberType()
        {
            return ReadFileData(LocalFileManagerTool.IdTypePath);
        }
        #endregion

        /// 本地账户

        #region 账户匹配

        /// <summary>
        /// 账户是否存在
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public static bool ExistAccount(string account)
        {
            // Matching uses exact, case-sensitive string equality on the Account field.
            if (string.IsNullOrEmpty(account)) return false;

            List<UserInfoAPIModel> data = ReadAllLocalUserRecord(AccountPath);

            if (data == null || data.Count == 0)
            {
                return false;
            }

            var models = data.Where(item => item.Account == account).ToList();
            return models != null && models.Count != 0;
        }

        /// <summary>
        /// 账户和密码是否匹配
        /// </summary>
        /// <param name="account"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static bool VerificationAccount(string account, string pwdMd5)
        {
            // Both the account and the stored PwdMd5 text must match exactly; the hash is compared
            // as given and is not computed here.
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(pwdMd5)) return false;

            List<UserInfoAPIModel> data = ReadAllLocalUserRecord(AccountPath);

            if (data == null || data.Count == 0)
            {
                return false;
            }

            var models = data.Where(item => item.Account == account && item.PwdMd5 == pwdMd5).ToList();
            return models != null && models.Count != 0;
        }

        /// <summary>
        /// Reads the operator name from the JSON account info at LocalAccountInfoPath, not from the
        /// comma-separated login records.
        /// </summary>
        public static string GetOperationor()
        {
            var model = GetAccountInfo();
            if (model == null) return "";
            return model.Name;
        }

        /// <summary>
        /// 获取最新登录账户的名称
        /// </summary>
        /// <returns></returns>
        public static UserInfoAPIModel GetLastUserRecord()
        {
            var models = ReadAllLocalUserRecord(AccountPath);

            // Timestamps are parsed as longs, and a null or unparsable timestamp counts as 0. For
            // stamps 200, 500 and one bad stamp, the order is 500, 200, bad, and the record with
            // 500 is returned.
            models.Sort((item1, item2) =>
            {
                long value1 = 0, value2 = 0;
                long.TryParse(item1.Timestamp ?? "0", out value1); long.TryParse(item2.Timestamp ?? "0", out value2);

                return -(value1.CompareTo(value2));
            });
            if (models == null || models.Count == 0) return null;
            return models[0];
        }

        /// <summary>
        /// 根据账户名称获取账户
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public static UserInfoAPIModel GetUserRecord(string account)
        {
            // Returns the first record whose Account matches exactly, or null when none matches.
            var models = ReadAllLocalUserRecord(AccountPath).Where(item => item.Account == account).ToList();
            if (models == null || models.Count == 0) return null;
            return models[0];
        }

        /// <summary>
        /// 获取账户信息设置
        /// </summary>
        /// <returns></returns>
        public static AccountInfoModel GetAccountInfo()
        {
            var infoStr = ReadFileData(LocalAccountInfoPath);
            var model = JsonConvert.DeserializeObject<AccountInfoModel>(infoStr);
            // When the file is missing or holds no object, a new model is returned with
            // Organization set to the localized "accountInfoTitle" text.
            if (model == null)
            {
                model = new AccountInfoModel();
                model.Organization = ResourceCulture.GetString("accountInfoTitle");
            }
            return model;
        }
        /// <summary>
        /// 保存账户信息到本地
        /// </summary>
        /// <param name="model"></param>
        public static void WriteAccountInfo(AccountInfoModel model)
        {
            var infoStr = JsonConvert.SerializeObject(model);
            WriteDataToFile(infoStr, LocalAccountInfoPath);
        }
        /// <summary>
        /// 获取最新账户记录(找当前登录的账户)
        /// </summary>
        /// <returns></returns>
        public static UserInfoAPIModel GetCurrentUserRecord()
        {
            // Uses the Account value brought in by the static imports as the lookup key.
            return GetUserRecord(Account);
        }

        #endregion

        #region 环境设置

        /// <summary>
        /// Stores the time as a ConvertToTimeStamp value, which ReadEnvParameTime converts back
        /// with ConvertToDateTime.
        /// </summary>
        public static void WriteEnvParameTime(DateTime dt)
        {
            long time = ConvertToTimeStamp(dt);
            string dtStr = time.ToString();
            WriteDataToFile(dtStr, EnvirSettingTimePath);
        }

        public static DateTime? ReadEnvParameTime()
        {
            string time_str = ReadFileData(EnvirSettingTimePath);
            DateTime? time = null;
            long value;
            // Returns null when the stored text is not a long or when ConvertToDateTime throws.
            bool state = long.TryParse(time_str, out value);
            if (state)
            {
                try
                {
                    time = ConvertToDateTime(time_str);
                }
                catch (Exception ex)
                {
                    time = null;
                }

            }
            return time;

        }

        /// <summary>
        /// Writes the five values in the order Temperature, Hpa, MmHg, Humidity, PressureUnit,
        /// which ReadEnvParames and ReadEnvPressureUnit read back by position. A value that
        /// contains ", " would shift every later field.
        /// </summary>
        public static void WriteEnvParame(EnvironmentalParameters env)
        {
            string params_str = env.Temperature + ", " + env.Hpa + ", " + env.MmHg + ", " + env.Humidity + ", " + env.PressureUnit;
            WriteDataToFile(params_str, EnvirSettingPath);
        }

        /// <summary>
        /// Uses the same layout as the object overload, for callers that hold the values
        /// separately.
        /// </summary>
        public static void WriteEnvParame(string temperature, string hpa, string mmHg, string humidity, int pressureUnit)
        {
            string params_str = temperature + ", " + hpa + ", " + mmHg + ", " + humidity + ", " + pressureUnit;
            WriteDataToFile(params_str, EnvirSettingPath);
        }

        public static EnvironmentalParameters ReadEnvParames()
        {
            string params_str = ReadFileData(EnvirSettingPath);
            // A missing file gives a single empty field, which fails the three-field check, so
            // null is returned.
            string[] ress = params_str.Split(new string[] { ", " }, StringSplitOptions.None);
            if (ress == null || ress.Length < 3)
            {
                return null;
            }
            EnvironmentalParameters env = new EnvironmentalParameters();
            env.Temperature = ress[0];
            env.Hpa = ress[1];
            env.MmHg = ress[2];
            // Files with three or four fields still load. Humidity needs a fourth field, and
            // PressureUnit needs exactly five fields; int.Parse throws if the fifth is not an
            // integer.
            if (ress.Length >= 4)
            {
                env.Humidity = ress[3];
                if (ress.Length == 5)
                {
                    env.PressureUnit = int.Parse(ress[4]);
                }
            }
            return env;
        }

        /// <summary>
        /// Returns 0 when fewer than five fields are stored, or when the fifth is not an integer,
        /// because TryParse then leaves state at 0.
        /// </summary>
        public static int ReadEnvPressureUnit()
        {
            string params_str = ReadFileData(EnvirSettingPath);
            string[] ress = params_str.Split(new string[] { ", " }, StringSplitOptions.None);
            if (ress == null || ress.Length < 5)
            {
                return 0;
            }
            int state;
            int.TryParse(ress[4], out state);
            return state;
        }
        #endregion

        /// <summary>
        /// 向本地硬盘写入账户记录（账户信息）
        /// </summary>
        /// <param name="model"></param>
        public static void WriteAccountToFile(UserInfoAPIModel model)
        {
            // The record layout is UserId, Code, RoleStr, Account, PwdMd5,
            // Organization#Department, timestamp, Name, joined by ", ", with records separated by
            // \r\n. GetIndex and the update methods depend on exactly this layout, so no field may
            // contain ", " or a line break.
            string descData = ReadFileData(AccountPath);

            // A new record is stamped with the current time from ConvertToTimeStamp.
            string writeData = model.UserId + ", " + model.Code + ", " + model.RoleStr + ", " + model.Account + ", " + model.PwdMd5 + ", "
                  + model.Organization + "#" + model.Department + ", " + ConvertToTimeStamp(DateTime.Now) + ", " + model.Name;
            if (string.IsNullOrEmpty(descData))
            {
                descData = writeData;
            }
            else
            {
                // An existing account is edited in place at a character offset, so the text of
                // other accounts' lines is kept.
                var models = ReadAllLocalUserRecord(AccountPath).Where(item => item.Account == model.Account).ToList();
                if (models.Count == 0)
                {
                    descData = descData + "\r\n" + writeData;
                }
                else
                {
                    var sourModel = models[0];
                    // GetIndex finds the account's own field, not the same text elsewhere in the file.
                    int index = GetIndex(model.Account) + model.Account.Length + 2;
                    // When the password changed, only the "PwdMd5, " text is replaced, so in this
                    // branch organization, department, timestamp and name stay as stored. For
                    // example, an Account at offset 20 with 5 characters puts the password at
                    // offset 27.
                    if (sourModel.PwdMd5 != model.PwdMd5)
                    {
                        string sourData = sourModel.PwdMd5 + ", ";
                        string descStr = model.PwdMd5 + ", ";
                        descData = descData.Substring(0, index) + descStr + descData.Substring(index + sourData.Length, descData.Length - index - sourData.Length);
                    }
                    else
                    {
                        // When the password is unchanged, the offset skips past it and its ", " to
                        // the organization field. The tail of organization#department, timestamp
                        // and name is then replaced with the new values and the current time.
                        index = index + model.PwdMd5.Length + 2;

                        string oldInfoText = sourModel.Organization + "#"+sourModel.Department+ ", " + sourModel.Timestamp + ", " + sourModel.Name;
                        string newInfoText = model.Organization + "#" + model.Department+ ", " + ConvertToTimeStamp(DateTime.Now) + ", " + model.Name;
                        descData = descData.Substring(0, index) + newInfoText + descData.Substring(index + oldInfoText.Length, descData.Length - index - oldInfoText.Length);
                    }

                    // The role comes before Account, so its offset is GetIndex minus the length of
                    // "RoleStr, ". GetIndex reads the file still on disk, and every earlier edit
                    // lies after the role, so the offset is still valid in descData.
                    if (sourModel.RoleStr != model.RoleStr)
                    {
                        string oldRoleText = sourModel.RoleStr + ", ";
                        string newRoleText = model.RoleStr + ", ";
                        index = GetIndex(model.Account) - oldRoleText.Length;
                        descData = descData.Substring(0, index) + newRoleText + descData.Substring(index + oldRoleText.Length, descData.Length - index - oldRoleText.Length);
                    }
                }
            }
            // The extras go to AccountInfoPath as one shared line, which replaces the previous
            // line that every record is read with.
            var accountInfoStr = model.SubHead + ", " + model.Phone + ", " + model.Address+", "+ model.ReportTitle + ", "+model.IsShowDataSyncSwitch;
            WriteDataToFile(descData, AccountPath);
            WriteDataToFile(accountInfoStr, AccountInfoPath);

        }

        public static void UpdateOperatorName(string account, string name)
        {
            var models = ReadAllLocalUserRecord(AccountPath).Where(item => item.Account == account).ToList();
            string descData = ReadFileData(AccountPath);
            int index = GetIndex(account);
            if (models.Count != 0)
            {
                var sourModel = models[0];
                string sourData = sourModel.Name;
                string descStr = name;
                // From the start of Account, the offset adds the lengths of Account, PwdMd5,
                // Organization, Department and timestamp, plus 9 separator characters (four ", "
                // and one "#"), to reach Name. For Account "ab", a 4-character hash, "Org#Dep" and
                // a 3-character stamp, that is 2+4+3+3+3+9 = 24.
                index = index + sourModel.Account.Length + sourModel.PwdMd5.Length + sourModel.Department.Length + sourModel.Organization.Length + 9 + sourModel.Timestamp.Length;
                // Replaces the old name by skipping its length and keeping the rest of the text,
                // which includes any later lines.
                descData = descData.Substring(0, index) + descStr + descData.Substring(index + sourData.Length);
            }
            // The file is rewritten even when the account is not found; in that case its text is
            // unchanged.
            WriteDataToFile(descData, AccountPath);
        }

        /// <summary>
        /// Returns the character offset of the account's Account field by summing field lengths.
        /// Each earlier record adds its nine values plus 17 (seven ", ", one "#" and \r\n), and the
        /// match adds UserId, Code, RoleStr and 6. A 40-character earlier record spans 57, so a
        /// match whose first three fields total 10 has Account at 73. The sum is valid only if
        /// every line parsed as a record; an unknown account gives the total length.
        /// </summary>
        private static int GetIndex(string account)
        {
            List<UserInfoAPIModel> list = ReadAllLocalUserRecord(AccountPath);
            int index = 0;
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                if (item.Account == account)
                {
                    index += item.UserId.Length + item.Code.Length + item.RoleStr.Length + 6;
                    break;
                }
                else
                {
                    index += item.UserId.Length + item.Code.Length + item.RoleStr.Length + item.Account.Length + item.PwdMd5.Length + item.Organization.Length+item.Department.Length+ item.Timestamp.Length + item.Name.Length + 17;
                }
            }
            return index;
        }

        /// <summary>
        /// Refreshes only one account's timestamp field and leaves the rest of its line as stored.
        /// </summary>
        public static void UpdateLoginTime(string account)
        {
            int index = GetIndex(account);
            var models = ReadAllLocalUserRecord(AccountPath).Where(item => item.Account == account).ToList();
            string descData = ReadFileData(AccountPath);
            if (models.Count != 0)
            {
                var sourModel = models[0];
                string sourData = sourModel.Timestamp + ", ";
                string descStr = ConvertToTimeStamp(DateTime.Now).ToString() + ", ";
                // The offset adds the lengths of Account, PwdMd5, Organization and Department,
                // plus 7 separator characters (three ", " and one "#"), to land on the timestamp.
                // The old "timestamp, " is then swapped for the current time followed by ", ".
                index = index + sourModel.Account.Length + sourModel.PwdMd5.Length + sourModel.Department.Length + sourModel.Organization.Length + 7;
                descData = descData.Substring(0, index) + descStr + descData.Substring(index + sourData.Length);
            }
            WriteDataToFile(descData, AccountPath);
        }

        /// <summary>
        /// Changes the current account's stored hash through WriteAccountToFile, whose
        /// changed-password branch replaces just that field. It does nothing when there is no
        /// current record.
        /// </summary>
        public static void EditLocalAccountPwd(string pwdMd5)
        {
            var model = GetCurrentUserRecord();
            if (model != null)
            {
                model.PwdMd5 = pwdMd5;
                WriteAccountToFile(model);
            }
        }
        #region 数据同步时间

        public static string GetLocalFileSycDataTime(string format = "yyyy-MM-dd HH:mm")
        {
            string timeStr = ReadFileData(SycDataTimePath);
            long value;
            // Returns an empty string when no sync time is stored or the stored text is not a
            // long. Otherwise it converts the timestamp and formats it, by default as yyyy-MM-dd
            // HH:mm.
            if (string.IsNullOrEmpty(timeStr) || !long.TryParse(timeStr, out value)) return "";
            return ConvertToDateTime(timeStr).ToString(format);
        }

        #endregion

        #region 数据上传选择类型

        /// <summary>
        /// Stores "True" for automatic upload and "False" for manual upload.
        /// </summary>
        public static void SaveChooseType(bool auto)
        {
            WriteDataToFile(auto.ToString(), ChooseTypePath);
        }

        /// <summary>
        /// 获取到的值为true就自动，反之手动
        /// </summary>
        /// <returns></returns>
        public static bool GetChooseType()
        {
            string typeStr = ReadFileData(ChooseTypePath);
            // A missing file means automatic; text that bool.Parse rejects makes the method throw.
            if (string.IsNullOrEmpty(typeStr)) return true;
            return bool.Parse(typeStr);
        }

        #endregion

        #region 账户别名记录
        public static string GetCode()
        {
            return ReadFileData(AccountCodePath);
        }

        public static void SaveCode(string code)
        {
            WriteDataToFile(code, AccountCodePath);
        }
        #endregion

        #region token

        /// <summary>
        /// 当前token过期时间，要比保存的token的过期时间大，如果要是新设置的token过期时间比原来的小，就走更新老的token，反之不作处理
        /// </summary>
        /// <param name="token"></param>
        /// <param name="expired"></param>
        public static void SaveToken(string token, long? expired)
        {
            // Both a token and an expiry are required; without either one, the stored token is
            // left as it is.
            if (string.IsNullOrEmpty(token) || expired == null) return;
            var oldStr = ReadFileData(TokenPath);
            string newTokenInfo = token + ", " + expired;
            if (string.IsNullOrEmpty(oldStr))
            {
                WriteDataToFile(newTokenInfo, TokenPath);
            }
            else
            {
                // A stored value that does not split into exactly a token and an expiry is
                // overwritten. With a stored expiry of 1000, a new expiry of 900 keeps the old
                // token and 1200 replaces it; an equal expiry also keeps the old one.
                var oldArray = oldStr.Split(new string[] { ", " }, StringSplitOptions.None);
                if (oldArray.Length != 2)
                {
                    WriteDataToFile(newTokenInfo, TokenPath);
                }
                else
                {
                    // long.Parse throws when the stored expiry is not an integer.
                    long oldTime = long.Parse(oldArray[1]);

                    if (oldTime < expired)//续费
                    {
                        WriteDataToFile(newTokenInfo, TokenPath);
                    }
                }
            }
        }
        /// <summary>
        /// 获取本地token，token有效时长小于1分钟不提供
        /// </summary>
        public static string GetToken(float min = 1)
        {
            string tokenInfoStr = ReadFileData(TokenPath);
            // Returns an empty string when no token is stored, the value is malformed, it has
            // expired, or too little time remains.
            if (string.IsNullOrEmpty(tokenInfoStr)) return "";

            string[] items = tokenInfoStr.Split(new string[] { ", " }, StringSplitOptions.None);

            if (items.Length != 2)
            {
                return "";
            }
            // long.Parse throws on a non-integer expiry.
            long expired = long.Parse(items[1]);
            var current = ConvertToTimeStamp(DateTime.Now);
            if (current > expired)
            {
                return "";
            }
            // A token that expires within 60 × min timestamp units is withheld. With min = 1, a
            // token with 45 units left gives an empty string, and one with 90 units left is
            // returned.
            if ((expired - current) < 60f * min)
            {
                return "";
            }
            return items[0];
        }

        #endregion

        /// <summary>
        /// 将新的数据同步时间（时间戳）存储到本地
        /// </summary>
        public static void WriteSycTimeToFile(string timespan)
        {
            // Stores the timestamp text as given; GetLocalFileSycDataTime returns an empty string
            // unless it parses as a long.
            WriteDataToFile(timespan, SycDataTimePath);
        }

        /// <summary>
        /// 本地同步数据时间缓存文件删除
        /// </summary>
        public static void DeleteSycTimeFile()
        {
            // Removing this file makes GetLocalFileSycDataTime return an empty string.
            DeleteLocalFile(SycDataTimePath);
        }

        /// <summary>
        /// 移除所有已经登录过的账户，比如登出时调用
        /// </summary>
        public static void DeleteAccount()
        {
            // Clears the login records, extras, unique mark, token, logo and its UUID, and the
            // report, test-item and patient settings. The account code, sync time and environment
            // files are kept.
            DeleteLocalFile(UniqueMarkPath);
            DeleteLocalFile(AccountPath);
            DeleteLocalFile(AccountInfoPath);
            DeleteLocalFile(DetectionClient.GetInstance().PageBasePath + "image/logo.png");
            DeleteLocalFile(TokenPath);
            DeleteLocalFile(LogoUUIDPath);
            DeleteLocalFile(ReportSettingPath);
            DeleteLocalFile(TestItemSettingPath);
            DeleteLocalFile(PatientInfoSettingPath);
        }

        /// <summary>
        /// 移除所有账户别名记录
        /// </summary>
        public static void DeleteAccountCode()
        {
            // Kept separate from DeleteAccount, so account codes survive a logout.
            DeleteLocalFile(AccountCodePath);
        }

        /// <summary>
        /// Checks that every line of the account file splits into exactly eight ", "-separated
        /// fields. At the first line that does not, the file is deleted and false is returned; a
        /// missing or empty file counts as compatible.
        /// </summary>
        public static bool VerifyDataCompatibility()
        {
            if (File.Exists(AccountPath))
            {
                var descData = ReadFileData(AccountPath);
                if (!string.IsNullOrEmpty(descData))
                {
                    var arr = descData.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    foreach (var item in arr)
                    {
                        var items = item.Split(new string[] { ", " }, StringSplitOptions.None);
                        if (items.Length != 8)
                        {
                            // Deletes the whole file through File.Delete, discarding every stored
                            // account record rather than only the bad line.
                            File.Delete(AccountPath);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 获取本地无效掉的账户（登录状态和账户其他信息分离）
        /// </summary>
        /// <returns></returns>
        private static List<UserInfoAPIModel> ReadAllLocalUserRecord(string filePath)
        {
            // Parses the decrypted account file into one record per \r\n line. Lines without
            // exactly eight fields, or with an empty UserId, Code or RoleStr, are skipped.
            List<UserInfoAPIModel> models = new List<UserInfoAPIModel>();
            if (!File.Exists(filePath))
            {
                return models;
            }

            var descData = ReadFileData(AccountPath);
            var accountInfo = ReadFileData(AccountInfoPath);
            if (string.IsNullOrEmpty(descData))
            {
                return models;
            }

            var arr = descData.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            foreach (var item in arr)
            {
                var items = item.Split(new string[] { ", " }, StringSplitOptions.None);
                if (items.Length != 8 || string.IsNullOrEmpty(items[0])
                    || string.IsNullOrEmpty(items[1]) || string.IsNullOrEmpty(items[2]))
                {
                    continue;
                }
                var model = new UserInfoAPIModel();
                model.UserId = items[0];
                model.Code = items[1];
                model.RoleStr = items[2];
                model.Account = items[3];
                model.PwdMd5 = items[4];
                // Organization and Department share one field split on "#". Anything other than
                // exactly two parts leaves Department empty and keeps only the text before the
                // first "#" as Organization.
                var organs = items[5].Split('#');
                model.Organization = organs[0];
                if (organs.Length == 2)
                {
                    model.Department = organs[1];
                }
                else
                {
                    model.Department = "";
                }
                model.Timestamp = items[6];

                model.Name = items[7] ?? "";
                // The single extras line is copied into every record; when it is empty, these
                // fields keep the model's defaults.
                if (!string.IsNullOrEmpty(accountInfo))
                {
                    var infoItems = accountInfo.Split(new string[] { ", " }, StringSplitOptions.None);
                    // At least three extras are needed, and a fourth sets ReportTitle. The switch
                    // is read only when there are exactly five, so with three or four fields it
                    // keeps the model default.
                    if (infoItems.Length >= 3)
                    {
                        model.SubHead = infoItems[0];
                        model.Phone = infoItems[1];
                        model.Address = infoItems[2];
                        if (infoItems.Length >= 4)
                        {
                            model.ReportTitle = infoItems[3];
                        }
                        else
                        {
                            model.ReportTitle = "";
                        }
                        if (infoItems.Length == 5)
                        {
                            if (int.TryParse(infoItems[4], out int tmp))
                            {
                                model.IsShowDataSyncSwitch = int.Parse(infoItems[4]);
                            }
                            else
                            {
                                model.IsShowDataSyncSwitch = 0;
                            }
                        }
                    }
                    else
                    {
                        model.SubHead = "";
                        model.Phone = "";
                        model.Address = "";
                        model.ReportTitle = "";
                        model.IsShowDataSyncSwitch = 0;
                    }
                }
                // ReadIsDataSync reads its file again for each record.
                model.IsDataSync = ReadIsDataSync();
                models.Add(model);
            }
            return models;

        }

        /// <summary>
        /// 从本地硬盘读取
        /// </summary>
        /// <param name="filePath">要读取的文件路径</param>
        /// <returns></returns>
        public static string ReadFileData(string filePath)
        {
            // A missing file reads as an empty string, which many callers treat as the signal to
            // use defaults.
            if (File.Exists(filePath))
            {
                byte[] dataArray = File.ReadAllBytes(filePath);

                // The bytes are decoded as UTF-8, and non-empty text goes to AesDecrypt with the
                // same fixed key that WriteDataToFile passes to AesEncrypt. Changing the key on
                // only one side makes existing files unreadable.
                string data = Encoding.GetEncoding("UTF-8").GetString(dataArray);
                if (!string.IsNullOrEmpty(data))
                {
                    data = AesDecrypt(data, "PLACEHOLDER16KEY");
                }
                return data;

            }
            return "";
        }
        /// <summary>
        /// 将数据写入到Conf文件
        /// </summary>
        /// <param name="content">要写的文本数据</param>
        /// <param name="filePath">要写的文件路径</param>
        public static void WriteDataToFile(string content, string filePath)
        {
            // 如果文件存在，则先设置文件属性为可读写
            if (File.Exists(filePath))
            {
                // On Windows, StreamWriter fails with UnauthorizedAccessException when it
                // overwrites an existing hidden file, so the attributes are reset to Normal first.
                // The file is hidden again right after it is opened, so every write repeats this
                // step.
                File.SetAttributes(filePath, FileAttributes.Normal);
            }

            // 打开文件
            StreamWriter file = new StreamWriter(filePath, false);

            // 设置文件属性为隐藏
            File.SetAttributes(filePath, FileAttributes.Hidden);
            // Empty content is not encrypted, so the file then holds only the line break from
            // WriteLine.
            if (!string.IsNullOrEmpty(content))
            {
                content = AesEncrypt(content, "PLACEHOLDER16KEY");
            }

            // 写入内容
            file.WriteLine(content);

            // 关闭文件流
            file.Close();
        }
        /// <summary>
        /// 删除指定文件
        /// </summary>
        /// <param name="filePath"></param>
        private static void DeleteLocalFile(string filePath)
        {
            // File.Delete does not throw when the file is absent, so callers may delete files that
            // were never written.
            File.Delete(filePath);
        }
    }
}
