/*
 * Receives a callback when a sync starts, and another when it ends clean or not clean.
 */
namespace DataSync.Synchronizer {
    public interface ISynchronizerListener {
        void OnSyncStart();

        void OnSyncFinishedClean();

        void OnSyncFinishedNoClean();
    }
}
