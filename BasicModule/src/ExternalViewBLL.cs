/*
 * Exchanges inspection data with external systems chosen by the local configuration, for test
 * items grouped as FVC, BRO, MVV and VC. It pulls apply records from an HTTP/JSON API, a web
 * service, a SOAP patient service or a database view. It pushes finished reports out over HTTP
 * form posts or web-service XML, or as SQL rows, and it cancels pushed reports. Each entry point
 * starts a Task and answers through an IServerCallback instead of returning a value. GetData is
 * the shared mapper that turns a column source name into a formatted string. Results, totals and
 * the last error sit in instance fields that the getters read after a callback fires.
 */
using BasicModule.Client.Third.Model;
using BasicModule.Investigation.Model;
using Model;
using Model.IRepository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Tool;
using static BasicModule.Client.Third.Model.RequestData;
using System.IO;
using System.Xml.Serialization;
using BasicModule.MySql;
using BasicModule.SqlData;
using BasicModule.SqlData.Model;
using System.Reflection;
using DataSync.Repository;
using Newtonsoft.Json;
using InspectionItem = BasicModule.Client.Third.Model.RequestData.InspectionItem;

namespace BasicModule
{
    #region 与第三方对接
    /// <summary>
    /// The class declares no constructor and keeps all state in the internal fields at the bottom.
    /// Each Task overwrites those fields, so a caller should read the getters only after its own
    /// callback has arrived.
    /// </summary>
    public class ExternalViewBLL
    {
        /// <summary>
        /// Element names of the inXml document sent to web-service interfaces. GetInXmlStr writes
        /// each dictionary key verbatim as a tag, so renaming one changes the XML the receiving
        /// service parses.
        /// </summary>
        private const string deviceTypeKey = "deviceType";
        private const string applySheetIdKey = "applySheetId";
        private const string pwdKey = "pwd";
        private const string funTypeKey = "funType";
        private const string inXmlKey = "inXml";

        /// <summary>
        /// Further inXml element names used by the upload request. GetInXmlStr also tests
        /// inspectionSheetInfoKey and inspectionItemKey, and inserts their values as pre-built XML
        /// rather than escaped text.
        /// </summary>
        private const string doctorNameKey = "doctorName";
        private const string doctorOpinionKey = "doctorOpinion";
        private const string technicianNameKey = "technicianName";
        private const string technicianOpinionKey = "technicianOpinion";
        private const string inspectionTimeKey = "inspectionTime";
        private const string inspectionSheetInfoKey = "inspectionSheetInfo";
        private const string inspectionItemKey = "inspectionItem";
        private const string fileNameKey = "fileName";
        private const string fileByteStrKey = "fileByteStr";

        //第三方结果table中属性名
        private const string apply_sheet_id = "apply_sheet_id";
        /// <summary>
        /// These names are matched against TableStructure.SourceName, against lower-cased
        /// InterfaceParams source names and against the case labels in GetData. A value here must
        /// therefore equal the lower-case source name written in the configuration file.
        /// </summary>
        private const string inspection_sheet_id = "inspection_sheet_id";
        private const string inspection_sheet_time = "inspection_sheet_time";
        private const string reg_type = "reg_type";
        private const string reg_code = "reg_code";
        private const string patient_id = "patient_id";
        private const string patient_name = "patient_name";
        private const string sex = "sex";
        private const string birthday = "birthday";
        private const string height = "height";
        private const string weight = "weight";
        private const string id_card = "id_card";
        private const string mobile = "mobile";
        private const string contact_address = "contact_address";
        private const string occupation = "occupation";
        private const string inspection_item_name = "inspection_item_name";
        private const string inspection_item_code = "inspection_item_code";
        private const string medication_status = "medication_status";
        private const string inspection_sheet_id_ref = "inspection_sheet_id_ref";
        private const string pf_report_time = "pf_report_time";
        private const string pf_report_file_name = "pf_report_file_name";
        private const string doctor_opinion = "doctor_opinion";
        private const string technician_opinion = "technician_opinion";
        private const string pf_report_url = "pf_report_url";
        private const string device_type = "device_type";
        private const string device_sn = "device_sn";
        private const string pf_test_id = "pf_test_id";
        private const string pf_test_time = "pf_test_time";
        private const string fvc_quality_level = "fvc_quality_level";
        private const string fev1_quality_level = "fev1_quality_level";
        private const string best_pef = "best_pef";
        private const string best_fev1 = "best_fev1";
        private const string best_fvc = "best_fvc";
        private const string best_fev1fvc = "best_fev1fvc";
        private const string best_fef25 = "best_fef25";
        private const string best_fef50 = "best_fef50";
        private const string best_fef75 = "best_fef75";
        private const string best_mmef = "best_mmef";
        private const string best_fet = "best_fet";
        private const string best_vexp = "best_vexp";
        private const string pef = "pef";
        private const string fev1 = "fev1";
        private const string fvc = "fvc";
        private const string fev1fvc = "fev1fvc";
        private const string fef25 = "fef25";
        private const string fef50 = "fef50";
        private const string fef75 = "fef75";
        private const string mmef = "mmef";
        private const string fet = "fet";
        private const string vexp = "vexp";
        private const string ft_curve = "ft_curve";
        private const string vt_curve = "vt_curve";
        private const string fv_curve = "fv_curve";
        private const string acceptability = "acceptability";
        private const string pred_pef = "pred_pef";
        private const string pred_fev1 = "pred_fev1";
        private const string pred_fvc = "pred_fvc";
        private const string pred_fev1fvc = "pred_fev1fvc";
        private const string pred_fef25 = "pred_fef25";
        private const string pred_fef50 = "pred_fef50";
        private const string pred_fef75 = "pred_fef75";
        private const string pred_mmef = "pred_mmef";
        private const string state = "state";
        private const string create_time = "create_time";
        private const string update_time = "update_time";
        private const string doctor_name = "doctor_name";

        // 周期
        private const string best_rr = "best_rr";
        /// <summary>
        /// The cycle-test names follow the same pattern. best_ names read from the MVV or VC result
        /// object, pred_ names from the predicted record, and bare names from one raw test record.
        /// </summary>
        private const string best_mvv_vt = "best_mvv_vt";
        private const string best_mvv = "best_mvv";
        private const string best_vc = "best_vc";
        private const string best_vc_vt = "best_vc_vt";
        private const string best_irv = "best_irv";
        private const string best_erv = "best_erv";
        private const string best_ic = "best_ic";
        private const string pred_rr = "pred_rr";
        private const string pred_mvv_vt = "pred_mvv_vt";
        private const string pred_mvv = "pred_mvv";
        private const string pred_vc = "pred_vc";
        private const string pred_vc_vt = "pred_vc_vt";
        private const string pred_irv = "pred_irv";
        private const string pred_erv = "pred_erv";
        private const string pred_ic = "pred_ic";
        private const string rr = "rr";
        private const string mvv_vt = "mvv_vt";
        private const string mvv = "mvv";
        private const string vc = "vc";
        private const string vc_vt = "vc_vt";
        private const string irv = "irv";
        private const string erv = "erv";
        private const string ic = "ic";

        /// <summary>
        /// Returns the list filled by the Obneza branch of LoadThirdPatientInfos. That call
        /// replaces it with a new empty list each time, so read it only after the call's callback.
        /// </summary>
        internal List<Client.Third.Model.ObnezaPatientData> GetObnezaPatientDataInfos()
        {
            return _obnezaPatientDataList;
        }

        /// <summary>
        /// Returns the records gathered by the Api or Webservice branches of LoadThirdPatientInfos,
        /// each already passed through ReloadViewState.
        /// </summary>
        internal List<ViewPftestApplyRecord> GetThirdApiPatientDataInfos()
        {
            return _thirdApiPatientRecordList;
        }

        // 撤销
        internal void CancelThirdReport(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {

            // Cancels a pushed report. After the config and applySheetId checks, a Task finds the
            // first output interface registered for cancellation and calls it over HTTP/JSON or
            // web service. On success it clears the local sheet's push result by calling
            // UpdateInspectionSheetPushResult with null. Every outcome goes through
            // serverCallBack.
            var configMg = ConfigManager.Getstance();
            var config = configMg.GetLocalConfigs(out _errroMg);
            // The output section needs at least one interface, a report type other than Null and a
            // non-empty report save path. A null config skips this test and depends on the error
            // text GetLocalConfigs wrote through its out parameter.
            if (config != null && (config.OutputInterface == null || config.OutputInterface.InterfaceList == null || config.OutputInterface.InterfaceList.Count == 0
                || config.OutputInterface.ReportTypeEnum == ReportType.Null || string.IsNullOrEmpty(config.OutputInterface.ReportSavePath)))
            {
                _errroMg = "配置文件不完整";
            }

            // _errroMg is an instance field, so this test also sees any message GetLocalConfigs
            // wrote just above. A non-empty message ends the call before any Task is created.
            if (!string.IsNullOrEmpty(_errroMg) && serverCallBack != null)
            {
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), _errroMg, parames);
                return;
            }

            // The dictionary must contain applySheetIdKey, since a missing key throws from the
            // indexer. A null or empty value is reported as an error instead.
            if (parames[applySheetIdKey] == null || string.IsNullOrEmpty(parames[applySheetIdKey].ToString()))
            {
                _errroMg = "applySheetId为空";
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), _errroMg, parames);
                return;
            }


            // The Task is created unstarted and launched by Start at the end of the method, so the
            // network call and the callback run on a thread-pool thread.
            Task thirdApiTask = new Task(() =>
            {

                // Only the first interface whose URL name is the cancel entry is used; any further
                // matches are ignored.
                var interfaceS = from item in config.OutputInterface.InterfaceList
                                 where item.InterfaceUrlNameEnum == InterfaceUrlName.InterfaceUrlNameCancel
                                 select item;

                // Count() and ElementAt(0) each enumerate the query again over the interface list;
                // the first element is taken whenever one exists.
                if (interfaceS != null && interfaceS.Count() > 0)
                {
                    var inter = interfaceS.ElementAt(0);
                    if (inter != null)
                    {
                        string requestUrl = inter.InterfaceUrl;

                        // Read again inside the Task. The earlier check ensures it is neither null
                        // nor empty.
                        string applySheetId = parames[applySheetIdKey].ToString();
                        //任务下发第三方接口需要告知api-type
                        if (config.InterfaceName == InterfaceName.InterfaceNameApi)
                        {
                            // With an Api-level config, the chosen interface must itself be of Api
                            // type. Otherwise control falls through to the type-mismatch message.
                            if (inter.InterfaceTypeEnum == InterfaceType.InterfaceTypeApi)
                            {
                                // The query string is built from the input interface's parameter
                                // list, not from the cancel interface's. apply_sheet_id maps to
                                // the request's sheet id and device_type to its configured
                                // Default. Example: targets sid and dev with Default X give
                                // url?sid=123&dev=X&, and the Remove below drops the trailing '&'.
                                // When no parameter matches, only '?' was appended, and Remove
                                // drops that instead.
                                requestUrl += "?";
                                foreach (var interObj in config.InputInterface.InterfaceParams)
                                {
                                    if (interObj.SourceName.ToLower() == apply_sheet_id)
                                    {
                                        requestUrl += interObj.TargetName + "=" + applySheetId + "&";
                                    }
                                    else if (interObj.SourceName.ToLower() == device_type)
                                    {
                                        requestUrl += interObj.TargetName + "=" + interObj.Default + "&";
                                    }
                                }

                                requestUrl = requestUrl.Remove(requestUrl.Length - 1);

                                // A method setting other than Get or Post leaves myResponse null,
                                // and that is reported as a failure.
                                HttpWebResponse myResponse = null;
                                if (inter.InterfaceMethodEnum == InterfaceMethod.InterfaceMethodGet)
                                {
                                    // Both GET and POST send no body; the cancellation needs only
                                    // the query string.
                                    myResponse = HttpHelper.CreateGetHttpResponse(requestUrl, 10, "", false);
                                }
                                else if (inter.InterfaceMethodEnum == InterfaceMethod.InterfaceMethodPost)
                                {
                                    myResponse = HttpHelper.CreatePostHttpResponse(requestUrl, null, 10, "", false);
                                }

                                if (myResponse == null)
                                {
                                    serverCallBack.CallBackFail(parames);
                                    return;
                                }

                                var res = HttpHelper.GetPostResponseString(myResponse, null);
                                // A Code of 0 or a missing Data both count as rejection. The
                                // service's Message becomes the error text given to the callback.
                                var resObj = JsonConvert.DeserializeObject<BaseRequestData>(res);
                                if (resObj.Code == 0 || resObj.Data == null)
                                {
                                    _errroMg = resObj.Message;
                                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), _errroMg, parames);
                                    return;
                                }

                                //撤销检查单
                                UpdateInspectionSheetPushResult(applySheetId, null);

                                serverCallBack.CallBackCorrect(resObj.Data, parames);
                                return;
                            }

                            _errroMg = "配置文件类型不匹配";
                        }
                        else if (config.InterfaceName == InterfaceName.InterfaceNameWebservice)
                        {

                            // The device type comes from the first parameter of this interface
                            // whose lower-cased source name is device_type. It stays empty when no
                            // such parameter is configured.
                            string deviceType = "";
                            if (inter.InterfaceParams != null && inter.InterfaceParams.Count > 0)
                            {
                                var speS = from item in inter.InterfaceParams
                                           where item.SourceName.ToLower() == device_type
                                           select item;
                                if (speS != null && speS.Count() > 0)
                                {
                                    deviceType = speS.ElementAt(0).Default;
                                }
                            }

                            // Gives an inXml body with a CancelInspectionSheet root holding
                            // deviceType and applySheetId elements. GetInXmlStr XML-escapes both
                            // values.
                            var cancelParameS = new Dictionary<string, object>();
                            cancelParameS[deviceTypeKey] = deviceType;
                            cancelParameS[applySheetIdKey] = applySheetId;

                            Dictionary<string, object> webServParamesDict = new Dictionary<string, object>();
                            webServParamesDict[pwdKey] = inter.InterfaceFuncPwd;
                            webServParamesDict[funTypeKey] = inter.InterfaceFuncType;
                            webServParamesDict[inXmlKey] = GetInXmlStr("CancelInspectionSheet", cancelParameS);

                            // The web-service helper receives the password, the function type and
                            // the inXml text as named arguments for the configured function name.
                            var dataObj = Http.WebServiceHelper.CreateWebServiceResponse(requestUrl, inter.InterfaceFuncName, webServParamesDict);

                            if (dataObj == null)
                            {
                                serverCallBack.CallBackFail(parames);
                                return;
                            }

                            // GetBaseRequestDataFromXml does not throw on malformed XML. It
                            // returns Code 0 with the parse error as Message, which ends here in
                            // the error callback.
                            BaseRequestData reqData = GetBaseRequestDataFromXml(dataObj);

                            // Only Code is checked on this path, so a reply without a data element
                            // still clears the push result and passes a null Data to the callback.
                            if (reqData.Code == 0)
                            {
                                _errroMg = reqData.Message;
                                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), _errroMg, parames);
                                return;
                            }

                            //撤销检查单
                            UpdateInspectionSheetPushResult(applySheetId, null);

                            serverCallBack.CallBackCorrect(reqData.Data, parames);
                            return;
                        }
                        else
                        {
                            _errroMg = "配置文件类型不匹配";
                        }
                    }
                    else
                    {
                        _errroMg = "配置文件类型不匹配";
                    }
                }
                else
                {
                    _errroMg = "配置文件类型不匹配";
                }

                // Reached only when a mismatch branch set _errroMg. With a null serverCallBack
                // these outcomes produce no notification.
                if (!string.IsNullOrEmpty(_errroMg) && serverCallBack != null)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), _errroMg, parames);
                    return;
                }
            });
            thirdApiTask.Start();

        }

        /// <summary>
        /// Looks up the local sheet basic info by apply sheet number, then the inspection sheet it
        /// points to, and writes pushResult onto that sheet. Returns the repository's update
        /// result, or -1 when either record is missing. Values written in this class: null on
        /// cancel, 0 after a successful upload, 1 when no response came back, 2 when the service
        /// answered with Code 0.
        /// </summary>
        private int UpdateInspectionSheetPushResult(string applySheetId, int? pushResult)
        {
            var sheetBasicRepository = DataSync.Repository.RepositoryContainer.GetRepository<Model.IRepository.ISheetBasicInfoRepository>();
            var sheetBasicInfo = sheetBasicRepository.GetSheetBasicInfoByApplySheetNumber(applySheetId);
            if (sheetBasicInfo != null)
            {
                var sheetRepository = DataSync.Repository.RepositoryContainer.GetRepository<Model.IRepository.IInspectionSheetRepository>();
                var sheet = sheetRepository.GetInspectionSheetById(sheetBasicInfo.InspectionSheetId.ToString());
                if (sheet != null)
                {
                    sheet.PushResult = pushResult;
                    return sheetRepository.UpdateInspectionSheet(sheet);
                }

            }
            return -1;

        }

        #region 上传第三方

        /// <summary>
        /// Pushes a finished inspection sheet to the configured result interface. After the same
        /// config checks as CancelThirdReport, a Task reads the typed values from parames and
        /// builds an InspectionSheetInfo through GetData. It builds the InspectionItem list from
        /// the caller's pre-computed dictionaries, then sends both as a multipart form (Api) or as
        /// inXml (Webservice). The outcome is stored through UpdateInspectionSheetPushResult.
        /// </summary>
        internal void UploadThirdData(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {

            var configMg = ConfigManager.Getstance();
            var config = configMg.GetLocalConfigs(out _errroMg);
            if (config != null && (config.OutputInterface == null || config.OutputInterface.InterfaceList == null || config.OutputInterface.InterfaceList.Count == 0
                || config.OutputInterface.ReportTypeEnum == ReportType.Null || string.IsNullOrEmpty(config.OutputInterface.ReportSavePath)))
            {
                _errroMg = "配置文件不完整";
            }

            if (!string.IsNullOrEmpty(_errroMg) && serverCallBack != null)
            {
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), _errroMg, null);
                return;
            }

            Task thirdApiTask = new Task(() =>
            {
                // parames must carry the keys inspectionSheet, unitDict, datasDict, preDict, lln,
                // bestDict and bestPpreDict. Each value is cast with 'as', so a value of the wrong
                // type becomes null here rather than throwing.
                InspectionSheetAPIModel apiModel = parames["inspectionSheet"] as InspectionSheetAPIModel;

                Dictionary<string, string> unitDict = parames["unitDict"] as Dictionary<string, string>;
                Dictionary<string, List<Dictionary<string, string>>> datasDict = parames["datasDict"] as Dictionary<string, List<Dictionary<string, string>>>;
                Dictionary<string, string> preDict = parames["preDict"] as Dictionary<string, string>;
                Dictionary<string, string> lln = parames["lln"] as Dictionary<string, string>;
                List<Dictionary<string, string>> bestDict = parames["bestDict"] as List<Dictionary<string, string>>;
                List<Dictionary<string, string>> bestPpreDict = parames["bestPpreDict"] as List<Dictionary<string, string>>;


                // The sheet id is read before the null checks below, so apiModel and its
                // SheetBasicInfo must already be non-null when the Task runs.
                string applySheetId = apiModel.SheetBasicInfo.ApplySheetNumber;

                // Repeats the outer test because _errroMg is an instance field that other
                // operations on this object also write.
                if (config != null && string.IsNullOrEmpty(_errroMg))
                {

                    var interfaceS = from item in config.OutputInterface.InterfaceList
                                     where item.InterfaceUrlNameEnum == InterfaceUrlName.InterfaceUrlNameResult
                                     select item;

                    if (interfaceS != null && interfaceS.Count() > 0)
                    {
                        Interface inter = interfaceS.ElementAt(0);

                        if (inter != null)
                        {
                            string requestUrl = inter.InterfaceUrl;

                            // A sheet with no inspection items or no basic info is rejected before
                            // any payload is built.
                            if (apiModel == null || apiModel.InspectionItemList == null || apiModel.InspectionItemList.Count == 0 || apiModel.SheetBasicInfo == null)
                            {
                                _errroMg = "系统错误";
                                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), _errroMg, null);
                                return;
                            }

                            //赋值
                            InspectionSheetInfo sheetInfo = new InspectionSheetInfo();
                            #region 检查单级表
                            // Fills every public property of InspectionSheetInfo by reflection.
                            // GetAppendColumnName turns the property name into an
                            // underscore-joined column name. GetData maps that name to a string,
                            // and GetDataByType converts the string to the property's type. A
                            // property whose derived name has no case in GetData gets the default
                            // branch's empty string.
                            PropertyInfo[] pInfoS = sheetInfo.GetType().GetProperties();
                            foreach (var pInfo in pInfoS)
                            {
                                string targetName = ToolManager.GetAppendColumnName(pInfo.Name, "_");

                                // Passing medicationState 1 makes GetData pick the
                                // after-medication FVC or BRO item. That item drives the item
                                // name, the medication status and the reference sheet id. Type 0
                                // is the value GetData's best-value branch uses to choose its
                                // result object.
                                string data = GetData<InspectionSheetInfo>(targetName, apiModel, sheetInfo, 1, 0);

                                var value = ToolManager.GetDataByType(pInfo.PropertyType.ToString(), data);
                                pInfo.SetValue(sheetInfo, value, null);

                            }
                            #endregion

                            #region 检查单副表
                            //检查单副表
                            //检查项目list
                            var inspectionItemList = new List<InspectionItem>();

                            // The report file is expected under ReportSavePath with the name
                            // GetData produced for pf_report_file_name. Both upload branches read
                            // the file from this path.
                            string folderPath = config.OutputInterface.ReportSavePath;
                            string filePath = Path.Combine(folderPath, sheetInfo.PfReportFileName);



                            // Looks up key in dict and returns an empty string for a null
                            // dictionary, a missing key or the placeholder "--".
                            Func<string, Dictionary<string, string>, string> getDic = (key, dict) =>
                            {
                                string value = "";
                                if (dict != null && dict.Keys.Contains(key))
                                {
                                    value = dict[key];
                                }

                                if (value == "--")
                                {
                                    value = "";
                                }
                                return value;
                            };
                            foreach (InspectionSheetAPIModel.InspectionItemAPIModel inspectionItem in apiModel.InspectionItemList)
                            {
                                #region 第三方检查单副表检查项目list
                                InspectionItem item = new InspectionItem();
                                string[] itemDetections = null;
                                if (item.DetectedList == null)
                                {
                                    item.DetectedList = new List<Detected>();
                                }

                                // The item type chooses both the item name and the fixed parameter
                                // list written into DetectedList. Every type other than MVV and VC
                                // falls into the FVC list.
                                if (inspectionItem.Type == (int)PfmTestItem.MVV)
                                {
                                    item.ItemName = "MVV";
                                    itemDetections = new string[] { "RR", "VT", "MVV" };
                                }
                                else if (inspectionItem.Type == (int)PfmTestItem.VC)
                                {
                                    item.ItemName = "VC";
                                    itemDetections = new string[] { "VC", "VT", "IRV", "ERV", "IC" };
                                }
                                else
                                {
                                    item.ItemName = "FVC";
                                    // These labels are also the lookup keys into unitDict,
                                    // preDict, bestDict, bestPpreDict, lln and the curve
                                    // dictionaries. They must match the keys the caller used when
                                    // building them.
                                    itemDetections = new string[] { "PEF", "FEV1", "FVC", "FEV1/FVC", "FEF50%", "FEF75%", "FEF25%", "FEF25%-75%", "FET", "Vexp" };
                                }

                                if (itemDetections != null)
                                {
                                    foreach (var itemDe in itemDetections)
                                    {
                                        string detectionKey = itemDe;
                                        Detected detected = new Detected();
                                        detected.Parameter = detectionKey;
                                        // The unit is read with the plain label before any
                                        // remapping, so VT takes its unit from the "VT" entry for
                                        // both cycle tests.
                                        detected.Unit = getDic(detectionKey, unitDict);

                                        // VT occurs in both MVV and VC, so every value lookup
                                        // after the unit uses a test-specific key: "VCVT" for VC
                                        // items and "MVVVT" for MVV items.
                                        if (itemDe.ToUpper() == "VT")
                                        {
                                            if (inspectionItem.Type == (int)PfmTestItem.VC)
                                            {
                                                detectionKey = "VCVT";
                                            }
                                            else if (inspectionItem.Type == (int)PfmTestItem.MVV)
                                            {
                                                detectionKey = "MVVVT";
                                            }
                                        }

                                        detected.PreValue = getDic(detectionKey, preDict);

                                        List<Dictionary<string, string>> curveDict = null;
                                        Dictionary<string, string> bestD = null;
                                        Dictionary<string, string> bestP = null;
                                        // MedicationState 0 reads the "before" curves and index 0
                                        // of the best lists; any other state reads "after" and
                                        // index 1. datasDict must therefore hold both keys, each
                                        // with at least three test dictionaries. bestDict and
                                        // bestPpreDict need at least two entries, or the indexers
                                        // throw inside the Task.
                                        if (inspectionItem.MedicationState == 0)
                                        {
                                            curveDict = datasDict["before"];
                                            bestD = bestDict[0];
                                            bestP = bestPpreDict[0];

                                        }
                                        else
                                        {
                                            curveDict = datasDict["after"];
                                            bestD = bestDict[1];
                                            bestP = bestPpreDict[1];
                                        }

                                        detected.BestValue = getDic(detectionKey, bestD);
                                        detected.BestPre = getDic(detectionKey, bestP);
                                        detected.Lln = getDic(detectionKey, lln);
                                        // Test1 to Test3 come from the first three dictionaries of
                                        // the chosen curve list; any further entries are not sent.
                                        detected.Test1Value = getDic(detectionKey, curveDict[0]);
                                        detected.Test2Value = getDic(detectionKey, curveDict[1]);
                                        detected.Test3Value = getDic(detectionKey, curveDict[2]);

                                        item.DetectedList.Add(detected);
                                    }
                                }

                                item.MedicationStatus = inspectionItem.MedicationState;
                                item.QualityLevelList = new List<QualityLevel>();
                                // Quality levels are added only for items carrying an FVC result.
                                // Items without one get an empty list.
                                if (inspectionItem.FvcInspectionResult != null)
                                {
                                    var level = new QualityLevel();
                                    level.Name = "FVC";
                                    level.Level = inspectionItem.FvcInspectionResult.FvcQualityLevel;

                                    var level2 = new QualityLevel();
                                    level2.Name = "FEV1";
                                    level2.Level = inspectionItem.FvcInspectionResult.Fev1QualityLevel;

                                    item.QualityLevelList.Add(level);
                                    item.QualityLevelList.Add(level2);
                                }

                                inspectionItemList.Add(item);
                                #endregion
                            }
                            #endregion

                            // The top-level interface name selects the transport. Within Api, the
                            // selected interface must also be of Api type, or the mismatch message
                            // is set.
                            if (config.InterfaceName == InterfaceName.InterfaceNameApi) //http+json格式
                            {
                                if (inter.InterfaceTypeEnum == InterfaceType.InterfaceTypeApi)
                                {

                                    //检查单级表
                                    string jsonStrSheetInfo = JsonConvert.SerializeObject(sheetInfo, new JsonSerializerSettings { ContractResolver = new CustormContractResolver(0) });
                                    //检查单副表
                                    string jsonStrInspecItem = JsonConvert.SerializeObject(inspectionItemList, new JsonSerializerSettings { ContractResolver = new CustormContractResolver(0) });

                                    // The doctor field carries the logged-in operator's name, not
                                    // a value from the sheet. The inspection time is the sheet's
                                    // report time converted to text.
                                    string doctorName = GlobalAttributes.OperatorName;
                                    string reportTimeStr = ToolManager.ConvertToDateTime(apiModel.ReportTime).ToString("yyyy-MM-dd HH:mm:ss");

                                    // Body parameters can be filled only from these five names. A
                                    // configured body parameter with any other source name is sent
                                    // as an empty string, and report_file is handled separately.
                                    Dictionary<string, string> parameDict = new Dictionary<string, string>();
                                    parameDict["inspection_sheet_info"] = jsonStrSheetInfo;
                                    parameDict["inspection_item"] = jsonStrInspecItem;
                                    parameDict[doctor_name] = doctorName;
                                    parameDict["inspection_time"] = reportTimeStr;
                                    parameDict[doctor_opinion] = apiModel.Result;

                                    // Unlike CancelThirdReport, this query string is built from
                                    // the result interface's own parameters. The trailing
                                    // separator is dropped the same way.
                                    requestUrl += "?";
                                    foreach (var interObj in inter.InterfaceParams)
                                    {
                                        if (interObj.SourceName.ToLower() == apply_sheet_id)
                                        {
                                            requestUrl += interObj.TargetName + "=" + applySheetId + "&";
                                        }
                                        else if (interObj.SourceName.ToLower() == device_type)
                                        {
                                            requestUrl += interObj.TargetName + "=" + interObj.Default + "&";
                                        }
                                    }

                                    requestUrl = requestUrl.Remove(requestUrl.Length - 1);

                                    List<FormItemModel> list = new List<FormItemModel>();

                                    // Each configured body parameter becomes one form field keyed
                                    // by its TargetName. A report_file parameter attaches a stream
                                    // of the report file under the report's file name.
                                    foreach (var bodyPa in inter.InterfaceBodyParams)
                                    {
                                        FormItemModel model = new FormItemModel();
                                        model.Key = bodyPa.TargetName;
                                        if (bodyPa.SourceName.ToLower() == "report_file")
                                        {
                                            model.FileName = sheetInfo.PfReportFileName;
                                            model.FileContent = ToolManager.FileToStream(filePath);
                                        }
                                        else if (parameDict.Keys.Contains(bodyPa.SourceName))
                                        {
                                            model.Value = parameDict[bodyPa.SourceName];
                                        }
                                        else
                                        {
                                            model.Value = "";
                                        }

                                        list.Add(model);
                                    }

                                    // A null response stores push result 1 and reports
                                    // CallBackFail with the original parames.
                                    HttpWebResponse myResponse = HttpHelper.CreatePostFormHttpResponse(requestUrl, list, null, 20000, false);
                                    if (myResponse == null)
                                    {
                                        UpdateInspectionSheetPushResult(applySheetId, 1);
                                        serverCallBack.CallBackFail(parames);
                                        return;
                                    }

                                    var res = HttpHelper.GetPostResponseString(myResponse, null);
                                    var resObj = JsonConvert.DeserializeObject<BaseRequestData>(res);

                                    // Code 0 stores push result 2 and leaves the service message
                                    // in _errroMg for the shared error callback at the end of the
                                    // Task. Any other code stores 0 and returns the service's
                                    // Data.
                                    if (resObj.Code == 0)
                                    {
                                        UpdateInspectionSheetPushResult(applySheetId, 2);
                                        _errroMg = resObj.Message;
                                    }
                                    else
                                    {
                                        UpdateInspectionSheetPushResult(applySheetId, 0);
                                        serverCallBack.CallBackCorrect(resObj.Data, parames);
                                        return;
                                    }
                                }
                                else
                                {
                                    _errroMg = "配置文件类型不匹配";
                                }

                            }
                            else if (config.InterfaceName == InterfaceName.InterfaceNameWebservice) //webservice
                            {
                                //检查单级表
                                XmlSerializer serializerSheetInfo = new XmlSerializer(typeof(InspectionSheetInfo));
                                // XmlSerializer writing to a StringWriter emits a utf-16
                                // declaration and the xsi/xsd namespace attributes. Both are
                                // stripped so the fragment can be pasted unescaped inside the
                                // inspectionSheetInfo element.
                                StringBuilder buildSheetInfo = new StringBuilder();
                                serializerSheetInfo.Serialize(new StringWriter(buildSheetInfo), sheetInfo);
                                string sheetInfoStr = buildSheetInfo.ToString().Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", "")
                                    .Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "");

                                //检查单副表
                                XmlSerializer serializerInspecItem = new XmlSerializer(typeof(List<InspectionItem>));
                                StringBuilder buildInspecItem = new StringBuilder();
                                serializerInspecItem.Serialize(new StringWriter(buildInspecItem), inspectionItemList);

                                // A signature setting of operator_name, in any letter case, means
                                // the logged-in operator. Any other non-empty value is used
                                // literally, and an empty setting leaves the name empty.
                                string doctorName = "";
                                string technicianName = "";
                                if (!string.IsNullOrEmpty(inter.TechnicianSignature))
                                {
                                    if (inter.TechnicianSignature.ToLower() == "operator_name")
                                    {
                                        technicianName = GlobalAttributes.OperatorName;
                                    }
                                    else
                                    {
                                        technicianName = inter.TechnicianSignature;
                                    }
                                }

                                if (!string.IsNullOrEmpty(inter.DoctorSignature))
                                {
                                    if (inter.DoctorSignature.ToLower() == "operator_name")
                                    {
                                        doctorName = GlobalAttributes.OperatorName;
                                    }
                                    else
                                    {
                                        doctorName = inter.DoctorSignature;
                                    }
                                }

                                // The item list is stripped the same way as the sheet fragment
                                // before it is embedded in the inspectionItem element.
                                string inspecItemStr = buildInspecItem.ToString().Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", "")
                                    .Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "");

                                //文件模型
                                byte[] bytes = ToolManager.File2Bytes(filePath);
                                // Json.NET writes a byte array as a quoted base64 string. Removing
                                // the first and last characters leaves the bare base64 text that
                                // goes into fileByteStr.
                                string bytesStr = JsonConvert.SerializeObject(bytes);
                                bytesStr = bytesStr.Remove(bytesStr.Length - 1).Remove(0, 1);
                                string fileName = sheetInfo.PfReportFileName;


                                //参数
                                string reportTime = ToolManager.ConvertToDateTime(apiModel.ReportTime).ToString("yyyy-MM-dd HH:mm:ss");
                                string doctorOpinion = apiModel.Result;
                                string technicianOpinion = apiModel.Remark;

                                string deviceType = "";
                                if (inter.InterfaceParams != null && inter.InterfaceParams.Count > 0)
                                {
                                    var speS = from item in inter.InterfaceParams
                                               where item.SourceName.ToLower() == device_type
                                               select item;
                                    if (speS != null && speS.Count() > 0)
                                    {
                                        deviceType = speS.ElementAt(0).Default;
                                    }
                                }

                                // keyS and valueS are paired by index. An entry added to one array
                                // must be added at the same position in the other.
                                string[] keyS = new string[] { deviceTypeKey, doctorNameKey, doctorOpinionKey, technicianNameKey, technicianOpinionKey, inspectionTimeKey, inspectionSheetInfoKey,
                                    inspectionItemKey, fileNameKey,fileByteStrKey };
                                object[] valueS = new object[] { deviceType, doctorName, doctorOpinion, technicianName, technicianOpinion, reportTime, sheetInfoStr, inspecItemStr, fileName, bytesStr };

                                Dictionary<string, object> parameDict = new Dictionary<string, object>();
                                for (int i = 0; i < keyS.Length; i++)
                                {
                                    parameDict[keyS[i]] = valueS[i];
                                }

                                Dictionary<string, object> webServParamesDict = new Dictionary<string, object>();
                                webServParamesDict[pwdKey] = inter.InterfaceFuncPwd;
                                webServParamesDict[funTypeKey] = inter.InterfaceFuncType;
                                // The inXml root is UploadInspectionSheet. The sheet and item
                                // fragments go in unescaped, and every other value is escaped by
                                // GetInXmlStr.
                                webServParamesDict[inXmlKey] = GetInXmlStr("UploadInspectionSheet", parameDict);

                                var dataObj = Http.WebServiceHelper.CreateWebServiceResponse(requestUrl, inter.InterfaceFuncName, webServParamesDict);

                                if (dataObj == null)
                                {
                                    UpdateInspectionSheetPushResult(applySheetId, 1);
                                    serverCallBack.CallBackFail(parames);
                                    return;
                                }

                                BaseRequestData reqData = GetBaseRequestDataFromXml(dataObj);

                                // Same outcome rules as the Api branch. Code 0 stores push result
                                // 2 and falls through to the error callback; any other code stores
                                // 0 and returns Data.
                                if (reqData.Code == 0)
                                {
                                    UpdateInspectionSheetPushResult(applySheetId, 2);
                                    _errroMg = reqData.Message;
                                }
                                else
                                {
                                    UpdateInspectionSheetPushResult(applySheetId, 0);
                                    serverCallBack.CallBackCorrect(reqData.Data, parames);
                                    return;
                                }

                            }
                            else
                            {
                                _errroMg = "配置文件类型不匹配";
                            }
                        }
                        else
                        {
                            _errroMg = "配置文件类型不匹配";
                        }
                    }
                    else
                    {
                        _errroMg = "配置文件类型不匹配";
                    }
                }

                // Every branch that set _errroMg without returning ends here, including a Code 0
                // answer, whose message is reported with the original parames.
                if (!string.IsNullOrEmpty(_errroMg) && serverCallBack != null)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), _errroMg, parames);
                    return;
                }
            });
            thirdApiTask.Start();

        }

        #endregion

        #region 从第三方上获取数据
        /// <summary>
        /// Loads apply records or patient data from the configured input interface. Before the Task
        /// starts, Obneza resets the patient list and Api resets the record list, and Api must also
        /// have input parameters. Inside the Task, Obneza queries a SOAP service, Api a JSON
        /// endpoint and Webservice an inXml function. The results land in the instance lists and
        /// totals that the getters return.
        /// </summary>
        internal void LoadThirdPatientInfos(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            var configMg = ConfigManager.Getstance();
            var config = configMg.GetLocalConfigs(out _errroMg);

            if (config != null && config.InterfaceName == InterfaceName.InterfaceNameObneza)
            {
                _obnezaPatientDataList = new List<Client.Third.Model.ObnezaPatientData>();
            }
            else if (config != null && config.InterfaceName == InterfaceName.InterfaceNameApi)
            {
                _thirdApiPatientRecordList = new List<ViewPftestApplyRecord>();

                if (config.InputInterface == null || config.InputInterface.InterfaceParams == null || config.InputInterface.InterfaceParams.Count == 0)
                {
                    _errroMg = "配置文件不完整";
                }
            }

            if (!string.IsNullOrEmpty(_errroMg) && serverCallBack != null)
            {
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), _errroMg, null);
                return;
            }

            Task thirdApiTask = new Task(() =>
            {
                // InputInterface must be present. A config whose interface name is none of the
                // three handled kinds sets the mismatch message and ends in the error callback.
                if (config != null && string.IsNullOrEmpty(_errroMg) && config.InputInterface != null)
                {
                    Input input = config.InputInterface;

                    if (config.InterfaceName == InterfaceName.InterfaceNameObneza)
                    {
                        string requestUrl = input.InterfaceUrl;
                        // The whole parames dictionary is handed to the SOAP helper for the
                        // GetPatientInfo call.
                        HttpWebResponse myResponse = HttpHelper.CreateSoapHttpResponse(requestUrl, parames, 0, "", "GetPatientInfo", false);
                        // With no response and no callback, the branch simply ends.
                        if (myResponse == null)
                        {
                            if (serverCallBack != null)
                            {
                                serverCallBack.CallBackFail(null);
                                return;
                            }
                        }
                        else
                        {
                            try
                            {
                                var res = HttpHelper.GetPostResponseString(myResponse, null);
                                // Expects a root whose element children each describe one patient.
                                // Each grandchild element's name goes through GetAttributesName,
                                // and SetModel writes the text to the matching ObnezaPatientData
                                // property.
                                StringReader reader = new StringReader(res);
                                XmlDocument doc = new XmlDocument();
                                //加载Xml文档  
                                doc.Load(reader);
                                //选择属性node节点的数据  
                                XmlElement root = doc.DocumentElement;
                                XmlNodeList nodeLst = root.ChildNodes;


                                if (nodeLst != null && nodeLst.Count > 0)
                                {
                                    foreach (XmlNode pNode in nodeLst)
                                    {
                                        if (pNode.NodeType == XmlNodeType.Element)
                                        {
                                            XmlNodeList ssLst = pNode.ChildNodes;
                                            if (ssLst != null && ssLst.Count != 0)
                                            {
                                                ObnezaPatientData pd = new ObnezaPatientData();
                                                foreach (XmlNode ss in ssLst)
                                                {
                                                    if (ss.NodeType == XmlNodeType.Element)
                                                    {
                                                        string pName = ToolManager.GetAttributesName(ss.Name, 1);

                                                        var propertyInfo = pd.GetType().GetProperty(pName);
                                                        ToolManager.SetModel(propertyInfo, ss.InnerText, pd);

                                                    }
                                                }

                                                // Links the remote patient to a local one: by IdCard
                                                // when present, otherwise by birth timestamp, name
                                                // and sex. SexId 1 maps to local sex 0 and any other
                                                // value to 1. A match sets State 1 and MyPatientId;
                                                // no match sets State 0 and clears the id.
                                                var repo = RepositoryContainer.GetRepository<IPatientRecordRepository>();
                                                PatientRecord record = null;
                                                if (string.IsNullOrEmpty(pd.IdCard))
                                                {
                                                    long birt = ToolManager.ConvertToTimeStamp(pd.Birthday);

                                                    int sex = pd.SexId == 1 ? 0 : 1;
                                                    record = repo.GetPatientRecordByBirthAndNameAndSex(birt, pd.Name, sex);
                                                }
                                                else
                                                {
                                                    record = repo.GetPatientRecordByIdCard(pd.IdCard);
                                                }
                                                if (record != null)
                                                {
                                                    pd.State = 1;
                                                    pd.MyPatientId = record.Id;
                                                }
                                                else
                                                {
                                                    pd.State = 0;
                                                    pd.MyPatientId = null;
                                                }

                                                _obnezaPatientDataList.Add(pd);
                                            }
                                        }
                                    }
                                }

                                if (serverCallBack != null)
                                {
                                    // The callback receives the raw response text. The parsed list
                                    // is read through GetObnezaPatientDataInfos.
                                    serverCallBack.CallBackCorrect(res, null);
                                    return;
                                }
                            }
                            catch (Exception)
                            {
                                // Any parse or lookup error is reported with an empty message.
                                // Patients added before the failure remain in the list.
                                if (serverCallBack != null)
                                {
                                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                                    return;
                                }
                            }

                        }
                    }
                    else if (config.InterfaceName == InterfaceName.InterfaceNameApi)
                    {
                        string requestUrl = input.InterfaceUrl;

                        // parames must contain applySheetIdKey. The query string is built from the
                        // input parameters in the same way as in CancelThirdReport.
                        string applySheetId = parames[applySheetIdKey].ToString();
                        //任务下发第三方接口需要告知api-type
                        requestUrl += "?";
                        foreach (var interObj in input.InterfaceParams)
                        {
                            if (interObj.SourceName.ToLower() == apply_sheet_id)
                            {
                                requestUrl += interObj.TargetName + "=" + applySheetId + "&";
                            }
                            else if (interObj.SourceName.ToLower() == device_type)
                            {
                                requestUrl += interObj.TargetName + "=" + interObj.Default + "&";
                            }
                        }

                        requestUrl = requestUrl.Remove(requestUrl.Length - 1);

                        HttpWebResponse myResponse = null;
                        // A method setting other than Get or Post leaves the response null, and
                        // the branch ends in CallBackFail.
                        if (config.InputInterface.InterfaceMethodEnum == InterfaceMethod.InterfaceMethodGet)
                        {
                            myResponse = HttpHelper.CreateGetHttpResponse(requestUrl, 0, "", false);
                        }
                        else if (config.InputInterface.InterfaceMethodEnum == InterfaceMethod.InterfaceMethodPost)
                        {
                            myResponse = HttpHelper.CreatePostHttpResponse(requestUrl, null, 0, "", false);
                        }

                        if (myResponse == null)
                        {
                            serverCallBack.CallBackFail(null);
                            return;
                        }

                        var res = HttpHelper.GetPostResponseString(myResponse, null);
                        var resObj = JsonConvert.DeserializeObject<BaseRequestData>(res);
                        // Code 0 or a missing Data is an error. Otherwise Data's text form is
                        // deserialized into ViewPftestApplyRecord objects.
                        if (resObj.Code == 0 || resObj.Data == null)
                        {
                            _errroMg = resObj.Message;
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), _errroMg, null);
                            return;
                        }

                        var records = JsonConvert.DeserializeObject<List<ViewPftestApplyRecord>>(resObj.Data.ToString(), new JsonSerializerSettings { ContractResolver = new CustormContractResolver(0) });
                        if (records != null)
                        {
                            // Each record is enriched by ReloadViewState and appended to the list
                            // cleared before the Task. The whole result counts as a single page.
                            for (int index = 0; index < records.Count; index++)
                            {
                                var record = records[index];
                                record = ReloadViewState(record);

                                _thirdApiPatientRecordList.Add(record);
                            }
                            TotalCount = _thirdApiPatientRecordList.Count;
                            TotalPage = 1;
                        }
                        else
                        {
                            TotalCount = 0;
                            TotalPage = 0;
                        }

                        // The callback receives the raw Data object rather than the built list.
                        serverCallBack.CallBackCorrect(resObj.Data, parames);
                    }
                    else if (config.InterfaceName == InterfaceName.InterfaceNameWebservice)
                    {
                        // Sends an inXml LoadInspectionSheets request with the device type from
                        // the first device_type input parameter and the apply sheet id.
                        string uRl = config.InputInterface.InterfaceUrl;
                        string applySheetId = parames[applySheetIdKey].ToString();
                        string deviceType = "";
                        if (input.InterfaceParams != null && input.InterfaceParams.Count > 0)
                        {
                            var speS = from item in input.InterfaceParams
                                       where item.SourceName.ToLower() == device_type
                                       select item;
                            if (speS != null && speS.Count() > 0)
                            {
                                deviceType = speS.ElementAt(0).Default;
                            }
                        }

                        var cancelParameS = new Dictionary<string, object>();
                        cancelParameS[deviceTypeKey] = deviceType;
                        cancelParameS[applySheetIdKey] = applySheetId;

                        Dictionary<string, object> webServParamesDict = new Dictionary<string, object>();
                        webServParamesDict[pwdKey] = input.InterfaceFuncPwd;
                        webServParamesDict[funTypeKey] = input.InterfaceFuncType;
                        webServParamesDict[inXmlKey] = GetInXmlStr("LoadInspectionSheets", cancelParameS);

                        var dataObj = Http.WebServiceHelper.CreateWebServiceResponse(uRl, input.InterfaceFuncName, webServParamesDict);

                        if (dataObj == null)
                        {
                            serverCallBack.CallBackFail(null);
                            return;
                        }

                        BaseRequestData reqData = GetBaseRequestDataFromXml(dataObj);

                        List<ViewPftestApplyRecord> viewInfos = new List<ViewPftestApplyRecord>();
                        // Data is the child-node list of the reply's data element, and only its
                        // first node is read. Each child of that node becomes one record, and its
                        // element names must equal ViewPftestApplyRecord property names exactly.
                        if (reqData.Data is XmlNodeList)
                        {
                            var nodes = reqData.Data as XmlNodeList;
                            if (nodes != null && nodes.Count > 0)
                            {
                                var node = nodes[0];
                                foreach (XmlNode childNode in node.ChildNodes)
                                {
                                    ViewPftestApplyRecord info = new ViewPftestApplyRecord();

                                    foreach (XmlNode cNode in childNode.ChildNodes)
                                    {
                                        if (cNode.NodeType == XmlNodeType.Element)
                                        {
                                            var prop = info.GetType().GetProperty(cNode.Name);
                                            ToolManager.SetModel(prop, cNode.InnerText, info);
                                        }
                                    }

                                    viewInfos.Add(info);
                                }
                            }
                        }

                        // Success here needs Code 1 and an empty Message. In every other case the
                        // Message becomes the error text.
                        if (reqData.Code == 1 && string.IsNullOrEmpty(reqData.Message))
                        {
                            if (viewInfos != null)
                            {
                                // The list is replaced only on success, so a failed webservice
                                // load keeps the records from the previous load.
                                _thirdApiPatientRecordList = new List<ViewPftestApplyRecord>();
                                for (int index = 0; index < viewInfos.Count; index++)
                                {
                                    var record = viewInfos[index];
                                    record = ReloadViewState(record);

                                    _thirdApiPatientRecordList.Add(record);
                                }
                                TotalCount = _thirdApiPatientRecordList.Count;
                                TotalPage = 1;
                            }
                            else
                            {
                                TotalCount = 0;
                                TotalPage = 0;
                            }

                            // The callback gets viewInfos, whose entries are the same objects
                            // ReloadViewState updated.
                            serverCallBack.CallBackCorrect(viewInfos, parames);
                            return;
                        }
                        else
                        {
                            _errroMg = reqData.Message;
                        }
                    }
                    else
                    {
                        _errroMg = "interface-type和接口不匹配";
                    }
                }

                if (!string.IsNullOrEmpty(_errroMg) && serverCallBack != null)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), _errroMg, null);
                    return;
                }
            });

            thirdApiTask.Start();
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// Parses a web-service reply into BaseRequestData. A reply wrapped in CDATA has the
        /// wrapper removed first. The elements read are the children of the first child of the
        /// document's first node, with code, message and data matched case-insensitively. A parse
        /// error gives Code 0 with the exception text, and a non-integer code also becomes 0.
        /// </summary>
        private BaseRequestData GetBaseRequestDataFromXml(object dataObj)
        {
            BaseRequestData baseReqData = new BaseRequestData();
            XmlNodeList nodeList = null;
            try
            {
                string xmlStr = "";
                if (dataObj.ToString().StartsWith("<![CDATA["))
                {
                    xmlStr = dataObj.ToString().Substring("<![CDATA[".Length, dataObj.ToString().Length - "<![CDATA[".Length - " ]]>".Length);
                }
                else
                {
                    xmlStr = dataObj.ToString();
                }

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlStr);
                // Data later holds the XmlNodeList of the data element's children, which the
                // Webservice loader detects with 'is XmlNodeList'.
                nodeList = doc.FirstChild.ChildNodes[0].ChildNodes;
            }
            catch (Exception ex)
            {
                baseReqData.Code = 0;
                baseReqData.Message = ex.Message;
                baseReqData.Data = null;
            }


            // After a parse failure nodeList is still null, and the Code 0 result set in the catch
            // is returned unchanged.
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode child in nodeList)
                {
                    if (child.NodeType == XmlNodeType.Element)
                    {
                        if (child.Name.ToLower() == "data")
                        {
                            baseReqData.Data = child.ChildNodes;
                        }
                        else if (child.Name.ToLower() == "code")
                        {
                            int code = 0;
                            if (Int32.TryParse(child.InnerText, out code))
                            {
                                baseReqData.Code = code;
                            }
                            else
                            {
                                baseReqData.Code = 0;
                            }
                        }
                        else if (child.Name.ToLower() == "message")
                        {
                            baseReqData.Message = child.InnerText;
                        }
                    }
                }
            }

            return baseReqData;
        }

        /// <summary>
        /// Builds the inXml text by string concatenation, writing each key as an element. Byte
        /// arrays become a bracketed comma list such as [1,2,3], and the two sheet keys are
        /// inserted as raw XML. Every other value goes through Convert.ToString and
        /// SecurityElement.Escape, so a&lt;b is sent as a&amp;lt;b and a null value gives an empty
        /// element.
        /// </summary>
        private string GetInXmlStr(string root, Dictionary<string, object> parames)
        {
            string inXmlStr = "<" + root + ">";

            foreach (var key in parames.Keys)
            {
                inXmlStr += "<" + key + ">";
                var paraVal = parames[key];

                if (paraVal is byte[])
                {
                    byte[] byteArray = paraVal as byte[];
                    string byteStr = string.Join<byte>(",", byteArray);
                    inXmlStr += "[";
                    inXmlStr += byteStr;
                    inXmlStr += "]";
                }
                else if (key == inspectionSheetInfoKey || key == inspectionItemKey)
                {
                    inXmlStr += paraVal;
                }
                else
                {
                    inXmlStr += System.Security.SecurityElement.Escape(Convert.ToString(paraVal));
                }

                inXmlStr += "</" + key + ">";
            }

            inXmlStr += "</" + root + ">";

            return inXmlStr;
        }
        #endregion

        #region 上传第三方获取数据公共方法

        /// <summary>
        /// Maps a local value to the code configured for it. It finds the dictionary item whose
        /// Type is the column key and whose Name is the value and returns its Content. When no item
        /// matches, it returns the value unchanged. Example: an item of type reg_type, name X and
        /// content 2 makes GetDataFromDict("X", reg_type) return "2".
        /// </summary>
        private string GetDataFromDict(string name, string type)
        {
            var dicItems = ConfigManager.Getstance().GetDictionaryItemList();
            string signature = "";

            var items = from item in dicItems
                        where item.Type == type && item.Name == name
                        select item;

            if (items == null || items.Count() == 0)
            {
                signature = name;
            }
            else
            {
                signature = items.ElementAt(0).Content;
            }

            return signature;
        }
        /// <summary>
        /// Central value mapper behind every outbound field. It picks the relevant inspection item
        /// and result objects from the model, then switches on the column source name to produce
        /// the string. medicationState selects the FVC or BRO item, type selects the best-value
        /// result object, and pfmRecord supplies per-test values. Unknown keys and a null model
        /// give an empty string.
        /// </summary>
        private string GetData<T>(string key, InspectionSheetAPIModel model, T pfmRecord, int medicationState, int type)
        {
            string value = "";
            if (model == null)
            {
                value = "";
            }
            else
            {
                int code = GetCode(model);
                var baseInfo = model.SheetBasicInfo;
                InspectionSheetAPIModel.InspectionItemAPIModel inspecItem = null;
                InspectionSheetAPIModel.FvcInspectionResultAPIModel fvcInspecRes = null;
                InspectionSheetAPIModel.MvvInspectionResultAPIModel mvvInspecRes = null;
                InspectionSheetAPIModel.VcInspectionResultAPIModel vcInspecRes = null;
                PredictedPfmAPIModel preModel = model.PredictedPfmRecord;

                // FVC and BRO items count only when their medication state matches. MVV and VC
                // items are taken regardless, and the last matching item in list order is the one
                // kept.
                if (model.InspectionItemList != null)
                {
                    foreach (var item in model.InspectionItemList)
                    {
                        if (item.Type == (int)PfmTestItem.FVC || item.Type == (int)PfmTestItem.BRO)
                        {
                            if (item.MedicationState == medicationState)
                            {
                                inspecItem = item;
                                if (item != null)
                                {
                                    fvcInspecRes = item.FvcInspectionResult;
                                }
                            }
                        }
                        else if (item.Type == (int)PfmTestItem.MVV) //mvv
                        {
                            inspecItem = item;
                            mvvInspecRes = item.MvvInspectionResult;
                        }
                        else if (item.Type == (int)PfmTestItem.VC) //vc
                        {
                            inspecItem = item;
                            vcInspecRes = item.VcInspectionResult;
                        }
                    }
                }

                // Case labels are the constants above, so a source name must match one of them
                // exactly, including case.
                switch (key)
                {
                    case apply_sheet_id: value = baseInfo != null ? baseInfo.ApplySheetNumber : ""; break; //申请单编号
                    case inspection_sheet_id: value = model.SheetNumber; break;
                    case inspection_sheet_time: value = ToolManager.ConvertToDateTime(model.InspectionTime).ToString("yyyy-MM-dd HH:mm:ss"); break;
                    // Registration type, sex and medication status are translated through the
                    // configured dictionary, so the receiving side gets its own codes.
                    case reg_type: value = baseInfo != null ? GetDataFromDict(baseInfo.NumberType, key) : ""; break; //登记类型
                    case reg_code: value = baseInfo != null ? baseInfo.HospitalNumber : ""; break; //登记号
                    case patient_id: value = model.ThirdPatientId; break; //第三方病例ID
                    case patient_name: value = model.Name; break; //病人姓名
                    // Sex "0" becomes the localized male label and anything else the fixed female
                    // label; the dictionary lookup then runs on that label.
                    case sex: value = model.Sex == "0" ? GlobalAttributes.GetString("editPatientFormMaleTitle") : "女"; value = GetDataFromDict(value, key); break; //性别
                    case birthday: value = ToolManager.ConvertToDateTime(model.Birth).ToString("yyyy-MM-dd"); break; //出生日期
                    case height: value = model.Height; break; //身高
                    case weight: value = model.Weight; break; //体重
                    // An id card that begins with ## is sent as empty.
                    case id_card: value = model.IdCard.StartsWith("##") ? "" : model.IdCard; break; //身份证号
                    case mobile: value = model.Phone; break; //手机号
                    // Address parts joined with ", " are run together with no separator.
                    case contact_address: value = model.Address.Replace(", ", ""); break; //联系地址
                    case occupation: value = model.Position; break; //职业
                    case inspection_item_name: value = inspecItem != null ? (inspecItem.Name) : ""; break; //检查名称
                    // The item code is GetCode's result padded to five digits; for example, MVV
                    // plus VC gives 1100, written as "01100".
                    case inspection_item_code: value = (code).ToString("00000"); break; //检查项目编码
                    // State 0 on an FVC item uses the default label, and state 0 on any other item
                    // uses the before-medication label. Any other state uses the after-medication
                    // label. Each label is then mapped through the dictionary, and a missing
                    // inspection item leaves the value empty.
                    case medication_status:
                        value = "";
                        string itemState = "";
                        if (inspecItem != null)
                        {
                            if (medicationState == 0)
                            {
                                if (inspecItem.Type == (int)PfmTestItem.FVC)
                                {
                                    itemState = "默认";
                                }
                                else
                                {
                                    itemState = "用药前";
                                }
                            }
                            else
                            {
                                itemState = "用药后";
                            }
                            value = GetDataFromDict(itemState, key);
                        }
                        break; //装态
                    // Only an after-medication item flagged IsReference 1 has a reference. Its
                    // link record gives the referenced item, whose sheet's number is returned. A
                    // missing link, item or sheet leaves the value empty.
                    case inspection_sheet_id_ref:
                        value = "";
                        if (medicationState == 1 && inspecItem != null && inspecItem.IsReference == 1)
                        {
                            var iRespository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                            var sRespository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                            var relRes = RepositoryContainer.GetRepository<ISheetItemReferenceRepository>();

                            var rel = relRes.GetSheetItemReferenceByItemId(inspecItem.Id.ToString());
                            if (rel != null)
                            {
                                var iItem = iRespository.GetInspectionItemById(rel.ReferenceItemId.ToString());
                                if (iItem != null)
                                {
                                    var iSheet = sRespository.GetInspectionSheetById(iItem.InspectionSheetId.ToString());
                                    if (iSheet != null)
                                    {
                                        value = iSheet.SheetNumber;
                                    }
                                }
                            }
                        }
                        break; //对药检查单号
                    // This is the moment the value is produced, not the sheet's stored ReportTime.
                    case pf_report_time: value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); break; //报告时间
                    // Keeps only the file-name part of the path CommonManager builds in
                    // ReportSavePath. The extension is .jpg or .xls for those report types and
                    // .pdf otherwise.
                    case pf_report_file_name:
                        var configMg = ConfigManager.Getstance();
                        string cnfError;
                        var cnf = configMg.GetLocalConfigs(out cnfError);
                        if (cnf != null && cnf.OutputInterface != null)
                        {
                            string saveFolderPath = cnf.OutputInterface.ReportSavePath;
                            string ex = ".pdf";//pdf|jpg|xls[1|2|3]
                            ReportType reportTypeEnum = cnf.OutputInterface.ReportTypeEnum;
                            if (reportTypeEnum == ReportType.ReportTypeJpg)
                            {
                                ex = ".jpg";
                            }
                            else
                            {
                                if (reportTypeEnum == ReportType.ReportTypePdf)
                                {
                                    ex = ".pdf";
                                }
                                else if (reportTypeEnum == ReportType.ReportTypeXls)
                                {
                                    ex = ".xls";
                                }
                            }

                            string path = CommonManager.GetInstance().GetFilePath(saveFolderPath, model, ex);
                            value = Path.GetFileName(path);
                        }
                        break; //报告文件路径
                    case doctor_opinion: value = model.Result; break; //结论
                    case technician_opinion: value = model.Remark; break; //技师结论
                    // Uses the optimum table's pf_report_url structure entry, with its Prefix as
                    // the folder and its ReportType as the extension, and returns the full path.
                    // Without that entry the value is empty.
                    case pf_report_url://跳转到第三方成功才有值
                        value = "";
                        var configManager = ConfigManager.Getstance();
                        string cnfsError;
                        var cnfs = configManager.GetLocalConfigs(out cnfsError);
                        if (cnfs != null && cnfs.OutputInterface != null && cnfs.OutputInterface.Table != null && cnfs.OutputInterface.Table.PftestOptimumTableStructure != null)
                        {
                            var structs = cnfs.OutputInterface.Table.PftestOptimumTableStructure;

                            var structures = from item in structs
                                             where item.SourceName == pf_report_url
                                             select item;

                            if (structures != null && structures.Count() > 0)
                            {
                                var structure = structures.ElementAt(0);

                                string saveFolderPath = structure.Prefix;
                                string ex = structure.ReportType;//pdf|jpg|xls[1|2|3]

                                string path = CommonManager.GetInstance().GetFilePath(saveFolderPath, model, ex);
                                value = path;
                            }
                        }
                        break; //报告文件路径
                    // DeviceType 1 is written as PF280 and every other value as PF680; with no
                    // item the value is empty.
                    case device_type: value = inspecItem != null ? (inspecItem.DeviceType == 1 ? "PF280" : "PF680") : ""; break;
                    // These three keys need a raw record and stay empty without one. The record's
                    // concrete API type decides which repository resolves its device id. The cast
                    // to RawPfmRecordBase supplies Id and Time, so pfmRecord must derive from that
                    // type.
                    case device_sn:
                    case pf_test_id:
                    case pf_test_time:
                        value = "";
                        var rRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
                        var dRepository = RepositoryContainer.GetRepository<IDeviceInfoRepository>();
                        var vcRepository = RepositoryContainer.GetRepository<IVcRawPfmRecordRepository>();
                        var mvvRepository = RepositoryContainer.GetRepository<IMvvRawPfmRecordRepository>();

                        if (pfmRecord == null)
                        {
                            break;
                        }

                        RawPfmRecordBase recordBase = pfmRecord as RawPfmRecordBase;
                        string devId = "";
                        if (pfmRecord is FvcPfmRecordAPIModel)
                        {
                            var fvcRecord = rRepository.GetRawPfmRecordById(recordBase.Id);
                            if (fvcRecord != null)
                            {
                                devId = fvcRecord.DeviceId.ToString();
                            }
                        }
                        else if (pfmRecord is VcRawPfmRecordAPIModel)
                        {
                            var vcRecord = vcRepository.GetVcRawPfmRecordById(recordBase.Id);
                            if (vcRecord != null)
                            {
                                devId = vcRecord.DeviceId.ToString();
                            }
                        }
                        else if (pfmRecord is MvvRawPfmRecordAPIModel)
                        {
                            var mvvRecord = mvvRepository.GetMvvRawPfmRecordById(recordBase.Id);
                            if (mvvRecord != null)
                            {
                                devId = mvvRecord.DeviceId.ToString();
                            }
                        }

                        if (key == device_sn)
                        {
                            if (!string.IsNullOrEmpty(devId))
                            {
                                var device = dRepository.GetDeviceInfoById(devId);
                                if (device != null)
                                {
                                    value = device.DeviceSn;
                                }
                            }
                        }
                        else if (key == pf_test_id)
                        {
                            // The test id and test time come straight from the record base, with
                            // no scaling.
                            value = recordBase.Id;
                        }
                        else
                        {
                            value = recordBase.Time;
                        }

                        break; //对应设备肺功能记录
                    case fvc_quality_level: value = fvcInspecRes != null ? fvcInspecRes.FvcQualityLevel : ""; break; //fvc等级
                    case fev1_quality_level: value = fvcInspecRes != null ? fvcInspecRes.Fev1QualityLevel : ""; break; //fev1等级
                    // Best values are read by reflection from the result object chosen by type.
                    // MVV and VC read their own results, and any other type reads the FVC result.
                    // Property names come from GetAttributesName, except for the explicit
                    // overrides below.
                    case best_pef:
                    case best_fev1:
                    case best_fvc:
                    case best_fev1fvc:
                    case best_fef25:
                    case best_fef50:
                    case best_fef75:
                    case best_mmef:
                    case best_fet:
                    case best_vexp:
                    case best_rr:
                    case best_mvv_vt:
                    case best_mvv:
                    case best_vc:
                    case best_vc_vt:
                    case best_irv:
                    case best_erv:
                    case best_ic:
                        value = "";
                        string name = ToolManager.GetAttributesName(key, 0);
                        if (key == best_fev1fvc)
                        {
                            name = "BestFev1per";
                        }

                        if (key == best_vexp)
                        {
                            name = "BestEv";
                        }

                        if (key == best_mvv_vt || key == best_vc_vt)
                        {
                            name = "BestVt";
                        }

                        if (type == (int)PfmTestItem.MVV)
                        {
                            value = GetValue(mvvInspecRes, name);
                        }
                        else if (type == (int)PfmTestItem.VC)
                        {
                            value = GetValue(vcInspecRes, name);
                        }
                        else//0
                        {
                            value = GetValue(fvcInspecRes, name);
                        }

                        // A missing or non-integer value is passed on as read; integer values are
                        // scaled below.
                        int bestRawValue = 0;
                        if (string.IsNullOrEmpty(value) || !int.TryParse(value, out bestRawValue))
                        {
                            break;
                        }

                        // The first group is multiplied by 0.01 and printed with two decimals, so
                        // raw 345 gives 3.45. fev1fvc and fet are multiplied by 0.001, rounded to
                        // three places and printed with two, so raw 812 gives 0.81. mvv is
                        // multiplied by 0.01 and printed with one decimal (raw 12340 gives 123.4),
                        // and rr by 0.1 (raw 152 gives 15.2).
                        if (key == best_pef
                            || key == best_fev1
                            || key == best_fvc
                            || key == best_fef25
                            || key == best_fef50
                            || key == best_fef75
                            || key == best_mmef
                            || key == best_vexp
                            || key == best_mvv_vt
                            || key == best_vc || key == best_vc_vt || key == best_irv || key == best_erv || key == best_ic)
                        {
                            value = Math.Round(bestRawValue * 0.01, 2, MidpointRounding.AwayFromZero).ToString("0.00");
                        }
                        else if (key == best_fev1fvc || key == best_fet)
                        {
                            value = Math.Round(bestRawValue * 0.001, 3, MidpointRounding.AwayFromZero).ToString("0.00");
                        }
                        else if (key == best_mvv)
                        {
                            value = Math.Round(bestRawValue * 0.01, 1, MidpointRounding.AwayFromZero).ToString("0.0");
                        }
                        else if (key == best_rr)
                        {
                            value = Math.Round(bestRawValue * 0.1, 1, MidpointRounding.AwayFromZero).ToString("0.0");
                        }
                        break;//最佳值
                    // Per-test values are read from pfmRecord by reflection and follow the same
                    // scaling as the best values. Curve strings and other non-integer values fail
                    // int.TryParse and are returned as read.
                    case pef:
                    case fev1:
                    case fvc:
                    case fev1fvc:
                    case fef25:
                    case fef50:
                    case fef75:
                    case mmef:
                    case fet:
                    case vexp:
                    case ft_curve:
                    case fv_curve:
                    case vt_curve:
                    case rr:
                    case mvv_vt:
                    case mvv:
                    case vc:
                    case vc_vt:
                    case irv:
                    case erv:
                    case ic:
                    case acceptability:
                        value = "";
                        string name2 = ToolManager.GetAttributesName(key, 0);
                        if (key == acceptability)
                        {
                            name2 = "IsAccept";
                        }
                        if (key == fev1fvc)
                        {
                            name2 = "Fev1per";
                        }
                        if (key == fet)
                        {
                            name2 = "FET";
                        }
                        if (key == vexp)
                        {
                            name2 = "Vexp";
                        }

                        if (key == mvv_vt || key == vc_vt)
                        {
                            name2 = "Vt";
                        }

                        value = GetValue(pfmRecord, name2);
                        int recordRawValue = 0;
                        if (string.IsNullOrEmpty(value) || !int.TryParse(value, out recordRawValue))
                        {
                            break;
                        }

                        if (key == pef
                            || key == fev1
                            || key == fvc
                            || key == fef25
                            || key == fef50
                            || key == fef75
                            || key == mmef
                            || key == vexp
                            || key == mvv_vt || key == vc
                            || key == vc_vt || key == irv
                            || key == erv || key == ic)
                        {
                            value = Math.Round(recordRawValue * 0.01, 2, MidpointRounding.AwayFromZero).ToString("0.00");
                        }
                        else if (key == fev1fvc || key == fet)
                        {
                            value = Math.Round(recordRawValue * 0.001, 3, MidpointRounding.AwayFromZero).ToString("0.00");
                        }
                        else if (key == mvv)
                        {
                            value = Math.Round(recordRawValue * 0.01, 1, MidpointRounding.AwayFromZero).ToString("0.0");
                        }
                        else if (key == rr)
                        {
                            value = Math.Round(recordRawValue * 0.1, 1, MidpointRounding.AwayFromZero).ToString("0.0");
                        }
                        break;//正式值
                    // Predicted values come from PredictedPfmRecord. The part after the first
                    // underscore is capitalized, so pred_pef reads Pef. pred_fev1fvc reads
                    // Fev1per, and the two _vt keys read MvvVt and VcVt. Scaling matches the best
                    // values.
                    case pred_pef:
                    case pred_fev1:
                    case pred_fvc:
                    case pred_fev1fvc:
                    case pred_fef25:
                    case pred_fef50:
                    case pred_fef75:
                    case pred_mmef:
                    case pred_rr:
                    case pred_mvv_vt:
                    case pred_mvv:
                    case pred_vc:
                    case pred_vc_vt:
                    case pred_irv:
                    case pred_erv:
                    case pred_ic:
                        value = "";
                        string pName = key.Split('_')[1];
                        if (key == pred_fev1fvc)
                        {
                            pName = "Fev1per";
                        }
                        StringBuilder builder = new StringBuilder();
                        for (int index = 0; index < pName.Length; index++)
                        {
                            var cara = pName[index];
                            if (index == 0)
                            {
                                builder.Append((cara.ToString()).ToUpper());
                            }
                            else
                            {
                                builder.Append(cara.ToString());
                            }
                        }

                        string pName2 = builder.ToString();
                        if (key == pred_mvv_vt)
                        {
                            pName2 = "MvvVt";
                        }
                        else if (key == pred_vc_vt)
                        {
                            pName2 = "VcVt";
                        }

                        value = GetValue(preModel, pName2);
                        int predictedRawValue = 0;
                        if (string.IsNullOrEmpty(value) || !int.TryParse(value, out predictedRawValue))
                        {
                            break;
                        }

                        if (key == pred_pef || key == pred_fev1 || key == pred_fvc || key == pred_fef25 || key == pred_fef50 || key == pred_fef75 || key == pred_mmef
                            || key == pred_mvv_vt || key == pred_vc || key == pred_vc_vt || key == pred_irv || key == pred_erv || key == pred_ic)
                        {
                            value = Math.Round(predictedRawValue * 0.01, 2, MidpointRounding.AwayFromZero).ToString("0.00");
                        }
                        else if (key == pred_fev1fvc)
                        {
                            value = Math.Round(predictedRawValue * 0.001, 3, MidpointRounding.AwayFromZero).ToString("0.00");
                        }
                        else if (key == pred_mvv)
                        {
                            value = Math.Round(predictedRawValue * 0.01, 1, MidpointRounding.AwayFromZero).ToString("0.0");
                        }
                        else if (key == pred_rr)
                        {
                            value = Math.Round(predictedRawValue * 0.1, 1, MidpointRounding.AwayFromZero).ToString("0.0");
                        }
                        break;//预计值
                    // New rows start with state "0", and both create and update times are the
                    // moment of the insert.
                    case state: value = "0"; break;//未推送
                    case create_time: value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); break;
                    case update_time: value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); break;
                    case doctor_name: value = GlobalAttributes.OperatorName; break;//测试员
                    default: value = ""; break;
                }

            }
            return value;
        }

        /// <summary>
        /// Reads a public property by name through reflection and returns its ToString. Returns an
        /// empty string when the object is null, the property does not exist or its value is null.
        /// </summary>
        private string GetValue<T>(T t, string name)
        {
            string value = "";

            if (t != null)
            {
                PropertyInfo info = t.GetType().GetProperty(name);
                if (info != null)
                {
                    var preValObj = info.GetValue(t, null);
                    if (preValObj != null)
                    {
                        value = preValObj.ToString();
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Sums a code over the items: each FVC adds 10000, each MVV 1000 and each VC 100. A BRO
        /// item sets 20000 and stops the loop. Example: FVC, MVV and VC give 11100. ReloadViewState
        /// repeats this computation, and the two must agree.
        /// </summary>
        private int GetCode(InspectionSheetAPIModel apiModel)
        {
            int code = 0;

            if (apiModel != null && apiModel.InspectionItemList != null)
            {
                foreach (var item in apiModel.InspectionItemList)
                {
                    if (item != null)
                    {
                        if (item.Type == (int)PfmTestItem.BRO) //bro
                        {
                            code = 20000;
                            break;
                        }
                        else
                        {
                            if (item.Type == (int)PfmTestItem.FVC)
                            {
                                code += 10000;
                            }
                            else if (item.Type == (int)PfmTestItem.MVV)
                            {
                                code += 1000;
                            }
                            else if (item.Type == (int)PfmTestItem.VC)
                            {
                                code += 100;
                            }
                        }
                    }
                }
            }

            return code;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; for example,
        /// it's becomes it''s. A null value is returned as null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// For mysql, backslashes are doubled before quotes are doubled, since MySQL reads a
        /// backslash in a string literal as an escape character. Other database types get only the
        /// quote step.
        /// </summary>
        private static string EscapeSqlValue(string value, string dbType)
        {
            if (value != null && dbType == "mysql")
            {
                value = value.Replace("\\", "\\\\");
            }
            return EscapeSqlValue(value);
        }

        /// <summary>
        /// Withdraws previously written rows for this sheet from the configured optimum and
        /// measured tables. A table is used only when its name and a non-empty structure are
        /// configured, and each used table must map reg_type, inspection_item_code, apply_sheet_id
        /// and reg_code. Tables with a state column have their unsent rows marked, and other tables
        /// lose their matching rows. The first failing statement ends the Task with an error.
        /// </summary>
        internal void DeleteOptimumAndMeasuredTable(InspectionSheetAPIModel apiModel, IServerCallback serverCallBack)
        {
            Task taskUpload = new Task(() =>
            {
                if (apiModel == null || apiModel.InspectionItemList == null || apiModel.SheetBasicInfo == null)
                {
                    _errroMg = "系统错误";
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }

                var configMg = ConfigManager.Getstance();
                var config = configMg.GetLocalConfigs(out _errroMg);
                if (!string.IsNullOrEmpty(_errroMg) || config == null)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }

                var output = config.OutputInterface;
                if (output == null)
                {
                    _errroMg = "output-interface为空";
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }

                if (output.Table == null)
                {
                    _errroMg = "output-interface中的db-table为空";
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }


                // output.Data must be set. Its lower-cased DbType selects the helper inside
                // ExecuteNonQuery.
                string dbType = output.Data.DbType.ToLower();
                string optimumTable = "";
                if (!string.IsNullOrEmpty(output.Table.PftestOptimumTable) && output.Table.PftestOptimumTableStructure != null && output.Table.PftestOptimumTableStructure.Count > 0)
                {
                    optimumTable = output.Table.PftestOptimumTable;
                }

                string measuredFvcTable = "";
                if (!string.IsNullOrEmpty(output.Table.PftestFvcMeasuredTable) && output.Table.PftestFvcMeasuredTableStructure != null && output.Table.PftestFvcMeasuredTableStructure.Count > 0)
                {
                    measuredFvcTable = output.Table.PftestFvcMeasuredTable;
                }

                string measuredMvvTable = "";
                if (!string.IsNullOrEmpty(output.Table.PftestMvvMeasuredTable) && output.Table.PftestMvvMeasuredTableStructure != null && output.Table.PftestMvvMeasuredTableStructure.Count > 0)
                {
                    measuredMvvTable = output.Table.PftestMvvMeasuredTable;
                }

                string measuredVcTable = "";
                if (!string.IsNullOrEmpty(output.Table.PftestVcMeasuredTable) && output.Table.PftestVcMeasuredTableStructure != null && output.Table.PftestVcMeasuredTableStructure.Count > 0)
                {
                    measuredVcTable = output.Table.PftestVcMeasuredTable;
                }

                var baseInfo = apiModel.SheetBasicInfo;
                int returnValue = 0;

                // A sheet with no FVC, MVV, VC or BRO item has code 0 and is rejected, because the
                // rows to remove are keyed on that code.
                int code = GetCode(apiModel);
                if (code == 0)
                {
                    _errroMg = "系统错误";
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }

                if (!string.IsNullOrEmpty(optimumTable))
                {
                    if (MissingRequiredField(output.Table.PftestOptimumTableStructure))
                    {
                        _errroMg = "output-interface中的db-table的pftest-optimum-table-structure缺少必填字段";
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                if (!string.IsNullOrEmpty(measuredFvcTable))
                {
                    if (MissingRequiredField(output.Table.PftestFvcMeasuredTableStructure))
                    {
                        _errroMg = "output-interface中的db-table的pftest_report_fvc_measured缺少必填字段";
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                if (!string.IsNullOrEmpty(measuredMvvTable))
                {
                    if (MissingRequiredField(output.Table.PftestMvvMeasuredTableStructure))
                    {
                        _errroMg = "output-interface中的db-table的pftest_report_mvv_measured缺少必填字段";
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                if (!string.IsNullOrEmpty(measuredVcTable))
                {
                    if (MissingRequiredField(output.Table.PftestVcMeasuredTableStructure))
                    {
                        _errroMg = "output-interface中的db-table的pftest_report_vc_measured缺少必填字段";
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                //检查标准表中的必填字段是否都在配置文件中，至少有一个为false否则不会生成数据
                Func<List<TableStructure>, string, bool> containsKey = (tss, template) =>
                {
                    var items = from item in tss
                                where item.SourceName == template
                                select item;

                    if (items == null || items.Count() == 0)
                    {
                        return false;
                    }

                    return true;
                };

                // Both statements select rows by the dictionary-mapped registration type, the
                // five-digit item code, the apply sheet id and the registration number. With a
                // state column, only rows still at state 0 are set to TeamorarilyUnsigned with a
                // new update_time. Without one, matching rows are deleted whatever their state.
                Func<string, bool, string> deleteSql = (table, exist) =>
                {
                    string codeStr = code.ToString("00000");
                    string sql = "";
                    if (exist)
                    {
                        sql = "update " + table + " set state = " + (int)ExecuteStatus.TeamorarilyUnsigned + " , update_time = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where reg_type = '" + EscapeSqlValue(GetDataFromDict(baseInfo.NumberType, reg_type), dbType) + "' and "
                              + " inspection_item_code = '" + codeStr + "' and apply_sheet_id = '" + EscapeSqlValue(baseInfo.ApplySheetNumber, dbType) + "' and reg_code ='" + EscapeSqlValue(baseInfo.HospitalNumber, dbType) + "' and state = 0 ";
                    }
                    else
                    {
                        sql = "delete from " + table + " where reg_type = '" + EscapeSqlValue(GetDataFromDict(baseInfo.NumberType, reg_type), dbType) + "' and "
                      + " inspection_item_code = '" + codeStr + "' and apply_sheet_id = '" + EscapeSqlValue(baseInfo.ApplySheetNumber, dbType) + "' and reg_code ='" + EscapeSqlValue(baseInfo.HospitalNumber, dbType) + "'";
                    }

                    return sql;
                };

                //删除pftest_report_table
                if (!string.IsNullOrEmpty(optimumTable))
                {
                    string sql = deleteSql(optimumTable, containsKey(output.Table.PftestOptimumTableStructure, state));
                    // A negative result from the database helper is an error. Zero affected rows
                    // counts as success, so a sheet with nothing to remove still succeeds.
                    returnValue = ExecuteNonQuery(sql, dbType);
                    if (returnValue < 0)
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                //删除pftest_report_fvc_measured表
                if (!string.IsNullOrEmpty(measuredFvcTable))
                {
                    string sql = deleteSql(measuredFvcTable, containsKey(output.Table.PftestFvcMeasuredTableStructure, state));
                    returnValue = ExecuteNonQuery(sql, dbType);
                    if (returnValue < 0)
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                //删除pftest_report_mvv_measured表
                if (!string.IsNullOrEmpty(measuredMvvTable))
                {
                    string sql = deleteSql(measuredMvvTable, containsKey(output.Table.PftestMvvMeasuredTableStructure, state));
                    returnValue = ExecuteNonQuery(sql, dbType);
                    if (returnValue < 0)
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                //删除pftest_report_vc_measured表
                if (!string.IsNullOrEmpty(measuredVcTable))
                {
                    string sql = deleteSql(measuredVcTable, containsKey(output.Table.PftestVcMeasuredTableStructure, state));
                    returnValue = ExecuteNonQuery(sql, dbType);
                    if (returnValue < 0)
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                // The callback carries _sqlServerPatientRecordList, the list from the last
                // LoadViewPftestApplyRecords call, not anything produced here.
                serverCallBack.CallBackCorrect(_sqlServerPatientRecordList, null);
            });

            taskUpload.Start();
        }


        /// <summary>
        /// Writes the sheet into the configured optimum table and one row per raw test record into
        /// each measured table. Config and required columns are validated as in
        /// DeleteOptimumAndMeasuredTable. Report time, doctor and local update time are then
        /// stamped onto apiModel before the inserts. Every value comes from GetData and is
        /// quote-escaped.
        /// </summary>
        internal void InsertOptimumAndMeasuredTable(InspectionSheetAPIModel apiModel, IServerCallback serverCallBack)
        {
            Task taskUpload = new Task(() =>
            {
                if (apiModel == null || apiModel.InspectionItemList == null)
                {
                    _errroMg = "系统错误";
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }

                var configMg = ConfigManager.Getstance();
                var config = configMg.GetLocalConfigs(out _errroMg);
                if (!string.IsNullOrEmpty(_errroMg) || config == null)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }

                var output = config.OutputInterface;
                if (output == null)
                {
                    _errroMg = "output-interface为空";
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }

                if (output.Table == null)
                {
                    _errroMg = "output-interface中的db-table为空";
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }

                string dbType = output.Data.DbType.ToLower();
                string optimumTable = "";
                if (!string.IsNullOrEmpty(output.Table.PftestOptimumTable) && output.Table.PftestOptimumTableStructure != null && output.Table.PftestOptimumTableStructure.Count > 0)
                {
                    optimumTable = output.Table.PftestOptimumTable;
                }

                string measuredFvcTable = "";
                if (!string.IsNullOrEmpty(output.Table.PftestFvcMeasuredTable) && output.Table.PftestFvcMeasuredTableStructure != null && output.Table.PftestFvcMeasuredTableStructure.Count > 0)
                {
                    measuredFvcTable = output.Table.PftestFvcMeasuredTable;
                }

                string measuredMvvTable = "";
                if (!string.IsNullOrEmpty(output.Table.PftestMvvMeasuredTable) && output.Table.PftestMvvMeasuredTableStructure != null && output.Table.PftestMvvMeasuredTableStructure.Count > 0)
                {
                    measuredMvvTable = output.Table.PftestMvvMeasuredTable;
                }

                string measuredVcTable = "";
                if (!string.IsNullOrEmpty(output.Table.PftestVcMeasuredTable) && output.Table.PftestVcMeasuredTableStructure != null && output.Table.PftestVcMeasuredTableStructure.Count > 0)
                {
                    measuredVcTable = output.Table.PftestVcMeasuredTable;
                }

                //检查标准表中的必填字段是否都在配置文件中，至少有一个为false否则不会生成数据
                if (!string.IsNullOrEmpty(optimumTable))
                {
                    if (MissingRequiredField(output.Table.PftestOptimumTableStructure))
                    {
                        _errroMg = "output-interface中的db-table的pftest-optimum-table-structure缺少必填字段";
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                if (!string.IsNullOrEmpty(measuredFvcTable))
                {
                    if (MissingRequiredField(output.Table.PftestFvcMeasuredTableStructure))
                    {
                        _errroMg = "output-interface中的db-table的pftest_report_fvc_measured缺少必填字段";
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                if (!string.IsNullOrEmpty(measuredMvvTable))
                {
                    if (MissingRequiredField(output.Table.PftestMvvMeasuredTableStructure))
                    {
                        _errroMg = "output-interface中的db-table的pftest_report_mvv_measured缺少必填字段";
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                if (!string.IsNullOrEmpty(measuredVcTable))
                {
                    if (MissingRequiredField(output.Table.PftestVcMeasuredTableStructure))
                    {
                        _errroMg = "output-interface中的db-table的pftest_report_vc_measured缺少必填字段";
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                // These assignments change the caller's apiModel object itself. ReportTime and
                // LocalUpdateTime are timestamps of the current time.
                apiModel.ReportTime = ToolManager.ConvertToTimeStamp(DateTime.Now).ToString();
                apiModel.DoctorName = GlobalAttributes.OperatorName; //对药操作员
                apiModel.LocalUpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);

                List<int> typeS = new List<int>();
                foreach (var ins in apiModel.InspectionItemList)
                {
                    typeS.Add(ins.Type);
                }

                int returnValue = 0;
                // With any BRO item, one optimum row is written per item, each using that item's
                // medication state and type. Otherwise a single row is written with medication
                // state 0. In that row each MVV or VC best_ column is read with that type, and
                // every other column with 1.
                if (!string.IsNullOrEmpty(optimumTable))
                {
                    if (typeS.Contains((int)PfmTestItem.BRO))
                    {
                        foreach (var inspecItem in apiModel.InspectionItemList)
                        {
                            if (inspecItem != null)
                            {
                                // Column names and values are built in the same structure order,
                                // so the Nth value lands in the Nth TargetName column.
                                string insertSqlStr = "insert into " + optimumTable + "(";
                                foreach (var table in output.Table.PftestOptimumTableStructure)
                                {
                                    insertSqlStr += table.TargetName + ", ";
                                }

                                insertSqlStr = insertSqlStr.Remove(insertSqlStr.Length - 2);
                                insertSqlStr += ") values(";
                                foreach (var table in output.Table.PftestOptimumTableStructure)
                                {
                                    // The raw record argument is null here, so device and per-test
                                    // columns in the optimum structure come out empty.
                                    insertSqlStr += "'" + EscapeSqlValue(GetData<object>(table.SourceName, apiModel, null, inspecItem.MedicationState, inspecItem.Type), dbType) + "', ";
                                }

                                insertSqlStr = insertSqlStr.Remove(insertSqlStr.Length - 2);
                                insertSqlStr += ")";

                                returnValue = ExecuteNonQuery(insertSqlStr, dbType);
                            }
                        }
                    }
                    else
                    {
                        string insertSqlStr = "insert into " + optimumTable + "(";
                        foreach (var table in output.Table.PftestOptimumTableStructure)
                        {
                            insertSqlStr += table.TargetName + ", ";
                        }

                        insertSqlStr = insertSqlStr.Remove(insertSqlStr.Length - 2);
                        insertSqlStr += ") values(";

                        string[] mvvArray = new string[] { best_rr, best_mvv_vt, best_mvv };
                        string[] vcArray = new string[] { best_vc, best_vc_vt, best_irv, best_erv, best_ic };

                        foreach (var table in output.Table.PftestOptimumTableStructure)
                        {
                            int type = 1;
                            // The type decides which result object GetData reads for best_ keys,
                            // so only the listed columns read cycle-test results.
                            if (mvvArray.ToList().IndexOf(table.SourceName) >= 0)
                            {
                                type = (int)PfmTestItem.MVV;
                            }
                            else if (vcArray.ToList().IndexOf(table.SourceName) >= 0)
                            {
                                type = (int)PfmTestItem.VC;
                            }
                            insertSqlStr += "'" + EscapeSqlValue(GetData<object>(table.SourceName, apiModel, null, 0, type), dbType) + "', ";
                        }

                        insertSqlStr = insertSqlStr.Remove(insertSqlStr.Length - 2);
                        insertSqlStr += ")";

                        returnValue = ExecuteNonQuery(insertSqlStr, dbType);
                    }

                    // returnValue holds the count from the most recent insert. Zero or a negative
                    // count fails, and when the helper left no message, a database-type hint is
                    // stored instead.
                    if (returnValue <= 0)
                    {
                        if (string.IsNullOrEmpty(_errroMg))
                        {
                            _errroMg = "output-interface中的db-type不对";
                        }

                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                // Measured rows are written item by item. FVC and BRO go to the FVC table, MVV and
                // VC to their own tables, and an item whose table is not configured counts as
                // success. The first failing item ends the Task with an error.
                bool success = false;
                for (int index = 0; index < apiModel.InspectionItemList.Count; index++)
                {
                    var item = apiModel.InspectionItemList[index];
                    if (item != null)
                    {
                        if (item.Type == (int)PfmTestItem.BRO
                            || item.Type == (int)PfmTestItem.FVC)
                        {
                            if (!string.IsNullOrEmpty(measuredFvcTable))
                            {
                                success = GeneratePftestMeasuredTable(item.FvcPfmRecordList, measuredFvcTable, dbType, output.Table.PftestFvcMeasuredTableStructure, apiModel, item.MedicationState, item.Type);
                            }
                            else
                            {
                                success = true;
                            }
                        }
                        else if (item.Type == (int)PfmTestItem.MVV)
                        {
                            if (!string.IsNullOrEmpty(measuredMvvTable))
                            {
                                success = GeneratePftestMeasuredTable(item.MvvPfmRecordList, measuredMvvTable, dbType, output.Table.PftestMvvMeasuredTableStructure, apiModel, item.MedicationState, item.Type);
                            }
                            else
                            {
                                success = true;
                            }
                        }
                        else if (item.Type == (int)PfmTestItem.VC)
                        {
                            if (!string.IsNullOrEmpty(measuredVcTable))
                            {
                                success = GeneratePftestMeasuredTable(item.VcPfmRecordList, measuredVcTable, dbType, output.Table.PftestVcMeasuredTableStructure, apiModel, item.MedicationState, item.Type);
                            }
                            else
                            {
                                success = true;
                            }
                        }

                        if (!success)
                        {
                            if (string.IsNullOrEmpty(_errroMg))
                            {
                                _errroMg = "output-interface中的db-type不对";
                            }

                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                            return;
                        }

                    }
                }

                serverCallBack.CallBackCorrect(_sqlServerPatientRecordList, null);
                return;
            });

            taskUpload.Start();
        }

        /// <summary>
        /// Returns true when any of reg_type, inspection_item_code, apply_sheet_id or reg_code is
        /// absent from the structure's source names. These four columns identify rows in
        /// DeleteOptimumAndMeasuredTable.
        /// </summary>
        private bool MissingRequiredField(List<TableStructure> tables)
        {
            Func<List<TableStructure>, string, bool> containsKey = (tss, template) =>
            {
                var items = from item in tss
                            where item.SourceName == template
                            select item;

                if (items == null || items.Count() == 0)
                {
                    return false;
                }

                return true;
            };

            if (!containsKey(tables, reg_type) || !containsKey(tables, inspection_item_code) || !containsKey(tables, apply_sheet_id) || !containsKey(tables, reg_code))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Inserts one row per non-null record, with columns in structure order and each value from
        /// GetData for that record. A null list inserts nothing and returns true. The first insert
        /// that affects no rows returns false without trying the remaining records.
        /// </summary>
        private bool GeneratePftestMeasuredTable<T>(List<T> pfmRecordList, string dbTable, string dbType, List<TableStructure> tables, InspectionSheetAPIModel apiModel, int medicationState, int type)
        {
            if (pfmRecordList != null)
            {

                int returnValue = 0;
                for (int index = 0; index < pfmRecordList.Count; index++)
                {
                    var pfmRecord = pfmRecordList[index];
                    if (pfmRecord != null)
                    {
                        string insertSqlStr = "insert into " + dbTable + "(";
                        foreach (var table in tables)
                        {
                            insertSqlStr += table.TargetName + ", ";
                        }

                        insertSqlStr = insertSqlStr.Remove(insertSqlStr.Length - 2);
                        insertSqlStr += ") values(";
                        foreach (var table in tables)
                        {

                            // GetData is called with the record's own type T, so its device branch
                            // can test which concrete API model the record is.
                            insertSqlStr += "'" + EscapeSqlValue(GetData(table.SourceName, apiModel, pfmRecord, medicationState, type), dbType) + "', ";
                        }

                        insertSqlStr = insertSqlStr.Remove(insertSqlStr.Length - 2);
                        insertSqlStr += ")";

                        returnValue = ExecuteNonQuery(insertSqlStr, dbType);

                        if (returnValue <= 0)
                        {
                            return false;
                        }
                    }
                }

            }

            return true;
        }

        /// <summary>
        /// Dispatches on the lower-cased database type and stores the helper's message in _errroMg.
        /// An unrecognized type returns 0 and leaves _errroMg as it was, which callers needing a
        /// positive count treat as failure. state defaults to 2 and UpdatePftestApplyRecord passes
        /// 1; here it is only forwarded to the helper.
        /// </summary>
        private int ExecuteNonQuery(string sql, string dbType, int state = 2)
        {
            int returnValue = 0;

            if (dbType == "sqlserver")
            {
                returnValue = BasicModule.MySql.SqlServerHelper.ExecuteNonQuery(sql, out _errroMg, state);
            }
            else if (dbType == "oracle")
            {
                returnValue = BasicModule.SqlData.OracleHelper.ExecuteNonQuery(sql, out _errroMg, state);
            }
            else if (dbType == "mysql")
            {
                returnValue = BasicModule.MySql.MySqlHelper.UpdateDataset(sql, out _errroMg, state);
            }

            return returnValue;
        }

        /// <summary>
        /// Reads a typed list through the helper for the database type, writing the helper's
        /// message to _errroMg. An unrecognized type returns an empty list.
        /// </summary>
        private List<T> ExecuteReader<T>(string sql, string dbType)
        {
            List<T> list = new List<T>();
            if (dbType == "sqlserver")
            {
                list = BasicModule.MySql.SqlServerHelper.GetDataList<T>(sql, out _errroMg);
            }
            else if (dbType == "oracle")
            {
                list = BasicModule.SqlData.OracleHelper.GetDataList<T>(sql, out _errroMg);
            }
            else if (dbType == "mysql")
            {
                list = BasicModule.MySql.MySqlHelper.GetDataList<T>(sql, out _errroMg);
            }
            else
            {
                list = new List<T>();
            }

            return list;
        }

        #endregion

        #region Pftest apply records
        /// <summary>
        /// Updates execute_status of one apply record in the input view, and acts only when the
        /// interface is Lis. The keys ExecuteStatus, NumberType, HospitalNumber, ApplySheetNumber
        /// and removeReport must be present. The first four fall back to 0 or empty when null. When
        /// removeReport is 1, the record must exist and must not be archived; ArchiveStatus 1
        /// returns the archive error code.
        /// </summary>
        internal void UpdatePftestApplyRecord(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            Task updateTask = new Task(() =>
            {


                int executeStatus = parames["ExecuteStatus"] == null ? 0 : int.Parse(parames["ExecuteStatus"].ToString());
                string numberType = parames["NumberType"] == null ? "" : parames["NumberType"].ToString();
                string hospitalNumber = parames["HospitalNumber"] == null ? "" : parames["HospitalNumber"].ToString();
                string applySheetNumber = parames["ApplySheetNumber"] == null ? "" : parames["ApplySheetNumber"].ToString();

                int removeReport = int.Parse(parames["removeReport"].ToString());
                var config = ConfigManager.Getstance().GetLocalConfigs(out _errroMg);
                if (config != null && string.IsNullOrEmpty(_errroMg) && config.InterfaceName == InterfaceName.InterfaceNameLis)
                {

                    if (config.InputInterface == null || config.InputInterface.Data == null)
                    {
                        _errroMg = "xml配置文件错误";
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                    string dbType = config.InputInterface.Data.DbType.ToLower();
                    string viewName = config.InputInterface.ApplyViewName;
                    string sqlStr = "";
                    //检查单归档情况
                    if (removeReport == 1)
                    {
                        // The record is read first so that an archived report cannot have its
                        // status changed while its report is being removed.
                        sqlStr = "select * from " + viewName + " where reg_code = '" + EscapeSqlValue(hospitalNumber, dbType) + "' and reg_type = '" + EscapeSqlValue(numberType, dbType) + "' and apply_sheet_id = '" + EscapeSqlValue(applySheetNumber, dbType) + "'";
                        var viewS = ExecuteReader<ViewPftestApplyRecord>(sqlStr, dbType);
                        if (string.IsNullOrEmpty(_errroMg))
                        {
                            if (viewS != null && viewS.Count > 0)
                            {
                                var view = viewS[0];
                                if(view.ArchiveStatus == 1)//归档
                                {
                                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_REPORT_ARCHIVE.ToString(), "", null);
                                    return;
                                }
                            }
                            else
                            {
                                _errroMg = "未查询到数据";
                                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                                return;
                            }
                        }
                        else
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                            return;
                        }
                    }

                    sqlStr = "update " + viewName + " set execute_status = " + executeStatus + " , update_time = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where reg_code = '" + EscapeSqlValue(hospitalNumber, dbType) + "' and reg_type = '" + EscapeSqlValue(numberType, dbType) + "' and apply_sheet_id = '" + EscapeSqlValue(applySheetNumber, dbType) + "'";
                    // Passes 1 as the helper's state argument. Success returns the affected-row
                    // count with the original parames, while a helper message is reported as an
                    // error even if rows were updated.
                    int returnValue = ExecuteNonQuery(sqlStr, dbType, 1);
                    if (string.IsNullOrEmpty(_errroMg))
                    {
                        if (returnValue < 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                            return;
                        }
                        else
                        {
                            serverCallBack.CallBackCorrect(returnValue, parames);
                        }
                    }
                    else
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }


            });

            updateTask.Start();
        }

        /// <summary>
        /// Counts local sheet basic infos with the given registration type, apply sheet id and
        /// registration code; parames needs regCode, regType and applySheetIdKey. Repository
        /// exceptions are returned with their message.
        /// </summary>
        internal void LoadSheetBaseInfoCount(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            Task updateTask = new Task(() =>
            {
                string regCode = parames["regCode"].ToString();
                string regType = parames["regType"].ToString();
                string applySheetId = parames[applySheetIdKey].ToString();
                var sBasicRepository = RepositoryContainer.GetRepository<Model.IRepository.ISheetBasicInfoRepository>();

                try
                {
                    long count = sBasicRepository.CountByNumberTypeAndApplySheetNumberAndHospitalNumber(regType, applySheetId, regCode);

                    serverCallBack.CallBackCorrect(count, parames);
                }
                catch (Exception ex)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), ex.Message, parames);
                }
            });

            updateTask.Start();
        }

        /// <summary>
        /// Pages through the apply view. The list is reset before the Task, and the query is built
        /// per database type, with a search over the configured query-condition columns. Each
        /// record goes through ReloadViewState. A count query with the same filter sets TotalCount
        /// and TotalPage.
        /// </summary>
        internal void LoadViewPftestApplyRecords(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            _sqlServerPatientRecordList = new List<ViewPftestApplyRecord>();

            Task updateTask = new Task(() =>
            {
                var config = ConfigManager.Getstance().GetLocalConfigs(out _errroMg);
                if (config == null || !string.IsNullOrEmpty(_errroMg))
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }

                string dbType = config.InputInterface.Data.DbType.ToLower();
                string condition = parames["condition"].ToString();
                int pageSize = int.Parse(parames["pageSize"].ToString());
                int pageNum = int.Parse(parames["pageNum"].ToString());

                string paraSql = "";
                string applyViewName = config.InputInterface.ApplyViewName;
                // SQL Server and Oracle number rows in an inner query ordered by apply_time
                // ascending and filter on rownumber later. MySQL sorts descending and pages with
                // limit.
                if (dbType == "sqlserver")
                {
                    paraSql = "select * from (select row_number()over(order by apply_time asc)rownumber,* from " + applyViewName + " where ";
                }
                else if (dbType == "oracle")
                {
                    paraSql = "select * from (select ROWNUM rownumber,A.* from (SELECT *　FROM " + applyViewName + " ORDER BY apply_time asc) A where ";
                }
                else if (dbType == "mysql")
                {
                    paraSql = "select * from " + applyViewName + " where ";
                }

                    string whereStatment = "";
                // An empty condition matches every row. Otherwise each comma-separated field from
                // query-condition gets a like test, joined with or. Example: fields name,reg_code
                // and condition 12 give name like '%12%' or reg_code like '%12%' once the final
                // "or " is removed.
                if (string.IsNullOrEmpty(condition))
                {
                    whereStatment = "1=1 ";
                }
                else
                {
                    if (config.InputInterface != null && config.InputInterface.ApplyUiSetting != null)
                    {
                        string queryCondition = config.InputInterface.ApplyUiSetting.QueryCondition;
                        if(string.IsNullOrEmpty(queryCondition))
                        {
                            _errroMg = "配置文件中无query-condition";
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                            return;
                        }

                        var conditions = queryCondition.Split(',');
                        foreach (var field in conditions)
                        {
                            whereStatment += field + " like '%" + EscapeSqlValue(condition, dbType) + "%' or ";
                        }

                        whereStatment = whereStatment.Remove(whereStatment.Length - "or ".Length);
                    }
                    else
                    {
                        _errroMg = "配置文件中input-interface不完整";

                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }

                // For Lis, only records with apply_status 0 are listed. The parentheses keep the
                // or chain from absorbing this test.
                if (config.InterfaceName == InterfaceName.InterfaceNameLis)
                {
                    whereStatment = "(" + whereStatment + ") and apply_status = 0 ";
                }

                paraSql = paraSql + whereStatment;

                // Page arithmetic: pageNum 3 with pageSize 10 gives limit 20,10 for MySQL and
                // rownumber between 21 and 30 for the others.
                if (dbType == "mysql")
                {
                    paraSql += " order by apply_time desc limit " + ((pageNum - 1) * pageSize) + "," + pageSize;
                }
                else
                {
                    if (dbType == "oracle")
                    {
                        paraSql += ") where ";
                    }
                    else if (dbType == "sqlserver")
                    {
                        paraSql += ")a1 where ";
                    }
                    paraSql += " rownumber between " + ((pageNum - 1) * pageSize + 1) + " and " + (pageNum * pageSize);
                }

                if (config == null || !string.IsNullOrEmpty(_errroMg))
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }

                try
                {
                    if (dbType == "sqlserver")
                    {
                        _sqlServerPatientRecordList = SqlServerHelper.GetDataList<ViewPftestApplyRecord>(paraSql, out _errroMg);
                    }
                    else if (dbType == "oracle")
                    {
                        _sqlServerPatientRecordList = OracleHelper.GetDataList<ViewPftestApplyRecord>(paraSql, out _errroMg);
                    }
                    else if (dbType == "mysql")
                    {
                        _sqlServerPatientRecordList = BasicModule.MySql.MySqlHelper.GetDataList<ViewPftestApplyRecord>(paraSql, out _errroMg);
                    }
                    else
                    {
                        _sqlServerPatientRecordList = new List<ViewPftestApplyRecord>();
                    }

                    if (!string.IsNullOrEmpty(_errroMg))
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }

                    //计算state,申请单状态
                    for (int index = 0; index < _sqlServerPatientRecordList.Count; index++)
                    {
                        var record = _sqlServerPatientRecordList[index];
                        // ReloadViewState changes the record in place; the assignment keeps the
                        // slot matching the object it returns.
                        record = ReloadViewState(record);
                        _sqlServerPatientRecordList[index] = record;
                    }

                    // The count applies the same filter as the paged query, and its result column
                    // is named total for GetCount.
                    string recordTotal = "select count(*)total from " + applyViewName + " where " + whereStatment;
                    if (dbType == "sqlserver")
                    {
                        TotalCount = BasicModule.MySql.SqlServerHelper.GetCount(recordTotal, out _errroMg, "total");
                    }
                    else if (dbType == "oracle")
                    {
                        TotalCount = OracleHelper.GetCount(recordTotal, out _errroMg, "total");
                    }
                    else if (dbType == "mysql")
                    {
                        TotalCount = BasicModule.MySql.MySqlHelper.GetCount(recordTotal, out _errroMg, "total");
                    }
                    else
                    {
                        TotalCount = 0;
                    }

                    // Integer division rounds the page count up: 25 rows at 10 per page give 24 /
                    // 10 + 1 = 3. Zero rows give 1, because -1 / 10 truncates to 0.
                    TotalPage = (TotalCount - 1) / pageSize + 1;
                    if (!string.IsNullOrEmpty(_errroMg))
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                    else
                    {
                        serverCallBack.CallBackCorrect(_sqlServerPatientRecordList, null);
                    }
                }
                catch (Exception ex)
                {
                    _errroMg = ex.Message;
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
            });
            updateTask.Start();
        }


        /// <summary>
        /// Works out a display state by matching an apply record to local data, and returns the
        /// same object it was given. State 0: no birthday, no local patient with the same name, sex
        /// and birth day, or no item code. State 1: not dispatched, the sheet is gone, or its items
        /// give a different code. State 2: codes match and the sheet is Normal. State 3: codes
        /// match and the sheet has another status.
        /// </summary>
        private ViewPftestApplyRecord ReloadViewState(ViewPftestApplyRecord view)
        {
            if (view == null)
            {
                return null;
            }

            var pRepository = RepositoryContainer.GetRepository<Model.IRepository.IPatientRecordRepository>();
            var sRepository = RepositoryContainer.GetRepository<Model.IRepository.IInspectionSheetRepository>();
            var bRepository = RepositoryContainer.GetRepository<Model.IRepository.ISheetBasicInfoRepository>();
            var iRepository = RepositoryContainer.GetRepository<Model.IRepository.IInspectionItemRespository>();


            // Without a birthday no patient lookup is possible, so the record gets state 0 with no
            // sheet status and no push result.
            if (view.Birthday == null)
            {
                view.State = 0;
                view.InspectionSheetApplyStatus = null;
                view.PushResult = null;
                return view;
            }

            var birthTimestamp = ToolManager.ConvertToTimeStamp((DateTime)view.Birthday);
            // The birth timestamp is widened to the whole day, so a time-of-day difference in the
            // view does not prevent a match.
            var minBirth = ToolManager.GetDayStartTimestamp(birthTimestamp.ToString(), 0);
            var maxBirth = ToolManager.GetDayEndTimestamp(ToolManager.ConvertToTimeStamp((DateTime)view.Birthday).ToString(), 0);
            // Sex equal to the localized male label maps to 0 and anything else to 1, the same
            // labels GetData writes out.
            int sex = view.Sex == GlobalAttributes.GetString("editPatientFormMaleTitle") ? 0 : 1;
            long pCount = pRepository.CountByNameAndSexAndBirthBetween(view.PatientName, sex.ToString(), minBirth, maxBirth);
            if (pCount > 0)
            {
                // When several patients match, the repository decides which one is returned.
                var patient = pRepository.GetPatientRecordByNameAndSexAndBirthBetween(view.PatientName, sex.ToString(), minBirth, maxBirth);
                view.LocalPatientId = patient.Id.ToString();
                // LocalPatientId is set as soon as a patient matches, even when the item code is
                // missing.
                if (view.InspectionItemCode == null)
                {
                    view.State = 0;
                    view.InspectionSheetApplyStatus = null;
                    view.PushResult = null;
                }
                else
                {
                    // One or more local sheet basic infos with the same registration type, apply
                    // sheet id and registration number mean the apply record was dispatched.
                    long binfoCount = bRepository.CountByNumberTypeAndApplySheetNumberAndHospitalNumber(view.RegType, view.ApplySheetId, view.RegCode);
                    if (binfoCount > 0)
                    {
                        //已下发
                        var sBasicInfo = bRepository.GetSheetBasicInfoByNumberTypeAndApplySheetNumberAndHospitalNumber(view.RegType, view.ApplySheetId, view.RegCode);

                        var sheetInfo = sRepository.GetInspectionSheetById(sBasicInfo.InspectionSheetId.ToString());
                        if (sheetInfo == null)
                        {
                            view.State = 1;
                            view.InspectionSheetApplyStatus = null;
                            view.PushResult = null;
                        }
                        else
                        {
                            view.InspectionSheetApplyStatus = sheetInfo.ApplyStatus;
                            // A Normal sheet with a stored push result has that result hidden from
                            // the view.
                            if (sheetInfo.SheetStatus == (int)SheetStatus.Normal && sheetInfo.PushResult != null)
                            {
                                Console.WriteLine("撤销接口数据，未更新本地检查单上传状态");
                                view.PushResult = null;
                            }
                            else
                            {
                                view.PushResult = sheetInfo.PushResult;
                            }

                            var iList = iRepository.GetInspectionItemsByInspectionSheetId(sheetInfo.Id.ToString());
                            // Recomputes the item code from the stored items with the same weights
                            // as GetCode. A change to one must be made in the other, or the
                            // comparison below will stop matching.
                            int code = 0;
                            for (int index = 0; index < iList.Count; index++)
                            {
                                var model = iList[index] as Model.InspectionItem;
                                if (model.Type == (int)PfmTestItem.FVC)
                                {
                                    code += 10000;
                                }
                                else if (model.Type == (int)PfmTestItem.BRO)
                                {
                                    code = 20000;
                                    break;
                                }
                                else if (model.Type == (int)PfmTestItem.MVV)
                                {
                                    code += 1000;
                                }
                                else if (model.Type == (int)PfmTestItem.VC)
                                {
                                    code += 100;
                                }
                            }

                            if (code == view.InspectionItemCode)
                            {
                                if (sheetInfo.SheetStatus == (int)SheetStatus.Normal)
                                {
                                    view.State = 2;
                                }
                                else
                                {
                                    view.State = 3;
                                }
                            }
                            else
                            {
                                view.State = 1;
                            }
                        }
                    }
                    else
                    {//未下发
                        view.State = 1;
                        view.InspectionSheetApplyStatus = null;
                        view.PushResult = null;
                    }
                }
            }
            else
            {
                view.State = 0;
                view.InspectionSheetApplyStatus = null;
                view.PushResult = null;
            }

            return view;
        }
        #endregion

        /// <summary>
        /// Returns the last error message written by any operation on this instance, or an empty
        /// string when it is null.
        /// </summary>
        internal string GetQueryErrorMg()
        {
            return _errroMg != null ? _errroMg : "";
        }
        internal List<ViewPftestApplyRecord> GetViewPftestApplyRecordsList()
        {
            return _sqlServerPatientRecordList;
        }
        internal int GetSearchResultTotalCount()
        {
            return TotalCount;
        }
        internal int GetSearchResultTotalPage()
        {
            return TotalPage;
        }

        /// <summary>
        /// Records from the last LoadViewPftestApplyRecords call. The delete and insert callbacks
        /// also pass this list back.
        /// </summary>
        internal List<ViewPftestApplyRecord> _sqlServerPatientRecordList;
        internal List<Client.Third.Model.ObnezaPatientData> _obnezaPatientDataList;

        internal List<ViewPftestApplyRecord> _thirdApiPatientRecordList;

        /// <summary>
        /// Last error text, written directly and through out parameters by GetLocalConfigs and the
        /// database helpers, and shared by every operation on this instance.
        /// </summary>
        internal string _errroMg;
        /// <summary>
        /// Totals from the most recent load. LoadViewPftestApplyRecords takes them from the count
        /// query, and the third-party loaders use the list length with one page, or zero for both.
        /// </summary>
        internal int TotalCount, TotalPage;

    }
    #endregion
}
