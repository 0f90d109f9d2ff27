/*
 * Declares the data-access contract for RemarkUpdates, bound by the Repository attribute: a count
 * and a single lookup keyed by int ids, update and delete of the entity, and a typed read over
 * caller SQL.
 */
using DataSync.Attribute;
using DataSync.DataSource;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(RemarkUpdates))]
    public interface IRemarkUpdatesRepository
    {
        long CountByUserIdAndIsRead(int userId, int isRead);

        int UpdateRemarkUpdates(RemarkUpdates model);

        List<RemarkUpdates> GetByOriginalSql(string sql);

        string GetTableName();

        RemarkUpdates GetRemarkUpdatesByReportIdAndReportTypeAndUserId(int reportId, int reportType, int userId);

        int DeleteRemarkUpdates(RemarkUpdates model);
    }
}
