namespace BasicModule
{
    /// <summary>
    ///数据源
    /// </summary>
    public class DataSource
    {
        /// <summary>
        ///数据源
        /// </summary>
        public string DbType { get; set; }

        /// <summary>
        ///URL
        /// </summary>
        public string DbHost { get; set; }

        /// <summary>
        ///数据库名称
        /// </summary>
        public string DbName { get; set; }

        /// <summary>
        ///用户名
        /// </summary>
        public string DbUser { get; set; }

        /// <summary>
        ///密码
        /// </summary>
        public string DbPassword { get; set; }

        /// <summary>
        ///db_data_source
        /// </summary>
        public string DbDataSource { get; set; }

        /// <summary>
        ///端口号
        /// </summary>
        public string DbPort { get; set; }
    }
}
