/*
 * Declares a runnable sync that accepts collision handlers and listeners and reports whether it is
 * clean.
 */
using DataSync.DataSource;

namespace DataSync.Synchronizer {
    public interface ISynchronizer {

        void Run();

        void AddCollisionHandler(ICollisionHandler handler);

        void AddSyncListener(ISynchronizerListener listener);

        bool IsClean();
    }
}
