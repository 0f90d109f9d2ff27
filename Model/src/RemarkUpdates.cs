/*
 * Tracks the latest remark on a report for a user, with UserId, ReportId and ReportType named in
 * Unique attributes. ReportId is nullable, while UserId and ReportType are not.
 */
using System;
using DataSync.DataSource;
using DataSync.Attribute;

namespace Model
{
    [Unique("UserId")]
    [Unique("ReportId")]
    [Unique("ReportType")]
    public class RemarkUpdates : MetaData
    {
        public Int32? Id { get; set; }
        public Int32? ReportId { get; set; }
        public Int32 UserId { get; set; }
        public Int32 ReportType { get; set; }
        public string SheetNumber { get; set; }
        public string RegionName { get; set; }
        public Int32 LatestRemarkId { get; set; }
        public string LatestRemark { get; set; }
        public string CreateName { get; set; }
        public System.Int64 LatestRemarkTime { get; set; }
        /// <summary>
        /// IsRead, IsCanceled and UpdateType are ints that read as zero when never set.
        /// </summary>
        public Int32 IsRead { get; set; }
        public Int32 IsCanceled { get; set; }
        public Int32 UpdateType { get; set; }
    }
}
