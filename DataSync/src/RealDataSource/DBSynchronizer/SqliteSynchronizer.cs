/*
 * Synchronizes local SQLite tables with a remote data server. Run first pulls remote changes for
 * every registered data source and then pushes locally altered rows, repeating that pair until it
 * succeeds or the attempts run out. Data sources are ordered so that types referenced by other
 * types are handled first, which lets reference ids be translated between local and remote
 * numbering. Pull progress per table and a per-install client id are kept in a sync_conf table,
 * and every top-level database step opens the connector, begins a transaction, commits and closes.
 * Ids and bookkeeping fields on MetaData objects are read and written through reflection on member
 * names from DBConstant.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Linq;
using System.Diagnostics;
using DataSync.DataSource;
using DataSync.DBConnector;
using DataSync.Synchronizer;
using Utils;
using IsolationLevel = DataSync.DBConnector.IsolationLevel;

namespace DataSync.RealDataSource.DBSynchronizer
{
    /// <summary>
    /// Inherits the column, field and method name constants used throughout from DBConstant; the
    /// listener and collision handler lists are filled by callers before Run.
    /// </summary>
    public class SqliteSynchronizer : DBConstant, ISynchronizer
    {
        /// <summary>
        /// Pairs a data type with its source and a priority. The priority is the depth at which the
        /// type was reached along reference keys, so a type referenced by others ends up with a
        /// larger number.
        /// </summary>
        class DataSourceHolder
        {
            /// <summary>
            /// Starts at 0 for a type reached only as a root and is raised to parent priority + 1
            /// whenever the type is found as a reference target. The list is sorted by this value,
            /// largest first.
            /// </summary>
            public int _priority;
            public Type _dataType;
            public DBDataSource _dataSource;
        }

        /// <summary>
        /// Maps each data Type to its data source. Values that do not cast to DBDataSource are
        /// skipped when holders are built. The entry count also bounds how many pull and push
        /// attempts Run makes.
        /// </summary>
        private Hashtable _dataSourceTable = null;
        private IDBConnector _dbConnector = null;

        /// <summary>
        /// Receives the pushed batches and answers pull requests; a null reply from either call is
        /// treated as a failed step.
        /// </summary>
        private IDataServer _dataServer = null;

        /// <summary>
        /// Tried in the order they were added; the first handler that returns true decides a
        /// collision.
        /// </summary>
        private List<ICollisionHandler> _collisionHandlers = new List<ICollisionHandler>();

        /// <summary>
        /// Written by Run only when both pull and push succeeded.
        /// </summary>
        private long _lastSynchronizedTime = 0;
        /// <summary>
        /// Holders in processing order, filled once by InitDataSourceHolderList and then reused by
        /// Run and IsClean.
        /// </summary>
        private List<DataSourceHolder> _dataSourceHolderList = new
            List<DataSourceHolder>();

        /// <summary>
        /// Types on the current recursion path of MakeDataSourceHolder. Checking it stops reference
        /// cycles such as A→B→A from recursing without end.
        /// </summary>
        private HashSet<Type> _typesInProgress = new HashSet<Type>();

        /// <summary>
        /// Sent with every Push and Pull call. It is stored in sync_conf so the same value is used
        /// across runs.
        /// </summary>
        private string _clientId;

        private List<ISynchronizerListener> _syncListener = new List<ISynchronizerListener>();

        /// <summary>
        /// The config table must exist before ReadConfig queries it, so InitConfigTable runs first.
        /// When no id is stored, a new GUID in "N" format (32 hex digits, no hyphens) is generated
        /// and saved.
        /// </summary>
        public SqliteSynchronizer(Hashtable dataSourceTable, IDBConnector dbConnector,
            IDataServer dataServer)
        {
            this._dataSourceTable = dataSourceTable;
            this._dbConnector = dbConnector;
            this._dataServer = dataServer;

            InitConfigTable();
            _clientId = ReadConfig(KEY_CLIENT_ID);
            if (null == _clientId)
            {
                _clientId = Guid.NewGuid().ToString("N");
                SaveConfig(KEY_CLIENT_ID, _clientId);
            }
        }

        /// <summary>
        /// Pull appends "_" and the table name to these keys, so each table keeps its own progress
        /// values.
        /// </summary>
        private const String KEY_LAST_PULL_TIME = "last_pull_time";
        private const String KEY_PULLED_MAX_TIME = "pulled_max_time";
        private const string KEY_LAST_PULL_LOCAL_TIME = "last_pull_local_time";
        private const String KEY_CLIENT_ID = "client_id";

        /// <summary>
        /// Up to _dataSourceTable.Count attempts are made. Example with 3 sources: if Pull fails in
        /// attempt 1, Push is skipped and attempt 2 pulls again; rows already committed in the
        /// failed attempt stay in place. An exception ends all attempts and counts as failure.
        /// Listeners always get exactly one finish call after the try block.
        /// </summary>
        public void Run()
        {
            NotifySyncStart();
            InitDataSourceHolderList();
            // Stays false if an exception is thrown, so the run is reported as not clean.
            bool success = false;
             
            try
            {
                // The loop stops as soon as one attempt completes both pull and push.
                for (int i = 0; !success && i < _dataSourceTable.Count; i++)
                {
                    success = Pull();
                    Console.WriteLine("pull complete = " + success);
                    if (success)
                    {
                        // Push runs only after a complete pull, so remote changes are merged
                        // locally before local changes are sent.
                        success = Push();
                    }
                    Console.WriteLine("push complate = " + success);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);

                // Both message and stack trace are logged; the exception is not rethrown, so
                // callers learn of the failure only through listeners.
                Logger.Log("SqliteSynchronizer", e.Message);
                Logger.Log("SqliteSynchronizer", e.StackTrace);
            }

            if (success)
            {
                // Stored as the timestamp produced by LinuxTimeUtils for the moment the run
                // finished.
                _lastSynchronizedTime = LinuxTimeUtils.GetTimestamp(DateTime.Now);
                NotifySyncFinishedClean();
            }
            else
            {
                NotifySyncFinishedNoClean();
            }
        }

        public void AddSyncListener(ISynchronizerListener listener)
        {
            _syncListener.Add(listener);
        }

        /// <summary>
        /// Returns true when no table has a row whose altered column is 1. The holder list is built
        /// first so this works even before any Run. The loop stops at the first dirty table, and
        /// the reads run inside one transaction so all counts come from a single snapshot.
        /// </summary>
        public bool IsClean()
        {
            bool isClean = true;
            InitDataSourceHolderList();
            try
            {
                _dbConnector.Open();
                _dbConnector.BeginTransaction(IsolationLevel.REPEATABLE_READ);

                for (int i = 0; i < _dataSourceHolderList.Count; i++)
                {
                    if (UnpushedDataCount(_dataSourceHolderList[i]._dataSource) > 0)
                    {
                        isClean = false;
                        break;
                    }
                }

                _dbConnector.CommitTransaction();
            }
            finally
            {
                _dbConnector.Close();
            }

            return isClean;
        }

        /// <summary>
        /// Holders are visited in priority order, so referenced tables are pushed before the tables
        /// that refer to them; GetUnpushedDataList skips rows whose referenced row has no remote id
        /// yet. Each table is pushed in batches of up to 25 rows until a batch comes back empty.
        /// Any failure returns false at once; batches already marked pushed stay marked.
        /// </summary>
        private bool Push()
        {
            foreach (DataSourceHolder holder in _dataSourceHolderList)
            {
                Type dataType = holder._dataType;
                DBDataSource dataSource = holder._dataSource;
                // After GetUnpushedDataList the FIELD_ID property holds the remote id, so the
                // server's new ids are written back into it.
                PropertyInfo propertyLocalId = dataType.GetProperty(FIELD_ID);
                MethodInfo setAlteredTime = dataType.GetMethod(METHOD_SET_ALTERED_TIME,
                    BindingFlags.NonPublic | BindingFlags.Instance);
                
                while (true)
                {
                    // Reading runs in its own short transaction, and the connection is closed
                    // before the network call to the server.
                    List<MetaData> unpushedDataList = null;
                    try
                    {
                        _dbConnector.Open();
                        _dbConnector.BeginTransaction(IsolationLevel.REPEATABLE_READ);
                        unpushedDataList = GetUnpushedDataList(dataSource, dataType);
                        _dbConnector.CommitTransaction();
                    }
                    finally
                    {
                        _dbConnector.Close();
                    }

                    if (null == unpushedDataList)
                    {
                        return false;
                    }

                    // An empty batch ends this table. Rows skipped for lack of a referenced remote
                    // id keep altered = 1 and are tried again in a later run.
                    if (0 == unpushedDataList.Count)
                    {
                        break;
                    }
                    

                    // The server answers with a dictionary holding ID_LIST and TIMESTAMP_LIST, one
                    // entry per pushed row and in the same order as the batch.
                    Dictionary<String, Object> result =
                    _dataServer.Push(unpushedDataList, dataType, dataSource, _clientId);
                    if (null == result)
                    {
                        return false;
                    }
                    // If an entry is not of the expected list type, the cast yields null and the
                    // Count check throws, which Run turns into a failed run.
                    List<int> idList = result[ID_LIST] as List<int>;
                    List<long> timestampList = result[TIMESTAMP_LIST] as List<long>;
                    // Any count mismatch abandons the push without marking rows, so the whole
                    // batch stays altered and is sent again on the next attempt.
                    if (idList.Count != unpushedDataList.Count)
                    {
                        return false;
                    }
                    if (timestampList.Count != unpushedDataList.Count)
                    {
                        return false;
                    }
                    
                    // Stores the server id in FIELD_ID and the server timestamp via the
                    // altered-time setter. SetDataPushed then writes FIELD_ID into the remote id
                    // column and uses the remote-id slot, which still holds the local id, to pick
                    // the row.
                    for (int i = 0; i < idList.Count; i++)
                    {
                        MetaData data = unpushedDataList[i];
                        propertyLocalId.SetValue(data, idList[i], null);
                        setAlteredTime.Invoke(data, new object[] { timestampList[i] });
                    }
                    try
                    {
                        _dbConnector.Open();
                        _dbConnector.BeginTransaction(IsolationLevel.REPEATABLE_READ);
                        SetDataPushed(dataSource, unpushedDataList, dataType);
                        _dbConnector.CommitTransaction();
                    }
                    finally
                    {
                        _dbConnector.Close();
                    }
                }

                
            }

            return true;
        }

        /// <summary>
        /// For each table in priority order, pages are requested from the server starting at the
        /// stored maximum altered time until an empty page comes back. Each page is applied in one
        /// transaction. Afterwards the newest altered time seen and the current time are saved so
        /// the next pull starts from there. Returns false on a null page or a failed row; progress
        /// keys are then left unchanged for the current table.
        /// </summary>
        private bool Pull()
        {
            foreach (DataSourceHolder holder in _dataSourceHolderList)
            {
                Type dataType = holder._dataType;
                MethodInfo getAlteredTime = dataType.GetMethod(METHOD_GET_ALTERED_TIME,
                    BindingFlags.NonPublic | BindingFlags.Instance);
                DBDataSource dataSource = holder._dataSource;
                // Set once a page comes back empty; together with the break below it ends the
                // paging loop.
                bool isMaxReaded = false;
                // Starts at 1 and increases with each server call for this table, while lastReaded
                // stays fixed for the whole loop.
                int retry = 1;
                String maxReadedTimeKey = KEY_PULLED_MAX_TIME + '_' +
                        dataSource.TableName();
                String lastPullKey = KEY_LAST_PULL_TIME + '_' +
                        dataSource.TableName();
                String maxReadedTimeStr = ReadConfig(maxReadedTimeKey);
                String lastPullStr = ReadConfig(lastPullKey);
                long lastPull = 0;
                long newMaxReaded = 0;
                long lastReaded = 0;
                
                if (null != lastPullStr)
                {
                    // A stored value that is not a valid long makes Parse throw, which Run reports
                    // as a failed run.
                    lastPull = long.Parse(lastPullStr);
                }
                if (null != maxReadedTimeStr)
                {
                    newMaxReaded = long.Parse(maxReadedTimeStr);
                }

                // The starting point for every request on this table; newMaxReaded moves forward
                // while lastReaded stays as it was.
                lastReaded = newMaxReaded;

                while (!isMaxReaded)
                {
                    List<MetaData> tmpDataList =
                    _dataServer.Pull(lastReaded, retry++, dataType, dataSource, _clientId);
                    if (null == tmpDataList)
                    {
                        Console.WriteLine("pull data list is null");
                        return false;
                    }
                    if (0 == tmpDataList.Count)
                    {
                        isMaxReaded = true;
                    }

                    if (0 >= tmpDataList.Count)
                    {
                        break;
                    }

                    // Starts at SKIP so that only a row result equal to ERROR (0) stops the page.
                    // Insert and update return the connector's Execute result, so a 0 from Execute
                    // also counts as failure.
                    int lastResult = 1;

                    try
                    {
                        _dbConnector.Open();
                        _dbConnector.BeginTransaction(IsolationLevel.REPEATABLE_READ);
                        for (int i = 0; i < tmpDataList.Count; i++)
                        {
                            // .Value throws if the altered-time getter returns null, which ends
                            // the run through Run's catch.
                            long dataAlteredTime = (getAlteredTime.Invoke(tmpDataList[i],
                                null) as long?).Value;
                            newMaxReaded = Math.Max(newMaxReaded, dataAlteredTime);
                            lastResult = HandlePulledData(dataSource, tmpDataList[i]);
                            // Rows before the failing one are still committed below; the rest of
                            // the page is not applied.
                            if (ERROR == lastResult)
                            {
                                break;
                            }
                        }
                        _dbConnector.CommitTransaction();
                    }
                    finally
                    {
                        _dbConnector.Close();
                    }

                    if (ERROR == lastResult)
                    {
                        return false;
                    }
                }

                // Nothing is saved when no altered time was ever stored or received, so a table
                // that has never returned data keeps no progress keys.
                if (0 != newMaxReaded)
                {
                    // If no newer time arrived and the last pull was more than 10 seconds ago, the
                    // start point is moved past the stored value. Example: stored max 5000, the
                    // pages hold only rows at 5000, the last pull was a minute ago, so 5001 is
                    // saved and the next pull starts after those rows.
                    if (newMaxReaded == lastReaded)
                    {
                        if (lastPull < LinuxTimeUtils.GetTimestamp(DateTime.Now.AddSeconds(-10)))
                        {
                            newMaxReaded = lastReaded + 1;
                        }
                    }
                    
                    // The pull time is written on every pull that has a nonzero maximum; it feeds
                    // the 10-second check on the next run.
                    SaveConfig(lastPullKey, LinuxTimeUtils.GetTimestamp(DateTime.Now).ToString());
                    SaveConfig(maxReadedTimeKey, newMaxReaded.ToString());
                }
            }

            return true;
        }

        public void AddCollisionHandler(ICollisionHandler handler)
        {
            _collisionHandlers.Add(handler);
        }

        /// <summary>
        /// Counts rows with altered = 1 by running the query and counting the cursor's rows. The
        /// `id` column name is written into the SQL directly.
        /// </summary>
        private int UnpushedDataCount(IDataSource dataSource)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT `id` FROM `").Append(dataSource.TableName()).Append("`\n")
                .Append("WHERE\n")
                .Append("`").Append(COLUMN_ALTERED).Append("` = 1");
            IDataCursor cursor = _dbConnector.Query(sb.ToString());
            int count = cursor.Count();
            cursor.Close();

            return count;
        }

        /// <summary>
        /// Selects every mapped column of up to 25 rows with altered = 1 and maps each row to a
        /// MetaData object. Local and remote ids are swapped, and reference properties are turned
        /// from local ids into remote ids. Rows whose referenced row has no remote id yet are left
        /// out of the batch.
        /// </summary>
        private List<MetaData> GetUnpushedDataList(DBDataSource dataSource, Type dataType)
        {
            StringBuilder sbWhat = new StringBuilder();
            StringBuilder sbFrom = new StringBuilder();
            StringBuilder sbWhere = new StringBuilder();

            sbWhat.Append("SELECT ");
            sbFrom.Append("\nFROM `").Append(dataSource.TableName()).Append("`");

            
            sbWhere.Append("\nWHERE\n")
                .Append("`").Append(dataSource.TableName()).Append("`.`").Append(COLUMN_ALTERED)
                    .Append("` = 1").Append("\n");
            
            PropertyColumnMapper[] mappers = dataSource.GetPropertyMappers();
            bool first = true;
            foreach (PropertyColumnMapper mapper in mappers)
            {
                if (!first)
                {
                    sbWhat.Append(',');
                }
                sbWhat.Append("`").Append(dataSource.TableName()).Append("`.`").Append(mapper.ColumnName).Append("`")
                    .Append(" AS ")
                    .Append("`").Append(mapper.ColumnName).Append("`");
                first = false;
            }

            // Capping the batch at 25 rows bounds each server call; Push repeats until no altered
            // rows are returned.
            sbWhat.Append(sbFrom).Append(sbWhere).Append(" LIMIT 25");

            IDataCursor cursor = _dbConnector.Query(sbWhat.ToString());
            List<MetaData> list = new List<MetaData>();

            MethodInfo getRemoteId = dataType.GetMethod(METHOD_GET_REMOTE_ID, BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo setRemoteId = dataType.GetMethod(METHOD_SET_REMOTE_ID, BindingFlags.Instance | BindingFlags.NonPublic);
            PropertyInfo getLocalId = dataType.GetProperty(FIELD_ID);
            
            while (cursor.Next())
            {
                // Swaps the two ids so that FIELD_ID carries the server's id and the remote-id
                // slot carries the local id. Example: local id 7 with no remote id yet gives
                // FIELD_ID = null and remote-id slot = 7.
                MetaData data = dataSource.MapObject(cursor) as MetaData;
                int? localId = getLocalId.GetValue(data, null) as int?;
                int? remoteId = getRemoteId.Invoke(data, null) as int?;
                setRemoteId.Invoke(data, new object[] {localId});
                getLocalId.SetValue(data, remoteId, null);

                
                bool noReferenceKeyValue = false;
                foreach (PropertyColumnMapper mapper in mappers)
                {
                    if (null != mapper.ReferenceKey)
                    {
                        // A null reference is kept null; there is nothing to translate.
                        int? referenceLocalId = mapper.Property.GetValue(data, null) as int?;
                        if (null == referenceLocalId)
                        {
                            mapper.Property.SetValue(data, null, null);
                            continue;
                        }
                        // Looks up the remote id of the referenced row through the referenced
                        // type's table.
                        int? referenceRemoteId = GetReferencedRemoteId(dataSource, mapper, referenceLocalId);
                        if (null == referenceRemoteId)
                        {
                            // Dropping the row here keeps the server from receiving a reference
                            // that points at a local-only id.
                            noReferenceKeyValue = true;
                            break;
                        }
                        mapper.Property.SetValue(data, referenceRemoteId, null);
                    }
                }
                if (noReferenceKeyValue)
                {
                    continue;
                }
                
                list.Add(data);
            }

            return list;
        }

        /// <summary>
        /// The SET prefix (altered = 0, alter version and remote version each + 1) is built once
        /// and reused for every row; each row then adds its own remote id and WHERE clause. A
        /// second statement raises the row's altered time to the server timestamp, but never lowers
        /// it, by using MAX.
        /// </summary>
        private void SetDataPushed(DBDataSource dataSource, List<MetaData>
            pushedDataList, Type dataType)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("UPDATE `").Append(dataSource.TableName()).Append("` SET\n")
                .Append("`").Append(COLUMN_ALTERED).Append("` = 0").Append(",\n")
                .Append("`").Append(COLUMN_ALTER_VERSION).Append("` = `")
                    .Append(COLUMN_ALTER_VERSION).Append("` + 1").Append(",\n")
                .Append("`").Append(COLUMN_REMOTE_VERSION).Append("` = `")
                    .Append(COLUMN_REMOTE_VERSION).Append("` + 1").Append(",\n");

            MethodInfo getAlteredTime = dataType.GetMethod(METHOD_GET_ALTERED_TIME,
                BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo getRemoteId = dataType.GetMethod(METHOD_GET_REMOTE_ID,
                BindingFlags.NonPublic | BindingFlags.Instance);
            PropertyInfo localIdProperty = dataType.GetProperty(FIELD_ID);
            MethodInfo getAlterVersion = dataType.GetMethod(METHOD_GET_ALTER_VERSION,
                BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (MetaData data in pushedDataList)
            {
                long? alteredTime = getAlteredTime.Invoke(data, null) as long?;
                int? remoteId = getRemoteId.Invoke(data, null) as int?;
                int? alterVersion = getAlterVersion.Invoke(data, null) as int?;
                
                StringBuilder sbExt = new StringBuilder();
                sbExt.Append("`").Append(COLUMN_REMOTE_ID).Append("` = ")
                    .Append(localIdProperty.GetValue(data, null));
                sbExt.Append("\nWHERE\n");
                // The update applies only if the alter version still equals the value read into
                // the batch. If it differs, no row matches, and altered stays 1 so the row is
                // pushed again later.
                sbExt.Append('`').Append(FIELD_ID).Append("` = ")
                    .Append(Value2SqlUtils.Value2Sql(remoteId))
                    .Append(" AND `").Append(COLUMN_ALTER_VERSION).Append("` = ")
                    .Append(Value2SqlUtils.Value2Sql(alterVersion));

                _dbConnector.Execute(sb.ToString() + sbExt.ToString(), new DBParameter[0]);
                
                // Runs even when the first update matched nothing, and selects the row by the
                // local id held in the remote-id slot.
                StringBuilder alteredTimeSql = new StringBuilder();
                alteredTimeSql.Append("UPDATE `").Append(dataSource.TableName()).Append("` SET\n")
                    .Append("`").Append(COLUMN_ALTERED_TIME).Append("` = MAX(`")
                        .Append(COLUMN_ALTERED_TIME)
                        .Append("`,")
                        .Append(Value2SqlUtils.Value2Sql(alteredTime)).Append(")")
                    .Append("\nWHERE\n")
                    .Append("`").Append(COLUMN_LOCAL_ID).Append("` = ")
                        .Append(Value2SqlUtils.Value2Sql(remoteId));
                _dbConnector.Execute(alteredTimeSql.ToString(), new DBParameter[0]);
            }
        }

        /// <summary>
        /// Results of HandlePulledData; any other value comes straight from the connector's
        /// Execute.
        /// </summary>
        private const int ERROR = 0;
        private const int SKIP = 1;

        /// <summary>
        /// Finds the local counterpart of a pulled row: first by remote id, then among rows whose
        /// state is 0 and whose remote id is null, using every unique column. If the local row is
        /// altered and a collision handler accepts the pair, only the remote version is recorded
        /// and SKIP is returned. Otherwise the remote row is inserted, or it overwrites the local
        /// one.
        /// </summary>
        private int HandlePulledData(DBDataSource dataSource, MetaData remoteData)
        {
            MetaData localData = null;
            // FIELD_ID on pulled objects holds the server id; .Value throws if it is null.
            int remoteId = (remoteData.GetType().GetProperty(FIELD_ID).GetValue(remoteData, null) as
                int?).Value;
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT * FROM `").Append(dataSource.TableName())
                .Append("` WHERE\n")
                .Append('`').Append(COLUMN_REMOTE_ID).Append("` = ")
                .Append(Value2SqlUtils.Value2Sql(remoteId));
            IDataCursor cursor = _dbConnector.Query(sb.ToString());

            // Only the first matching row is used.
            if (cursor.Next())
            {
                localData = dataSource.MapObject(cursor) as MetaData;
            }
            cursor.Close();

            if (null == localData)
            {
                StringBuilder uniqueMatchSql = new StringBuilder();
                uniqueMatchSql.Append("SELECT * FROM `").Append(dataSource.TableName()).Append("` WHERE\n");
                PropertyColumnMapper[] mappers = dataSource.GetPropertyMappers();
                bool first = true;
                foreach (PropertyColumnMapper mapper in mappers)
                {
                    // Each unique column becomes one equality condition on the remote object's
                    // value, joined with AND.
                    if (mapper.IsUnique)
                    {
                        if (!first)
                        {
                            uniqueMatchSql.Append("\n AND ");
                        }
                        uniqueMatchSql.Append('`').Append(mapper.ColumnName).Append("` = ")
                            .Append(Value2SqlUtils.Value2Sql(mapper.Property.GetValue(remoteData,
                            null)));
                        first = false;
                    }
                }
                // With no unique columns, the first condition is the state test and no AND is
                // placed before it. In that case no local row is taken as the match.
                if (!first)
                {
                    uniqueMatchSql.Append("\n AND ");
                }
                uniqueMatchSql.Append('`').Append(COLUMN_STATE).Append("` = 0");
                uniqueMatchSql.Append("\n AND `").Append(COLUMN_REMOTE_ID).Append("` IS NULL");

                if (!first)
                {
                    cursor = _dbConnector.Query(uniqueMatchSql.ToString());
                    if (cursor.Next())
                    {
                        localData = dataSource.MapObject(cursor) as MetaData;
                    }
                    cursor.Close();
                }
            }

            bool handled = false;
            if (null != localData)
            {
                // Reads the local row's altered flag through reflection; a local row that has not
                // been altered is always overwritten by the remote data.
                bool locallyEdited = (localData.GetType().GetMethod(METHOD_GET_ALTERED,
                    BindingFlags.NonPublic | BindingFlags.Instance).Invoke(localData, null) as
                    bool?).Value;
                if (locallyEdited)
                {
                    handled = HandleCollision(remoteData, localData);
                }
                else
                {
                    handled = false;
                }
            }

            if (!handled)
            {
                if (null == localData)
                {
                    return InsertRemoteData(dataSource, remoteData);
                }
                else
                {
                    return UpdateRemoteData(dataSource, remoteData, localData);
                }
            }
            else
            {
                // The local row keeps its content, but its remote version is updated; the result
                // of that update is not used, and SKIP is returned either way.
                UpdateRemoteVersion(dataSource, remoteData, localData);
                return SKIP;
            }
        }

        /// <summary>
        /// Builds and runs one INSERT from the remote object. The server id is moved from FIELD_ID
        /// into the remote-id slot and FIELD_ID is set to null. Mappers without a Property are
        /// bookkeeping columns: altered is written as false, alter version as 1, and the remote id
        /// column as the server id. The other bookkeeping values come from their getters.
        /// </summary>
        private int InsertRemoteData(DBDataSource dataSource, MetaData remoteData)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder valuesSql = new StringBuilder();

            sb.Append("INSERT INTO `").Append(dataSource.TableName()).Append("` (");
            valuesSql.Append("VALUES(");

            int remoteId = (remoteData.GetType().GetProperty(FIELD_ID).GetValue(remoteData, null) as
               int?).Value;
            remoteData.GetType().GetMethod(METHOD_SET_REMOTE_ID, 
                BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(remoteData, new object[] {remoteId});
            remoteData.GetType().GetProperty(FIELD_ID).SetValue(remoteData, null, null);

            PropertyColumnMapper[] mappers = dataSource.GetPropertyMappers();
            bool first = true;
            {
                List<DBParameter> parms = new List<DBParameter>();
                foreach (PropertyColumnMapper mapper in mappers)
                {
                    if (!first)
                    {
                        sb.Append(',');
                        valuesSql.Append(',');
                    }
                    if (null == mapper.Property)
                    {
                        switch (mapper.ColumnName)
                        {
                            case COLUMN_REMOTE_ID:
                                sb.Append("`").Append(COLUMN_REMOTE_ID).Append("`");
                                valuesSql.Append(Value2SqlUtils.Value2Sql(remoteId));
                                break;
                            case COLUMN_CREATED_TIME:
                                sb.Append("`").Append(COLUMN_CREATED_TIME).Append("`");
                                valuesSql.Append(Value2SqlUtils.Value2Sql(mapper.GetterMethod
                                    .Invoke(remoteData, null)));
                                break;
                            case COLUMN_ALTERED_TIME:
                                sb.Append("`").Append(COLUMN_ALTERED_TIME).Append("`");
                                valuesSql.Append(Value2SqlUtils.Value2Sql(mapper.GetterMethod
                                    .Invoke(remoteData, null)));
                                break;
                            case COLUMN_ALTERED:
                                sb.Append("`").Append(COLUMN_ALTERED).Append("`");
                                valuesSql.Append(Value2SqlUtils.Value2Sql(false));
                                break;
                            case COLUMN_ALTER_VERSION:
                                sb.Append("`").Append(COLUMN_ALTER_VERSION).Append("`");
                                valuesSql.Append(Value2SqlUtils.Value2Sql(1));
                                break;
                            case COLUMN_STATE:
                                sb.Append("`").Append(COLUMN_STATE).Append("`");
                                valuesSql.Append(Value2SqlUtils.Value2Sql(mapper.GetterMethod
                                    .Invoke(remoteData, null)));
                                break;
                            case COLUMN_REMOTE_VERSION:
                                sb.Append("`").Append(COLUMN_REMOTE_VERSION).Append("`");
                                valuesSql.Append(Value2SqlUtils.Value2Sql(mapper.GetterMethod
                                    .Invoke(remoteData, null)));
                                break;
                        }
                        first = false;
                        continue;
                    }
                    // References arrive as remote ids and are stored as local ids. A referenced
                    // row missing locally throws; pulling referenced tables first by priority is
                    // what normally puts those rows in place.
                    if (null != mapper.ReferenceKey)
                    {
                        int? referencedRemoteId = mapper.Property.GetValue(remoteData, null) as int?;
                        int? referencedLocalId;
                        if (null == referencedRemoteId)
                        {
                            referencedLocalId = null;
                        }
                        else
                        {
                            referencedLocalId = GetReferencedLocalId(dataSource, mapper,
                                referencedRemoteId);
                            if (null == referencedLocalId)
                            {
                                throw new SystemException("can not find reference key for local reference id " +
                                    referencedLocalId + ", remote id = " + referencedRemoteId + ", dataType = " +
                                    remoteData.GetType().Name + ", property Name = " +
                                    mapper.Property.Name);
                            }
                        }
                        sb.Append('`').Append(mapper.ColumnName).Append('`');
                        valuesSql.Append(Value2SqlUtils.Value2Sql(referencedLocalId));
                    }
                    else
                    {
                        sb.Append('`').Append(mapper.ColumnName).Append('`');
                        object value = mapper.Property.GetValue(remoteData, null);
                        String sql = Value2SqlUtils.Value2Sql(value);
                        // A "@" result from Value2Sql means the value must be bound as a
                        // parameter. Names are numbered by position, e.g. two such values become
                        // @0 and @1.
                        if ("@" == sql)
                        {
                            String n = "@" + parms.Count();
                            valuesSql.Append(n);
                            parms.Add(new DBParameter(n, value));
                        }
                        else
                        {
                            valuesSql.Append(sql);
                        }
                    }
                    first = false;
                }
                sb.Append(")");
                valuesSql.Append(")");
                sb.Append(valuesSql);

                // The connector's return value becomes the row result; 0 is read by Pull as ERROR.
                return _dbConnector.Execute(sb.ToString(), parms.ToArray());
            }
        }

        /// <summary>
        /// Overwrites the matched local row with the remote object, using the same column rules as
        /// InsertRemoteData. FIELD_ID is set to the local id and the WHERE clause selects the local
        /// id column, so the remote server id only goes into the remote id column. Altered is reset
        /// to false and alter version to 1, discarding the local edit state.
        /// </summary>
        private int UpdateRemoteData(DBDataSource dataSource, MetaData remoteData, MetaData
            localData)
        {
            StringBuilder sb = new StringBuilder();

            int remoteId = (remoteData.GetType().GetProperty(FIELD_ID).GetValue(remoteData, null) as
               int?).Value;
            int localId = (localData.GetType().GetProperty(FIELD_ID).GetValue(localData, null) as
                int?).Value;
            remoteData.GetType().GetMethod(METHOD_SET_REMOTE_ID,
                BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(remoteData, new object[] { remoteId });
            remoteData.GetType().GetProperty(FIELD_ID).SetValue(remoteData, localId, null);

            sb.Append("UPDATE `").Append(dataSource.TableName()).Append("` SET\n");
            PropertyColumnMapper[] mappers = dataSource.GetPropertyMappers();
            bool first = true;
            {
                List<DBParameter> parms = new List<DBParameter>();
                foreach (PropertyColumnMapper mapper in mappers)
                {
                    if (!first)
                    {
                        sb.Append(",\n");
                    }
                    if (null == mapper.Property)
                    {
                        switch (mapper.ColumnName)
                        {
                            case COLUMN_REMOTE_ID:
                                sb.Append("`").Append(COLUMN_REMOTE_ID).Append("`")
                                    .Append(" = ")
                                    .Append(Value2SqlUtils.Value2Sql(remoteId));
                                break;
                            case COLUMN_CREATED_TIME:
                                sb.Append("`").Append(COLUMN_CREATED_TIME).Append("`")
                                    .Append(" = ")
                                    .Append(Value2SqlUtils.Value2Sql(mapper.GetterMethod
                                    .Invoke(remoteData, null)));
                                break;
                            case COLUMN_ALTERED_TIME:
                                sb.Append("`").Append(COLUMN_ALTERED_TIME).Append("`")
                                    .Append(" = ")
                                    .Append(Value2SqlUtils.Value2Sql(mapper.GetterMethod
                                    .Invoke(remoteData, null)));
                                break;
                            case COLUMN_ALTERED:
                                sb.Append("`").Append(COLUMN_ALTERED).Append("`")
                                    .Append(" = ")
                                    .Append(Value2SqlUtils.Value2Sql(false));
                                break;
                            case COLUMN_ALTER_VERSION:
                                sb.Append("`").Append(COLUMN_ALTER_VERSION).Append("`")
                                    .Append(" = ")
                                    .Append(Value2SqlUtils.Value2Sql(1));
                                break;
                            case COLUMN_STATE:
                                sb.Append("`").Append(COLUMN_STATE).Append("`")
                                    .Append(" = ")
                                    .Append(Value2SqlUtils.Value2Sql(mapper.GetterMethod
                                    .Invoke(remoteData, null)));
                                break;
                            case COLUMN_REMOTE_VERSION:
                                sb.Append("`").Append(COLUMN_REMOTE_VERSION).Append("`")
                                    .Append(" = ")
                                    .Append(Value2SqlUtils.Value2Sql(mapper.GetterMethod
                                    .Invoke(remoteData, null)));
                                break;
                        }
                        first = false;
                        continue;
                    }
                    if (null != mapper.ReferenceKey)
                    {
                        int? referencedRemoteId = mapper.Property.GetValue(remoteData, null) as int?;
                        int? referencedLocalId;
                        if (null == referencedRemoteId)
                        {
                            referencedLocalId = null;
                        }
                        else
                        {
                            referencedLocalId = GetReferencedLocalId(dataSource, mapper,
                                referencedRemoteId);
                            if (null == referencedLocalId)
                            {
                                throw new SystemException("can not find reference key for local reference id " +
                                    referencedLocalId + ", remote id = " + referencedRemoteId + ", dataType = " +
                                    remoteData.GetType().Name + ", property Name = " +
                                    mapper.Property.Name);
                            }
                        }
                        sb.Append('`').Append(mapper.ColumnName).Append('`')
                            .Append(" = ")
                            .Append(Value2SqlUtils.Value2Sql(referencedLocalId));
                    }
                    else
                    {
                        object value = mapper.Property.GetValue(remoteData, null);
                        String sql = Value2SqlUtils.Value2Sql(value);
                        sb.Append('`').Append(mapper.ColumnName).Append('`')
                            .Append(" = ");
                        if ("@" == sql)
                        {
                            String n = "@" + parms.Count();
                            sb.Append(n);
                            parms.Add(new DBParameter(n, value));
                        }
                        else
                        {
                            sb.Append(sql);
                        }
                    }
                    first = false;
                }

                sb.Append("\nWHERE\n").Append('`').Append(COLUMN_LOCAL_ID).Append("` = ")
                   .Append(Value2SqlUtils.Value2Sql(localId));

                return _dbConnector.Execute(sb.ToString(), parms.ToArray());
            }
        }

        /// <summary>
        /// Copies only the remote version from the pulled object onto the local row, leaving the
        /// rest of the row as it is. Returns SKIP without writing when both versions are already
        /// equal; otherwise returns the Execute result.
        /// </summary>
        private int UpdateRemoteVersion(DBDataSource dataSource, MetaData remoteData, MetaData
            localData)
        {
            Type dataType = remoteData.GetType();
            MethodInfo getRemoteVersionMethod = remoteData.GetType().GetMethod(
                    METHOD_GET_REMOTE_VERSION, BindingFlags.NonPublic | BindingFlags.Instance);

            int? remoteRemoteVersion = getRemoteVersionMethod.Invoke(remoteData, null) as int?;
            int? localRemoteVersion = getRemoteVersionMethod.Invoke(localData, null) as int?;
            int? localId = dataType.GetProperty(FIELD_ID)
                    .GetValue(localData, null) as int?;
            if (localRemoteVersion == remoteRemoteVersion)
            {
                return SKIP;
            }
            
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE `").Append(dataSource.TableName()).Append("` SET\n")
                .Append('`').Append(COLUMN_REMOTE_VERSION).Append("` = ").Append(Value2SqlUtils.Value2Sql(remoteRemoteVersion)).Append("\n")
                .Append("WHERE `id` = ").Append(Value2SqlUtils.Value2Sql(localId));
            return _dbConnector.Execute(sb.ToString(), new DBParameter[0]);
        }

        /// <summary>
        /// Turns a remote id of a referenced row into the local `id` of that row. The referenced
        /// type's source is looked up in _dataSourceTable, and an exception is thrown if it is not
        /// registered. Returns null when no local row has that remote id; the column is read as
        /// long and cast to int.
        /// </summary>
        private int? GetReferencedLocalId(DBDataSource dataSource, PropertyColumnMapper
            mapper, int? remoteId)
        {
            if (null == remoteId)
            {
                return null;
            }
            IReferenceKey key = mapper.ReferenceKey;
            DBDataSource referencedSource = _dataSourceTable[key.GetRefrencedType()] as
                DBDataSource;
            if (null == referencedSource)
            {
                throw new SystemException("can not found referenced datasource for foreign key: " +
                    mapper.ReferenceKey.GetForeignKey() + " in table " + dataSource.TableName());
            }
            
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT `id` FROM `").Append(referencedSource.TableName())
                .Append("` WHERE\n")
                .Append('`').Append(COLUMN_REMOTE_ID).Append("` = ")
                .Append(Value2SqlUtils.Value2Sql(remoteId));

            int? localId = null;
            IDataCursor cursor = _dbConnector.Query(sb.ToString());
            if (cursor.Next())
            {
                localId = (int)cursor.GetColumnValue<long>(0);
            }
            cursor.Close();

            return localId;
            
        }

        /// <summary>
        /// The reverse of GetReferencedLocalId: it reads the remote id column of the referenced row
        /// with the given local id. Returns null when that row does not exist or has not been
        /// pushed yet, which makes GetUnpushedDataList hold back the referring row.
        /// </summary>
        private int? GetReferencedRemoteId(DBDataSource dataSource, PropertyColumnMapper 
            mapper, int? localId)
        {
            if (null == localId)
            {
                return null;
            }
            IReferenceKey key = mapper.ReferenceKey;
            DBDataSource referencedSource = _dataSourceTable[key.GetRefrencedType()] as
                DBDataSource;
            if (null == referencedSource)
            {
                throw new SystemException("can not found referenced datasource for foreign key: " +
                    mapper.ReferenceKey.GetForeignKey() + " in table " + dataSource.TableName());
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT `").Append(COLUMN_REMOTE_ID).Append("` FROM `")
                .Append(referencedSource.TableName()).Append("` WHERE\n")
                .Append("`id` = ").Append(Value2SqlUtils.Value2Sql(localId));

            int? remoteIid = null;
            IDataCursor cursor = _dbConnector.Query(sb.ToString());
            if (cursor.Next())
            {
                remoteIid = cursor.GetColumnValue<int?>(0);
            }
            cursor.Close();

            return remoteIid;

        }

        /// <summary>
        /// With no handlers registered, this returns false, and the remote data overwrites the
        /// locally edited row.
        /// </summary>
        private bool HandleCollision(MetaData remoteData, MetaData localData)
        {
            foreach (ICollisionHandler handler in _collisionHandlers)
            {
                if (handler.handle(remoteData, localData))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The early return makes the list build only once in the normal case. If some table values
        /// are not DBDataSource, the counts never match and the build runs on every call; existing
        /// holders are then reused, not duplicated.
        /// </summary>
        private void InitDataSourceHolderList()
        {
            if (_dataSourceHolderList.Count == _dataSourceTable.Count)
            {
                return;
            }

            foreach (Type dataType in _dataSourceTable.Keys)
            {
                MakeDataSourceHolder(_dataSourceTable[dataType] as DBDataSource, dataType, 0);
            }

            // List.Sort is not stable, so holders of equal priority may come out in any order.
            _dataSourceHolderList.Sort(CompareDataSourceHolder);
        }

        /// <summary>
        /// Walks reference keys depth first, creating a holder the first time a type is seen and
        /// raising its priority to at least minPriority. Example: A references B and B references C
        /// gives A 0, B 1, C 2, so C, B, A is the processing order. The walk goes on through an
        /// existing holder, so raising a type's priority also pushes up the types it references.
        /// </summary>
        private void MakeDataSourceHolder(DBDataSource dataSource, Type dataType, int minPriority)
        {
            if (null == dataSource)
            {
                return;
            }
            // A type already on the current reference path is not visited again.
            if (!_typesInProgress.Add(dataType))
            {
                return;
            }
            DataSourceHolder holder = FindDataSourceHolderByDataType(dataType);
            if (null == holder)
            {
                holder = new DataSourceHolder();
                holder._dataSource = dataSource;
                holder._dataType = dataType;
                holder._priority = minPriority;
                _dataSourceHolderList.Add(holder);
            }
            holder._priority = Math.Max(holder._priority, minPriority);
            // The finally removes the type from the path even if GetReferenceKeys throws, so later
            // walks can visit it again.
            try
            {
                IReferenceKey[] refKeys = dataSource.GetReferenceKeys();
                foreach (IReferenceKey key in refKeys)
                {
                    Type refType = key.GetRefrencedType();
                    MakeDataSourceHolder(_dataSourceTable[refType] as DBDataSource,
                        refType, holder._priority + 1);
                }
            }
            finally
            {
                _typesInProgress.Remove(dataType);
            }
        }

        /// <summary>
        /// Linear search by exact Type; returns null when no holder exists yet.
        /// </summary>
        private DataSourceHolder FindDataSourceHolderByDataType(Type dataType)
        {
            foreach (DataSourceHolder holder in _dataSourceHolderList)
            {
                if (holder._dataType == dataType)
                {
                    return holder;
                }
            }

            return null;
        }

        /// <summary>
        /// Orders by descending priority, so the most deeply referenced types come first.
        /// </summary>
        private int CompareDataSourceHolder(DataSourceHolder x, DataSourceHolder y)
        {
            if (x._priority > y._priority)
            {
                return -1;
            }
            else if (x._priority < y._priority)
            {
                return 1;
            }

            return 0;
        }

        private void NotifySyncStart()
        {
            foreach (ISynchronizerListener listener in _syncListener)
            {
                listener.OnSyncStart();
            }
        }

        private void NotifySyncFinishedClean()
        {
            foreach (ISynchronizerListener listener in _syncListener)
            {
                listener.OnSyncFinishedClean();
            }
        }

        private void NotifySyncFinishedNoClean()
        {
            foreach (ISynchronizerListener listener in _syncListener)
            {
                listener.OnSyncFinishedNoClean();
            }
        }

        /// <summary>
        /// Creates the key/value table that holds sync progress and the client id; IF NOT EXISTS
        /// makes repeated construction harmless.
        /// </summary>
        private void InitConfigTable()
        {
            string sql = "CREATE TABLE IF NOT EXISTS `sync_conf` (`key` TEXT PRIMARY KEY, " +
                         "`value` TEXT, `timestamp` BIGINT)";
            try
            {
                _dbConnector.Open();
                _dbConnector.BeginTransaction(DataSync.DBConnector.IsolationLevel.REPEATABLE_READ);
                _dbConnector.Execute(sql, new DBParameter[0]);
                _dbConnector.CommitTransaction();
            }
            finally
            {
                _dbConnector.Close();
            }
        }

        /// <summary>
        /// Returns the value for a key, or null when no row exists. Column index 1 is `value`,
        /// following the column order in the CREATE statement.
        /// </summary>
        private string ReadConfig(string key)
        {
            string sql = "SELECT * FROM `sync_conf` WHERE `key` = '" + EscapeSqlText(key) + "' LIMIT 1";
            string result = null;

            try
            {
                _dbConnector.Open();
                _dbConnector.BeginTransaction(DataSync.DBConnector.IsolationLevel.REPEATABLE_READ);
                IDataCursor cursor = _dbConnector.Query(sql);

                if (cursor.Next())
                {
                    result = cursor.GetColumnValue<string>(1);
                }
                _dbConnector.CommitTransaction();
            }
            finally
            {
                _dbConnector.Close();
            }

            return result;
        }


        /// <summary>
        /// REPLACE INTO overwrites any existing row with the same primary key, so each key holds
        /// only its latest value, stamped with the write time.
        /// </summary>
        private void SaveConfig(string key, string value)
        {
            string sql = "REPLACE INTO `sync_conf` (`key`, `value`, `timestamp`) VALUES('" + EscapeSqlText(key)
                + "','" + EscapeSqlText(value) + "','" + LinuxTimeUtils.GetTimestamp(DateTime.Now) + "')";
            try
            {
                _dbConnector.Open();
                _dbConnector.BeginTransaction(DataSync.DBConnector.IsolationLevel.REPEATABLE_READ);
                _dbConnector.Execute(sql, new DBParameter[0]);
                _dbConnector.CommitTransaction();
            }
            finally
            {
                _dbConnector.Close();
            }
        }

        /// <summary>
        /// Doubles every single quote so the text stays inside one quoted SQL literal; null is
        /// returned as it is.
        /// </summary>
        private static string EscapeSqlText(string text)
        {
            return null == text ? text : text.Replace("'", "''");
        }
    }
}
