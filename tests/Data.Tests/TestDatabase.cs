using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DataSync.Config;
using DataSync.RealDataSource.WebDataServer;
using DataSync.Repository;
using DataSync.Synchronizer;
using Model;
using Model.IRepository;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Data.Tests
{
    /// <summary>
    /// The caller's side of DataSync (BasicModule's DataSyncConfigAdapter is not in the build yet):
    /// one SQLite file in a temp folder for each AppDomain, since RepositoryContainer is static,
    /// synchronised with the data server stub only when SyncNow is called.
    /// </summary>
    public class TestDatabase : MarshalByRefObject, IDataSyncConfigAdapter, ISynchronizerListener
    {
        private static TestDatabase _shared;
        private static HttpListener _server;

        private string _dbFilePath;
        private HttpDataServer _dataServer = new HttpDataServer();
        private AutoResetEvent _syncFinished = new AutoResetEvent(false);
        private bool _syncClean;

        public static string ServerUrl { get; private set; }

        /// <summary>
        /// Starts the data server stub on a free loopback port and opens this AppDomain's database.
        /// </summary>
        public static TestDatabase Shared()
        {
            lock (typeof(TestDatabase))
            {
                if (_shared == null)
                {
                    int port = FreePort();
                    _server = DataServer.Program.Start(port);
                    ServerUrl = "http://127.0.0.1:" + port;
                    _shared = new TestDatabase();
                    _shared.Open(NewFilePath(), ServerUrl);
                }
                return _shared;
            }
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Creates a TestDatabase in a new AppDomain and opens a new file there.
        /// </summary>
        public static TestDatabase OpenInNewDomain(string name, string serverUrl, out AppDomain domain)
        {
            domain = AppDomain.CreateDomain(name, null, AppDomain.CurrentDomain.SetupInformation);
            TestDatabase database = (TestDatabase)domain.CreateInstanceAndUnwrap(
                typeof(TestDatabase).Assembly.FullName, typeof(TestDatabase).FullName);
            database.Open(NewFilePath(), serverUrl);
            return database;
        }

        public static string NewFilePath()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Data.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "data.sqlite");
        }

        public void Open(string dbFilePath, string serverUrl)
        {
            _dbFilePath = dbFilePath;
            _dataServer.SetBaseUrl(serverUrl);
            _dataServer.SetUser("tester", "e10adc3949ba59abbe56e057f20f883e");
            RepositoryContainer.SetConfigAdapter(this);
        }

        /// <summary>
        /// Runs one sync now and tells whether it finished clean; null when it never reported an end.
        /// </summary>
        public bool? SyncNow()
        {
            _syncFinished.Reset();
            RepositoryContainer.SyncNow();
            if (!_syncFinished.WaitOne(60000))
            {
                return null;
            }
            return _syncClean;
        }

        /// <summary>
        /// Adds a patient with the given id card, for the other AppDomain's database.
        /// </summary>
        public void AddPatient(string idCard)
        {
            RepositoryContainer.GetRepository<IPatientRecordRepository>()
                .AddPatientRecord(new PatientRecord { Name = idCard, IdCard = idCard });
        }

        /// <summary>
        /// The patient's local id, name and the patient id of its sheet, read in this AppDomain.
        /// </summary>
        public object[] ReadPatientAndSheet(string idCard)
        {
            PatientRecord patient = RepositoryContainer.GetRepository<IPatientRecordRepository>()
                .GetPatientRecordsByIdCard(idCard).Cast<PatientRecord>().Single();
            InspectionSheet sheet = RepositoryContainer.GetRepository<IInspectionSheetRepository>()
                .GetInspectionSheetsByPatientId(patient.Id.ToString()).Cast<InspectionSheet>().Single();
            return new object[] { patient.Id, patient.Name, sheet.PatientId };
        }

        public string ConfigDataFilePath()
        {
            return _dbFilePath;
        }

        public IDataServer ConfigDataServer()
        {
            return _dataServer;
        }

        public void ConfigSyncSchedule(out long delayInMillis, out long periodInMillis)
        {
            delayInMillis = 3600000;
            periodInMillis = 3600000;
        }

        public void ConfigRepositories()
        {
            RepositoryContainer.GetRepository<IPatientRecordRepository>();
            RepositoryContainer.GetRepository<IInspectionSheetRepository>();
        }

        public ISynchronizerListener ConfigSyncListener()
        {
            return this;
        }

        public void OnSyncStart()
        {
        }

        public void OnSyncFinishedClean()
        {
            _syncClean = true;
            _syncFinished.Set();
        }

        public void OnSyncFinishedNoClean()
        {
            _syncClean = false;
            _syncFinished.Set();
        }
    }
}
