/*
 * Tests patient import, patient search and the questionnaire view against a local database that
 * the static constructor starts once for this class. The form tests run their bodies through
 * UiThread.Run. They read private controls by reflection with Field, find nested buttons with
 * Buttons, and wait with Pump. Pump keeps the message loop running until a condition holds or 30
 * seconds pass. Each test builds its names and IDs from Unique, so records left in the shared
 * database by other tests do not collide with its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BasicModule;
using BasicModule.Patient.Model;
using DataSync.Repository;
using DetectionSystem.Views.PatientInfo;
using DetectionSystem.Views.Vendor.Control;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace DetectionSystem.Tests
{
    public class PatientsTests
    {
        static PatientsTests()
        {
            // The local database as the login starts it, in a temp folder, with sync off; its path
            // is relative, so the folder stays if another test started it first.
            GlobalAttributes.AccounrId = "1";
            // When ConfigAdapter is already set, the whole setup is skipped, and the database and
            // current directory of the login that ran first stay in use.
            if (GlobalAttributes.ConfigAdapter == null)
            {
                string folder = Path.Combine(Path.GetTempPath(), "DetectionSystem.Tests." + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(folder, "Data"));
                // The Data folder is created before the switch because the database path is
                // resolved against the current directory.
                Environment.CurrentDirectory = folder;
                RepositoryContainer.Enable = false;
                DetectionClient.GetInstance().LoginSuccess("admin", "", "JaldevexDatabase");
            }
        }

        /// <summary>
        /// Ten hex characters of a new GUID, used as a prefix for surnames and patient IDs.
        /// </summary>
        private static string Unique()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        // The shipped template filled in as a user would: ImportDataTool accepts its columns, checks
        // each row, and the accepted patients are stored as the import dialog stores them.
        [Fact]
        public void ImportFromTheTemplateReportsTheRowWithAnEmptyFieldAndStoresTheOthers()
        {
            string id = Unique();
            string file = Path.Combine(Path.GetTempPath(), id + ".xls");
            IWorkbook workbook;
            // The template is read from the Data folder beside the test assembly, not from the
            // current directory, which the static constructor may have moved to a temp folder.
            using (FileStream template = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "BaseInfoTemplate_en.xls")))
            {
                workbook = new HSSFWorkbook(template);
            }
            // Rows are in template column order. The third row leaves the sex column empty and is
            // the one expected to be rejected. The second row leaves height, weight and the eighth
            // column blank and is still accepted.
            string[][] rows =
            {
                new[] { id + "1", "Ming", "Li", "Male", "1985/7/4", "172", "68", "123456", ResourceCulture.GetString("caucasiansTsm") },
                new[] { id + "2", "Hong", "Wang", "Female", "1990/12/31", "", "", "", ResourceCulture.GetString("nEastAsiaTsm") },
                new[] { id + "3", "Gang", "Zhao", "", "1979/1/2", "180", "80", "", ResourceCulture.GetString("afrAmTsm") },
            };
            ISheet sheet = workbook.GetSheetAt(0);
            for (int i = 0; i < rows.Length; i++)
            {
                // Row 0 keeps the template's headers, so the data starts at sheet row 1.
                IRow row = sheet.CreateRow(i + 1);
                for (int j = 0; j < rows[i].Length; j++)
                {
                    // Empty values get no cell at all, as an untouched cell in a user's sheet
                    // would have none.
                    if (rows[i][j] != "")
                    {
                        row.CreateCell(j).SetCellValue(rows[i][j]);
                    }
                }
            }
            using (FileStream output = File.Create(file))
            {
                workbook.Write(output);
            }

            string detail;
            int success, error, total;
            List<PatientAPIModel> patients = ImportDataTool.VerificationImportFile(file, out detail, out success, out error, out total);

            // The order is success, error, total: two rows accepted, one rejected, three read.
            Assert.Equal(new[] { 2, 1, 3 }, new[] { success, error, total });
            // The rejected row sits at sheet index 3 and is reported one-based as row 4, followed
            // by the sex error text.
            Assert.Contains(ResourceCulture.GetString("imporPatientNumberTitle") + "4 " + ResourceCulture.GetString("imporPatientRowTitle") + " " + ResourceCulture.GetString("imporPatientSexErrorTitle"), detail);
            // Names come back as surname, a space, then given name. Male maps to "0" and Female to
            // "1", and the two ethnicity captions map to codes 1 and 3.
            Assert.Equal(new[] { "Li Ming", "Wang Hong" }, patients.Select(p => p.Name));
            Assert.Equal(new[] { "0", "1" }, patients.Select(p => p.Sex));
            Assert.Equal(new[] { 1, 3 }, patients.Select(p => p.Ethnicity));

            Assert.Equal((int)Result.SUCCESS, DetectionClient.GetInstance().AddSyncPatientRecord(patients[0]));
            Assert.Equal((int)Result.SUCCESS, DetectionClient.GetInstance().AddSyncPatientRecord(patients[1]));
            // Adding a copy of a patient that is already stored returns PatientIsExist instead of
            // storing a second record.
            Assert.Equal((int)Result.PatientIsExist, DetectionClient.GetInstance().AddSyncPatientRecord(patients[0].Clone()));
        }

        // The patient manager pages 100 at a time, by name or by patient ID, and hands back the
        // chosen patient.
        [Fact]
        public void PatientManagerFindsByNameAndIdCardWithPaging()
        {
            string name = Unique();
            // 101 patients share one surname, so a name search fills one full page of 100 and a
            // second page with one row.
            for (int i = 0; i < 101; i++)
            {
                PatientAPIModel patient = new PatientAPIModel { SecondName = name, FirstName = i.ToString(), IdCard = name + "-" + i, Sex = "0", Birth = "315504000", Ethnicity = 1 };
                Assert.Equal((int)Result.SUCCESS, DetectionClient.GetInstance().AddSyncPatientRecord(patient));
            }

            // Where the form's posted callbacks arrive, as in the program.
            UiThread.Run(() => FindByNameAndIdCard(name));
        }

        private static void FindByNameAndIdCard(string name)
        {
            using (AlertPatientManagerForm form = new AlertPatientManagerForm())
            {
                PatientAPIModel chosen = null;
                // The callback is the form's only way of handing out the choice, so it is captured
                // here and checked after the choose button is pressed.
                form.SelectedPatientCallback = patient => chosen = patient;
                form.Show();
                DataGridView grid = Field<DataGridView>(form, "dgv_patients");
                PageControl pager = Field<PageControl>(form, "pc_page");
                ComboBox condition = Field<ComboBox>(form, "cb_condition");
                TextBox text = Field<TextBox>(form, "tb_condition");
                Button search = Field<Button>(form, "btn_search");

                text.Text = name;
                search.PerformClick();
                // The wait covers both the pager total and the grid rows: the first page shows 100
                // of the 101 matches.
                Pump(() => pager.TotalCount == 101 && grid.Rows.Count == 100);
                Assert.Equal(2, pager.TotalPage);

                // The ">" button moves to page two, which holds the single remaining patient.
                Buttons(pager).Single(b => b.Text == ">").PerformClick();
                Pump(() => grid.Rows.Count == 1);

                // Condition index 1 searches by patient ID. The ID ending in -57 matches one
                // record, and that ID appears in grid column 5.
                condition.SelectedIndex = 1;
                text.Text = name + "-57";
                search.PerformClick();
                Pump(() => pager.TotalCount == 1 && (string)grid.Rows[0].Cells[5].Value == name + "-57");
                Assert.Equal(1, pager.TotalPage);

                // The choose button is found by its localized caption and passes the selected row,
                // here the only one, to SelectedPatientCallback.
                Buttons(pager).Single(b => b.Text == ResourceCulture.GetString("pulmonaryScreeningFormChoosePatientTitle")).PerformClick();
                Assert.Equal(name + " 57", chosen.Name);
            }
        }

        // A sheet's questionnaire view shows only the captions until a questionnaire is stored
        // with the sheet, then its answers.
        [Fact]
        public void InquireFormShowsTheQuestionnaireStoredWithTheSheet()
        {
            // The patient and the sheet are added through the repositories, which fill in their
            // Ids; the sheet's PatientId links it to the patient.
            Model.PatientRecord patient = new Model.PatientRecord { IdCard = Unique() };
            RepositoryContainer.GetRepository<Model.IRepository.IPatientRecordRepository>().AddPatientRecord(patient);
            Model.InspectionSheet sheet = new Model.InspectionSheet { PatientId = patient.Id.Value };
            RepositoryContainer.GetRepository<Model.IRepository.IInspectionSheetRepository>().AddInspectionSheet(sheet);
            // With no questionnaire stored yet, the family illness label holds only its caption.
            Assert.Equal("家族患病史：", Shown(sheet.Id.ToString(), "familyIllnessLabel")[0]);

            // The biofuel answer goes under its own caption, in the form and in the report's
            // text; a medicine record without questions shows the captions.
            string danger = "{\"question\":[{\"key\":\"biofuel\",\"answer\":{\"state\":\"有\"}},{\"key\":\"infection\",\"answer\":{\"state\":\"无\"}}]}";
            // FamilyIllness ends in a comma, which the label drops. MedicineRecord is an empty
            // JSON object, so its label keeps just the caption.
            RepositoryContainer.GetRepository<Model.IRepository.IPatientInquireRepository>().AddPatientInquire(new Model.PatientInquire
            {
                PatientId = patient.Id.Value, InspectionSheetId = sheet.Id.Value, FamilyIllness = "慢阻肺,", DangerFactors = danger, MedicineRecord = "{}",
            });
            Assert.Equal(new[] { "家族患病史：慢阻肺", "既往是否经常暴露于生物燃料烟雾：有", "过去一年使用治疗呼吸系统疾病的药物：" },
                Shown(sheet.Id.ToString(), "familyIllnessLabel", "oftenExposedLabel", "oldYearMedicineLabel"));
            // The infection answer is swapped for the localized no text, so the summary names only
            // the biofuel factor.
            Assert.Equal("有既往经常暴露于生物燃料烟雾。", PfmRecordTool.GetDangerFactorsStr(danger.Replace("无", ResourceCulture.GetString("workLedgerFormNoTitle"))));
        }

        /// <summary>
        /// Opens the inquire form for the sheet Id on the UI thread, reads each named label right
        /// after Show, and returns the texts in the order they were asked for.
        /// </summary>
        private static string[] Shown(string sheetId, params string[] labels)
        {
            string[] texts = null;
            UiThread.Run(() =>
            {
                using (AlertPatientInquireForm form = new AlertPatientInquireForm { InspectionSheet = new BasicModule.Investigation.Model.InspectionSheetAPIModel { Id = sheetId } })
                {
                    form.Show();
                    texts = labels.Select(label => Field<Label>(form, label).Text).ToArray();
                }
            });
            return texts;
        }

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, and the
        /// GetValue call then throws.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Yields buttons depth first through every level of nested controls, so buttons inside the
        /// pager's child controls are found too.
        /// </summary>
        private static IEnumerable<Button> Buttons(System.Windows.Forms.Control parent)
        {
            foreach (System.Windows.Forms.Control child in parent.Controls)
            {
                if (child is Button)
                {
                    yield return (Button)child;
                }
                foreach (Button button in Buttons(child))
                {
                    yield return button;
                }
            }
        }

        /// <summary>
        /// The loaded page reaches the grid through a posted call.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            // Polls every 10 ms, with DoEvents running the posted calls on this thread. After 30
            // seconds the final assert fails instead of the test hanging.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }
    }
}
