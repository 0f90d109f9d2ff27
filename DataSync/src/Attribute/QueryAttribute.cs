namespace DataSync.Attribute
{
    /// <summary>
    /// 查询属性
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method, Inherited = false)]
    public class QueryAttribute : System.Attribute{}
}
