using System;

namespace DataSync.Attribute
{
    /// <summary>
    /// 唯一属性
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public class UniqueAttribute : System.Attribute
    { 
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="propertyName">属性名</param>
        public UniqueAttribute(string propertyName)
        {
            // AllowMultiple lets a class declare several unique properties, one attribute each.
            PropertyName = propertyName;
        }
        
        /// <summary>
        /// 属性名
        /// </summary>
        public string PropertyName { get; set; }
    }
}
