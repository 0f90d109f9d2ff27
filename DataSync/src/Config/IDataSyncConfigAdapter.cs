/*
 * Declares what a sync setup provides: the data file path, a data server, the schedule delay and
 * period, repositories and a listener.
 */
namespace DataSync.Config {

    using DataSync.Synchronizer;

    public interface IDataSyncConfigAdapter {

        string ConfigDataFilePath();
        IDataServer ConfigDataServer();
        void ConfigSyncSchedule(out long delayInMillis, out long periodInMillis);
        void ConfigRepositories();
        ISynchronizerListener ConfigSyncListener();
    }
}
