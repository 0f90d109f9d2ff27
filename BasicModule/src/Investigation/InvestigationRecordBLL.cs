/*
 * Reads and writes spirometry inspection data through repositories from RepositoryContainer and
 * reports back through an IServerCallback (CallBackCorrect on success, CallBackInCorrect on
 * error). Most methods build a Task, start it and return at once, so results reach the callback
 * only after the method has returned; SyncAddMvvRawPfmRecord and SyncAddVcRawPfmRecord instead run
 * on the caller's thread. Predicted values and FVC results come from a Type passed in the
 * parameter dictionary: it is instantiated and its GetModelPredictedPfm and GetFvcInspectionResult
 * methods are called by reflection. The backfill feeds each item's selected trials to the static
 * GetFvcOptimunPfm and GetQualityLevel. Added MVV and VC records are also appended to the cached
 * sheet in investigationRecordAPIModel when its Id matches.
 */
using BasicModule.Investigation.Model;
using BleController;
using DataSync.Repository;
using Model;
using Model.IRepository;
using Tool;
using Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
namespace BasicModule.Investigation
{
    public partial class InvestigationRecordBLL
    {
        #region Field
        #region 属性
        private int _pageSize;
        private string _patientId;
        private string _lungReportPatientId;
        private int _importType;
        #endregion

        #region 字段
        /// <summary>
        /// 换送检单数据用
        /// </summary>
        internal bool _existBaseInfo;
        internal FvcPfmRecordAPIModel _referenceFvc;
        internal InspectionSheet _inspectionSheet;
        internal InspectionSheetAPIModel _inspectionSheetAPIModel;
        internal InspectionSheetAPIModel _referenceInspectSheet;
        private List<InspectionSheetAPIModel> investionRecordList;
        private List<InspectionSheetAPIModel> _lungReportInvestionRecordList;
        private List<TemplateAPIModel> _templateList = new List<TemplateAPIModel>();
        private List<FvcPfmRecordAPIModel> rawPfmRecordList;
        private List<FvcPfmRecordAPIModel> rawHistoryPfmRecordList;
        private List<FvcPfmRecordAPIModel> hisPfmRecordList;
        /// <summary>
        /// Cached sheet that SyncAddMvvRawPfmRecord and SyncAddVcRawPfmRecord append new records
        /// to, but only when its Id equals the record's InspectionSheetId.
        /// </summary>
        private InspectionSheetAPIModel investigationRecordAPIModel;
        private InspectionSheetAPIModel _todayUnFinishSheet;
        /// <summary>
        /// 对比的FVC参考PFM列表
        /// </summary>
        private List<FvcPfmRecordAPIModel> _referenceBeforePfmRecordList;
        private List<InspectionSheetAPIModel> _allPatientInvestionRecordList;
        private List<InspectionSheetAPIModel> _importSheetList;
        private List<PredictedPfm> _predictedPfmList;
        /// <summary>
        /// 肺功能选择性禁忌症ID
        /// </summary>
        private string _referInspectionItemId;
        private int _allPatientLungTotalCount;
        private int _allPatientLungNoReportCount;
        private int _allPatientBronchialTotalCount;
        private int _allPatientBronchialNoReportCount;
        private int _allPatientNoReportTotalCount;
        private int _allPatientTotalCount;
        #endregion
        private string SheetNumber;
        private string InspectionTime;
        #endregion

        #region Method

        /// <summary>
        /// Returns the _existBaseInfo flag unchanged; no repository is touched.
        /// </summary>
        internal bool GetExistInspectionSheetBaseInfo()
        {
            return _existBaseInfo;
        }

        #region Backfill, best FVC trial and quality grade
        /// <summary>
        /// Pairs every raw FVC record with the Age stored on its inspection sheet, as dictionaries
        /// keyed "age" and "raw". A null repository result gives an empty list. No fault
        /// continuation is attached here, unlike LoadFailUploadInspectionSheet, so the callback is
        /// reached only when the whole loop completes.
        /// </summary>
        internal void LoadRawFvcRecordsWithAge(IServerCallback serverCallBack)
        {
            Task asyncTask = new Task(() =>
            {
                IRawPfmRecordRepository rawPfmRecordRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
                IInspectionItemRespository inspectionItemRepository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                IInspectionSheetRepository inspectionSheetRes = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                List<Dictionary<string, object>> dataList = new List<Dictionary<string, object>>();
                List<object> rawList = rawPfmRecordRepository.GetRawPfmRecords();
                if (rawList != null)
                {
                    foreach (RawPfmRecord raw in rawList)
                    {
                        // One sheet lookup per raw record. The Age is read straight from the
                        // returned sheet.
                        InspectionSheet inspectionSheetTemp = inspectionSheetRes.GetInspectionSheetById(raw.InspectionSheetId.ToString());
                        Dictionary<string, object> dataTemp = new Dictionary<string, object>();
                        dataTemp.Add("age", inspectionSheetTemp.Age);
                        dataTemp.Add("raw", raw);
                        dataList.Add(dataTemp);
                    }
                }
                serverCallBack.CallBackCorrect(dataList);
            });
            asyncTask.Start();
        }
        /// <summary>
        /// Fills in missing derived data for every inspection sheet. First, a sheet without a
        /// PredictedPfm row gets one, computed and inserted. Then, for sheets with SheetStatus 1,
        /// each item without an FvcInspectionResult gets one, built from its selected trials.
        /// parames must hold "Type" (a type with a parameterless constructor) and "fvcPreType" (an
        /// integer string). Insert failures are only written to the console, and
        /// CallBackCorrect(null) is called whatever happened.
        /// </summary>
        internal void BackfillPredictedAndFvcResults(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            Task asyncTask = new Task(() =>
            {
                IInspectionSheetRepository inspectionSheetRes = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                IPredictedPfmRepository predictedPfmRes = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
                IFvcInspectionResultRepository fvcInspectionResRes = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
                IInspectionItemRespository inspectionItemResRes = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                IRawPfmRecordRepository rawPfmResRes = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
                Type type = parames["Type"] as Type;
                // A single instance serves every sheet. Both reflective calls below use it.
                object obj = Activator.CreateInstance(type);
                int FvcPreType = int.Parse(parames["fvcPreType"].ToString());
                List<object> inspectionSheetList = inspectionSheetRes.GetInspectionSheets();
                List<InspectionItem> inspectionItemList = new List<InspectionItem>();
                foreach (InspectionSheet sheet in inspectionSheetList)
                {
                    PredictedPfm predictPfm = predictedPfmRes.GetPredictedPfmByInspectionSheetId(sheet.Id.ToString());
                    if (predictPfm == null)
                    {
                        MethodInfo predictFun = type.GetMethod("GetModelPredictedPfm");
                        // Argument order must match GetModelPredictedPfm. Age is taken from birth
                        // at the inspection time, and height and weight are parsed with
                        // double.Parse, so a non-numeric value throws and ends the task. The
                        // as-cast yields null if the method returns another type.
                        predictPfm = predictFun.Invoke(obj, new object[] { sheet.Sex, Tool.ToolManager.GetMoreAccurateAge(sheet.Birth.ToString(), sheet.InspectionTime.ToString()), double.Parse(sheet.Height), double.Parse(sheet.Weight), sheet.PatientId.ToString(), FvcPreType, sheet.Ethnicity }) as PredictedPfm;
                        // The sheet Id is set before the insert so the new row is linked to its
                        // sheet.
                        predictPfm.InspectionSheetId = sheet.Id.Value;
                        int result = predictedPfmRes.AddPredictedPfm(predictPfm);
                        if (result < 0)
                        {
                            Console.WriteLine("error");
                        }
                    }
                    // Only sheets with SheetStatus 1 get FVC results. predictPfm here is either
                    // the stored row or the one just inserted above.
                    if (sheet.SheetStatus == 1)
                    {
                        List<object> itemList = inspectionItemResRes.GetInspectionItemsByInspectionSheetId(sheet.Id.ToString());
                        foreach (InspectionItem itemTemp in itemList)
                        {

                            FvcInspectionResult fvcResultOfServer = fvcInspectionResRes.GetFvcInspectionResultByInspectionItemId(itemTemp.Id.ToString());
                            // Items that already have a stored result are skipped, so running the
                            // backfill again only touches items still missing one.
                            if (fvcResultOfServer == null)
                            {
                                List<object> rawRecordList = rawPfmResRes.GetRawPfmRecordsByItemId(itemTemp.Id.ToString());
                                List<FvcPfmRecordAPIModel> FvcPfmRecordList = new List<FvcPfmRecordAPIModel>();
                                foreach (RawPfmRecord recordTemp in rawRecordList)
                                {
                                    // Only trials with IsSelect 1 count toward the best trial and
                                    // the quality grades.
                                    if (recordTemp.IsSelect == 1)
                                    {
                                        FvcPfmRecordAPIModel recordTempModel = RawPfmRecordToPfmRecordAPIModel(recordTemp, null);
                                        FvcPfmRecordList.Add(recordTempModel);
                                    }
                                }
                                // With no selected trial the list is empty: bestRecord is null and
                                // both grades below come out "F".
                                FvcPfmRecordAPIModel bestRecord = GetFvcOptimunPfm(FvcPfmRecordList);
                                PredictedPfmAPIModel predictModel = new PredictedPfmAPIModel();
                                // The stored predicted entity is copied into the API model shape
                                // that GetFvcInspectionResult takes.
                                ToolManager.ModelCopy(predictPfm, predictModel);
                                MethodInfo fvcResultFun = type.GetMethod("GetFvcInspectionResult");
                                InspectionSheetAPIModel.FvcInspectionResultAPIModel fvcResultModel = fvcResultFun.Invoke(obj, new object[] { bestRecord, predictModel }) as InspectionSheetAPIModel.FvcInspectionResultAPIModel;
                                // The grades use age at the inspection time. FEV1 and FVC are
                                // graded separately from the same trial list.
                                fvcResultModel.Fev1QualityLevel = GetQualityLevel(FvcPfmRecordList, ToolManager.GetMoreAccurateAge(sheet.Birth.ToString(), sheet.InspectionTime.ToString()), (int)InspectionSheetAPIModel.FvcInspectionResultAPIModel.InspectionResultType.Fev1);
                                fvcResultModel.FvcQualityLevel = GetQualityLevel(FvcPfmRecordList, ToolManager.GetMoreAccurateAge(sheet.Birth.ToString(), sheet.InspectionTime.ToString()), (int)InspectionSheetAPIModel.FvcInspectionResultAPIModel.InspectionResultType.Fvc);
                                fvcResultOfServer = new FvcInspectionResult();
                                // Same-named properties go from the API model into the entity. The
                                // item and patient keys are then set explicitly.
                                ToolManager.ModelCopySameName(fvcResultModel, fvcResultOfServer);
                                fvcResultOfServer.InspectionItemId = itemTemp.Id.Value;
                                fvcResultOfServer.PatientId = sheet.PatientId;
                                int status = fvcInspectionResRes.AddFvcInspectionResult(fvcResultOfServer);
                                if (status < 0)
                                {
                                    Console.WriteLine("=====================");
                                }
                            }
                        }
                    }
                }
                serverCallBack.CallBackCorrect(null);
            });
            asyncTask.Start();
        }

        /// <summary>
        /// Picks the best FVC trial. Fev1, Fvc and Pef are parsed as integers, with null read as 0.
        /// The trial with the largest Fev1+Fvc wins, and ties go to the larger Pef. Its Fev1 and
        /// Fvc are then replaced by the largest Fev1 and the largest Fvc across all trials.
        /// Example: (Fev1, Fvc, Pef) = (2800, 3500, 400), (2900, 3400, 450), (2700, 3300, 500)
        /// gives sums 6300, 6300, 6000. The tie at 6300 goes to the second trial (Pef 450), and the
        /// result has Fev1 2900 and Fvc 3500. Null or empty input returns null.
        /// </summary>
        public static FvcPfmRecordAPIModel GetFvcOptimunPfm(List<FvcPfmRecordAPIModel> tempList)
        {
            //输出最佳值
            if (tempList == null || tempList.Count == 0)
            {
                return null;
            }
            List<FvcPfmRecordAPIModel> datas = new List<FvcPfmRecordAPIModel>();
            tempList.ForEach(item =>
            {
                // The method works on Clone() results of the input items.
                datas.Add(item.Clone());
            });
            FvcPfmRecordAPIModel resultModel = new FvcPfmRecordAPIModel();
            List<int> fev1List = new List<int>();
            List<int> fvcList = new List<int>();
            List<int> fev1AndFvcResultList = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                FvcPfmRecordAPIModel modelTemp = datas[i].Clone();
                int fev1Temp = 0;
                int fvcTemp = 0;
                if (modelTemp.Fev1 != null)
                {
                    // int.Parse throws on a non-integer string such as a decimal value.
                    fev1Temp = int.Parse(modelTemp.Fev1);
                }
                if (modelTemp.Fvc != null)
                {
                    fvcTemp = int.Parse(modelTemp.Fvc);
                }
                fev1List.Add(fev1Temp);
                fvcList.Add(fvcTemp);
                fev1AndFvcResultList.Add(fev1Temp + fvcTemp);
            }
            // Max is safe here because the empty case has already returned.
            int maxFev1AndFvc = fev1AndFvcResultList.Max();
            // Collects the Pef of every trial that reaches the largest Fev1+Fvc sum, to break
            // ties.
            List<int> fev1MaxFev1AndFvcList = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                FvcPfmRecordAPIModel modelTemp = datas[i].Clone();
                int fev1Temp = 0;
                int fvcTemp = 0;
                int pefTemp = 0;
                if (modelTemp.Fev1 != null)
                {
                    fev1Temp = int.Parse(modelTemp.Fev1);
                }
                if (modelTemp.Fvc != null)
                {
                    fvcTemp = int.Parse(modelTemp.Fvc);
                }
                if (modelTemp.Pef != null)
                {
                    pefTemp = int.Parse(modelTemp.Pef);
                }
                int fev1AndFvcResultTemp = fev1Temp + fvcTemp;
                if (fev1AndFvcResultTemp == maxFev1AndFvc)
                {
                    fev1MaxFev1AndFvcList.Add(pefTemp);
                }
            }
            FvcPfmRecordAPIModel largestModel = new FvcPfmRecordAPIModel();
            // With a single trial at the maximum sum, IndexOf finds exactly that trial.
            if (fev1MaxFev1AndFvcList.Count == 1)
            {
                largestModel = datas[fev1AndFvcResultList.IndexOf(maxFev1AndFvc)].Clone();

            }
            else
            {
                for (int i = 0; i < datas.Count; i++)
                {
                    FvcPfmRecordAPIModel modelTemp = datas[i].Clone();
                    int fev1Temp = 0;
                    int fvcTemp = 0;
                    int pefTemp = 0;
                    if (modelTemp.Fev1 != null)
                    {
                        fev1Temp = int.Parse(modelTemp.Fev1);
                    }
                    if (modelTemp.Fvc != null)
                    {
                        fvcTemp = int.Parse(modelTemp.Fvc);
                    }
                    if (modelTemp.Pef != null)
                    {
                        pefTemp = int.Parse(modelTemp.Pef);
                    }
                    int fev1AndFvcResultTemp = fev1Temp + fvcTemp;
                    // When several trials share both the maximum sum and the maximum Pef, the loop
                    // keeps going, so the last of them is kept.
                    if (fev1AndFvcResultTemp == maxFev1AndFvc && pefTemp == fev1MaxFev1AndFvcList.Max())
                    {
                        largestModel = modelTemp;
                    }
                }
            }
            resultModel = largestModel;
            // The overwritten values may come from different trials than the one kept in
            // resultModel.
            resultModel.Fev1 = fev1List.Max().ToString();
            resultModel.Fvc = fvcList.Max().ToString();
            // When the chosen trial has no Fev1per, it is replaced by the first trial with the
            // maximum sum. That replacement keeps its own Fev1 and Fvc, not the maxima set just
            // above.
            if (resultModel.Fev1per == null)
            {
                resultModel = datas[fev1AndFvcResultList.IndexOf(maxFev1AndFvc)].Clone();
            }
            if (resultModel.Fev1per != null)
            {
                // Rounds Fev1per to the nearest 10 by scaling down by 1000, rounding to two
                // decimals away from zero and scaling back. Example: "1234" becomes 1.234, then
                // 1.23, then "1230".
                resultModel.Fev1per = ((Math.Round(double.Parse(resultModel.Fev1per) * 0.001, 2, MidpointRounding.AwayFromZero)) * 1000).ToString();
            }
            return resultModel;
        }



        

        /// <summary>
        /// Grades trial repeatability from A to F for FEV1 or FVC, chosen by type. No trials gives
        /// "F" and a single trial gives "E". Otherwise the gap between the largest and
        /// second-largest value decides the grade, and "A" additionally needs at least three
        /// trials, with "B" otherwise. Any other type value leaves the list empty, and Max then
        /// throws InvalidOperationException. int.Parse throws when the chosen field is null.
        /// </summary>
        public static string GetQualityLevel(List<FvcPfmRecordAPIModel> datas, int age, int type)
        {
            if (datas == null || datas.Count == 0)
            {
                return "F";
            }
            if (datas.Count == 1)
            {
                return "E";
            }
            List<int> tempList = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                FvcPfmRecordAPIModel modelTemp = datas[i];
                if (type == (int)InspectionSheetAPIModel.FvcInspectionResultAPIModel.InspectionResultType.Fev1)
                {
                    tempList.Add(int.Parse(modelTemp.Fev1));
                }
                else if (type == (int)InspectionSheetAPIModel.FvcInspectionResultAPIModel.InspectionResultType.Fvc)
                {
                    tempList.Add(int.Parse(modelTemp.Fvc));
                }
            }
            int maxValue = tempList.Max();
            // Remove drops only one occurrence, so when two trials tie for the largest value,
            // minValue equals maxValue and minus is 0.
            tempList.Remove(maxValue);
            int minValue = tempList.Max();
            int minus = maxValue - minValue;
            // Relative gap against the largest value. If maxValue is 0, this is a double division
            // giving NaN or infinity, and every percent test is then false.
            double percent = ((minus * 1.00) / maxValue);
            // Over 60 the grade uses the absolute gap alone. Example: values 3000 and 2982 give a
            // gap of 18, which is over 15 but at most 20, so the grade is "C".
            if (age > 60)
            {
                if (minus <= 15)
                {
                    if (datas.Count >= 3)
                    {
                        return "A";
                    }
                    return "B";
                }
                else if (minus <= 20)
                {
                    return "C";
                }
                else if (minus <= 25)
                {
                    return "D";
                }
                else
                {
                    return "E";
                }
            }
            else
            {
                // At 60 or under, a small absolute or relative gap passes. Example: 3000, 2985 and
                // 2900 give a gap of 15 and a percent of 0.005, which passes this test; with three
                // trials the grade is "A".
                if (minus <= 10 || percent <= 0.1)
                {
                    if (datas.Count >= 3)
                    {
                        return "A";
                    }
                    return "B";
                }
                else if (minus <= 15 || percent <= 0.1)
                {
                    return "C";
                }
                else if (minus <= 20 || percent <= 0.1)
                {
                    return "D";
                }
                else
                {
                    return "E";
                }
            }
        }
        #endregion

        /// <summary>
        /// Finds sheets whose push_result is 1 or 2, with sys_state 0, source 4 or 5 and a non-zero
        /// sheet_status. parames["state"] picks the reply: 0 gives the row count as a long, 1 gives
        /// the entity list, 2 gives API models, and any other value gives null. The request
        /// dictionary is returned with the result so the caller can match replies to requests.
        /// </summary>
        internal void LoadFailUploadInspectionSheet(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            Task asyncTask = new Task(() =>
            {
                int state = int.Parse(parames["state"].ToString());
                IInspectionSheetRepository inspectionSheetResp = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                string selectSql = "select * from " + inspectionSheetResp.GetTableName() + " where (push_result = 1 or  push_result = 2) and sys_state = 0 and (source = 4 or source = 5) and sheet_status != 0 ";
                object result = null;
                if (state == 0)
                {
                    // The count query reuses the same filter by swapping the leading "select * "
                    // for "select count(*) ". This only works while the select string keeps that
                    // exact prefix.
                    selectSql = selectSql.Replace("select * ", "select count(*) ");
                    long count = inspectionSheetResp.CountByOriginalSql(selectSql);
                    result = count;
                }
                else if (state == 1 || state == 2)
                {
                    List<InspectionSheet> inspections = inspectionSheetResp.GetByOriginalSql(selectSql);
                    // A null query result is replaced by an empty list, so states 1 and 2 always
                    // deliver a list.
                    if (inspections == null)
                    {
                        inspections = new List<InspectionSheet>();
                    }
                    if (state == 1)
                    {
                        result = inspections;
                    }
                    else
                    {
                        List<InspectionSheetAPIModel> inspectionsTemps = new List<InspectionSheetAPIModel>();
                        foreach (InspectionSheet insp in inspections)
                        {
                            InspectionSheetAPIModel inspModel = GenerateInspectionSheetAPIModel(insp);
                            inspectionsTemps.Add(inspModel);
                        }
                        result = inspectionsTemps;
                    }
                }
                serverCallBack.CallBackCorrect(result, parames);
            });
            // The continuation runs on any fault of the task, including one thrown by
            // CallBackCorrect itself. It then reports ERRCODE_SYS_ERROR with an empty message.
            asyncTask.ContinueWith(t => serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null), TaskContinuationOptions.OnlyOnFaulted);
            asyncTask.Start();
        }
        
        /// <summary>
        /// Loads the MVV raw records of the item in parames["itemId"]. Each record is copied into
        /// an API model, and its DeviceModel and DeviceVersion are filled from the DeviceInfo row
        /// named by its DeviceId. That is one device lookup per record.
        /// </summary>
        internal void LoadMvvRawPfmRecord(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            Task asyncTask = new Task(() =>
            {
                IMvvRawPfmRecordRepository mvvRawPfmRecordRepository = RepositoryContainer.GetRepository<IMvvRawPfmRecordRepository>();
                IDeviceInfoRepository deviceInfoRepository = RepositoryContainer.GetRepository<IDeviceInfoRepository>();
                string itemId = parames["itemId"].ToString();
                List<MvvRawPfmRecordAPIModel> mvvRawPfmRecordModelList = new List<MvvRawPfmRecordAPIModel>();
                List<object> mvvRawPfmRecordList = mvvRawPfmRecordRepository.GetMvvRawPfmRecordsByItemId(itemId);
                foreach (MvvRawPfmRecord mvvRawPfmRecord in mvvRawPfmRecordList)
                {
                    MvvRawPfmRecordAPIModel mvvRawPfmRecordModel = new MvvRawPfmRecordAPIModel();
                    ToolManager.ModelCopySameName(mvvRawPfmRecord, mvvRawPfmRecordModel);
                    DeviceInfo deviceInfo = deviceInfoRepository.GetDeviceInfoById(mvvRawPfmRecord.DeviceId.ToString());
                    mvvRawPfmRecordModel.DeviceModel = deviceInfo.DeviceModel;
                    mvvRawPfmRecordModel.DeviceVersion = deviceInfo.DeviceVersion;
                    mvvRawPfmRecordModelList.Add(mvvRawPfmRecordModel);
                }
                serverCallBack.CallBackCorrect(mvvRawPfmRecordModelList);
            });
            asyncTask.Start();
        }
        /// <summary>
        /// Same flow as LoadMvvRawPfmRecord, but for VC raw records and their devices.
        /// </summary>
        internal void LoadVcRawPfmRecord(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            Task asyncTask = new Task(() =>
            {
                IVcRawPfmRecordRepository vcRawPfmRecordRepository = RepositoryContainer.GetRepository<IVcRawPfmRecordRepository>();
                IDeviceInfoRepository deviceInfoRepository = RepositoryContainer.GetRepository<IDeviceInfoRepository>();
                string itemId = parames["itemId"].ToString();
                List<VcRawPfmRecordAPIModel> vcRawPfmRecordModelList = new List<VcRawPfmRecordAPIModel>();
                List<object> vcRawPfmRecordList = vcRawPfmRecordRepository.GetVcRawPfmRecordsByItemId(itemId);
                foreach (VcRawPfmRecord vcRawPfmRecord in vcRawPfmRecordList)
                {
                    VcRawPfmRecordAPIModel vcRawPfmRecordModel = new VcRawPfmRecordAPIModel();
                    ToolManager.ModelCopySameName(vcRawPfmRecord, vcRawPfmRecordModel);
                    DeviceInfo deviceInfo = deviceInfoRepository.GetDeviceInfoById(vcRawPfmRecord.DeviceId.ToString());
                    vcRawPfmRecordModel.DeviceModel = deviceInfo.DeviceModel;
                    vcRawPfmRecordModel.DeviceVersion = deviceInfo.DeviceVersion;
                    vcRawPfmRecordModelList.Add(vcRawPfmRecordModel);
                }
                serverCallBack.CallBackCorrect(vcRawPfmRecordModelList);
            });
            asyncTask.Start();
        }
        /// <summary>
        /// Stores an MVV raw record on the caller's thread. The device is looked up by serial
        /// number, model and version together, and added when no such row exists. Its Id then
        /// becomes the record's DeviceId. On success the caller's model gets the stored Id and
        /// DeviceId, the matching cached sheet gets the model, and the callback receives the stored
        /// entity rather than the model.
        /// </summary>
        internal void SyncAddMvvRawPfmRecord(MvvRawPfmRecordAPIModel model, IServerCallback serverCallBack)
        {
            IMvvRawPfmRecordRepository mvvRawPfmRecordRepository = RepositoryContainer.GetRepository<IMvvRawPfmRecordRepository>();
            IDeviceInfoRepository deviceInfoRepository = RepositoryContainer.GetRepository<IDeviceInfoRepository>();
            MvvRawPfmRecord mvvRawPfmRecord = new MvvRawPfmRecord();
            ToolManager.ModelCopySameName<MvvRawPfmRecordAPIModel, MvvRawPfmRecord>(model,mvvRawPfmRecord);
            // A device row is reused only when serial number, model and version all match. A
            // change in any of them means a new device row.
            DeviceInfo deviceInfo = deviceInfoRepository.GetDeviceInfoByDeviceSnAndDeviceModelAndDeviceVersion(model.DeviceSn,model.DeviceModel,model.DeviceVersion);
            if (deviceInfo == null)
            {
                DeviceInfo deviceInfoTemp = new DeviceInfo();
                deviceInfoTemp.DeviceModel = model.DeviceModel;
                deviceInfoTemp.DeviceSn = model.DeviceSn;
                deviceInfoTemp.DeviceVersion = model.DeviceVersion;
                if (deviceInfoRepository.AddDeviceInfo(deviceInfoTemp) <= 0)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                }
                // The freshly added object is used as-is, and its Id is read from it two lines
                // below.
                deviceInfo = deviceInfoTemp;
            }
            mvvRawPfmRecord.DeviceId = deviceInfo.Id.Value;
            int idTemp = mvvRawPfmRecordRepository.AddMvvRawPfmRecord(mvvRawPfmRecord);
            if (idTemp > 0)
            {
                // The ids go onto the caller's model before it is cached, so the cached entry
                // carries the stored identifiers.
                model.Id = mvvRawPfmRecord.Id.ToString();
                model.DeviceId = mvvRawPfmRecord.DeviceId;
                // Keeps the in-memory sheet in step with the database. Only the cached sheet with
                // the same Id gets the record, and it goes once into every item of Type 3 (the
                // device delivers a result again with its curve; the row is then updated).
                if (investigationRecordAPIModel != null && investigationRecordAPIModel.Id == model.InspectionSheetId)
                {
                    foreach(InspectionSheetAPIModel.InspectionItemAPIModel itemTemp in investigationRecordAPIModel.InspectionItemList){
                        if (itemTemp.Type == (int)StateUtils.InspectionTypeEnum.MVV)
                        {
                            if (itemTemp.MvvPfmRecordList == null)
                            {
                                itemTemp.MvvPfmRecordList = new List<MvvRawPfmRecordAPIModel>();
                            }
                            // Contains compares with the API model's Equals, which stops the same
                            // model from being added twice to one item.
                            if (!itemTemp.MvvPfmRecordList.Contains(model))
                            {
                                itemTemp.MvvPfmRecordList.Add(model);
                            }
                        }
                    }
                }
                serverCallBack.CallBackCorrect(mvvRawPfmRecord);
            }
            else
            {
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
            }
        }
        /// <summary>
        /// Same flow as SyncAddMvvRawPfmRecord, but for VC records. The cached sheet's VC items get
        /// the model in VcPfmRecordList.
        /// </summary>
        internal void SyncAddVcRawPfmRecord(VcRawPfmRecordAPIModel model, IServerCallback serverCallBack)
        {
            IVcRawPfmRecordRepository vcRawPfmRecordRepository = RepositoryContainer.GetRepository<IVcRawPfmRecordRepository>();
            IDeviceInfoRepository deviceInfoRepository = RepositoryContainer.GetRepository<IDeviceInfoRepository>();
            VcRawPfmRecord vcRawPfmRecord = new VcRawPfmRecord();
            ToolManager.ModelCopySameName<VcRawPfmRecordAPIModel, VcRawPfmRecord>(model,vcRawPfmRecord);
            DeviceInfo deviceInfo = deviceInfoRepository.GetDeviceInfoByDeviceSnAndDeviceModelAndDeviceVersion(model.DeviceSn,model.DeviceModel,model.DeviceVersion);
            if (deviceInfo == null)
            {
                DeviceInfo deviceInfoTemp = new DeviceInfo();
                deviceInfoTemp.DeviceModel = model.DeviceModel;
                deviceInfoTemp.DeviceSn = model.DeviceSn;
                deviceInfoTemp.DeviceVersion = model.DeviceVersion;
                if (deviceInfoRepository.AddDeviceInfo(deviceInfoTemp) <= 0)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                }
                deviceInfo = deviceInfoTemp;
            }
            vcRawPfmRecord.DeviceId = deviceInfo.Id.Value;
            int idTemp = vcRawPfmRecordRepository.AddVcRawPfmRecord(vcRawPfmRecord);
            if (idTemp > 0)
            {
                model.Id = vcRawPfmRecord.Id.ToString();
                model.DeviceId = vcRawPfmRecord.DeviceId;
                if (investigationRecordAPIModel != null && investigationRecordAPIModel.Id == model.InspectionSheetId)
                {
                    foreach (InspectionSheetAPIModel.InspectionItemAPIModel itemTemp in investigationRecordAPIModel.InspectionItemList)
                    {
                        if (itemTemp.Type == (int)StateUtils.InspectionTypeEnum.VC)
                        {
                            if (itemTemp.VcPfmRecordList == null)
                            {
                                itemTemp.VcPfmRecordList = new List<VcRawPfmRecordAPIModel>();
                            }
                            if (!itemTemp.VcPfmRecordList.Contains(model))
                            {
                                itemTemp.VcPfmRecordList.Add(model);
                            }
                        }
                    }
                }
                serverCallBack.CallBackCorrect(vcRawPfmRecord);
            }
            else
            {
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
            }
        }

        /// <summary>
        /// Recomputes and overwrites the stored predicted values of every sheet with the given
        /// SheetStatus, using parames["fvcType"] and the reflective "Type". Sheets with a non-zero
        /// ApplyStatus, and sheets without a predicted row, are skipped. The first null prediction
        /// or failed update stops the run with an error callback, and updates already made stay in
        /// place. If no sheet list is returned, no callback is made.
        /// </summary>
        internal void EditPredicatedPfm(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            Task asyncTask = new Task(() =>
            {
                int status = int.Parse(parames["status"].ToString());
                int fvcType = int.Parse(parames["fvcType"].ToString());
                Type type = parames["Type"] as Type;
                IInspectionSheetRepository  inspectionSheetRes = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                IPredictedPfmRepository predictedPfmRes = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
                List<object> patientList = inspectionSheetRes.GetInspectionSheetsBySheetStatus(status);
                int changeCount = 0;
                if (patientList != null)
                {
                    foreach (InspectionSheet item in patientList)
                    {
                        if(item.ApplyStatus!=null && item.ApplyStatus != 0){
                            continue;
                        }
                        PredictedPfm predictPfm = predictedPfmRes.GetPredictedPfmByInspectionSheetId(item.Id.ToString());
                        if (predictPfm != null)
                        {
                            object obj = Activator.CreateInstance(type);
                            MethodInfo predictFun = type.GetMethod("GetModelPredictedPfm");
                            int? idTemp = predictPfm.Id;
                            // Age is computed from birth only here, whereas the backfill also
                            // passes the inspection time.
                            predictPfm = predictFun.Invoke(obj, new object[] { item.Sex, ToolManager.GetMoreAccurateAge(item.Birth.ToString()), double.Parse(item.Height), double.Parse(item.Weight), item.PatientId.ToString(), fvcType, item.Ethnicity  }) as PredictedPfm;
                            if (predictPfm != null)
                            {
                                predictPfm.InspectionSheetId = item.Id.Value;
                                // The old row Id is put back onto the new object so the update
                                // overwrites the existing row instead of describing a new one.
                                predictPfm.Id = idTemp;
                                if(predictPfm.Id == 300){
                                    Console.WriteLine("==");
                                }
                                changeCount = predictedPfmRes.UpdatePredictedPfm(predictPfm);
                                if (changeCount < 1)
                                {

                                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(),"");
                                    return;
                                }
                            }else{
                                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "");
                                return;
                            }
                          
                        }
                    }
                    // changeCount holds the result of the last update only, not a total. It is 0
                    // when no sheet was updated.
                    serverCallBack.CallBackCorrect(changeCount);
                }
            });
            asyncTask.Start();
        }

        /// <summary>
        /// Updates one raw FVC record in the background. Nothing is reported to a caller, and a
        /// result below 1 is only written to the console.
        /// </summary>
        internal void EditRawPfmRecord(RawPfmRecord raw)
        {
            Task asyncTask = new Task(() =>
            {
                IRawPfmRecordRepository rawRecordRes = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
                int changeCount = rawRecordRes.UpdateRawPfmRecord(raw);
                if (changeCount < 1)
                {
                    Console.WriteLine(raw.Fvc + raw.Fev1 + "========更新失败");
                }
            });
            asyncTask.Start();
        }
        #endregion
    }
}
