/*
 * Exercises the PF680 import path through the device pool and the MVV rate of the listener
 * singleton. The first test sets global state (account, predictor, receive mode), passes sync info
 * and then an FVC record through the pool for a device built without a constructor, and checks the
 * stored patient, sheet and raw record. The second fills the listener's live tick lists and reads
 * the last MVV curve point. Both tests use Pfm680DeviceListenter.GetInstance(), so each resets the
 * state it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using BasicModule.Investigation.Model;
using DataSync.Repository;
using Model;
using Model.IRepository;
using Pfm680Driver;
using Pfm680Driver.Data;
using Tool;
using Xunit;

namespace BasicModule.Tests
{
    public class Pfm680ImportTests
    {
        /// <summary>The predicted-value calculator the program registers (PredictedPfmManager, in 003).</summary>
        public class Predictor
        {
            public PredictedPfm GetModelPredictedPfm(int sex, int age, double height, double weight, string patientId, int type, int ethnicity)
            {
                // The result echoes its inputs (patient id, and ethnicity as Fvc), so a stored
                // prediction shows which patient and ethnicity the import passed in.
                return new PredictedPfm { PatientId = int.Parse(patientId), Fvc = ethnicity };
            }
        }

        [Fact]
        public void AStoredRecordOfferedByThePf680IsStoredAsASheetOfItsPatient()
        {
            DetectionClient client = DetectionClientTests.Client;
            string account = GlobalAttributes.AccounrId;
            GlobalAttributes.AccounrId = "2";   // sheet numbers count per account
            // The import looks the calculator up under the "predicated" key, so its predictions
            // come from Predictor.
            GlobalAttributes.MethodClassDict["predicated"] = new Predictor();
            Pfm680DeviceListenter listener = Pfm680DeviceListenter.GetInstance();
            listener.InitPfm680DevicePool();
            listener.SyncInfoReceived = (info, dev) => true;   // the import form, while it is open
            GlobalAttributes.FvcReceiveType = GlobalAttributes.FvcReceiveTypeEnum.FvcReceiveType680OffLineing;
            // No constructor runs, so every field stays at its default except the firmware version
            // set next.
            Pfm680Device device = (Pfm680Device)FormatterServices.GetUninitializedObject(typeof(Pfm680Device));
            // The property is read from Pfm680Context and set on the device, so Pfm680Device must
            // derive from Pfm680Context.
            typeof(Pfm680Context).GetProperty("FirmwareVersion").SetValue(device, "V1.0.2.5", null);
            long sheetTime = ToolManager.ConvertToTimeStamp(new DateTime(2024, 5, 2, 10, 30, 0));
            DataSyncInfo sync = new DataSyncInfo
            {
                Id = "P680-" + Guid.NewGuid().ToString("N").Substring(0, 8), Sex = 1, Height = 1650, Weight = 580, Name = "Stored",
                Birth = ToolManager.ConvertToTimeStamp(new DateTime(1980, 5, 1)), Time = sheetTime,
            };
            // The finally block restores the account and resets the receive mode even when an
            // assertion inside fails.
            try
            {
                // The sync info must be accepted first, because the FVC record's Uid is the synced
                // patient's Id.
                Assert.True(Pfm680DevicePool.GetInstance().SyncInfoReceived(sync, device));
                Pfm680DevicePool.GetInstance().FvcDataRecordReceived(new FvcDataRecord
                {
                    Uid = sync.Id, Time = sheetTime, InspectionSheetTime = sheetTime, FVC = 3893, FEV1 = 3107, PEF = 4700,
                    FTCurve = new[] { 0, 4700, 0 }, FVCurve = new[] { 0, 4700, 0 }, VTCurve = new[] { 0, 3107, 3893 },
                }, device);
            }
            finally
            {
                GlobalAttributes.AccounrId = account;
                GlobalAttributes.FvcReceiveType = GlobalAttributes.FvcReceiveTypeEnum.FvcReceiveTypeNone;
            }

            Assert.Equal(1, listener.ImportDataTotalCount);
            Assert.True(client.SyncExistPatientRecord(sync.Id));
            InspectionSheet sheet = (InspectionSheet)Assert.Single(RepositoryContainer.GetRepository<IInspectionSheetRepository>().GetInspectionSheetsByPatientId(listener.CurrentPatientAPIModel.Id));
            Assert.Equal(sheetTime, sheet.InspectionTime);
            // The device's 1650 is expected on the sheet as "165", a factor of ten.
            Assert.Equal("165", sheet.Height);
            Assert.Equal(1, RepositoryContainer.GetRepository<IRawPfmRecordRepository>().CountByPatientIdAndTime(listener.CurrentPatientAPIModel.Id, sheetTime));
        }

        [Fact]
        public void MvvRateComesFromLiveTicksPastTheInt16Range()
        {
            Pfm680DeviceListenter listener = Pfm680DeviceListenter.GetInstance();
            listener.fvInt = new List<int> { 1, -1, 1, 1, -1, 1, 1, -1 };
            listener.vvInt = new List<int> { 0, 0, 0, 100, 50, 50, 150, 100 };
            // Ticks run from 32600 to 32950 in steps of 50; from 32800 on they exceed
            // Int16.MaxValue (32767).
            listener.tvInt = Enumerable.Range(0, 8).Select(i => 32600 + 50 * i).ToList();
            Pfm680Device device = (Pfm680Device)FormatterServices.GetUninitializedObject(typeof(Pfm680Device));
            MvvRawPfmRecordAPIModel record = listener.MvvDataRecordToMvvRawPfmRecord(new MvvDataRecord(), device, 400);
            // The lists belong to the singleton, so they are emptied for the tests that run later.
            listener.fvInt = new List<int>();
            listener.vvInt = new List<int>();
            listener.tvInt = new List<int>();
            // two breaths of 100 in a window of 250 ticks, scaled by 6000 / 250
            Assert.Equal(4800, record.MvvCurve.Last());
        }
    }
}
