/*
 * Drives one measured trial from a simulated device through the pulmonary screening form into a
 * fresh local database and the form's trial grid. The test logs in, then adds a patient and an FVC
 * sheet through DetectionClient's callback API, blocking on each with Wait. ShowTrial then runs on
 * UiThread. It builds a PfmDevice whose serial number is set by reflection, hands the form a
 * record, polls until the grid fills, and loads the stored sheet back to compare it with the grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BasicModule;
using BasicModule.Investigation.Model;
using BasicModule.Patient.Model;
using BleController;
using DataSync.Repository;
using DetectionSystem.Views.LungFuncation;
using PfmController.Data;
using PfmDevicesPool;
using PfmDevicesPool.Data;
using Xunit;

// The WinForms tests run one at a time: Mono's forms do not take windows made on two threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DetectionSystem.Tests
{
    public class PulmonaryScreeningTests
    {
        /// <summary>
        /// A PF-280 trial handed to the test page the way the main window hands it on is stored
        /// with the open sheet and shown in the trial grid, under the best/predicted rows.
        /// </summary>
        [Fact]
        public void APf280TrialIsStoredWithTheOpenSheetAndShownInTheGrid()
        {
            // A new temp folder is used every time, and the current directory moves there before
            // login so the relative Data path lands inside it.
            string folder = Path.Combine(Path.GetTempPath(), "DetectionSystem.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Data"));
            Environment.CurrentDirectory = folder;
            RepositoryContainer.Enable = false;
            GlobalAttributes.AccounrId = "1";
            GlobalAttributes.Code = "01";
            GlobalAttributes.RoleStr = "";
            DetectionClient client = DetectionClient.GetInstance();
            client.LoginSuccess("admin", "", "lung");

            // IdCard takes 18 hex characters of a new GUID, so each run adds a new patient.
            PatientAPIModel patient = new PatientAPIModel
            {
                SecondName = "Lung", FirstName = "Test", IdCard = Guid.NewGuid().ToString("N").Substring(0, 18), Sex = "0",
                Birth = Tool.ToolManager.ConvertToTimeStamp(new DateTime(1980, 5, 1)).ToString(), Height = "175", Weight = "70",
            };
            // AddPatientRecord fills in patient.Id, which the sheet parameters below parse as an
            // int.
            Wait(cb => client.AddPatientRecord(patient, cb));
            Dictionary<string, object> parames = new Dictionary<string, object>
            {
                { "patientId", patient.Id }, { "sheetType", 1 }, { "temperature", "" }, { "atmos", "" }, { "atomsUnit", -1 },
                { "types", new List<int> { 1 } }, { "predPfm", new Model.PredictedPfm { PatientId = int.Parse(patient.Id), Fvc = 480, Fev1 = 390 } },
            };
            Wait(cb => client.AddInspectionSheet(parames, cb));
            // The Id of the sheet the client now holds is used later to load the stored trial.
            string sheetId = client.GetInspectionSheetAPIModel().Id;

            // Run where the form's posted callbacks arrive, as in the program.
            UiThread.Run(() => ShowTrial(client, patient, sheetId));
        }

        private static void ShowTrial(DetectionClient client, PatientAPIModel patient, string sheetId)
        {
            PulmonaryScreeningForm form = new PulmonaryScreeningForm(1);
            form.Show();
            form.Patient = patient;

            // BtDevice is created through its non-public constructor. Setting the controller's
            // private serial field gives the stored trial a device serial without a connected
            // device.
            BtDevice bt = (BtDevice)Activator.CreateInstance(typeof(BtDevice), true);
            PfmDevice device = new PfmDevice(bt);
            object controller = typeof(PfmDevice).GetField("mController", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(device);
            controller.GetType().GetField("mInstrumentSN", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(controller, new BTInstrumentInfo { Type = BTInstrumentInfo.IN_INST_SN, Value = "PF280-0001" });
            // Curves of 600 samples: flow falls to zero, and volume rises until it is capped at
            // the FVC of 460.
            int[] time = Enumerable.Range(0, 600).ToArray();
            PfmDataRecord record = new PfmDataRecord
            {
                PEF = 540, FEV1 = 380, FVC = 460, FEV1Per = 826, FEF25 = 700, FEF50 = 450, FEF75 = 180, FEVd5 = 250, MMEF = 390, EV = 12,
                FTCurve = new CurveRecord { Values = time.Select(t => Math.Max(0, 900 - t * 3)).ToArray() },
                FVCurve = new CurveRecord { Values = time.Select(t => Math.Max(0, 900 - t * 2)).ToArray() },
                VTCurve = new CurveRecord { Values = time.Select(t => Math.Min(460, t * 3)).ToArray() },
            };
            form.Pfm280FvcDataRecordReceived(record, device);

            DataGridView grid = Find<DataGridView>(form);
            DateTime end = DateTime.Now.AddSeconds(15);
            // Four rows means the trial row plus the best, predicted and best/predicted rows. If
            // 15 seconds pass first, the row count assert below fails.
            while (grid.Rows.Count < 4 && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }

            Dictionary<string, object> load = new Dictionary<string, object> { { "inspectionSheetId", sheetId }, { "state", 0 } };
            InspectionSheetAPIModel stored = (InspectionSheetAPIModel)Wait(cb => client.LoadInvestigationRecord(load, cb));
            // Exactly one item holding exactly one trial must have been stored.
            FvcPfmRecordAPIModel trial = Assert.Single(Assert.Single(stored.InspectionItemList).FvcPfmRecordList);
            Assert.Equal("460", trial.Fvc);
            Assert.Equal("900", trial.Pef); // 540 L/min stored as 9.00 L/s
            Assert.Equal("PF280-0001", trial.DeviceSn);
            Assert.Equal("3", trial.Vexppfvc); // 12 of 460 is 2.6 %
            // one trial, then the best, predicted and best/predicted rows
            Assert.Equal(4, grid.Rows.Count);
            // The grid shows volumes in litres, which is the stored hundredths divided by 100.
            Assert.Equal("4.60", grid.Rows[0].Cells["fvc"].Value);
            // Row 2 is the predicted row, read from the stored predicted record.
            Assert.Equal((stored.PredictedPfmRecord.Fvc / 100.0).ToString("0.00"), grid.Rows[2].Cells["fvc"].Value);
            Assert.Equal((stored.PredictedPfmRecord.Fev1pvcMax / 1000.0).ToString("0.00"), grid.Rows[2].Cells["fev1pvcmax"].Value); // thousandths
            form.Close();
        }

        /// <summary>
        /// Depth-first search that returns the first control of type T, or null when none exists.
        /// </summary>
        private static T Find<T>(System.Windows.Forms.Control parent) where T : System.Windows.Forms.Control
        {
            foreach (System.Windows.Forms.Control child in parent.Controls)
            {
                T found = child as T ?? Find<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Wraps the client's callback API: waits up to 30 seconds for success or error, fails on a
        /// timeout or any error code, and returns the success response.
        /// </summary>
        private static object Wait(Action<IServerCallback> call)
        {
            ResponseLister lister = new ResponseLister();
            object response = null;
            string error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            // Both handlers set the event, so whichever arrives first ends the wait. The captured
            // values are read only after Wait returns.
            lister.ResponseSuccess = (r, p) => { response = r; done.Set(); };
            lister.ResponseError = (code, msg, p) => { error = code; done.Set(); };
            call(lister);
            Assert.True(done.Wait(30000), "no answer");
            Assert.Null(error);
            return response;
        }
    }
}
