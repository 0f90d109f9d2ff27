/*
 * Creates, edits and reads back inspection sheets, their items and the links between items, and
 * reports each outcome through an IServerCallback. AddInspectionSheet checks only patientId on the
 * caller's thread. A background task then builds the sheet from the patient record and the
 * request, numbers it, and inserts the sheet, its basic info, its items, an optional item
 * reference and the predicted values, in that order, stopping at the first failed insert. On
 * success it leaves its results in the shared fields investigationRecordAPIModel, SheetNumber and
 * InspectionTime. The Sync* readers start from a sheet id, find the FVC or BRO item that points at
 * an earlier item, and load that earlier item, its sheet's items, or its raw records.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using DataSync.Repository;
using Tool;
using Model;
using Model.IRepository;
using System.Threading.Tasks;
using BasicModule.Investigation.Model;
namespace BasicModule.Investigation
{
    public partial class InvestigationRecordBLL
    {
        /// <summary>
        /// Returns as soon as the task is started, so the caller learns the result only through
        /// serverCallBack. Besides patientId, the keys sheetType, temperature, atmos, atomsUnit and
        /// predPfm are read without a check. Height, Weight, referenceItemId, sheetBasicInfo,
        /// thirdPatientId, institution, source and types are optional.
        /// </summary>
        internal void AddInspectionSheet(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
           
            // patientId is the only key checked before work starts; without it the callback gets a
            // parameter error and nothing is written.
            if (!parames.Keys.Contains("patientId"))
            {
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_PARAMETERS_ERROR.ToString(), "", null);
                return;
            }
            int sheetType = int.Parse(parames["sheetType"].ToString());
            // An empty referenceItemId means a new sheet; a value means the sheet is built on an
            // existing inspection item, which changes how basic info and BRO items are made.
            string referenceItemId = "";
            if (parames.Keys.Contains("referenceItemId"))
            {
                referenceItemId = parames["referenceItemId"].ToString();
            }

            // Stored in a shared field so the task and the createItem helper below read the same
            // patient id.
            _patientId = parames["patientId"].ToString();

            Task task = new Task(() =>
            {
                // Resets the shared result model at the start of the task, so a failed run leaves
                // an empty model rather than the previous sheet's data.
                investigationRecordAPIModel = new InspectionSheetAPIModel();

                var inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                var inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                var patientRecordRepository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
                var fvcInspectionResultRepository = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
                var sheetItemReferenceRepository = RepositoryContainer.GetRepository<ISheetItemReferenceRepository>();
                var predictedPfmRepository = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
                var sheetBasicInfoRepository = RepositoryContainer.GetRepository<ISheetBasicInfoRepository>();
                
                var patient = patientRecordRepository.GetPatientRecordById(_patientId);
                InspectionSheet investRecord = new InspectionSheet();

                // 设置工作单基本信息
                SheetBasicInfo basicInfo = null;
                // Basic info comes from the supplied sheetBasicInfo if present. Otherwise a new
                // sheet gets the default number type, and a sheet built on referenceItemId copies
                // the basic info of the sheet that owns that item, falling back to the default
                // when that sheet has none.
                if (string.IsNullOrEmpty(referenceItemId))
                {
                    // 新建工作单
                    basicInfo = new SheetBasicInfo();
                    if (parames.Keys.Contains("sheetBasicInfo"))
                    {
                        ToolManager.ModelCopy((InspectionSheetAPIModel.SheetBasicInfoAPIModel)parames["sheetBasicInfo"], basicInfo);
                    }
                    else
                    {
                        // 设置默认值
                        basicInfo.NumberType = GlobalAttributes.GetString("workLedgerFormNumberType1Title");
                    }
                }
                else
                {
                    // 基于当前检查工作单创建新的工作单
                    basicInfo = new SheetBasicInfo();
                    if (parames.Keys.Contains("sheetBasicInfo"))
                    {
                        ToolManager.ModelCopy((InspectionSheetAPIModel.SheetBasicInfoAPIModel)parames["sheetBasicInfo"], basicInfo);
                    }
                    else
                    {
                        // 获取此检查工作单的基礎工作單信息
                        var currBasicInfo = sheetBasicInfoRepository.GetSheetBasicInfoByInspectionSheetId(inspectionItemRepository.GetInspectionItemById(referenceItemId).InspectionSheetId.ToString());
                        if (currBasicInfo != null)
                        {
                            ToolManager.ModelCopy(currBasicInfo, basicInfo);
                        }
                        else
                        {
                            basicInfo.NumberType = GlobalAttributes.GetString("workLedgerFormNumberType1Title");
                        }
                    }
                   
                }

                // 设置组合工作单基础信息
                ToolManager.ModelCopy(patient, investRecord);
                // Measurements given in the request win and fill the patient record only where it
                // has no height or weight yet. Without both keys, the patient record must already
                // hold both, or the request fails with a parameter error before anything is
                // inserted.
                if(parames.Keys.Contains("Height")&&parames.Keys.Contains("Weight"))
                {
                    investRecord.Height = parames["Height"].ToString();
                    investRecord.Weight = parames["Weight"].ToString();
                    if (string.IsNullOrEmpty(patient.Height) || string.IsNullOrEmpty(patient.Weight))
                    {
                        patient.Height = investRecord.Height;
                        patient.Weight = investRecord.Weight;
                        var updatePatientCount = patientRecordRepository.UpdatePatientRecord(patient);
                        // A negative count from the patient update stops the task with a system
                        // error; no sheet has been inserted at this point.
                        if (updatePatientCount < 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                            return;
                        }
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(patient.Height)||string.IsNullOrEmpty(patient.Weight)){
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_PARAMETERS_ERROR.ToString(), "", null);
                        return;
                    }
                    investRecord.Height = patient.Height;
                    investRecord.Weight = patient.Weight;
                }
                

                // Clears any Id carried over by the copy from the patient record, so the sheet is
                // inserted with no id of its own.
                investRecord.Id = null;
                investRecord.SheetType = sheetType;
                if (parames.Keys.Contains("thirdPatientId"))
                {
                    investRecord.ThirdPatientId = parames["thirdPatientId"].ToString();
                }
            
                // 最后一次进行登入账号的编号
                List<object> investRecords = inspectionSheetRepository.GetInspectionSheetsByCreateId(GlobalAttributes.AccounrId);
                // The new number is the account's largest six-digit suffix plus one. For existing
                // numbers "X-000041" and "X-000007" the suffixes are 41 and 7, so the new number
                // ends in "000042". Numbers that do not split into exactly two parts on '-' are
                // ignored, and with no usable suffix the number ends in "000001". After 999999 the
                // format gives seven digits, "1000000".
                if (investRecords == null || investRecords.Count == 0)
                    investRecord.SheetNumber = GlobalAttributes.Code + "-" + "000001";
                else
                {
                    List<int> sheetNumberSuffixes = new List<int>();
                    for (int iLoop = 0; iLoop < investRecords.Count; iLoop++)
                    {
                        InspectionSheet sheet = (InspectionSheet)investRecords[iLoop];
                        string[] sheetNumberParts = sheet.SheetNumber.Split('-');
                        if (sheetNumberParts.Length == 2)
                        {
                            string tempStr = sheetNumberParts[1];
                            int tempNum = int.Parse(tempStr);
                            sheetNumberSuffixes.Add(tempNum);
                        }
                    }
                    if (sheetNumberSuffixes.Count == 0)
                    {
                        investRecord.SheetNumber = GlobalAttributes.Code + "-" + "000001";
                    }
                    else
                    {
                        investRecord.SheetNumber = GlobalAttributes.Code + "-" + (sheetNumberSuffixes.Max() + 1).ToString("000000");
                    }
                }

                // Published in the SheetNumber and InspectionTime fields of this partial class for
                // other members to read after the task runs.
                SheetNumber = investRecord.SheetNumber;
                investRecord.ReportTime = null;
                investRecord.InspectionTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                InspectionTime = investRecord.InspectionTime.ToString() ;
                if (parames.Keys.Contains("institution"))
                {
                    investRecord.Institution = parames["institution"]==null ? "" : parames["institution"].ToString();
                }else{
                    investRecord.Institution = "";
                }
                investRecord.CreateId = int.Parse(GlobalAttributes.AccounrId);
                investRecord.UpdateId = int.Parse(GlobalAttributes.AccounrId);
                // Age is worked out from the Birth value copied from the patient record at sheet
                // creation time.
                investRecord.Age = Tool.ToolManager.GetAge(investRecord.Birth.ToString());
                investRecord.PatientId = int.Parse(_patientId);
                investRecord.Temperature = parames["temperature"].ToString();
                investRecord.Atmos = parames["atmos"].ToString();
                investRecord.AtmosUnit = int.Parse(parames["atomsUnit"].ToString());
                investRecord.OperatorName = GlobalAttributes.OperatorName;
                investRecord.LocalCreateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                investRecord.LocalUpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                investRecord.Remark = "";
                investRecord.Result = "";
                if (parames.Keys.Contains("source"))
                {
                    // An unboxing cast, so the stored value must be a boxed int; any other numeric
                    // type throws InvalidCastException.
                    investRecord.Source = (int)parames["source"];
                }
                else
                {
                    investRecord.Source = 0;//常规检查
                }
                // Accounts whose role may not apply for consumables start with ApplyStatus 0;
                // accounts that may apply start with null.
                if (!ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.ConsumablesApply))
                {
                    investRecord.ApplyStatus = 0;
                }
                else
                {
                    investRecord.ApplyStatus = null;
                }
             
                // The sheet must be inserted first: basic info, items, the reference link and
                // predicted values all take their sheet id from investRecord.Id after this call.
                int result = inspectionSheetRepository.AddInspectionSheet(investRecord);
                if (result > 0)
                {
                    // Links the basic info to investRecord.Id as it stands after
                    // AddInspectionSheet; Id was cleared before the insert.
                    basicInfo.InspectionSheetId = investRecord.Id; 
                    result = sheetBasicInfoRepository.AddSheetBasicInfo(basicInfo); 
                    if (result < 0)
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                    // Builds one item bound to the current patient, account and sheet. It reads
                    // investRecord.Id.Value, so it can only be called after the sheet insert.
                    // Arguments are type, name, medication state, the IsReference flag and device
                    // type.
                    Func<int,string,int,int,int,InspectionItem> createItem = (int type, string name,int medicateState,int isReference  ,int deviceType)=> { 
                        return new InspectionItem() {
                            Name = name,
                            Time = ToolManager.ConvertToTimeStamp(DateTime.Now),
                            PatientId = int.Parse(_patientId),
                            CreateId = int.Parse(GlobalAttributes.AccounrId),
                            UpdateId = int.Parse(GlobalAttributes.AccounrId),
                            Type = type,
                            InspectionSheetId = investRecord.Id.Value,
                            Remark = "",
                            IsReference = isReference,
                            DeviceType= deviceType,
                            MedicationState= medicateState
                        };
                    };
                    List<InspectionItem> inspectionItems = new List<InspectionItem>();

                    // sheetType 1 makes FVC items, 2 makes BRO items; any other value makes no
                    // items, and result still holds the basic-info insert result for the check
                    // further down.
                    if (sheetType == 1)
                    {
                        // FVC
                        var types = new List<int>() { 1 };
                        // The types list, when supplied, replaces the default of a single type 1
                        // item, one item per entry; an empty list stops with a system error after
                        // the sheet and basic info are already stored.
                        if (parames.Keys.Contains("types"))
                        {
                            types = parames["types"] as List<int>;
                        }
                        if(types.Count == 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                            return;
                        }
                        // If any requested type is 3 or 4, every item of the sheet gets DeviceType
                        // 2, not just those two; for types {1, 3} both items get 2, for {1} the
                        // item gets 0.
                        bool imageFlag = (types.Contains(3) || types.Contains(4)) ? true : false;
                        foreach (int type in types)
                        {
                            var needcreateImage = imageFlag ? 2 : 0;
                            InspectionItem item = createItem(type, GlobalAttributes.GetString("workLedgerFormFvcTitle"),0,0, needcreateImage);
                            inspectionItems.Add(item);
                            result = inspectionItemRepository.AddInspectionItem(item);

                            // Stops at the first failed item insert; items already added stay
                            // stored and the check after the branches reports the system error.
                            if (result < 0)
                                break;
                        }
                    }
                    else if (sheetType == 2)
                    {
                        // BRO
                        if (string.IsNullOrEmpty(referenceItemId))
                        {
                            // 前后2次需要写入数据库
                            for (int iLoop = 0; iLoop < 2; iLoop++)
                            {
                                // Without a reference, two BRO items are made with MedicationState
                                // 0 then 1, both with IsReference 0.
                                InspectionItem item = createItem(2, GlobalAttributes.GetString("workLedgerFormBroTitle"), iLoop, 0, 0);
                                inspectionItems.Add(item);
                                result = inspectionItemRepository.AddInspectionItem(item);
                                if (result < 0)
                                    break;
                            }
                        }
                        else
                        {
                            var item = inspectionItemRepository.GetInspectionItemById(referenceItemId);

                            // 第2次需要基于referenceItemId
                            InspectionItem item1 = createItem(2, GlobalAttributes.GetString("workLedgerFormBroTitle"), 1,1 , 0);
                            inspectionItems.Add(item1);
                            result = inspectionItemRepository.AddInspectionItem(item1);
                            if (result < 0)
                            {
                                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                                return;
                            }
                            SheetItemReference sheetItemReference = new SheetItemReference();
                            // Links the new item to referenceItemId; the Sync* readers below
                            // follow these links to find the earlier item. item1.Id is read after
                            // the insert.
                            sheetItemReference.ItemId = item1.Id.Value;
                            sheetItemReference.ReferenceItemId = int.Parse(referenceItemId);
                            sheetItemReference.Time = ToolManager.ConvertToTimeStamp(DateTime.Now);
                            result = sheetItemReferenceRepository.AddSheetItemReference(sheetItemReference);
                            if(result<0){
                                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                                return;
                            }

                        }
                    }

                    // result here is the last insert result from the item branch, or the
                    // basic-info result when sheetType made no items.
                    if (result > 0)
                    {
                        List<InspectionSheetAPIModel.InspectionItemAPIModel> apiItems = new List<InspectionSheetAPIModel.InspectionItemAPIModel>();
                        // Copies each stored item into an API model for the result; these carry
                        // only the item fields, no inspection results.
                        for (int i = 0; i < inspectionItems.Count; i++)
                        {
                            InspectionItem inspectionItem = inspectionItems[i];
                            InspectionSheetAPIModel.InspectionItemAPIModel apiModel = new InspectionSheetAPIModel.InspectionItemAPIModel();
                            ToolManager.ModelCopy(inspectionItem, apiModel);
                            apiItems.Add(apiModel);
                        }
                        // predPfm must be a PredictedPfm in the request; it is tied to the new
                        // sheet before insertion.
                        PredictedPfm predPfm = (PredictedPfm)parames["predPfm"];
                        predPfm.InspectionSheetId = investRecord.Id.Value;

                        // Only after the predicted values are stored is the result model built,
                        // the reference FVC and record list generated, and success reported, in
                        // that order.
                        if (predictedPfmRepository.AddPredictedPfm(predPfm) > 0)
                        {
                            investigationRecordAPIModel = InvestigationModelTransformation(investRecord, null, predPfm, apiItems,basicInfo);
                            GenerateReferenceFvcAndPfmRecordList(investRecord);
                            serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null );
                           
                        }
                        else
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null );
                        }
                    }
                    else
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null );
                    }
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null );
                }
            });
            task.Start();
        }

        /// <summary>
        /// Stamps the editing account, operator name and local update time onto the given sheet
        /// before saving it; a count above zero reports success, anything else a system error. Runs
        /// on a started task.
        /// </summary>
        internal void EditInspectionSheet(InspectionSheet sheet, IServerCallback serverCallBack)
        {
            Task task = new Task(()=>{
                var inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                sheet.UpdateId = int.Parse(GlobalAttributes.AccounrId);
                sheet.OperatorName = GlobalAttributes.OperatorName;
                sheet.LocalUpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                int result = inspectionSheetRepository.UpdateInspectionSheet(sheet);
                if(result > 0)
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

        /// <summary>
        /// Same as the InspectionSheet overload, but stamps the API model and converts it to a
        /// sheet before the update.
        /// </summary>
        internal void EditInspectionSheet(InspectionSheetAPIModel model, IServerCallback serverCallBack)
        {
            Task task = new Task(()=>{
                var inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                model.UpdateId = int.Parse(GlobalAttributes.AccounrId);
                model.OperatorName = GlobalAttributes.OperatorName;
                model.LocalUpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                InspectionSheet sheet = InvestigationRecordAPIModelToInvestigationRecord(model);
                int result = inspectionSheetRepository.UpdateInspectionSheet(sheet);
                if(result > 0)
                {
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null );
                }
            });
            task.Start();
        }

        /// <summary>
        /// Runs on the caller's thread and answers whether any item of the sheet has IsReference 1;
        /// a sheet with no items gives false.
        /// </summary>
        internal bool SyncExistReference(string inspectSheetId)
        {
            var inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
            var sheetItemRepository = RepositoryContainer.GetRepository<ISheetItemReferenceRepository>();

            List<object> itemList = inspectionItemRepository.GetInspectionItemsByInspectionSheetId(inspectSheetId);
            if (itemList.Count == 0)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    var item = (InspectionItem)itemList[i];
                    if (item.IsReference == 1)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Scans the sheet's items in returned order and takes the first item of type 1 or 2 that
        /// has a stored reference link, then loads the earlier item that link points to. Returns
        /// null when no such link exists, since inspectionItemId stays empty.
        /// </summary>
        internal InspectionItem SyncLoadReferenceFvcInspectionItem(string inspectSheetId)
        {
            var sheetItemRepository = RepositoryContainer.GetRepository<ISheetItemReferenceRepository>();
            var inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();

            // Types 1 and 2 are the ones AddInspectionSheet uses for FVC and BRO items.
            int[] fvcArray = new int[] { 1, 2 };

            List<object> itemList = inspectionItemRepository.GetInspectionItemsByInspectionSheetId(inspectSheetId);
            string inspectionItemId = "";
            for (int i = 0; i < itemList.Count; i++)
            {
                var item = (InspectionItem)itemList[i];
                if (fvcArray.Contains(item.Type))
                {
                    // Checks the count first so GetSheetItemReferenceByItemId is only called for
                    // items that have a link.
                    if (sheetItemRepository.CountByItemId(item.Id.ToString()) > 0)
                    {
                        inspectionItemId = sheetItemRepository.GetSheetItemReferenceByItemId(item.Id.ToString()).ReferenceItemId.ToString();
                        break;
                    }
                }
            }

            if (inspectionItemId == "")
            {
                return null;
            }
            else
            {
                var inspectionItem = inspectionItemRepository.GetInspectionItemById(inspectionItemId);
                return inspectionItem;
            }
        }

        /// <summary>
        /// Returns every item of the sheet that owns the referenced item, not the given sheet's
        /// items. Null when there is no reference or that sheet has no items; entries that are not
        /// InspectionItem become null through the as cast.
        /// </summary>
        internal List<InspectionItem> SyncLoadReferenceInspectionItems(string inspectSheetId)
        {
            var inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();

            var itemList = new List<InspectionItem>();

            InspectionItem FvcInspectionItem = SyncLoadReferenceFvcInspectionItem(inspectSheetId);
            if (FvcInspectionItem == null)
            {
                return null;
            }
            var items = inspectionItemRepository.GetInspectionItemsByInspectionSheetId(
                    FvcInspectionItem.InspectionSheetId.ToString()
                );
            if (items != null && items.Count > 0)
            {
                items.ForEach(obj =>
                {
                    itemList.Add(obj as InspectionItem);
                });
            }
            else
            {
                return null;
            }

            return itemList;
        }

        /// <summary>
        /// Like SyncLoadReferenceInspectionItems, but each item of the referenced sheet is turned
        /// into an API model with its results, and with raw records when needRaws is true. Null
        /// when there is no reference or no items.
        /// </summary>
        internal List<InspectionSheetAPIModel.InspectionItemAPIModel> SyncLoadReferenceInspectionItemAPIModels(string inspectSheetId, bool needRaws)
        {
            var inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
            var fvcInspectionResultRepository = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
            List<InspectionSheetAPIModel.InspectionItemAPIModel> items = new List<InspectionSheetAPIModel.InspectionItemAPIModel>();


            InspectionItem FvcInspectionItem = SyncLoadReferenceFvcInspectionItem(inspectSheetId);
            if (FvcInspectionItem == null)
            {
                return null;
            }
            var inspections = inspectionItemRepository.GetInspectionItemsByInspectionSheetId(FvcInspectionItem.InspectionSheetId.ToString());
            if (inspections != null && inspections.Count > 0)
            {
                foreach (InspectionItem item in inspections)
                {
                	var apiItem = SyncTransformInspectionItem(item, needRaws);
                    items.Add(apiItem);
                }

            }
            else
            {
                return null;
            }

            return items;
        }

        /// <summary>
        /// Loads the raw records of the referenced item only, each joined with its extension record
        /// and device model. Null when there is no reference; an empty list when the item has no
        /// raw records.
        /// </summary>
        internal List<FvcPfmRecordAPIModel> SyncLoadReferencePfmRecordList(string inspectSheetId)
        {
            List<FvcPfmRecordAPIModel> PfmList = new List<FvcPfmRecordAPIModel>();
            var sheetItemRepository = RepositoryContainer.GetRepository<ISheetItemReferenceRepository>();
            var inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
            IRawPfmRecordRepository rawPfmRecordRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
            var rawPfmRecordExtRepository = RepositoryContainer.GetRepository<IRawPfmRecordExtRepository>();
            var deviceInfoRepository = RepositoryContainer.GetRepository<IDeviceInfoRepository>();
            var InspectionItem = SyncLoadReferenceFvcInspectionItem(inspectSheetId);
            if (InspectionItem == null)
            {
                return null;
            }
            var rawList = rawPfmRecordRepository.GetRawPfmRecordsByItemId(InspectionItem.Id.ToString());
            for (int i = 0; i < rawList.Count; i++)
            {
                var row = (RawPfmRecord)rawList[i];
                var rawExt = rawPfmRecordExtRepository.GetRawPfmRecordExtByRawRecordId(row.Id.ToString());
                FvcPfmRecordAPIModel pfmRecordAPIModel = RawPfmRecordToPfmRecordAPIModel(row, rawExt);
                var device = deviceInfoRepository.GetDeviceInfoById(row.DeviceId.ToString());
                pfmRecordAPIModel.DeviceModel = device.DeviceModel;
                PfmList.Add(pfmRecordAPIModel);
            }
            return PfmList;
        }

        /// <summary>
        /// Returns default(T2), null for class types, when t1 is null; otherwise creates a T2
        /// through its parameterless constructor and copies t1's values into it.
        /// </summary>
        private T2 InspectionResultCopy<T1, T2>(T1 t1)
        {
            T2 result = default(T2);
            if (t1 != null)
            {
                result = Activator.CreateInstance<T2>();
                ToolManager.ModelCopy(t1, result);
            }
            return result;
        }

        // needRaw =false 表示 不需要携带原始数据
        private InspectionSheetAPIModel.InspectionItemAPIModel SyncTransformInspectionItem(InspectionItem item,bool needRaw = false){
            // A null item gives null, so callers passing a missing reference item get null back.
            if(item == null) { return null; }
            var apiItem = new InspectionSheetAPIModel.InspectionItemAPIModel();
            ToolManager.ModelCopy(item, apiItem);
            var deviceInfoRepository = RepositoryContainer.GetRepository<IDeviceInfoRepository>();
            // {Fvc，BRO}
            if(item.Type == (int)StateUtils.InspectionTypeEnum.FVC || item.Type == (int)StateUtils.InspectionTypeEnum.EVC)
            {
                var fvcInspectionResultRepository = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
                var fvcInspectionResult = fvcInspectionResultRepository.GetFvcInspectionResultByInspectionItemId(item.Id.ToString());
                var fvc = InspectionResultCopy<FvcInspectionResult, InspectionSheetAPIModel.FvcInspectionResultAPIModel>(fvcInspectionResult);
                apiItem.FvcInspectionResult = fvc;
                if(needRaw)
                {
                    IRawPfmRecordRepository rawPfmRecordRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
                    var rawPfmRecordExtRepository = RepositoryContainer.GetRepository<IRawPfmRecordExtRepository>();

                    List<FvcPfmRecordAPIModel> pfmRecords = new List<FvcPfmRecordAPIModel>();
                    var rawList = rawPfmRecordRepository.GetRawPfmRecordsByItemId(item.Id.ToString());
                    for (int i = 0; i < rawList.Count; i++)
                    {
                        var row = (RawPfmRecord)rawList[i];
                        // Each raw record takes the item's sheet id before conversion, so the API
                        // model carries the sheet it belongs to.
                        row.InspectionSheetId = item.InspectionSheetId;
                        var device =  deviceInfoRepository.GetDeviceInfoById(row.DeviceId.ToString());
                        var rawExt = rawPfmRecordExtRepository.GetRawPfmRecordExtByRawRecordId(row.Id.ToString());
                        var pfmRecordAPIModel = RawPfmRecordToPfmRecordAPIModel(row, rawExt);
                        pfmRecordAPIModel.DeviceModel = device.DeviceModel;
                        pfmRecords.Add(pfmRecordAPIModel);
                    }
                    apiItem.FvcPfmRecordList = pfmRecords;
                }
            }else if(item.Type == (int)StateUtils.InspectionTypeEnum.MVV){
                var mvvInspectionResultRepository = RepositoryContainer.GetRepository<IMvvInspectionResultRepository>();
                var mvvInspectionResult = mvvInspectionResultRepository.GetMvvInspectionResultByInspectionItemId(item.Id.ToString());
                var mvv = InspectionResultCopy<MvvInspectionResult, InspectionSheetAPIModel.MvvInspectionResultAPIModel>(mvvInspectionResult);
                apiItem.MvvInspectionResult = mvv;
                if (needRaw)
                {
                    IMvvRawPfmRecordRepository rawPfmRecordRepository = RepositoryContainer.GetRepository<IMvvRawPfmRecordRepository>();
                    List<MvvRawPfmRecordAPIModel> pfmRecords = new List<MvvRawPfmRecordAPIModel>();
                    var rawList = rawPfmRecordRepository.GetMvvRawPfmRecordsByItemId(item.Id.ToString());
                    foreach (MvvRawPfmRecord row in rawList)
                    {
                        var pfmRecordAPIModel = new MvvRawPfmRecordAPIModel();
                        // MVV and VC raw records are copied by matching property names, and
                        // DeviceVersion is filled from the device's serial number, which the FVC
                        // branch does not do.
                        ToolManager.ModelCopySameName(row, pfmRecordAPIModel);
                        var device = deviceInfoRepository.GetDeviceInfoById(row.DeviceId.ToString());
                        pfmRecordAPIModel.DeviceModel = device.DeviceModel;
                        pfmRecordAPIModel.DeviceVersion = device.DeviceSn;
                        pfmRecords.Add(pfmRecordAPIModel);
                    }
                    apiItem.MvvPfmRecordList = pfmRecords;
                }
            }else{
				var vcInspectionResultRepository = RepositoryContainer.GetRepository<IVcInspectionResultRepository>();
                var vcInspectionResult = vcInspectionResultRepository.GetVcInspectionResultByInspectionItemId(item.Id.ToString());
                var vc = InspectionResultCopy<VcInspectionResult, InspectionSheetAPIModel.VcInspectionResultAPIModel>(vcInspectionResult);
                apiItem.VcInspectionResult = vc;
                if (needRaw)
                {
                    IVcRawPfmRecordRepository rawPfmRecordRepository = RepositoryContainer.GetRepository<IVcRawPfmRecordRepository>();
                    List<VcRawPfmRecordAPIModel> pfmRecords = new List<VcRawPfmRecordAPIModel>();
                    var rawList = rawPfmRecordRepository.GetVcRawPfmRecordsByItemId(item.Id.ToString());
                    foreach (VcRawPfmRecord row in rawList)
                    {
                        var pfmRecordAPIModel = new VcRawPfmRecordAPIModel();
                        ToolManager.ModelCopySameName(row, pfmRecordAPIModel);
                        var device = deviceInfoRepository.GetDeviceInfoById(row.DeviceId.ToString());
                        pfmRecordAPIModel.DeviceModel = device.DeviceModel;
                        pfmRecordAPIModel.DeviceVersion = device.DeviceSn;
                        pfmRecords.Add(pfmRecordAPIModel);
                    }
                    apiItem.VcPfmRecordList = pfmRecords;
                }
            }
           return apiItem;
        }

        /// <summary>
        /// Returns the referenced item as an API model with its result but no raw records, or null
        /// when the sheet has no reference link.
        /// </summary>
        internal InspectionSheetAPIModel.InspectionItemAPIModel SyncLoadReferenceInspectionItemAPIModel(string inspectSheetId)
        {
            var inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
            var fvcInspectionResultRepository = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
            var referenceFvcItem = SyncLoadReferenceFvcInspectionItem(inspectSheetId);
            var apiItem = SyncTransformInspectionItem(referenceFvcItem, false);
            return apiItem;
        }
    }
}
