using System;

using DataSync.DataSource;
using DataSync.Attribute;

namespace Model{
    /// <summary>
    /// 患者记录
    /// </summary>
    [Unique("IdCard")]
    public class PatientRecord : MetaData
    {
        

        /// <summary>
        /// IdCard is the only declared unique key, so two patients with the same IdCard are treated
        /// as one record when synchronizing.
        /// </summary>
        public Int32? Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 拼音
        /// </summary>
        public string NamePy { get; set; }
        /// <summary>
        /// 姓
        /// </summary>
        public string FirstName { get; set; }
        /// <summary>
        /// 名
        /// </summary>
        public string SecordName { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string Number { get; set; }
        /// <summary>
        /// 身份证号
        /// </summary>
        public string IdCard { get; set; }
        /// <summary>
        /// 种族
        /// </summary>
        public Int32 Ethnicity { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        public Int32 Sex { get; set; }
        /// <summary>
        /// 生日日期时间戳
        /// </summary>
        public System.Int64 Birth { get; set; }
        /// <summary>
        /// 身高
        /// </summary>
        public string Height { get; set; }
        /// <summary>
        /// 体重
        /// </summary>
        public string Weight { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string Phone { get; set; }
        /// <summary>
        /// 工龄
        /// </summary>
        public Int32 WorkAge { get; set; }
        /// <summary>
        /// 地址ID
        /// </summary>
        public Int32 RegionId { get; set; }
        /// <summary>
        /// 地址类型
        /// </summary>
        public Int32 AddressType { get; set; }
        /// <summary>
        /// 职位
        /// </summary>
        public string Position { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// CreateId and UpdateId are non-nullable ints, and LocalCreateTime and LocalUpdateTime are
        /// Int64 values.
        /// </summary>
        public Int32 CreateId { get; set; }
        public Int32 UpdateId { get; set; }
        public System.Int64 LocalCreateTime { get; set; }
        public System.Int64 LocalUpdateTime { get; set; }        
        /// <summary>
        /// PatientConfirmFlag and HospitalNumberType are int codes. HospitalNumberType also appears
        /// on SheetBasicInfo.
        /// </summary>
        public Int32 PatientConfirmFlag { get; set; }
        public Int32 HospitalNumberType { get; set; }
        /// <summary>
        /// 病人来源 0本地       1第三方系统
        /// </summary>
        public Int32 Source { get; set; }
    
    }
}
