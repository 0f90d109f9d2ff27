/*
 * Exercises the patient record, device calibration and inspection sheet repositories that
 * RepositoryContainer hands out, against the SQLite file opened by TestDatabase.Shared. The
 * constructor sets up that database before any test asks the container for a repository. Each test
 * works under a fresh random key from NewIdCard, so rows that other tests leave in the shared file
 * do not match its queries. Tests check both the row counts returned by add, update and delete and
 * the rows read back, casting query results to the model types.
 */
using System;
using System.Linq;
using DataSync.Repository;
using Model;
using Model.IRepository;
using Xunit;

namespace Data.Tests
{
    public class RepositoryTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so this runs once per test. Shared only
        /// opens the database and starts the server on its first call, behind its lock and null
        /// check.
        /// </summary>
        public RepositoryTests()
        {
            TestDatabase.Shared();
        }

        private static string NewIdCard()
        {
            // A Guid formatted with "N" is 32 hex digits without dashes; the first 18 of them are
            // used as the key.
            return Guid.NewGuid().ToString("N").Substring(0, 18);
        }

        [Fact]
        public void PatientIsAddedQueriedUpdatedAndSoftDeleted()
        {
            IPatientRecordRepository repository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
            string idCard = NewIdCard();
            PatientRecord patient = new PatientRecord { Name = "Zhang San", IdCard = idCard, Sex = 1, Birth = 631152000 };

            Assert.Equal(1, repository.AddPatientRecord(patient));
            Assert.NotNull(patient.Id);
            PatientRecord read = (PatientRecord)Assert.Single(repository.GetPatientRecordsByIdCard(idCard));
            Assert.Equal(patient.Id, read.Id);
            Assert.Equal("Zhang San", read.Name);
            Assert.Equal(631152000, read.Birth);

            // A name containing a single quote is written and then read back unchanged.
            read.Name = "O'Brien";
            Assert.Equal(1, repository.UpdatePatientRecord(read));
            Assert.Equal("O'Brien", ((PatientRecord)Assert.Single(repository.GetPatientRecordsByIdCard(idCard))).Name);

            // After the delete, neither the id card query nor CountByIdCard sees the row.
            Assert.Equal(1, repository.DeletePatientRecord(read));
            Assert.Empty(repository.GetPatientRecordsByIdCard(idCard));
            Assert.Equal(0, repository.CountByIdCard(idCard));
        }

        [Fact]
        public void AddingALiveUniqueKeyAgainUpdatesThatRow()
        {
            IPatientRecordRepository repository = RepositoryContainer.GetRepository<IPatientRecordRepository>();
            string idCard = NewIdCard();
            PatientRecord first = new PatientRecord { Name = "First", IdCard = idCard };
            repository.AddPatientRecord(first);

            PatientRecord again = new PatientRecord { Name = "Again", IdCard = idCard };
            // The second add reuses the key of a live row. It still returns 1, takes over the
            // first row's id, and leaves one row that carries the new name.
            Assert.Equal(1, repository.AddPatientRecord(again));

            Assert.Equal(first.Id, again.Id);
            Assert.Equal("Again", ((PatientRecord)Assert.Single(repository.GetPatientRecordsByIdCard(idCard))).Name);
        }

        [Fact]
        public void NumberArraysAreStoredAsBlobsAndReadBack()
        {
            IDeviceCalibration repository = RepositoryContainer.GetRepository<IDeviceCalibration>();
            string deviceSn = NewIdCard();
            // The samples cover both ends of the short range, zero, a negative value and 258,
            // whose two bytes are both nonzero.
            short[] samples = { -3000, 0, short.MaxValue, short.MinValue, 258 };
            repository.AddDeviceCalibration(new DeviceCalibration
            {
                DeviceSn = deviceSn, DeviceType = 2, CalibrationTime = 1700000000, CalibrationData = samples,
            });

            // The lookup passes null for the verify time. VerifyData was never set, so it comes
            // back null.
            DeviceCalibration read = repository.GetDeviceCalibrationByDeviceSnAndCalibrationTimeAndDeviceTypeAndVerifyTime(
                deviceSn, 1700000000, 2, null);
            Assert.Equal(samples, read.CalibrationData);
            Assert.Null(read.VerifyData);
        }

        [Fact]
        public void SheetWithAMissingPatientIsNotAdded()
        {
            IInspectionSheetRepository repository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
            // int.MaxValue is used as a patient id that no patient row in the test file is
            // expected to have. The add returns 0 and leaves Id null.
            InspectionSheet sheet = new InspectionSheet { PatientId = int.MaxValue, InspectionTime = 1 };

            Assert.Equal(0, repository.AddInspectionSheet(sheet));
            Assert.Null(sheet.Id);
        }

        [Fact]
        public void SheetsAreFilteredByStatusNotAndTimeBetweenAndPagedNewestFirst()
        {
            PatientRecord patient = new PatientRecord { Name = "Sheets", IdCard = NewIdCard() };
            RepositoryContainer.GetRepository<IPatientRecordRepository>().AddPatientRecord(patient);
            IInspectionSheetRepository repository = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
            // Four sheets are added at times start to start+3 with statuses 1, 2, 3 and 1.
            // Excluding status 2 leaves start, start+2 and start+3, so the count is 3. Status 2
            // alone matches only start+1.
            long start = 5000000;
            int[] statuses = { 1, 2, 3, 1 };
            for (int i = 0; i < statuses.Length; i++)
            {
                InspectionSheet sheet = new InspectionSheet
                {
                    PatientId = patient.Id.Value,
                    InspectionTime = start + i,
                    SheetStatus = statuses[i],
                };
                Assert.Equal(1, repository.AddInspectionSheet(sheet));
            }
            // The time bounds are passed as strings. The queries do not filter by patient, so
            // these counts rely on no other test sheet falling between 5000000 and 6000000. The
            // sync test uses 7000000.
            string from = start.ToString(), to = (start + 1000000).ToString();

            Assert.Equal(3, repository.CountBySheetStatusNotAndInspectionTimeBetween("2", from, to));
            Assert.Equal(1, repository.CountBySheetStatusAndInspectionTimeBetween("2", from, to));

            // Limit 2 at offset 0, newest first, gives start+3 and start+2. Offset 2 leaves only
            // start.
            var page = repository.GetInspectionSheetsBySheetStatusNotAndInspectionTimeBetweenOrderByInspectionTimeDescLimitOffset(
                "2", from, to, 2, 0).Cast<InspectionSheet>().ToList();
            Assert.Equal(new[] { start + 3, start + 2 }, page.Select(sheet => sheet.InspectionTime));
            var next = repository.GetInspectionSheetsBySheetStatusNotAndInspectionTimeBetweenOrderByInspectionTimeDescLimitOffset(
                "2", from, to, 2, 2).Cast<InspectionSheet>().ToList();
            Assert.Equal(new[] { start }, next.Select(sheet => sheet.InspectionTime));
        }
    }
}
