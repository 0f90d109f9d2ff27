namespace DetectionSystem.Views.Home
{
    /// <summary>
    /// 检测项目枚举
    /// </summary>
    public enum InspectionItemEnum
    {
        /// <summary>
        /// 静态肺容量
        /// </summary>
        VC = 4,
        /// <summary>
        /// 最大自主通气量
        /// </summary>
        MVV = 8,
        /// <summary>
        /// 用力肺活量
        /// </summary>
        FVC = 16,
    }
}
