/*
 * Stores objects of one entity type in a SQL table through an IDBConnector, building all SQL text
 * from reflection data about that type. Init must run first: it reads the type's Unique and
 * Reference attributes, builds the ordered property-to-column mapper list, and creates the table,
 * whose name is cached on first use and includes a hash of that list. Each public operation then
 * builds SQL from the same mappers, opens the connector, asks the registered checkers inside a
 * transaction, executes, and closes the connector in a finally block. Rows are soft-deleted
 * through a state column, so the built queries, updates and deletes touch only rows whose state is
 * 0, and MapObject rebuilds objects by reading columns at the mappers' ordinals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

using DataSync.DataSource;
using DataSync.DBConnector;
using DataSync.RealDataSource.Reference;
using DataSync.Attribute;


namespace DataSync.RealDataSource
{
	/// <summary>
	/// Column names, bookkeeping method names and SQL type names all come from the inherited
	/// DBConstant constants, so the generated SQL depends on their values.
	/// </summary>
	public class DBDataSource : DBConstant, IDataSource
    {
        /// <summary>
        /// Entity type served by this instance; MapObject needs a public parameterless constructor
        /// on it, and Add, Update and Delete read and write its FIELD_ID property.
        /// </summary>
        private Type _dataType;
        private Type _repositoryType;

        /// <summary>
        /// One connector shared by every operation; each operation opens it at the start and closes
        /// it in finally, and Add closes it before handing off to Update, which opens it again.
        /// </summary>
        private IDBConnector _dbConnector;
        /// <summary>
        /// Replaced by InitTable; the field initializers only keep the getters from returning null
        /// before Init.
        /// </summary>
        private List<IUniqueKey> _uniqueKeys = new List<IUniqueKey>();
        private List<IReferenceKey> _referenceKeys = new List<IReferenceKey>();
        /// <summary>
        /// Consulted in the order they were added; the first rejection decides the result.
        /// </summary>
        private List<IDataSourceChecker> _dataSourceCheckers = new List<IDataSourceChecker>();

        /// <summary>
        /// Property mappers come first in GetProperties order, then seven bookkeeping mappers; each
        /// ColumnOrdinate equals the mapper's position and matches the column position in the
        /// CREATE TABLE built by InitTable.
        /// </summary>
        private List<PropertyColumnMapper> _propertyColumnMappers = new List<PropertyColumnMapper>();

        /// <summary>
        /// Stays null until TableName runs once; after that the name never changes for this
        /// instance.
        /// </summary>
        private string _tableName = null;

        /// <summary>
        /// Called by MapObject with each loaded id so the entity's hidden local id matches its
        /// public id property.
        /// </summary>
        private MethodInfo _localIdSetterMethod = null;

        public DBDataSource(Type dataType, IDBConnector dbConnector)
        {
            _dataType = dataType;
            _dbConnector = dbConnector;

            // Only a non-public instance method is found here; if the type declares none, this
            // stays null and MapObject's Invoke on it throws.
            _localIdSetterMethod = _dataType.GetMethod(METHOD_SET_LOCAL_ID, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Must be called before anything else, because the mappers are empty until then and
        /// TableName would cache a name hashed from an empty mapper list.
        /// </summary>
        public void Init()
        {
            InitTable();
        }

        public IUniqueKey[] GetUniqueKeys()
        {
            // Returns a copy, so callers cannot change the internal list.
            return _uniqueKeys.ToArray();
        }

        public IReferenceKey[] GetReferenceKeys()
        {
            return _referenceKeys.ToArray();
        }

        public void AddChecker(IDataSourceChecker checker)
        {
            // No duplicate check: a checker added twice is asked twice.
            this._dataSourceCheckers.Add(checker);
        }

        /// <summary>
        /// Returns the first live row matching the condition as a new entity, or null when nothing
        /// matches or a checker rejects the condition.
        /// </summary>
        public object Query(IQueryCondition condition)
        {
            StringBuilder sb = new StringBuilder();
            // A null condition becomes the literal 1, so WHERE 1 matches every row and the state
            // clause can still be joined with AND.
            string whereCondition = condition == null ? "1" : condition.ToSql();
            sb.Append("SELECT * FROM `").Append(TableName()).Append("`")
                .Append(" WHERE ").Append(whereCondition).Append('\n')
                .Append("AND").Append('`').Append(COLUMN_STATE).Append("` = 0").Append('\n')
                .Append("LIMIT 1");
            string sql = sb.ToString();
            object result = null;
            try
            {
                _dbConnector.Open();
                _dbConnector.BeginTransaction(IsolationLevel.READ_UNCOMMITTED);
                // When a checker rejects, no SQL runs but the transaction is still committed and
                // null is returned.
                if (CheckQuery(condition))
                {
                    Console.WriteLine("query: " + sql);
                    IDataCursor cursor = _dbConnector.Query(sql);
                    // LIMIT 1 allows at most one row, so only the first Next is needed.
                    if (cursor.Next())
                    {
                        result = MapObject(cursor);
                    }
                    cursor.Close();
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
        /// Same filtering as Query but collects every matching live row; the list is empty when
        /// nothing matches or a checker rejects.
        /// </summary>
        List<object> IDataSource.QueryList(IQueryCondition condition, IOrderCondition orderCondition, ILimitCondition limitCondition)
        {
            StringBuilder sb = new StringBuilder();
            string whereCondition = condition == null ? "1" : condition.ToSql();
            sb.Append("SELECT * FROM `").Append(TableName()).Append("`")
                .Append(" WHERE ").Append(whereCondition).Append('\n')
                .Append("AND").Append('`').Append(COLUMN_STATE).Append("` = 0").Append('\n');

            // The order and limit fragments are appended verbatim, in that order, after the
            // newline, so each ToSql must produce a complete clause on its own.
            if ( orderCondition != null )
            {
                sb.Append(orderCondition.ToSql());
            }

            if ( limitCondition != null )
            {
                sb.Append(limitCondition.ToSql());
            }

            string sql = sb.ToString();
            List<object> resultList = new List<object>();
            try
            {
                _dbConnector.Open();
                _dbConnector.BeginTransaction(IsolationLevel.READ_UNCOMMITTED);
                if (CheckQuery(condition))
                {
                    Console.WriteLine("query list: " + sql);
                    IDataCursor cursor = _dbConnector.Query(sql);
                    while ( cursor.Next() )
                    {
                        resultList.Add(MapObject(cursor));
                    }
                    cursor.Close();
                }
                _dbConnector.CommitTransaction();
            }
            finally
            {
                _dbConnector.Close();
            }

            return resultList;
        }

        /// <summary>
        /// Runs the caller's SQL as given, with no state filter and no checkers. Rows are mapped by
        /// ordinal, so the selected columns must follow this table's layout (as SELECT * does);
        /// each mapped object is cast to T, which throws if T does not fit the entity type.
        /// </summary>
        List<T> IDataSource.QueryByOriginalSql<T>(string selectSql)
        {
            List<T> resultList = new List<T>();
            try
            {
                _dbConnector.Open();
                _dbConnector.BeginTransaction(IsolationLevel.READ_UNCOMMITTED);
                IDataCursor cursor = _dbConnector.Query(selectSql);
                while ( cursor.Next() )
                {
                    resultList.Add((T)MapObject(cursor));
                }
                cursor.Close();

                _dbConnector.CommitTransaction();
            }
            finally
            {
                _dbConnector.Close();
            }

            return resultList;
        }

        /// <summary>
        /// Counts live rows matching the condition; returns 0 when a checker rejects it.
        /// </summary>
        public long Count(IQueryCondition condition)
        {
            StringBuilder sb = new StringBuilder();

            string whereCondition = condition == null ? "1" : condition.ToSql();
            sb.Append("SELECT COUNT(*) FROM `").Append(TableName()).Append("`")
                .Append(" WHERE ").Append(whereCondition).Append('\n')
                .Append("AND").Append('`').Append(COLUMN_STATE).Append("` = 0").Append('\n');
           
            string sql = sb.ToString();
            long count = 0;
            try
            {
                _dbConnector.Open();
                _dbConnector.BeginTransaction(IsolationLevel.READ_UNCOMMITTED);
                if (CheckQuery(condition))
                {
                    Console.WriteLine("count: " + sql);
                    IDataCursor cursor = _dbConnector.Query(sql);
                    if ( cursor.Next() )
                    {
                        // COUNT(*) is the only column, read at index 0 as long.
                        count = cursor.GetColumnValue<long>(0);
                    }
                    cursor.Close();
                }
                _dbConnector.CommitTransaction();
            }
            finally
            {
                _dbConnector.Close();
            }

            return count;
        }

        /// <summary>
        /// Runs the caller's SQL outside any transaction and without checkers, returning the first
        /// column of the first row as long, or 0 when no row comes back.
        /// </summary>
        public long Count(string selectSql)
        {
            long count = 0;
            try
            {
                _dbConnector.Open();
                IDataCursor cursor = _dbConnector.Query(selectSql);
                if (cursor.Next())
                {
                    count = cursor.GetColumnValue<long>(0);
                }
                cursor.Close();
            }
            finally
            {
                _dbConnector.Close();
            }

            return count;
        }

        /// <summary>
        /// object is new entity
        /// </summary>
        public int Add(object o)
        {
            // Inserts the object as a new row, stamps its bookkeeping values and reads the new id
            // back onto it, returning 1. If a checker rejects the add, it looks up a live row with
            // the same unique-column values and updates that row instead, returning Update's
            // count, or 0 when no such row exists.
            if ( o == null )
            {
                throw new SystemException("object can not be null");
            }

            // Clears the caller's id so the insert never carries it; the id assigned by the
            // database is written back after the insert.
            _dataType.GetProperty(FIELD_ID).SetValue(o, null, null);

            StringBuilder sb = new StringBuilder();

            sb.Append("INSERT INTO `").Append(TableName()).Append("` (");

            // Column list covers every mapper, bookkeeping ones included, in the same order as the
            // VALUES loop below, so position i in both lists refers to the same mapper.
            for (int i = 0; i < _propertyColumnMappers.Count; i++)
            {
                if ( i > 0 )
                {
                    sb.Append(',');
                }
                sb.Append('`').Append(_propertyColumnMappers.ElementAt(i).ColumnName).Append('`');
            }

            sb.Append(") VALUES(");

            List<DBParameter> dbParameters = new List<DBParameter>();


            // One timestamp serves both created and altered time, so a fresh row has them equal.
            long currentTime = LinuxTimeUtils.GetTimestamp(DateTime.Now);
            for (int i = 0; i < _propertyColumnMappers.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }

                PropertyColumnMapper mapper = _propertyColumnMappers.ElementAt(i);

                // Bookkeeping columns: each value is written both into the object through its
                // non-public setter and into the SQL, so the object matches the stored row after
                // Add.
                if ( mapper.Property == null )
                {
                    if ( COLUMN_CREATED_TIME == mapper.ColumnName )
                    {
                        mapper.SetterMethod.Invoke(o, new object[] { currentTime } );
                        sb.Append(Value2SqlUtils.Value2Sql(currentTime));
                    }
                    else if ( COLUMN_ALTERED_TIME == mapper.ColumnName )
                    {
                        mapper.SetterMethod.Invoke(o, new object[] { currentTime });
                        sb.Append(Value2SqlUtils.Value2Sql(currentTime));
                    }
                    else if (COLUMN_ALTERED == mapper.ColumnName)
                    {
                        mapper.SetterMethod.Invoke(o, new object[] { true });
                        sb.Append(Value2SqlUtils.Value2Sql(true));
                    }
                    else if (COLUMN_ALTER_VERSION == mapper.ColumnName)
                    {
                        mapper.SetterMethod.Invoke(o, new object[] { 0 });
                        sb.Append(Value2SqlUtils.Value2Sql(0));
                    }
                    else if (COLUMN_STATE == mapper.ColumnName)
                    {
                        mapper.SetterMethod.Invoke(o, new object[] {0});
                        sb.Append(Value2SqlUtils.Value2Sql(0));
                    }
                    else if (COLUMN_REMOTE_VERSION == mapper.ColumnName)
                    {
                        mapper.SetterMethod.Invoke(o, new object[] { 0 });
                        sb.Append(Value2SqlUtils.Value2Sql(0));
                    }
                    else
                    {
                        // With the mapper list from makePropertyMappers only the remote id mapper
                        // reaches this branch, so a new row starts without a remote id.
                        mapper.SetterMethod.Invoke(o, new object[] { null });
                        sb.Append(Value2SqlUtils.Value2Sql(null));
                    }
                }
                else
                {
                    object value = mapper.Property.GetValue(o, null);
                    string sqlValue = Value2SqlUtils.Value2Sql(value);
                    // Value2Sql returns "@" for values it cannot inline; those get a numbered
                    // parameter named by the running count, so the first is @0 and the second @1.
                    if ( "@" == sqlValue )
                    {
                        string name = "@" + dbParameters.Count();
                        sb.Append(name);

                        dbParameters.Add(new DBParameter(name, value));
                    }
                    else
                    {
                        sb.Append(sqlValue);
                    }
                }
            }

            int rowCount = 0;

            sb.Append(");");

            // A second statement in the same command returns SQLite's last inserted rowid; because
            // it selects FROM the table it yields one row per table row, and only the first is
            // read.
            sb.Append("SELECT LAST_INSERT_ROWID() FROM `").Append(TableName()).Append('`').Append(";");

            try
            {
                _dbConnector.Open();
                // Serializable isolation, unlike the read-uncommitted used by the other
                // operations, covers the checkers, the unique lookup and the insert together.
                _dbConnector.BeginTransaction(IsolationLevel.SERIALIZABLE);

                if ( !CheckAdd(o) )
                {
                    // The lookup runs on the connection already opened here, inside this
                    // transaction; commit and close happen before Update, because Update opens the
                    // connector itself.
                    int? id = FindIdByUnique(o);
                    _dbConnector.CommitTransaction();
                    _dbConnector.Close();
                    if ( id != null )
                    {
                        Console.WriteLine("data is exists, try update. old id is " + id);
                        // Copying the existing id onto the object makes Update's WHERE clause
                        // target that row.
                        _dataType.GetProperty(FIELD_ID).SetValue(o, id, null);
                        return Update(o);
                        
                    }
                    else
                    {
                        return 0;
                    }
                }

                Console.WriteLine("add : " + sb.ToString());

                IDataCursor cursor = _dbConnector.ExecuteReader(sb.ToString(), dbParameters.ToArray());
                if ( cursor.Next() )
                {
                    // The rowid comes back as long and is narrowed to int for the id property;
                    // rowCount stays 0 if the cursor returns nothing.
                    _dataType.GetProperty(FIELD_ID).SetValue(o, (int)cursor.GetColumnValue<long>(0), null);
                    rowCount = 1;
                }
                cursor.Close();
                _dbConnector.CommitTransaction();
            }
            finally
            {
                _dbConnector.Close();
            }

            return rowCount;
        }

        /// <summary>
        /// Writes every property column except the local id from the object, then sets the altered
        /// flag, moves the altered time forward and bumps the alter version in SQL. Returns the
        /// affected row count, which is 0 when the row is missing, soft-deleted, or a checker
        /// rejects the update.
        /// </summary>
        public int Update(object o)
        {
            if ( o == null )
            {
                throw new SystemException("object can not be null");
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE `").Append(TableName()).Append("` ")
                .Append("SET\n");

            List<DBParameter> dbParameters = new List<DBParameter>();

            for (int i = 0; i < _propertyColumnMappers.Count; i++)
            {
                PropertyColumnMapper mapper = _propertyColumnMappers.ElementAt(i);
                // Bookkeeping mappers have no property; their columns are set by the fixed
                // assignments after the loop.
                if (null == mapper.Property)
                {
                    continue;
                }

                // The key column is left unchanged because it identifies the row in the WHERE
                // clause.
                if ( COLUMN_LOCAL_ID == mapper.ColumnName )
                {
                    continue;
                }

                object value = mapper.Property.GetValue(o, null);
                string sqlValue = Value2SqlUtils.Value2Sql(value);

                sb.Append('`').Append(mapper.ColumnName).Append("` = ");
                if ( "@" == sqlValue )
                {
                    // Parameters are numbered the same way as in Add: @0, @1 and so on in column
                    // order.
                    string name = "@" + dbParameters.Count();
                    sb.Append(name);

                    dbParameters.Add(new DBParameter(name, value));
                }
                else
                {
                    sb.Append(sqlValue);
                }

                // Every loop assignment ends with a comma because the fixed assignments always
                // follow, so the SET list never ends in a stray comma.
                sb.Append(",\n");
            }

            // MAX keeps the larger of stored and current time, so a stored 2000 against a current
            // 1500 stays 2000; the version is incremented from the stored value, not from the
            // object's copy.
            sb.Append('`').Append(COLUMN_ALTERED).Append("` = ").Append(Value2SqlUtils.Value2Sql(true)).Append(",\n")
                .Append('`').Append(COLUMN_ALTERED_TIME).Append("` = MAX(`").Append(COLUMN_ALTERED_TIME).Append("`, ")
                .Append(Value2SqlUtils.Value2Sql(LinuxTimeUtils.GetTimestamp(DateTime.Now))).Append("),\n")
                .Append('`').Append(COLUMN_ALTER_VERSION).Append("` = `").Append(COLUMN_ALTER_VERSION).Append("` + 1")
                .Append("\n")
                .Append("WHERE ").Append('`').Append(COLUMN_LOCAL_ID).Append("` = ").Append(
                            Value2SqlUtils.Value2Sql(_dataType.GetProperty(FIELD_ID).GetValue(o, null)))
                            .Append(" AND ")
                        .Append('`').Append(COLUMN_STATE).Append("` = ").Append(Value2SqlUtils.Value2Sql(0));

            int rowsAffect = 0;
            try
            {
                _dbConnector.Open();
                _dbConnector.BeginTransaction(IsolationLevel.READ_UNCOMMITTED);

                // On rejection nothing is executed, the transaction is still committed, and 0 is
                // returned.
                if ( CheckUpdate(o) )
                {
                    Console.WriteLine("update : " + sb.ToString());
                    rowsAffect = _dbConnector.Execute(sb.ToString(), dbParameters.ToArray());
                }
                else
                {
                    Console.WriteLine("check foreign key failed");
                }
                _dbConnector.CommitTransaction();
            }
            finally
            {
                _dbConnector.Close();
            }

            return rowsAffect;
        }

        /// <summary>
        /// Soft delete: the row stays but its state becomes 1, with the same altered flag, version
        /// bump and altered-time rule as Update. Only live rows match, so deleting the same object
        /// twice returns 0 the second time, and Query, Count and Update skip the row afterwards.
        /// </summary>
        public int Delete(object o)
        {
            if (o == null)
            {
                throw new SystemException("object can not be null");
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE `").Append(TableName()).Append("` ").Append("SET\n")
                .Append('`').Append(COLUMN_STATE).Append("` = ").Append(Value2SqlUtils.Value2Sql(1)).Append(",\n")
                .Append('`').Append(COLUMN_ALTERED).Append("` = ").Append(Value2SqlUtils.Value2Sql(true)).Append(",\n")
                .Append('`').Append(COLUMN_ALTER_VERSION).Append("` = `").Append(COLUMN_ALTER_VERSION).Append("` + 1").Append(",\n")
                .Append('`').Append(COLUMN_ALTERED_TIME)
                        .Append("` = MAX(`").Append(COLUMN_ALTERED_TIME).Append("`,")
                        .Append(Value2SqlUtils.Value2Sql(LinuxTimeUtils.GetTimestamp(DateTime.Now))).Append(")\n");

            sb.Append("WHERE ")
                .Append('`').Append(COLUMN_LOCAL_ID).Append("` = ")
                .Append(Value2SqlUtils.Value2Sql(_dataType.GetProperty(FIELD_ID).GetValue(o, null)))
                .Append(" AND ")
                .Append('`').Append(COLUMN_STATE).Append("` = ").Append(Value2SqlUtils.Value2Sql(0));

            int affectRows = 0;
            try
            {
                _dbConnector.Open();
                _dbConnector.BeginTransaction(IsolationLevel.READ_UNCOMMITTED);
                // A rejecting checker leaves affectRows at 0.
                if (CheckDelete(o))
                {
                    Console.WriteLine("delete: " + sb.ToString());
                    affectRows = _dbConnector.Execute(sb.ToString());
                }
                _dbConnector.CommitTransaction();
            }
            finally
            {
                _dbConnector.Close();
            }

            return affectRows;
        }

        /// <summary>
        /// Name is the converted type name, an underscore, and the schema hash in lowercase hex,
        /// for example a hash of 48879 gives the suffix beef. Renaming or retyping a property, or
        /// changing a referenced type, changes the hash and therefore the table.
        /// </summary>
        public string TableName()
        {
            if ( _tableName == null )
            {
                _tableName = CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(_dataType.Name, false)
                    + "_"
                    + string.Format("{0:x}", makeTableHashCode(_dataType, _propertyColumnMappers));
            }
            return _tableName;
        }

        /// <summary>
        /// Starts the recursion with an empty list of types on the current path.
        /// </summary>
        private static int makeTableHashCode(Type dataType, List<PropertyColumnMapper> propertyColumnMappers)
        {
            return makeTableHashCode(dataType, propertyColumnMappers, new List<Type>());
        }

        /// <summary>
        /// Hashes a text made of the type name, each property's name and type name, and the hashes
        /// of referenced types. The path holds types already on the recursion chain, so cycles
        /// stop: if A references B and B references A, hashing A expands B, and B skips A.
        /// </summary>
        private static int makeTableHashCode(Type dataType, List<PropertyColumnMapper> propertyColumnMappers, List<Type> path)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(dataType.Name);
            path.Add(dataType);

            for ( int i = 0; i < propertyColumnMappers.Count(); i++ )
            {
                PropertyColumnMapper mapper = propertyColumnMappers[i];
                // Bookkeeping mappers add nothing here; they are the same for every type.
                if ( mapper.Property != null )
                {
                    sb.Append(mapper.Property.Name).Append(mapper.Property.PropertyType.Name);
                }

                

                if ( mapper.ReferenceKey != null && !path.Contains(mapper.ReferenceKey.GetRefrencedType()))
                {
                    Type referencedType = mapper.ReferenceKey.GetRefrencedType();
                    // The referenced type's mappers are built straight from its attributes, so it
                    // needs no data source of its own.
                    List<PropertyColumnMapper> propertyMappers = makePropertyMappers(referencedType);
                    sb.Append(makeTableHashCode(referencedType, propertyMappers, path));
                }
            }
            // Removing the type on the way out lets a sibling branch expand the same type again.
            path.Remove(dataType);
            // The text's hash is made non-negative before TableName formats it as hex.
            return Math.Abs(sb.ToString().GetHashCode());
        }

        public PropertyColumnMapper[] GetPropertyMappers()
        {
            // Returns a copy of the mapper list.
            return _propertyColumnMappers.ToArray();
        }
        

        /// <summary>
        /// Finds the id of a live row whose unique columns equal the object's values, or null if
        /// none. It uses the connector as the caller left it and neither opens nor closes it.
        /// </summary>
        private int? FindIdByUnique(object o)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT `id` FROM `").Append(TableName()).Append("` WHERE\n");

            PropertyColumnMapper[] mappers = GetPropertyMappers();
            bool first = true;
            foreach (PropertyColumnMapper mapper in mappers)
            {
                // With no unique columns the WHERE clause holds only the state condition, so the
                // first live row in the table matches.
                if ( !mapper.IsUnique )
                {
                    continue;
                }

                if ( !first )
                {
                    sb.Append("\nAND ");
                }

                // Unique values are inlined through Value2Sql directly; no parameters are bound
                // here.
                sb.Append('`').Append(mapper.ColumnName)
                    .Append("` = ").Append(Value2SqlUtils.Value2Sql(mapper.Property.GetValue(o, null)));
                first = false;
            }

            // AND is needed only when at least one unique clause was written.
            if ( !first )
            {
                sb.Append("\nAND ");
            }

            first = false;

            sb.Append("`").Append(COLUMN_STATE).Append("` = 0");
            sb.Append(" LIMIT 1");

            IDataCursor cursor = _dbConnector.Query(sb.ToString());
            int? id = null;
            if ( cursor.Next() )
            {
                // Narrowed from long to int as in Add.
                id = (int)cursor.GetColumnValue<long>(0);
            }
            return id;
        }

        private static List<IUniqueKey> makeUniqueKeys(Type entityType)
        {
            // Only attributes declared on the type itself count, since inherit is false; each
            // yields a key naming one property.
            IEnumerable<UniqueAttribute> uniqueAttributes = entityType.GetCustomAttributes(typeof(UniqueAttribute), false) as IEnumerable<UniqueAttribute>;
            List<IUniqueKey> keyList = new List<IUniqueKey>();
            foreach (UniqueAttribute attr in uniqueAttributes)
            {
                keyList.Add(new DBUniqueKey(attr.PropertyName));
            }
            return keyList;
        }

        private static List<IReferenceKey> makeReferenceKeys(Type entityType)
        {
            // Each Reference attribute yields a key holding the property name, the referenced type
            // and the referenced property.
            IEnumerable<ReferenceAttribute> refAttributes = entityType.GetCustomAttributes(typeof(ReferenceAttribute), false) as IEnumerable<ReferenceAttribute>;
            List<IReferenceKey> keyList = new List<IReferenceKey>();
            foreach (ReferenceAttribute attr in refAttributes)
            {
                keyList.Add(new DBReferenceKey(attr.PropertyName, attr.ReferencedType, attr.ReferencedProperty));
            }
            return keyList;
        }

        private static List<PropertyColumnMapper> makePropertyMappers(Type entityType)
        {
            // One mapper per public property in GetProperties order, then seven bookkeeping
            // mappers whose values live behind non-public methods.
            PropertyInfo[] entityPropertyInfoList = entityType.GetProperties();
            List<PropertyColumnMapper> columnMappers = new List<PropertyColumnMapper>();
            int ordinal = 0;

            List<IUniqueKey> uniqueKeys = makeUniqueKeys(entityType);
            List<IReferenceKey> referencedKeys = makeReferenceKeys(entityType);

            foreach (PropertyInfo info in entityPropertyInfoList)
            {
                PropertyColumnMapper mapper = new PropertyColumnMapper();
                mapper.Property = info;
                // Column name is the property name lowercased, so UserName becomes username.
                mapper.ColumnName = info.Name.ToLower();
                mapper.Property = info;
                // Ordinal equals list position, which InitTable's column order and MapObject's
                // reads rely on.
                mapper.ColumnOrdinate = ordinal++;
                mapper.IsUnique = false;

                foreach (IUniqueKey uniqueKey in uniqueKeys)
                {
                    // Exact, case-sensitive match between property name and key name.
                    if (mapper.Property.Name.Equals(uniqueKey.GetKey()))
                    {
                        mapper.IsUnique = true;
                        break;
                    }
                }

                foreach (IReferenceKey referenceKey in referencedKeys)
                {
                    // The first reference key naming this property wins; later ones for it are
                    // ignored.
                    if (mapper.Property.Name.Equals(referenceKey.GetKey()))
                    {
                        mapper.ReferenceKey = referenceKey;
                        break;
                    }
                }

                columnMappers.Add(mapper);
            }

            // Bookkeeping mappers have no Property; their accessors are non-public methods found
            // by name. Their order (created time, altered time, altered, alter version, remote id,
            // remote version, state) matches the columns InitTable appends, which keeps ordinals
            // aligned.
            PropertyColumnMapper idMapper = new PropertyColumnMapper();
            idMapper.ColumnOrdinate = ordinal++;
            idMapper.ColumnName = COLUMN_CREATED_TIME;
            idMapper.SetterMethod = entityType.GetMethod(METHOD_SET_CREATED_TIME, BindingFlags.Instance | BindingFlags.NonPublic);
            idMapper.GetterMethod = entityType.GetMethod(METHOD_GET_CREATED_TIME, BindingFlags.Instance | BindingFlags.NonPublic);
            columnMappers.Add(idMapper);

            idMapper = new PropertyColumnMapper();
            idMapper.ColumnOrdinate = ordinal++;
            idMapper.ColumnName = COLUMN_ALTERED_TIME;
            idMapper.SetterMethod = entityType.GetMethod(METHOD_SET_ALTERED_TIME, BindingFlags.Instance | BindingFlags.NonPublic);
            idMapper.GetterMethod = entityType.GetMethod(METHOD_GET_ALTERED_TIME, BindingFlags.Instance | BindingFlags.NonPublic);
            columnMappers.Add(idMapper);

            idMapper = new PropertyColumnMapper();
            idMapper.ColumnOrdinate = ordinal++;
            idMapper.ColumnName = COLUMN_ALTERED;
            idMapper.SetterMethod = entityType.GetMethod(METHOD_SET_ALTERED, BindingFlags.Instance | BindingFlags.NonPublic);
            idMapper.GetterMethod = entityType.GetMethod(METHOD_GET_ALTERED, BindingFlags.Instance | BindingFlags.NonPublic);
            columnMappers.Add(idMapper);

            idMapper = new PropertyColumnMapper();
            idMapper.ColumnOrdinate = ordinal++;
            idMapper.ColumnName = COLUMN_ALTER_VERSION;
            idMapper.SetterMethod = entityType.GetMethod(METHOD_SET_ALTER_VERSION, BindingFlags.Instance | BindingFlags.NonPublic);
            idMapper.GetterMethod = entityType.GetMethod(METHOD_GET_ALTER_VERSION, BindingFlags.Instance | BindingFlags.NonPublic);
            columnMappers.Add(idMapper);

            idMapper = new PropertyColumnMapper();
            idMapper.ColumnOrdinate = ordinal++;
            idMapper.ColumnName = COLUMN_REMOTE_ID;
            idMapper.SetterMethod = entityType.GetMethod(METHOD_SET_REMOTE_ID, BindingFlags.Instance | BindingFlags.NonPublic);
            idMapper.GetterMethod = entityType.GetMethod(METHOD_GET_REMOTE_ID, BindingFlags.Instance | BindingFlags.NonPublic);
            columnMappers.Add(idMapper);

            idMapper = new PropertyColumnMapper();
            idMapper.ColumnOrdinate = ordinal++;
            idMapper.ColumnName = COLUMN_REMOTE_VERSION;
            idMapper.SetterMethod = entityType.GetMethod(METHOD_SET_REMOTE_VERSION, BindingFlags.Instance | BindingFlags.NonPublic);
            idMapper.GetterMethod = entityType.GetMethod(METHOD_GET_REMOTE_VERSION, BindingFlags.Instance | BindingFlags.NonPublic);
            columnMappers.Add(idMapper);

            idMapper = new PropertyColumnMapper();
            idMapper.ColumnOrdinate = ordinal++;
            idMapper.ColumnName = COLUMN_STATE;
            idMapper.SetterMethod = entityType.GetMethod(METHOD_SET_STATE, BindingFlags.Instance | BindingFlags.NonPublic);
            idMapper.GetterMethod = entityType.GetMethod(METHOD_GET_STATE, BindingFlags.Instance | BindingFlags.NonPublic);
            columnMappers.Add(idMapper);

            return columnMappers;
        }

        /// <summary>
        /// Rebuilds keys and mappers, then runs CREATE TABLE IF NOT EXISTS, so an existing table
        /// with this name is left as is; a schema change yields a new name and thus a new table.
        /// </summary>
        private void InitTable()
        {
            StringBuilder sb = new StringBuilder();

            _uniqueKeys = makeUniqueKeys(_dataType);
            _referenceKeys = makeReferenceKeys(_dataType);
            _propertyColumnMappers = makePropertyMappers(_dataType);


            // TableName runs after the mappers are built, so the cached name hashes the real
            // column list.
            sb.Append("CREATE TABLE IF NOT EXISTS ")
                .Append('`').Append(TableName()).Append('`').Append(" (");

            PropertyInfo[] entityPropertyInfoList = _dataType.GetProperties();

            bool first = true;
            foreach (PropertyColumnMapper mapper in _propertyColumnMappers)
            {
                // A property whose lowercased name equals the local id column becomes SQLite's
                // autoincrementing integer key, which Add reads back through LAST_INSERT_ROWID.
                if (COLUMN_LOCAL_ID.Equals(mapper.ColumnName))
                {
                    if (!first)
                    {
                        sb.Append(',').Append("\n");
                    }

                    sb.Append('`').Append(mapper.ColumnName).Append('`');
                    sb.Append(' ').Append("INTEGER");
                    sb.Append(' ').Append(' ').Append("PRIMARY KEY").Append(' ').Append("AUTOINCREMENT");
                }
                else if (mapper.Property != null)
                {
                    if (!first)
                    {
                        sb.Append(',').Append("\n");
                    }

                    sb.Append('`').Append(mapper.ColumnName).Append('`');
                    sb.Append(' ').Append(GetDBType(mapper.Property.PropertyType));
                    sb.Append(' ').Append("NULL");
                }

                first = false;
            }

            // Bookkeeping columns are appended in the same order as their mappers, after all
            // property columns.
            sb.Append(",\n").Append('`').Append(COLUMN_CREATED_TIME).Append('`').Append(" ").Append(TYPE_BIGINT)
                .Append(",\n").Append('`').Append(COLUMN_ALTERED_TIME).Append('`').Append(" ").Append(TYPE_BIGINT)
                .Append(",\n").Append('`').Append(COLUMN_ALTERED).Append('`').Append(" ").Append(TYPE_BOOLEAN)
                .Append(",\n").Append('`').Append(COLUMN_ALTER_VERSION).Append('`').Append(" ").Append(TYPE_INT)
                .Append(",\n").Append('`').Append(COLUMN_REMOTE_ID).Append('`').Append(" ").Append(TYPE_INT)
                .Append(",\n").Append('`').Append(COLUMN_REMOTE_VERSION).Append('`').Append(" ").Append(TYPE_INT)
                .Append(",\n").Append('`').Append(COLUMN_STATE).Append('`').Append(" ").Append(TYPE_INT);

            sb.Append(")");
             
            try
            {
            // The CREATE statement runs without a transaction.
            _dbConnector.Open();
            _dbConnector.Execute(sb.ToString());
            }
            finally
            {
                _dbConnector.Close();
            }
        }

        /// <summary>
        /// Creates an instance through the public parameterless constructor and fills every mapper
        /// from the cursor column at its ordinal, so the cursor must expose this table's full
        /// column layout.
        /// </summary>
        public object MapObject(IDataCursor cursor)
        {
            object o = _dataType.GetConstructor(new Type[0]).Invoke(null);

            for (int i = 0; i < _propertyColumnMappers.Count; i++)
            {
                PropertyColumnMapper mapper = _propertyColumnMappers.ElementAt(i);
                // Bookkeeping values go through the non-public setters; remote id is read as
                // nullable because Add stores none for new rows.
                if ( mapper.Property == null )
                {
                    if ( COLUMN_CREATED_TIME == mapper.ColumnName )
                    {
                        mapper.SetterMethod.Invoke(o, new object[] { cursor.GetColumnValue<long>(mapper.ColumnOrdinate) });
                    }
                    else if ( COLUMN_ALTERED_TIME == mapper.ColumnName )
                    {
                        mapper.SetterMethod.Invoke(o, new object[] { cursor.GetColumnValue<long>(mapper.ColumnOrdinate) });
                    }
                    else if ( COLUMN_ALTERED == mapper.ColumnName )
                    {
                        mapper.SetterMethod.Invoke(o, new object[] { cursor.GetColumnValue<bool>(mapper.ColumnOrdinate) });
                    }
                    else if ( COLUMN_ALTER_VERSION == mapper.ColumnName )
                    {
                        mapper.SetterMethod.Invoke(o, new object[] { cursor.GetColumnValue<int>(mapper.ColumnOrdinate) });
                    }
                    else if ( COLUMN_REMOTE_ID == mapper.ColumnName )
                    {
                        mapper.SetterMethod.Invoke(o, new object[] { cursor.GetColumnValue<int?>(mapper.ColumnOrdinate) });
                    }
                    else if ( COLUMN_REMOTE_VERSION == mapper.ColumnName )
                    {
                        mapper.SetterMethod.Invoke(o, new object[] { cursor.GetColumnValue<int>(mapper.ColumnOrdinate) });
                    }
                    else if ( COLUMN_STATE == mapper.ColumnName )
                    {
                        mapper.SetterMethod.Invoke(o, new object[] { cursor.GetColumnValue<int>(mapper.ColumnOrdinate) });
                    }
                }
                else if ( FIELD_ID.Equals(mapper.Property.Name) )
                {
                    // The id is narrowed from long to int and set on both the public property and
                    // the hidden local id.
                    int id = (int)cursor.GetColumnValue<long>(mapper.ColumnOrdinate);
                    mapper.Property.SetValue(o, id, null);
                    _localIdSetterMethod.Invoke(o, new object[] { id });
                }
                else if (mapper.Property.PropertyType == typeof(int?) ||
                    mapper.Property.PropertyType == typeof(int))
                {
                    mapper.Property.SetValue(o, cursor.GetColumnValue<int?>(mapper.ColumnOrdinate), null);
                }
                else if (mapper.Property.PropertyType == typeof(long?) ||
                    mapper.Property.PropertyType == typeof(long))
                {
                    mapper.Property.SetValue(o, cursor.GetColumnValue<long?>(mapper.ColumnOrdinate), null);
                }
                else if (mapper.Property.PropertyType == typeof(short?) ||
                    mapper.Property.PropertyType == typeof(short))
                {
                    mapper.Property.SetValue(o, cursor.GetColumnValue<short?>(mapper.ColumnOrdinate), null);
                }
                else if (mapper.Property.PropertyType == typeof(bool?) ||
                    mapper.Property.PropertyType == typeof(bool))
                {
                    // Both bool and bool? properties are read as plain bool.
                    mapper.Property.SetValue(o, cursor.GetColumnValue<bool>(mapper.ColumnOrdinate), null);
                }
                else if (mapper.Property.PropertyType == typeof(string))
                {
                    mapper.Property.SetValue(o, cursor.GetColumnValue<string>(mapper.ColumnOrdinate), null);
                }
                else if (mapper.Property.PropertyType == typeof(int[]))
                {
                    mapper.Property.SetValue(o, cursor.GetColumnValue<int[]>(mapper.ColumnOrdinate), null);
                }
                else if (mapper.Property.PropertyType == typeof(uint[]))
                {
                    mapper.Property.SetValue(o, cursor.GetColumnValue<uint[]>(mapper.ColumnOrdinate), null);
                }
                else if (mapper.Property.PropertyType == typeof(short[]))
                {
                    mapper.Property.SetValue(o, cursor.GetColumnValue<short[]>(mapper.ColumnOrdinate), null);
                }
                else
                {
                    // A property of any other type is only logged and keeps the value the
                    // constructor gave it.
                    Console.WriteLine("UNKNOWN PROPERTY TYPE " + mapper.Property.Name + ", type = " + mapper.Property.PropertyType.Name);
                }
            }
            return o;
        }

        /// <summary>
        /// Maps a property type to the column type used in CREATE TABLE; nullable and plain forms
        /// share one type, listed arrays become BLOB, and anything else yields the literal unknown.
        /// </summary>
        private string GetDBType(Type type)
        {
            if (typeof(int?) == type || typeof(int) == type)
            {
                return TYPE_INT;
            }
            else if (typeof(long?) == type || typeof(long) == type)
            {
                return TYPE_BIGINT;
            }
            else if (typeof(short?) == type || typeof(short) == type)
            {
                return TYPE_TINYINT;
            }
            else if (typeof(bool?) == type || typeof(bool) == type)
            {
                return TYPE_BOOLEAN;
            }
            else if (typeof(string) == type)
            {
                return TYPE_TEXT;
            }
            else if (typeof(int[]) == type || typeof(uint[]) == type)
            {
                return "BLOB";
            }
            else if (typeof(short[]) == type || typeof(ushort[]) == type)
            {
                return "BLOB";
            }
            else if (typeof(long[]) == type || typeof(ulong[]) == type)
            {
                return "BLOB";
            }
            else if (typeof(byte[]) == type || typeof(sbyte[]) == type)
            {
                return "BLOB";
            }
            else
            {
                return "unknown";
            }
        }

        /// <summary>
        /// All checkers must accept the add; the first rejection stops the loop, and with no
        /// checkers the result is true. The three methods below follow the same rule.
        /// </summary>
        private bool CheckAdd(object o)
        {
            for (int i = 0; i < this._dataSourceCheckers.Count; i++)
            {
                if (!this._dataSourceCheckers.ElementAt(i).CheckAdd(o))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Used only by Delete; a rejection makes Delete return 0.
        /// </summary>
        private bool CheckDelete(object o)
        {
            for (int i = 0; i < this._dataSourceCheckers.Count; i++)
            {
                if (!this._dataSourceCheckers.ElementAt(i).CheckDelete(o))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Used only by Update; a rejection makes Update log and return 0.
        /// </summary>
        private bool CheckUpdate(object o)
        {
            for (int i = 0; i < this._dataSourceCheckers.Count; i++)
            {
                if (!this._dataSourceCheckers.ElementAt(i).CheckUpdate(o))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Receives the raw condition, which may be null; Query, QueryList and Count consult it,
        /// QueryByOriginalSql and Count(string) do not.
        /// </summary>
        private bool CheckQuery(IQueryCondition condition)
        {
            for (int i = 0; i < this._dataSourceCheckers.Count; i++)
            {
                if (!this._dataSourceCheckers.ElementAt(i).CheckQuery(condition))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
