namespace BasicModule
{
    /// <summary>接口的地址URL</summary>
    public enum InterfaceUrlName
    {
        /// <summary>无名称，用于参数初始化。</summary>
        InterfaceUrlNameNone = 0,
        /// <summary>结果传入调用所需。</summary>
        InterfaceUrlNameResult = 1,
        /// <summary>取消结果调用所需。</summary>
        InterfaceUrlNameCancel = 2
    }
}
