/*
 * Receives the remote and local metadata of one colliding record and returns a bool.
 */
using DataSync.DataSource;

namespace DataSync.Synchronizer {
    public interface ICollisionHandler {
        bool handle(MetaData remoteObj, MetaData localObj);
    }
}
