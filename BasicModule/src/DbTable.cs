using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace BasicModule
{
	/// <summary>
	///数据表
	/// </summary>
	public class DbTable
    {
        /// <summary>
        /// 最佳值数据表
        /// </summary>
        public string PftestOptimumTable { get; set; }
        /// <summary>
        /// 最佳值数据表结构
        /// </summary>
        public List<TableStructure> PftestOptimumTableStructure { get; set; }
        /// <summary>
        /// 用力肺活量数据表
        /// </summary>
        public string PftestFvcMeasuredTable { get; set; }
        /// <summary>
        /// 用力肺活量数据表结构
        /// </summary>
        public List<TableStructure> PftestFvcMeasuredTableStructure { get; set; }
        /// <summary>
        /// 最大通气量数据表
        /// </summary>
        public string PftestMvvMeasuredTable { get; set; }
        /// <summary>
        /// 最大通气量数据表结构
        /// </summary>
        public List<TableStructure> PftestMvvMeasuredTableStructure { get; set; }
        /// <summary>
        /// 慢肺活量数据表
        /// </summary>
        public string PftestVcMeasuredTable { get; set; }
        /// <summary>
        /// 慢肺活量数据表结构
        /// </summary>
        public List<TableStructure> PftestVcMeasuredTableStructure { get; set; }
    }

    /// <summary>
    /// 表结构
    /// </summary>
    public class TableStructure
    {
        /// <summary>
        /// 数据库字段名
        /// </summary>
        public string SourceName { set; get; }
        /// <summary>
        /// 映射字段名
        /// </summary>
        public string TargetName { set; get; }
        /// <summary>
        /// 简写
        /// </summary>
        public string ReportType { set; get; }
        /// <summary>
        /// 前缀
        /// </summary>
        public string Prefix { set; get; }
        /// <summary>
        /// 字典类型
        /// </summary>
        public string DictionaryType { set; get; }
        /// <summary>
        /// 默认值
        /// </summary>
        public string Default { set; get; }
        /// <summary>
        /// 参数名
        /// </summary>
        public string Name { set; get; }
    }

    /// <summary>
    /// 字典类
    /// </summary>
    public class DictionaryItem
    {
        /// <summary>
        /// 映射类型
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 配置名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 配置内容
        /// </summary>
        public string Content { get; set; }
    }
}
