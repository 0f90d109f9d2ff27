/*
 * Binds one SQLite connection and one transaction to each calling thread and runs SQL on that
 * connection. The holders are static, so every connector instance shares them. Open takes the
 * write lock and binds a connection to the thread, reusing one parked on the stack or opening a
 * new one from the file path; Close releases the connection and the lock. Every SQL method fetches
 * the thread's connection through GetSqliteConnection, so it must run between Open and Close on
 * the same thread. A transaction begun here is attached by ExecuteReader and Query until
 * CommitTransaction clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using DataSync.DBConnector;
using System.Data;
using IsolationLevel = DataSync.DBConnector.IsolationLevel;
using System.Threading;
using System.Collections.Concurrent;
namespace DataSync.RealDataSource.DBConnector
{
    /// <summary>
    /// Sqlite数据库链接器
    /// </summary>
    public class SqliteDBConnector:IDBConnector
    {
        /// <summary>
        /// 线程事务
        /// </summary>
        private static CleanableThreadLocal<SQLiteTransaction> _transactionHolder =
            new CleanableThreadLocal<SQLiteTransaction>();

        /// <summary>
        /// 线程共享连接
        /// </summary>
        private static CleanableThreadLocal<SQLiteConnection> _sqliteConnectionHolder =
            new CleanableThreadLocal<SQLiteConnection>();

        /// <summary>
        /// 链接栈
        /// </summary>
        private ConcurrentStack<SQLiteConnection> _sqliteConnectionStack=
            new ConcurrentStack<SQLiteConnection>();

        /// <summary>
        /// 数据文件路径
        /// </summary>
        private string _dbFilePath = null;

        /// <summary>
        /// This is entered in every Open and exited in every Close, recursively when they nest.
        /// ReaderWriterLockSlim is thread-affine, so both calls must happen on the same thread.
        /// Only one thread at a time can hold an open connection between the two calls.
        /// </summary>
        System.Threading.ReaderWriterLockSlim _lock =
           new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbFilePath">数据文件路径</param>
        public SqliteDBConnector(string dbFilePath)
        {
            _dbFilePath = dbFilePath;
        }

        /// <summary>
        /// 打开链接
        /// </summary>
        public void Open()
        {
            // A thread that already has a connection reuses it and enters the lock once more.
            _lock.EnterWriteLock();
            if (_sqliteConnectionHolder.Value == null)
            {
                SQLiteConnection conn = null;
                // A connection parked by an earlier Close is taken before a new one is opened;
                // TryPop leaves conn null when the stack is empty.
                _sqliteConnectionStack.TryPop(out conn);
                if (conn == null)
                {
                    System.Console.WriteLine("open connection<><><><><><<><><><><>");
                    try
                    {
                        conn = new SQLiteConnection("Data Source=" + _dbFilePath + "; Version=3");
                        conn.Open();
                    }
                    catch
                    {
                        // If opening fails, the write lock taken above is released before
                        // rethrowing, so the thread does not keep the lock without a connection.
                        _lock.ExitWriteLock();
                        throw;
                    }

                    _sqliteConnectionHolder.Value = conn;
                }
                _sqliteConnectionHolder.Value = conn;
            }
        }

        /// <summary>
        /// 关闭链接
        /// </summary>
        public void Close()
        {
            SQLiteConnection conn = _sqliteConnectionHolder.Value;

            // A thread with no bound connection returns here at once.
            if (conn == null)
                return;

            try
            {
                // The Close of a nested Open only leaves the lock; the outermost one parks the
                // connection.
                if (_lock.RecursiveWriteCount > 1)
                    return;
                // When the stack is empty, the connection is parked for the next Open and unbound
                // from the thread, so the check below finds null and leaves it open. If one is
                // already parked, this block is skipped and the thread's own connection is closed
                // below.
                if (_sqliteConnectionStack.Count < 1)
                {
                    _sqliteConnectionStack.Push(conn);
                    _sqliteConnectionHolder.Remove();
                }
                // A non-null value on this reread means the connection was not parked, so it is
                // closed and unbound.
                conn = _sqliteConnectionHolder.Value;
                if (conn != null)
                {
                    conn.Close();
                    _sqliteConnectionHolder.Remove();
                }
            }
            finally
            {
                // One level of the write lock is left on every path past the null check, including
                // the nested early return.
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="sql">执行语句</param>
        /// <param name="parameters">执行参数</param>
        /// <returns>影响行数</returns>
        public int Execute(string sql, params DBParameter[] parameters)
        {
            SQLiteConnection conn = GetSqliteConnection();
            SQLiteCommand cmd = conn.CreateCommand();

            cmd.CommandText = sql;
            // Each DBParameter is bound under its Name with its Bytes value, so the SQL must use
            // the same parameter names.
            for (int i = 0; i < parameters.Length; i++)
                cmd.Parameters.AddWithValue(parameters[i].Name, parameters[i].Bytes);

            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 执行读取
        /// </summary>
        /// <param name="sql">执行语句</param>
        /// <param name="parameters">执行参数</param>
        /// <returns>数据读取接口</returns>
        public IDataCursor ExecuteReader(string sql, params DBParameter[] parameters)
        {
            SQLiteConnection conn = GetSqliteConnection();
            SQLiteCommand cmd = conn.CreateCommand();

            cmd.CommandText = sql;
            for (int i = 0; i < parameters.Length; i++)
                cmd.Parameters.AddWithValue(parameters[i].Name, parameters[i].Bytes);

            // A transaction begun on this thread is attached to the command; with none, SQLite
            // runs the statement in autocommit.
            if (_transactionHolder.Value != null)
                cmd.Transaction = _transactionHolder.Value;

            SQLiteDataReader reader = cmd.ExecuteReader();
            // The reader stays open inside the returned cursor until the caller calls the cursor's
            // Close.
            return new SqliteDataCursor(reader);
        }

        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="sql">执行语句</param>
        /// <returns>数据读取接口</returns>
        public IDataCursor Query(string sql)
        {
            SQLiteConnection conn = GetSqliteConnection();
            SQLiteCommand cmd = conn.CreateCommand();

            cmd.CommandText = sql;

            if (_transactionHolder.Value != null)
                cmd.Transaction = _transactionHolder.Value;

            SQLiteDataReader reader = cmd.ExecuteReader();
            return new SqliteDataCursor(reader);
        }

        /// <summary>
        /// 开启事务
        /// </summary>
        /// <param name="isolationLevel">事务隔离等级</param>
        public void BeginTransaction(IsolationLevel isolationLevel)
        {
            // A second Begin on a thread that already has a transaction does nothing, so the first
            // level chosen stays until commit.
            if (_transactionHolder.Value != null)
                return;

            SQLiteConnection conn = GetSqliteConnection();
            // READ_UNCOMMITTED and READ_COMMITTED both start a ReadCommitted transaction,
            // REPEATABLE_READ and SERIALIZABLE start a Serializable one, and any other value
            // starts none.
            switch (isolationLevel)
            {
                case IsolationLevel.READ_UNCOMMITTED:
                    _transactionHolder.Value = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                    break;
                case IsolationLevel.READ_COMMITTED:
                    _transactionHolder.Value = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                    break;
                case IsolationLevel.REPEATABLE_READ:
                case IsolationLevel.SERIALIZABLE:
                    _transactionHolder.Value = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);
                    break;
            }
        }

        /// <summary>
        /// 提交事务
        /// </summary>
        public void CommitTransaction()
        {
            // With no transaction this does nothing; after a commit the holder is cleared so the
            // next BeginTransaction starts a fresh one.
            if (_transactionHolder.Value != null) 
            {
                _transactionHolder.Value.Commit();
                _transactionHolder.Remove();
            }
        }

        /// <summary>
        /// 获取链接
        /// </summary>
        /// <returns>Sqlite连接 </returns>
        private SQLiteConnection GetSqliteConnection()
        {
            // Every SQL method passes through here, so calling one before Open on this thread
            // throws SystemException.
            SQLiteConnection conn = _sqliteConnectionHolder.Value;
            if (conn == null)
                throw new SystemException("sqlite connection was not open");
            return conn;
        }
    }
}
