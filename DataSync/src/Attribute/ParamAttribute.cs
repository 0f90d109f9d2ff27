namespace DataSync.Attribute
{
    /// <summary>
    /// 参数属性: the name a repository method's parameter is matched under in the method name
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Parameter, Inherited = false, AllowMultiple = false)]
    public class ParamAttribute : System.Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">参数名</param>
        public ParamAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// 参数名
        /// </summary>
        public string Name { get; set; }
    }
}
