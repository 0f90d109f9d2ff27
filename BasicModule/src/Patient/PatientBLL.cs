/*
 * Manages patient records and the data attached to them, and reads and writes everything through
 * repositories taken from RepositoryContainer. Most operations build a Task that fetches its
 * repositories, does the work and then reports through CallBackCorrect, CallBackInCorrect or
 * CallBackFail on the supplied IServerCallback. Several operations also leave their result in
 * instance fields, such as the search list, the totals, the loaded patient, the inquiry and the
 * cloud references. Matching getters return those fields, so a caller reads them after the
 * callback has fired. The Sync* methods and AddSyncPatientRecord run on the calling thread and
 * return their answer directly. Three mapping methods convert between PatientRecord, PatientDetail
 * and PatientAPIModel.
 */
using DataSync.Repository;
using Model;
using Model.IRepository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tool;
using BasicModule.Patient.Model;

namespace BasicModule.Patient
{
    /// <summary>
    /// One instance holds the state of the last search, load and lookup. Two overlapping calls of
    /// the same kind on one instance write the same fields, and whichever task finishes last
    /// decides what the getters return.
    /// </summary>
    public class PatientBLL
    {
        /// <summary>
        /// Filled by LoadAllPatientRecords and SearchPatientRecords. Both replace it with a fresh
        /// empty list on the caller's thread before their task starts, so GetSearchResults returns
        /// an empty or partly filled list until the callback arrives.
        /// </summary>
        internal List<PatientAPIModel> SearchPatientList;
        internal List<PatientAPIModel> _allPatientList;
        /// <summary>
        /// Created on the first LoadPatientCloudReference call and refilled in place on later
        /// loads. It stays null until a load has run.
        /// </summary>
        internal List<PatientCloudReference> _cloudRefList;
        /// <summary>
        /// LoadPatientInquire sets this to an empty PatientInquire before its task runs. The task
        /// then replaces it with whatever the repository returns for the sheet, which can be null.
        /// </summary>
        internal PatientInquire _patientInquire;
        /// <summary>
        /// Holds the patient found by LoadPatientRecord, or, after AddPatientRecord, the very model
        /// object passed in. GetPatientAPIModel returns it.
        /// </summary>
        internal PatientAPIModel _patientAPIModel;

        /// <summary>
        /// Both search methods overwrite these two fields, and TotalPage is always derived from
        /// TotalCount and the page size of the same call.
        /// </summary>
        internal int TotalCount;
        internal int TotalPage;


        /// <summary>
        /// The lock object is static, so every PatientBLL instance shares it. Only the Task.Start
        /// calls in AddSysDictionary, LoadPatientRecord and EditSqlServerPatientRecord are taken
        /// under it, and the task bodies run outside the lock.
        /// </summary>
        private static object _obj = new object();

        /// <summary>
        /// Seeds two groups of dictionary entries, Type 1 and Type 2, with six entries each. A
        /// group is seeded only when the table holds no entry of that type. Each group is checked
        /// and filled on its own, so one may be seeded while the other is skipped.
        /// </summary>
        internal void AddSysDictionary(IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                ISysDictionaryRepository sysDictionaryRepository = RepositoryContainer.GetRepository<ISysDictionaryRepository>();
                // The type is passed as the strings "1" and "2" here but stored as the integers 1
                // and 2 below. The two forms must stay in step or the emptiness check will never
                // see the seeded rows.
                long sdacCount = sysDictionaryRepository.CountByType("1");
                long pulmonaryCount = sysDictionaryRepository.CountByType("2");
                // The test is for exactly zero, so a group with even one entry is left alone. With
                // one Type 1 entry present, no Type 1 entries are added, even though the other
                // five are missing.
                if (sdacCount == 0)
                {
                    // The display texts join a localized title from GlobalAttributes with a dose
                    // suffix. Each text pairs by index with the entry at the same position in
                    // sdacCodes, so both arrays must keep the same length and order.
                    string[] sdacContents = {
                        GlobalAttributes.GetString("inspectionListFormsdacTitle") + " 200ug",
                        GlobalAttributes.GetString("inspectionListFormsdacTitle") + " 400ug",
                        GlobalAttributes.GetString("inspectionListFormwtlTitle") + " 200ug",
                        GlobalAttributes.GetString("inspectionListFormwtlTitle") + " 400ug",
                        GlobalAttributes.GetString("inspectionListFormybtxaTitle") + " 80ug",
                        GlobalAttributes.GetString("inspectionListFormybtxaTitle") + " 160ug",};
                    // Each code is stored in Code next to the text at the same index. An extra
                    // code with no matching text is never reached, because the loop runs over
                    // sdacContents.Length.
                    string[] sdacCodes = { "sdac200ug", "sdac400ug", "wtl200ug", "wtl400ug", "ybtxa80ug", "ybtxa160ug" };
                    for (int i = 0; i < sdacContents.Length; i++)
                    {
                        // Every seeded entry is a top-level entry, with ParentId "0" and OrderNum
                        // 0, so entries in a group do not differ in order number.
                        SysDictionary sysDictionary = new SysDictionary();
                        sysDictionary.Content = sdacContents[i];
                        sysDictionary.Code = sdacCodes[i];
                        sysDictionary.Type = 1;
                        sysDictionary.OrderNum = 0;
                        sysDictionary.ParentId = "0";
                        sysDictionaryRepository.AddSysDictionary(sysDictionary);
                    }
                }
                if (pulmonaryCount == 0)
                {
                    // The last three texts join two localized titles with a single space. The
                    // first three are single titles.
                    string[] pulmonaryContents = {
                        GlobalAttributes.GetString("pulmonaryScreeningFormNormalTitle"),
                        GlobalAttributes.GetString("pulmonaryScreeningSmallAirwayZhangaiTitle"),
                        GlobalAttributes.GetString("pulmonaryScreeningFormAboutNormalTitle"),
                        GlobalAttributes.GetString("pulmonaryScreeningFormMildTitle")+" "+GlobalAttributes.GetString("pulmonaryScreeningFormLimitZhangaiTitle"),
                        GlobalAttributes.GetString("pulmonaryScreeningFormMildTitle")+" "+GlobalAttributes.GetString("pulmonaryScreeningFormTongqiZhangaiTitle"),
                        GlobalAttributes.GetString("pulmonaryScreeningFormMildTitle")+" "+GlobalAttributes.GetString("pulmonaryScreeningFormMixZhangaiTitle")
                    };
                    // These codes pair by index with pulmonaryContents in the same way the first
                    // group pairs with its texts.
                    string[] pulmonaryCodes = { "ftqgnzc", "xqdgnza", "ftqgndzzc", "qdxzxtqgnza", "qdzsxtqgnza", "qdhhxtqgnza" };
                    for (int i = 0; i < pulmonaryContents.Length; i++)
                    {
                        SysDictionary sysDictionary = new SysDictionary();
                        sysDictionary.Content = pulmonaryContents[i];
                        sysDictionary.Code = pulmonaryCodes[i];
                        sysDictionary.Type = 2;
                        sysDictionary.OrderNum = 0;
                        sysDictionary.ParentId = "0";
                        sysDictionaryRepository.AddSysDictionary(sysDictionary);
                    }
                }
            });

            // The lock covers only the scheduling of the task. Two calls made close together can
            // therefore both see a zero count before either has inserted, and both can seed the
            // same group.
            lock (_obj)
            {
                t.Start();
            }
        }
        /// <summary>
        /// Finds a patient by name, sex and birth day. On a match it stores the converted model in
        /// _patientAPIModel and passes that model, together with the original parames, to
        /// CallBackCorrect. With no match it reports ERRCODE_SYS_ERROR. The keys "name", "sex" and
        /// "birth" must all be present, and "birth" must hold a DateTime.
        /// </summary>
        internal void LoadPatientRecord(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            // The field is cleared on the caller's thread before the task starts, so
            // GetPatientAPIModel returns null until a match has been found.
            _patientAPIModel = null;
            Task t = new Task(() =>
            {
                IPatientRecordRepository patientRecordRepository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
                string name = parames["name"].ToString();
                // Sex is mapped from its display text. A value equal to the localized male title
                // becomes "0", and any other text becomes "1", including an empty or misspelled
                // value.
                string sex = parames["sex"].ToString() == GlobalAttributes.GetString("editPatientFormMaleTitle") ? "0" : "1";
                // The birth date becomes a timestamp and is widened to a range with GetDayStartTimestamp
                // and GetDayEndTimestamp. The lookup then matches any stored birth inside that range
                // instead of one exact tick.
                long birth = ToolManager.ConvertToTimeStamp((DateTime)parames["birth"]);
                long minBirth = ToolManager.GetDayStartTimestamp(birth.ToString(), 0);
                // This recomputes the same timestamp from parames["birth"] rather than reusing
                // birth, so the two bounds are the start and end of the same day.
                long maxBirth = ToolManager.GetDayEndTimestamp(ToolManager.ConvertToTimeStamp((DateTime)parames["birth"]).ToString(), 0);
                // The count comes before the fetch, so the single-record lookup only runs when at
                // least one match exists. When several patients share a name, sex and birth day,
                // the repository decides which one is returned.
                if (patientRecordRepository.CountByNameAndSexAndBirthBetween(name, sex, minBirth, maxBirth) > 0)
                {
                    PatientRecord patientRecord = patientRecordRepository.GetPatientRecordByNameAndSexAndBirthBetween(name, sex, minBirth, maxBirth);
                    // Detail is passed as null, so the detail fields on the returned model stay
                    // unset.
                    _patientAPIModel = PatientModelTransformation(null, patientRecord);
                    serverCallBack.CallBackCorrect(_patientAPIModel, parames);
                    return;
                }
                // A missing match is reported with the general system error code and an empty
                // message, the same code used for real failures elsewhere.
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                return;

            });

            lock (_obj)
            {
                t.Start();
            }
        }
        /// <summary>
        /// Creates a new inquiry for an inspection sheet. It expects a PatientAPIModel under
        /// "patient" and the sheet id under "inspectionSheetId". PatientId is taken from the stored
        /// sheet, not from the incoming model. On success the callback receives the incoming
        /// patient object rather than the stored inquiry.
        /// </summary>
        internal void AddPatientInquire(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                PatientAPIModel patient = (PatientAPIModel)parames["patient"];
                string inspectionSheetId = parames["inspectionSheetId"].ToString();
                IPatientInquireRepository patientInquireRepository = RepositoryContainer.GetRepository<IPatientInquireRepository>();
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                // The sheet must exist, because its PatientId is read straight away.
                InspectionSheet inspectionSheet = inspectionSheetRepository.GetInspectionSheetById(inspectionSheetId);
                PatientInquire patientInquire = new PatientInquire();
                // ModelCopy fills the new inquiry from the API model. The lines below then
                // overwrite the fields that must not come from the model.
                ToolManager.ModelCopy<PatientAPIModel, PatientInquire>(patient, patientInquire);
                patientInquire.PatientId = inspectionSheet.PatientId;
                // int.Parse requires the sheet id to be a numeric string. It is stored as an int
                // even though the lookup above used the string form.
                patientInquire.InspectionSheetId = int.Parse(inspectionSheetId);
                // BodySign, RecentSymptom and PersonalIllness are stored as empty strings whatever
                // the model held.
                patientInquire.BodySign = "";
                patientInquire.RecentSymptom = "";
                patientInquire.PersonalIllness = "";
                // Any positive return from the insert counts as success, and zero or less reports
                // ERRCODE_SYS_ERROR.
                if (patientInquireRepository.AddPatientInquire(patientInquire) > 0)
                {
                    serverCallBack.CallBackCorrect(patient, null);
                    return;
                }
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                return;
            });

            t.Start();
        }
        /// <summary>
        /// Updates the inquiry already stored for an inspection sheet, taking the same "patient"
        /// and "inspectionSheetId" keys as AddPatientInquire. When the sheet has no inquiry, it
        /// reports ERRCODE_SYS_ERROR before changing anything.
        /// </summary>
        internal void EditPatientInquire(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                PatientAPIModel patient = (PatientAPIModel)parames["patient"];
                string inspectionSheetId = parames["inspectionSheetId"].ToString();
                IPatientInquireRepository patientInquireRepository = RepositoryContainer.GetRepository<IPatientInquireRepository>();
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                // The sheet is loaded only to supply PatientId, which replaces whatever the
                // incoming model carried.
                InspectionSheet inspectionSheet = inspectionSheetRepository.GetInspectionSheetById(inspectionSheetId);
                PatientInquire patientInquire = patientInquireRepository.GetPatientInquireByInspectionSheetId(inspectionSheetId);
                if (patientInquire == null)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }
                // The incoming values are copied onto the loaded inquiry. PatientId and the three
                // text fields are then set exactly as AddPatientInquire sets them, so an edited
                // inquiry ends in the same shape as a new one.
                ToolManager.ModelCopy<PatientAPIModel, PatientInquire>(patient, patientInquire);
                patientInquire.PatientId = inspectionSheet.PatientId;
                patientInquire.BodySign = "";
                patientInquire.RecentSymptom = "";
                patientInquire.PersonalIllness = "";
                // A positive return from the update counts as success.
                if (patientInquireRepository.UpdatePatientInquire(patientInquire) > 0)
                {
                    serverCallBack.CallBackCorrect(patient, null);
                    return;
                }
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                return;
            });

            t.Start();
        }

        /// <summary>
        /// Loads the inquiry for one sheet into _patientInquire and passes the same object to
        /// CallBackCorrect. When no inquiry is stored, the field and the callback value are
        /// whatever the repository returns for a miss. Any exception from the repository becomes
        /// ERRCODE_SYS_ERROR.
        /// </summary>
        internal void LoadPatientInquire(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            // The placeholder is set before the task starts, so a GetPatientInqure call made
            // before the load completes returns an empty inquiry rather than null or the previous
            // result.
            _patientInquire = new PatientInquire();
            Task t = new Task(() =>
            {
                string inspectionSheetId = parames["inspectionSheetId"].ToString();
                IPatientInquireRepository patientInquireRepository = RepositoryContainer.GetRepository<IPatientInquireRepository>();
                try
                {
                    _patientInquire = patientInquireRepository.GetPatientInquireByInspectionSheetId(inspectionSheetId);
                    serverCallBack.CallBackCorrect(_patientInquire, null);
                }
                catch (Exception)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);

                }
                return;
            });

            t.Start();
        }

        /// <summary>
        /// Returns the value left by the last LoadPatientInquire, which is only the loaded inquiry
        /// once that call's callback has fired.
        /// </summary>
        internal PatientInquire GetPatientInqure()
        {
            return _patientInquire;
        }

        /// <summary>
        /// Saves a patient by IdCard, updating the record that holds the card or inserting a new
        /// one. Both branches stamp UpdateId and UpdateTime from the current account and clock.
        /// Only the insert branch sets CreateId and CreateTime.
        /// </summary>
        internal void EditSqlServerPatientRecord(PatientAPIModel model, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
             {
                 IPatientRecordRepository patientRecordRepository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
                 // GlobalAttributes.AccounrId must parse as an int, or the task stops here.
                 model.UpdateId = int.Parse(GlobalAttributes.AccounrId);
                 model.UpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                 // This mapping is used only by the update branch. The insert branch maps again
                 // after it has set the create fields, so the new row carries them.
                 PatientRecord record = PatientAPIModeloPatientRecord(model);
                 // Matching is by IdCard. An existing record keeps its original CreateId and
                 // LocalCreateTime, because ModelCopy would otherwise overwrite them with the
                 // incoming values. The update branch reports success through serverCallBack.
                 PatientRecord patientRecord = patientRecordRepository.GetPatientRecordByIdCard(model.IdCard);
                 if (patientRecord != null)
                 {
                     int createId = patientRecord.CreateId;
                     long localCreateTime = patientRecord.LocalCreateTime;
                     ToolManager.ModelCopy(record, patientRecord);
                     patientRecord.LocalCreateTime = localCreateTime;
                     patientRecord.CreateId = createId;
                     // The update's return value is not inspected, and this branch reports
                     // ERRCODE_OK in every case that reaches it.
                     patientRecordRepository.UpdatePatientRecord(patientRecord);
                     serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                     return;
                 }
                 else
                 {
                     model.CreateId = int.Parse(GlobalAttributes.AccounrId);
                     model.CreateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                     // The record is rebuilt so that CreateId and CreateTime, set just above,
                     // reach the PatientRecord.
                     record = PatientAPIModeloPatientRecord(model);
                     int id = patientRecordRepository.AddPatientRecord(record);
                     if (id > 0)
                     {
                         // The new Id is read back from record.Id after the add, so the caller's
                         // model carries the stored key when CallBackCorrect fires.
                         model.Id = record.Id.ToString();
                         serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                         return;
                     }
                     else
                     {
                         serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                         return;
                     }


                 }
             });

            // As in the other locked starts, only the scheduling happens under the shared lock.
            lock (_obj)
            {
                t.Start();
            }
        }
        /// <summary>
        /// Inserts a new patient and rejects it with ERRCODE_IDCARD_HAS_EXIST when any record
        /// already holds the same IdCard. Create and update stamps both take the current account
        /// and time. On success the model's Id is set to the new key, and _patientAPIModel points
        /// at that same model.
        /// </summary>
        internal void AddPatientRecord(PatientAPIModel model, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                _patientAPIModel = new PatientAPIModel();
                // The field ends up referring to the caller's own model object, not a copy. The Id
                // assigned after a successful insert is therefore also visible through
                // GetPatientAPIModel.
                _patientAPIModel = model;
                IPatientRecordRepository patientRecordRepository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
                // The duplicate check is by IdCard only, so two patients with the same name and
                // birth are both accepted.
                PatientRecord patientRecord = patientRecordRepository.GetPatientRecordByIdCard(model.IdCard);
                if (patientRecord != null)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_IDCARD_HAS_EXIST.ToString(), "", null);
                    return;
                }
                model.UpdateId = int.Parse(GlobalAttributes.AccounrId);
                model.CreateId = int.Parse(GlobalAttributes.AccounrId);
                model.UpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                // CreateTime and UpdateTime come from two separate DateTime.Now reads, so they can
                // differ slightly.
                model.CreateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                PatientRecord record = PatientAPIModeloPatientRecord(model);
                if (patientRecordRepository.AddPatientRecord(record) > 0)
                {
                    model.Id = record.Id.ToString();
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                    return;
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }

            });
            t.Start();
        }

        /// <summary>
        /// Returns the patient from the last LoadPatientRecord or AddPatientRecord, or null after a
        /// LoadPatientRecord that found no match.
        /// </summary>
        internal PatientAPIModel GetPatientAPIModel()
        {
            return _patientAPIModel;
        }

        /// <summary>
        /// Synchronous check for whether any patient holds the given IdCard. It returns true when
        /// the count is positive.
        /// </summary>
        internal bool SyncExistPatientRecord(string idcard)
        {
            IPatientRecordRepository patientRecordRepository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
            if (patientRecordRepository.CountByIdCard(idcard) <= 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Synchronous lookup by IdCard. It returns null when no record holds the card. Otherwise
        /// it returns a model converted without detail data.
        /// </summary>
        internal PatientAPIModel SyncLoadPatientRecord(string idcard)
        {
            IPatientRecordRepository patientRecordRepository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
            PatientRecord record = patientRecordRepository.GetPatientRecordByIdCard(idcard);
            if (record == null)
            {
                return null;
            }
            PatientAPIModel model = PatientModelTransformation(null, record);

            return model;
        }
        /// <summary>
        /// Synchronous check for whether a measurement taken at an exact time exists from a given
        /// device. dataState chooses the table: 0 raw, 1 VC, 2 MVV. A cheap count by time comes
        /// first. Only when that is positive are the records at that time scanned, with each one's
        /// DeviceInfo loaded until one matches both the serial and the fixed model string.
        /// </summary>
        internal bool SyncDeviceExistPfmRecord(string deviceSn, long time, int dataState)
        {
            IRawPfmRecordRepository rawPfmRecordRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
            IDeviceInfoRepository deviceInfoRepository = RepositoryContainer.GetRepository<IDeviceInfoRepository>();
            IMvvRawPfmRecordRepository mvvRawPfmRecordRepository = RepositoryContainer.GetRepository<IMvvRawPfmRecordRepository>();
            IVcRawPfmRecordRepository vcRawPfmRecordRepository = RepositoryContainer.GetRepository<IVcRawPfmRecordRepository>();
            long count = 0;
            if (dataState == 0)
            {
                count = rawPfmRecordRepository.CountByTime(time);
            }
            else if (dataState == 1)
            {
                count = vcRawPfmRecordRepository.CountByTime(time);
            }
            else if (dataState == 2)
            {
                count = mvvRawPfmRecordRepository.CountByTime(time);
            }
            // Any dataState outside 0 to 2 leaves count at 0 and returns false here. For example,
            // dataState 5 returns false without scanning anything.
            if (count == 0)
            {
                return false;
            }
            if (dataState == 0)
            {
                // Several records can share the same time across devices, so each record is
                // checked rather than trusting the count.
                List<object> rawPfmRecords = rawPfmRecordRepository.GetRawPfmRecordsByTime(time);
                for (int i = 0; i < rawPfmRecords.Count; i++)
                {
                    RawPfmRecord rawPfmRecord = (RawPfmRecord)rawPfmRecords[i];
                    DeviceInfo deviceInfo = deviceInfoRepository.GetDeviceInfoById(rawPfmRecord.DeviceId.ToString());
                    // Both the serial and the fixed model string must match. A record from the
                    // same serial under another model name does not count.
                    if (deviceInfo.DeviceSn == deviceSn && deviceInfo.DeviceModel == "PF680")
                    {
                        return true;
                    }
                }
            }
            else if (dataState == 1)
            {
                List<object> vcRawPfmRecords = vcRawPfmRecordRepository.GetVcRawPfmRecordsByTime(time);
                for (int i = 0; i < vcRawPfmRecords.Count; i++)
                {
                    VcRawPfmRecord vcRawPfmRecord = (VcRawPfmRecord)vcRawPfmRecords[i];
                    DeviceInfo deviceInfo = deviceInfoRepository.GetDeviceInfoById(vcRawPfmRecord.DeviceId.ToString());
                    if (deviceInfo.DeviceSn == deviceSn && deviceInfo.DeviceModel == "PF680")
                    {
                        return true;
                    }
                }
            }
            else
            {
                List<object> mvvRawPfmRecords = mvvRawPfmRecordRepository.GetMvvRawPfmRecordsByTime(time);
                for (int i = 0; i < mvvRawPfmRecords.Count; i++)
                {
                    MvvRawPfmRecord mvvRawPfmRecord = (MvvRawPfmRecord)mvvRawPfmRecords[i];
                    DeviceInfo deviceInfo = deviceInfoRepository.GetDeviceInfoById(mvvRawPfmRecord.DeviceId.ToString());
                    if (deviceInfo.DeviceSn == deviceSn && deviceInfo.DeviceModel == "PF680")
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Synchronous check for whether the patient with this IdCard has a measurement at an exact
        /// time in the table chosen by dataState. It returns false when no patient holds the card.
        /// Unlike SyncDeviceExistPfmRecord, every dataState other than 0 and 1 uses the MVV table.
        /// For example, dataState 7 checks MVV records.
        /// </summary>
        internal bool SyncPatientRecordExistPfmRecord(string idcard, long time, int dataState)
        {
            IPatientRecordRepository patientRecordRepository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
            PatientRecord record = patientRecordRepository.GetPatientRecordByIdCard(idcard);
            if (record == null)
            {
                return false;
            }
            IRawPfmRecordRepository rawPfmRecordRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
            IMvvRawPfmRecordRepository mvvRawPfmRecordRepository = RepositoryContainer.GetRepository<IMvvRawPfmRecordRepository>();
            IVcRawPfmRecordRepository vcRawPfmRecordRepository = RepositoryContainer.GetRepository<IVcRawPfmRecordRepository>();
            if (dataState == 0)
            {
                // The patient's numeric Id is passed as a string together with the exact time. A
                // positive count means a match.
                if (rawPfmRecordRepository.CountByPatientIdAndTime(record.Id.ToString(), time) > 0)
                {
                    return true;
                }
            }
            else if (dataState == 1)
            {
                if (vcRawPfmRecordRepository.CountByPatientIdAndTime(record.Id.ToString(), time) > 0)
                {
                    return true;
                }
            }
            else
            {
                if (mvvRawPfmRecordRepository.CountByPatientIdAndTime(record.Id.ToString(), time) > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Synchronous insert for synced patients, returning -1, 1 or 0. It returns -1 when the
        /// IdCard already exists, with model.Id set to the existing record's Id. It returns 1 when
        /// inserted, with model.Id set to the new key. It returns 0 when the add reports no key.
        /// The stamps on the model are set before the duplicate check, so the model is changed even
        /// when -1 is returned.
        /// </summary>
        internal int AddSyncPatientRecord(PatientAPIModel model)
        {
            IPatientRecordRepository patientRecordRepository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
            model.CreateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
            model.UpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
            model.UpdateId = int.Parse(GlobalAttributes.AccounrId);
            model.CreateId = int.Parse(GlobalAttributes.AccounrId);
            // The record is mapped before the duplicate check. On the -1 path it is not used.
            PatientRecord record = PatientAPIModeloPatientRecord(model);
            PatientRecord patientRecord = patientRecordRepository.GetPatientRecordByIdCard(model.IdCard);
            if (patientRecord != null)
            {
                model.Id = patientRecord.Id.ToString();
                return -1;
            }
            int patientRecordId = patientRecordRepository.AddPatientRecord(record);
            if (patientRecordId > 0)
            {
                model.Id = record.Id.ToString();
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Saves edits to a patient and pushes them into the patient's open inspection sheets. It
        /// rejects an IdCard held by another patient. When the confirm flag is set, it first
        /// refreshes flagged sheets and clears the flag. It then updates the name, sex, birth, age
        /// and, when changed, the ethnicity and predicted values of every eligible sheet. Finally
        /// it writes the record, keeping the stored create fields and source.
        /// </summary>
        internal void EditPatientRecord(PatientAPIModel model, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                IPatientRecordRepository patientRecordRepository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                IPredictedPfmRepository predictedPfmRepository = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
                PatientRecord record = patientRecordRepository.GetPatientRecordByIdCard(model.IdCard);
                // A record holding the same IdCard under a different Id is rejected. For example,
                // model.Id "12" with the card stored on Id 15 is rejected. No record, or the
                // record with Id 12 itself, passes.
                if (record != null && record.Id.ToString() != model.Id)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_IDCARD_HAS_EXIST.ToString(), "", null);
                    return;
                }
                model.UpdateId = int.Parse(GlobalAttributes.AccounrId);
                model.UpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                // This record is mapped before the confirm flag may be reset below. Its
                // PatientConfirmFlag is therefore reassigned from the model just before saving.
                PatientRecord patientRecord = PatientAPIModeloPatientRecord(model);
                if (model.PatientConfirmFlag == (int)global::Model.PatientConfirmStatus.YES)
                {
                    // Only sheets of this patient that still carry the YES confirm flag are loaded
                    // here.
                    List<object> sheets = inspectionSheetRepository.GetInspectionSheetsByPatientIdAndPatientConfirmFlag(model.Id.ToString(), (int)global::Model.PatientConfirmStatus.YES);
                    for (var k = 0; k < sheets.Count; k++)
                    {
                        InspectionSheet sheet = (InspectionSheet)sheets[k];
                        // A sheet is eligible only when it is neither applied for nor approved and
                        // its SheetStatus is 0. The second loop below uses the same rule.
                        if (sheet.ApplyStatus != (int)StateUtils.APPLY_STATUS.APPLY && sheet.ApplyStatus != (int)StateUtils.APPLY_STATUS.APPROVED && sheet.SheetStatus == 0)
                        {
                            // Name, IdCard and Ethnicity come from the mapped record, and the
                            // sheet's confirm flag is cleared.
                            sheet.Name = patientRecord.Name;
                            sheet.IdCard = patientRecord.IdCard;
                            sheet.Ethnicity = patientRecord.Ethnicity;
                            sheet.PatientConfirmFlag = 0;
                            sheet.LocalUpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                            inspectionSheetRepository.UpdateInspectionSheet(sheet);
                        }
                    }
                    // The flag is cleared on the model after the loop, so the saved record ends
                    // with PatientConfirmFlag 0.
                    model.PatientConfirmFlag = 0;
                }
                // The count guards the fetch, so patients without open sheets skip straight to
                // saving the record.
                if (inspectionSheetRepository.CountBySheetStatusAndPatientId(0, model.Id) > 0)
                {
                    List<object> inspectionSheets = inspectionSheetRepository.GetInspectionSheetsByPatientIdAndSheetStatus(model.Id, 0);

                    for (var i = 0; i < inspectionSheets.Count; i++)
                    {
                        InspectionSheet inspectionSheet = (InspectionSheet)inspectionSheets[i];
                        if (inspectionSheet.ApplyStatus != (int)StateUtils.APPLY_STATUS.APPLY && inspectionSheet.ApplyStatus != (int)StateUtils.APPLY_STATUS.APPROVED && inspectionSheet.SheetStatus == 0)
                        {
                            inspectionSheet.Name = model.Name;
                            // Sex and Birth are parsed with int.Parse and long.Parse, so the model
                            // must hold numeric strings here even though the record mapping above
                            // tolerates non-numeric ones.
                            inspectionSheet.Sex = int.Parse(model.Sex);
                            inspectionSheet.Birth = long.Parse(model.Birth);
                            // A change of ethnicity changes the predicted values, so PredictedPfm
                            // is recomputed before the sheet's ethnicity is replaced. The call
                            // passes the model's new ethnicity, since the sheet still holds the
                            // old one. Height and Weight are parsed with double.Parse and must be
                            // numeric.
                            if (inspectionSheet.Ethnicity != model.Ethnicity)
                            {
                                // The prediction object is looked up under the key "predicated" in
                                // GlobalAttributes.MethodClassDict, and its GetModelPredictedPfm
                                // method is found by name through reflection. When the method is
                                // not found, the prediction step is skipped, but the sheet's
                                // ethnicity is still replaced.
                                Object obj = GlobalAttributes.MethodClassDict["predicated"];
                                Type type = obj.GetType();
                                var predictMethod = type.GetMethod("GetModelPredictedPfm");
                                if (predictMethod != null)
                                {
                                    // Arguments are passed by position: sex, age from birth and
                                    // inspection time, height, weight, patient id as text,
                                    // FvcPredicateType and the new ethnicity. The result is cast
                                    // with as, so a method returning another type yields null.
                                    PredictedPfm predictedPfm = predictMethod.Invoke(obj, new object[] { inspectionSheet.Sex, ToolManager.GetMoreAccurateAge(inspectionSheet.Birth.ToString(), inspectionSheet.InspectionTime.ToString()), double.Parse(inspectionSheet.Height), double.Parse(inspectionSheet.Weight), inspectionSheet.PatientId.ToString(), GlobalAttributes.FvcPredicateType, model.Ethnicity }) as PredictedPfm;
                                    predictedPfm.InspectionSheetId = inspectionSheet.Id.Value;
                                    PredictedPfm storedPredictedPfm = predictedPfmRepository.GetPredictedPfmByInspectionSheetId(inspectionSheet.Id.ToString());
                                    // When the sheet has no stored prediction, the call ends with
                                    // ERRCODE_SYS_ERROR. Sheets already written earlier in this
                                    // loop keep their updates, and the patient record is left
                                    // unsaved.
                                    if (storedPredictedPfm == null)
                                    {
                                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                                        return;
                                    }
                                    // The stored row's Id is reused so that the update replaces
                                    // that row instead of describing a new one.
                                    predictedPfm.Id = storedPredictedPfm.Id;
                                    predictedPfmRepository.UpdatePredictedPfm(predictedPfm);
                                }
                                inspectionSheet.Ethnicity = model.Ethnicity;

                            }
                            // Age is recomputed for every eligible sheet, not only when birth
                            // changed, using model.Birth and the sheet's own inspection time.
                            inspectionSheet.Age = ToolManager.GetAge(model.Birth, inspectionSheet.InspectionTime.ToString());
                            inspectionSheetRepository.UpdateInspectionSheet(inspectionSheet);
                        }
                    }
                }
                patientRecord.PatientConfirmFlag = model.PatientConfirmFlag;
                // The record must still exist by Id. A null model.Id, or an Id with no stored
                // record, reports ERRCODE_SYS_ERROR after the sheets have already been updated.
                if (model.Id == null || patientRecordRepository.GetPatientRecordById(model.Id) == null)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }
                PatientRecord rec = patientRecordRepository.GetPatientRecordById(model.Id);
                // The creation time, creator and source are copied from the stored row, so they
                // survive whatever the incoming model held for them.
                patientRecord.LocalCreateTime = rec.LocalCreateTime;
                patientRecord.CreateId = rec.CreateId;
                patientRecord.Source = rec.Source;
                patientRecord.UpdateId = int.Parse(GlobalAttributes.AccounrId);
                patientRecord.LocalUpdateTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                PatientRecord localPatientRecord = patientRecordRepository.GetPatientRecordByIdCard(patientRecord.IdCard);
                // A second IdCard check runs just before saving. It passes when no record holds
                // the card or the holder is this patient, and otherwise it reports
                // ERRCODE_PATIENT_HAS_EXIST.
                if (localPatientRecord == null || (localPatientRecord != null && localPatientRecord.Id.ToString() == model.Id))
                {
                    patientRecordRepository.UpdatePatientRecord(patientRecord);
                    // The OK code is passed as a string here. EditSqlServerPatientRecord and
                    // AddPatientRecord pass the constant itself.
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK.ToString(), null);
                    return;
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_PATIENT_HAS_EXIST.ToString(), "", null);
                    return;
                }

            });

            t.Start();
        }
        /// <summary>
        /// Deletes a patient and every dependent row keyed by the patient's Id. It refuses with
        /// ERRCODE_EXIST_INTERFACE_SHEET, before deleting anything, when the patient has a sheet
        /// whose source is not 0 and whose sys_state is 0. Dependents are deleted first in a fixed
        /// order and the patient record last. Success is judged only by the final delete.
        /// </summary>
        internal void DeletePatientRecord(PatientAPIModel model, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                IPatientRecordRepository patientRecordRepository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
                IFvcInspectionResultRepository fvcInspectionResultRepository = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
                IInspectionItemRespository inspectionItemRespository = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                ISheetBasicInfoRepository sheetBasicInfoRepository = RepositoryContainer.GetRepository<ISheetBasicInfoRepository>();
                IPatientCloudReferenceRepository patientCloudReferenceRepository = RepositoryContainer.GetRepository<IPatientCloudReferenceRepository>();
                IPatientInquireRepository patientInquireRepository = RepositoryContainer.GetRepository<IPatientInquireRepository>();
                IPredictedPfmRepository predictedPfmRepository = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
                IQuestionairePatientRepository questionairePatientRepository = RepositoryContainer.GetRepository<IQuestionairePatientRepository>();
                IRawPfmRecordExtRepository rawPfmRecordExtRepository = RepositoryContainer.GetRepository<IRawPfmRecordExtRepository>();
                IRawPfmRecordRepository rawPfmRecordRepository = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
                IMvvInspectionResultRepository mvvInspectionResultRepository = RepositoryContainer.GetRepository<IMvvInspectionResultRepository>();
                IMvvRawPfmRecordRepository mvvRawPfmRecordRepository = RepositoryContainer.GetRepository<IMvvRawPfmRecordRepository>();
                IVcInspectionResultRepository vcInspectionResultRepository = RepositoryContainer.GetRepository<IVcInspectionResultRepository>();
                IVcRawPfmRecordRepository vcRawPfmRecordRepository = RepositoryContainer.GetRepository<IVcRawPfmRecordRepository>();

                int patientId;
                // TryParse leaves patientId at 0 for a null or non-numeric Id, so the guard query
                // then counts sheets with patient_id 0. The deletes below still use the raw
                // model.Id string.
                int.TryParse(model.Id, out patientId);
                // The table name comes from the repository and only the parsed integer is
                // appended, so the query text never contains model.Id itself.
                string nativeSqlSheet = "select count(*) from " + inspectionSheetRepository.GetTableName() + " where source != 0 and sys_state = 0 and patient_id = " + patientId;
                long countLocalSheet = inspectionSheetRepository.CountByOriginalSql(nativeSqlSheet);
                if (countLocalSheet > 0)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_EXIST_INTERFACE_SHEET.ToString(), "", null);
                    return;
                }

                // Inspection results of all three kinds are removed first, each fetched by patient
                // Id and deleted row by row.
                List<object> list = fvcInspectionResultRepository.GetFvcInspectionResultsByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    fvcInspectionResultRepository.DeleteFvcInspectionResult((FvcInspectionResult)list[i]);
                }
                list = vcInspectionResultRepository.GetVcInspectionResultsByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    vcInspectionResultRepository.DeleteVcInspectionResult((VcInspectionResult)list[i]);
                }
                list = mvvInspectionResultRepository.GetMvvInspectionResultsByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    mvvInspectionResultRepository.DeleteMvvInspectionResult((MvvInspectionResult)list[i]);
                }

                list = inspectionItemRespository.GetInspectionItemsByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    inspectionItemRespository.DeleteInspectionItem((InspectionItem)list[i]);
                }

                list = inspectionSheetRepository.GetInspectionSheetsByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    InspectionSheet inspectionSheet = (InspectionSheet)list[i];
                    // A sheet's basic info, when present, is deleted before the sheet itself. A
                    // sheet without it is simply deleted.
                    SheetBasicInfo sheetBasicInfo = sheetBasicInfoRepository.GetSheetBasicInfoByInspectionSheetId(inspectionSheet.Id.ToString());
                    if (sheetBasicInfo != null)
                    {
                        sheetBasicInfoRepository.DeleteSheetBasicInfo(sheetBasicInfo);
                    }

                    inspectionSheetRepository.DeleteInspectionSheet((InspectionSheet)list[i]);
                }

                list = patientCloudReferenceRepository.GetPatientCloudReferencesByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    patientCloudReferenceRepository.DeletePatientCloudReference((PatientCloudReference)list[i]);
                }

                list = patientInquireRepository.GetPatientInquiresByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    patientInquireRepository.DeletePatientInquire((PatientInquire)list[i]);
                }

                list = predictedPfmRepository.GetPredictedPfmsByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    predictedPfmRepository.DeletePredictedPfm((PredictedPfm)list[i]);
                }


                // The raw measurement tables are cleared in the order raw, MVV, VC, followed by
                // the raw extension rows and then the questionnaire links.
                list = rawPfmRecordRepository.GetRawPfmRecordsByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    rawPfmRecordRepository.DeleteRawPfmRecord((RawPfmRecord)list[i]);
                }
                list = mvvRawPfmRecordRepository.GetMvvRawPfmRecordsByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    mvvRawPfmRecordRepository.DeleteMvvRawPfmRecord((MvvRawPfmRecord)list[i]);
                }
                list = vcRawPfmRecordRepository.GetVcRawPfmRecordsByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    vcRawPfmRecordRepository.DeleteVcRawPfmRecord((VcRawPfmRecord)list[i]);
                }


                list = rawPfmRecordExtRepository.GetRawPfmRecordExtsByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    rawPfmRecordExtRepository.DeleteRawPfmRecordExt((RawPfmRecordExt)list[i]);
                }

                list = questionairePatientRepository.GetQuestionnairePatientsByPatientId(model.Id);
                for (var i = 0; i < list.Count; i++)
                {
                    questionairePatientRepository.DeleteQuestionnairePatient((QuestionnairePatient)list[i]);
                }

                // The record passed to the delete is rebuilt from the incoming model rather than
                // loaded from the store.
                PatientRecord patientRecord = PatientAPIModeloPatientRecord(model);
                // Only a positive return from this last delete reports ERRCODE_OK. Dependents
                // removed above stay removed whatever it returns.
                if (patientRecordRepository.DeletePatientRecord(patientRecord) > 0)
                {
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK.ToString(), null);
                    return;
                }
                serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                return;
            });

            t.Start();
        }

        /// <summary>
        /// Updates an inquiry from the detail fields of a patient model. The model is mapped to a
        /// PatientDetail and copied onto a new PatientInquire whose Id is then set to null. Which
        /// stored row that update reaches is decided inside UpdatePatientInquire. A positive return
        /// reports ERRCODE_OK.
        /// </summary>
        internal void EditPatientInquire(PatientAPIModel patient, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                IPatientInquireRepository patientInquireRepository = RepositoryContainer.GetRepository<IPatientInquireRepository>();
                 // Only the detail fields and PatientId survive this mapping, so the inquiry
                 // carries no sheet id or other inquiry-specific values from the model.
                 PatientDetail detail = PatientAPIModelToPatientDetail(patient);
                 PatientInquire inquire = new PatientInquire();
                 ToolManager.ModelCopy<PatientDetail, PatientInquire>(detail, inquire);
                 inquire.Id = null;
                if (patientInquireRepository.UpdatePatientInquire(inquire) > 0)
                {
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK.ToString(), null);
                    return;
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    return;
                }
            });

            t.Start();
        }

        /// <summary>
        /// Stores a new cloud reference, stamping ReferenceTime with the current time and CreateId
        /// and UpdateId with the current account. On success the callback receives the same model
        /// object. Any exception from the insert is reported through CallBackFail with null.
        /// </summary>
        internal void AddPatientCloudReference(PatientCloudReference model, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                IPatientCloudReferenceRepository patientCloudReferenceRepository = RepositoryContainer.GetRepository<IPatientCloudReferenceRepository>();
                model.ReferenceTime = ToolManager.ConvertToTimeStamp(DateTime.Now);
                model.CreateId = int.Parse(GlobalAttributes.AccounrId);
                model.UpdateId = int.Parse(GlobalAttributes.AccounrId);
                // The account parse happens before the try block, so only failures from the insert
                // itself are routed to CallBackFail.
                try
                {
                    patientCloudReferenceRepository.AddPatientCloudReference(model);
                    serverCallBack.CallBackCorrect(model, null);
                }
                catch (Exception)
                {
                    serverCallBack.CallBackFail(null);
                }
                return;
            });

            t.Start();
        }

        /// <summary>
        /// Loads a patient's cloud references into _cloudRefList, using the "patientId" key. The
        /// callback receives that same list object and the original parames. Any exception becomes
        /// CallBackFail with null.
        /// </summary>
        internal void LoadPatientCloudReference(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            Task t = new Task(() =>
            {
                string patientId = parames["patientId"].ToString();
                IPatientCloudReferenceRepository patientCloudReferenceRepository = RepositoryContainer.GetRepository<IPatientCloudReferenceRepository>();
                try
                {
                    List<object> list = patientCloudReferenceRepository.GetPatientCloudReferencesByPatientId(patientId);
                    if (_cloudRefList == null)
                    {
                        _cloudRefList = new List<PatientCloudReference>();
                    }
                    // The list is cleared and refilled only when the repository returns a list. A
                    // null result leaves the previous patient's references in place, and they are
                    // still sent to the callback.
                    if (list != null)
                    {
                        _cloudRefList.Clear();
                        list.ForEach(item => _cloudRefList.Add((PatientCloudReference)item));
                    }
                    serverCallBack.CallBackCorrect(_cloudRefList, parames);
                }
                catch (Exception)
                {
                    serverCallBack.CallBackFail(null);
                }
                return;
            });

            t.Start();
        }

        /// <summary>
        /// Returns the list object filled by the last LoadPatientCloudReference, or null when no
        /// load has run yet.
        /// </summary>
        internal List<PatientCloudReference> GetPatientCloudReference()
        {
            return _cloudRefList;
        }

        /// <summary>
        /// Loads one page of patients for the list view into SearchPatientList and sets TotalCount
        /// and TotalPage. A text filter is chosen by precedence: name, then number, then idCard,
        /// then none. sortCondition 0 orders by LocalCreateTime and any other value orders by
        /// NamePy. sort 0 is ascending and any other value is descending. The callback carries only
        /// the OK code, and the data is read through the getters.
        /// </summary>
        internal void LoadAllPatientRecords(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            SearchPatientList = new List<PatientAPIModel>();
            Task t = new Task(() =>
            {

                IPatientDetailRepository patientDetailRepository = RepositoryContainer.GetRepository<IPatientDetailRepository>();
                IPatientRecordRepository patientRecordRepository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
                IInspectionSheetRepository inspectionSheetRepository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();

                // pageNum arrives 1-based and is shifted to 0-based, so the offset is pageNum
                // times pageSize. For example, pageNum "3" with pageSize "20" gives offset 40. All
                // ten keys must be present with parsable values, because they are read before the
                // try block.
                int pageNum = int.Parse(parames["pageNum"].ToString()) - 1;
                int pageSize = int.Parse(parames["pageSize"].ToString());
                int sort = int.Parse(parames["sort"].ToString());
                int sortCondition = int.Parse(parames["sortCondition"].ToString());
                string nameOrPatientNum = parames["name"].ToString();
                string idcard = parames["idCard"].ToString();
                string number = parames["number"].ToString();
                string startTime = parames["startTime"].ToString();
                string endTime = parames["endTime"].ToString();
                int patientConfirmFlag = int.Parse(parames["PatientConfirmFlag"].ToString());
                try
                {


                    List<object> list;
                    // Sixteen queries cover the two orderings, the two directions and the four
                    // filter choices. Each branch passes the same date range, confirm flag, page
                    // size and offset.
                    if (sortCondition == 0)
                    {
                        if (sort == 0)
                        {
                            if (!string.IsNullOrEmpty(nameOrPatientNum))
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndNameLikeAndLocalCreateTimeBetweenOrderByLocalCreateTimeAscLimitOffset(patientConfirmFlag, nameOrPatientNum, startTime, endTime, pageSize, pageNum * pageSize);
                            }
                            else if (!string.IsNullOrEmpty(number))
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndNumberLikeAndLocalCreateTimeBetweenOrderByLocalCreateTimeAscLimitOffset(patientConfirmFlag, number, startTime, endTime, pageSize, pageNum * pageSize);
                            }
                            else if (!string.IsNullOrEmpty(idcard))
                            {
                                // The IdCard queries take an extra "##" argument that the other
                                // filters do not, and the count for this filter takes it as well.
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndIdCardLikeAndLocalCreateTimeBetweenAndNotIdCardStartingWithOrderByLocalCreateTimeAscLimitOffset(patientConfirmFlag, idcard, startTime, endTime, "##", pageSize, pageNum * pageSize);
                            }
                            else
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndLocalCreateTimeBetweenOrderByLocalCreateTimeAscLimitOffset(patientConfirmFlag, startTime, endTime, pageSize, pageNum * pageSize);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(nameOrPatientNum))
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndNameLikeAndLocalCreateTimeBetweenOrderByLocalCreateTimeDescLimitOffset(patientConfirmFlag, nameOrPatientNum, startTime, endTime, pageSize, pageNum * pageSize);
                            }
                            else if (!string.IsNullOrEmpty(number))
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndNumberLikeAndLocalCreateTimeBetweenOrderByLocalCreateTimeDescLimitOffset(patientConfirmFlag, number, startTime, endTime, pageSize, pageNum * pageSize);
                            }
                            else if (!string.IsNullOrEmpty(idcard))
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndIdCardLikeAndLocalCreateTimeBetweenAndNotIdCardStartingWithOrderByLocalCreateTimeDescLimitOffset(patientConfirmFlag, idcard, startTime, endTime, "##", pageSize, pageNum * pageSize);
                            }
                            else
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndLocalCreateTimeBetweenOrderByLocalCreateTimeDescLimitOffset(patientConfirmFlag, startTime, endTime, pageSize, pageNum * pageSize);
                            }
                        }
                    }
                    else
                    {
                        if (sort == 0)
                        {
                            if (!string.IsNullOrEmpty(nameOrPatientNum))
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndNameLikeAndLocalCreateTimeBetweenOrderByNamePyAscLimitOffset(patientConfirmFlag, nameOrPatientNum, startTime, endTime, pageSize, pageNum * pageSize);
                            }
                            else if (!string.IsNullOrEmpty(number))
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndNumberLikeAndLocalCreateTimeBetweenOrderByNamePyAscLimitOffset(patientConfirmFlag, number, startTime, endTime, pageSize, pageNum * pageSize);
                            }
                            else if (!string.IsNullOrEmpty(idcard))
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndIdCardLikeAndLocalCreateTimeBetweenAndNotIdCardStartingWithOrderByNamePyAscLimitOffset(patientConfirmFlag, idcard, startTime, endTime, "##", pageSize, pageNum * pageSize);
                            }
                            else
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndLocalCreateTimeBetweenOrderByNamePyAscLimitOffset(patientConfirmFlag, startTime, endTime, pageSize, pageNum * pageSize);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(nameOrPatientNum))
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndNameLikeAndLocalCreateTimeBetweenOrderByNamePyDescLimitOffset(patientConfirmFlag, nameOrPatientNum, startTime, endTime, pageSize, pageNum * pageSize);
                            }
                            else if (!string.IsNullOrEmpty(number))
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndNumberLikeAndLocalCreateTimeBetweenOrderByNamePyDescLimitOffset(patientConfirmFlag, number, startTime, endTime, pageSize, pageNum * pageSize);
                            }
                            else if (!string.IsNullOrEmpty(idcard))
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndIdCardLikeAndLocalCreateTimeBetweenAndNotIdCardStartingWithOrderByNamePyDescLimitOffset(patientConfirmFlag, idcard, startTime, endTime, "##", pageSize, pageNum * pageSize);
                            }
                            else
                            {
                                list = patientRecordRepository.GetPatientRecordsByPatientConfirmFlagNotAndLocalCreateTimeBetweenOrderByNamePyDescLimitOffset(patientConfirmFlag, startTime, endTime, pageSize, pageNum * pageSize);
                            }
                        }
                    }


                    // The count follows the same filter precedence as the page query, so
                    // TotalCount and the page always describe the same filtered set. Sorting does
                    // not affect the count.
                    if (!string.IsNullOrEmpty(nameOrPatientNum))
                    {
                        TotalCount = (int)patientRecordRepository.CountByPatientConfirmFlagNotAndNameLikeAndLocalCreateTimeBetween(patientConfirmFlag, nameOrPatientNum, startTime, endTime);
                    }
                    else if (!string.IsNullOrEmpty(number))
                    {
                        TotalCount = (int)patientRecordRepository.CountByPatientConfirmFlagNotAndNumberLikeAndLocalCreateTimeBetween(patientConfirmFlag, number, startTime, endTime);
                    }
                    else if (!string.IsNullOrEmpty(idcard))
                    {
                        TotalCount = (int)patientRecordRepository.CountByPatientConfirmFlagNotAndIdCardLikeAndLocalCreateTimeBetweenAndNotIdCardStartingWith(patientConfirmFlag, idcard, startTime, endTime, "##");
                    }
                    else
                    {
                        TotalCount = (int)patientRecordRepository.CountByPatientConfirmFlagNotAndLocalCreateTimeBetween(patientConfirmFlag, startTime, endTime);
                    }
                    // Integer division gives the page count. For example, 45 rows at 20 per page
                    // gives 44 / 20 + 1 = 3, and 0 rows gives -1 / 20 + 1 = 1, because C#
                    // truncates toward zero. A pageSize of 0 throws inside the try and is reported
                    // as ERRCODE_SYS_ERROR.
                    TotalPage = (TotalCount - 1) / pageSize + 1;

                    foreach (PatientRecord item in list)
                    {
                        PatientAPIModel model = PatientModelTransformation(null, item);
                        // Each patient's sheets are loaded to find the most recent inspection. A
                        // patient with no sheets gets a null LastTestTime.
                        List<Object> testSheets = inspectionSheetRepository.GetInspectionSheetsByPatientId(item.Id.ToString());
                        if (testSheets == null || testSheets.Count == 0)
                        {
                            model.LastTestTime = null;
                        }
                        else
                        {
                            List<InspectionSheet> sheets = new List<InspectionSheet>();
                            for (var i = 0; i < testSheets.Count; i++)
                            {
                                InspectionSheet sheet = (InspectionSheet)testSheets[i];
                                sheets.Add(sheet);
                            }
                            // The negated comparison sorts newest first. For example, inspection
                            // times 100, 300 and 200 sort to 300, 200, 100, and 300 becomes
                            // LastTestTime.
                            sheets.Sort(delegate (InspectionSheet item1, InspectionSheet item2)
                            {
                                return -item1.InspectionTime.CompareTo(item2.InspectionTime);
                            }
                            );
                            model.LastTestTime = sheets[0].InspectionTime;
                        }
                        SearchPatientList.Add(model);
                    }



                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK.ToString(), null);
                }
                catch (Exception)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                }
                return;
            });
            t.Start();
        }

        /// <summary>
        /// Searches patients into SearchPatientList and sets TotalCount and TotalPage. pageNum and
        /// pageSize are required, and a missing key reports ERRCODE_PARAMETERS_ERROR. A "state" of
        /// "0" runs a combined name, IdCard and number search ordered by creation time, newest
        /// first. Any other state runs the number query on the "number" key. The "state" key is
        /// read without a presence check.
        /// </summary>
        internal void SearchPatientRecords(Dictionary<string, Object> parames, IServerCallback serverCallBack)
        {
            SearchPatientList = new List<PatientAPIModel>();
            Task t = new Task(() =>
            {
                if (!parames.Keys.Contains("pageNum") || !parames.Keys.Contains("pageSize"))
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_PARAMETERS_ERROR.ToString(), "", null);
                    return;
                }
                IPatientRecordRepository patientRecordRepository = RepositoryContainer.GetRepository<IPatientRecordRepository>();

                // Paging works as in LoadAllPatientRecords: the 1-based page number becomes an
                // offset of pageNum times pageSize.
                int pageNum = int.Parse(parames["pageNum"].ToString()) - 1;
                int pageSize = int.Parse(parames["pageSize"].ToString());
                string state = parames["state"].ToString();
                if (state == "0")
                {
                    // A filter key that is absent is passed to the query as the four-letter text
                    // "null", not as a null reference.
                    string name = "null";
                    string idCard = "null";
                    string number = "null";
                    if (parames.Keys.Contains("name"))
                    {
                        name = parames["name"].ToString();
                    }
                    if (parames.Keys.Contains("idCard"))
                    {
                        idCard = parames["idCard"].ToString();
                    }
                    if (parames.Keys.Contains("number"))
                    {
                        number = parames["number"].ToString();
                    }


                    try
                    {
                        // One query combines the three filters and also takes the "##" argument
                        // used with IdCard filters elsewhere.
                        List<object> list = patientRecordRepository.GetPatientRecordsByNameLikeOrIdCardLikeAndNotIdCardStartingWithOrNumberLikeOrderByLocalCreateTimeDescLimitOffset(name, idCard, "##", number, pageSize, pageNum * pageSize);
                        if (list != null)
                        {
                            foreach (PatientRecord item in list)
                            {
                                PatientAPIModel model = PatientModelTransformation(null, item);
                                SearchPatientList.Add(model);
                            }
                        }
                        // The total uses the same filters as the page query. TotalPage uses the
                        // same formula as LoadAllPatientRecords, so 0 rows still give 1 page.
                        TotalCount = (int)patientRecordRepository.CountByNameLikeOrIdCardLikeAndNotIdCardStartingWithOrNumberLike(name, idCard, "##", number);
                        TotalPage = (TotalCount - 1) / pageSize + 1;
                        serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK.ToString(), null);
                    }
                    catch (Exception)
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    }
                }
                else
                {
                    try
                    {
                        // This branch requires the "number" key, and the totals and callback are
                        // set only when the query returns a list.
                        string number = parames["number"].ToString();

                        List<object> list = patientRecordRepository.GetPatientRecordsByNumberOrderByLocalCreateTimeDescLimitOffset(number, pageSize, pageNum * pageSize);
                        if (list != null)
                        {
                            foreach (PatientRecord item in list)
                            {
                                PatientAPIModel model = PatientModelTransformation(null, item);
                                SearchPatientList.Add(model);
                            }
                            TotalCount = (int)patientRecordRepository.CountByNumber(number);
                            TotalPage = (TotalCount - 1) / pageSize + 1;
                            serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK.ToString(), null);
                        }
                    }
                    catch (Exception)
                    {
                        serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                    }
                }
            });

            t.Start();

        }

        /// <summary>
        /// Returns the list built by the last search or list load. It is empty until that call's
        /// task has added its rows.
        /// </summary>
        internal List<PatientAPIModel> GetSearchResults()
        {
            return SearchPatientList;
        }
        /// <summary>
        /// Total matching rows from the last search, not just the rows on the current page.
        /// </summary>
        internal int GetSearchResultTotalCount()
        {
            return TotalCount;
        }
        /// <summary>
        /// Page count from the last search, at least 1 whenever a positive pageSize was used.
        /// </summary>
        internal int GetSearchResultTotalPage()
        {
            return TotalPage;
        }

        /// <summary>
        /// Builds an API model from a stored record, optionally adding the detail fields when
        /// detail is not null. Every caller in this class passes null. Height and Weight are parsed
        /// and rounded to one decimal place, and text that is not numeric becomes an empty string.
        /// </summary>
        public PatientAPIModel PatientModelTransformation(PatientDetail detail, PatientRecord record)
        {
            PatientAPIModel model = new PatientAPIModel();
            model.FirstName = record.FirstName;
            // The record's property is SecordName, and it is mapped to the model's SecondName.
            // PatientAPIModeloPatientRecord maps it back the same way.
            model.SecondName = record.SecordName;
            model.Ethnicity = record.Ethnicity;
            model.IdCard = record.IdCard;
            model.Address = record.Address;
            model.AddressType = record.AddressType;
            model.Birth = record.Birth.ToString();
            // Midpoint values round away from zero. For example, a stored height of "172.25"
            // becomes "172.3" and "abc" becomes "".
            model.Height = double.TryParse(record.Height, out _) ? Math.Round(double.Parse(record.Height), 1, MidpointRounding.AwayFromZero).ToString() : "";
            model.Weight = double.TryParse(record.Weight, out _) ? Math.Round(double.Parse(record.Weight), 1, MidpointRounding.AwayFromZero).ToString() : "";
            model.WorkAge = record.WorkAge;
            model.Id = record.Id.ToString();
            model.Phone = record.Phone;
            model.Position = record.Position;
            model.Sex = record.Sex.ToString();
            model.CreateId = record.CreateId;
            model.UpdateId = record.UpdateId;
            // The record's local create and update times fill the model's CreateTime and
            // UpdateTime. The reverse mapping writes them back, so a round trip keeps them.
            model.CreateTime = record.LocalCreateTime;
            model.UpdateTime = record.LocalUpdateTime;
            model.PatientConfirmFlag = record.PatientConfirmFlag;
            model.HospitalNumberType = record.HospitalNumberType;
            model.Source = record.Source;
            if (detail != null)
            {
                model.CopdHistory = detail.CopdHistory;
                model.DangerFactors = detail.DangerFactors;
                model.DiagnosticInfo = detail.DiagnosticInfo;
                model.DiseaseSymptom = detail.DiseaseSymptom;
                model.MedicineRecord = detail.MedicineRecord;
                model.FamilyIllness = detail.FamilyIllness;
                model.PersonalIllness = detail.PersonalIllness;
            }
            return model;
        }

        /// <summary>
        /// Copies only the patient id and the detail text fields. PatientId is set only when the
        /// model's Id parses as an int, and otherwise it keeps the PatientDetail default.
        /// </summary>
        internal PatientDetail PatientAPIModelToPatientDetail(PatientAPIModel apiModel)
        {
            PatientDetail detail = new PatientDetail();
            if (int.TryParse(apiModel.Id, out _))
            {
                detail.PatientId = int.Parse(apiModel.Id);
            }
            detail.CopdHistory = apiModel.CopdHistory;
            detail.DangerFactors = apiModel.DangerFactors;
            detail.DiagnosticInfo = apiModel.DiagnosticInfo;
            detail.DiseaseSymptom = apiModel.DiseaseSymptom;
            detail.MedicineRecord = apiModel.MedicineRecord;
            detail.FamilyIllness = apiModel.FamilyIllness;
            detail.PersonalIllness = apiModel.PersonalIllness;
            return detail;
        }

        /// <summary>
        /// Builds a stored record from an API model. Id, Birth and Sex are set only when their text
        /// parses, and otherwise they keep the PatientRecord defaults. Height and Weight are
        /// rounded to one decimal place, away from zero, or set to null when they are not numeric.
        /// The remaining fields are copied as they are, including CreateTime and UpdateTime into
        /// the local time fields.
        /// </summary>
        internal PatientRecord PatientAPIModeloPatientRecord(PatientAPIModel apiModel)
        {
            PatientRecord record = new PatientRecord();
            if (int.TryParse(apiModel.Id, out _))
            {
                record.Id = int.Parse(apiModel.Id);
            }
            record.Address = apiModel.Address;
            record.AddressType = apiModel.AddressType;
            if (long.TryParse(apiModel.Birth, out _))
            {
                record.Birth = long.Parse(apiModel.Birth);
            }

            if (int.TryParse(apiModel.Sex, out _))
            {
                record.Sex = int.Parse(apiModel.Sex);
            }
            if (double.TryParse(apiModel.Height, out _))
            {
                record.Height = Math.Round(double.Parse(apiModel.Height), 1, MidpointRounding.AwayFromZero).ToString();
            }
            else
            {
                // A blank or non-numeric height is stored as null rather than as an empty string,
                // while the opposite mapping turns it back into "".
                record.Height = null;
            }
            if (double.TryParse(apiModel.Weight, out _))
            {
                record.Weight = Math.Round(double.Parse(apiModel.Weight), 1, MidpointRounding.AwayFromZero).ToString();
            }
            else
            {
                record.Weight = null;
            }
            record.Name = apiModel.Name;
            record.NamePy = apiModel.NamePy;
            record.FirstName = apiModel.FirstName;
            record.SecordName = apiModel.SecondName;
            record.Ethnicity = apiModel.Ethnicity;
            record.IdCard = apiModel.IdCard;
            record.Position = apiModel.Position;
            record.Phone = apiModel.Phone;
            record.WorkAge = apiModel.WorkAge;
            // The creator, updater and both timestamps come straight from the model. Callers set
            // them on the model before mapping, or overwrite them on the record afterwards.
            record.CreateId = apiModel.CreateId;
            record.UpdateId = apiModel.UpdateId;
            record.LocalCreateTime = apiModel.CreateTime;
            record.LocalUpdateTime = apiModel.UpdateTime;
            record.PatientConfirmFlag = apiModel.PatientConfirmFlag;
            record.HospitalNumberType = apiModel.HospitalNumberType;
            record.Source = apiModel.Source;
            return record;
        }


    }
}
