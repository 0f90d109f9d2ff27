/*
 * Acts as the static, process-wide entry point that configures storage and synchronization once
 * and hands out repository proxies per interface type. SetConfigAdapter must run first, because it
 * creates the database connector, the synchronizer and the schedule thread that the other members
 * use. GetRepository builds one DBDataSource per interface, wraps it in a RepositoryProxy and
 * records it in two synchronized tables. The synchronizer and every DBChecker share one of those
 * tables to find data sources by entity type. The schedule thread runs the synchronizer
 * periodically while Enable is true.
 */
using System;
using System.Linq;
using System.Collections;
using System.Runtime.Remoting;
using DataSync.RealDataSource;
using DataSync.DataSource;
using System.Runtime.Remoting.Proxies;
using DataSync.RealDataSource.QueryCondition;
using DataSync.Synchronizer;
using DataSync.Attribute;
using DataSync.Schedule;
using DataSync.Config;
using DataSync.DBConnector;
using DataSync.RealDataSource.DBSynchronizer;
using DataSync.RealDataSource.WebDataServer;
using DataSync.RealDataSource.DBConnector;

namespace DataSync.Repository
{
    public class RepositoryContainer
    {
        /// <summary>
        /// Replaced by the configured path in SetConfigAdapter before any connector is built.
        /// </summary>
        private static String _dbFilePath = @"E:\test.sqlite";

        /// <summary>
        /// Keyed by repository interface type; the values are the transparent proxies handed out.
        /// </summary>
        private static Hashtable _repositoryTable = Hashtable.Synchronized( new Hashtable());

        /// <summary>
        /// Keyed by entity data type. The same instance goes to the synchronizer and to each
        /// DBChecker, so both see repositories registered later.
        /// </summary>
        private static Hashtable _dataSourceTable = Hashtable.Synchronized(new Hashtable());

        private static IDBConnector _dbConnector;

        private static ISynchronizer _dataSynchronizer;

        private static IDataServer _dataServer;

        private static ScheduleThread _scheduleThread;

        private static IDataSyncConfigAdapter _configAdapter = null;

        private static bool _enabled = true;

        public static void SetConfigAdapter(IDataSyncConfigAdapter configAdapter)
        {
            // A second call throws, so the connector, synchronizer and schedule thread are created
            // only once.
            if (_configAdapter != null)
            {
                throw new SystemException("Method SetConfigAdapter can only be invoke one time");
            }

            _configAdapter = configAdapter;

            _dbFilePath = _configAdapter.ConfigDataFilePath();
            _dbConnector = new SqliteDBConnector(_dbFilePath);

            _dataServer = _configAdapter.ConfigDataServer();
            // The synchronizer gets the live data-source table, so data sources registered at any
            // later point are visible to it.
            _dataSynchronizer = new SqliteSynchronizer(_dataSourceTable, _dbConnector, _dataServer);
            _dataSynchronizer.AddCollisionHandler(new TimestampCollisionHandler());
            ISynchronizerListener syncListener = _configAdapter.ConfigSyncListener();
            if (syncListener != null)
            {
                _dataSynchronizer.AddSyncListener(syncListener);
            }

            // Runs after the connector and synchronizer exist, so any repository requested from
            // within it finds them ready.
            _configAdapter.ConfigRepositories();

            long period;
            long interval;
            _configAdapter.ConfigSyncSchedule(out period, out interval);
            _scheduleThread = new ScheduleThread(period, interval, new DataSynchronizeRunnable());

            // Started only after all the set-up above, so scheduled runs use the complete
            // configuration.
            _scheduleThread.Start();
        }

        public static bool Enable
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }

        public static void SyncNow()
        {
            // Requires SetConfigAdapter to have run, since before that the schedule thread is
            // null.
            _scheduleThread.RunNow();
        }

        public static bool IsClean()
        {
            return _dataSynchronizer.IsClean();
        }

        public static T GetRepository<T>()
        {
            Type type = typeof(T);

            // 如果已经生成则直接使用
            if (_repositoryTable.Contains(type))
            {
                return (T)_repositoryTable[type];
            }

            // 生成一个DataSource
            object[] attibutes = type.GetCustomAttributes(typeof(RepositoryAttribute), false);

            // The interface must carry RepositoryAttribute, whose DataType names the entity class
            // that the data source maps to a table.
            if (attibutes == null || attibutes.Count() == 0)
            {
                throw new Exception("can not found data type");
            }

            RepositoryAttribute attribute = attibutes[0] as RepositoryAttribute;
            // Uses the connector created by SetConfigAdapter, so repositories must be requested
            // after configuration.
            DBDataSource dataSource = new DBDataSource(attribute.DataType, _dbConnector);

            // 生成代理对象
            T transparentProxy = (T)(new RepositoryProxy<T>(dataSource).GetTransparentProxy());
            
            // 为datasource设置checker
            dataSource.AddChecker(new DataSync.RealDataSource.Reference.DBChecker(dataSource, _dataSourceTable, _dbConnector));
            
            // 初始化datasource
            dataSource.Init();

            // 放入hashtable
            _repositoryTable.Add(type, transparentProxy);
            // Registering by entity type lets DBChecker resolve foreign keys to this table.
            // Hashtable.Add throws if the type is already present.
            _dataSourceTable.Add(attribute.DataType, dataSource);
            return transparentProxy;
        }

        private class DataSynchronizeRunnable : IScheduleRunnable
        {
            public void Run()
            {
                // Checked on every scheduled run, so clearing Enable pauses synchronization
                // without stopping the thread.
                if (RepositoryContainer._enabled )
                {
                    RepositoryContainer._dataSynchronizer.Run();
                }
            }
        }
    }
}
