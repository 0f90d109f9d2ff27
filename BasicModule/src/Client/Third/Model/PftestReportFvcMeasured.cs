namespace BasicModule.Client.Third.Model
{
    /// <summary>
    /// 数据同步回传数据（表t_yl_pftest_report）的描叙： 【检测报告测量值信息（单FVC测量中的终止原因、FEF50、FEF25、FEF75）】
    /// 调用接口为：saveFvcMeasured 
    /// </summary>
    public class PftestReportFvcMeasured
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
        /// 设备类型 
        /// </summary>
        public string DeviceType { get; set; }
        /// <summary>
        /// 设备序列号 
        /// </summary>
        public string DeviceSn { get; set; }
        /// <summary>
        /// 测试唯一编号(设备生成)，如果是一次检查存在多份报告，需要区分
        /// </summary>
        public string PfTestId { get; set; }
        /// <summary>
        /// 检查时间线
        /// </summary>
        public string PfTestTime { get; set; }
        /// <summary>
        /// PEF最大值
        /// </summary>
        public string Pef { get; set; }
        /// <summary>
        /// FEV1最大值 
        /// </summary>
        public string Fev1 { get; set; }
        /// <summary>
        /// FVC最大值 
        /// </summary>
        public string Fvc { get; set; }
        /// <summary>
        /// FEV1/FVC（用%表示） 
        /// </summary>
        public string Fev1fvc { get; set; }
        /// <summary>
        /// FEF50 
        /// </summary>
        public string Fef50 { get; set; }
        /// <summary>
        /// FEF75
        /// </summary>
        public string Fef75 { get; set; }
        /// <summary>
        /// FEF25 
        /// </summary>
        public string Fef25 { get; set; }
        /// <summary>
        /// MMEF 
        /// </summary>
        public string Mmef { get; set; }
        /// <summary>
        /// FET 
        /// </summary>
        public string Fet { get; set; }
        /// <summary>
        /// 终末呼气量
        /// </summary>
        public string Vexp { get; set; }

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
