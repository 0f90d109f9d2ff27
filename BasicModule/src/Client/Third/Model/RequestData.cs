using System;
using System.Collections.Generic;

namespace BasicModule.Client.Third.Model
{
    /// <summary>
    /// POST 数据包里的数据描述
    /// </summary>
    public class RequestData
    {
        /// <summary>
        /// 检查单的基本信息
        /// </summary>
        public class InspectionSheetInfo
        {
            /// <summary>
            /// 申请单号
            /// </summary>
            public String ApplySheetId { get; set; }
            /// <summary>
            /// 检查号 
            /// </summary>
            public String InspectionSheetId { get; set; }
            /// <summary>
            /// 检查时间 
            /// </summary>
            public String InspectionSheetTime { get; set; }
            /// <summary>
            /// 就诊类型 
            /// </summary>
            public String RegType { get; set; }
            /// <summary>
            /// 就诊号 
            /// </summary>
            public String RegCode { get; set; }
            /// <summary>
            /// 病人ID 
            /// </summary>
            public String PatientId { get; set; }
            /// <summary>
            /// 病人姓名 
            /// </summary>
            public String PatientName { get; set; }
            /// <summary>
            /// 性别 
            /// </summary>
            public String Sex { get; set; }
            /// <summary>
            /// 出生日期 
            /// </summary>
            public String Birthday { get; set; }
            /// <summary>
            /// 身高
            /// </summary>
            public String Height { get; set; }
            /// <summary>
            /// 体重
            /// </summary>
            public String Weight { get; set; }
            /// <summary>
            /// 身份证号 
            /// </summary>
            public String IdCard { get; set; }
            /// <summary>
            /// 手机号
            /// </summary>
            public String Mobile { get; set; }
            /// <summary>
            /// 联系地址 
            /// </summary>
            public String ContactAddress { get; set; }
            /// <summary>
            /// 职业 
            /// </summary>
            public String Occupation { get; set; }
            /// <summary>
            /// 检查项目名称 
            /// </summary>
            public String InspectionItemName { get; set; }
            /// <summary>
            /// 检查项目编码 
            /// </summary>
            public String InspectionItemCode { get; set; }
            /// <summary>
            /// 报告编号
            /// </summary>
            public String InspectionSheetIdRef { get; set; }
            /// <summary>
            /// 报告出具时间 
            /// </summary>
            public String PfReportTime { get; set; }
            /// <summary>
            /// 包含的文件名，格式PNG,PDF,JPG
            /// </summary>
            public String PfReportFileName { get; set; }
        }

        /// <summary>
        /// 检查项目数据，一次检查可能会有多个不同的检查项目（比如检查的是混合通气功能）
        /// </summary>
        public class InspectionItem
        {
            /// <summary>
            /// 检查项目名称
            /// </summary>
            public String ItemName { get; set; }
            /// <summary>
            /// 病人检查时服药状态(0:未知,1:已服药,2:未服药)
            /// </summary>
            public int MedicationStatus { get; set; }

            /// <summary>
            /// 检查项目质量评估(FVC,FEV1...)
            /// </summary>
            public List<QualityLevel> QualityLevelList { get; set; }
            /// <summary>
            /// 检查项目最终检查值
            /// </summary>
            public List<Detected> DetectedList { get; set; }
        }

        /// <summary>
        /// 测试质量评估
        /// </summary>
        public class QualityLevel
        {
            /// <summary>
            /// FVC，FEV1...
            /// </summary>
            public String Name { get; set; }
            /// <summary>
            /// 测试质量等级(A/B/C/D/E/F/M)
            /// </summary>
            public String Level { get; set; }
        }

        /// <summary>
        /// 检查项目最终检查值
        /// </summary>
        public class Detected
        {
            /// <summary>
            /// 检查检测参数名称(FVC,FEV1...)
            /// </summary>
            public String Parameter { get; set; }
            /// <summary>
            /// 单位：ml,L,rpm 等
            /// </summary>
            public String Unit { get; set; }
            /// <summary>
            /// 预计值
            /// </summary>
            public String PreValue { get; set; }
            /// <summary>
            /// 预计值比
            /// </summary>
            public String Lln { get; set; }
            /// <summary>
            /// 最佳值
            /// </summary>
            public String BestValue { get; set; }
            /// <summary>
            /// 最佳值比
            /// </summary>
            public String BestPre { get; set; }
            /// <summary>
            /// 第1次测试值
            /// </summary>
            public String Test1Value { get; set; }
            /// <summary>
            /// 第2次测试值
            /// </summary>
            public String Test2Value { get; set; }
            /// <summary>
            /// 第3次测试值
            /// </summary>
            public String Test3Value { get; set; }
        }

    }
}
