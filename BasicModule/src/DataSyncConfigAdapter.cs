/*
 * Supplies the settings a data synchronizer asks for and relays its progress events to the
 * application. One HttpDataServer is created in the constructor and reused: password, client
 * version and base URL changes all go to that same instance, which ConfigDataServer hands out. The
 * adapter also provides the sync schedule, the repositories to prepare and the local SQLite file
 * path. It returns itself as the listener, so OnSync* calls reach whichever delegates were
 * assigned.
 */
using DataSync.Config;
using DataSync.RealDataSource.WebDataServer;
using DataSync.Repository;
using DataSync.Synchronizer;
using System.Windows.Forms;
using System.IO;

namespace BasicModule
{
    public class DataSyncConfigAdapter : IDataSyncConfigAdapter, ISynchronizerListener
    {
        /// <summary>
        /// The same object is shared by every setter and by ConfigDataServer, so a change made
        /// after ConfigDataServer was called still reaches the object the caller holds.
        /// </summary>
        private HttpDataServer _dataServer;

        public DataSyncConfigAdapter(string user, string password)
        {
            _dataServer = new HttpDataServer();
            _dataServer.SetUser(user, password);
        }

        public void UpdatePwd(string user, string password)
        {
            _dataServer.SetUser(user, password);
        }

        public void SetVersion(string version)
        {
            _dataServer.setClientVersion(version);
        }

        public void SetBaseUrl(string baseUrl)
        {
            _dataServer.SetBaseUrl(baseUrl);
        }

        public IDataServer ConfigDataServer()
        {
            return _dataServer;
        }

        /// <summary>
        /// Values are in milliseconds: the first sync comes after 1000 ms (1 s), then one every
        /// 1,800,000 ms, i.e. 30 × 60 × 1000 = 30 minutes.
        /// </summary>
        public void ConfigSyncSchedule(out long delayInMillis, out long periodInMillis)
        {
            delayInMillis = 1000;
            periodInMillis = 1800000;
        }

        /// <summary>
        /// Each call is made only for its effect inside RepositoryContainer; the returned
        /// repositories are discarded.
        /// </summary>
        public void ConfigRepositories()
        {
            RepositoryContainer.GetRepository<Model.IRepository.IInspectionSheetRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IPatientDetailRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IPatientRecordRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.ISheetItemReferenceRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IPredictedPfmRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IQuestionairePatientRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IRawPfmRecordRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IDeviceInfoRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IFvcInspectionResultRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IInspectionItemRespository>();
            RepositoryContainer.GetRepository<Model.IRepository.IPatientInquireRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IRawPfmRecordExtRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.ITemplateRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IPatientCloudReferenceRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.ISheetBasicInfoRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.ISysDictionaryRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IDeviceCalibration>();
            RepositoryContainer.GetRepository<Model.IRepository.IRemarkUpdatesRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IMvvInspectionResultRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IMvvRawPfmRecordRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IVcInspectionResultRepository>();
            RepositoryContainer.GetRepository<Model.IRepository.IVcRawPfmRecordRepository>();
        }

        // 同步监听
        public ISynchronizerListener ConfigSyncListener()
        {
            return this;
        }



        /// <summary>
        /// These are public delegate fields. Assigning with = replaces any handler set earlier,
        /// while += chains several; each OnSync* method invokes only its own field.
        /// </summary>
        public SyncStartListerHandler SyncStartLister;
        public SyncFinishedCleanListerHandler SyncFinishedCleanLister;
        public SyncFinishedNoCleanListerHandler SyncFinishedNoCleanLister;
        public delegate void SyncStartListerHandler();
        public delegate void SyncFinishedCleanListerHandler();
        public delegate void SyncFinishedNoCleanListerHandler();

        public void OnSyncStart()
        {
            // The null check lets the synchronizer report events when no handler has been
            // attached.
            if (SyncStartLister != null)
            {
                SyncStartLister();
            }
        }

        public void OnSyncFinishedClean()
        {
            if (SyncFinishedCleanLister != null)
            {
                SyncFinishedCleanLister();
            }
        }

        public void OnSyncFinishedNoClean()
        {
            if (SyncFinishedNoCleanLister != null)
            {
                SyncFinishedNoCleanLister();
            }
        }

        /// <summary>
        /// Creates the Data directory on any call where it is absent, so the call has a file-system
        /// side effect. The file name follows GlobalAttributes.DataCode as it is at the time of the
        /// call.
        /// </summary>
        public string ConfigDataFilePath()
        {
            // The Data folder is created under the current directory, where the relative path
            // returned below resolves, so the file can be opened there.
            string sourceDir = "Data";
            if (!Directory.Exists(sourceDir))
            {
                Directory.CreateDirectory(sourceDir);
            }
            // Relative path, e.g. DataCode "abc" gives "Data/abc.sqlite"; it resolves against the
            // current directory.
            return "Data/" + GlobalAttributes.DataCode + ".sqlite";
        }
    }
}
