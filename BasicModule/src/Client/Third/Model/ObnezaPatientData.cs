using System;

namespace BasicModule.Client.Third.Model
{
    /// <summary>
    /// 数据同步回传数据（表t_yl_patient）的描叙： 【病人信息】
    /// 调用接口为：patientRegister
    /// </summary>
    public class ObnezaPatientData
    {
        /// <summary>
        /// ID
        /// </summary>
        public String PatientId { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// 性别 ：1：男，2：女
        /// </summary>
        public int SexId { get; set; }
        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime Birthday { get; set; }
        /// <summary>
        /// 申请科室名称
        /// </summary>
        public String ApplyDeptName { get; set; }
        /// <summary>
        /// 身份证号
        /// </summary>
        public String IdCard { get; set; }
        /// <summary>
        /// 民族
        /// </summary>
        public String Nation { get; set; }
        /// <summary>
        /// 职业
        /// </summary>
        public String Occupation { get; set; }
        /// <summary>
        /// 联系地址
        /// </summary>
        public String Address { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public String Phone { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public String Note { get; set; }
        /// <summary>
        /// 身高
        /// </summary>
        public String Height { get; set; }
        /// <summary>
        /// 体重
        /// </summary>
        public String Weight { get; set; }
        /// <summary>
        /// “病人注意事项” 该事项是结果单次或全部病人的疾病或过敏标识。多项内容之间用“/”号隔开
        /// </summary>
        public String Attention { get; set; }
        /// <summary>
        /// 申请医生姓名
        /// </summary>
        public string ApplyDoctorName { get; set; }
        /// <summary>
        /// 申请时间
        /// </summary>
        public System.DateTime? ApplyDateTime { get; set; }
        /// <summary>
        /// 住院号
        /// </summary>
        public String InpNo { get; set; }
        /// <summary>
        /// 年龄
        /// </summary>
        public String Age { get; set; }
        /// <summary>
        /// 吸烟年数
        /// </summary>
        public String SmokingYear { get;set;}
        /// <summary>
        /// 日吸支数
        /// </summary>
        public String SmokingNumDay { get;set;}
        /// <summary>
        /// 戒烟年数
        /// </summary>
        public String QuitSmokingYear { get;set;}
        /// <summary>
        /// 唯一ID
        /// </summary>
        public String PatUniqueId { get;set;}
        /// <summary>
        /// 状态
        /// </summary>
        public int State { get; set; }
        /// <summary>
        /// 肺功病人表中的病人主键
        /// </summary>
        public int? MyPatientId { get; set; }
    }
}
