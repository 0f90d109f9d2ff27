/*
 * Runs the inspection-sheet searches and lookups for InvestigationRecordBLL, most of them on
 * background tasks that report through IServerCallback. Results are not returned directly. They go
 * into shared fields (_allPatientInvestionRecordList, _importSheetList, _importType, the two
 * counts, _pageSize, _existBaseInfo), and the getter methods read those fields after the callback
 * has fired. The advanced search builds raw SQL text from a list of conditions. The paged listing
 * uses named repository queries, or raw SQL when an upload-failure filter is given. Both turn the
 * fetched sheets into API models with SheetListToAPISheetList. A "all" key in the parameters sends
 * results to the import list instead of the normal list.
 */
namespace BasicModule.Investigation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using BasicModule.Client.Investigation.Model;
    using BasicModule.Investigation.Model;
    using DataSync.Repository;
    using global::Model;
    using Tool;
    using global::Model.IRepository;
    using System.Data;
    using BasicModule.Patient;
    using BasicModule.Patient.Model;
    using Newtonsoft.Json;

    public partial class InvestigationRecordBLL
    {
        /// <summary>
        /// 根据高级查询条件加载受检者检查单
        /// </summary>
        internal void LoadInspectionSheetsByAdvancedSearch(Dictionary<String, object> parames, IServerCallback serverCallBack)
        {
            // The whole search runs inside this task, so the method returns at once and the
            // outcome arrives only through serverCallBack.
            Task task = new Task(() =>
            {
                // The normal result list is reset before anything else, so a later read of it
                // never shows rows from an earlier search, even when this search fails or stores
                // into the import list.
                _allPatientInvestionRecordList = new List<InspectionSheetAPIModel>();
                SearchConditionModel model = parames["model"] as SearchConditionModel;
                // A missing or wrongly typed "model" entry (the as-cast yields null) is reported
                // as a system error, and no query runs.
                if (model == null)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }
                // "page" is 1-based and is turned into a 0-based page index. These unboxing casts
                // run before the try, so a missing or non-int "page" or "size" throws outside the
                // handler, and neither callback is made.
                int offset = (int)parames["page"] - 1;
                int rows = (int)parames["size"];
                // _importType is later read by GetAllPatientInspectionSheets to choose which list
                // to return, so it must match where this search stores its rows.
                if (parames.Keys.Contains("all"))
                {
                    _importType = (int)parames["all"];
                }
                else
                {
                    _importType = 0;
                }

                // In this method the repositories are used only for their table names and to run
                // the finished SQL text.
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                ISheetBasicInfoRepository basicInfoRepository = RepositoryContainer.GetRepository<ISheetBasicInfoRepository>();
                IInspectionItemRespository inspectionItemRespository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                IPredictedPfmRepository predictedPfmRepository = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
                IFvcInspectionResultRepository fvcInspectionResultRepository = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
                StringBuilder stringBuilder = new StringBuilder();
                StringBuilder totalCountSql = new StringBuilder();
                StringBuilder notUploadedCountSql = new StringBuilder();

                long beginTime = 0;
                long endTime = 0;
                // A missing BeginTime leaves 0, so the range has no lower bound. A given BeginTime
                // goes through GetDayStartTimestamp with offset 0 (the start of that day).
                if (model.BeginTime != null)
                {
                    beginTime = ToolManager.GetDayStartTimestamp(model.BeginTime.ToString(), 0);
                }
                // A missing EndTime means "up to now" as a timestamp. A given EndTime goes through
                // GetDayEndTimestamp with offset 0.
                if (model.EndTime == null)
                {
                    endTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                }
                else
                {
                    endTime = ToolManager.GetDayEndTimestamp(model.EndTime.ToString(), 0);
                }
                // The bounds are raw numeric timestamps placed into the text, and SQL between
                // includes both ends.
                string conditionTime = " sheet.inspection_time between " + beginTime + " and " + endTime + " ";
                try
                {
                    string conditionCmp = "";
                    // Each entry adds a comparison followed by a connector (" or " for Parallel 1,
                    // " and " for Parallel 2, nothing for other values). The whole string is later
                    // wrapped in parentheses and ANDed with the time range.
                    if (model.SearchConditionMoreList != null && model.SearchConditionMoreList.Count > 0)
                    {
                        for (int i = 0; i < model.SearchConditionMoreList.Count; i++)
                        {
                            SearchConditionMoreModel mSearchConditionMoreModel = model.SearchConditionMoreList[i];
                            if (string.IsNullOrEmpty(mSearchConditionMoreModel.Content))
                            {
                                // An empty entry adds nothing and drops the connector left by the
                                // entry before it. For "A and " removing 4 characters leaves "A ".
                                // For "A or " it leaves "A". So two neighbouring comparisons are
                                // not joined by a dangling connector.
                                if (conditionCmp.EndsWith(" and ") || conditionCmp.EndsWith(" or "))
                                {
                                    conditionCmp = conditionCmp.Substring(0, conditionCmp.Length - 4);
                                }
                                continue;
                            }
                            // FEV1/FVC values are compared as bare numbers, not quoted text.
                            // double.Parse throws on a non-numeric Content, and the catch below
                            // reports that as a system error.
                            if (mSearchConditionMoreModel.Name.Contains("FEV1/FVC"))
                            {
                                double value = double.Parse(mSearchConditionMoreModel.Content);
                                if (mSearchConditionMoreModel.Name == "FEV1/FVC")
                                {
                                    // Content 0.75 gives " fvc.best_fev1per > 750" (value times
                                    // 1000) when the chosen operator is " > ".
                                    conditionCmp += " fvc.best_fev1per " + GetCondition(mSearchConditionMoreModel.Condition) + value * 1000;
                                }
                                else
                                {
                                    // Any other name containing "FEV1/FVC" compares the
                                    // measured-to-predicted ratio. Content 80 becomes 0.8 (value
                                    // times 0.01). This text also contains "fvc.best_fev1per",
                                    // which is what triggers the item/fvc joins below.
                                    conditionCmp += " fvc.best_fev1per * 1.0 / pre.fev1per " + GetCondition(mSearchConditionMoreModel.Condition) + value * 0.01;
                                }
                            }
                            else
                            {
                                string val = "";
                                // The column is chosen by comparing Name with localized display
                                // strings from GlobalAttributes, so these labels must match what
                                // the search form sends.
                                if (mSearchConditionMoreModel.Name == GlobalAttributes.GetString("editPatientFormAgeTitle")) /* 年龄 */
                                    conditionCmp += " sheet.age ";
                                else if (mSearchConditionMoreModel.Name == GlobalAttributes.GetString("editPatientSexFormTitle")) /* 性别 */
                                    conditionCmp += " sheet.sex ";
                                else if (mSearchConditionMoreModel.Name == GlobalAttributes.GetString("workLedgerFormOperatorAdviceTitle"))/* 技师建议 */
                                    conditionCmp += " sheet.result ";
                                else if (mSearchConditionMoreModel.Name == GlobalAttributes.GetString("workLedgerFormDoctorAdviceTitle")) /* 医生建议 */
                                    conditionCmp += " sheet.remark ";
                                // Sex is stored as a code: the localized male label becomes '0',
                                // and any other content becomes '1'.
                                if (mSearchConditionMoreModel.Name == GlobalAttributes.GetString("editPatientSexFormTitle"))
                                {
                                    if (mSearchConditionMoreModel.Content == GlobalAttributes.GetString("editPatientFormMaleTitle"))
                                        val = "0";
                                    else
                                        val = "1";
                                }
                                else
                                {
                                    // All other text is escaped before being placed between single
                                    // quotes.
                                    val = EscapeSqlLiteral(mSearchConditionMoreModel.Content);
                                }
                                conditionCmp += GetCondition(mSearchConditionMoreModel.Condition);
                                // When the condition label contains the localized "contain" text,
                                // the value is wrapped in % wildcards. For example, content abc
                                // becomes '%abc%' after " like ".
                                if (mSearchConditionMoreModel.Condition.Contains(GlobalAttributes.GetString("workLedgerFormContainTitle")))
                                {
                                    conditionCmp += " '%" + val + "%' ";
                                }
                                else
                                {
                                    conditionCmp += " '" + val + "' ";
                                }
                            }

                            if (mSearchConditionMoreModel.Parallel == 1)
                            {
                                conditionCmp += " or ";
                            }
                            else if (mSearchConditionMoreModel.Parallel == 2)
                            {
                                conditionCmp += " and ";
                            }
                        }
                    }
                    // All three queries are nested: the rows query, the total count
                    // (totalCountSql) and the not-uploaded count (notUploadedCountSql). Both counts
                    // wrap the same inner query built next.
                    stringBuilder.Append("select * from (");

                    totalCountSql.Append("select count(*) from (");
                    notUploadedCountSql.Append("select count(*) from (");
                    // This inner select is the start of a nested query. After the ORDER BY and the
                    // closing ")temp", the outer select groups and orders the rows.
                    stringBuilder.Append("select * from ");

                    // flag is 1 only for the plain sheet-table query (no joins). It later adds an
                    // outer " where sys_state = 0".
                    int flag = 0; // 标志位
                    if (model.InspectionType == 0) /* 全部 */
                    {
                        // With inspection type 0 and no FEV1 condition, only the sheet table is
                        // queried, filtered by sys_state = 0, the optional conditions and the time
                        // range.
                        if (string.IsNullOrEmpty(conditionCmp) || !conditionCmp.Contains("fvc.best_fev1per"))
                        {
                            flag = 1;
                            stringBuilder.Append(inspectionSheetRepository.GetTableName());
                            stringBuilder.Append(" sheet where sheet.sys_state = 0 and ");

                            if (!string.IsNullOrEmpty(conditionCmp))
                            {
                                stringBuilder.Append("(" + conditionCmp + ")");
                                stringBuilder.Append(" and ");
                            }
                            stringBuilder.Append(conditionTime);
                        }
                        else
                        {
                            // An FEV1 condition with type 0 needs the joins, because the condition
                            // text refers to the fvc and pre aliases.
                            stringBuilder.Append(inspectionSheetRepository.GetTableName());
                            stringBuilder.Append(" sheet ");
                            // The pre table is joined only for the ratio condition, whose text is
                            // the only one containing "pre.fev1per".
                            if (conditionCmp.Contains("pre.fev1per"))
                            {
                                stringBuilder.Append(" INNER JOIN ");
                                stringBuilder.Append(predictedPfmRepository.GetTableName());
                                stringBuilder.Append(" pre ON sheet.id = pre.inspection_sheet_id and sheet.sys_state = 0 and pre.sys_state = 0 ");
                            }
                            if (conditionCmp.Contains("fvc.best_fev1per"))
                            {
                                stringBuilder.Append(" INNER JOIN ");
                                stringBuilder.Append(inspectionItemRespository.GetTableName());
                                stringBuilder.Append(" item ON sheet.id = item.inspection_sheet_id and sheet.sys_state = 0 and item.sys_state = 0 ");
                                stringBuilder.Append(" INNER JOIN ");
                                stringBuilder.Append(fvcInspectionResultRepository.GetTableName());
                                stringBuilder.Append(" fvc ON fvc.inspection_item_id = item.id and fvc.sys_state = 0 and item.sys_state = 0 ");
                            }
                            if (!string.IsNullOrEmpty(conditionCmp))
                            {
                                stringBuilder.Append(" where ");
                                stringBuilder.Append("(" + conditionCmp + ")");
                                stringBuilder.Append(" and ");
                            }
                            else
                            {
                                stringBuilder.Append(" where ");
                            }
                            stringBuilder.Append(conditionTime);
                        }
                    }
                    else
                    {
                        // A specific inspection type always joins the item table, because it
                        // filters on item.type. The joins can give several rows per sheet, and the
                        // later group by id collapses them.
                        stringBuilder.Append(inspectionSheetRepository.GetTableName());
                        stringBuilder.Append(" sheet ");
                        if (conditionCmp.Contains("pre.fev1per"))
                        {
                            stringBuilder.Append(" INNER JOIN ");
                            stringBuilder.Append(predictedPfmRepository.GetTableName());
                            stringBuilder.Append(" pre ON sheet.id = pre.inspection_sheet_id and sheet.sys_state = 0 and pre.sys_state = 0 ");
                        }
                        stringBuilder.Append(" INNER JOIN ");
                        stringBuilder.Append(inspectionItemRespository.GetTableName());
                        stringBuilder.Append(" item ON sheet.id = item.inspection_sheet_id and sheet.sys_state = 0 and item.sys_state = 0 ");
                        if (conditionCmp.Contains("fvc.best_fev1per"))
                        {
                            stringBuilder.Append(" INNER JOIN ");
                            stringBuilder.Append(fvcInspectionResultRepository.GetTableName());
                            stringBuilder.Append(" fvc ON fvc.inspection_item_id = item.id and fvc.sys_state = 0 and item.sys_state = 0 ");
                        }
                        if (!string.IsNullOrEmpty(conditionCmp))
                        {
                            stringBuilder.Append(" where ");
                            stringBuilder.Append("(" + conditionCmp + ")");
                            stringBuilder.Append(" and ");
                        }
                        else
                        {
                            stringBuilder.Append(" where ");
                        }
                        stringBuilder.Append(conditionTime);
                        stringBuilder.Append(" and ");
                        // model.InspectionType is appended as a number and compared with the
                        // item's type column.
                        stringBuilder.Append(" item.type = ");
                        stringBuilder.Append(model.InspectionType);
                    }

                    // InspectionStatus 1 keeps sheets whose sheet_status is not 0 (uploaded). 2
                    // keeps sheet_status 0 (not uploaded). Any other value adds no filter.
                    if (model.InspectionStatus != 0)
                    {
                        switch (model.InspectionStatus)
                        {
                            case 1:/* 已上传 */
                                stringBuilder.Append(" and sheet.sheet_status != 0 ");
                                break;
                            case 2:/* 未上传 */
                                stringBuilder.Append(" and sheet.sheet_status = 0 ");
                                break;
                            default:
                                break;
                        }
                    }
                    // tempBuilder takes a copy of the query text as it stands, before ordering and
                    // grouping. It becomes the base of the not-uploaded count, which applies its
                    // own outer WHERE sheet_status = 0.
                    StringBuilder tempBuilder = new StringBuilder();
                    tempBuilder.Append(stringBuilder);
                    // LastValid groups the inner rows by patient_id, so each patient contributes
                    // one row. The outer result is then ordered by inspection_time descending.
                    if (model.LastValid)
                    {
                        stringBuilder.Append(" ORDER BY sheet.inspection_time, sheet.patient_id DESC)temp ");
                        if (flag == 1)
                        {
                            stringBuilder.Append(" where sys_state = 0 ");
                        }
                        stringBuilder.Append(" group by patient_id order by inspection_time desc ");
                        // The not-uploaded count text becomes "select count(*) from (select * from
                        // (inner ...)temp group by patient_id) WHERE sheet_status = 0 and
                        // sys_state = 0" once the suffix below is added, so it counts the grouped
                        // rows that are not uploaded.
                        tempBuilder.Append(" ORDER BY sheet.inspection_time, sheet.patient_id DESC)temp group by patient_id) WHERE sheet_status = 0 ");
                        // The total count wraps the finished grouped query in "select count(*)
                        // from ( ... )". It is built before the limit is appended, so it counts
                        // all matches, not one page.
                        totalCountSql.Append(stringBuilder);
                        totalCountSql.Append(")");

                        notUploadedCountSql.Append(tempBuilder.ToString() + " and sys_state = 0");
                    }
                    else
                    {
                        // Without LastValid, rows are grouped by sheet id, so a sheet repeated by
                        // the item or fvc joins is listed once.
                        if (stringBuilder.ToString().Contains(inspectionSheetRepository.GetTableName()))
                        {
                            stringBuilder.Append(" ORDER BY sheet.inspection_time DESC)temp ");
                            if (flag == 1)
                            {
                                stringBuilder.Append(" where sys_state = 0 ");
                            }
                            stringBuilder.Append(" group by id order by inspection_time desc ");
                            tempBuilder.Append(" ORDER BY sheet.inspection_time DESC)temp group by id) WHERE sheet_status = 0 ");
                        }
                        else
                        {
                            stringBuilder.Append(")temp");
                            if (flag == 1)
                            {
                                stringBuilder.Append(" where sys_state = 0 ");
                            }
                            stringBuilder.Append(" group by id order by inspection_time desc ");
                            tempBuilder.Append(") temp group by id) WHERE sheet_status = 0 ");
                        }

                        totalCountSql.Append(stringBuilder);
                        totalCountSql.Append(")");

                        notUploadedCountSql.Append(tempBuilder.ToString() + " and sys_state = 0");
                    }


                    // Paging applies only to the row query. For page 3 and size 20 the offset is
                    // 2, giving " limit 40,20".
                    stringBuilder.Append(" limit ");
                    stringBuilder.Append(offset * rows);
                    stringBuilder.Append(",");
                    stringBuilder.Append(rows);
                    stringBuilder.Append(";");
                    List<InspectionSheet> sheetList = inspectionSheetRepository.GetByOriginalSql(stringBuilder.ToString());
                    // Rows go to _importSheetList when "all" is present, and to
                    // _allPatientInvestionRecordList otherwise. SheetListToAPISheetList also uses
                    // the "all" key to choose how each sheet is converted.
                    if (parames.Keys.Contains("all"))
                    {
                        _importSheetList = SheetListToAPISheetList(sheetList, parames);
                    }
                    else
                    {
                        _allPatientInvestionRecordList = SheetListToAPISheetList(sheetList, parames);
                    }

                    // Both counts run after the row query and overwrite the shared fields that
                    // GetAllPatientInspectionSheetsTotalCount and TotalPage read.
                    _allPatientTotalCount = (int)inspectionSheetRepository.CountByOriginalSql(totalCountSql.ToString());
                    _allPatientNoReportTotalCount = (int)inspectionSheetRepository.CountByOriginalSql(notUploadedCountSql.ToString());
                    // The callback always passes _allPatientInvestionRecordList. When "all" was
                    // given, that list is the empty one made at the start, and the import rows
                    // must be read through GetAllPatientInspectionSheets.
                    serverCallBack.CallBackCorrect(_allPatientInvestionRecordList, parames);
                }
                catch (Exception ex)
                {
                    // Any failure while building or running the queries is written to the log and
                    // reported as a system error. The shared lists keep whatever had been assigned
                    // before the failure.
                    ToolManager.WriteLog(ex.Message);
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
            });
            // The lock covers only task.Start. The task body runs on the thread pool after the
            // lock is released, so two searches can still run at the same time and write the same
            // fields.
            lock (_obj)
            {
                task.Start();
            }
        }
        /// <summary>
        /// Converts fetched sheets to API models in input order. Either branch drops a sheet whose
        /// model has no inspection items, and each kept model gets its SheetBasicInfo copied into
        /// an API model.
        /// </summary>
        private List<InspectionSheetAPIModel> SheetListToAPISheetList(List<InspectionSheet> sheetList, Dictionary<String, object> parames)
        {
            ISheetBasicInfoRepository sheetBasicInfoRepository = RepositoryContainer.GetRepository<ISheetBasicInfoRepository>();
            IInspectionItemRespository itemRespository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
            List<InspectionSheetAPIModel> list = new List<InspectionSheetAPIModel>();
            for (int ii = 0; ii < sheetList.Count; ii++)
            {
                InspectionSheet sheet = sheetList[ii];
                // With "all" present, GenerateInspectionSheetAPIModel builds the model, items
                // included. A null result or an empty item list drops the sheet.
                if (parames.Keys.Contains("all"))
                {
                    InspectionSheetAPIModel apiModel = GenerateInspectionSheetAPIModel(sheet);
                    if (apiModel != null && apiModel.InspectionItemList != null && apiModel.InspectionItemList.Count > 0)
                    {
                        SheetBasicInfo info = sheetBasicInfoRepository.GetSheetBasicInfoByInspectionSheetId(apiModel.Id);
                        InspectionSheetAPIModel.SheetBasicInfoAPIModel infoAPI = new InspectionSheetAPIModel.SheetBasicInfoAPIModel();
                        ToolManager.ModelCopy<SheetBasicInfo, InspectionSheetAPIModel.SheetBasicInfoAPIModel>(info, infoAPI);

                        apiModel.SheetBasicInfo = infoAPI;
                        list.Add(apiModel);
                    }
                }
                else
                {
                    // Without "all", the model comes from InvestigationModelTransformation with no
                    // extra records. Its items are then loaded and copied one by one.
                    InspectionSheetAPIModel apiModel = InvestigationModelTransformation(sheet, null, null, null, null);

                    // Each returned object is cast to InspectionItem, so the repository must
                    // return only that type here, or the cast throws.
                    List<object> itemList = itemRespository.GetInspectionItemsByInspectionSheetId(sheet.Id.ToString());

                    List<InspectionSheetAPIModel.InspectionItemAPIModel> itemModelList = new List<InspectionSheetAPIModel.InspectionItemAPIModel>();
                    for (int jj = 0; jj < itemList.Count; jj++)
                    {
                        InspectionItem item = (InspectionItem)itemList[jj];
                        InspectionSheetAPIModel.InspectionItemAPIModel itemModel = new InspectionSheetAPIModel.InspectionItemAPIModel();
                        ToolManager.ModelCopy<InspectionItem, InspectionSheetAPIModel.InspectionItemAPIModel>(item, itemModel);
                        itemModelList.Add(itemModel);
                    }

                    // The item list is replaced rather than appended to, so any items the
                    // transformation may have set are discarded in favour of the copied ones.
                    apiModel.InspectionItemList = new List<InspectionSheetAPIModel.InspectionItemAPIModel>();
                    itemModelList.ForEach(item =>
                    {
                        apiModel.InspectionItemList.Add(item);
                    });

                    // apiModel is used before this check, so the null test does not guard those
                    // earlier lines. In practice this filters out sheets with zero items.
                    if (apiModel != null && apiModel.InspectionItemList != null && apiModel.InspectionItemList.Count > 0)
                    {
                        SheetBasicInfo info = sheetBasicInfoRepository.GetSheetBasicInfoByInspectionSheetId(apiModel.Id);
                        InspectionSheetAPIModel.SheetBasicInfoAPIModel infoAPI = new InspectionSheetAPIModel.SheetBasicInfoAPIModel();
                        ToolManager.ModelCopy<SheetBasicInfo, InspectionSheetAPIModel.SheetBasicInfoAPIModel>(info, infoAPI);

                        apiModel.SheetBasicInfo = infoAPI;

                        list.Add(apiModel);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Doubles backslashes and single quotes so the value can sit inside a quoted SQL literal.
        /// O'Brien becomes O''Brien, and a\b becomes a\\b. The callers pass non-empty text only, so
        /// null never reaches Replace here.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Maps a localized comparison label from the search form to an SQL operator, with spaces
        /// around it. An unknown label returns an empty string, so no operator is added to the
        /// condition.
        /// </summary>
        private string GetCondition(string key)
        {
            string condition = "";
            if (key == GlobalAttributes.GetString("workLedgerFormBiggerTitle")) /* 更大 */
            {
                condition += " > ";
            }
            else if (key == GlobalAttributes.GetString("workLedgerFormBiggerEqualTitle")) /* 更大或等于 */
            {
                condition += " >= ";
            }
            else if (key == GlobalAttributes.GetString("workLedgerFormSmallerTitle")) /* 更小 */
            {
                condition += " < ";
            }
            else if (key == GlobalAttributes.GetString("workLedgerFormSmallerEqualTitle")) /* 更小或等于 */
            {
                condition += " <= ";
            }
            else if (key == GlobalAttributes.GetString("workLedgerFormEqualTitle")) /* 等于 */
            {
                condition += " = ";
            }
            else if (key == GlobalAttributes.GetString("workLedgerFormNoEqualTitle")) /* 不等于 */
            {
                condition += " != ";
            }
            else if (key == GlobalAttributes.GetString("workLedgerFormContainTitle")) /* 包含 */
            {
                condition += " like ";
            }
            else if (key == GlobalAttributes.GetString("workLedgerFormNotContainTitle")) /* 不包含 */
            {
                condition += " not like ";
            }
            return condition;
        }


        /// <summary>
        /// Maps a test type to an item code: DogFat 20000, HemoglobinAnalysis 11000,
        /// OxygenInhalation 11100, PerFat 10000. Any other type also gets the 10000 default.
        /// </summary>
        private int GetTestItemCode(int type)
        {
            int testItemCode = 10000;
            if (type == (int)TestItemEnum.DogFat) /* 犬肺功能 */
            {
                testItemCode = 20000;
            }
            else if (type == (int)TestItemEnum.PerFat) /* 人肺功能 */
            {
                testItemCode = 10000;
            }
            else if (type == (int)TestItemEnum.HemoglobinAnalysis)/* 血红蛋白检测 */
            {
                testItemCode = 11000;
            }
            else if (type == (int)TestItemEnum.OxygenInhalation)/* 吸入试验 */
            {
                testItemCode = 11100;
            }
            return testItemCode;
        }
        /// <summary>
        /// 是否存在检查单基础信息
        /// </summary>
        internal void ExistInspectionSheetBaseInfo(Dictionary<String, object> parames, IServerCallback serverCallBack)
        {
            // Checks in the background whether a basic-info record with the given number type,
            // apply-sheet number and registration code already belongs to a sheet whose item mix
            // matches the requested test type. The answer is stored in _existBaseInfo and passed
            // to CallBackCorrect.
            Task task = new Task(() =>
            {
                // These reads and the int unboxing run before the try. A missing key or a non-int
                // "type" throws outside the handler, and no callback is made.
                int type = (int)parames["type"];
                string numberType = parames["RegType"].ToString();

                string applyNumber = parames["ApplySheetId"].ToString();
                string hospitalNumber = parames["RegCode"].ToString();
                object basicId = parames["id"];
                // Expected codes: PerFat 10000, DogFat 20000, HemoglobinAnalysis 11000. Every
                // other type, not only OxygenInhalation, expects 11100.
                int expectedItemCode = 0;
                if (type == (int)TestItemEnum.PerFat) /* 人肺功能 */
                {
                    expectedItemCode = 10000;
                }
                else if (type == (int)TestItemEnum.DogFat) /* 犬肺功能 */
                {
                    expectedItemCode = 20000;
                }
                else if (type == (int)TestItemEnum.HemoglobinAnalysis) /* 血红蛋白检测 */
                {
                    expectedItemCode = 11000;
                }
                else /* 吸入试验 */
                {
                    expectedItemCode = 11100;
                }
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                ISheetBasicInfoRepository sheetBasicInfoRepository = RepositoryContainer.GetRepository<ISheetBasicInfoRepository>();
                IInspectionItemRespository inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                try
                {
                    if (sheetBasicInfoRepository.CountByNumberTypeAndApplySheetNumberAndHospitalNumber(numberType, applyNumber, hospitalNumber) > 0)
                    {
                        SheetBasicInfo info = sheetBasicInfoRepository.GetSheetBasicInfoByNumberTypeAndApplySheetNumberAndHospitalNumber(numberType, applyNumber, hospitalNumber);
                        // If the record found has the id passed in as "id", it is the same record,
                        // and the result is false.
                        if (basicId != null && info.Id.ToString() == basicId.ToString())
                        {
                            _existBaseInfo = false;
                            serverCallBack.CallBackCorrect(_existBaseInfo, parames);
                            return;
                        }

                        // The sheet is looked up through the record's InspectionSheetId. A record
                        // pointing to a missing sheet counts as not existing.
                        InspectionSheet inspectionSheet = inspectionSheetRepository.GetInspectionSheetById(info.InspectionSheetId.ToString());
                        if (inspectionSheet == null)
                        {
                            _existBaseInfo = false;
                            serverCallBack.CallBackCorrect(_existBaseInfo, parames);
                        }
                        else
                        {
                            //拿到检查单的itemList，然后循环判断flag = 10000+20000+1000+100  特别注意
                            List<Object> itemList = inspectionItemRepository.GetInspectionItemsByInspectionSheetId(inspectionSheet.Id.ToString());
                            // Each item type adds a fixed amount. PerFat plus HemoglobinAnalysis
                            // gives 11000, and PerFat, HemoglobinAnalysis and OxygenInhalation
                            // together give 11100. Two PerFat items give 20000, the same value as
                            // the DogFat code.
                            int flag = 0;
                            for (int ii = 0; ii < itemList.Count; ii++)
                            {
                                InspectionItem item = (InspectionItem)itemList[ii];
                                if (item.Type == (int)TestItemEnum.PerFat)
                                {
                                    flag += 10000;
                                }
                                else if (item.Type == (int)TestItemEnum.DogFat)
                                {
                                    flag += 20000;
                                    // A DogFat item ends the loop. DogFat as the first item leaves
                                    // 20000, while PerFat followed by DogFat leaves 30000.
                                    break;
                                }
                                else if (item.Type == (int)TestItemEnum.HemoglobinAnalysis)
                                {
                                    flag += 1000;
                                }
                                else if (item.Type == (int)TestItemEnum.OxygenInhalation)
                                {
                                    flag += 100;
                                }
                            }
                            // Only an exact sum match reports true. For example, a sheet with
                            // PerFat and OxygenInhalation sums to 10100, which matches no expected
                            // code.
                            if (flag == expectedItemCode)
                            {
                                _existBaseInfo = true;
                                serverCallBack.CallBackCorrect(_existBaseInfo, parames);
                            }
                            else
                            {
                                _existBaseInfo = false;
                                serverCallBack.CallBackCorrect(_existBaseInfo, parames);
                            }
                        }

                    }
                    else
                    {
                        _existBaseInfo = false;
                        serverCallBack.CallBackCorrect(_existBaseInfo, parames);
                    }

                }
                catch (Exception ex)
                {
                    // On any failure the flag is set to false, the message goes to the console,
                    // and a system error is reported.
                    _existBaseInfo = false;
                    Console.WriteLine(ex.Message);
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
            });
            lock (_obj)
            {
                task.Start();
            }
        }

        /// <summary>
        /// Loads one page of sheets in a time range on a background task, filtered by sheet status,
        /// excluded status or upload failure. It stores the page and two counts in the shared
        /// fields, and also sets _pageSize for GetAllPatientInspectionSheetsTotalPage. Unlike the
        /// advanced search, no lock is taken around Start.
        /// </summary>
        internal void LoadAllPatientInvestigationRecords(Dictionary<String, object> parames, IServerCallback serverCallBack)
        {
            Task task = new Task(() =>
            {
                // Both lists are reset, so the list not chosen by "all" below is left empty.
                _allPatientInvestionRecordList = new List<InspectionSheetAPIModel>();
                _importSheetList = new List<InspectionSheetAPIModel>();
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                IInspectionItemRespository inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                ISheetBasicInfoRepository basicInfoRepository = RepositoryContainer.GetRepository<ISheetBasicInfoRepository>();
                string sheetStatus = "";
                string noSheetStatus = "";
                if (parames.Keys.Contains("sheetStatus"))
                {
                    sheetStatus = parames["sheetStatus"].ToString();
                }
                if (parames.Keys.Contains("noSheetStatus"))
                {
                    noSheetStatus = parames["noSheetStatus"].ToString();
                }
                // uploadFail is parsed from the value's text. Any non-null value moves the query
                // to the raw SQL path below.
                int? uploadFail = null;
                if (parames.Keys.Contains("uploadFail") && parames["uploadFail"] != null)
                {
                    uploadFail = int.Parse(parames["uploadFail"].ToString());
                }

                string starttime = parames["startTime"].ToString();
                string endtime = parames["endTime"].ToString();
                // pageNum is 1-based here, and these parses run outside the try. With pageNum 2
                // and pageSize 10, the repository offset is 10.
                int pageNum = int.Parse(parames["pageNum"].ToString()) - 1;
                _pageSize = int.Parse(parames["pageSize"].ToString());
                try
                {
                    List<InspectionSheet> sheetList = new List<InspectionSheet>();
                    // With no uploadFail, named repository queries are used. They are ordered by
                    // inspection time descending and take limit and offset.
                    if (uploadFail == null)
                    {
                        if (string.IsNullOrEmpty(noSheetStatus))
                        {
                            if (string.IsNullOrEmpty(sheetStatus))
                            {
                                inspectionSheetRepository.GetInspectionSheetsByInspectionTimeBetweenOrderByInspectionTimeDescLimitOffset(starttime, endtime, _pageSize, pageNum * _pageSize).ForEach(item =>
                                {
                                    sheetList.Add((InspectionSheet)item);
                                });
                            }
                            else
                            {
                                inspectionSheetRepository.GetInspectionSheetsBySheetStatusAndInspectionTimeBetweenOrderByInspectionTimeDescLimitOffset(sheetStatus, starttime, endtime, _pageSize, pageNum * _pageSize).ForEach(item =>
                                {
                                    sheetList.Add((InspectionSheet)item);
                                });
                            }
                        }
                        else
                        {
                            // When noSheetStatus is given, "all" must also be present and numeric.
                            // Only all == 1 applies the "status not equal" filter, and other
                            // values fall back to the plain time-range query.
                            int all = int.Parse(parames["all"].ToString());
                            if (all == 1)
                            {
                                inspectionSheetRepository.GetInspectionSheetsBySheetStatusNotAndInspectionTimeBetweenOrderByInspectionTimeDescLimitOffset(noSheetStatus, starttime, endtime, _pageSize, pageNum * _pageSize).ForEach(item =>
                                {
                                    sheetList.Add((InspectionSheet)item);
                                });
                            }
                            else
                            {
                                inspectionSheetRepository.GetInspectionSheetsByInspectionTimeBetweenOrderByInspectionTimeDescLimitOffset(starttime, endtime, _pageSize, pageNum * _pageSize).ForEach(item =>
                                {
                                    sheetList.Add((InspectionSheet)item);
                                });
                            }
                        }
                    }
                    else
                    {
                        // The raw SQL path rebuilds the same status choices as text. sheetStatus,
                        // noSheetStatus and both times go through long.Parse, so non-numeric
                        // values throw and are reported through the catch.
                        string sql = "";
                        if (string.IsNullOrEmpty(noSheetStatus))
                        {
                            if (string.IsNullOrEmpty(sheetStatus))
                            {
                                sql = "select * from " + inspectionSheetRepository.GetTableName() + " where ";
                            }
                            else
                            {
                                sql = "select * from " + inspectionSheetRepository.GetTableName() + " where sheet_status = " + long.Parse(sheetStatus) + " and ";
                            }
                        }
                        else
                        {
                            int all = int.Parse(parames["all"].ToString());
                            if (all == 1)
                            {
                                sql = "select * from " + inspectionSheetRepository.GetTableName() + " where sheet_status != " + long.Parse(noSheetStatus) + " and ";
                            }
                            else
                            {
                                sql = "select * from " + inspectionSheetRepository.GetTableName() + " where ";
                            }
                        }
                        // uploadFail 1 adds push_result 1 or 2. Other non-null values add no
                        // push_result filter.
                        if (uploadFail == 1)
                        {
                            sql += " (push_result = 1 or push_result = 2) and ";
                        }
                        // This text has no ORDER BY, unlike the named queries, so the order of the
                        // rows is left to the database. The limit takes the offset first and then
                        // the page size.
                        sql += " sys_state = 0 and inspection_time between " + long.Parse(starttime) + " and " + long.Parse(endtime) + " limit " + pageNum * _pageSize + " , " + _pageSize;
                        sheetList = inspectionSheetRepository.GetByOriginalSql(sql);

                    }

                    // Both counts cover the whole time range: sheet_status "0" for not-uploaded,
                    // and all sheets for the total. They ignore the status and upload-failure
                    // filters applied to the page itself.
                    _allPatientNoReportTotalCount = (int)inspectionSheetRepository.CountBySheetStatusAndInspectionTimeBetween("0", starttime, endtime);
                    _allPatientTotalCount = (int)inspectionSheetRepository.CountByInspectionTimeBetween(starttime, endtime);
                    if (parames.Keys.Contains("all"))
                    {
                        // Here "all" is unboxed directly to int, while it was parsed from text
                        // above. It therefore has to be a boxed int for this line to succeed.
                        _importType = (int)parames["all"];
                        _importSheetList = SheetListToAPISheetList(sheetList, parames);
                    }
                    else
                    {
                        _importType = 0;
                        _allPatientInvestionRecordList = SheetListToAPISheetList(sheetList, parames);
                    }

                    // As in the advanced search, the callback carries
                    // _allPatientInvestionRecordList even when the rows went to the import list.
                    serverCallBack.CallBackCorrect(_allPatientInvestionRecordList, parames);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
            });
            task.Start();
        }

        /// <summary>
        /// Runs synchronously on the calling thread and returns true when at least one sheet has
        /// this id.
        /// </summary>
        internal bool SyncExistInspectionSheet(string id)
        {
            IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
            long count = inspectionSheetRepository.CountById(id);
            return count > 0;
        }

        /// <summary>
        /// Same as the one-argument check, but sheets whose status equals notStatus are not
        /// counted.
        /// </summary>
        internal bool SyncExistInspectionSheet(string id, string notStatus)
        {
            IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
            long count = inspectionSheetRepository.CountByIdAndAndSheetStatusNot(id, notStatus);
            return count > 0;
        }

        /// <summary>
        /// Returns the list filled by the most recent load, chosen by _importType: 0 gives the
        /// normal list, and any other value gives the import list.
        /// </summary>
        internal List<InspectionSheetAPIModel> GetAllPatientInspectionSheets()
        {
            if (_importType == 0)
            {
                return _allPatientInvestionRecordList;
            } else
            {
                return _importSheetList;
            }
        }

        /// <summary>
        /// A status of 0 returns the not-uploaded count. Any other value returns the total count,
        /// both taken from the most recent load.
        /// </summary>
        internal int GetAllPatientInspectionSheetsTotalCount(int sheetStauts)
        {
            if (sheetStauts == 0)
            {
                return _allPatientNoReportTotalCount;
            }
            else
            {
                return _allPatientTotalCount;
            }
        }

        /// <summary>
        /// Works out the page count from the chosen count and _pageSize, which only
        /// LoadAllPatientInvestigationRecords sets here. The advanced search's "size" does not
        /// change it.
        /// </summary>
        internal int GetAllPatientInspectionSheetsTotalPage(int sheetStauts)
        {
            int count = 0;
            if (sheetStauts == 0)
            {
                count = _allPatientNoReportTotalCount;
            }
            else
            {
                count = _allPatientTotalCount;
            }
            // Uses integer ceiling division. 45 rows at size 20 gives 44/20 + 1 = 3 pages, 40
            // gives 2, and 0 gives -1/20 + 1 = 1, since C# division truncates toward zero. A
            // _pageSize of 0 throws DivideByZeroException.
            return (count - 1) / _pageSize + 1;
        }

        /// <summary>
        /// Returns the stored _referInspectionItemId without querying anything.
        /// </summary>
        internal string GetReferInspectionItemId()
        {
            return _referInspectionItemId;
        }


        /// <summary>
        /// Changes which item a sheet item refers to, on a background task. The reference row is
        /// looked up by itemId and its ReferenceItemId replaced, then the sheet is reloaded and its
        /// records regenerated before the update is saved.
        /// </summary>
        internal void EditSheetItemReference(Dictionary<String, object> parames, IServerCallback serverCallBack)
        {
            Task task = new Task(() =>
            {
                string inspectionSheetId = parames["inspectionSheetId"].ToString();
                string itemId = parames["itemId"].ToString();
                string referenceItemId = parames["referenceItemId"].ToString();
                ISheetItemReferenceRepository sheetItemReferenceRepository = RepositoryContainer.GetRepository<ISheetItemReferenceRepository>();
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();

                // There is no try/catch in this task. A missing reference row, a non-numeric
                // referenceItemId or a failing repository call faults the task, and neither
                // callback is made.
                SheetItemReference sheetItemReference = sheetItemReferenceRepository.GetSheetItemReferenceByItemId(itemId);
                sheetItemReference.ReferenceItemId = int.Parse(referenceItemId);

                InspectionSheet inspectionSheet = inspectionSheetRepository.GetInspectionSheetById(inspectionSheetId);

                // GenerateReferenceFvcAndPfmRecordList runs before UpdateSheetItemReference, so it
                // runs while the stored reference still holds the old value.
                GenerateReferenceFvcAndPfmRecordList(inspectionSheet);

                // Success means at least one row was reported updated. A count of 0 is reported as
                // a system error.
                if (sheetItemReferenceRepository.UpdateSheetItemReference(sheetItemReference) > 0)
                {
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
            });
            task.Start();
        }
    }
}
