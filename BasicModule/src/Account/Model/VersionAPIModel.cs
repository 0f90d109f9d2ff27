namespace BasicModule.Account.Model
{
    /// <summary>
    /// 版本实体类
    /// </summary>
    public class VersionAPIModel
    {
        /// <summary>
        /// 版本更新的简介
        /// </summary>
        public string Contents { get; set; }
        /// <summary>
        /// 版本更新安装包
        /// </summary>
        public string DownloadUrl { get; set; }
        /// <summary>
        /// 是否强制版本更新
        /// </summary>
        public string IsUpgrade { get; set; }
        /// <summary>
        /// 提示更新文本
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 本地版本号
        /// </summary>
        public string CurrentVersion { get; set; }

    }
}
