/*
 * Integration tests that drive the DetectionClient singleton end to end against a database in a
 * fresh temp folder, with sync disabled. Each call hands the client an Answer as its callback and
 * blocks until a callback method fires, so results can be read synchronously. The static Client
 * field starts the client once per run. The assembly attribute turns off parallel tests because
 * every test shares that client, the working directory and the static GlobalAttributes that tests
 * change. GUID fragments keep each test's rows distinct in the shared database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BasicModule;
using BasicModule.Client.DeviceCalibration;
using BasicModule.Client.Investigation.Model;
using BasicModule.Investigation.Model;
using BasicModule.Patient.Model;
using DataSync.Repository;
using Model;
using Model.IRepository;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BasicModule.Tests
{
    /// <summary>
    /// Answers of one DetectionClient call, waited for since the BLLs answer from a worker task.
    /// </summary>
    public class Answer : IServerCallback
    {
        /// <summary>
        /// Set by whichever callback fires first; any later callback only overwrites the fields.
        /// </summary>
        private readonly ManualResetEventSlim _done = new ManualResetEventSlim();
        public object Response;
        public string ErrorCode;

        /// <summary>
        /// A correct answer leaves ErrorCode null, which is exactly what Correct checks.
        /// </summary>
        public void CallBackCorrect(object response, Dictionary<string, object> parames = null) { Response = response; _done.Set(); }
        public void CallBackInCorrect(string errorCode, string errorMg = "", Dictionary<string, object> parames = null) { ErrorCode = errorCode; _done.Set(); }
        /// <summary>
        /// A failure is recorded under the marker "fail" so that it still fails Correct.
        /// </summary>
        public void CallBackFail(Dictionary<string, object> parames = null) { ErrorCode = "fail"; _done.Set(); }

        public static Answer Of(Action<IServerCallback> call)
        {
            Answer answer = new Answer();
            call(answer);
            // Waits up to 30 000 ms, so a call that never answers fails the test instead of
            // hanging it.
            Assert.True(answer._done.Wait(30000), "no answer");
            return answer;
        }

        public Answer Correct()
        {
            // Returns this so a check and a read of Response can be chained.
            Assert.Null(ErrorCode);
            return this;
        }
    }

    public class DetectionClientTests
    {
        /// <summary>
        /// Start runs once, at the latest on first access, and both test classes then share the
        /// resulting client and database.
        /// </summary>
        internal static readonly DetectionClient Client = Start();

        /// <summary>
        /// Logs in as the local administrator on a database in a new temp folder, with sync off.
        /// </summary>
        private static DetectionClient Start()
        {
            string folder = Path.Combine(Path.GetTempPath(), "BasicModule.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Data"));
            // The database file then appears as Data/test.sqlite relative to this folder, which
            // the login test checks.
            Environment.CurrentDirectory = folder;
            RepositoryContainer.Enable = false;
            GlobalAttributes.AccounrId = "1";
            GlobalAttributes.Code = "01";
            GlobalAttributes.RoleStr = "";
            // This first login opens Data/test.sqlite, named after its third argument.
            DetectionClient.GetInstance().LoginSuccess("admin", "", "test");
            return DetectionClient.GetInstance();
        }

        private static PatientAPIModel AddPatient(string name)
        {
            // The ID card is the first 18 hex characters of a new GUID, so every added patient
            // passes the duplicate ID card check.
            PatientAPIModel patient = new PatientAPIModel
            {
                SecondName = name, FirstName = "Test", IdCard = Guid.NewGuid().ToString("N").Substring(0, 18), Sex = "1",
                Birth = Tool.ToolManager.ConvertToTimeStamp(new DateTime(1980, 5, 1)).ToString(), Height = "170", Weight = "65",
            };
            // AddPatientRecord fills patient.Id on the object passed in, and the tests use that Id
            // afterwards.
            Answer.Of(cb => Client.AddPatientRecord(patient, cb)).Correct();
            return patient;
        }

        [Fact]
        public void LoginSuccessOpensTheDatabaseOnceAndLaterOnlyChangesTheAccount()
        {
            DataSyncConfigAdapter adapter = GlobalAttributes.ConfigAdapter;
            // A second login with other credentials must keep the same config adapter and database
            // file and only switch the account.
            Client.LoginSuccess("doctor", "md5", "other");
            Assert.Same(adapter, GlobalAttributes.ConfigAdapter);
            Assert.Equal("doctor", GlobalAttributes.Account);
            Assert.True(File.Exists(Path.Combine("Data", "test.sqlite")));
        }

        [Fact]
        public void PatientIsAddedEditedSearchedAndDeleted()
        {
            string name = "P" + Guid.NewGuid().ToString("N").Substring(0, 8);
            PatientAPIModel patient = AddPatient(name);
            Assert.NotNull(patient.Id);
            Assert.True(Client.SyncExistPatientRecord(patient.IdCard));
            // A second record with the same ID card is refused, with ERRCODE_IDCARD_HAS_EXIST
            // returned in string form.
            Assert.Equal(StateUtils.ERRCODE_IDCARD_HAS_EXIST.ToString(), Answer.Of(cb => Client.AddPatientRecord(AddCopy(patient), cb)).ErrorCode);

            patient.FirstName = "Edited";
            Answer.Of(cb => Client.EditPatientRecord(patient, cb)).Correct();
            Dictionary<string, object> search = new Dictionary<string, object> { { "pageNum", 1 }, { "pageSize", 10 }, { "state", "0" }, { "name", name } };
            Answer.Of(cb => Client.SearchPatientRecords(search, cb)).Correct();
            // The listed Name is SecondName, a space, then FirstName, so the edit must show up in
            // the search result.
            Assert.Equal(name + " Edited", Assert.Single(Client.GetSearchResults()).Name);
            Assert.Equal(1, Client.GetSearchResultTotalCount((int)SearchType.NameOrIdCard));

            Answer.Of(cb => Client.DeletePatientRecord(patient, cb)).Correct();
            // After deletion, the ID card no longer counts as existing.
            Assert.False(Client.SyncExistPatientRecord(patient.IdCard));
        }

        private static PatientAPIModel AddCopy(PatientAPIModel patient)
        {
            // Only the ID card matches the original record, so the refusal can come from the ID
            // card alone.
            return new PatientAPIModel { FirstName = "Other", IdCard = patient.IdCard };
        }

        [Fact]
        public void SheetIsCreatedAndATrialSavedOnIt()
        {
            PatientAPIModel patient = AddPatient("Sheet");
            // The PredictedPfm with Fvc 400 becomes the sheet's predicted values and is read back
            // further down.
            Dictionary<string, object> parames = new Dictionary<string, object>
            {
                { "patientId", patient.Id }, { "sheetType", 1 }, { "temperature", "25" }, { "atmos", "101" }, { "atomsUnit", 1 },
                { "Height", "170" }, { "Weight", "65" }, { "predPfm", new PredictedPfm { PatientId = int.Parse(patient.Id), Fvc = 400, Fev1 = 330 } },
            };
            Answer.Of(cb => Client.AddInspectionSheet(parames, cb)).Correct();
            InspectionSheetAPIModel sheet = Client.GetInspectionSheetAPIModel();
            // This expects the first number under code 01. That holds because only this test adds
            // sheets for account 1, and the import test switches to account 2 first.
            Assert.Equal("01-000001", sheet.SheetNumber);
            InspectionSheetAPIModel.InspectionItemAPIModel item = Assert.Single(sheet.InspectionItemList);
            // A sheet of type 1 carries exactly one item, of type FVC.
            Assert.Equal((int)InspectionType.FVC, item.Type);

            FvcPfmRecordAPIModel trial = new FvcPfmRecordAPIModel
            {
                PatientId = patient.Id, InspectionSheetId = sheet.Id, ItemId = item.Id.ToString(), DeviceSn = "SN1", DeviceModel = "PF280",
                DeviceVersion = "1.0", Fvc = "380", Fev1 = "310", Time = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now).ToString(),
                VtCurve = "[0,100,200,300]", IsSelect = 1,
            };
            Answer.Of(cb => Client.SyncAddPfmRecord(trial, cb)).Correct();
            Assert.True(Client.SyncExistPfmRecord(trial));

            Dictionary<string, object> load = new Dictionary<string, object> { { "inspectionSheetId", sheet.Id }, { "state", 0 } };
            InspectionSheetAPIModel stored = (InspectionSheetAPIModel)Answer.Of(cb => Client.LoadInvestigationRecord(load, cb)).Correct().Response;
            FvcPfmRecordAPIModel read = Assert.Single(Assert.Single(stored.InspectionItemList).FvcPfmRecordList);
            Assert.Equal("380", read.Fvc);
            // The stored predicted FVC is the 400 given when the sheet was created.
            Assert.Equal(400, stored.PredictedPfmRecord.Fvc);

            // A new ethnicity recomputes the open sheet's predicted values for that ethnicity.
            GlobalAttributes.MethodClassDict["predicated"] = new Pfm680ImportTests.Predictor();
            patient.Ethnicity = 3;
            Answer.Of(cb => Client.EditPatientRecord(patient, cb)).Correct();
            Assert.Equal(3, RepositoryContainer.GetRepository<IPredictedPfmRepository>().GetPredictedPfmByInspectionSheetId(sheet.Id).Fvc);

            // The advanced search's range covers whole days: both ends picked today, with the clock
            // time the date picker carries (here its last second), find the sheet.
            long today = Tool.ToolManager.ConvertToTimeStamp(DateTime.Today.AddDays(1).AddSeconds(-1));
            // Begin and end are the same instant, so only whole-day widening can match a sheet
            // created earlier today.
            Dictionary<string, object> search = new Dictionary<string, object>
            {
                { "model", new SearchConditionModel { BeginTime = today, EndTime = today } }, { "page", 1 }, { "size", 100 },
            };
            List<InspectionSheetAPIModel> found = (List<InspectionSheetAPIModel>)Answer.Of(cb => Client.LoadInspectionSheetsByAdvancedSearch(search, cb)).Correct().Response;
            Assert.Contains(found, s => s.Id == sheet.Id);
        }

        [Fact]
        public void TemplatesAreAddedOnceAndListed()
        {
            // A GUID in the content keeps this template distinct from any other in the shared
            // database.
            TemplateAPIModel template = new TemplateAPIModel { Type = 7, Content = "Salbutamol " + Guid.NewGuid().ToString("N") };
            Answer.Of(cb => Client.AddTemplate(template, cb)).Correct();
            Assert.NotNull(template.Id);
            // A second template with the same type and content is refused with
            // ERRCODE_TEMPLATE_IS_EXIST.
            Assert.Equal(StateUtils.ERRCODE_TEMPLATE_IS_EXIST.ToString(),
                Answer.Of(cb => Client.AddTemplate(new TemplateAPIModel { Type = 7, Content = template.Content }, cb)).ErrorCode);

            Answer.Of(cb => Client.LoadTemplate(new Dictionary<string, object> { { "type", 7 } }, cb)).Correct();
            // A newly added template is listed with IsModify set to 0.
            Assert.Equal(0, Client.GetTemplateList().Single(t => t.Id == template.Id).IsModify);
        }

        [Fact]
        public void DeviceCalibrationsAreAddedAndListedNewestFirst()
        {
            string sn = Guid.NewGuid().ToString("N");
            // Two calibrations 600 seconds apart, added oldest first, under one unique serial
            // number.
            foreach (long time in new long[] { 1700000000, 1700000600 })
            {
                DeviceCalibrationAPIModel model = new DeviceCalibrationAPIModel { DeviceSn = sn, DeviceType = 1, CalibrationTime = time, AverageBreath = 300 };
                DeviceCalibrationAPIModel saved = (DeviceCalibrationAPIModel)Answer.Of(cb => Client.AddDeviceCalibration(model, cb)).Correct().Response;
                Assert.NotNull(saved.Id);
                // Calibration sheet numbers start with C, then the code 01 and a dash.
                Assert.StartsWith("C01-", saved.SheetNumber);
            }

            Answer.Of(cb => Client.LoadAllDeviceCalibrations(new Dictionary<string, object> { { "pageNum", 1 }, { "pageSize", 100 } }, cb)).Correct();
            List<long> times = Client.GetAllDeviceCalibrations().Where(c => c.DeviceSn == sn).Select(c => c.CalibrationTime).ToList();
            // The listing must return the later time first, even though it was added second.
            Assert.Equal(new long[] { 1700000600, 1700000000 }, times);
        }

        [Fact]
        public void QuestionnaireIsAddedForThePatient()
        {
            PatientAPIModel patient = AddPatient("Questionnaire");
            // Content, type, score and patientId together form a complete questionnaire request.
            Dictionary<string, object> parames = new Dictionary<string, object> { { "content", "[1,2,3]" }, { "type", 1 }, { "score", "6" }, { "patientId", patient.Id } };
            Answer.Of(cb => Client.AddQestionnaire(parames, cb)).Correct();
            Assert.Equal(1, RepositoryContainer.GetRepository<IQuestionairePatientRepository>().CountByPatientId(int.Parse(patient.Id)));

            // Without score, the same request must be refused with ERRCODE_PARAMETERS_ERROR.
            parames.Remove("score");
            Assert.Equal(StateUtils.ERRCODE_PARAMETERS_ERROR.ToString(), Answer.Of(cb => Client.AddQestionnaire(parames, cb)).ErrorCode);
        }
    }
}
