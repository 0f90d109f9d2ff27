using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using BasicModule.Investigation.Model;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using Tool;
using Xunit;

namespace BasicModule.Tests
{
    /// <summary>
    /// Account routes against the backend stand-in (stubs/DataServer) and the third-party export
    /// targets: the report folder with the HTTP API (stubs/HisServer) and MySQL (MariaDB started by
    /// stubs/HisServer/start-mariadb.sh).
    /// </summary>
    public class BackendTests
    {
        /// <summary>
        /// One client shared with DetectionClientTests, so the login made here sets the token and
        /// user info the later calls read.
        /// </summary>
        private static readonly DetectionClient Client = DetectionClientTests.Client;

        /// <summary>
        /// Port 0 makes the system pick a free loopback port; stopping the probe releases it so
        /// HisServer can bind it next.
        /// </summary>
        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Writes the third-party config beside the program and drops the one ConfigManager cached.
        /// </summary>
        private static void UseConfig(string interfaceXml)
        {
            string folder = Path.Combine(Application.StartupPath, "config");
            Directory.CreateDirectory(folder);
            // Besides the given interface, every config carries one reg_type dictionary entry with
            // value 2, the reg_type used by the apply rows and sheet infos below.
            File.WriteAllText(Path.Combine(folder, "sys-integration-config.xml"), "<config>" + interfaceXml
                + "<dictionary><item type=\"reg_type\" name=\"住院号\">2</item></dictionary></config>");
            // ConfigManager keeps its instance in this static field; nulling it makes the next
            // ConfigManager call read the file just written instead of the previous test's
            // interface.
            typeof(ConfigManager).GetField("_configManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Builds one FVC sheet: best FVC 412, FEV1 335 and PEF 801, which the MySQL test expects
        /// back as 4.12, 3.35 and 8.01.
        /// </summary>
        private static InspectionSheetAPIModel Sheet(string applySheetNumber)
        {
            // One fixed moment serves as birth, inspection and report time.
            string time = ToolManager.ConvertToTimeStamp(new DateTime(2024, 3, 1, 9, 30, 0)).ToString();
            InspectionSheetAPIModel.InspectionItemAPIModel item = new InspectionSheetAPIModel.InspectionItemAPIModel
            {
                Name = "FVC", Type = (int)PfmTestItem.FVC,
                FvcInspectionResult = new InspectionSheetAPIModel.FvcInspectionResultAPIModel { BestFvc = 412, BestFev1 = 335, BestPef = 801 },
                FvcPfmRecordList = new List<FvcPfmRecordAPIModel> { new FvcPfmRecordAPIModel { Fvc = "412", Fev1 = "335", Pef = "801" } },
            };
            // SheetNumber and HospitalNumber prefix the apply number with S and H, so H matches
            // the reg_code the apply rows carry (HA100, HB200).
            return new InspectionSheetAPIModel
            {
                Name = "Wang Li", Sex = "0", Birth = time, IdCard = "110101198001010011", Address = "Road 1", ReportTime = time, InspectionTime = time,
                SheetNumber = "S" + applySheetNumber, Result = "normal",
                SheetBasicInfo = new InspectionSheetAPIModel.SheetBasicInfoAPIModel { ApplySheetNumber = applySheetNumber, HospitalNumber = "H" + applySheetNumber },
                InspectionItemList = new List<InspectionSheetAPIModel.InspectionItemAPIModel> { item },
            };
        }

        [Fact]
        public void LoginAndPasswordChangeAgainstTheBackendStandIn()
        {
            // A temporary accounts file holding one account whose password is stored as an MD5
            // hash, the form the client sends.
            string accounts = Path.GetTempFileName();
            File.WriteAllText(accounts, new JObject { { "users", new JArray { new JObject {
                { "account", "doctor" }, { "password", ToolManager.MD5("secret1") }, { "code", "07" }, { "name", "Dr Li" }, { "roles", new JArray("admin", "doctor") } } } } }.ToString());
            DataServer.Program.LoadAccounts(accounts);
            DataServer.Program.Start(new Uri(HttpHelper.BaseServerUrl).Port);
            // The account is typed as Doctor against the stored doctor, so the later successful
            // login shows the name is matched regardless of case.
            Dictionary<string, object> login = new Dictionary<string, object> { { "username", "Doctor" }, { "password", ToolManager.MD5("wrong1") } };
            // A wrong password is answered with error code 10007; the same code is expected for a
            // wrong old password below.
            Assert.Equal("10007", Answer.Of(cb => Client.Login(login, cb)).ErrorCode);
            login["password"] = ToolManager.MD5("secret1");
            Answer.Of(cb => Client.Login(login, cb)).Correct();
            Assert.Equal("07", Client.GetUserInfoCode());
            // The roles array comes back joined, each role followed by a semicolon.
            Assert.Equal("admin;doctor;", Client.GetLoginUserInfo().RoleStr);
            Assert.Equal("Dr Li", Client.GetLoginUserInfo().Name);

            Dictionary<string, object> change = new Dictionary<string, object>
            {
                { "oldPassword", ToolManager.MD5("wrong1") }, { "newPassword", ToolManager.MD5("secret2") }, { "token", Client.GetToken() },
            };
            // The token from the successful login is sent with the change.
            Assert.Equal("10007", Answer.Of(cb => Client.ChangePassword(change, cb)).ErrorCode);
            change["oldPassword"] = ToolManager.MD5("secret1");
            Answer.Of(cb => Client.ChangePassword(change, cb)).Correct();
            // Logging in state is checked with the new hash, which must now be accepted.
            Dictionary<string, object> confirm = new Dictionary<string, object> { { "username", "doctor" }, { "password", ToolManager.MD5("secret2") } };
            Answer.Of(cb => Client.ConfirmPassword(confirm, cb)).Correct();
            Assert.Contains(ToolManager.MD5("secret2"), File.ReadAllText(accounts));
        }

        /// <summary>
        /// Writes the report file that the configured folder holds for the sheet and uploads the
        /// sheet through the configured target; returns the file's path.
        /// </summary>
        private static string UploadReport(InspectionSheetAPIModel sheet)
        {
            // The report path comes from the report folder of the config in force, so UseConfig
            // must run before this.
            string reportPath = CommonManager.GetInstance().GetFilePath(ConfigManager.Getstance().GetLocalConfigs(out _).OutputInterface.ReportSavePath, sheet, ".pdf");
            File.WriteAllText(reportPath, "%PDF report");
            // The same single FVC=4.12 entry fills every unit, predicted, LLN, measured and best
            // table, so 4.12 is the value any target can receive.
            Dictionary<string, string> values = new Dictionary<string, string> { { "FVC", "4.12" } };
            Dictionary<string, object> parames = new Dictionary<string, object>
            {
                { "inspectionSheet", sheet }, { "unitDict", values }, { "preDict", values }, { "lln", values },
                { "datasDict", new Dictionary<string, List<Dictionary<string, string>>> { { "before", new List<Dictionary<string, string>> { values, values, values } } } },
                { "bestDict", new List<Dictionary<string, string>> { values, values } }, { "bestPpreDict", new List<Dictionary<string, string>> { values, values } },
            };
            Answer.Of(cb => Client.UploadThirdData(parames, cb)).Correct();
            return reportPath;
        }

        private static JArray ApplySheet(string applySheetId, string name, string idCard)
        {
            return new JArray(new JObject { { "apply_sheet_id", applySheetId }, { "reg_type", "2" }, { "reg_code", "H" + applySheetId }, { "patient_name", name }, { "sex", "Male" },
                { "birthday", "1980-01-01T00:00:00" }, { "height", "170" }, { "weight", "65" }, { "id_card", idCard }, { "inspection_item_code", 10000 } });
        }

        [Fact]
        public void ReportFromTheFolderIsUploadedToTheHttpApi()
        {
            int port = FreePort();
            HisServer.Program.Start(port);
            // A fresh random directory with an out subfolder; neither this test nor UploadReport
            // creates it, so File.WriteAllText there relies on GetFilePath making it.
            string folder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"), "out");
            string url = "http://127.0.0.1:" + port;
            HisServer.Program.Data["apply"] = ApplySheet("A100", "Wang Li", "110101198001010011");
            // Lookup is a GET on /apply with apply_sheet_id as query; upload is a multipart POST
            // to /report where each body-params element value is the form field name, so
            // doctor_opinion goes as opinion and the report file as file.
            UseConfig("<interface name=\"api\" version=\"1.0\"><input-interface><interface-url>" + url + "/apply</interface-url><interface-method>get</interface-method>"
                + "<interface-params><apply_sheet_id>apply_sheet_id</apply_sheet_id></interface-params></input-interface>"
                + "<output-interface><report-save-path>" + folder + "</report-save-path>"
                + "<report-type>pdf</report-type><interface><interface-name>result</interface-name><interface-url>" + url + "/report</interface-url>"
                + "<interface-type>api</interface-type><interface-method>post</interface-method><interface-params><apply_sheet_id>apply_sheet_id</apply_sheet_id></interface-params>"
                + "<interface-body-params><doctor_opinion>opinion</doctor_opinion><report_file>file</report_file></interface-body-params></interface></output-interface></interface>");

            // The apply sheet typed on the extreme-speed page brings the hospital's patient, stored
            // under the name it came with, so the same number typed again finds that local patient;
            // the sheet made from it goes on while open (state 2) and is refused once reported (3).
            Dictionary<string, object> lookup = new Dictionary<string, object> { { "applySheetId", "A100" } };
            // Looks the number up again on each call, so every call sees the local state as it is
            // at that moment; Assert.Single demands exactly one record.
            Func<BasicModule.SqlData.Model.ViewPftestApplyRecord> find = () =>
            {
                Answer.Of(cb => Client.LoadThirdPatientInfos(lookup, cb)).Correct();
                return Assert.Single(Client.GetThirdApiPatientDataInfos());
            };
            BasicModule.Patient.Model.PatientAPIModel patient = new BasicModule.Patient.Model.PatientAPIModel(find());
            // A patient only known to the hospital has no local Id yet.
            Assert.Null(patient.Id);
            Assert.Equal("110101198001010011", patient.IdCard);
            Answer.Of(cb => Client.AddPatientRecord(patient, cb)).Correct();
            // After AddPatientRecord the same lookup carries the local patient's id, which the new
            // sheet is attached to.
            Model.InspectionSheet stored = new Model.InspectionSheet { PatientId = int.Parse(find().LocalPatientId), InspectionTime = 1700000000 };
            Model.IRepository.IInspectionSheetRepository sheets = DataSync.Repository.RepositoryContainer.GetRepository<Model.IRepository.IInspectionSheetRepository>();
            sheets.AddInspectionSheet(stored);
            // NumberType 2 with HA100 and A100 ties the stored sheet to the apply row looked up
            // above.
            DataSync.Repository.RepositoryContainer.GetRepository<Model.IRepository.ISheetBasicInfoRepository>().AddSheetBasicInfo(
                new Model.SheetBasicInfo { InspectionSheetId = stored.Id, NumberType = "2", HospitalNumber = "HA100", ApplySheetNumber = "A100" });
            DataSync.Repository.RepositoryContainer.GetRepository<Model.IRepository.IInspectionItemRespository>().AddInspectionItem(
                new Model.InspectionItem { InspectionSheetId = stored.Id.Value, PatientId = stored.PatientId, Type = (int)PfmTestItem.FVC });
            Assert.Equal(2, find().State);
            // SheetStatus 1 is what moves the lookup from state 2 to state 3.
            stored.SheetStatus = 1;
            sheets.UpdateInspectionSheet(stored);
            Assert.Equal(3, find().State);

            InspectionSheetAPIModel sheet = Sheet("A100");
            string reportPath = UploadReport(sheet);
            Assert.Equal(folder, Path.GetDirectoryName(reportPath));
            // Single also proves the upload was sent once, with apply_sheet_id taken from the
            // sheet as the query.
            JObject report = HisServer.Program.Reports.Single(r => (string)r["query"]["apply_sheet_id"] == "A100");
            // opinion carries the sheet's Result.
            Assert.Equal("normal", (string)report["fields"]["opinion"]);
            Assert.Equal(Path.GetFileName(reportPath), (string)report["file"]["name"]);
            // The file bytes survive the multipart split and come back unchanged after base64
            // decoding.
            Assert.Equal("%PDF report", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)report["file"]["base64"])));
        }

        [Fact]
        public void WebserviceLooksUpTheApplySheetAndUploadsTheReport()
        {
            // Under Mono, the web service proxy's configuration section swaps the configuration system
            // of a test host's AppDomain for one without this assembly's appSettings (the program runs
            // in its default domain, where it does not); the other tests read kBaseServerUrl from it.
            FieldInfo configSystem = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            // The original configuration system is kept so the finally block can restore it even
            // when an assertion fails.
            object appConfig = configSystem.GetValue(null);
            try
            {
                int port = FreePort();
                HisServer.Program.Start(port);
                // Here the report folder has no subfolder.
                string folder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
                string url = "http://127.0.0.1:" + port + "/HisService.asmx";
                string call = "<interface-url>" + url + "</interface-url><interface-func-name>" + HisServer.Program.WebServiceOperation
                    + "</interface-func-name><interface-func-pwd>pft</interface-func-pwd><interface-func-type>1</interface-func-type>";
                HisServer.Program.Data["apply"] = ApplySheet("W100", "Zhao Lei", "110101198001010099");
                UseConfig("<interface name=\"webservice\" version=\"1.0\"><input-interface>" + call + "</input-interface><output-interface><report-save-path>" + folder
                    + "</report-save-path><report-type>pdf</report-type><interface><interface-name>result</interface-name>" + call + "</interface></output-interface></interface>");

                Answer.Of(cb => Client.LoadThirdPatientInfos(new Dictionary<string, object> { { "applySheetId", "W100" } }, cb)).Correct();
                BasicModule.SqlData.Model.ViewPftestApplyRecord record = Assert.Single(Client.GetThirdApiPatientDataInfos());
                Assert.Equal("Zhao Lei", record.PatientName);
                // The row's birthday text 1980-01-01T00:00:00 comes back as that date.
                Assert.Equal(new DateTime(1980, 1, 1), record.Birthday);
                Assert.Equal(10000, record.InspectionItemCode);
                // An unknown number still succeeds and leaves an empty list, replacing the W100
                // record.
                Answer.Of(cb => Client.LoadThirdPatientInfos(new Dictionary<string, object> { { "applySheetId", "X999" } }, cb)).Correct();
                Assert.Empty(Client.GetThirdApiPatientDataInfos());

                string reportPath = UploadReport(Sheet("W100"));
                JObject report = HisServer.Program.Reports.Single(r => (string)r["query"]["apply_sheet_id"] == "W100");
                // Over the web service each inXml element becomes a field under its own name, so
                // the opinion arrives as doctorOpinion.
                Assert.Equal("normal", (string)report["fields"]["doctorOpinion"]);
                Assert.Contains("<BestValue>4.12</BestValue>", (string)report["fields"]["inspectionItem"]);
                Assert.Equal(Path.GetFileName(reportPath), (string)report["file"]["name"]);
                Assert.Equal("%PDF report", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)report["file"]["base64"])));
            }
            finally
            {
                configSystem.SetValue(null, appConfig);
            }
        }

        [Fact]
        public void ObnezaFindsTheHospitalsPatientThroughGetPatientInfo()
        {
            int port = FreePort();
            HisServer.Program.Start(port);
            // Only a patient is added, no apply sheet: GetPatientInfo also matches the sent number
            // as a patient_id.
            HisServer.Program.Data["patients"] = new JArray(new JObject { { "patient_id", "P300" }, { "name", "Qian Feng" }, { "sex_id", "1" },
                { "birthday", "1970-02-02" }, { "id_card", "110101197002020055" }, { "height", "175" } });
            UseConfig("<interface name=\"obneza\" version=\"1.0\"><input-interface><interface-url>http://127.0.0.1:" + port + "/soap</interface-url></input-interface></interface>");
            // P300 is sent as applySheetId and finds the patient through that patient_id match.
            Answer.Of(cb => Client.LoadThirdPatientInfos(new Dictionary<string, object> { { "applySheetId", "P300" } }, cb)).Correct();
            BasicModule.Client.Third.Model.ObnezaPatientData patient = Assert.Single(Client.GetObnezaPatientDataInfos());
            Assert.Equal("Qian Feng", patient.Name);
            Assert.Equal("110101197002020055", patient.IdCard);
            Assert.Equal(new DateTime(1970, 2, 2), patient.Birthday);
            Assert.Equal(0, patient.State); // not a local patient yet
        }

        /// <summary>
        /// Runs stubs/HisServer/start-mariadb.sh (MariaDB on 127.0.0.1:13306 with his.sql loaded).
        /// </summary>
        private static void StartMariaDb()
        {
            // The script lies four directories above the test output directory.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/HisServer/start-mariadb.sh"));
            Process process = Process.Start(new ProcessStartInfo("sh", "\"" + script + "\"") { UseShellExecute = false });
            process.WaitForExit();
            // A failing script stops the test before the connection is tried.
            Assert.Equal(0, process.ExitCode);
        }

        /// <summary>
        /// One data source used both for reading the apply view and for writing result tables.
        /// </summary>
        private const string MySqlSource = "<data-source><db-type>mysql</db-type><db-host>127.0.0.1</db-host><db-port>13306</db-port>"
            + "<db-name>his</db-name><db-user>pft</db-user><db-password>pft</db-password></data-source>";

        [Fact]
        public void ResultsLandInTheMySqlTablesAndTheApplyViewIsMarked()
        {
            StartMariaDb();
            using (MySqlConnection connection = new MySqlConnection("server=127.0.0.1;port=13306;uid=pft;pwd=pft;database=his"))
            {
                connection.Open();
                // The row goes into the table behind the apply view, with the reg_type 2 and
                // reg_code HB200 that the sheet from Sheet("B200") carries.
                new MySqlCommand("insert into pftest_apply_record (reg_type, reg_code, patient_name, apply_sheet_id, apply_time) values ('2', 'HB200', 'Wang Li', 'B200', now())", connection).ExecuteNonQuery();

                // The four key columns written into both result tables, each mapped to the column
                // of the same name.
                string keys = "<apply_sheet_id>apply_sheet_id</apply_sheet_id><reg_type>reg_type</reg_type><reg_code>reg_code</reg_code><inspection_item_code>inspection_item_code</inspection_item_code>";
                UseConfig("<interface name=\"tijian\" version=\"2.0\"><input-interface>" + MySqlSource + "<apply-view-name>view_pftest_apply_record</apply-view-name>"
                    + "<apply-ui-setting><query-prompt>no</query-prompt><query-condition>apply_sheet_id</query-condition></apply-ui-setting></input-interface>"
                    + "<output-interface>" + MySqlSource + "<report-type>dbtable</report-type><db-table>"
                    + "<pftest-optimum-table>pftest_report_optimum</pftest-optimum-table><pftest-optimum-table-structure>" + keys + "<best_fvc>best_fvc</best_fvc><best_pef>best_pef</best_pef></pftest-optimum-table-structure>"
                    + "<pftest-fvc-measured-table>pftest_report_fvc_measured</pftest-fvc-measured-table><pftest-fvc-measured-table-structure>" + keys + "<fev1>fev1</fev1></pftest-fvc-measured-table-structure>"
                    + "</db-table></output-interface></interface>");
                // condition B200 with page 1 of 10 rows must find exactly that one row.
                Dictionary<string, object> search = new Dictionary<string, object> { { "condition", "B200" }, { "pageNum", 1 }, { "pageSize", 10 } };
                Answer.Of(cb => Client.LoadViewPftestApplyRecords(search, cb)).Correct();
                Assert.Equal("HB200", Assert.Single(Client.GetViewPftestApplyRecordsList()).RegCode);
                Answer answer = Answer.Of(cb => Client.InsertOptimumAndMeasuredTable(Sheet("B200"), cb));
                // On failure the client's query error is shown as the assertion message.
                Assert.True(answer.ErrorCode == null, Client.GetQueryErrorMg());
                // Best FVC 412 and PEF 801 are stored as hundredths, 4.12 and 8.01, beside the
                // apply row's inspection_item_code.
                Assert.Equal("4.12 8.01 10000", new MySqlCommand("select concat(best_fvc, ' ', best_pef, ' ', inspection_item_code) from pftest_report_optimum where apply_sheet_id = 'B200'", connection).ExecuteScalar());
                // The measured row is found by reg_code, so HB200 from the sheet reached that
                // table too.
                Assert.Equal("3.35", new MySqlCommand("select fev1 from pftest_report_fvc_measured where reg_code = 'HB200'", connection).ExecuteScalar());

                // The lis interface reads the same view, with no output section.
                UseConfig("<interface name=\"lis\" version=\"1.0\"><input-interface>" + MySqlSource + "<apply-view-name>view_pftest_apply_record</apply-view-name></input-interface></interface>");
                Dictionary<string, object> parames = new Dictionary<string, object>
                {
                    { "ExecuteStatus", 1 }, { "NumberType", "2" }, { "HospitalNumber", "HB200" }, { "ApplySheetNumber", "B200" }, { "removeReport", 1 },
                };
                Answer.Of(cb => Client.UpdatePftestApplyRecord(parames, cb)).Correct();
                // ExecuteStatus 1 sent for B200 is read back from the view.
                Assert.Equal(1, new MySqlCommand("select execute_status from view_pftest_apply_record where apply_sheet_id = 'B200'", connection).ExecuteScalar());
            }
        }
    }
}
