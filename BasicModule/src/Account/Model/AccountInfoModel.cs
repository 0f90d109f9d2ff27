using Newtonsoft.Json;
using System.Text;

namespace BasicModule.Account.Model
{
    /// <summary>
    /// 用户信息实体类
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class AccountInfoModel
    {
        /// <summary>
        /// 名称1，导出报告中只第1个单词
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// 名称2
        /// </summary>
        public string SecondName { get; set; }

        //姓名=名称2 + 名称1，导出报告中只显示名称1
        [JsonIgnore]
        public string Name { get { return this.SecondName + " " + this.FirstName; } }

        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// 单位名称,只显示第1段
        /// </summary>
        public string Organization { get; set; }

        /// <summary>
        /// 报告标题
        /// </summary>
        [JsonIgnore]
        public string SubHead {
            // Read from global settings on every get rather than stored, and JsonIgnore keeps it
            // out of the serialized account info.
            get
            {
                return GlobalAttributes.GetString("workLedgerFormFvcReportTitle");
            }
        }
    }
}
