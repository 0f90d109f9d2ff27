/*
 * Updates stored test records of three kinds (FVC, MVV and VC) and builds the sheet-level API
 * model that the rest of the class caches and returns. Each public Edit method starts a Task that
 * runs the matching SyncEdit method, and the caller learns the outcome only through the
 * IServerCallback. After a successful FVC edit, the cached current sheet
 * (investigationRecordAPIModel) is patched in place, inserting or replacing the record under its
 * item. The getters return cached fields only to the patient held in _patientId, and the
 * converters map between API models, whose numbers are strings, and the stored entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Model;
using Model.IRepository;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Reflection;
using System.Data;
using BasicModule.Investigation.Model;
using DataSync.Repository;

namespace BasicModule.Investigation
{
    public partial class InvestigationRecordBLL
    {
        /// <summary>
        /// Runs in two steps: it updates the main RawPfmRecord, then for PF680 devices also updates
        /// the extension row. The cached current sheet is patched and CallBackCorrect is sent only
        /// when every update it attempts reports at least one affected row; any other outcome sends
        /// ERRCODE_SYS_ERROR.
        /// </summary>
        internal void SyncEditFvcPfmRecord(FvcPfmRecordAPIModel pfmRecord, IServerCallback serverCallBack)
        {
            IRawPfmRecordRepository rawPfmRecordRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
            IRawPfmRecordExtRepository rawPfmRecordExtRepository = RepositoryContainer.GetRepository<IRawPfmRecordExtRepository>();
            // Both conversions run before any database write, so a conversion that throws leaves
            // the stored data unchanged and faults the calling Task.
            RawPfmRecord record = this.PfmRecordAPIModelToRawPfmRecord(pfmRecord);
            RawPfmRecordExt recordExt = this.PfmRecordAPIModelToRawPfmRecordExt(pfmRecord);
            // The update returns the affected row count, so 0 means no stored row matched the
            // record's Id and nothing after this point runs.
            if (rawPfmRecordRepository.UpdateRawPfmRecord(record) > 0)
            {
                //PF680加入扩展信息更新
                RawPfmRecordExt rawPfmRecordExt = rawPfmRecordExtRepository.GetRawPfmRecordExtByRawRecordId(record.Id.ToString());
                // Only PF680 devices carry extension data; other models, or a PF680 record with no
                // stored extension row, skip straight to success once the main update has
                // succeeded. A null DeviceModel is treated as a non-PF680 device.
                if (pfmRecord.DeviceModel != null && pfmRecord.DeviceModel.ToUpper() == "PF680" && rawPfmRecordExt != null)
                {
                    // The extension update is keyed by the stored row's Id, not by any Id from the
                    // incoming model, so it overwrites the existing extension row. record.Id must
                    // have a value here, because .Value on a null Id throws
                    // InvalidOperationException.
                    recordExt.Id = rawPfmRecordExtRepository.GetRawPfmRecordExtByRawRecordId(record.Id.ToString()).Id;
                    recordExt.RawRecordId = record.Id.Value;
                    if (rawPfmRecordExtRepository.UpdateRawPfmRecordExt(recordExt) > 0)
                    {
                        //如果blebll里存储的当前检查记录有该检测记录则修改
                        EditCurrentInvestigationRecordAPIModelByPfmRecordAPIModel(pfmRecord);
                        // The cached sheet is patched before the callback, so a caller that reads
                        // the current sheet when the callback fires already sees the edited
                        // record.
                        serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                    }
                    else
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
                else
                {
                    // Non-PF680 devices and PF680 records with no stored extension row take this
                    // path, after the main update alone.
                    EditCurrentInvestigationRecordAPIModelByPfmRecordAPIModel(pfmRecord);
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                }
                


            }
            else
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
        }

        /// <summary>
        /// Copies same-named properties into a new entity, then sets Time separately because the
        /// API model holds it as a string. Unlike the FVC edit, this does not touch the cached
        /// sheet models.
        /// </summary>
        internal void SyncEditMvvPfmRecord(MvvRawPfmRecordAPIModel model, IServerCallback serverCallBack)
        {
            var mvvRepository = RepositoryContainer.GetRepository<IMvvRawPfmRecordRepository>();
            var newmodel = new global::Model.MvvRawPfmRecord();
            Tool.ToolManager.ModelCopySameName<MvvRawPfmRecordAPIModel, global::Model.MvvRawPfmRecord>(model, newmodel);
            long tempLong;
            // long.TryParse returns false for null, empty or non-numeric text, so only a text such
            // as "1700000000000" is kept as 1700000000000; any other value becomes the current
            // timestamp.
            if (long.TryParse(model.Time, out tempLong))
            {
                // This second parse cannot throw, because TryParse has just accepted the same
                // string.
                newmodel.Time = long.Parse(model.Time);
            }
            else
            {
                newmodel.Time = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now);
            }
            // A result of 0 affected rows, for example when the Id matches no stored record, is
            // reported as ERRCODE_SYS_ERROR.
            if (mvvRepository.UpdateMvvRawPfmRecord(newmodel) > 0)
            {
                serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
            }
            else
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
        }

        /// <summary>
        /// Follows the same steps as the MVV edit, but uses the VC entity and repository, including
        /// the Time fallback to the current timestamp.
        /// </summary>
        internal void SyncEditVcPfmRecord(VcRawPfmRecordAPIModel model, IServerCallback serverCallBack)
        {
            var vcRepository = RepositoryContainer.GetRepository<IVcRawPfmRecordRepository>();
            var newmodel = new global::Model.VcRawPfmRecord();
            Tool.ToolManager.ModelCopySameName<VcRawPfmRecordAPIModel, global::Model.VcRawPfmRecord>(model, newmodel);
            long tempLong;
            if (long.TryParse(model.Time, out tempLong))
            {
                newmodel.Time = long.Parse(model.Time);
            }
            else
            {
                newmodel.Time = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now);
            }
            if (vcRepository.UpdateVcRawPfmRecord(newmodel) > 0)
            {
                serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
            }
            else
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
        }

        /// <summary>
        /// Returns at once and reports the outcome only through serverCallBack. Task.Start queues
        /// the work on the current TaskScheduler. The continuation is attached before Start so it
        /// cannot miss a fault.
        /// </summary>
        internal void EditMvvPfmRecord(MvvRawPfmRecordAPIModel model, IServerCallback serverCallBack)
        {
            Task task = new Task(()=>{SyncEditMvvPfmRecord(model,serverCallBack);});
            // OnlyOnFaulted runs this only when the work throws. If the success callback itself
            // throws, the task also faults, so the caller can receive CallBackCorrect followed by
            // CallBackInCorrect.
            task.ContinueWith(t => serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null), TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
        }

        /// <summary>
        /// Fire-and-forget wrapper; an exception thrown inside the task is reported through the
        /// error callback.
        /// </summary>
        internal void EditVcPfmRecord(VcRawPfmRecordAPIModel model, IServerCallback serverCallBack)
        {
            Task task = new Task(() => { SyncEditVcPfmRecord(model, serverCallBack); });
            task.ContinueWith(t => serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null), TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
        }

        /// <summary>
        /// Same Task pattern for FVC. This means the cached sheet model is patched on whatever
        /// thread runs the task, not on the caller's thread.
        /// </summary>
        internal void EditFvcPfmRecord(FvcPfmRecordAPIModel pfmRecord, IServerCallback serverCallBack)
        {
            Task task = new Task(()=>{SyncEditFvcPfmRecord(pfmRecord,serverCallBack);});
            task.ContinueWith(t => serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null), TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
        }

        /// <summary>
        /// Inserts or replaces one FVC record inside a sheet's items. Nothing happens when the
        /// sheet is null, its Id differs from pfmRecord.InspectionSheetId, or it has no items.
        /// Items are matched by comparing Id.ToString() with ItemId. The loop does not stop at the
        /// first match, so every item with that Id is patched.
        /// </summary>
        private void EditInvestigationRecordAPIModelByPfmRecordAPIModel(FvcPfmRecordAPIModel pfmRecord,InspectionSheetAPIModel sheetAPIModel)
        {
            if (sheetAPIModel!=null&&sheetAPIModel.Id == pfmRecord.InspectionSheetId)
            {
                if (sheetAPIModel.InspectionItemList != null && sheetAPIModel.InspectionItemList.Count > 0)
                {
                    for (int i = 0; i < sheetAPIModel.InspectionItemList.Count; i++)
                    {
                        InspectionSheetAPIModel.InspectionItemAPIModel item = sheetAPIModel.InspectionItemList[i];
                        if (item.Id.ToString() == pfmRecord.ItemId)
                        {
                            // A null record list is created holding only this record, so the first
                            // record edited for an item shows up without a reload.
                            if (item.FvcPfmRecordList == null)
                            {
                                item.FvcPfmRecordList = new List<FvcPfmRecordAPIModel>();
                                item.FvcPfmRecordList.Add(pfmRecord);
                            }
                            else
                            {
                                // Works as a flag: 0 means no record in the list had this Id, 1
                                // means one was replaced. Example: list Ids ["5","7"] with
                                // incoming Id "7" replaces index 1, while Id "9" is appended as a
                                // third entry.
                                int isUpdateResult = 0;
                                for (int j = 0; j < item.FvcPfmRecordList.Count; j++)
                                {
                                    if (item.FvcPfmRecordList[j].Id == pfmRecord.Id)
                                    {
                                        isUpdateResult = 1;
                                        // The list slot now holds the same object the caller
                                        // passed in, so later changes to pfmRecord also show in
                                        // the cached sheet.
                                        item.FvcPfmRecordList[j] = pfmRecord;
                                        break;
                                    }
                                }
                                if (isUpdateResult == 0)
                                {
                                    item.FvcPfmRecordList.Add(pfmRecord);
                                    
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the edit to the single cached current sheet. If that sheet is null or is a
        /// different sheet, nothing changes.
        /// </summary>
        private void EditCurrentInvestigationRecordAPIModelByPfmRecordAPIModel(FvcPfmRecordAPIModel pfmRecord)
        {
            EditInvestigationRecordAPIModelByPfmRecordAPIModel(pfmRecord,investigationRecordAPIModel);
        }

        /// <summary>
        /// Applies the edit to every cached sheet whose Id matches. Where builds a new list, but
        /// its elements are the cached sheet objects, so the edits land in investionRecordList
        /// itself. Where throws ArgumentNullException if investionRecordList is null.
        /// </summary>
        private void EditCurrentInvestionRecordListByPfmRecordAPIModel(FvcPfmRecordAPIModel pfmRecord)
        {
            List<InspectionSheetAPIModel> tempSheetList = investionRecordList.Where(item => item.Id == pfmRecord.InspectionSheetId).ToList();
            if (tempSheetList.Count > 0)
            {
                for (int sheetIndex = 0; sheetIndex < tempSheetList.Count; sheetIndex++)
                {
                    InspectionSheetAPIModel itemSheetAPIModel = tempSheetList[sheetIndex];
                    EditInvestigationRecordAPIModelByPfmRecordAPIModel(pfmRecord, itemSheetAPIModel);
                }
            }
        }

        /// <summary>
        /// Builds the full API model for one stored sheet. It may reset the apply status, loads or
        /// computes the predicted values, loads the inquiry and basic info, and builds each item
        /// with its result and records by item type. It then passes everything to
        /// InvestigationModelTransformation. It returns null only when no predicted values are
        /// stored and the registered "predicated" object has no GetModelPredictedPfm method.
        /// </summary>
        private InspectionSheetAPIModel GenerateInspectionSheetAPIModel(InspectionSheet sheet)
        {
            #region database
            IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
            IPatientInquireRepository patientInquireRespository = RepositoryContainer.GetRepository<IPatientInquireRepository>();
            IPredictedPfmRepository predictedPfmRepository = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
            IRawPfmRecordRepository rawPfmRecordRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
            IRawPfmRecordExtRepository rawPfmRecordExtRepository = RepositoryContainer.GetRepository<IRawPfmRecordExtRepository>();
            IInspectionItemRespository inspectionItemRespository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
            IFvcInspectionResultRepository fvcInspectionResultRepository = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
            IDeviceInfoRepository ideviceInfoRepository = RepositoryContainer.GetRepository<IDeviceInfoRepository>();
            RepositoryContainer.GetRepository<ISheetItemReferenceRepository>();
            var sheetBasicInfoRepository = RepositoryContainer.GetRepository<ISheetBasicInfoRepository>();
            var mvvResRepository = RepositoryContainer.GetRepository<IMvvInspectionResultRepository>();
            var mvvRawRespository = RepositoryContainer.GetRepository<IMvvRawPfmRecordRepository>();
            var vcResRepository = RepositoryContainer.GetRepository<IVcInspectionResultRepository>();
            var vcRawRespository = RepositoryContainer.GetRepository<IVcRawPfmRecordRepository>();
            #endregion
            #region 检查单是否变更
            //check if sheet altered
            object o = Tool.ToolManager.GetPrivateMethod(sheet, "GetAltered");
            // GetAltered is a private method on the sheet, reached through reflection. A null
            // result skips this block. For a sheet in AfterApply, a false result moves it back to
            // ApplyWaiting with a fresh LocalUpdateTime and saves it. bool.Parse accepts only
            // "True" or "False" text (any letter case) and throws on anything else.
            if (o != null)
            {
                if (Convert.ToInt32(sheet.ApplyStatus) == (int)StateUtils.ApplyState.AfterApply)
                {
                    if (!bool.Parse(o.ToString()))
                    {
                        sheet.ApplyStatus = (int)StateUtils.ApplyState.ApplyWaiting;
                        sheet.LocalUpdateTime = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now);
                        inspectionSheetRepository.UpdateInspectionSheet(sheet);
                    }
                }
            }
            #endregion 检查单是否变更
            #region predicatedpfm
            // Predicted values stored for this sheet are reused, so they are computed at most once
            // per sheet.
            PredictedPfm predicatedPfm = predictedPfmRepository.GetPredictedPfmByInspectionSheetId(sheet.Id.ToString());
            if (predicatedPfm == null)
            {
                // The indexer throws KeyNotFoundException if "predicated" was never registered.
                object itemObj = GlobalAttributes.MethodClassDict["predicated"];
                Type myType = itemObj.GetType();
                System.Reflection.MethodInfo itemMethodInfo = myType.GetMethod("GetModelPredictedPfm");    //get the method
                if (itemMethodInfo != null)
                {
                    // The arguments are passed by position: sex, age from birth and inspection
                    // time, height, weight, patient Id, predicate type and ethnicity. double.Parse
                    // throws when Height or Weight is not numeric. If the result is not a
                    // PredictedPfm, "as" yields null and the next line throws
                    // NullReferenceException.
                    predicatedPfm = itemMethodInfo.Invoke(itemObj, new object[] { sheet.Sex, Tool.ToolManager.GetMoreAccurateAge(sheet.Birth.ToString(), sheet.InspectionTime.ToString()), double.Parse(sheet.Height), double.Parse(sheet.Weight), sheet.PatientId.ToString(),GlobalAttributes.FvcPredicateType,sheet.Ethnicity }) as PredictedPfm;
                    
                    
                    // Linking the computed values to this sheet and storing them lets the lookup
                    // above find them on the next call.
                    predicatedPfm.InspectionSheetId = sheet.Id.Value;
                    predictedPfmRepository.AddPredictedPfm(predicatedPfm);
                }
                else
                    return null;
            }
            #endregion
            #region patientinquires
            // May be null when the sheet has no inquiry; it is passed on unchanged.
            PatientInquire patientInquire = patientInquireRespository.GetPatientInquireByInspectionSheetId(sheet.Id.ToString());
            #endregion
            #region inspectionitem
            // The repository returns untyped objects; each is cast to InspectionItem, and a null
            // entry is skipped without adding an item.
            List<object> list = inspectionItemRespository.GetInspectionItemsByInspectionSheetId(sheet.Id.ToString());
            List<InspectionSheetAPIModel.InspectionItemAPIModel> listModel = new List<InspectionSheetAPIModel.InspectionItemAPIModel>();
            SheetBasicInfo sheetbaseInfo = sheetBasicInfoRepository.GetSheetBasicInfoByInspectionSheetId(sheet.Id.ToString());
            for (int i = 0; i < list.Count; i++)
            {
                InspectionItem inspecitonItem = (InspectionItem)list[i];
                InspectionSheetAPIModel.InspectionItemAPIModel itemModel = new InspectionSheetAPIModel.InspectionItemAPIModel();
                if (inspecitonItem != null)
                {
                    Tool.ToolManager.ModelCopy<InspectionItem, InspectionSheetAPIModel.InspectionItemAPIModel>(inspecitonItem,itemModel);
                    // FVC and EVC items share the FVC result and RawPfmRecord tables. MVV has its
                    // own branch, and every other type, not only VC, falls to the VC branch.
                    if (inspecitonItem.Type == (int)StateUtils.InspectionTypeEnum.FVC
                        || inspecitonItem.Type == (int)StateUtils.InspectionTypeEnum.EVC)
                    {
                        FvcInspectionResult itemResult = fvcInspectionResultRepository.GetFvcInspectionResultByInspectionItemId(inspecitonItem.Id.ToString());
                        // Stays null when no result is stored, so the item is returned with a null
                        // result and its records still loaded.
                        InspectionSheetAPIModel.FvcInspectionResultAPIModel resultModel = null;
                        if (itemResult != null)
                        {
                            resultModel = new InspectionSheetAPIModel.FvcInspectionResultAPIModel();
                            Tool.ToolManager.ModelCopy<FvcInspectionResult, InspectionSheetAPIModel.FvcInspectionResultAPIModel>(itemResult, resultModel);
                        }
                        itemModel.FvcInspectionResult = resultModel;
                        List<FvcPfmRecordAPIModel> pfmRecordList = new List<FvcPfmRecordAPIModel>();
                        List<object> rawRecordList = rawPfmRecordRepository.GetRawPfmRecordsByItemId(inspecitonItem.Id.ToString());
                        for (int j = 0; j < rawRecordList.Count; j++)
                        {
                            RawPfmRecord record = (RawPfmRecord)rawRecordList[j];
                            // Sets the sheet Id on the loaded record only for this conversion, so
                            // the API model carries it; it is not written back.
                            record.InspectionSheetId = sheet.Id.Value;
                            // deviceInfo is dereferenced below without a check, so a record whose
                            // DeviceId has no stored device throws NullReferenceException.
                            DeviceInfo deviceInfo = ideviceInfoRepository.GetDeviceInfoById(record.DeviceId.ToString());
                            RawPfmRecordExt recordExt = rawPfmRecordExtRepository.GetRawPfmRecordExtByRawRecordId(record.Id.ToString());
                            // recordExt is null for records without an extension row, and the
                            // converter then leaves the raw F/V/T, temperature and timing fields
                            // unset.
                            FvcPfmRecordAPIModel pfmRecordModel = this.RawPfmRecordToPfmRecordAPIModel(record, recordExt);
                            pfmRecordModel.DeviceModel = deviceInfo.DeviceModel;
                            pfmRecordList.Add(pfmRecordModel);

                        }
                        itemModel.FvcPfmRecordList = pfmRecordList;
                    }
                    else if(inspecitonItem.Type == (int)StateUtils.InspectionTypeEnum.MVV)
                    {
                        MvvInspectionResult itemResult = mvvResRepository.GetMvvInspectionResultByInspectionItemId(inspecitonItem.Id.ToString());
                        InspectionSheetAPIModel.MvvInspectionResultAPIModel resultModel = null;
                        if (itemResult != null)
                        {
                            resultModel = new InspectionSheetAPIModel.MvvInspectionResultAPIModel();
                            Tool.ToolManager.ModelCopy<MvvInspectionResult, InspectionSheetAPIModel.MvvInspectionResultAPIModel>(itemResult, resultModel);
                        }
                        itemModel.MvvInspectionResult = resultModel;
                        List<MvvRawPfmRecordAPIModel> pfmRecordList = new List<MvvRawPfmRecordAPIModel>();
                        List<object> rawRecordList = mvvRawRespository.GetMvvRawPfmRecordsByItemId(inspecitonItem.Id.ToString());
                        for (int j = 0; j < rawRecordList.Count; j++)
                        {
                            MvvRawPfmRecord record = (MvvRawPfmRecord)rawRecordList[j];
                            record.InspectionSheetId = sheet.Id.Value;
                            DeviceInfo deviceInfo = ideviceInfoRepository.GetDeviceInfoById(record.DeviceId.ToString());
                            MvvRawPfmRecordAPIModel pfmRecordModel = new MvvRawPfmRecordAPIModel();
                            Tool.ToolManager.ModelCopySameName<MvvRawPfmRecord, MvvRawPfmRecordAPIModel>(record,pfmRecordModel);
                            // MVV and VC records carry both DeviceModel and DeviceVersion, while
                            // FVC records receive only DeviceModel.
                            pfmRecordModel.DeviceModel = deviceInfo.DeviceModel;
                            pfmRecordModel.DeviceVersion = deviceInfo.DeviceVersion;
                            pfmRecordList.Add(pfmRecordModel);

                        }
                        itemModel.MvvPfmRecordList = pfmRecordList;
                    }
                    else
                    {
                        // Reached for any item type that is not FVC, EVC or MVV.
                        VcInspectionResult itemResult = vcResRepository.GetVcInspectionResultByInspectionItemId(inspecitonItem.Id.ToString());
                        InspectionSheetAPIModel.VcInspectionResultAPIModel resultModel = null;
                        if (itemResult != null)
                        {
                            resultModel = new InspectionSheetAPIModel.VcInspectionResultAPIModel();
                            Tool.ToolManager.ModelCopy<VcInspectionResult, InspectionSheetAPIModel.VcInspectionResultAPIModel>(itemResult, resultModel);
                        }
                        itemModel.VcInspectionResult = resultModel;
                        List<VcRawPfmRecordAPIModel> pfmRecordList = new List<VcRawPfmRecordAPIModel>();
                        List<object> rawRecordList = vcRawRespository.GetVcRawPfmRecordsByItemId(inspecitonItem.Id.ToString());
                        for (int j = 0; j < rawRecordList.Count; j++)
                        {
                            VcRawPfmRecord record = (VcRawPfmRecord)rawRecordList[j];
                            record.InspectionSheetId = sheet.Id.Value;
                            DeviceInfo deviceInfo = ideviceInfoRepository.GetDeviceInfoById(record.DeviceId.ToString());
                            VcRawPfmRecordAPIModel pfmRecordModel = new VcRawPfmRecordAPIModel();
                            Tool.ToolManager.ModelCopySameName<VcRawPfmRecord, VcRawPfmRecordAPIModel>(record, pfmRecordModel);
                            pfmRecordModel.DeviceModel = deviceInfo.DeviceModel;
                            pfmRecordModel.DeviceVersion = deviceInfo.DeviceVersion;
                            pfmRecordList.Add(pfmRecordModel);

                        }
                        itemModel.VcPfmRecordList = pfmRecordList; 
                    }
                    

                    // itemModel is always a new object, so the list never holds null.
                    listModel.Add(itemModel);
                    // The list is re-sorted after every add. The comparer puts FVC first and MVV
                    // before VC; any other pair compares as equal.
                    listModel.Sort(delegate(InspectionSheetAPIModel.InspectionItemAPIModel obj1, InspectionSheetAPIModel.InspectionItemAPIModel obj2)
                    {
                        if (obj1 != null && obj2 != null)
                        {
                            // If either item is FVC, FVC sorts first and two FVC items tie. For
                            // example, items added as VC, MVV, FVC end as FVC, MVV, VC. List.Sort
                            // is not stable, so items that compare equal may change order between
                            // sorts.
                            if (obj1.Type == (int)StateUtils.InspectionTypeEnum.FVC || obj2.Type == (int)StateUtils.InspectionTypeEnum.FVC)
                            {
                                if (obj1.Type == obj2.Type)
                                    return 0;
                                return obj1.Type == (int)StateUtils.InspectionTypeEnum.FVC ? -1 : 1;
                            }
                            else if (obj1.Type == (int)StateUtils.InspectionTypeEnum.MVV && obj2.Type == (int)StateUtils.InspectionTypeEnum.VC)
                            {
                                return -1;
                            }
                            else if (obj1.Type == (int)StateUtils.InspectionTypeEnum.VC && obj2.Type == (int)StateUtils.InspectionTypeEnum.MVV)
                            {
                                return 1;
                            }
                            return 0;
                        }
                        // Reached only if an entry is null, which the adds above never produce.
                        return 1;

                    });
                }
            }
            #endregion inspectionitems
            // predicatedPfm is non-null here, while patientInquire and sheetbaseInfo may be null.
            InspectionSheetAPIModel model = this.InvestigationModelTransformation(sheet, patientInquire, predicatedPfm, listModel, sheetbaseInfo);
            return model;
        }

        /// <summary>
        /// Every getter below follows the same rule: it returns the cached value only when
        /// patientId equals _patientId by ordinal string comparison, and null otherwise. A null
        /// patientId matches only when _patientId is also null.
        /// </summary>
        internal InspectionSheetAPIModel GetCurrentInvestigationRecordAPIModel(string patientId)
        {
            if (patientId == _patientId)
            {
                // Returns the cached object itself, so changes made by the caller change the
                // cached current sheet.
                return investigationRecordAPIModel;
            }
            return null;
        }

        internal string GetInspectionTime(string patientId)
        {
            if (patientId == _patientId)
            {
                return InspectionTime;
            }
            return null;
        }

        internal string GetSheetNumber(string patientId)
        {
            if (patientId == _patientId)
            {
                return SheetNumber;
            }
            return null;
        }

        /// <summary>
        /// Returns the cached list itself, not a copy, so adding or removing entries changes the
        /// shared cache used by the list edit above.
        /// </summary>
        internal List<InspectionSheetAPIModel> GetInvestionRecords(string patientId)
        {
            if (patientId == _patientId)
            {
                return investionRecordList;
            }
            return null;
        }

        /// <summary>
        /// Returns the cached rawPfmRecordList reference under the same patient check.
        /// </summary>
        internal List<FvcPfmRecordAPIModel> GetPfmRecords(string patientId)
        {
            if (patientId == _patientId)
            {
                return rawPfmRecordList;
            }
            return null;
        }

        /// <summary>
        /// Returns the cached rawHistoryPfmRecordList reference under the same patient check.
        /// </summary>
        internal List<FvcPfmRecordAPIModel> GetRawHistoryPfmRecordList(string patientId)
        {
            if (patientId == _patientId)
            {
                return rawHistoryPfmRecordList;
            }
            return null;
        }

        /// <summary>
        /// Returns the cached hisPfmRecordList reference under the same patient check.
        /// </summary>
        internal List<FvcPfmRecordAPIModel> GetHistoryPfmRecordList(string patientId)
        {
            if (patientId == _patientId)
            {
                return hisPfmRecordList;
            }
            return null;
        }

        /// <summary>
        /// The mapping is done entirely by ToolManager.GetModel.
        /// </summary>
        public FvcPfmRecordAPIModel PredictedPfmToPfmRecordAPIModel(PredictedPfm model)
        {
            FvcPfmRecordAPIModel FvcPfmRecordAPIModel = Tool.ToolManager.GetModel<FvcPfmRecordAPIModel, PredictedPfm>(model);
            return FvcPfmRecordAPIModel;
        }

        /// <summary>
        /// Builds the FVC API model field by field, turning numbers into strings with ToString.
        /// Vexp is taken from EV, and the extension fields are filled only when modelExt is
        /// non-null. DeviceModel is not set here; the callers set it from the device record.
        /// </summary>
        public FvcPfmRecordAPIModel RawPfmRecordToPfmRecordAPIModel(RawPfmRecord model, RawPfmRecordExt modelExt)
        {
            FvcPfmRecordAPIModel apiModel = new FvcPfmRecordAPIModel();
            apiModel.Id = model.Id.ToString();
            apiModel.DeviceSn = model.DeviceSn;
            apiModel.PatientId = model.PatientId.ToString();
            apiModel.InspectionSheetId = model.InspectionSheetId.ToString();
            apiModel.ItemId = model.ItemId.ToString();
            apiModel.DeviceId = model.DeviceId;
            apiModel.Fvc = model.Fvc.ToString();
            apiModel.Fev1 = model.Fev1.ToString();
            apiModel.Fev1per = model.Fev1per.ToString();
            apiModel.Fevdot5 = model.Fevdot5.ToString();
            apiModel.Pef = model.Pef.ToString();
            apiModel.Fev6 = model.Fev6.ToString();
            apiModel.Fef25 = model.Fef25.ToString();
            apiModel.Fef50 = model.Fef50.ToString();
            apiModel.Fef75 = model.Fef75.ToString();
            apiModel.Mmef = model.Mmef.ToString();
            apiModel.Pif = model.Pif.ToString();
            apiModel.Fif50 = model.Fif50.ToString();
            apiModel.Fic = model.Fic.ToString();
            apiModel.VcMax = model.VcMax.ToString();
            apiModel.Fev1pvcMax = model.Fev1pvcMax.ToString();
            apiModel.Fef50pfif50 = model.Fef50pfif50.ToString();
            apiModel.Vexp = model.EV.ToString();
            apiModel.FET = model.FET.ToString();
            apiModel.FvCurve = model.FvCurve;
            apiModel.FtCurve = model.FtCurve;
            apiModel.VtCurve = model.VtCurve;
            apiModel.IsSelect = model.IsSelect;
            apiModel.RecordStatus = model.RecordStatus;
            apiModel.Time = model.Time.ToString();
            apiModel.IsAccept = model.IsAccept;
            apiModel.Source = model.Source;

            if (modelExt != null)
            {
                apiModel.RawFValue = modelExt.RawFValue;
                apiModel.RawVValue = modelExt.RawVValue;
                apiModel.RawTValue = modelExt.RawTValue;
                apiModel.Temperature = modelExt.Temperature;
                apiModel.ResultStartTime = modelExt.ResultStartTime;
                apiModel.ResultEndTime = modelExt.ResultEndTime;
            }
            apiModel.Fev1M30 = model.Fev1M30.ToString();
            apiModel.Fev1pfev6 = model.Fev1pfev6.ToString();
            apiModel.Vexppfvc = model.Vexppfvc.ToString();


            // Fev3 becomes an empty string when it is null.
            apiModel.Fev3 = model.Fev3==null?"":model.Fev3.ToString();
            return apiModel;
        }
        /// <summary>
        /// Turns the API sheet back into an entity. Each numeric string is parsed with TryParse. A
        /// failed parse leaves Id, PatientId, Age, Sex or Birth at the new entity's default, clears
        /// ReportTime to null, and sets InspectionTime to now. For example, Age "42" becomes 42,
        /// while Age "" leaves Age unset.
        /// </summary>
        public InspectionSheet InvestigationRecordAPIModelToInvestigationRecord(InspectionSheetAPIModel apiModel)
        {
            InspectionSheet model = new InspectionSheet();
            int tempInt;
            // Parsing again after a successful TryParse of the same string cannot throw.
            if (int.TryParse(apiModel.Id, out tempInt))
            {
                model.Id = int.Parse(apiModel.Id);
            }
            if (int.TryParse(apiModel.PatientId, out tempInt))
            {
                model.PatientId = int.Parse(apiModel.PatientId);
            }
            model.Name = apiModel.Name;
            model.FirstName = apiModel.FirstName;
            model.SecondName = apiModel.SecondName;
            model.Ethnicity = apiModel.Ethnicity;
            model.IdCard = apiModel.IdCard;
            model.Number = apiModel.Number;
            long tempLong;
            if (long.TryParse(apiModel.ReportTime, out tempLong))
            {
                model.ReportTime = long.Parse(apiModel.ReportTime);
            }
            else
            {
                // Unlike the other numeric fields, an unparsable ReportTime is set to null
                // explicitly.
                model.ReportTime = null;
            }
            if (long.TryParse(apiModel.InspectionTime, out tempLong))
            {
                model.InspectionTime = long.Parse(apiModel.InspectionTime);
            }
            else
            {
                // An unparsable or missing InspectionTime is replaced with the current timestamp
                // rather than left empty.
                model.InspectionTime = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now);
            }
            if (int.TryParse(apiModel.Age, out tempInt))
            {
                model.Age = int.Parse(apiModel.Age);
            }
            if (int.TryParse(apiModel.Sex, out tempInt))
            {
                model.Sex = int.Parse(apiModel.Sex);
            }
            if (long.TryParse(apiModel.Birth, out tempLong))
            {
                model.Birth = long.Parse(apiModel.Birth);
            }
            // The remaining fields, including Height and Weight, are copied as text without
            // validation. They are parsed later as doubles when predicted values are computed.
            model.Height = apiModel.Height;
            model.Weight = apiModel.Weight;
            model.Position = apiModel.Position;
            model.LocalCreateTime = apiModel.LocalCreateTime;
            model.LocalUpdateTime = apiModel.LocalUpdateTime;
            model.Phone = apiModel.Phone;
            model.Address = apiModel.Address;
            model.DoctorName = apiModel.DoctorName;
            model.OperatorName = apiModel.OperatorName;
            model.Institution = apiModel.Institution;
            model.Result = apiModel.Result;
            model.WorkAge = apiModel.WorkAge;
            model.AddressType = apiModel.AddressType;
            model.SheetStatus = apiModel.SheetStatus;
            model.SheetNumber = apiModel.SheetNumber;
            model.PatientConfirmFlag = apiModel.PatientConfirmFlag;
            model.Source = apiModel.Source;
            model.Result = apiModel.Result;
            model.Remark = apiModel.Remark;
            model.UpdateId = apiModel.UpdateId;
            model.CreateId = apiModel.CreateId;
            model.Temperature = apiModel.Temperature;
            model.Nation = apiModel.Nation;
            model.Atmos = apiModel.Atmos;
            model.ApplyStatus = apiModel.ApplyStatus;
            model.ReportInfo = apiModel.ReportInfo;
            model.PositiveTest = apiModel.PositiveTest;
            model.GoldLevel = apiModel.GoldLevel;
            model.SheetType = apiModel.SheetType;
            model.AtmosUnit = apiModel.AtmosUnit;
            model.PushResult = apiModel.PushResult;
            model.ThirdPatientId = apiModel.ThirdPatientId;
            model.ReferenceAdvice = apiModel.ReferenceAdvice;
            return model;
        }
        /// <summary>
        /// Builds the inquiry row for a sheet, with PatientId and InspectionSheetId parsed as in
        /// the sheet conversion. FamilyIllness is copied as is, so null stays null, while the other
        /// text fields turn null or empty into "".
        /// </summary>
        public PatientInquire InvestigationRecordAPIModelToPatientInquire(InspectionSheetAPIModel apiModel)
        {
            PatientInquire model = new PatientInquire();
            int tempInt;
            if (int.TryParse(apiModel.PatientId, out tempInt))
            {
                model.PatientId = int.Parse(apiModel.PatientId);
            }
            if (int.TryParse(apiModel.Id, out tempInt))
            {
                model.InspectionSheetId = int.Parse(apiModel.Id);
            }
            model.FamilyIllness = apiModel.FamilyIllness;
            model.DangerFactors = string.IsNullOrEmpty(apiModel.DangerFactors) ? "" : apiModel.DangerFactors;
            model.CopdHistory = string.IsNullOrEmpty(apiModel.CopdHistory) ? "" : apiModel.CopdHistory;
            model.DiagnosticInfo = string.IsNullOrEmpty(apiModel.DiagnosticInfo) ? "" : apiModel.DiagnosticInfo;
            model.DiseaseSymptom = string.IsNullOrEmpty(apiModel.DiseaseSymptom) ? "" : apiModel.DiseaseSymptom;
            model.MedicineRecord = string.IsNullOrEmpty(apiModel.MedicineRecord) ? "" : apiModel.MedicineRecord;
            return model;
        }

    }
}
