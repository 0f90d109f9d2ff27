namespace BasicModule.Client.Third.Model
{
    /// <summary>
    /// 数据同步回传数据（表t_yl_pftest_report）的描叙： 【检测报告最佳值信息】
    /// 调用接口为：uploadPftestReport 
    /// </summary>
    public class PftestReportOptimum
    {
        /// <summary>
        /// 申请单号
        /// </summary>
        public string ApplySheetId { get; set; }
        /// <summary>
        /// 检查号 
        /// </summary>
        public string InspectionSheetId { get; set; }
        /// <summary>
        /// 检查时间 
        /// </summary>
        public string InspectionSheetTime { get; set; }
        /// <summary>
        /// 就诊类型 
        /// </summary>
        public string RegType { get; set; }
        /// <summary>
        /// 就诊号 
        /// </summary>
        public string RegCode { get; set; }
        /// <summary>
        /// 病人ID 
        /// </summary>
        public string PatientId { get; set; }
        /// <summary>
        /// 病人姓名 
        /// </summary>
        public string PatientName { get; set; }
        /// <summary>
        /// 性别 
        /// </summary>
        public string Sex { get; set; }
        /// <summary>
        /// 出生日期 
        /// </summary>
        public string Birthday { get; set; }
        /// <summary>
        /// 身高
        /// </summary>
        public string Height { get; set; }
        /// <summary>
        /// 体重
        /// </summary>
        public string Weight { get; set; }
        /// <summary>
        /// 身份证号 
        /// </summary>
        public string IdCard { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 联系地址 
        /// </summary>
        public string ContactAddress { get; set; }
        /// <summary>
        /// 职业 
        /// </summary>
        public string Occupation { get; set; }
        /// <summary>
        /// 检查项目名称 
        /// </summary>
        public string InspectionItemName { get; set; }
        /// <summary>
        /// 检查项目编码 
        /// </summary>
        public string InspectionItemCode { get; set; }
        /// <summary>
        /// 用药状态（“未用药”“用药”“其他”） 
        /// </summary>
        public string MedicationStatus { get; set; }
        /// <summary>
        /// 报告编号
        /// </summary>
        public string InspectionSheetIdRef { get; set; }
        /// <summary>
        /// 报告出具时间
        /// </summary>
        public string PfReportTime { get; set; }
        /// <summary>
        /// 诊断结论
        /// </summary>
        public string DoctorOpinion { get; set; }
        /// <summary>
        /// 技师意见 
        /// </summary>
        public string TechnicianOpinion { get; set; }
        /// <summary>
        /// 报告文件的http链接 
        /// </summary>
        public string PfReportUrl { get; set; }
        /// <summary>
        /// 设备类型 
        /// </summary>
        public string DeviceType { get; set; }
        /// <summary>
        /// FVC测试质量评估 
        /// </summary>
        public string FvcQualityLevel { get; set; }
        /// <summary>
        /// FEV1测试质量评估 
        /// </summary>
        public string Fev1QualityLevel { get; set; }
        /// <summary>
        /// PEF最佳值 
        /// </summary>
        public string BestPef { get; set; }
        /// <summary>
        /// FEV1最佳值 
        /// </summary>
        public string BestFev1 { get; set; }
        /// <summary>
        /// FVC最佳值 
        /// </summary>
        public string BestFvc { get; set; }
        /// <summary>
        /// FEV1/FVC最佳值（用%表示） 
        /// </summary>
        public string BestFev1fvc { get; set; }
        /// <summary>
        /// FEF50 最佳值
        /// </summary>
        public string BestFef50 { get; set; }
        /// <summary>
        /// FEF75 最佳值
        /// </summary>
        public string BestFef75 { get; set; }
        /// <summary>
        /// FEF25 最佳值
        /// </summary>
        public string BestFef25 { get; set; }
        /// <summary>
        /// MMEF 最佳值
        /// </summary>
        public string BestMmef { get; set; }
        /// <summary>
        /// FET 最佳值
        /// </summary>
        public string BestFet { get; set; }
        /// <summary>
        /// 终末呼气量 最佳值
        /// </summary>
        public string BestVexp { get; set; }

        ///<summary>
        /// 预计值PEF 
        ///</summary>
        public string PredPef { get; set; }
        /// <summary>
        /// 预计值FEV1 
        /// </summary>
        public string PredFev1 { get; set; }
        /// <summary>
        /// 预计值FVC 
        /// </summary>
        public string PredFvc { get; set; }
        ///<summary>
        /// 预计值FEV1/FVC 
        ///</summary>
        public string PredFev1fvc { get; set; }
        ///<summary>
        /// 预计值FEF50 
        ///</summary>
        public string PredFef50 { get; set; }
        ///<summary>
        /// 预计值FEF75
        ///</summary>
        public string PredFef75 { get; set; }
        ///<summary>
        /// 预计值FEF25 
        ///</summary>
        public string PredFef25 { get; set; }
        /// <summary>
        /// 预计值MMEF 
        /// </summary>
        public string PredMmef { get; set; }
        /// <summary>
        /// 呼吸次数最佳值
        /// </summary>
        public string BestRr { get; set; }
        /// <summary>
        /// 分钟通气量/潮气量 最佳值
        /// </summary>
        public string BestMvvVt { get; set; }
        /// <summary>
        /// 最大随意通气量 最佳值
        /// </summary>
        public string BestMvv { get; set; }
        /// <summary>
        /// 肺活量的最佳值 （慢肺活量 VC）
        /// </summary>
        public string BestVc { get; set; }

        /// <summary>
        /// VC最佳值
        /// </summary>
        public string BestVcVt { get; set; }
        /// <summary>
        /// 补吸气量
        /// </summary>
        public string BestIrv { get; set; }
        /// <summary>
        /// 补呼气量
        /// </summary>
        public string BestErv { get; set; }
        /// <summary>
        /// 深吸气量
        /// </summary>
        public string BestIc { get; set; }
        ///<summary>
        /// 预计值呼吸次数 
        ///</summary>
        public string PredRr { get; set; }
        /// <summary>
        /// 预计值分钟通气量/潮气量 
        /// </summary>
        public string PredMvvVt { get; set; }
        /// <summary>
        /// 预计值最大随意通气量 
        /// </summary>
        public string PredMvv { get; set; }
        /// <summary>
        /// 预计值肺活量 RValue VC （0 ~ 485）
        /// </summary>
        public string PredVc { get; set; }

        /// <summary>
        /// 预计值VC/VT
        /// </summary>
        public string PredVcVt { get; set; }
        /// <summary>
        /// 预计值补吸气量
        /// </summary>
        public string PredIrv { get; set; }
        /// <summary>
        /// 预计值补呼气量
        /// </summary>
        public string PredErv { get; set; }
        /// <summary>
        /// 预计值深吸气量
        /// </summary>
        public string PredIc { get; set; }
        /// <summary>
        /// 状态（0已录入-1已删除）
        /// </summary>
        public string State { get; set; }
        /// <summary>
        /// 测试完成时间 
        /// </summary>
        public string CreateTime { get; set; }
        /// <summary>
        /// 更新时间 
        /// </summary>
        public string UpdateTime { get; set; }
        /// <summary>
        /// 操作员名称 
        /// </summary>
        public string DoctorName { get; set; }
    }
}
