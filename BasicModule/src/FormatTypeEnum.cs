namespace BasicModule
{
    /// <summary>请求格式类型。</summary>
    public enum FormatTypeEnum : int
    {
        /// <summary>无样式。</summary>
        FormatTypeNone = 0,
        /// <summary>参照XSD格式。</summary>
        FormatTypeXml = 1,
    }
}
