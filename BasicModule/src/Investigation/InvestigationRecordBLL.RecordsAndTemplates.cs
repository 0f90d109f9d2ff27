/*
 * Loads a patient's inspection sheets, spirometry reference data and text templates from the
 * repositories into shared fields of this class, where getter methods read them later. Most load
 * and edit methods run their work in a started Task: it takes repositories from
 * RepositoryContainer, converts entities into API models, and stores them in fields such as
 * _lungReportInvestionRecordList, investionRecordList, investigationRecordAPIModel, _referenceFvc,
 * _referenceBeforePfmRecordList and _templateList. It then reports through IServerCallback. The
 * Get methods return those fields, some only for a matching patient id, so callers should read
 * them after the callback; task code writes the fields without locking. Template edits change the
 * repository first and then patch the _templateList cache filled by LoadTemplate.
 */
using BasicModule.Investigation.Model;
using DataSync.Repository;
using Model;
using Model.IRepository;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tool;
using Utils;

namespace BasicModule.Investigation
{
    public partial class InvestigationRecordBLL
    {
        #region 肺功能报告相关接口
        /// <summary>
        /// Builds the lung report list: the patient's sheets with status 1 that contain an FVC
        /// item, newest first. When parames has an inspectionSheetId whose items have raw PFM
        /// records, only sheets whose FVC item has the same DeviceType as the first such item are
        /// kept. The method reports ERRCODE_OK with no data, and callers read the list through
        /// GetLungReoportInvestionRecordList. Any exception inside the task, including a failed
        /// parse or cast, is reported as ERRCODE_SYS_ERROR.
        /// </summary>
        internal void LoadLungReportInvestigationRecords(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            // The lung report list keeps its own patient id, so loading another feature for another
            // patient does not hand this list to that patient. It is set before the task starts, so
            // GetLungReoportInvestionRecordList already matches the new patient while the list is
            // still being built and may return a partial list.
            _lungReportPatientId = _patientId = parames["patientId"].ToString();
            // The task is created cold and started at the end, so the method returns at once and
            // the callback comes from the task.
            Task task = new Task(() =>
            {
                // A fresh list replaces the previous one before any query, so the getter sees an
                // empty list from the start of this load rather than the earlier patient's
                // entries.
                _lungReportInvestionRecordList = new List<InspectionSheetAPIModel>();
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                IInspectionItemRespository inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                ISheetItemReferenceRepository sheetItemReferenceRepository = RepositoryContainer.GetRepository<ISheetItemReferenceRepository>();
                IRawPfmRecordRepository rawPfmRecordRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
                string inspectionSheetId = "";
                if (parames.Keys.Contains("inspectionSheetId"))
                {
                    inspectionSheetId = parames["inspectionSheetId"].ToString();
                }
                try
                {
                    List<object> inspectionSheetList = inspectionSheetRepository.GetInspectionSheetsByPatientIdAndSheetStatus(_patientId, 1);
                    // Cleared on every load, so a reference item id from an earlier call does not
                    // survive when this call has no inspectionSheetId or no reference FVC item.
                    _referInspectionItemId = null;
                    InspectionItem fvcInspectionItem;
                    if (!string.IsNullOrEmpty(inspectionSheetId))
                    {
                        fvcInspectionItem = SyncLoadReferenceFvcInspectionItem(inspectionSheetId);
                        if (fvcInspectionItem != null)
                        {
                            _referInspectionItemId = fvcInspectionItem.Id.ToString();
                        }
                    }
                    if (inspectionSheetList != null)
                    {
                        bool onlyEqualDeviceType = false;
                        int referenceDeviceType = 0;
                        // Only the first reference item that has at least one raw PFM record turns
                        // the device filter on; if none has any, all devices stay allowed.
                        // Example: reference items A (0 records) and B (DeviceType 2, 3 records)
                        // give onlyEqualDeviceType true and referenceDeviceType 2.
                        if (!string.IsNullOrEmpty(inspectionSheetId) && inspectionItemRepository.GetInspectionItemsByInspectionSheetId(inspectionSheetId).Count > 0)
                        {
                            List<object> referenceList = inspectionItemRepository.GetInspectionItemsByInspectionSheetId(inspectionSheetId);
                            foreach (InspectionItem item in referenceList)
                            {
                                if (rawPfmRecordRepository.CountByItemId(item.Id.ToString()) > 0)
                                {
                                    onlyEqualDeviceType = true;
                                    referenceDeviceType = item.DeviceType;
                                    break;
                                }
                            }
                        }

                        InspectionSheetAPIModel sheetModel;
                        foreach (InspectionSheet sheet in inspectionSheetList)
                        {
                            List<object> itemList = inspectionItemRepository.GetInspectionItemsByInspectionSheetId(sheet.Id.ToString());
                            if (itemList == null || itemList.Count == 0)
                            {
                                continue;
                            }
                            InspectionItem fvcItem = null;
                            // Only the first FVC item of a sheet decides its device type; later
                            // FVC items on the same sheet are not checked.
                            foreach (InspectionItem item in itemList)
                            {
                                if (item.Type == (int)StateUtils.InspectionTypeEnum.FVC)
                                {
                                    fvcItem = item;
                                    break;
                                }
                            }
                            if (fvcItem == null)
                            {
                                continue;
                            }
                            // With the filter on, a sheet whose FVC item has DeviceType 1 is
                            // skipped when the reference is 2. Sheets without an FVC item were
                            // already skipped above.
                            if (onlyEqualDeviceType && fvcItem.DeviceType != referenceDeviceType)
                            {
                                continue;
                            }
                            sheetModel = GenerateInspectionSheetAPIModel(sheet);
                            // GenerateInspectionSheetAPIModel may return null, and such sheets are
                            // left out rather than added as null entries.
                            if (sheetModel != null)
                            {
                                _lungReportInvestionRecordList.Add(sheetModel);
                            }
                        }
                    }
                    // 不可以使用inspectionSheet.InspectionTime排序，因为没有赋值
                    _lungReportInvestionRecordList.Sort(delegate (InspectionSheetAPIModel item1, InspectionSheetAPIModel item2)
                    {
                        // Negating CompareTo gives descending order. For times 100 and 200,
                        // 100.CompareTo(200) is -1, which is negated to 1, so the item with 200
                        // comes first. InspectionTime must hold an integer string; otherwise
                        // long.Parse throws and the catch reports ERRCODE_SYS_ERROR with the list
                        // filled but unsorted.
                        return -long.Parse(item1.InspectionTime).CompareTo(long.Parse(item2.InspectionTime));
                    });

                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);

                }
                catch (Exception tr)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
            });
            task.Start();
        }

        /// <summary>
        /// Returns the cached list only for the patient it was loaded for, and null for any other
        /// patient id.
        /// </summary>
        internal List<InspectionSheetAPIModel> GetLungReoportInvestionRecordList(string patientId)
        {
            if (_lungReportPatientId == patientId)
            {
                return _lungReportInvestionRecordList;
            }
            return null;
        }
        #endregion

        #region  检查记录相关接口

        /// <summary>
        /// Loads one sheet by inspectionSheetId and returns its API model through CallBackCorrect.
        /// When parames["state"] parses to 1, the model from a separate
        /// GenerateInspectionSheetAPIModel call is also stored as investigationRecordAPIModel. The
        /// method also refreshes the reference FVC result and the reference PFM list for this
        /// sheet. There is no try/catch here: if any step throws, the task faults and
        /// serverCallBack is not called.
        /// </summary>
        internal void LoadInvestigationRecord(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            //如果投诉录入，需要同步加载当前的检查记录
            Task task = new Task(() =>
            {
                string inspectionSheetId = parames["inspectionSheetId"].ToString();
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                InspectionSheet inspectionSheet = inspectionSheetRepository.GetInspectionSheetById(inspectionSheetId);
                if (int.Parse(parames["state"].ToString()) == 1)
                {
                    investigationRecordAPIModel = new InspectionSheetAPIModel();
                    investigationRecordAPIModel = GenerateInspectionSheetAPIModel(inspectionSheet);
                }
                InspectionSheetAPIModel sheetModel = GenerateInspectionSheetAPIModel(inspectionSheet);
                // Runs before the callback, so _referenceFvc and the reference PFM list are ready
                // when the caller is notified.
                GenerateReferenceFvcAndPfmRecordList(inspectionSheet);
                serverCallBack.CallBackCorrect(sheetModel, null);
            });
            task.Start();
        }

        /// <summary>
        /// Refreshes only _referenceFvc and _referenceBeforePfmRecordList for the given sheet, then
        /// reports ERRCODE_OK; the values are read through GetReferenceFvcResult and
        /// GetReferenceBeforePfmRecordList. Exceptions end the task without a callback.
        /// </summary>
        internal void LoadReferenceFvc(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {

            Task task = new Task(() =>
            {
                string inspectionSheetId = parames["inspectionSheetId"].ToString();
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                InspectionSheet inspectionSheet = inspectionSheetRepository.GetInspectionSheetById(inspectionSheetId);
                GenerateReferenceFvcAndPfmRecordList(inspectionSheet);
                serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
            });
            task.Start();
        }

        /// <summary>
        /// Returns the field filled by GenerateReferenceFvcAndPfmRecordList; after a load without
        /// reference FVC data it is an empty model, not null.
        /// </summary>
        internal FvcPfmRecordAPIModel GetReferenceFvcResult()
        {
            return _referenceFvc;
        }

        /// <summary>
        /// Returns the shared current record whatever patient it belongs to;
        /// GetUnfinishInvestigationRecord is the variant that checks _patientId.
        /// </summary>
        internal InspectionSheetAPIModel GetInspectionSheetAPIModel()
        {
            return investigationRecordAPIModel;
        }

        /// <summary>
        /// Builds investionRecordList from the patient's sheets that have at least one item and a
        /// predicted PFM, optionally filtered by sheet status. A missing patientId is rejected
        /// synchronously with ERRCODE_PARAMETERS_ERROR before any task starts. Loading also moves
        /// qualifying sheets in APPLY state to APPROVED in the repository.
        /// </summary>
        internal void LoadInvestigationRecords(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            if (!parames.Keys.Contains("patientId"))
            {
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_PARAMETERS_ERROR.ToString(), "", null);
                return;
            }
            _patientId = parames["patientId"].ToString();
            Task task = new Task(() =>
            {
                investionRecordList = new List<InspectionSheetAPIModel>();
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                IPredictedPfmRepository predictedPfmRepository = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
                IRawPfmRecordRepository rawPfmRecordDao = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
                IRawPfmRecordExtRepository rawPfmRecordExtRepository = RepositoryContainer.GetRepository<IRawPfmRecordExtRepository>();
                IInspectionItemRespository inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                IFvcInspectionResultRepository fvcInspectionResultDao = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
                ISheetBasicInfoRepository sheetBasicInfoRepository = RepositoryContainer.GetRepository<ISheetBasicInfoRepository>();
                // notStatus holds the status for either filter: filterWay 1 means equal to it and
                // 2 means not equal. SheetStatus wins when both keys are present, and an empty
                // value falls back to all of the patient's sheets.
                String notStatus = "";
                int filterWay = -1;
                if (parames.Keys.Contains("SheetStatus"))
                {
                    notStatus = parames["SheetStatus"].ToString();
                    filterWay = 1;
                }
                else if (parames.Keys.Contains("notSheetStatus"))
                {
                    notStatus = parames["notSheetStatus"].ToString();
                    filterWay = 2;
                }
                try
                {
                    List<object> inspectionSheetList = null; 
                    if(string.IsNullOrEmpty(notStatus))
                    {
                        inspectionSheetList=inspectionSheetRepository.GetInspectionSheetsByPatientId(_patientId);
                    }
                    else if(filterWay==1)
                    {
                        // int.Parse runs inside the try, so a non-numeric status is reported as
                        // ERRCODE_SYS_ERROR.
                        inspectionSheetList = inspectionSheetRepository.GetInspectionSheetsByPatientIdAndSheetStatus(_patientId, int.Parse(notStatus));
                    }
                    else
                    {
                        inspectionSheetList = inspectionSheetRepository.GetInspectionSheetsByPatientIdAndSheetStatusNot(_patientId, int.Parse(notStatus));
                    }

                    if (inspectionSheetList != null)
                    {
                        foreach (InspectionSheet inspectionSheet in inspectionSheetList)
                        {
                            //更新检查单的状态，因为网络恢复后才能正常变更状态信息
                             object altered = ToolManager.GetPrivateMethod<InspectionSheet>(inspectionSheet, "GetAltered");
                            // The approval applies only when the sheet's GetAltered result, read
                            // through ToolManager.GetPrivateMethod, is not null and parses as
                            // false. A value whose text is not a bool makes bool.Parse throw, and
                            // the whole load then reports ERRCODE_SYS_ERROR.
                            if (altered != null && inspectionSheet.ApplyStatus == (int)global::Model.ApplySheetStatus.APPLY && !bool.Parse(altered.ToString()))
                            {
                                inspectionSheet.ApplyStatus = (int)global::Model.ApplySheetStatus.APPROVED;
                                // LocalUpdateTime is stamped with the current time before
                                // UpdateInspectionSheet, so the stored row carries the moment of
                                // this local change.
                                inspectionSheet.LocalUpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                                inspectionSheetRepository.UpdateInspectionSheet(inspectionSheet);
                            }
                            InspectionSheetAPIModel model = new InspectionSheetAPIModel();
                            List<object> itemList = inspectionItemRepository.GetInspectionItemsByInspectionSheetId(inspectionSheet.Id.ToString());
                            List<InspectionSheetAPIModel.InspectionItemAPIModel> itemAPIModels = new List<InspectionSheetAPIModel.InspectionItemAPIModel>();
                            // itemList is read without a null check. Null entries are skipped, and
                            // a sheet with no copied items is left out.
                            for (int j = 0; j < itemList.Count; j++)
                            {
                                InspectionItem item = (InspectionItem)itemList[j];
                                InspectionSheetAPIModel.InspectionItemAPIModel inspectionItemAPIModel = new InspectionSheetAPIModel.InspectionItemAPIModel();
                                if (item != null)
                                {
                                    ToolManager.ModelCopy(item, inspectionItemAPIModel);
                                    itemAPIModels.Add(inspectionItemAPIModel);
                                }
                            }
                            if (itemAPIModels.Count == 0)
                            {
                                continue;
                            }
                            PredictedPfm predicted = predictedPfmRepository.GetPredictedPfmByInspectionSheetId(inspectionSheet.Id.ToString());
                            // Sheets without a predicted PFM are left out even when they have
                            // items; the second argument of InvestigationModelTransformation is
                            // passed as null.
                            if (predicted != null)
                            {
                                SheetBasicInfo sheetBasicInfo = sheetBasicInfoRepository.GetSheetBasicInfoByInspectionSheetId(inspectionSheet.Id.ToString());
                                model = InvestigationModelTransformation(inspectionSheet, null, predicted, itemAPIModels, sheetBasicInfo);
                                investionRecordList.Add(model);
                            }
                        }
                    }
                    // ERRCODE_OK carries no data; the built list stays in investionRecordList.
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                }
                catch (Exception tr)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }

            });
            task.Start();
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. It returns the dictionary entries of the type
        /// first, sorted by OrderNum and flagged IsModify 1, followed by the stored templates of
        /// the type, sorted by Id with OrderNum forced to 1 and IsModify 0. Example: dictionary
        /// entries with OrderNum 3 and 1 and templates with Id 7 and 5 come out as OrderNum 1,
        /// OrderNum 3, Id 5, Id 7. serverCallBack may be null, as LoadTemplate passes.
        /// </summary>
        internal List<TemplateAPIModel> SyncLoadTemplates(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            List<TemplateAPIModel> templateList = new List<TemplateAPIModel>();
            String type = parames["type"].ToString();
            ITemplateRepository templateRepository = RepositoryContainer.GetRepository<ITemplateRepository>();
            ISysDictionaryRepository sysDictionaryRepository = RepositoryContainer.GetRepository<ISysDictionaryRepository>();
            List<object> templateResourceList = templateRepository.GetTemplatesByType(type);
            List<object> sysDictionaryList = sysDictionaryRepository.GetSysDictionarysByType(type);
            for (int i = 0; i < sysDictionaryList.Count; i++)
            {
                TemplateAPIModel templateAPIModel = new TemplateAPIModel();
                SysDictionary sysDictionary = (SysDictionary)sysDictionaryList[i];
                ToolManager.ModelCopy(sysDictionary, templateAPIModel);
                // IsModify marks the source: 1 for dictionary entries and 0 for stored templates.
                // DeleteTemplate relies on 0 to remove only stored templates from the cache.
                templateAPIModel.IsModify = 1;
                templateList.Add(templateAPIModel);
            }
            List<TemplateAPIModel> resourceTemplate = new List<TemplateAPIModel>();
            for (int i = 0; i < templateResourceList.Count; i++)
            {
                TemplateAPIModel templateAPIModel = new TemplateAPIModel();
                Template template = (Template)templateResourceList[i];
                ToolManager.ModelCopy(template, templateAPIModel);
                templateAPIModel.OrderNum = 1;
                templateAPIModel.IsModify = 0;
                resourceTemplate.Add(templateAPIModel);
            }
            resourceTemplate.Sort(delegate (TemplateAPIModel item1, TemplateAPIModel item2)
            {
                // Id.Value throws for a template whose Id is null.
                return item1.Id.Value.CompareTo(item2.Id.Value);
            });
            // List.Sort is not stable, so dictionary entries with equal OrderNum may come out in
            // either order.
            templateList.Sort(delegate (TemplateAPIModel item1, TemplateAPIModel item2)
            {
                return item1.OrderNum.CompareTo(item2.OrderNum);
            });
            // Appending after both sorts keeps the two groups apart, so templates never mix into
            // the dictionary order even though all their OrderNum values are 1.
            templateList.AddRange(resourceTemplate);
            if (serverCallBack != null)
            {
                serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
            }
            return templateList;
        }

        /// <summary>
        /// Fills the cache that AddTemplate, EditTemplate and DeleteTemplate patch, so it must run
        /// before them.
        /// </summary>
        internal void LoadTemplate(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            Task task = new Task(() =>
            {
                // The new list is installed before it is filled, so GetTemplateList returns an
                // empty list until the load finishes.
                _templateList = new List<TemplateAPIModel>();
                _templateList.AddRange(SyncLoadTemplates(parames, null));
                serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
            });
            // The continuation runs only when the task faults, and then sends ERRCODE_SYS_ERROR in
            // place of the success callback.
            task.ContinueWith(t => serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null), TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
        }

        /// <summary>
        /// Rejects a template whose Type and Content already exist with ERRCODE_TEMPLATE_IS_EXIST;
        /// otherwise it inserts the template and appends it to _templateList. AddTemplate's result
        /// must be above 0 to count as success. _templateList must already exist from LoadTemplate,
        /// as it is used without a null check.
        /// </summary>
        internal void AddTemplate(TemplateAPIModel model, IServerCallback serverCallBack)
        {
            Task task = new Task(() =>
            {
                ITemplateRepository templateRepository = RepositoryContainer.GetRepository<ITemplateRepository>();
                List<object> existTemplateList = templateRepository.GetTemplatesByTypeAndContent(model.Type.ToString(), model.Content);
                if (existTemplateList.Count > 0)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_TEMPLATE_IS_EXIST.ToString(), "", null);
                    return;
                }
                Template dTemplate = new Template();
                ToolManager.ModelCopy(model, dTemplate);
                int id = templateRepository.AddTemplate(dTemplate);
                if (id > 0)
                {
                    // dTemplate is copied back into model, so the cached entry holds the values of
                    // the entity that was passed to AddTemplate.
                    ToolManager.ModelCopy(dTemplate, model);
                    _templateList.Add(model);
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
            });
            task.Start();
        }
        /// <summary>
        /// Updates a template after a duplicate check that ignores the template itself. Example:
        /// editing Id 4 to content already stored under Id 4 passes, while the same content stored
        /// under Id 9 returns ERRCODE_TEMPLATE_IS_EXIST.
        /// </summary>
        internal void EditTemplate(TemplateAPIModel model, IServerCallback serverCallBack)
        {
            Task task = new Task(() =>
            {
                ITemplateRepository templateRepository = RepositoryContainer.GetRepository<ITemplateRepository>();
                Template dTemplate = new Template();
                ToolManager.ModelCopy(model, dTemplate);
                //查找是否已存在
                List<object> existTemplateList = templateRepository.GetTemplatesByTypeAndContent(model.Type.ToString(), model.Content);
                bool isExist = false;
                for (int i = 0; i < existTemplateList.Count; i++)
                {
                    Template et = (Template)existTemplateList[i];
                    if (et.Id != model.Id)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (isExist)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_TEMPLATE_IS_EXIST.ToString(), "", null);
                    return;
                }
                // A result above 0 counts as success, and only then is the cache touched.
                int id = templateRepository.UpdateTemplate(dTemplate);
                if (id > 0)
                {
                    ToolManager.ModelCopy(dTemplate, model);
                    //对本身列表数据也要修改
                    for (int i = 0; i < _templateList.Count; i++)
                    {
                        TemplateAPIModel api = _templateList[i];
                        if (api.Id == model.Id)
                        {
                            _templateList[i] = model.Clone();
                            break;
                        }
                    }

                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
            });
            task.Start();
        }

        /// <summary>
        /// Deletes the template in the repository. On a result above 0 it removes the first cached
        /// entry with the same Id and IsModify 0, so a dictionary entry that shares the Id stays in
        /// the cache.
        /// </summary>
        internal void DeleteTemplate(TemplateAPIModel model, IServerCallback serverCallBack)
        {
            Task task = new Task(() =>
            {
                ITemplateRepository templateRepository = RepositoryContainer.GetRepository<ITemplateRepository>();
                Template dTemplate = new Template();
                ToolManager.ModelCopy(model, dTemplate);
                int id = templateRepository.DeleteTemplate(dTemplate);
                if (id > 0)
                {
                    for (int i = 0; i < _templateList.Count; i++)
                    {
                        if (_templateList[i].Id == model.Id && _templateList[i].IsModify == 0)//且不是系统保存的
                        {
                            // Breaking right after Remove stops the index loop from going on over
                            // a list that has just shifted.
                            _templateList.Remove(_templateList[i]);
                            break;
                        }
                    }
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
            });
            task.Start();

        }
        /// <summary>
        /// Returns the cache object itself, so later Add, Edit and Delete changes show through it.
        /// A later LoadTemplate installs a new list that an old reference does not see.
        /// </summary>
        internal List<TemplateAPIModel> GetTemplateList()
        {
            return _templateList;
        }
        #endregion

        #region
        /// <summary>
        /// Finds the patient's newest sheet with sheet status 0 and the requested sheetType that
        /// has at least one item. It stores that sheet's model in investigationRecordAPIModel and
        /// loads its reference FVC data. The apply statuses searched depend on the role in
        /// GlobalAttributes.RoleStr. investigationRecordAPIModel becomes null when no sheet
        /// qualifies. ERRCODE_OK is reported on every path that finishes, and exceptions end the
        /// task without a callback.
        /// </summary>
        internal void LoadUnFinishInvestigationRecord(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            if (!parames.Keys.Contains("patientId"))
            {
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_PARAMETERS_ERROR.ToString(), "", null);
                return;
            }
            // _patientId and the reset PFM list are set before the task starts.
            // GetUnfinishInvestigationRecord therefore matches the new patient at once and may
            // return the previous investigationRecordAPIModel until the task replaces it.
            _patientId = parames["patientId"].ToString();
            _referenceBeforePfmRecordList = new List<FvcPfmRecordAPIModel>();
            Task task = new Task(() =>
            {
                int sheetType = int.Parse(parames["sheetType"].ToString());
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                IPredictedPfmRepository predictedPfmRepository = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
                IInspectionItemRespository inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                List<object> inverstionList=null;
                // Roles passing PfmAdminAndOperator get both query results appended, apply status
                // null and apply status 0, with no removal of duplicates. ViewAllApplyStatus roles
                // get only the null query, and all other roles get only apply status 0.
                if(ToolManager.PfmAdminAndOperator(GlobalAttributes.RoleStr))
                {
                    List<object> inverstionList1= inspectionSheetRepository.GetInspectionSheetsByPatientIdAndSheetStatusAndApplyStatusAndSheetType(_patientId,0, null,sheetType);
                    List<object> inverstionList2 = inspectionSheetRepository.GetInspectionSheetsByPatientIdAndSheetStatusAndApplyStatusAndSheetType(_patientId, 0, 0, sheetType);
                    // inverstionList stays null when both queries return empty lists, which leads
                    // to the null model branch below.
                    inverstionList1.ForEach((item)=> {
                        if(inverstionList==null)
                        {
                            inverstionList = new List<object>();
                        }
                        inverstionList.Add(item);
                    });
                    inverstionList2.ForEach((item) => {
                        if (inverstionList == null)
                        {
                            inverstionList = new List<object>();
                        }
                        inverstionList.Add(item);
                    });
                }
                else if(ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.ViewAllApplyStatus))
                {
                    inverstionList = inspectionSheetRepository.GetInspectionSheetsByPatientIdAndSheetStatusAndApplyStatusAndSheetType(_patientId, 0, null,sheetType);
                }
                else
                {
                    inverstionList = inspectionSheetRepository.GetInspectionSheetsByPatientIdAndSheetStatusAndApplyStatusAndSheetType(_patientId, 0, 0, sheetType);
                }
            
                if (inverstionList != null && inverstionList.Count > 0)
                {
                    //最新的检查，检查单中至少存在一个检查项
                    List<InspectionSheet> sheetList = new List<InspectionSheet>();
                    for (int i = 0; i < inverstionList.Count; i++)
                    {
                        InspectionSheet sheet = (InspectionSheet)inverstionList[i];
                        List<object> items = inspectionItemRepository.GetInspectionItemsByInspectionSheetId(sheet.Id.ToString());
                        if (items != null && items.Count != 0)
                        {
                            sheetList.Add(sheet);
                        }
                    }
                    // The sort is descending by InspectionTime, so sheetList[0] is the newest;
                    // sheets without items were dropped before sorting.
                    sheetList.Sort(delegate (InspectionSheet item1, InspectionSheet item2)
                    {
                        return -item1.InspectionTime.CompareTo(item2.InspectionTime);
                    });
                    // An empty sheetList sends its own callback and returns, so this path also
                    // sends exactly one callback.
                    if (sheetList.Count == 0)
                    {
                        investigationRecordAPIModel = null;
                        serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null); ;
                        return;
                    }
                    // Only the first sheet after sorting is used, and the others are ignored.
                    InspectionSheet inspectionSheet = sheetList[0];
                    investigationRecordAPIModel = GenerateInspectionSheetAPIModel(inspectionSheet);
                    GenerateReferenceFvcAndPfmRecordList(inspectionSheet);
                }
                else
                {
                    investigationRecordAPIModel = null;
                }


                serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
            });
            task.Start();
        }

        /// <summary>
        /// Resets and rebuilds a sheet's reference data. This covers the raw PFM records of its
        /// reference FVC item, each with its extension record and device model, and the best values
        /// of that item's FVC result as strings. LoadInvestigationRecord, LoadReferenceFvc and
        /// LoadUnFinishInvestigationRecord call it.
        /// </summary>
        private void GenerateReferenceFvcAndPfmRecordList(InspectionSheet sheet)
        {
            IFvcInspectionResultRepository fvcInspectionResultDao = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
            ISheetItemReferenceRepository sheetItemReferenceRepository = RepositoryContainer.GetRepository<ISheetItemReferenceRepository>();
            IDeviceInfoRepository deviceInfoRepository = RepositoryContainer.GetRepository<IDeviceInfoRepository>();
            IRawPfmRecordRepository rawPfmDao = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
            IRawPfmRecordExtRepository rawPfmExtDao = RepositoryContainer.GetRepository<IRawPfmRecordExtRepository>();
            IInspectionItemRespository itemPfmRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
            // Both are reset first, so they stay empty when the sheet has no reference FVC item or
            // result, instead of showing the previous sheet's values.
            _referenceBeforePfmRecordList = new List<FvcPfmRecordAPIModel>();
            _referenceFvc = new FvcPfmRecordAPIModel();
            // 获取复测参考FVC结果并转换model
            InspectionItem fvcInspectionItem = SyncLoadReferenceFvcInspectionItem(sheet.Id.ToString());
            if (fvcInspectionItem != null)
            {
                string itemId = fvcInspectionItem.Id.ToString();//获取FVC检查的id

                // 先获取本次FVC的参考记录
                // 获取参考记录集合，用于显示原始记录基本信息
                List<object> referenceSelectedList = rawPfmDao.GetRawPfmRecordsByItemId(itemId);
                for (int j = 0; j < referenceSelectedList.Count; j++)
                {
                    RawPfmRecord raw = (RawPfmRecord)referenceSelectedList[j];
                    RawPfmRecordExt rawExt = rawPfmExtDao.GetRawPfmRecordExtByRawRecordId(raw.Id.ToString());
                    FvcPfmRecordAPIModel model = RawPfmRecordToPfmRecordAPIModel(raw, rawExt);
                    DeviceInfo deviceInfo = deviceInfoRepository.GetDeviceInfoById(raw.DeviceId.ToString());
                    // deviceInfo is used without a null check, so each raw record needs a device
                    // row for its DeviceId or this line throws.
                    model.DeviceModel = deviceInfo.DeviceModel;
                    _referenceBeforePfmRecordList.Add(model);
                }

                // 参考FVC结果
                FvcInspectionResult referenceFvc = fvcInspectionResultDao.GetFvcInspectionResultByInspectionItemId(itemId);
                if (referenceFvc != null)
                {
                    // A missing best value becomes an empty string and any other value uses its
                    // ToString text; for example, BestFvc null gives Fvc "". With no FVC result at
                    // all, every field keeps its value from the new empty model.
                    _referenceFvc.Fvc = referenceFvc.BestFvc == null ? "" : referenceFvc.BestFvc.ToString();
                    _referenceFvc.Fev1 = referenceFvc.BestFev1 == null ? "" : referenceFvc.BestFev1.ToString();
                    _referenceFvc.Fev1per = referenceFvc.BestFev1per == null ? "" : referenceFvc.BestFev1per.ToString();
                    _referenceFvc.Pef = referenceFvc.BestPef == null ? "" : referenceFvc.BestPef.ToString();
                    _referenceFvc.Mmef = referenceFvc.BestMmef == null ? "" : referenceFvc.BestMmef.ToString();
                    _referenceFvc.Fef25 = referenceFvc.BestFef25 == null ? "" : referenceFvc.BestFef25.ToString();
                    _referenceFvc.Fef50 = referenceFvc.BestFef50 == null ? "" : referenceFvc.BestFef50.ToString();
                    _referenceFvc.Fef75 = referenceFvc.BestFef75 == null ? "" : referenceFvc.BestFef75.ToString();
                    _referenceFvc.FET = referenceFvc.BestFet == null ? "" : referenceFvc.BestFet.ToString();
                    _referenceFvc.Pif = referenceFvc.BestPif == null ? "" : referenceFvc.BestPif.ToString();
                    _referenceFvc.Fif50 = referenceFvc.BestFif50 == null ? "" : referenceFvc.BestFif50.ToString();
                    _referenceFvc.Fic = referenceFvc.BestFic == null ? "" : referenceFvc.BestFic.ToString();
                    _referenceFvc.VcMax = referenceFvc.BestVcMax == null ? "" : referenceFvc.BestVcMax.ToString();
                    _referenceFvc.Fev1pvcMax = referenceFvc.BestFev1pvcMax == null ? "" : referenceFvc.BestFev1pvcMax.ToString();
                    _referenceFvc.Fef50pfif50 = referenceFvc.BestFef50pfif50 == null ? "" : referenceFvc.BestFef50pfif50.ToString();
                    _referenceFvc.Fev1M30 = referenceFvc.BestFev1M30 == null ? "" : referenceFvc.BestFev1M30.ToString();
                    _referenceFvc.Vexppfvc = referenceFvc.BestVexppfvc == null ? "" : referenceFvc.BestVexppfvc.ToString();
                    _referenceFvc.Fev1pfev6 = referenceFvc.BestFev1pfev6 == null ? "" : referenceFvc.BestFev1pfev6.ToString();
                    _referenceFvc.Fev3 = referenceFvc.BestFev3 == null ? "" : referenceFvc.BestFev3.ToString();
                }
            }
        }

        /// <summary>
        /// 获取复测晚于的参考pfm
        /// </summary>
        /// <returns></returns>
        internal List<FvcPfmRecordAPIModel> GetReferenceBeforePfmRecordList()
        {
            // Holds the raw PFM records of the last sheet passed to
            // GenerateReferenceFvcAndPfmRecordList, or the empty list from
            // LoadUnFinishInvestigationRecord's reset.
            return _referenceBeforePfmRecordList;
        }

        /// <summary>
        /// Converts a PFM record model into a RawPfmRecord and links it to a device row with model
        /// "PF680" and the model's serial and version. Before conversion it sets Source 1 and
        /// RecordStatus 0 on the caller's model, so that model changes too. raw is passed by ref
        /// and replaced with the converted object.
        /// </summary>
        private void FvcDataRecordToRawPfmRecord(FvcPfmRecordAPIModel pfmRecordModel, ref RawPfmRecord raw)
        {
            IRawPfmRecordRepository rawPfmRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
            IDeviceInfoRepository deviceInfoRepository = RepositoryContainer.GetRepository<IDeviceInfoRepository>();
            pfmRecordModel.Source = 1;
            pfmRecordModel.RecordStatus = 0;
            raw = PfmRecordAPIModelToRawPfmRecord(pfmRecordModel);
            DeviceInfo device = deviceInfoRepository.GetDeviceInfoByDeviceSnAndDeviceModelAndDeviceVersion(pfmRecordModel.DeviceSn, "PF680", pfmRecordModel.DeviceVersion);
            // A missing device is inserted first. device.Id.Value then needs AddDeviceInfo to have
            // set insertDevice's Id, or .Value throws.
            if (device == null)
            {
                DeviceInfo insertDevice = new DeviceInfo();
                insertDevice.DeviceModel = "PF680";
                insertDevice.DeviceSn = pfmRecordModel.DeviceSn;
                insertDevice.DeviceVersion = pfmRecordModel.DeviceVersion;
                deviceInfoRepository.AddDeviceInfo(insertDevice);
                device = insertDevice;
            }
            raw.DeviceId = device.Id.Value;
        }
        #endregion


        /// <summary>
        /// Returns investigationRecordAPIModel only when patientId equals the shared _patientId.
        /// LoadInvestigationRecords and LoadLungReportInvestigationRecords also set _patientId, so
        /// loading either of them for another patient makes this return null for the earlier one.
        /// </summary>
        internal InspectionSheetAPIModel GetUnfinishInvestigationRecord(String patientId)
        {
            if (_patientId == patientId)
            {
                return investigationRecordAPIModel;
            }
            return null;
        }
    }
}
