/*
 * Stores one record's bookkeeping values: nullable local and remote ids, created and altered
 * timestamps, an altered flag, two version counters and an integer state. Every value is reachable
 * only through protected get/set pairs, so only derived types can read or change it. Clone makes a
 * member-by-member copy, and because every field is a value type, the copy shares no state with
 * the original.
 */
using System;

namespace DataSync.DataSource
{
    public class MetaData : ICloneable
    {
        /// <summary>
        /// Both ids are nullable, so a new instance has no local or remote id until SetLocalId or
        /// SetRemoteId assigns one.
        /// </summary>
        private Nullable<Int32> _localId;
        private Nullable<Int32> _remoteId;
        /// <summary>
        /// Read and written only by GetAlteredTime and SetAlteredTime.
        /// </summary>
        private long _alertedTime;
        private long _createdTime;
        private bool _altered;
        private int _alterVersion;
        private int _remoteVersion;
        private int _state;

        protected Nullable<Int32> GetLocalId()
        {
            return this._localId;
        }

        protected void SetLocalId(Nullable<Int32> localId)
        {
            this._localId = localId;
        }

        protected Nullable<Int32> GetRemoteId()
        {
            return this._remoteId;
        }

        protected void SetRemoteId(Nullable<Int32> remoteId)
        {
            this._remoteId = remoteId;
        }

        protected long GetAlteredTime()
        {
            return this._alertedTime;
        }

        protected void SetAlteredTime(long alteredTime)
        {
            this._alertedTime = alteredTime;
        }

        protected long GetCreatedTime()
        {
            return this._createdTime;
        }

        protected void SetCreatedTime(long createdTime)
        {
            this._createdTime = createdTime;
        }

        protected bool GetAltered()
        {
            return this._altered;
        }

        protected void SetAltered(bool altered)
        {
            this._altered = altered;
        }

        protected int GetAlterVersion()
        {
            return this._alterVersion;
        }

        protected void SetAlterVersion(int alterVersion)
        {
            this._alterVersion = alterVersion;
        }

        protected int GetRemoteVersion()
        {
            return this._remoteVersion;
        }

        protected void SetRemoteVersion(int remoteVersion)
        {
            this._remoteVersion = remoteVersion;
        }

        protected int GetState()
        {
            return this._state;
        }

        protected void SetState(int state)
        {
            this._state = state;
        }

        /// <summary>
        /// MemberwiseClone copies every field, and all of them are value types, so changing the
        /// clone never affects this instance.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
