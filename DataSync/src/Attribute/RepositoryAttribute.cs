using System;

namespace DataSync.Attribute
{
    /// <summary>
    /// 仓库属性
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    public class RepositoryAttribute : System.Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="type">实体类型</param>
        public RepositoryAttribute(Type type)
        {
            // Only one repository attribute is allowed per interface, and it is not inherited, so
            // each interface names its own entity type.
            DataType = type;
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        public Type DataType { get; set; }
    }
}
