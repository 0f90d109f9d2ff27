/*
 * Declares a table-backed object store that queries, counts, adds, updates and deletes objects,
 * with unique keys and reference keys to other types. Query, order and limit conditions each come
 * in two forms: an in-memory check (Match, Compare, StartIndex and LimitCnt) and a SQL fragment
 * (ToSql). Added checkers answer with a Boolean for each add, update, delete or query.
 */
using System;
using System.Collections.Generic;

namespace DataSync.DataSource {
    public interface IDataSource {

        IUniqueKey[] GetUniqueKeys();

        IReferenceKey[] GetReferenceKeys();

        void AddChecker(IDataSourceChecker checker);

        object Query(IQueryCondition condition);

        List<object> QueryList(IQueryCondition condition, IOrderCondition orderCondition, ILimitCondition limitCondition);

        /// <summary>
        /// Takes a full select statement instead of condition objects and maps each row to T.
        /// </summary>
        List<T> QueryByOriginalSql<T>(string selectSql);

        long Count(IQueryCondition query);
        long Count(string selectSql);

        int Add(object o);

        int Update(object o);

        int Delete(object o);

        string TableName();
    }

    public interface IOrderCondition {
        int Compare(object o1, object o2);

        string ToSql();
    }

    public interface ILimitCondition {
        int StartIndex();
        int LimitCnt();

        string ToSql();
    }
    
    public interface IDataSourceChecker {
        Boolean CheckAdd(object o);

        Boolean CheckUpdate(object o);

        Boolean CheckDelete(object o);

        Boolean CheckQuery(IQueryCondition queryCondition);
    }
    
    public interface IQueryCondition {

        bool Match(object o);

        String ToSql();
    }

    public interface IUniqueKey {

        String GetKey();
        
    }

    /// <summary>
    /// Pairs a key with a foreign key and the type it refers to.
    /// </summary>
    public interface IReferenceKey {

        String GetKey();
        
        String GetForeignKey();

        Type GetRefrencedType();
    }
}
