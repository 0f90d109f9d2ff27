namespace BasicModule
{
    /// <summary>接口类型枚举。</summary>
    public enum InterfaceType
    {
        /// <summary>无访问方式。</summary>
        InterfaceTypeNone = 0,
        /// <summary>WS访问方式。</summary>
        InterfaceTypeWebservice = 1,
        /// <summary>API访问方式。</summary>
        InterfaceTypeApi = 2
    }
}
