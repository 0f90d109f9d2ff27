/*
 * Turns records synced from a PF680 device into local inspection sheets, inspection items and raw
 * FVC, MVV or VC records, and loads sheets back for callers through server callbacks. The two
 * AddInspectionSheetFrom680Device entry points first find or create a sheet. A new sheet comes
 * from AddSyncInspectionSheet, which draws a number from GetSheetNumber and builds items with
 * InitInspectionItem. The entry points then write the sheet and item ids onto the incoming API
 * model, run a conversion method and insert the record. Repositories are fetched from
 * RepositoryContainer on every call, and account, code and role data come from GlobalAttributes.
 * LoadTodayUnFinish280FvcInspectionSheet and LoadInspectionSheet work on background tasks and
 * leave their results in instance fields that the matching getters return, so those getters are
 * meaningful only after the callback has fired.
 */
using Model.IRepository;
using Pfm680Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Tool;

namespace BasicModule.Investigation
{
    public partial class InvestigationRecordBLL
    {
        /// <summary>
        /// MVV数据转换
        /// </summary>
        /// <param name="pfmRecordModel">肺功记录数据</param>
        private void MvvDataRecordToMvvRawPfmRecord(Model.MvvRawPfmRecordAPIModel pfmRecordModel, ref global::Model.MvvRawPfmRecord raw)
        {
            global::Model.IRepository.IMvvRawPfmRecordRepository pr = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IMvvRawPfmRecordRepository>();
            global::Model.IRepository.IDeviceInfoRepository di = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IDeviceInfoRepository>();
            // Source and RecordStatus are set on the incoming API model before ModelCopySameName,
            // so the copy carries the offline-sync source and a status of 0 into raw; the caller's
            // model object is changed as a side effect.
            pfmRecordModel.Source = (int)global::Model.HandlerType.HANDYDEVICE_OFFLINESYNC;
            pfmRecordModel.RecordStatus = 0;
            ToolManager.ModelCopySameName<Model.MvvRawPfmRecordAPIModel, global::Model.MvvRawPfmRecord>(pfmRecordModel, raw);
            // Time is a string on the API model and a long on the record, so it is parsed here; an
            // empty or non-numeric Time throws FormatException before any device entry is added.
            raw.Time = long.Parse(pfmRecordModel.Time);            
            //添加并获取模型信息
            global::Model.DeviceInfo deviceInfo = di.GetDeviceInfoByDeviceSnAndDeviceModelAndDeviceVersion(pfmRecordModel.DeviceSn, "PF680", pfmRecordModel.DeviceVersion);
            // A device row is keyed by serial number, the fixed model "PF680" and the version;
            // when no row matches, one is added so the converted record always points at a device
            // entry. Example: a new version string for a known serial creates a second row.
            if (deviceInfo == null)
            {
                deviceInfo = new global::Model.DeviceInfo() { DeviceModel = "PF680", DeviceSn = pfmRecordModel.DeviceSn, DeviceVersion = pfmRecordModel.DeviceVersion };
                di.AddDeviceInfo(deviceInfo);
            }
            // Relies on the device entry carrying an Id after the lookup or after AddDeviceInfo;
            // Nullable.Value throws InvalidOperationException when Id is null.
            raw.DeviceId = deviceInfo.Id.Value;
        }
        /// <summary>
        /// VC数据转换
        /// </summary>
        /// <param name="pfmRecordModel">肺功记录数据</param>
        private void VcDataRecordToVcRawPfmRecord(Model.VcRawPfmRecordAPIModel pfmRecordModel, ref global::Model.VcRawPfmRecord raw)
        {
            global::Model.IRepository.IVcRawPfmRecordRepository pr = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IVcRawPfmRecordRepository>();
            global::Model.IRepository.IDeviceInfoRepository di = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IDeviceInfoRepository>();
            // Same steps as the MVV conversion above, written into a VcRawPfmRecord: mark the
            // model as offline-synced with status 0, copy same-named properties, parse Time, then
            // find or add the PF680 device entry and link its id.
            pfmRecordModel.Source = (int)global::Model.HandlerType.HANDYDEVICE_OFFLINESYNC;
            pfmRecordModel.RecordStatus = 0;
            ToolManager.ModelCopySameName<Model.VcRawPfmRecordAPIModel, global::Model.VcRawPfmRecord>(pfmRecordModel, raw);
            raw.Time = long.Parse(pfmRecordModel.Time);

            //添加并获取模型信息
            global::Model.DeviceInfo deviceInfo = di.GetDeviceInfoByDeviceSnAndDeviceModelAndDeviceVersion(pfmRecordModel.DeviceSn, "PF680", pfmRecordModel.DeviceVersion);
            if (deviceInfo == null)
            {
                deviceInfo = new global::Model.DeviceInfo() { DeviceModel = "PF680", DeviceSn = pfmRecordModel.DeviceSn, DeviceVersion = pfmRecordModel.DeviceVersion };
                di.AddDeviceInfo(deviceInfo);
            }
            raw.DeviceId = deviceInfo.Id.Value;
        }

        /// <summary>
        /// 当前用户数据是否已经进行过同步
        /// </summary>
        internal bool SyncExistPfmRecord(Model.FvcPfmRecordAPIModel pfmRecordModel)
        {
            global::Model.IRepository.IRawPfmRecordRepository pr = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IRawPfmRecordRepository>();
            // A record counts as already synced when any raw record exists for the same patient at
            // exactly the same Time value; the same patient with a different Time is treated as
            // new.
            long count = pr.CountByPatientIdAndTime(pfmRecordModel.PatientId, long.Parse(pfmRecordModel.Time));
            return count > 0;
        }

        /// <summary>
        /// 获取唯一问卷编号
        /// </summary>
        private String GetSheetNumber()
        {
            String num =  "";
            IInspectionSheetRepository sheetRepository = DataSync.Repository.RepositoryContainer.GetRepository<IInspectionSheetRepository>();
            // Only sheets created by the current account are scanned, but their prefixes are not
            // compared with GlobalAttributes.Code, so the highest numeric suffix among all of them
            // decides the next number.
            List<object> sheets = sheetRepository.GetInspectionSheetsByCreateId(GlobalAttributes.AccounrId);
            if (sheets == null || sheets.Count == 0 )
            {
                // With no sheets at all, numbering starts at 000001.
                num = GlobalAttributes.Code +"-"+ "000001";
            }
            else
            {
                List<int> numArr = new List<int>();
                for (int i = 0; i < sheets.Count; i++)
                {
                    global::Model.InspectionSheet sheet = (global::Model.InspectionSheet)sheets[i];
                    // Only numbers that split into exactly two parts on '-' are counted, so
                    // "A-B-000003" or "000003" are skipped; the second part must parse as an int,
                    // otherwise int.Parse throws and no number is returned.
                    var str = sheet.SheetNumber.Split('-');
                    if (str.Length == 2)
                    {
                        var enumStr = str[1];
                        var serial = int.Parse(enumStr);
                        numArr.Add(serial);
                    }
                }
                if (numArr.Count == 0)
                {
                    num = GlobalAttributes.Code + "-" + "000001";
                }
                else
                {
                    // Example: suffixes 000007 and 000012 give a maximum of 12, so the result is
                    // Code + "-000013"; the "000000" format pads to six digits, and values above
                    // 999999 print with more digits.
                    num = GlobalAttributes.Code + "-" + (numArr.Max() + 1).ToString("000000");
                }
                
            }
            return num;
        }

        /// <summary>
        /// 添加新的问卷信息
        /// </summary>
        private global::Model.InspectionSheet AddSyncInspectionSheet(string inspectionTime, string patientId,  global::Model.PredictedPfm prePfm, Patient.Model.PatientAPIModel patient,  Dictionary<string, object> parames, int type=1)
        {
            IInspectionSheetRepository sheetRepository = DataSync.Repository.RepositoryContainer.GetRepository<IInspectionSheetRepository>();
            global::Model.IRepository.IInspectionItemRespository itemRepository = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IInspectionItemRespository>();
            global::Model.IRepository.IPredictedPfmRepository predictRep = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IPredictedPfmRepository>();
            global::Model.IRepository.IRawPfmRecordRepository recordRepository = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IRawPfmRecordRepository>();
            global::Model.IRepository.ISheetBasicInfoRepository sheetBasicRep = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.ISheetBasicInfoRepository>();
            IPatientRecordRepository patientRepository = DataSync.Repository.RepositoryContainer.GetRepository<IPatientRecordRepository>();

            //添加问卷信息
            global::Model.InspectionSheet sheet = new global::Model.InspectionSheet();
            sheet.SheetNumber = GetSheetNumber();
            // "temperature" and "atmos" must be present in parames or the indexer throws
            // KeyNotFoundException; "atmosUnit" and "institution" are optional, with the unit
            // keeping its default when absent and the institution falling back to an empty string.
            sheet.Temperature = parames["temperature"].ToString();
            sheet.Atmos = parames["atmos"].ToString();
            if (parames.Keys.Contains("atmosUnit")) sheet.AtmosUnit = int.Parse(parames["atmosUnit"].ToString());
            sheet.SheetType = (int)global::Model.SheetType.OTHER;
            // patient.Sex and patient.Birth must be numeric strings (int and long); otherwise
            // parsing throws before anything is written.
            sheet.Sex = int.Parse(patient.Sex);
            sheet.IdCard = patient.IdCard;
            sheet.Height = patient.Height;
            sheet.Weight = patient.Weight;
            sheet.Name = patient.Name;
            sheet.Ethnicity = patient.Ethnicity;
            sheet.FirstName = patient.FirstName;
            sheet.SecondName = patient.SecondName;
            sheet.ReportTime = null;
            sheet.Position = patient.Position;
            sheet.Address = patient.Address;
            sheet.Phone = patient.Phone;
            sheet.Result = "";
            sheet.Remark = "";
            sheet.DoctorName = "";
            sheet.AddressType = patient.AddressType;
            sheet.Birth = long.Parse(patient.Birth);
            sheet.InspectionTime = long.Parse(inspectionTime);
            if (parames.Keys.Contains("institution"))
            {
                sheet.Institution = parames["institution"].ToString();
            }
            else
            {
                sheet.Institution = "";
            }
            
            sheet.CreateId = int.Parse(GlobalAttributes.AccounrId);
            sheet.UpdateId = int.Parse(GlobalAttributes.AccounrId);
            sheet.Age = ToolManager.GetAge(patient.Birth);
            sheet.PatientId = int.Parse(patientId);
            sheet.OperatorName = GlobalAttributes.OperatorName;
            sheet.PatientConfirmFlag = (int)global::Model.PatientConfirmStatus.YES;
            sheet.LocalCreateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
            sheet.LocalUpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
            //准入系统,将状态设置为已完成
            if(!ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.PFMMEASURE))
            {
                sheet.ApplyStatus = (int)global::Model.ApplySheetStatus.FINISH;
            }
            else
            {
                sheet.ApplyStatus = null;
            }
            //修改身高体重
            global::Model.PatientRecord PR = patientRepository.GetPatientRecordById(sheet.PatientId.ToString());
            if (PR != null) 
            {
                if (String.IsNullOrEmpty(PR.Height)||String.IsNullOrEmpty(PR.Weight)) 
                {
                    PR.Height = sheet.Height;
                    PR.Weight = sheet.Weight;
                    int res = patientRepository.UpdatePatientRecord(PR);
                    if (res < 0) return null;
                }
                
            }
            //修改完毕

            int id = sheetRepository.AddInspectionSheet(sheet);
            // After a positive insert result the code reads sheet.Id, so every step below depends
            // on the sheet object carrying its new Id.
            if (id > 0)
            {

                // A SheetBasicInfo row is added only if none exists yet for this sheet id, copying
                // the patient's hospital number type.
                global::Model.SheetBasicInfo basicInfo = sheetBasicRep.GetSheetBasicInfoByInspectionSheetId(sheet.Id.ToString());
                if (basicInfo == null)
                {
                    basicInfo = new global::Model.SheetBasicInfo() { InspectionSheetId = sheet.Id, HospitalNumberType = patient.HospitalNumberType };
                    sheetBasicRep.AddSheetBasicInfo(basicInfo);
                }
                //添加检查项目
                long inspectionItemCount = itemRepository.CountByInspectionSheetIdAndType(sheet.Id.ToString(), type);
                if (inspectionItemCount == 0)
                {
                    global::Model.InspectionItem inspectionItem = InitInspectionItem(GlobalAttributes.GetString("workLedgerFormFvcTitle"), type, sheet.Id.Value, 0, 2, 0, int.Parse(patientId));
                    id = itemRepository.AddInspectionItem(inspectionItem);
                }

                //添加预测肺功记录
                prePfm.InspectionSheetId = int.Parse( sheet.Id.ToString());


                // The || short-circuits, so the predicted record, already linked to the new sheet
                // id, is not added when id is negative; either failure makes the method return
                // null.
                if (id < 0 || predictRep.AddPredictedPfm(prePfm) < 0)
                {
                    sheet = null;
                }
            }
            else
            {
                sheet = null;
            }
            return sheet;
        }

        /// <summary>
        /// Builds an unsaved InspectionItem stamped with the current time and with the current
        /// account as creator and updater; callers pass it to AddInspectionItem themselves.
        /// </summary>
        private global::Model.InspectionItem InitInspectionItem(string name,int type, int inspectionId, int isReference, int deviceType, int medicateState, int patientId)
        {
            global::Model.InspectionItem item = new global::Model.InspectionItem()
            {
                Time = ToolManager.ConvertToTimeStamp(DateTime.Now),
                PatientId = patientId,
                CreateId = int.Parse(GlobalAttributes.AccounrId),
                UpdateId = int.Parse(GlobalAttributes.AccounrId),
                Type = type,
                Name = name,
                InspectionSheetId = inspectionId,
                Remark = "",
                IsReference = isReference,
                DeviceType = deviceType,
                MedicationState = medicateState
            };
            return item;
        }

        /// <summary>
        /// Groups a synced FVC record into the sheet used by the patient's other raw records on the
        /// same day, with the window running from GetDayStartTimestamp to GetDayEndTimestamp of the
        /// record's Time. Returns 1 when the raw record is inserted and -1 on any failure.
        /// </summary>
        internal int AddInspectionSheetFrom680Device1022(Model.FvcPfmRecordAPIModel pfmRecordModel, global::Model.PredictedPfm prePfm, Patient.Model.PatientAPIModel patient, Dictionary<string, object> parames)
        {
            global::Model.IRepository.IRawPfmRecordRepository rawRecordRepository = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IRawPfmRecordRepository>();
            global::Model.IRepository.IInspectionSheetRepository sheetRepository = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IInspectionSheetRepository>();
            global::Model.IRepository.IInspectionItemRespository itemRepository = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IInspectionItemRespository>();
            long maxTimespan = ToolManager.GetDayEndTimestamp(pfmRecordModel.Time, 0);
            
            long minTimespan = ToolManager.GetDayStartTimestamp(pfmRecordModel.Time, 0);

            //查询是否已经有了记录
           var list = rawRecordRepository.GetRawPfmRecordsByPatientIdAndTimeBetween(int.Parse(pfmRecordModel.PatientId), minTimespan, maxTimespan);
            global::Model.InspectionSheet sheet = null;
            if (list.Count == 0)
            {
                // AddSyncInspectionSheet is called with its default type argument of 1, and the
                // item is then fetched by the FVC type; if none is found, or the sheet or raw
                // insert fails, the method falls through to -1.
                sheet = AddSyncInspectionSheet(pfmRecordModel.Time, pfmRecordModel.PatientId, prePfm, patient, parames);
                if (sheet != null)
                {
                    prePfm.InspectionSheetId = sheet.Id.Value;
                    // Sheet and item ids are written onto the API model before
                    // FvcDataRecordToRawPfmRecord runs, because the raw record is built from that
                    // model.
                    pfmRecordModel.InspectionSheetId = sheet.Id.ToString();
                    var item = itemRepository.GetInspectionItemByInspectionSheetIdAndType(sheet.Id.ToString(), (int)global::Model.PfmInspectinItemType.FVC);
                    if (item != null)
                    {
                        pfmRecordModel.ItemId = item.Id.ToString();
                        //添加记录信息
                        global::Model.RawPfmRecord raw = new global::Model.RawPfmRecord();
                        FvcDataRecordToRawPfmRecord(pfmRecordModel, ref raw);
                        if (rawRecordRepository.AddRawPfmRecord(raw) > 0)
                        {
                            return 1;
                        }
                    }
                }
                return -1;
            }

            //如果本地存在其他问卷是最新的。则继续加入。
            global::Model.RawPfmRecord rpr = (global::Model.RawPfmRecord)list[0];

            sheet = sheetRepository.GetInspectionSheetById(rpr.InspectionSheetId.ToString());
            // If that record's sheet no longer exists, a fresh sheet is created as in the
            // empty-day case, and its FVC item must exist or the method returns -1.
            if (sheet == null)
            {
                sheet = AddSyncInspectionSheet(pfmRecordModel.Time, pfmRecordModel.PatientId, prePfm, patient, parames);
                if (sheet == null) return -1;
                prePfm.InspectionSheetId = sheet.Id.Value;
                pfmRecordModel.InspectionSheetId = sheet.Id.ToString();
                var item = itemRepository.GetInspectionItemByInspectionSheetIdAndType(sheet.Id.ToString(), (int)global::Model.PfmInspectinItemType.FVC);
                if (item != null)
                {
                    pfmRecordModel.ItemId = item.Id.ToString();
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                // When the sheet still exists, the new record reuses the earlier record's item id
                // instead of looking the item up again.
                pfmRecordModel.ItemId = rpr.ItemId.ToString();
            }
            pfmRecordModel.InspectionSheetId = sheet.Id.ToString();
            //添加记录信息
            global::Model.RawPfmRecord raw1 = new global::Model.RawPfmRecord();
            FvcDataRecordToRawPfmRecord(pfmRecordModel, ref raw1);
            if (rawRecordRepository.AddRawPfmRecord(raw1) > 0)
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Generic entry for FVC, MVV and VC records: the runtime type of t picks the item type,
        /// the conversion and the repository, and any other type returns -1. Unlike the day-based
        /// variant, the sheet is matched on patient identity and an exact sheet time.
        /// </summary>
        internal int AddInspectionSheetFrom680Device1024<T>(T t, global::Model.PredictedPfm prePfm, Patient.Model.PatientAPIModel patient, Dictionary<string, object> parames)
        {
            global::Model.IRepository.IRawPfmRecordRepository RawPfmRecordRep = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IRawPfmRecordRepository>();
            global::Model.IRepository.IInspectionSheetRepository inspectionSheetRep = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IInspectionSheetRepository>();
            global::Model.IRepository.IInspectionItemRespository inspectionItemRep = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IInspectionItemRespository>();
            IDeviceInfoRepository deviceInfoRepository = DataSync.Repository.RepositoryContainer.GetRepository<IDeviceInfoRepository>();

            // parames must hold a numeric "sheetTime"; it is both the match key and, when a sheet
            // is created, that sheet's inspection time.
            long sheetTime = long.Parse(parames["sheetTime"].ToString());
            //获取匹配的问卷
            string sql = "select * from " + inspectionSheetRep.GetTableName() + " where name = '" + (patient.Name ?? "").Replace("'", "''") + "' and sex = " + ToSqlNumber(patient.Sex) + " and birth = " + ToSqlNumber(patient.Birth) + " and inspection_time = " + sheetTime + " and sys_state = 0;";
            var matchsheets = inspectionSheetRep.GetByOriginalSql(sql);
            int type = 0;
            if (t is Model.MvvRawPfmRecordAPIModel)
            {
                type = (int)global::Model.PfmInspectinItemType.MVV;
            }
            else if (t is Model.VcRawPfmRecordAPIModel)
            {
                type = (int)global::Model.PfmInspectinItemType.VC;
            }
            else if (t is Model.FvcPfmRecordAPIModel)
            {
                type = (int)global::Model.PfmInspectinItemType.FVC;
            }
            else
            {
                return -1;
            }

            global::Model.InspectionSheet sheet = null;
            global::Model.InspectionItem inspectionItem = null;
            if (matchsheets.Count > 0)
            {
                // Matches are ordered by InspectionTime descending and the first is used; an item
                // of the needed type is added to it when missing, using the sheet's own PatientId.
                matchsheets.Sort((global::Model.InspectionSheet item1, global::Model.InspectionSheet item2) =>
                {
                    return item1.InspectionTime.CompareTo(item2.InspectionTime) * -1;
                });

                sheet = (global::Model.InspectionSheet)matchsheets[0];;
                inspectionItem = inspectionItemRep.GetInspectionItemByInspectionSheetIdAndType(sheet.Id.ToString(), type);
                if (inspectionItem == null)
                {
                    inspectionItem = InitInspectionItem(GlobalAttributes.GetString("workLedgerFormFvcTitle"), type, sheet.Id.Value, 0, 2, 0, sheet.PatientId);
                    if (inspectionItemRep.AddInspectionItem(inspectionItem) < 0) return -1;
                }
            }
            else
            {
                // With no match, the patient id is read by reflection from a PatientId property on
                // t; if t has no such property or it is empty, no sheet is created and the method
                // returns -1.
                var patProperty = t.GetType().GetProperty("PatientId");
                string patientId = "";
                if (patProperty != null) patientId = patProperty.GetValue(t,  null).ToString();
                if (!String.IsNullOrEmpty(patientId))
                {
                    // Passing type makes AddSyncInspectionSheet create an item of the record's own
                    // type on the new sheet.
                    sheet = AddSyncInspectionSheet(sheetTime.ToString(), patientId, prePfm, patient, parames, type);                    
                }
            }

            if(sheet == null) return -1;
            // The item is fetched again in both branches so its Id comes from the stored row; a
            // missing item here returns -1.
            inspectionItem = inspectionItemRep.GetInspectionItemByInspectionSheetIdAndType(sheet.Id.ToString(), type);
            if (inspectionItem == null) return -1;

            if (t is Model.FvcPfmRecordAPIModel)
            {
                //添加记录信息
                var fvcAPIModel = t as Model.FvcPfmRecordAPIModel;
                // ItemId and InspectionSheetId are set on the model before conversion so the
                // stored record is tied to this sheet and item; the MVV and VC branches repeat
                // this with their own repositories.
                fvcAPIModel.ItemId = inspectionItem.Id.ToString();
                fvcAPIModel.InspectionSheetId = sheet.Id.ToString();
                global::Model.RawPfmRecord raw = new global::Model.RawPfmRecord();
                FvcDataRecordToRawPfmRecord(fvcAPIModel, ref raw);
                if (RawPfmRecordRep.AddRawPfmRecord(raw) > 0)
                {
                    return 1;
                }
                return -1;
            }
            else if (t is Model.MvvRawPfmRecordAPIModel)
            {
                global::Model.IRepository.IMvvRawPfmRecordRepository rep = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IMvvRawPfmRecordRepository>();
                var mvvAPIModel = t as Model.MvvRawPfmRecordAPIModel;
                //添加记录信息
                mvvAPIModel.ItemId = inspectionItem.Id.ToString();
                mvvAPIModel.InspectionSheetId = sheet.Id.ToString();
                global::Model.MvvRawPfmRecord raw = new global::Model.MvvRawPfmRecord();
                MvvDataRecordToMvvRawPfmRecord(mvvAPIModel, ref raw);
                if (rep.AddMvvRawPfmRecord(raw) > 0)
                {
                    return 1;
                }
                return -1;
            }
            else if (t is Model.VcRawPfmRecordAPIModel)
            {
                global::Model.IRepository.IVcRawPfmRecordRepository rep = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IVcRawPfmRecordRepository>();
                var vcAPIModel = t as Model.VcRawPfmRecordAPIModel;
                //添加记录信息
                vcAPIModel.ItemId = inspectionItem.Id.ToString();
                vcAPIModel.InspectionSheetId = sheet.Id.ToString();
                global::Model.VcRawPfmRecord raw = new global::Model.VcRawPfmRecord();
                VcDataRecordToVcRawPfmRecord(vcAPIModel, ref raw);
                if (rep.AddVcRawPfmRecord(raw) > 0)
                {
                    return 1;
                }
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// 数值类型的SQL参数,非数字时返回NULL
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            long number;
            // Example: "1" becomes "1", "0012" becomes "12", and "", null or "abc" become "NULL",
            // which is the text the matching query embeds.
            return long.TryParse(value, out number) ? number.ToString() : "NULL";
        }

        //-------------------------------------------- 获取当日问卷 ---------------------------------------------

        /// <summary>
        /// 加载模型信息
        /// </summary>
        private global::Model.DeviceInfo LoadDeviceInfo(string deviceSn, string deviceModel, string version)
        {
            IDeviceInfoRepository deviceInfoRepository = DataSync.Repository.RepositoryContainer.GetRepository<IDeviceInfoRepository>();
            // Read-only lookup by serial, model and version; unlike the conversion methods it
            // never adds a missing device entry.
            return deviceInfoRepository.GetDeviceInfoByDeviceSnAndDeviceModelAndDeviceVersion(deviceSn, deviceModel, version);
        }



        /// <summary>
        /// 查询今日未完成问卷
        /// </summary>
        internal void LoadTodayUnFinish280FvcInspectionSheet(string patientId, IServerCallback serverCallBack)
        {
            // The work runs on a new task and reports through serverCallBack, so this method
            // returns before the result is known.
            Task task = new Task(() =>
            {
                // The window comes from GetDayStartTimestamp(0) and GetDayEndTimestamp(0); sheets outside it
                // are ignored.
                long startTimespan = ToolManager.GetDayStartTimestamp(0);
                long endTimespan = ToolManager.GetDayEndTimestamp(0);
                IInspectionSheetRepository sheetRepository = DataSync.Repository.RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                IInspectionItemRespository inspectionItemRepository = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IInspectionItemRespository>();
                try
                {
                    // Only sheets in UNFINISH status for this patient are loaded, and they are
                    // then sorted newest first by InspectionTime.
                    List<object> sheets = sheetRepository.GetInspectionSheetsBySheetStatusAndPatientIdAndInspectionTimeBetween(((int)global::Model.SheetStatus.UNFINISH).ToString(), patientId, startTimespan.ToString(), endTimespan.ToString());
                    Model.InspectionSheetAPIModel result = null;
                    if (sheets != null && sheets.Count > 0)
                    {
                        sheets.Sort((object item1, object item2) =>
                        {
                            return -((global::Model.InspectionSheet)item1).InspectionTime.CompareTo(((global::Model.InspectionSheet)item2).InspectionTime);
                        });

                        global::Model.InspectionSheet targetSheet = null;
                        for (int i = 0; i < sheets.Count; i++)
                        {
                            global::Model.InspectionSheet sheet = (global::Model.InspectionSheet)sheets[i];
                            // The first sheet wins if it is of type OTHER, has exactly one item,
                            // and that item is an FVC item whose device type is not OTHER; sheets
                            // with several items are passed over.
                            if (sheet.SheetType == (int)global::Model.SheetType.OTHER)
                            {
                                long inspectionCount = inspectionItemRepository.CountByInspectionSheetId(sheet.Id.ToString());
                                if (inspectionCount == 1)
                                {
                                    var items = inspectionItemRepository.GetInspectionItemsByInspectionSheetId(sheet.Id.ToString());
                                    global::Model.InspectionItem item = items[0] as global::Model.InspectionItem;
                                    if (item.DeviceType != (int)global::Model.MeasureDeviceType.OTHER && item.Type == (int)global::Model.PfmInspectinItemType.FVC)
                                    {
                                        targetSheet = sheet;
                                        break;
                                    }
                                }
                            }
                        }
                        if (targetSheet != null)
                        {
                            result = GenerateInspectionSheetAPIModel(targetSheet);
                        }
                    }
                    // The cached field is overwritten even when nothing matched, leaving null, so
                    // GetTodatUnFinishInspectionSheet reflects only the latest completed load.
                    _todayUnFinishSheet = result;
                    serverCallBack.CallBackCorrect(result, null);

                }
                catch (Exception)
                {
                    // Any exception in the query or in building the model is reported as a system
                    // error with an empty message, and the cached field keeps its previous value.
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
            });
            task.Start();
        }

        /// <summary>
        /// 获取当前未完成的问卷
        /// </summary>
        internal Model.InspectionSheetAPIModel GetTodatUnFinishInspectionSheet()
        {
            // Returns the value cached by the last completed
            // LoadTodayUnFinish280FvcInspectionSheet, or null if it found nothing; read it only
            // after that call's callback has fired.
            return _todayUnFinishSheet;
        }

        /// <summary>
        /// 查询问卷
        /// </summary>
        internal void LoadInspectionSheet(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            // Both cached results are cleared synchronously before the task starts, so the getters
            // return null until the task sets one of them.
            _inspectionSheet = null;
            _inspectionSheetAPIModel = null;
            Task task = new Task(() =>
            {
                // TestItemCode must be a boxed int, since an unboxing cast to Int32 throws
                // InvalidCastException for other numeric types; RegType, ApplySheetId and RegCode
                // are required, while "all" is optional and defaults to false.
                int typeId = (Int32)parames["TestItemCode"];
                string numberType = parames["RegType"].ToString();
                string sheetNumber = parames["ApplySheetId"].ToString();
                string basicPatientNumber = parames["RegCode"].ToString();
                bool isGetAll = false;
                if (parames.Keys.Contains("all")) isGetAll = Boolean.Parse(parames["all"].ToString());
                IInspectionSheetRepository sheetRepository = DataSync.Repository.RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                ISheetBasicInfoRepository sheetBasicRepository = DataSync.Repository.RepositoryContainer.GetRepository<ISheetBasicInfoRepository>();
                IInspectionItemRespository inspectionItemRepository = DataSync.Repository.RepositoryContainer.GetRepository<global::Model.IRepository.IInspectionItemRespository>();
                // The sheet is located through SheetBasicInfo by number type, apply-sheet number
                // and hospital number; no match reports a system error.
                if (sheetBasicRepository.CountByNumberTypeAndApplySheetNumberAndHospitalNumber(numberType, sheetNumber, basicPatientNumber) > 0)
                {
                    global::Model.SheetBasicInfo basicInfo = sheetBasicRepository.GetSheetBasicInfoByNumberTypeAndApplySheetNumberAndHospitalNumber(numberType, sheetNumber, basicPatientNumber);
                    global::Model.InspectionSheet mSheet = sheetRepository.GetInspectionSheetById(basicInfo.InspectionSheetId.ToString());
                    if (mSheet == null)
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }

                    List<object> inspectionItems = inspectionItemRepository.GetInspectionItemsByInspectionSheetId(mSheet.Id.ToString());

                    // The items form a code that must equal TestItemCode: FVC adds 10000, MVV 1000
                    // and VC 100, while HELP adds 20000 and stops the scan. Example: FVC and VC
                    // items give 10100, and FVC followed by HELP gives 30000. Two FVC items give
                    // 20000, and any items after HELP are not counted.
                    int inspectionTypeId = 0;
                    for (int i = 0; i < inspectionItems.Count; i++)
                    {
                        global::Model.InspectionItem item = (global::Model.InspectionItem)inspectionItems[i];
                        if (item.Type == (int)global::Model.PfmInspectinItemType.FVC)
                        {
                            inspectionTypeId += 10000;
                        }
                        else if (item.Type == (int)global::Model.PfmInspectinItemType.HELP)
                        {
                            inspectionTypeId += 20000;
                            break;
                        }
                        else if (item.Type == (int)global::Model.PfmInspectinItemType.MVV)
                        {
                            inspectionTypeId += 1000;

                        }
                        else if (item.Type == (int)global::Model.PfmInspectinItemType.VC)
                        {
                            inspectionTypeId += 100;
                        }
                    }
                    if (inspectionTypeId == typeId)
                    {
                        // With "all" true the caller receives the built API model, cached in
                        // _inspectionSheetAPIModel; otherwise it receives the raw sheet, cached in
                        // _inspectionSheet for GetInspectionSheet.
                        if (isGetAll)
                        {
                            Model.InspectionSheetAPIModel apiModel = GenerateInspectionSheetAPIModel(mSheet);
                            _inspectionSheetAPIModel = apiModel;
                            serverCallBack.CallBackCorrect(apiModel, parames);
                        }
                        else
                        {
                            _inspectionSheet = mSheet;
                            serverCallBack.CallBackCorrect(mSheet, parames);
                        }
                    }
                    else
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                        return;
                    }
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }

            });
            // Exceptions thrown inside the task, such as a missing parames key, are reported as a
            // system error by this continuation, which runs only when the task faults.
            task.ContinueWith(t => serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null), TaskContinuationOptions.OnlyOnFaulted);
            // The lock covers only the Start call, not the work the task does.
            lock (_obj)
            {
                task.Start();
            }            
        }

        /// <summary>
        /// 获取本地问卷(请先调用LoadInspectionSheet方法)
        /// </summary>
        internal global::Model.InspectionSheet GetInspectionSheet()
        {
            // Set only by a successful LoadInspectionSheet call without "all"; otherwise null, and
            // also null while that load is still running.
            return _inspectionSheet;
        }
    }
}
