/*
 * Holds the filter a client sends when searching inspection sheets: an optional begin and end
 * time, an inspection type, status and validity flags, plus a list of named sub-conditions.
 */
using System.Collections.Generic;

namespace BasicModule.Client.Investigation.Model
{
    /// <summary>
    /// 检索检查单-检索条件
    /// </summary>
    public class SearchConditionModel
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public long? BeginTime { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public long? EndTime { get; set; }
        /// <summary>
        /// 检查类型 -1表示不限 
        /// </summary>
        public int InspectionType { get; set; }

        /// <summary>
        /// Declared as a public field rather than a property; each entry adds one named
        /// sub-condition.
        /// </summary>
        public List<SearchConditionMoreModel> SearchConditionMoreList;

        public int InspectionStatus{get;set;}
        public bool LastValid{get;set;}
        public bool Effective{get;set;}
    }

    /// <summary>
    /// Each entry pairs a condition kind and its content under a name; Parallel holds the relation
    /// between them as an int code.
    /// </summary>
    public class SearchConditionMoreModel
    {
        /// <summary>
        /// 子条件名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 条件类型（DrpCondition类）
        /// </summary>
        public string Condition { get; set; }
        /// <summary>
        /// 子条件内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 同类条件关系：与或非
        /// </summary>
        public int Parallel { get; set; }
    }
}
