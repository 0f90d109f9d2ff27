namespace BasicModule
{
    /// <summary>接口的调用方式枚举</summary>
    public enum InterfaceMethod
    {
        /// <summary>无方式</summary>
        InterfaceMethodNone = 0,
        /// <summary>Get方式</summary>
        InterfaceMethodGet = 1,
        /// <summary>Post方式</summary>
        InterfaceMethodPost = 2
    }
}
