using System;

namespace DataSync.Attribute
{
    /// <summary>
    /// 参照属性
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public class ReferenceAttribute : System.Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReferenceAttribute()
        {
            // Defaults to "id", the local id column name in DBConstant. A reference without an
            // explicit target points at the row id.
            ReferencedProperty = "id";
        }

        /// <summary>
        /// 属性名
        /// </summary>
        public string PropertyName { get; set; }
        
        /// <summary>
        /// 参照类型
        /// </summary>
        public Type ReferencedType { get; set; }
        
        /// <summary>
        /// 参照属性
        /// </summary>
        public string ReferencedProperty { get; set; }
    }
}
