/*
 * Flat transfer shape for one remark-update record; only Id and ReportId are nullable, so the
 * other ints read 0 when unset.
 */
namespace BasicModule.Client.Message
{
    /// <summary>
    ///Table: t_client_remark_updates 的描叙： 【交流记录版本表】
    /// </summary>
    public class RemarkUpdatesAPIModel
    {

        public int? Id{get;set;}
        public int? ReportId{get;set;}
        public int UserId{get;set;}
        public int ReportType{get;set;}
        public string SheetNumber{get;set;}
        public string RegionName{get;set;}
        public int LatestRemarkId{get;set;}
        public string LatestRemark{get;set;}
        public string CreateName{get;set;}
        /// <summary>
        /// Stored as a long rather than DateTime; IsRead and IsCanceled below are int flags, not
        /// bools.
        /// </summary>
        public long LatestRemarkTime{get;set;}
        public int IsRead{get;set;}
        public int IsCanceled{get;set;}
        public int UpdateType{get;set;}

        }
}
