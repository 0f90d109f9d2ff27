/*
 * Checks an entity against its table before it is added or updated. No other row with state 0 may
 * share all its unique column values, and every foreign-key id it holds must exist in the
 * referenced table. Both checks read the data source's property mappers and run SELECT queries
 * through the connector, closing each cursor after counting. Referenced tables are found in the
 * shared data-source table keyed by entity type, which RepositoryContainer fills in GetRepository.
 * Deletes and queries are always allowed.
 */
using System;
using System.Text;
using System.Collections;
using DataSync.DataSource;
using System.Reflection;
using DataSync.DBConnector;

namespace DataSync.RealDataSource.Reference
{
    class DBChecker : DBConstant, IDataSourceChecker
    {
        private DBDataSource _dataSource;
        private Hashtable _dataSourceTable;
        private IDBConnector _dbConnector;

        public DBChecker(DBDataSource dataSource, Hashtable dataSourceTable, IDBConnector connector)
        {
            this._dataSource = dataSource;
            this._dataSourceTable = dataSourceTable;
            this._dbConnector = connector;
        }

        /// <summary>
        /// Returns false when a duplicate exists or a reference is missing. The unique check runs
        /// first, so a duplicate stops the check before any foreign-key query.
        /// </summary>
        public bool CheckAdd(Object o)
        {
            // check unique key
            if (this.checkUniqueKey(o))
            {
                return false;
            }

            // check foreign key
            if (!this.checkForeignKey(o))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the same rules as CheckAdd. The row being updated is excluded from the unique
        /// check through its local id.
        /// </summary>
        public bool CheckUpdate(Object o)
        {
            // check unique key
            if (this.checkUniqueKey(o))
            {
                return false;
            }

            // check foreign key
            if (!this.checkForeignKey(o))
            {
                return false;
            }

            return true;
        }

        public bool CheckDelete(Object o)
        {
            return true;
        }

        public bool CheckQuery(IQueryCondition queryCondition)
        {
            return true;
        }

        /**
         * 唯一约束检查
         */
        private bool checkUniqueKey(Object o)
        {
            StringBuilder sql = new StringBuilder();

            // A null or non-int value leaves localId null, so no row is excluded from the
            // duplicate search.
            int? localId = o.GetType().GetProperty(FIELD_ID).GetValue(o, null) as int?;

            sql.Append("SELECT `id` FROM `")
                .Append(this._dataSource.TableName())
                .Append("` WHERE\n");

            PropertyColumnMapper[] mappers = this._dataSource.GetPropertyMappers();
            bool begin = true;
            // Unique columns are joined with AND, so a row is a duplicate only if it matches all
            // of them together. For unique columns a and b with values 'x' and 2 the clause reads
            // `a` = 'x' AND `b` = 2, followed by the state test.
            foreach (PropertyColumnMapper item in mappers)
            {
                if (item.IsUnique)
                {
                    if (!begin)
                    {
                        sql.Append(" AND ");
                    }
                    sql.Append('`').Append(item.ColumnName).Append("` = ")
                        .Append(Value2SqlUtils.Value2Sql(item.Property.GetValue(o, null)))
                        .Append("\n");
                    begin = false;
                }
            }
            // With no unique columns there is nothing to compare, so no row counts as a
            // duplicate.
            if (begin)
            {
                return false;
            }
            // begin is false at this point, so the state condition is always joined with AND, and
            // only rows whose state column is 0 are compared.
            if (!begin)
            {
                sql.Append(" AND ");
            }
            sql.Append('`').Append(COLUMN_STATE).Append("` = 0");

            // Excluding the object's own local id keeps an update from colliding with its own
            // stored row.
            if (localId != null)
            {
                sql.Append("\nAND `").Append(COLUMN_LOCAL_ID).Append("` != ").Append(Value2SqlUtils.Value2Sql(localId));
            }

            IDataCursor cursor = this._dbConnector.Query(sql.ToString());
            Console.WriteLine("check unique key: " + sql.ToString() + "\r\nresponse:" + cursor.Count());
            // Any returned row means a duplicate, and true here makes CheckAdd and CheckUpdate
            // reject the object.
            bool response = (cursor.Count() != 0);
            cursor.Close();

            return response;
        }

        /**
         * 外键约束检查
         */
        private bool checkForeignKey(Object o)
        {
            PropertyColumnMapper[] mappers = this._dataSource.GetPropertyMappers();
            foreach (PropertyColumnMapper item in mappers)
            {
                if (item.ReferenceKey != null)
                {
                    // Only int values are checked; a null or non-int reference is skipped and
                    // counts as valid.
                    int? id = item.Property.GetValue(o, null) as int?;
                    if (id != null)
                    {
                        IReferenceKey referenceKey = item.ReferenceKey;
                        // The referenced type must already be registered, which
                        // RepositoryContainer does when that repository is first requested;
                        // otherwise this throws.
                        DBDataSource referencedDataSource = this._dataSourceTable[ referenceKey.GetRefrencedType()] as DBDataSource;
                        if (referencedDataSource == null)
                        {
                            throw new SystemException("can not found referenced datasource for foreign key: " 
                                + item.ReferenceKey.GetForeignKey() + " in table " + this._dataSource.TableName());
                        }

                        StringBuilder sql = new StringBuilder();
                        sql.Append("SELECT `id` FROM `")
                            .Append(referencedDataSource.TableName())
                            .Append("` WHERE `id` = ")
                            .Append(Value2SqlUtils.Value2Sql(id));
                        IDataCursor cursor = this._dbConnector.Query(sql.ToString());
                        Console.WriteLine("check foreign key: " + sql.ToString() + "\r\nresponse:" + cursor.Count());
                        bool found = (cursor.Count() != 0);
                        cursor.Close();
                        // The first missing referenced id fails the whole check, and later
                        // references are not queried.
                        if (!found)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
