using System;

namespace BasicModule.Questionnaire.Model
{
    /// <summary>
    /// 通用问卷实体类
    /// </summary>
    public class QuestionnaireAPIModel
    {
        /// <summary>
        /// 问卷ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 患者Id
        /// </summary>
        public string PatientId { get; set; }

        /// <summary>
        /// 测评时间
        /// </summary>
        public string Timestamp { get; set; }

        /// <summary>
        /// 问卷类型
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 总分
        /// </summary>
        public string Score { get; set; }

        /// <summary>
        /// 提交内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Not set by either manager.
        /// </summary>
        public int? QuestionnaireId { get; set; }


    }
}
