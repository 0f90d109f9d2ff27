/*
 * Forwards each call from the forms to one of nine BLL or manager objects it creates itself, and
 * keeps one shared instance handed out by GetInstance. Because every form reaches that same
 * instance, a getter called from one form returns what another form's latest load stored in the
 * same BLL. Beyond forwarding, it records the login in GlobalAttributes, builds the data-sync
 * adapter once, and supplies the side-form width limits and the Page folder path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BasicModule.Account;
using BasicModule.Account.Model;
using BasicModule.Client;
using BasicModule.Client.DeviceCalibration;
using BasicModule.Client.Message;
using BasicModule.Investigation;
using BasicModule.Investigation.Model;
using BasicModule.Login;
using BasicModule.Patient;
using BasicModule.Patient.Model;
using BasicModule.Questionnaire;
using BasicModule.Questionnaire.Model;
using BasicModule.SqlData.Model;
using DataSync.Repository;

namespace BasicModule
{
    /// <summary>
    /// 业务层入口：界面调用的所有业务都经由此类转到各 BLL 与管理类。
    /// Methods taking an IServerCallback answer through it, mostly from a worker task; GetX
    /// methods return what the last LoadX read.
    /// </summary>
    public class DetectionClient
    {
        /// <summary>
        /// Holds the single client; it is null until the first GetInstance call creates it, and
        /// GetInstance then keeps returning that object.
        /// </summary>
        internal static DetectionClient uniqueInstance;

        /// <summary>
        /// One static lock guards both creating the instance in GetInstance and creating or
        /// updating the sync adapter in LoginSuccess, so those two never run at the same time.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Width of the main window's left menu and of the screen: a side form is at most
        /// MaxWidth - LeftWidth wide.
        /// </summary>
        public static int LeftWidth
        {
            // Always 0, so the widest side form equals MaxWidth; with a working area 1366 pixels
            // wide, 1366 - 0 = 1366.
            get { return 0; }
        }

        public static int MaxWidth
        {
            // Read from the primary screen's working area, which leaves out taskbars, on every
            // access, so a change of resolution or taskbar size shows up on the next read.
            get { return Screen.PrimaryScreen.WorkingArea.Width; }
        }

        /// <summary>
        /// Each manager and BLL here is created with the client and never replaced, so all calls
        /// for one area reach the same object and share whatever it keeps between a load and its
        /// getter.
        /// </summary>
        private LoginManager _loginManager = new LoginManager();
        private AccountManager _accountManager = new AccountManager();
        private PatientBLL _patientBLL = new PatientBLL();
        private InvestigationRecordBLL _investigationRecordBLL = new InvestigationRecordBLL();
        private ExternalViewBLL _externalViewBLL = new ExternalViewBLL();
        private DeviceCalibrationBLL _deviceCalibrationBLL = new DeviceCalibrationBLL();
        private MessageBLL _messageBLL = new MessageBLL();
        private QuestionnaireBLL _questionnaireBLL = new QuestionnaireBLL();
        private DataCompatibleBLL _dataCompatibleBLL = new DataCompatibleBLL();

        /// <summary>
        /// The null check and the creation both happen inside the lock, so two threads calling at
        /// once still end up with one instance; the lock is taken on every call, also after
        /// creation.
        /// </summary>
        public static DetectionClient GetInstance()
        {
            lock (_lock)
            {
                if (uniqueInstance == null)
                {
                    uniqueInstance = new DetectionClient();
                }
                return uniqueInstance;
            }
        }

        /// <summary>
        /// The Page folder beside the program, which holds the report pages, image/ and the
        /// sys_*.conf files; it ends with a separator.
        /// </summary>
        public string PageBasePath
        {
            get
            {
                // Path.Combine joins Page to the base directory, and the appended separator lets
                // callers add a file name with plain string concatenation.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Page") + Path.DirectorySeparatorChar;
                // Runs on every read; CreateDirectory does nothing when the folder already exists,
                // so callers never have to create it first.
                Directory.CreateDirectory(path);
                return path;
            }
        }

        #region 登录与账户

        /// <summary>
        /// Starts the data layer for the account: the local database Data/{code}.sqlite and its
        /// sync with the server at kBaseServerUrl. The database is opened once; a later login only
        /// changes the account used for sync.
        /// </summary>
        public void LoginSuccess(string account, string pwdMd5, string code)
        {
            // The three globals are written before the lock is taken, so they always hold the
            // latest call's values, even on the path that only updates the existing adapter.
            GlobalAttributes.Account = account;
            GlobalAttributes.Md5Pwd = pwdMd5;
            GlobalAttributes.DataCode = code;
            // Shares _lock with GetInstance; the null check and the assignments below sit inside
            // it, so two concurrent logins cannot both build an adapter.
            lock (_lock)
            {
                // On a later login, say with another account, only UpdatePwd runs: the base URL
                // and version set by the first call stay as they were, and no new adapter is made.
                if (GlobalAttributes.ConfigAdapter != null)
                {
                    GlobalAttributes.ConfigAdapter.UpdatePwd(account, pwdMd5);
                    return;
                }
                // The adapter gets its base URL and version before it is stored in
                // GlobalAttributes, the value the check above tests on every later call.
                DataSyncConfigAdapter adapter = new DataSyncConfigAdapter(account, pwdMd5);
                adapter.SetBaseUrl(HttpHelper.BaseServerUrl);
                adapter.SetVersion(GlobalAttributes.Version);
                GlobalAttributes.ConfigAdapter = adapter;
                // RepositoryContainer receives an adapter only here, on the first login; later
                // logins change the existing one through UpdatePwd instead of handing over a new
                // one.
                RepositoryContainer.SetConfigAdapter(adapter);
            }
        }

        /// <summary>
        /// Login hands the parameters and callback to LoginManager; the getters after it read from
        /// that same LoginManager object, so they reflect what it holds once login has run.
        /// </summary>
        public void Login(Dictionary<string, object> parames, IServerCallback serverCallBack) { _loginManager.Login(parames, serverCallBack); }
        public UserInfoAPIModel GetLoginUserInfo() { return _loginManager.GetLoginUserInfo(); }
        public string GetBindAccount() { return _loginManager.GetBindAccount(); }
        public string GetUserInfoCode() { return _loginManager.GetUserInfoCode(); }
        public string GetToken() { return _loginManager.GetToken(); }
        /// <summary>
        /// The nullable expiry time is passed through as it is; a null from LoginManager reaches
        /// the caller unchanged.
        /// </summary>
        public long? GetTokenExpiredTime() { return _loginManager.GetTokenExpiredTime(); }

        /// <summary>
        /// Password changes, the two switches and the version check all go to one AccountManager,
        /// and GetVersionModel reads from that same object.
        /// </summary>
        public void ChangePassword(Dictionary<string, object> parames, IServerCallback serverCallBack) { _accountManager.ChangePassword(parames, serverCallBack); }
        public void ConfirmPassword(Dictionary<string, object> parames, IServerCallback serverCallBack) { _accountManager.ConfirmPassword(parames, serverCallBack); }
        public void SetDataSyncSwitch(Dictionary<string, object> parames, IServerCallback serverCallBack) { _accountManager.SetDataSyncSwitch(parames, serverCallBack); }
        public void SetDataProcessSwitch(Dictionary<string, object> parames, IServerCallback serverCallBack) { _accountManager.SetDataProcessSwitch(parames, serverCallBack); }
        public void CheckVersionUpdate(Dictionary<string, object> parames, IServerCallback serverCallBack) { _accountManager.CheckVersionUpdate(parames, serverCallBack); }
        public VersionAPIModel GetVersionModel() { return _accountManager.GetVersionModel(); }

        /// <summary>
        /// Uses its own DataCompatibleBLL, separate from the account objects, and answers only
        /// through the callback.
        /// </summary>
        public void DataCompatible(Dictionary<string, object> parames, IServerCallback serverCallBack) { _dataCompatibleBLL.DataCompatible(parames, serverCallBack); }

        #endregion

        #region 患者

        /// <summary>
        /// Takes nothing apart from the callback; what gets added is decided inside PatientBLL.
        /// </summary>
        public void AddSysDictionary(IServerCallback serverCallBack) { _patientBLL.AddSysDictionary(serverCallBack); }
        /// <summary>
        /// Add, edit and delete all take the whole PatientAPIModel rather than an id or a parameter
        /// dictionary, and answer through the callback.
        /// </summary>
        public void AddPatientRecord(PatientAPIModel model, IServerCallback serverCallBack) { _patientBLL.AddPatientRecord(model, serverCallBack); }
        public void EditPatientRecord(PatientAPIModel model, IServerCallback serverCallBack) { _patientBLL.EditPatientRecord(model, serverCallBack); }
        public void DeletePatientRecord(PatientAPIModel model, IServerCallback serverCallBack) { _patientBLL.DeletePatientRecord(model, serverCallBack); }
        public PatientAPIModel GetPatientAPIModel() { return _patientBLL.GetPatientAPIModel(); }
        /// <summary>
        /// AddSyncPatientRecord and SyncExistPatientRecord hand their result straight back to the
        /// caller instead of through a callback.
        /// </summary>
        public int AddSyncPatientRecord(PatientAPIModel model) { return _patientBLL.AddSyncPatientRecord(model); }
        public bool SyncExistPatientRecord(string idCard) { return _patientBLL.SyncExistPatientRecord(idCard); }
        public void LoadPatientInquire(Dictionary<string, object> parames, IServerCallback serverCallBack) { _patientBLL.LoadPatientInquire(parames, serverCallBack); }
        /// <summary>
        /// global:: makes Model mean the root namespace, so the name cannot resolve to a nearer
        /// namespace or type that is also called Model.
        /// </summary>
        public global::Model.PatientInquire GetPatientInqure() { return _patientBLL.GetPatientInqure(); }
        public void AddPatientCloudReference(global::Model.PatientCloudReference model, IServerCallback serverCallBack) { _patientBLL.AddPatientCloudReference(model, serverCallBack); }
        public void LoadPatientCloudReference(Dictionary<string, object> parames, IServerCallback serverCallBack) { _patientBLL.LoadPatientCloudReference(parames, serverCallBack); }
        public List<global::Model.PatientCloudReference> GetPatientCloudReference() { return _patientBLL.GetPatientCloudReference(); }
        /// <summary>
        /// The full listing and the search both go to PatientBLL, and GetSearchResults and the two
        /// total methods below read from that same object.
        /// </summary>
        public void LoadAllPatientRecords(Dictionary<string, object> parames, IServerCallback serverCallBack) { _patientBLL.LoadAllPatientRecords(parames, serverCallBack); }
        public void SearchPatientRecords(Dictionary<string, object> parames, IServerCallback serverCallBack) { _patientBLL.SearchPatientRecords(parames, serverCallBack); }
        public List<PatientAPIModel> GetSearchResults() { return _patientBLL.GetSearchResults(); }

        /// <summary>
        /// Counts of the last search; there is one kind of search, so searchType is not used.
        /// </summary>
        public int GetSearchResultTotalCount(int searchType) { return _patientBLL.GetSearchResultTotalCount(); }
        /// <summary>
        /// searchType is ignored here as well; both totals come from PatientBLL with no argument.
        /// </summary>
        public int GetSearchResultTotalPage(int searchType) { return _patientBLL.GetSearchResultTotalPage(); }

        #endregion

        #region 检查单与检查记录

        /// <summary>
        /// Template calls share one InvestigationRecordBLL with the sheet and record calls below,
        /// so all their getters read from that one object.
        /// </summary>
        public void LoadTemplate(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.LoadTemplate(parames, serverCallBack); }
        public void AddTemplate(TemplateAPIModel model, IServerCallback serverCallBack) { _investigationRecordBLL.AddTemplate(model, serverCallBack); }
        public void EditTemplate(TemplateAPIModel model, IServerCallback serverCallBack) { _investigationRecordBLL.EditTemplate(model, serverCallBack); }
        public void DeleteTemplate(TemplateAPIModel model, IServerCallback serverCallBack) { _investigationRecordBLL.DeleteTemplate(model, serverCallBack); }
        public List<TemplateAPIModel> GetTemplateList() { return _investigationRecordBLL.GetTemplateList(); }
        /// <summary>
        /// Unlike the other template calls, this one both returns the list to the caller and takes
        /// a callback.
        /// </summary>
        public List<TemplateAPIModel> SyncLoadTemplates(Dictionary<string, object> parames, IServerCallback serverCallBack) { return _investigationRecordBLL.SyncLoadTemplates(parames, serverCallBack); }

        /// <summary>
        /// Sheet creation takes a parameter dictionary, whereas the edits below take typed models.
        /// </summary>
        public void AddInspectionSheet(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.AddInspectionSheet(parames, serverCallBack); }
        public void LoadInspectionSheet(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.LoadInspectionSheet(parames, serverCallBack); }
        /// <summary>
        /// Overloads: C# picks this one or the next by the compile-time type of the argument,
        /// InspectionSheetAPIModel or the root-namespace InspectionSheet, and each forwards to the
        /// BLL overload of the same type.
        /// </summary>
        public void EditInspectionSheet(InspectionSheetAPIModel model, IServerCallback serverCallBack) { _investigationRecordBLL.EditInspectionSheet(model, serverCallBack); }
        public void EditInspectionSheet(global::Model.InspectionSheet sheet, IServerCallback serverCallBack) { _investigationRecordBLL.EditInspectionSheet(sheet, serverCallBack); }
        public void EditSheetBaseInfo(InspectionSheetAPIModel.SheetBasicInfoAPIModel model, IServerCallback serverCallBack) { _investigationRecordBLL.EditSheetBaseInfo(model, serverCallBack); }
        public void ExistInspectionSheetBaseInfo(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.ExistInspectionSheetBaseInfo(parames, serverCallBack); }
        public bool GetExistInspectionSheetBaseInfo() { return _investigationRecordBLL.GetExistInspectionSheetBaseInfo(); }
        public InspectionSheetAPIModel GetInspectionSheetAPIModel() { return _investigationRecordBLL.GetInspectionSheetAPIModel(); }
        /// <summary>
        /// Takes a bare patient id instead of a parameter dictionary.
        /// </summary>
        public void LoadTodayUnFinish280FvcInspectionSheet(string patientId, IServerCallback serverCallBack) { _investigationRecordBLL.LoadTodayUnFinish280FvcInspectionSheet(patientId, serverCallBack); }
        public InspectionSheetAPIModel GetTodatUnFinishInspectionSheet() { return _investigationRecordBLL.GetTodatUnFinishInspectionSheet(); }
        public void LoadFailUploadInspectionSheet(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.LoadFailUploadInspectionSheet(parames, serverCallBack); }
        public void LoadInspectionSheetsByAdvancedSearch(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.LoadInspectionSheetsByAdvancedSearch(parames, serverCallBack); }
        public List<InspectionSheetAPIModel> GetAllPatientInspectionSheets() { return _investigationRecordBLL.GetAllPatientInspectionSheets(); }
        /// <summary>
        /// sheetStauts is passed on to the BLL, unlike searchType in the patient totals above.
        /// </summary>
        public int GetAllPatientInspectionSheetsTotalCount(int sheetStauts) { return _investigationRecordBLL.GetAllPatientInspectionSheetsTotalCount(sheetStauts); }

        public void AddInvestigationRecord(InspectionSheetAPIModel record, IServerCallback serverCallBack) { _investigationRecordBLL.AddInvestigationRecord(record, serverCallBack); }
        public void LoadInvestigationRecord(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.LoadInvestigationRecord(parames, serverCallBack); }
        public void LoadInvestigationRecords(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.LoadInvestigationRecords(parames, serverCallBack); }
        /// <summary>
        /// These getters take a patientId and pass it on, while most getters here take no argument.
        /// </summary>
        public List<InspectionSheetAPIModel> GetInvestionRecords(string patientId) { return _investigationRecordBLL.GetInvestionRecords(patientId); }
        public InspectionSheetAPIModel GetCurrentInvestigationRecordAPIModel(string patientId) { return _investigationRecordBLL.GetCurrentInvestigationRecordAPIModel(patientId); }
        public void LoadUnFinishInvestigationRecord(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.LoadUnFinishInvestigationRecord(parames, serverCallBack); }
        public InspectionSheetAPIModel GetUnfinishInvestigationRecord(string patientId) { return _investigationRecordBLL.GetUnfinishInvestigationRecord(patientId); }
        public void DiscardInvestigationRecord(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.DiscardInvestigationRecord(parames, serverCallBack); }
        public void DeleteInvestigationRecord(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.DeleteInvestigationRecord(parames, serverCallBack); }
        public void EditInspectionItem(InspectionSheetAPIModel.InspectionItemAPIModel item, IServerCallback serverCallBack) { _investigationRecordBLL.EditInspectionItem(item, serverCallBack); }
        public void EditFvcInspectionResult(InspectionSheetAPIModel.FvcInspectionResultAPIModel result, IServerCallback serverCallBack) { _investigationRecordBLL.EditFvcInspectionResult(result, serverCallBack); }
        /// <summary>
        /// Overloads: a typed PredictedPfmAPIModel or a parameter dictionary, each forwarded to the
        /// BLL overload with the same parameter type.
        /// </summary>
        public void EditPredicatedPfm(PredictedPfmAPIModel model, IServerCallback serverCallBack) { _investigationRecordBLL.EditPredicatedPfm(model, serverCallBack); }
        public void EditPredicatedPfm(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.EditPredicatedPfm(parames, serverCallBack); }
        public List<FvcPfmRecordAPIModel> GetReferenceBeforePfmRecordList() { return _investigationRecordBLL.GetReferenceBeforePfmRecordList(); }

        /// <summary>
        /// The Sync-named add and edit calls still answer through the callback; only
        /// SyncExistPfmRecord returns its answer directly.
        /// </summary>
        public void SyncAddPfmRecord(FvcPfmRecordAPIModel pfmRecord, IServerCallback serverCallBack) { _investigationRecordBLL.SyncAddPfmRecord(pfmRecord, serverCallBack); }
        public void SyncEditFvcPfmRecord(FvcPfmRecordAPIModel pfmRecord, IServerCallback serverCallBack) { _investigationRecordBLL.SyncEditFvcPfmRecord(pfmRecord, serverCallBack); }
        public void SyncAddMvvRawPfmRecord(MvvRawPfmRecordAPIModel model, IServerCallback serverCallBack) { _investigationRecordBLL.SyncAddMvvRawPfmRecord(model, serverCallBack); }
        public void SyncAddVcRawPfmRecord(VcRawPfmRecordAPIModel model, IServerCallback serverCallBack) { _investigationRecordBLL.SyncAddVcRawPfmRecord(model, serverCallBack); }
        public bool SyncExistPfmRecord(FvcPfmRecordAPIModel pfmRecord) { return _investigationRecordBLL.SyncExistPfmRecord(pfmRecord); }
        /// <summary>
        /// Both 680-device imports return an int directly and take no callback; the 1024 variant's
        /// T is inferred from the argument and passed through unchanged.
        /// </summary>
        public int AddInspectionSheetFrom680Device1022(FvcPfmRecordAPIModel pfmRecord, global::Model.PredictedPfm prePfm, PatientAPIModel patient, Dictionary<string, object> parames) { return _investigationRecordBLL.AddInspectionSheetFrom680Device1022(pfmRecord, prePfm, patient, parames); }
        public int AddInspectionSheetFrom680Device1024<T>(T t, global::Model.PredictedPfm prePfm, PatientAPIModel patient, Dictionary<string, object> parames) { return _investigationRecordBLL.AddInspectionSheetFrom680Device1024(t, prePfm, patient, parames); }

        /// <summary>
        /// Reference lookups are keyed by sheetId and return their result directly; needRaws is
        /// passed on unchanged.
        /// </summary>
        public bool SyncExistReference(string sheetId) { return _investigationRecordBLL.SyncExistReference(sheetId); }
        public global::Model.InspectionItem SyncLoadReferenceFvcInspectionItem(string sheetId) { return _investigationRecordBLL.SyncLoadReferenceFvcInspectionItem(sheetId); }
        public InspectionSheetAPIModel.InspectionItemAPIModel SyncLoadReferenceInspectionItemAPIModel(string sheetId) { return _investigationRecordBLL.SyncLoadReferenceInspectionItemAPIModel(sheetId); }
        public List<InspectionSheetAPIModel.InspectionItemAPIModel> SyncLoadReferenceInspectionItemAPIModels(string sheetId, bool needRaws) { return _investigationRecordBLL.SyncLoadReferenceInspectionItemAPIModels(sheetId, needRaws); }
        public global::Model.InspectionSheet SyncLoadReferenceInspectionSheet(string sheetId) { return _investigationRecordBLL.SyncLoadReferenceInspectionSheet(sheetId); }
        public List<FvcPfmRecordAPIModel> SyncLoadReferencePfmRecordList(string sheetId) { return _investigationRecordBLL.SyncLoadReferencePfmRecordList(sheetId); }
        /// <summary>
        /// The MVV and VC edits answer through the callback, like the MVV and VC adds earlier in
        /// this group.
        /// </summary>
        public void SyncEditMvvPfmRecord(MvvRawPfmRecordAPIModel model, IServerCallback serverCallBack) { _investigationRecordBLL.SyncEditMvvPfmRecord(model, serverCallBack); }
        public void SyncEditVcPfmRecord(VcRawPfmRecordAPIModel model, IServerCallback serverCallBack) { _investigationRecordBLL.SyncEditVcPfmRecord(model, serverCallBack); }
        public void LoadLungReportInvestigationRecords(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.LoadLungReportInvestigationRecords(parames, serverCallBack); }
        public List<InspectionSheetAPIModel> GetLungReoportInvestionRecordList(string patientId) { return _investigationRecordBLL.GetLungReoportInvestionRecordList(patientId); }
        public string GetReferInspectionItemId() { return _investigationRecordBLL.GetReferInspectionItemId(); }
        /// <summary>
        /// Editing a sheet's item reference takes a parameter dictionary and answers only through
        /// the callback.
        /// </summary>
        public void EditSheetItemReference(Dictionary<string, object> parames, IServerCallback serverCallBack) { _investigationRecordBLL.EditSheetItemReference(parames, serverCallBack); }

        #endregion

        #region 第三方接口

        /// <summary>
        /// All third-party calls go to one ExternalViewBLL, so both patient-info getters read from
        /// the same object that LoadThirdPatientInfos and the other loads use.
        /// </summary>
        public void LoadThirdPatientInfos(Dictionary<string, object> parames, IServerCallback serverCallBack) { _externalViewBLL.LoadThirdPatientInfos(parames, serverCallBack); }
        public List<ViewPftestApplyRecord> GetThirdApiPatientDataInfos() { return _externalViewBLL.GetThirdApiPatientDataInfos(); }
        /// <summary>
        /// Client.Third.Model is resolved from inside namespace BasicModule, so it names
        /// BasicModule.Client.Third.Model.
        /// </summary>
        public List<Client.Third.Model.ObnezaPatientData> GetObnezaPatientDataInfos() { return _externalViewBLL.GetObnezaPatientDataInfos(); }
        public void LoadViewPftestApplyRecords(Dictionary<string, object> parames, IServerCallback serverCallBack) { _externalViewBLL.LoadViewPftestApplyRecords(parames, serverCallBack); }
        public List<ViewPftestApplyRecord> GetViewPftestApplyRecordsList() { return _externalViewBLL.GetViewPftestApplyRecordsList(); }
        public void UploadThirdData(Dictionary<string, object> parames, IServerCallback serverCallBack) { _externalViewBLL.UploadThirdData(parames, serverCallBack); }
        public void CancelThirdReport(Dictionary<string, object> parames, IServerCallback serverCallBack) { _externalViewBLL.CancelThirdReport(parames, serverCallBack); }
        /// <summary>
        /// Inserting and deleting the optimum and measured table both take the whole
        /// InspectionSheetAPIModel.
        /// </summary>
        public void InsertOptimumAndMeasuredTable(InspectionSheetAPIModel model, IServerCallback serverCallBack) { _externalViewBLL.InsertOptimumAndMeasuredTable(model, serverCallBack); }
        public void DeleteOptimumAndMeasuredTable(InspectionSheetAPIModel model, IServerCallback serverCallBack) { _externalViewBLL.DeleteOptimumAndMeasuredTable(model, serverCallBack); }
        public void UpdatePftestApplyRecord(Dictionary<string, object> parames, IServerCallback serverCallBack) { _externalViewBLL.UpdatePftestApplyRecord(parames, serverCallBack); }
        /// <summary>
        /// Takes no argument and reads from the same ExternalViewBLL as the loads above.
        /// </summary>
        public string GetQueryErrorMg() { return _externalViewBLL.GetQueryErrorMg(); }

        #endregion

        #region 质控、消息、问卷

        /// <summary>
        /// Calibration loads and adds go to one DeviceCalibrationBLL, and the list, count and page
        /// getters read from it.
        /// </summary>
        public void LoadDeviceCalibration(Dictionary<string, object> parames, IServerCallback serverCallBack) { _deviceCalibrationBLL.LoadDeviceCalibration(parames, serverCallBack); }
        public void AddDeviceCalibration(DeviceCalibrationAPIModel model, IServerCallback serverCallBack) { _deviceCalibrationBLL.AddDeviceCalibration(model, serverCallBack); }
        public void LoadAllDeviceCalibrations(Dictionary<string, object> parames, IServerCallback serverCallBack) { _deviceCalibrationBLL.LoadAllDeviceCalibrations(parames, serverCallBack); }
        public List<DeviceCalibrationAPIModel> GetAllDeviceCalibrations() { return _deviceCalibrationBLL.GetAllDeviceCalibrations(); }
        public int GetAllDeviceCalibrationsTotalCount() { return _deviceCalibrationBLL.GetAllDeviceCalibrationsTotalCount(); }
        public int GetAllDeviceCalibrationsTotalPage() { return _deviceCalibrationBLL.GetAllDeviceCalibrationsTotalPage(); }

        /// <summary>
        /// GetRemarkUpdatesCount returns the field that MessageBLL sets on its worker task, so read
        /// right after LoadRemarkUpdatesCount it still gives the previous count, 0 before any load,
        /// until the task has stored the new one.
        /// </summary>
        public void LoadRemarkUpdatesCount(Dictionary<string, object> parames, IServerCallback serverCallBack) { _messageBLL.LoadRemarkUpdatesCount(parames, serverCallBack); }
        public int GetRemarkUpdatesCount() { return _messageBLL.GetRemarkUpdatesCount(); }

        /// <summary>
        /// The questionnaire add and list load share one QuestionnaireBLL, and the list, count and
        /// page getters that follow read from it.
        /// </summary>
        public void AddQestionnaire(Dictionary<string, object> parames, IServerCallback serverCallBack) { _questionnaireBLL.AddQestionnaire(parames, serverCallBack); }
        public void LoadQuestionnaireList(Dictionary<string, object> parames, IServerCallback serverCallBack) { _questionnaireBLL.LoadQuestionnaireList(parames, serverCallBack); }
        public List<QuestionnaireAPIModel> GetQuestionnaireList() { return _questionnaireBLL.GetQuestionnaireList(); }
        public int GetQuestionnaireListTotalCount() { return _questionnaireBLL.GetQuestionnaireListTotalCount(); }
        public int GetQuestionnaireListTotalPage() { return _questionnaireBLL.GetQuestionnaireListTotalPage(); }

        #endregion
    }
}
