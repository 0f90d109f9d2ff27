/*
 * Edits, completes, discards and deletes inspection sheets along with their items, per-item
 * results, raw measurement records and linked rows, and inserts new raw records. Most methods get
 * repositories from RepositoryContainer, copy API models into entities with ToolManager.ModelCopy,
 * and do the writes inside a newly started Task. The caller therefore gets control back before
 * IServerCallback reports ERRCODE_OK or an error code. The two Sync-prefixed methods run on the
 * caller's thread instead. Several methods share class state: the cached
 * investigationRecordAPIModel, the investionRecordList cache and _referenceInspectSheet, which
 * LoadReferenceInspectionSheet fills for GetReferenceInspectionSheet to hand out later. Discard
 * and delete both check item references before making any write.
 */
using BasicModule.Investigation.Model;
using BasicModule.Patient.Model;
using DataSync.Repository;
using Model;
using Model.IRepository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Tool;



namespace BasicModule.Investigation
{
    public partial class InvestigationRecordBLL
    {
        /// <summary>
        /// Runs synchronously on the caller's thread. It resolves an item through
        /// SyncLoadReferenceFvcInspectionItem, then loads the sheet named by that item's
        /// InspectionSheetId. The returned sheet is therefore the owner of that item, not a direct
        /// lookup of the given id. Returns null when no item comes back, and then the sheet
        /// repository is never queried.
        /// </summary>
        internal InspectionSheet SyncLoadReferenceInspectionSheet(string inspectSheetId)
        {
            IInspectionItemRespository iInspectionItemRespository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
            IInspectionSheetRepository iInspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
            InspectionItem inspectionItem = SyncLoadReferenceFvcInspectionItem(inspectSheetId);
            if (inspectionItem == null)
            {
                return null;
            }
            // InspectionSheetId is turned into a string because the sheet repository looks sheets
            // up by string id.
            InspectionSheet inspectionSheet = iInspectionSheetRepository.GetInspectionSheetById(inspectionItem.InspectionSheetId.ToString());
            return inspectionSheet;
        }

        /// <summary>
        /// Saves the sheet's basic info on a background task and reports through the callback, so
        /// the method returns at once. A model without an Id is inserted; one with an Id updates
        /// the existing row. A repository count above zero counts as success. Only then does the
        /// cached investigationRecordAPIModel take the new model, so a failed write leaves the
        /// cache as it was.
        /// </summary>
        internal void EditSheetBaseInfo(InspectionSheetAPIModel.SheetBasicInfoAPIModel model, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                SheetBasicInfo sheetBasicInfo = new SheetBasicInfo();
                // The API model is copied into a fresh entity, and only that entity goes to the
                // repository.
                ToolManager.ModelCopy<InspectionSheetAPIModel.SheetBasicInfoAPIModel, SheetBasicInfo>(model, sheetBasicInfo);
                ISheetBasicInfoRepository iRepository = RepositoryContainer.GetRepository<ISheetBasicInfoRepository>();
                if (!model.Id.HasValue)
                {
                    if (iRepository.AddSheetBasicInfo(sheetBasicInfo) > 0)
                    {
                        // The cache holds the caller's API model itself, not the entity. Any Id
                        // the repository assigns to the entity is not copied back to model here.
                        investigationRecordAPIModel.SheetBasicInfo = model;
                        serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK);
                    }
                    else
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                    }
                }
                else
                {
                    if (iRepository.UpdateSheetBasicInfo(sheetBasicInfo) > 0)
                    {
                        investigationRecordAPIModel.SheetBasicInfo = model;
                        serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK);
                    }
                    else
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                    }
                }
            });
            t.Start();
        }

        /// <summary>
        /// Updates a predicted-values row from the API model on a background task. There is no
        /// insert path: an update count of zero or less is reported as ERRCODE_SYS_ERROR. Unlike
        /// EditSheetBaseInfo, no cached model is touched on success.
        /// </summary>
        internal void EditPredicatedPfm(PredictedPfmAPIModel model,IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                IPredictedPfmRepository iRepository = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
                PredictedPfm predictedPfm = new PredictedPfm();
                ToolManager.ModelCopy<PredictedPfmAPIModel, PredictedPfm>(model, predictedPfm);
                if (iRepository.UpdatePredictedPfm(predictedPfm) > 0)
                {
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK);
                }
                else {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                }
            });
            t.Start();
        }

        /// <summary>
        /// Uses the same update-only pattern as EditPredicatedPfm, applied to an FVC result row. A
        /// count above zero means success, and no cached state changes.
        /// </summary>
        internal void EditFvcInspectionResult(InspectionSheetAPIModel.FvcInspectionResultAPIModel result, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                IFvcInspectionResultRepository itemResultRespository = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
                FvcInspectionResult itemResult = new FvcInspectionResult();
                ToolManager.ModelCopy<InspectionSheetAPIModel.FvcInspectionResultAPIModel, FvcInspectionResult>(result, itemResult);
                if (itemResultRespository.UpdateFvcInspectionResult(itemResult) > 0)
                {
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK);
                }
                else {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                }
            });
            t.Start();
        }

        /// <summary>
        /// Updates an inspection item on a background task, first stamping it with the current
        /// account as the updater.
        /// </summary>
        internal void EditInspectionItem(InspectionSheetAPIModel.InspectionItemAPIModel item,IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                IInspectionItemRespository inspectionItemRespository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                // UpdateId is written into the caller's own item object before ModelCopy, which is
                // why the entity receives it. int.Parse throws on a non-numeric
                // GlobalAttributes.AccounrId, and inside the task that ends the work with no
                // callback.
                item.UpdateId = int.Parse(GlobalAttributes.AccounrId);
                InspectionItem inspectionItem = new InspectionItem();
                ToolManager.ModelCopy<InspectionSheetAPIModel.InspectionItemAPIModel, InspectionItem>(item, inspectionItem);

                if (inspectionItemRespository.UpdateInspectionItem(inspectionItem) > 0)
                {
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK);
                }
                else {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                }
            });
            t.Start();
        }

        /// <summary>
        /// Completes a sheet on a background task in five steps: derive SheetStatus from the
        /// selected raw records, stamp report time and doctor, insert one result row per item,
        /// realign selected FVC raw records with the best VC maximum, then update the sheet row.
        /// The sheet update comes last. An early return on a failed result insert leaves the sheet
        /// row unchanged, while results already inserted for earlier items remain.
        /// </summary>
        internal void AddInvestigationRecord(InspectionSheetAPIModel record, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                IInspectionSheetRepository iInspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                IRawPfmRecordRepository iFvcRawPfmRecordRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
                IVcRawPfmRecordRepository iVcRawPfmRecordRepository = RepositoryContainer.GetRepository<IVcRawPfmRecordRepository>();
                IMvvRawPfmRecordRepository iMvvRawPfmRecordRepository = RepositoryContainer.GetRepository<IMvvRawPfmRecordRepository>();
                IFvcInspectionResultRepository iFvcInspectionResultRepository = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
                IMvvInspectionResultRepository iMvvInspectionResultRepository = RepositoryContainer.GetRepository<IMvvInspectionResultRepository>();
                IVcInspectionResultRepository iVcInspectionResultRepository = RepositoryContainer.GetRepository<IVcInspectionResultRepository>();
                // fvcRecordList is kept because it is read again after the result inserts, when
                // VcMax is realigned.
                List<object> fvcRecordList = iFvcRawPfmRecordRepository.GetRawPfmRecordsByInspectionSheetId(record.Id.ToString());
                // Status 2 is the default. Any check below that finds a qualifying selected record
                // sets it to 1, and later checks are then skipped.
                record.SheetStatus = 2;
                if (fvcRecordList != null && fvcRecordList.Count > 0)
                {
                    for (int i = 0; i < fvcRecordList.Count; i++)
                    {
                        RawPfmRecord rawRecord = (RawPfmRecord)fvcRecordList[i];
                        // Only selected records (IsSelect == 1) count. For sheet type 1, any
                        // selected FVC record is enough. For type 2, the selected record must also
                        // have RecordStatus 1. Other sheet types never get status 1 from FVC
                        // records. Example: a type-2 sheet whose one selected FVC record has
                        // RecordStatus 0, with no selected MVV or VC record, keeps status 2.
                        if (rawRecord.IsSelect == 1)
                        {
                            if (record.SheetType == 1)//预计值
                            {
                                record.SheetStatus = 1;
                                break;
                            }
                            else if (record.SheetType == 2)//跟踪检查
                            {
                                if (rawRecord.RecordStatus == 1)
                                {
                                    record.SheetStatus = 1;
                                    break;
                                }
                            }
                        }
                    }
                }

                // MVV records are read only when the FVC scan has not already set status 1. Here
                // any selected record sets 1, whatever the sheet type or RecordStatus.
                if (record.SheetStatus != 1)
                {
                    List<object> mvvList = iMvvRawPfmRecordRepository.GetMvvRawPfmRecordsByInspectionSheetId(record.Id.ToString());
                    if (mvvList != null)
                    {
                        for (int i = 0; i < mvvList.Count; i++)
                        {
                            MvvRawPfmRecord mvvRecord = (MvvRawPfmRecord)mvvList[i];
                            if (mvvRecord.IsSelect == 1)
                            {
                                record.SheetStatus = 1;
                                break;
                            }
                        }
                    }
                }

                // VC records follow the same rule as MVV and are read only if the status is still
                // not 1.
                if (record.SheetStatus != 1)
                {
                    List<object> vcList = iVcRawPfmRecordRepository.GetVcRawPfmRecordsByInspectionSheetId(record.Id.ToString());
                    if (vcList != null)
                    {
                        for (int i = 0; i < vcList.Count; i++)
                        {
                            VcRawPfmRecord vcRecord = (VcRawPfmRecord)vcList[i];
                            if (vcRecord.IsSelect == 1)
                            {
                                record.SheetStatus = 1;
                                break;
                            }
                        }
                    }
                }


                // ReportTime stores the timestamp as a string, while LocalUpdateTime keeps the
                // numeric value. Each comes from its own ConvertToTimeStamp call on DateTime.Now.
                record.ReportTime = ToolManager.ConvertToTimeStamp(DateTime.Now).ToString();
                record.DoctorName = GlobalAttributes.OperatorName;
                record.LocalUpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                // vcMax ends up holding BestVcMax of the last FVC or EVC item in list order,
                // because each such item overwrites it. Example: items FVC (BestVcMax 310), VC,
                // EVC (BestVcMax 290) leave vcMax at 290. With no FVC or EVC item it stays null,
                // and the raw-record realignment below is skipped.
                int? vcMax = null;
                for (int i = 0; i < record.InspectionItemList.Count; i++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel item = record.InspectionItemList[i];
                    // FVC and EVC items share the FVC result table, here and in the discard and
                    // delete paths.
                    if (item.Type == (int)StateUtils.InspectionTypeEnum.FVC || item.Type == (int)StateUtils.InspectionTypeEnum.EVC)
                    {
                        FvcInspectionResult r = new FvcInspectionResult();
                        ToolManager.ModelCopy<InspectionSheetAPIModel.FvcInspectionResultAPIModel, FvcInspectionResult>(item.FvcInspectionResult, r);
                        vcMax = r.BestVcMax;
                        // The result is tied to its item through InspectionItemId. item.Id.Value
                        // throws if an item has no Id, which ends the task without a callback.
                        r.InspectionItemId = item.Id.Value;
                        int code = iFvcInspectionResultRepository.AddFvcInspectionResult(r);
                        // A count of zero or less ends the whole method at once, before later
                        // items and before the sheet update.
                        if (code <= 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                            return;
                        }
                    }
                    else if (item.Type == (int)StateUtils.InspectionTypeEnum.MVV)
                    {
                        MvvInspectionResult r = new MvvInspectionResult();
                        ToolManager.ModelCopy<InspectionSheetAPIModel.MvvInspectionResultAPIModel, MvvInspectionResult>(item.MvvInspectionResult, r);
                        r.InspectionItemId = item.Id.Value;
                        int code = iMvvInspectionResultRepository.AddMvvInspectionResult(r);
                        if (code <= 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                            return;
                        }
                    }
                    else
                    {
                        // Every type that is not FVC, EVC or MVV is stored as a VC result here.
                        // The discard and delete paths below match VC explicitly instead.
                        VcInspectionResult r = new VcInspectionResult();
                        ToolManager.ModelCopy<InspectionSheetAPIModel.VcInspectionResultAPIModel, VcInspectionResult>(item.VcInspectionResult, r);
                        r.InspectionItemId = item.Id.Value;
                        int code = iVcInspectionResultRepository.AddVcInspectionResult(r);
                        if (code <= 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                            return;
                        }
                    }
                }
                // Selected FVC raw records whose VcMax differs from the value taken from the
                // results get the new maximum and a recomputed ratio.
                if (vcMax != null && fvcRecordList != null && fvcRecordList.Count > 0)
                {
                    foreach (RawPfmRecord r in fvcRecordList)
                    {
                        if (r.IsSelect == 1 && r.VcMax != vcMax.Value)
                        {
                            r.VcMax = vcMax.Value;
                            // Fev1pvcMax is Fev1 as a percentage of the new VcMax, rounded half
                            // away from zero. Example: Fev1 250 with VcMax 300 gives 250*100.0/300
                            // = 83.33, stored as 83. Fev1 1 with VcMax 8 gives 12.5, stored as 13.
                            r.Fev1pvcMax = (int)Math.Round(r.Fev1 * 100.0 / r.VcMax, 0, MidpointRounding.AwayFromZero);
                            iFvcRawPfmRecordRepository.UpdateRawPfmRecord(r);
                        }
                    }
                }
                // The API model, which now carries the derived status and report fields, is
                // converted to the sheet entity before the update.
                InspectionSheet inspectionSheet = InvestigationRecordAPIModelToInvestigationRecord(record);
                int sheetResult = iInspectionSheetRepository.UpdateInspectionSheet(inspectionSheet);
                if (sheetResult > 0)
                {
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK);
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                }
            });
            t.Start();

        }

        /// <summary>
        /// Loads the sheet whose id is under the key "inspectionSheetId" into
        /// _referenceInspectSheet on a background task. GetReferenceInspectionSheet returns it once
        /// the callback reports success.
        /// </summary>
        internal void LoadReferenceInspectionSheet(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                // The field is replaced by an empty model before the lookup. After a failure it
                // therefore holds that empty model, not the sheet from an earlier load.
                _referenceInspectSheet = new InspectionSheetAPIModel();
                IInspectionSheetRepository iInspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                // This key lookup sits outside the try, so a missing key ends the task without any
                // callback.
                string inspectionSheetId = parames["inspectionSheetId"].ToString();
                try
                {
                    InspectionSheet inspectionSheet = iInspectionSheetRepository.GetInspectionSheetById(inspectionSheetId);
                    _referenceInspectSheet = GenerateInspectionSheetAPIModel(inspectionSheet);
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK);
                }
                catch (Exception)
                {
                    // Any exception from the lookup or the conversion is reported as
                    // ERRCODE_SYS_ERROR, with no detail passed on.
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                }
            });
            t.Start();
        }

        /// <summary>
        /// Returns whatever the last LoadReferenceInspectionSheet left in the field. Read it only
        /// after that call's callback has reported success, because the load runs on another task
        /// and may still be running.
        /// </summary>
        internal InspectionSheetAPIModel GetReferenceInspectionSheet()
        {
            return _referenceInspectSheet;
        }

        /// <summary>
        /// Resets a completed sheet to an unreported state on a background task. It clears the
        /// report fields, writes the given predicted values, deletes each item's result row and
        /// finally updates the sheet. Items and their raw records are kept, which is what separates
        /// this from DeleteInvestigationRecord. The caller supplies the sheet id under
        /// "inspectionSheetId" and a PredictedPfm under "predicatedPfm".
        /// </summary>
        internal void DiscardInvestigationRecord(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                IInspectionSheetRepository iInspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                IInspectionItemRespository iInspectionItemRespository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                IFvcInspectionResultRepository iFvcInspectionResultRepository = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
                IMvvInspectionResultRepository iMvvInspectionResultRepository = RepositoryContainer.GetRepository<IMvvInspectionResultRepository>();
                IVcInspectionResultRepository iVcInspectionResultRepository = RepositoryContainer.GetRepository<IVcInspectionResultRepository>();
                ISheetItemReferenceRepository iSheetItemReferenceRepository = RepositoryContainer.GetRepository<ISheetItemReferenceRepository>();
                IPredictedPfmRepository iPredictedPfmRepository = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
                string inspectionSheetId = parames["inspectionSheetId"].ToString();
                // The as cast yields null if the entry holds some other type.
                PredictedPfm predictedPfm = parames["predicatedPfm"] as PredictedPfm;
                InspectionSheet sheet = iInspectionSheetRepository.GetInspectionSheetById(inspectionSheetId);
                List<object> items = iInspectionItemRespository.GetInspectionItemsByInspectionSheetId(inspectionSheetId);
                // The reference check runs before any write. A refused discard leaves every row
                // untouched and is reported as ERRCODE_ITEM_HAS_REFERENCE, not as a system error.
                if (items.Count > 0)
                {
                    for (int i = 0; i < items.Count; i++)//遍历查看检查项是否存在下级
                    {
                        InspectionItem item = (InspectionItem)items[i];
                        if (iSheetItemReferenceRepository.CountByReferenceItemId(item.Id.ToString()) > 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_ITEM_HAS_REFERENCE.ToString(), "");
                            return;
                        }

                    }
                }
                // These resets change only the loaded entity. They reach the database in the final
                // UpdateInspectionSheet, so any return before that leaves the stored sheet as it
                // was.
                sheet.ReportTime = null;
                sheet.DoctorName = "";
                sheet.SheetStatus = 0;
                sheet.LocalUpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                sheet.PositiveTest = null;
                sheet.ReferenceAdvice = "";

                // The predicted values are written before any result is deleted, so returning here
                // leaves all results in place.
                if (iPredictedPfmRepository.UpdatePredictedPfm(predictedPfm) < 0) {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                    return;
                }

                // Each item's result row is looked up by item id in its type's table and deleted.
                // Items whose type is not FVC, EVC, MVV or VC are left alone.
                for (int i = 0; i < items.Count; i++)
                {
                    InspectionItem item = (InspectionItem)items[i];

                    if (item.Type == (int)StateUtils.InspectionTypeEnum.FVC || item.Type == (int)StateUtils.InspectionTypeEnum.EVC)
                    {
                        FvcInspectionResult result = iFvcInspectionResultRepository.GetFvcInspectionResultByInspectionItemId(item.Id.ToString());
                        if (result != null)
                        {
                            iFvcInspectionResultRepository.DeleteFvcInspectionResult(result);
                        }
                        else {
                            continue;
                        }
                    }
                    else if (item.Type == (int)StateUtils.InspectionTypeEnum.MVV)
                    {
                        MvvInspectionResult result = iMvvInspectionResultRepository.GetMvvInspectionResultByInspectionItemId(item.Id.ToString());
                        if (result != null)
                        {
                            iMvvInspectionResultRepository.DeleteMvvInspectionResult(result);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (item.Type == (int)StateUtils.InspectionTypeEnum.VC)
                    {
                        VcInspectionResult result = iVcInspectionResultRepository.GetVcInspectionResultByInspectionItemId(item.Id.ToString());
                        if (result != null)
                        {
                            iVcInspectionResultRepository.DeleteVcInspectionResult(result);
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                // The cached record model is reset to match the discarded sheet. The ModelCopy
                // into its PredictedPfmRecord runs only when the model exists.
                if (investigationRecordAPIModel != null)
                {
                    investigationRecordAPIModel.ReportTime = null;
                    investigationRecordAPIModel.DoctorName ="";
                    investigationRecordAPIModel.SheetStatus = 0;
                    ToolManager.ModelCopy<PredictedPfm, PredictedPfmAPIModel>(predictedPfm,investigationRecordAPIModel.PredictedPfmRecord);
                }
                // The sheet row is saved last, and its update count alone decides which callback
                // is sent.
                if (iInspectionSheetRepository.UpdateInspectionSheet(sheet) > 0)
                {
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK);
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                }
            });
            t.Start();
        }

        /// <summary>
        /// Removes a sheet and what hangs off it, on a background task. The order is: cached list
        /// entry, sheet row, item self-references, basic info, then per item its raw records,
        /// result and item row, then predicted values and patient inquiry. The method ends with
        /// ERRCODE_SYS_ERROR if the sheet delete fails, if the reference and basic-info stage
        /// leaves its flag false, or if the predicted-values row is missing or its delete fails.
        /// </summary>
        internal void DeleteInvestigationRecord(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                IInspectionSheetRepository iInspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                IInspectionItemRespository iInspectionItemRespository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                IFvcInspectionResultRepository iFvcInspectionResultRepository = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
                IPredictedPfmRepository iPredictedPfmRepository = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
                IPatientInquireRepository iPatientInquireRepository = RepositoryContainer.GetRepository<IPatientInquireRepository>();
                ISheetItemReferenceRepository iSheetItemReferenceRepository = RepositoryContainer.GetRepository<ISheetItemReferenceRepository>();
                IRawPfmRecordExtRepository iRawPfmRecordExtRepository = RepositoryContainer.GetRepository<IRawPfmRecordExtRepository>();
                IRawPfmRecordRepository iRawPfmRecordRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
                ISheetBasicInfoRepository iSheetBasicInfoRepository = RepositoryContainer.GetRepository<ISheetBasicInfoRepository>();
                IMvvInspectionResultRepository iMvvInspectionResultRepository = RepositoryContainer.GetRepository<IMvvInspectionResultRepository>();
                IVcInspectionResultRepository iVcInspectionResultRepository = RepositoryContainer.GetRepository<IVcInspectionResultRepository>();
                IMvvRawPfmRecordRepository iMvvRawPfmRecordRepository = RepositoryContainer.GetRepository<IMvvRawPfmRecordRepository>();
                IVcRawPfmRecordRepository iVcRawPfmRecordRepository = RepositoryContainer.GetRepository<IVcRawPfmRecordRepository>();
                string inspectionSheetId = parames["inspectionSheetId"].ToString();
                InspectionSheet sheet = iInspectionSheetRepository.GetInspectionSheetById(inspectionSheetId);
                List<object> items = iInspectionItemRespository.GetInspectionItemsByInspectionSheetId(inspectionSheetId);
                // As in DiscardInvestigationRecord, any item counted by CountByReferenceItemId
                // stops the delete before anything is changed, including the cached list.
                if (items.Count > 0)
                {
                    for (int i = 0; i < items.Count; i++)//遍历查看检查项是否存在下级
                    {
                        InspectionItem item = (InspectionItem)items[i];
                        if (iSheetItemReferenceRepository.CountByReferenceItemId(item.Id.ToString()) > 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_ITEM_HAS_REFERENCE.ToString(), "");
                            return;
                        }

                    }
                }

                if (investionRecordList != null)
                {
                    // The cached list is matched by string Id, and only the first match is
                    // removed. This happens before the sheet row is deleted.
                    List<BasicModule.Investigation.Model.InspectionSheetAPIModel> recordList = investionRecordList.Where(item => item.Id == inspectionSheetId).ToList();
                    if (recordList.Count != 0)
                    {
                        InspectionSheetAPIModel record = recordList[0];
                        investionRecordList.Remove(record);
                    }
                }

                // This flag gates the deletion of the items. If no item has a self reference, it
                // becomes true as soon as one item is visited. With no items at all, it starts
                // true and becomes false only if a basic-info delete fails.
                bool isDeleteSheetItemReference = items.Count == 0;

                // The sheet row goes first, and every dependent cleanup below runs only when that
                // delete returned a positive count.
                if (iInspectionSheetRepository.DeleteInspectionSheet(sheet) > 0)
                {
                    for (int i = 0; i < items.Count; i++)//遍历查看检查项中ridRef是否存在相关引用 若存在则删除自引用
                    {
                        InspectionItem item = (InspectionItem)items[i];
                        // Here the count is by the item's own id (CountByItemId), unlike the
                        // earlier check by referenced item id. At most one reference row per item
                        // is fetched and deleted.
                        if (iSheetItemReferenceRepository.CountByItemId(item.Id.ToString()) > 0)
                        {
                            SheetItemReference srItem = iSheetItemReferenceRepository.GetSheetItemReferenceByItemId(item.Id.ToString());
                            // A negative count stops the scan and leaves the flag false.
                            if (iSheetItemReferenceRepository.DeleteSheetItemReference(srItem) < 0)
                            {
                                isDeleteSheetItemReference = false;
                                break;
                            }
                            else {
                                isDeleteSheetItemReference = true;
                            }
                        }
                        else
                        {
                            isDeleteSheetItemReference = true;
                        }
                    }
                    //遍历删除测检查基本信息 使用camera的检查会引用基本表数据
                    SheetBasicInfo basicInfo = iSheetBasicInfoRepository.GetSheetBasicInfoByInspectionSheetId(inspectionSheetId);
                    // When a basic-info row exists, the result of its delete becomes the flag.
                    // Without one, the flag keeps the value from the reference scan.
                    if (basicInfo != null)
                    {
                        isDeleteSheetItemReference = iSheetBasicInfoRepository.DeleteSheetBasicInfo(basicInfo) > 0;
                    }
                    // Items and their data are deleted only when the flag is true. Otherwise the
                    // method returns with ERRCODE_SYS_ERROR.
                    if (isDeleteSheetItemReference)
                    {
                        for (int i = 0; i < items.Count; i++)//遍历删除检查项
                        {
                            InspectionItem item = (InspectionItem)items[i];
                            if (item.Type == (int)StateUtils.InspectionTypeEnum.FVC || item.Type == (int)StateUtils.InspectionTypeEnum.EVC)
                            {
                                // For FVC and EVC items, each raw record's extension row is
                                // deleted before the raw record itself. That row is linked by
                                // RawRecordId, as SyncAddPfmRecord sets it.
                                List<object> rawPfmRecords = iRawPfmRecordRepository.GetRawPfmRecordsByItemId(item.Id.ToString());
                                if (rawPfmRecords != null && rawPfmRecords.Count > 0) {
                                    for (int j = 0; j < rawPfmRecords.Count; j++) {
                                        RawPfmRecord pfmRecord = (RawPfmRecord)rawPfmRecords[j];
                                        RawPfmRecordExt rawPfmRecordExt = iRawPfmRecordExtRepository.GetRawPfmRecordExtByRawRecordId(pfmRecord.Id.ToString());
                                        if (rawPfmRecordExt != null) {
                                            iRawPfmRecordExtRepository.DeleteRawPfmRecordExt(rawPfmRecordExt);
                                        }
                                        iRawPfmRecordRepository.DeleteRawPfmRecord(pfmRecord);
                                    }
                                }
                                // The FVC or EVC item row is deleted whether or not a result row
                                // exists. When one exists, || runs the result delete only if the
                                // item delete did not return a negative count.
                                FvcInspectionResult result = iFvcInspectionResultRepository.GetFvcInspectionResultByInspectionItemId(item.Id.ToString());
                                if (result != null)
                                {
                                    if (iInspectionItemRespository.DeleteInspectionItem(item) < 0 || iFvcInspectionResultRepository.DeleteFvcInspectionResult(result) < 0)
                                    {
                                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                                    }
                                }
                                else
                                {
                                    if (iInspectionItemRespository.DeleteInspectionItem(item) < 0)
                                    {
                                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                                    }
                                }
                            }
                            else if (item.Type == (int)StateUtils.InspectionTypeEnum.MVV)
                            {
                                // MVV raw records have no extension rows here and are deleted
                                // directly.
                                List<object> mvvRawPfmRecords = iMvvRawPfmRecordRepository.GetMvvRawPfmRecordsByItemId(item.Id.ToString());
                                if (mvvRawPfmRecords != null) {
                                    foreach (MvvRawPfmRecord pfmRecord in mvvRawPfmRecords) {
                                        iMvvRawPfmRecordRepository.DeleteMvvRawPfmRecord(pfmRecord);
                                    }
                                }
                                // Here the item row is deleted only together with an existing
                                // result row, so an MVV item without a result stays in the item
                                // table.
                                MvvInspectionResult result = iMvvInspectionResultRepository.GetMvvInspectionResultByInspectionItemId(item.Id.ToString());
                                if (result != null)
                                {
                                    if (iInspectionItemRespository.DeleteInspectionItem(item) < 0 || iMvvInspectionResultRepository.DeleteMvvInspectionResult(result) < 0)
                                    {
                                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                                    }
                                }

                            }
                            else if (item.Type == (int)StateUtils.InspectionTypeEnum.VC)
                            {
                                // VC items follow the MVV pattern: raw records first, then the
                                // item and its result only when a result row exists.
                                List<object> vcRawPfmRecords = iVcRawPfmRecordRepository.GetVcRawPfmRecordsByItemId(item.Id.ToString());
                                if (vcRawPfmRecords != null)
                                {
                                    foreach (VcRawPfmRecord pfmRecord in vcRawPfmRecords)
                                    {
                                        iVcRawPfmRecordRepository.DeleteVcRawPfmRecord(pfmRecord);
                                    }
                                }
                                VcInspectionResult result = iVcInspectionResultRepository.GetVcInspectionResultByInspectionItemId(item.Id.ToString());
                                if (result != null)
                                {
                                    if (iInspectionItemRespository.DeleteInspectionItem(item) < 0 || iVcInspectionResultRepository.DeleteVcInspectionResult(result) < 0)
                                    {
                                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                                    }
                                }
                            }
                        }
                        // A sheet with no predicted-values row is reported as ERRCODE_SYS_ERROR.
                        PredictedPfm predictedPfm = iPredictedPfmRepository.GetPredictedPfmByInspectionSheetId(inspectionSheetId);
                        if (predictedPfm == null)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                            return;
                        }
                        else
                        {
                            if (iPredictedPfmRepository.DeletePredictedPfm(predictedPfm) > 0)
                            {
                                // The patient inquiry is optional. With no row the delete still
                                // succeeds; with a row, that row's delete decides the result.
                                PatientInquire patientInquire = iPatientInquireRepository.GetPatientInquireByInspectionSheetId(inspectionSheetId);
                                if (patientInquire != null)
                                {
                                    if (iPatientInquireRepository.DeletePatientInquire(patientInquire) > 0)
                                    {
                                        serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK);
                                    }
                                    else
                                    {
                                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                                        return;
                                    }
                                }
                                else {
                                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK);
                                }
                            }
                            else
                            {
                                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                                return;
                            }

                        }
                    }
                    else
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                        return;
                    }

                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                    return;
                }

            });
            t.Start();

        }

        /// <summary>
        /// Stores one measurement record synchronously on the caller's thread, yet still reports
        /// through the callback. It finds or creates the device row for the record's serial, model
        /// and version, inserts the raw record against that device, and adds an extension row for
        /// PF680 devices. Only when every insert has succeeded does it apply the record to the
        /// current cached sheet model.
        /// </summary>
        internal void SyncAddPfmRecord(FvcPfmRecordAPIModel pfmRecord, IServerCallback serverCallBack)
        {
            IRawPfmRecordRepository iRawPfmRecordRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
            IDeviceInfoRepository iDeviceInfoRepository = RepositoryContainer.GetRepository<IDeviceInfoRepository>();
            // Both entities are built from the API model before the device is known, and their
            // DeviceId fields are filled in afterwards.
            RawPfmRecord record = PfmRecordAPIModelToRawPfmRecord(pfmRecord);
            RawPfmRecordExt rawPfmRecordExt = PfmRecordAPIModelToRawPfmRecordExt(pfmRecord);
            DeviceInfo deviceInfo = iDeviceInfoRepository.GetDeviceInfoByDeviceSnAndDeviceModelAndDeviceVersion(pfmRecord.DeviceSn,
                pfmRecord.DeviceModel, pfmRecord.DeviceVersion);
            // The device lookup uses the exact serial, model and version triple, so a different
            // version of the same serial gets its own row.
            if (deviceInfo == null)
            {
                deviceInfo = new DeviceInfo();
                deviceInfo.DeviceModel = pfmRecord.DeviceModel;
                deviceInfo.DeviceSn = pfmRecord.DeviceSn;
                deviceInfo.DeviceVersion = pfmRecord.DeviceVersion;
                if (iDeviceInfoRepository.AddDeviceInfo(deviceInfo) <= 0)
                {
                    // The numbered console lines tell the failure points apart: 1 for the device
                    // insert, 2 for the extension insert, 3 for the raw record insert.
                    Console.WriteLine("==fail==1");
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                    return;
                }
            }

            // deviceInfo.Id must be set here, from the lookup or from the add above, or Id.Value
            // throws. The API model gets the id too, because it is passed on to the cache update
            // below.
            pfmRecord.DeviceId = deviceInfo.Id;
            record.DeviceId = deviceInfo.Id.Value;
            int rawPfmRecordResult = iRawPfmRecordRepository.AddRawPfmRecord(record);
            if (rawPfmRecordResult > 0)
            {
                // record.Id is read after the insert and written into the API model as a string,
                // so the cached model carries the stored record's id.
                pfmRecord.Id = record.Id.ToString();

                // Model names are compared after ToUpper, so "pf680" also matches. Only these
                // records get an extension row, tied to the device and to the new raw record's id.
                if (pfmRecord.DeviceModel.ToUpper() == "PF680")
                {
                    IRawPfmRecordExtRepository iRawPfmRecordExtRepository = RepositoryContainer.GetRepository<IRawPfmRecordExtRepository>();
                    rawPfmRecordExt.DeviceId = deviceInfo.Id.Value;
                    rawPfmRecordExt.RawRecordId = record.Id.Value;
                    if (iRawPfmRecordExtRepository.AddRawPfmRecordExt(rawPfmRecordExt) > 0)
                    {

                        // For PF680 records the cache is updated only after the extension row is
                        // stored.
                        this.EditCurrentInvestigationRecordAPIModelByPfmRecordAPIModel(pfmRecord);
                        serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK);
                    }
                    else
                    {
                        Console.WriteLine("==fail==2");
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                    }
                }
                else
                {
                    this.EditCurrentInvestigationRecordAPIModelByPfmRecordAPIModel(pfmRecord);
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK);
                }
            }
            else
            {
                Console.WriteLine("==fail==3");
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
            }
        }

    }
}
