namespace BasicModule
{
    /// <summary>查看报告的模式枚举</summary>
    public enum ReportType
    {
        /// <summary>无方式</summary>
        ReportTypeNone = 0,
        /// <summary>采用PDF方式</summary>
        ReportTypePdf = 1,
        /// <summary>采用Excel方式</summary>
        ReportTypeXls = 2,
        /// <summary>采用图片方式</summary>
        ReportTypeJpg = 4,
        /// <summary>本地库表展示方式</summary>
        ReportTypeDbTable = 8
    }
}
