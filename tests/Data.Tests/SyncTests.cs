/*
 * Checks synchronisation through TestDatabase. Rows written in the shared database are pushed to
 * the data server stub and pulled into a second database in another AppDomain, and a sync aimed at
 * an unused port has to end not clean. Each extra domain is unloaded in finally, so its static
 * container does not outlive the test.
 */
using System;
using DataSync.Repository;
using Model;
using Model.IRepository;
using Xunit;

namespace Data.Tests
{
    public class SyncTests
    {
        [Fact]
        public void RowsPushedFromOneDatabaseArriveInASecondOneWithTheirReference()
        {
            TestDatabase first = TestDatabase.Shared();
            string idCard = Guid.NewGuid().ToString("N").Substring(0, 18);
            PatientRecord patient = new PatientRecord { Name = "Wang Wu", IdCard = idCard };
            RepositoryContainer.GetRepository<IPatientRecordRepository>().AddPatientRecord(patient);
            RepositoryContainer.GetRepository<IInspectionSheetRepository>().AddInspectionSheet(
                new InspectionSheet { PatientId = patient.Id.Value, InspectionTime = 7000000, SheetStatus = 1 });
            // SyncNow gives true only after a clean finish. A timeout returns null, which fails
            // this assertion as well.
            Assert.True(first.SyncNow());
            Assert.True(RepositoryContainer.IsClean());

            // RepositoryContainer is static, so the second database lives in its own AppDomain.
            AppDomain domain;
            TestDatabase second = TestDatabase.OpenInNewDomain("second", TestDatabase.ServerUrl, out domain);
            try
            {
                // A local row first, so that the pulled patient gets another local id than its server id.
                second.AddPatient("local-only");
                Assert.True(second.SyncNow());

                // The array holds the local patient id, the name, and the patient id stored on
                // that patient's sheet.
                object[] pulled = second.ReadPatientAndSheet(idCard);
                Assert.Equal("Wang Wu", pulled[1]);
                // Because a local row was added first, the pulled patient's local id differs from
                // its id in the first database.
                Assert.NotEqual(patient.Id, pulled[0]);
                // The pulled sheet points at the patient's new local id, not at the id it had in
                // the first database.
                Assert.Equal(pulled[0], pulled[2]);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void ASyncThatCannotReachTheServerFinishesNotClean()
        {
            AppDomain domain;
            TestDatabase unreachable = TestDatabase.OpenInNewDomain(
                "unreachable", "http://127.0.0.1:" + TestDatabase.FreePort(), out domain);
            try
            {
                unreachable.AddPatient("unpushed");
                Assert.False(unreachable.SyncNow());
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
