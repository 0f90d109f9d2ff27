/*
 * Report output modes as bit flags that can be combined; for example, ReportTypePdf |
 * ReportTypeJpg gives 5. Several members are second names that share a value.
 */
namespace BasicModule
{
    /// <summary>查看报告的模式枚举</summary>
    [System.Flags]
    public enum ReportType
    {
        /// <summary>无方式</summary>
        ReportTypeNone = 0,
        Null = ReportTypeNone,
        /// <summary>采用PDF方式</summary>
        ReportTypePdf = 1,
        PDF = ReportTypePdf,
        /// <summary>采用Excel方式</summary>
        ReportTypeXls = 2,
        Excel = ReportTypeXls,
        /// <summary>采用图片方式</summary>
        ReportTypeJpg = 4,
        JPG = ReportTypeJpg,
        /// <summary>本地库表展示方式（写最优值表与实测值表）</summary>
        ReportTypeDbTable = 8,
        OptimumTable = ReportTypeDbTable,
        ReportTypeSet = ReportTypeDbTable,
        /// <summary>文件夹文档、PDF 文件、Word 文件输出</summary>
        DirDocFile = 16,
        /// <summary>
        /// PdfFile shares the value 1 with ReportTypePdf, so a test for either one matches both.
        /// </summary>
        PdfFile = ReportTypePdf,
        WordFile = 64
    }
}
