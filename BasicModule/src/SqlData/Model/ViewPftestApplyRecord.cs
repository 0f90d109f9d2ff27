/*
 * Holds one apply record with patient details, the requested test, the requesting department and
 * doctor, and status codes. Fields marked as required in the trailing notes are expected to be
 * filled. PatientAPIModel's constructor turns such a record into a patient record.
 */
using System;

namespace BasicModule.SqlData.Model
{
    public class ViewPftestApplyRecord
    {
        public string Id { get; set; }                                      //必须
        public string PatientId { get; set; }                               //必须       
        public string RegType { get; set; }  //登记类型：登记类型（机构文件无对应，假定为住院号 ）       
        public string RegCode { get; set; }                          //若登记类型为1为门诊号码，登记类型为2为住院号(有个code对应)
        public string PatientName { get; set; }                             //必须
        /// <summary>
        /// Compared as text with the localized male title when building a patient, so the stored
        /// wording decides the sex code.
        /// </summary>
        public string Sex { get; set; }                                     //必须
        public DateTime ApplyTime { get; set; }             //必须
        /// <summary>
        /// Nullable here, but building a PatientAPIModel reads Birthday.Value, so a row without a
        /// birthday cannot be converted.
        /// </summary>
        public DateTime? Birthday { get; set; }
        /// <summary>
        /// Height and Weight are kept as text. The patient constructor treats empty text as "0" and
        /// otherwise parses it as a number.
        /// </summary>
        public string Height { get; set; }
        public string Weight { get; set; }
        public string IdCard { get; set; }
        public string Mobile { get; set; }
        /// <summary>
        /// ContactAddress, Occupation and Mobile may be null; the patient model stores "" in their
        /// place.
        /// </summary>
        public string ContactAddress { get; set; }
        public string Occupation { get; set; }
        /// <summary>
        /// 检查申请单id
        /// </summary>
        public string ApplySheetId { get; set; }                            //必须  
        public string InspectionItemName { get; set; }                      //必须
        public int? InspectionItemCode { get; set; }                         //必须
        public string ApplyDeptName { get; set; }         //必须
        public string ApplyDoctorName { get; set; }       //必须
        public string ApplyDoctorPhone { get; set; }
        public string ApplyContent { get; set; }
        /// <summary>
        /// 门诊诊断及住院初步诊断
        /// </summary>
        public string ApplyReason { get; set; }
        public string AttentionItem { get; set; }
        public string DiagnosisCode { get; set; }
        public string DiagnosisName { get; set; }
        public string SmokingHistory { get; set; }
        public string MedicationHistory { get; set; }
        public string Sp02 { get; set; }

        /// <summary>
        /// 申请单状态
        /// 0.新增
        /// 1.申请状态
        /// 2.取消状态
        /// 3.修改状态
        /// 4.撤销状态 
        /// 5.预约
        /// 6.疑问状态
        /// </summary>
        public int? ApplyStatus { get; set; }
        /// <summary>
        /// 执行状态
        /// 1.未进行检查
        /// 2.检查完成
        /// </summary>
        public int? ExecuteStatus { get; set; }
        /// <summary>
        /// 检查状态
        /// </summary>
        public int ArchiveStatus { get; set; }
        /// <summary>
        /// CreateTime and UpdateTime are not nullable, unlike ApplyStatus and ExecuteStatus, so
        /// they always hold a DateTime, which is DateTime.MinValue when unset.
        /// </summary>
        public DateTime CreateTime { get; set; }
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 这个字段采用mysql触发器方式  
        /// </summary>
        public int State { get; set; }

        /// <summary>
        /// 检查申请单状态
        /// </summary>
        public int? InspectionSheetApplyStatus { get; set; }
        /// <summary>
        /// 本地唯一id
        /// </summary>
        public string LocalPatientId { get; set; }

        /// <summary>
        /// 推送结果
        /// </summary>
        public int? PushResult { get; set; }

    }
}
