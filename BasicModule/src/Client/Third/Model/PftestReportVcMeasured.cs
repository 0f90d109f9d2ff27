namespace BasicModule.Client.Third.Model
{
    /// <summary>
    /// 数据同步回传数据（表t_yl_pftest_report）的描叙： 【检测报告测量值信息（VC和VT-FRC重复测量项 ）】
    /// 调用接口为：saveVcMeasured 
    /// </summary>
    public class PftestReportVcMeasured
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
        /// 肺活量的最佳值 （慢肺活量 VC）
        /// </summary>
        public string Vc { get; set; }

        /// <summary>
        /// VC最佳值
        /// </summary>
        public string VcVt { get; set; }
        /// <summary>
        /// 补吸气量
        /// </summary>
        public string Irv { get; set; }
        /// <summary>
        /// 补呼气量
        /// </summary>
        public string Erv { get; set; }
        /// <summary>
        /// 深吸气量
        /// </summary>
        public string Ic { get; set; }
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
