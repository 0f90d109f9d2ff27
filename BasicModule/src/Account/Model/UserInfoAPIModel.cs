namespace BasicModule.Account.Model
{
    /// <summary>
    /// 用户信息实体类
    /// </summary>
    public class UserInfoAPIModel
    {
        /// <summary>
        /// 测量员Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 测量者编号
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string PwdMd5 { get; set; }
        /// <summary>
        /// 用户ID（用于修改自己的个人信息使用）
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 名字
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 帐号名称
        /// </summary>
        public string Account { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string Organization { get; set; }
        /// <summary>
        /// 部门
        /// </summary>
        public string Department { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 电子邮箱地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 手机
        /// </summary>
        public string Phone { get; set; }
        /// <summary>
        /// 报告的页眉
        /// </summary>
        public string SubHead { get; set; }
        /// <summary>
        /// 时间戳
        /// </summary>
        public string Timestamp { get; set; }
        /// <summary>
        /// LOGO路径
        /// </summary>
        public string LogoUrl { get; set; }
        /// <summary>
        /// LOGO路径UUID
        /// </summary>
        public string LogoUUID { get; set; }
        /// <summary>
        /// 角色权限数组
        /// </summary>
        public string RoleStr { get; set; }
        /// <summary>
        /// 测试项目设置 3,2
        /// </summary>
        public string TestItemSetting { get; set; }
        /// <summary>
        /// 报告的页眉
        /// </summary>
        public string ReportTitle { get; set; }
        /// <summary>
        /// 患者信息显示设置
        /// </summary>
        public string PatientInfoSetting { get; set; }
        /// <summary>
        /// 是否数据同步
        /// </summary>
        public int IsDataSync { get; set; }
        /// <summary>
        /// 是否显示数据同步开关
        /// </summary>
        public int IsShowDataSyncSwitch { get; set; }
        /// <summary>
        /// 是否数据处理
        /// </summary>
        public int IsDataProcess { get; set; }
    }
}
