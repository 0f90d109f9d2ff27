using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BasicModule
{
	/// <summary>
	///Output 的摘要说明
	/// </summary>
    public class Output : Put
    {
        /// <summary>
        ///返回数据接口
        /// </summary>
        public List<Interface> InterfaceList { get; set; }

        /// <summary>
        ///数据表
        /// </summary>
        private DbTable _table;

        /// <summary>
        /// 报告保存路径
        /// </summary>
        private string _reportSavePath;
        /// <summary>
        /// Reading this property has side effects. It appends a trailing directory separator and creates
        /// every missing folder along the path, so a bad path throws here.
        /// </summary>
        public string ReportSavePath 
        {
            get
            {
                // Throws if the value was never set, because _reportSavePath is null.
                if (!_reportSavePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    _reportSavePath += Path.DirectorySeparatorChar;
                }

				// For example, "D:\r\a\" on Windows splits into "D:", "r", "a" and "". The loop then
				// checks "D:\r", "D:\r\a" and "D:\r\a\" in turn.
				string tPath = "";
				string[] aryPath = _reportSavePath.Split(Path.DirectorySeparatorChar);
				tPath += aryPath[0].ToString();

				for (int i = 1; i < aryPath.Length; i++)
				{
					tPath = tPath + Path.DirectorySeparatorChar + aryPath[i].ToString();
					if (!Directory.Exists(tPath))
						Directory.CreateDirectory(tPath);
				}

				return _reportSavePath; 
            }
            set { _reportSavePath = value; }
        }

        /// <summary>
        /// 报告类型
        /// </summary>
        public string ReportType { get; set; }

        /// <summary>
        ///数据表
        /// </summary>
        public DbTable Table
        {
            // Created lazily, so callers always get a non-null table, even when the configuration
            // omitted it.
            get 
            {
                if (_table == null)
                {
                    _table = new DbTable();
                }

                return _table; 
            }
            set { _table = value; }
        }

        /// <summary>
        /// 报告类型枚举
        /// </summary>
        public ReportType ReportTypeEnum
        {
            // ReportType is a comma-separated list such as "pdf,xls", which yields Pdf|Xls.
            // Unknown items are ignored. Items are not trimmed, so "pdf, xls" drops xls.
            get
            {
                if (string.IsNullOrEmpty(ReportType))
                {
                    return BasicModule.ReportType.ReportTypeNone;
                }

                string[] arr = ReportType.Split(new char[]{','});

                BasicModule.ReportType result = BasicModule.ReportType.ReportTypeNone;
                foreach (string item in arr)
                {
                    switch (item.ToLower())
                    {
                        case "pdf":
                            result |= BasicModule.ReportType.ReportTypePdf;
                            break;
                        case "jpg":
                            result |= BasicModule.ReportType.ReportTypeJpg;
                            break;
                        case "xls":
                            result |= BasicModule.ReportType.ReportTypeXls;
                            break;
                        case "dbtable":
                            result |= BasicModule.ReportType.ReportTypeDbTable;
                            break;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// 导出文件格式组装值
        /// </summary>
        public string ReportFilenameFormat { get; set; }
    }
}
