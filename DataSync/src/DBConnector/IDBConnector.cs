/*
 * Declares a database connection with open and close, transactions at a chosen isolation level,
 * and SQL execution, plus a cursor that steps through query results.
 */
namespace DataSync.DBConnector {
    public interface IDBConnector {
        void Open();
        void Close();

        void BeginTransaction(IsolationLevel isolationLevel);
        void CommitTransaction();
        int Execute(string sql, params DBParameter[] blobs);
        IDataCursor ExecuteReader(string sql, params DBParameter[] blobs);

        IDataCursor Query(string sql);
    }

    public enum IsolationLevel {
        READ_UNCOMMITTED,
        READ_COMMITTED,
        REPEATABLE_READ,
        SERIALIZABLE
    }

    public interface IDataCursor {
        int Count();
        bool Next();
        void Close();

        int GetColumnOrdinal(string name);

        /// <summary>
        /// Cells can be read by column name, or by the ordinal that GetColumnOrdinal returns.
        /// </summary>
        T GetColumnValue<T>(string name);

        T GetColumnValue<T>(int ordinal);
    }
}
