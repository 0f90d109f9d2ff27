/*
 * Holds one inspection sheet as an API model: patient and sheet fields at the top level, a nested
 * SheetBasicInfoAPIModel, a predicted-value record and a list of inspection items, each with FVC,
 * MVV and VC result objects and record lists. Beyond plain properties, the sheet turns its
 * Ethnicity code into localised text through GlobalAttributes.GetString, makes shallow copies and
 * orders itself by InspectionTime with the newest first. SheetBasicInfoAPIModel can be filled from
 * a ViewPftestApplyRecord, and its NumberType setter keeps the NumberType text and the
 * HospitalNumberType code in step. Two further nested classes carry report template settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BasicModule.SqlData.Model;

namespace BasicModule.Investigation.Model
{
    /// <summary>
    /// 调查记录单API模型
    /// </summary>
    public class InspectionSheetAPIModel :  ICloneable, IComparable
    {
        /// <summary>
        /// 用药前、用药后
        /// </summary>
        public enum MedicationType
        {
            /// <summary>
            /// The values are fixed at 0 and 1, so the enum can be cast to and from the int
            /// MedicationState of an inspection item.
            /// </summary>
            Before = 0,
            After = 1
        }

        public string Id { get; set; }
        public string PatientId { get; set; }
        public string IdCard { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        /// <summary>
        /// Only InspectionTime, not this field, decides the order that CompareTo gives.
        /// </summary>
        public string ReportTime { get; set; }
        public string TestItem { get; set; }
        public string Sex { get; set; }
        public string Age { get; set; }
        public string Birth { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public int WorkAge { get; set; }
        public int AddressType { get; set; }
        public string DiseaseSymptom { get; set; }
        public string CopdHistory { get; set; }
        public string DiagnosticInfo { get; set; }
        public string MedicineRecord { get; set; }
        public string Nation { get; set; }
        public string Temperature { get; set; }
        public string Atmos { get; set; }
        public int? ApplyStatus { get; set; }
        public string BodySign { get; set; }
        public string RecentSymptom { get; set; }
        public string PersonalIllness { get; set; }
        public string FamilyIllness { get; set; }
        public string DangerFactors { get; set; }
        public string Position { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string Result { get; set; }
        public string Remark { get; set; }
        public string DoctorName { get; set; }
        public string OperatorName { get; set; }
        public string Institution { get; set; }
        /// <summary>
        /// List&lt;InspectionSheetAPIModel&gt;.Sort goes through CompareTo, so a single sheet with
        /// an empty or non-numeric value here makes the whole sort fail, even when every other
        /// sheet is valid.
        /// </summary>
        public string InspectionTime { get; set; }
        public long LocalCreateTime { get; set; }
        public long LocalUpdateTime { get; set; }
        public int SheetStatus { get; set; }
        public string SheetNumber { get; set; }
        public bool IsUp { get; set; }
        public int PatientConfirmFlag { get; set; }
        public int? PositiveTest { get; set; }
        public int SheetType { get; set; }
        public int? GoldLevel { get; set; }
        public int Source { get; set; }
        public string ThirdPatientId { get; set; }
        public int AtmosUnit { get; set; }
        public string ReportInfo { get; set; }
        public int? PushResult { get; set; }
        public string ReferenceAdvice { get; set; }
        /// <summary>
        /// A new object starts at 0, so EthnicityName stays empty until a code from 1 to 5 is
        /// assigned.
        /// </summary>
        public int Ethnicity { get; set; }

        /// <summary>
        /// Maps Ethnicity codes 1 to 5 to localised names; any other code, including 0, yields "".
        /// </summary>
        public string EthnicityName
        {
            // Each read calls GlobalAttributes.GetString again and stores nothing, unlike
            // NumberType's getter, which keeps the string it looked up.
            get
            {
                // Starting at "" lets any code that matches no branch fall through to the empty
                // result.
                string str = "";
                // Worked case: Ethnicity = 3 fails the tests for 1 and 2 and returns the text for
                // key nEastAsiaTsm.
                if (Ethnicity == 1)
                {
                    str = GlobalAttributes.GetString("caucasiansTsm");
                }
                else if (Ethnicity == 2)
                {
                    str = GlobalAttributes.GetString("afrAmTsm");
                }
                else if (Ethnicity == 3)
                {
                    str = GlobalAttributes.GetString("nEastAsiaTsm");
                }
                else if (Ethnicity == 4)
                {
                    str = GlobalAttributes.GetString("sEastAsiaTsm");
                }
                else if (Ethnicity == 5)
                {
                    str = GlobalAttributes.GetString("othermixedTsm");
                }
                return str;
            }
        }

        /// <summary>
        /// 调查单基本信息
        /// </summary>
        public SheetBasicInfoAPIModel SheetBasicInfo { get; set; }

        /// <summary>
        /// 创建医生ID
        /// </summary>
        public int CreateId { get; set; }

        /// <summary>
        /// 修改医生ID
        /// </summary>
        public int UpdateId { get; set; }

        /// <summary>
        /// 潮气量预计值
        /// </summary>
        public PredictedPfmAPIModel PredictedPfmRecord { get; set; }
       
        /// <summary>
        /// 病人记录列表
        /// </summary>
        public List<InspectionItemAPIModel> InspectionItemList { get; set; }

        /// <summary>
        /// 浅拷贝
        /// </summary>
        /// <returns>拷贝产生的副本</returns>
        public InspectionSheetAPIModel Clone()
        {
            // MemberwiseClone copies each field as it stands, so the copy shares the
            // SheetBasicInfo, PredictedPfmRecord and InspectionItemList instances with the
            // original. Adding an item to the copy's list, or editing a shared item, also changes
            // the original. Assigning a new object or list to one of those properties on the copy
            // leaves the original alone.
            return (InspectionSheetAPIModel)MemberwiseClone();
        }

        /// <summary>
        /// Callers working through ICloneable get an object back. This version forwards to the
        /// typed Clone, so both produce the same shallow copy.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Sorts by InspectionTime descending, newest first, because the other object's time is
        /// compared against this one's. Both times must be numeric strings, or long.Parse throws;
        /// obj must be an InspectionSheetAPIModel, or the cast throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            // A null obj passes this cast, and the next line then throws NullReferenceException
            // when it reads another.InspectionTime.
            InspectionSheetAPIModel another = (InspectionSheetAPIModel)obj;
            // Worked case: this.InspectionTime = "100" and the other's = "200" gives
            // 200.CompareTo(100), a positive number. This sheet therefore goes after the other
            // one, and the larger time comes first. Equal times give 0.
            return long.Parse(another.InspectionTime).CompareTo(long.Parse(this.InspectionTime));
        }

        /// <summary>
        /// 检测报告模板设置
        /// </summary>
        public class SheetReportInfoVer101
        {
            /// <summary>
            /// 报告地址
            /// </summary>
            public string ReportAddress { get; set; }

            /// <summary>
            /// 电话
            /// </summary>
            public string ReportPhone { get; set; }

            /// <summary>
            /// 科室
            /// </summary>
            public string ReportSubHead { get; set; }

            /// <summary>
            /// 版本
            /// </summary>
            public string Version { get; set; }

            /// <summary>
            /// 是否打印最佳呼吸曲线
            /// </summary>
            public bool? ShowBestCurve { get; set; }

            /// <summary>
            /// 是否打印未做检测项目
            /// </summary>
            public bool? ShowUncheckItem { get; set; }

            /// <summary>
            /// 肺功能模板类型 0：qualityQontrol质量控制验收模板   1: ; 2:症状调查模板  3: ; 4: visual视觉化模板 ;8:bulmerHadrisonValueTest Hadrison Bulmer Valuet模板；常量表见 模板类型常量.xlsx  
            /// </summary>
            public int? FvcTemplateSetting { get; set; }

            /// <summary>
            /// 是否打印黄金标准
            /// </summary>
            public bool? FvcUseQualityLevel { get; set; }

            /// <summary>
            /// 支气管舒缩模板类型 0：qualityQontrol质量控制验收模板   1: ; 2:症状调查模板  3: ; 4: visual视觉化模板 ;8:bulmerHadrisonValueTest Hadrison Bulmer Valuet模板；常量表见 模板类型常量.xlsx 
            /// </summary>
            public int? BroTemplateSetting { get; set; }

            /// <summary>
            /// 是否打印黄金标准
            /// </summary>
            public bool? BroUseQualityLevel { get; set; }

            /// <summary>
            /// 检测项目设置
            /// </summary>
            public string TestItemSetting { get; set; }
        }

        /// <summary>
        /// 调查记录模板设置
        /// </summary>
        public class SheetReportInfoVer102
        {
            /// <summary>
            /// 报告地址
            /// </summary>
            public string ReportAddress { get; set; }

            /// <summary>
            /// 电话
            /// </summary>
            public string ReportPhone { get; set; }

            /// <summary>
            /// 科室
            /// </summary>
            public string ReportSubHead { get; set; }

            /// <summary>
            /// 版本
            /// </summary>
            public string Version { get; set; }

            /// <summary>
            /// 调查单类型
            /// </summary>
            public int SheetType { get; set; }

            /// <summary>
            ///  肺功能模板类型 0：qualityQontrol质量控制验收模板   1: ; 2:症状调查模板  3: ; 4: visual视觉化模板 ;8:bulmerHadrisonValueTest Hadrison Bulmer Valuet模板；常量表见 模板类型常量.xlsx  
            ///  支气管舒缩模板类型 0：qualityQontrol质量控制验收模板   1: ; 2:症状调查模板  3: ; 4: visual视觉化模板 ;8:bulmerHadrisonValueTest Hadrison Bulmer Valuet模板；常量表见 模板类型常量.xlsx 
            /// </summary>
            public int TemplateType { get; set; }

            /// <summary>
            /// 使用黄金标准
            /// </summary>
            public bool? QualityLevel { get; set; }
            
            /// <summary>
            /// 是否打印最佳呼吸曲线 
            /// </summary>
            public bool? ShowBestCurve { get; set; }
            
            /// <summary>
            /// 是否打印预计值 
            /// </summary>
            public bool? ShowPredicate { get; set; }
            
            /// <summary>
            /// 是否打印治疗后结果 
            /// </summary>
            public bool? ShowAfterMedicate { get; set; }

            /// <summary>
            /// 检测项目设置
            /// </summary>
            public string TestItemSetting { get; set; }
        }

        /// <summary>
        /// 调查单基本信息
        /// </summary>
        public class SheetBasicInfoAPIModel
        {
            /// <summary>
            /// Backing field for NumberType; the NumberType setter keeps HospitalNumberType in step
            /// with it.
            /// </summary>
            private string _numberType;
            /// <summary>
            /// Leaves HospitalNumberType at 0. The NumberType setter always sets 1 to 5 or 255 and
            /// never 0, so 0 shows that NumberType has not been assigned, unless HospitalNumberType
            /// was set directly.
            /// </summary>
            public SheetBasicInfoAPIModel()
            {

            }

            /// <summary>
            /// Fills basic info from an apply record; setting NumberType also sets
            /// HospitalNumberType through that property's setter.
            /// </summary>
            public SheetBasicInfoAPIModel(ViewPftestApplyRecord record)
            {
                // The record is used without a check, so a null record throws
                // NullReferenceException here. A null or empty RegType gives HospitalNumberType
                // 255. Reading NumberType afterwards returns the type-2 title, while
                // HospitalNumberType stays 255.
                this.NumberType = record.RegType;
                // This value and the ones after it are copied as they are, with no trimming,
                // parsing or null checks.
                this.HospitalNumber = record.RegCode;
                this.MedicationHistory = record.MedicationHistory;
                this.ApplyDepartment = record.ApplyDeptName;
                this.ApplyDoctor = record.ApplyDoctorName;
                this.ApplyReason = record.ApplyReason;
                this.ApplySheetNumber = record.ApplySheetId;
                this.SmokingHistory = record.SmokingHistory;
                this.Spo2 = record.Sp02;
            }

            public int? Id { get; set; }

            /// <summary>
            /// 调查单ID
            /// </summary>
            public int? InspectionSheetId { get; set; }

            /// <summary>
            /// 登记号
            /// </summary>
            public string HospitalNumber { get; set; }

            /// <summary>
            /// 登记类型
            /// </summary>
            public string NumberType
            {
                // When nothing is set, or an empty value is set, the getter reports the type-2
                // title and caches it. HospitalNumberType is not updated by this default.
                get
                {
                    // Both null and "" trigger the default, so a NumberType assigned "" is later
                    // read back as the type-2 title.
                    if (string.IsNullOrEmpty(_numberType))
                    {
                        // The field is written directly rather than through the setter, so no
                        // title matching runs and HospitalNumberType keeps whatever it held.
                        _numberType = GlobalAttributes.GetString("workLedgerFormNumberType2Title");
                    }
                    return _numberType;
                }
                // The text is matched against the localised titles 1 to 5 to set the numeric type.
                // Any other text, including null or a title in another language, gives 255. The
                // match is exact, so a language change after this point can alter the result.
                set
                {
                    // The text is stored before matching, so an unrecognised value is still kept
                    // and returned by the getter, alongside HospitalNumberType 255.
                    _numberType = value;
                    // String == compares ordinally and is case-sensitive, so a title that differs
                    // only in case or spacing falls through to 255. Each branch calls GetString
                    // again, and if two keys returned the same text the earlier branch would win.
                    // Example: the text for workLedgerFormNumberType3Title fails the first two
                    // tests and sets 3.
                    if (_numberType == GlobalAttributes.GetString("workLedgerFormNumberType1Title"))
                    {
                        this.HospitalNumberType = 1;
                    }
                    else if (_numberType == GlobalAttributes.GetString("workLedgerFormNumberType2Title"))
                    {
                        this.HospitalNumberType = 2;
                    }
                    else if (_numberType == GlobalAttributes.GetString("workLedgerFormNumberType3Title"))
                    {
                        this.HospitalNumberType = 3;
                    }
                    else if (_numberType == GlobalAttributes.GetString("workLedgerFormNumberType4Title"))
                    {
                        this.HospitalNumberType = 4;
                    }
                    else if (_numberType == GlobalAttributes.GetString("workLedgerFormNumberType5Title"))
                    {
                        this.HospitalNumberType = 5;
                    }
                    else
                    {
                        // 255 lies outside the range 1 to 5 and differs from the default 0, so it
                        // marks text that was set but not recognised.
                        this.HospitalNumberType = 255;
                    }
                }
            }

            /// <summary>
            /// 血氧
            /// </summary>
            public string Spo2 { get; set; }

            /// <summary>
            /// 吸烟史
            /// </summary>
            public string SmokingHistory { get; set; }

            /// <summary>
            /// 用药史
            /// </summary>
            public string MedicationHistory { get; set; }

            /// <summary>
            /// 申请理由
            /// </summary>
            public string ApplyReason { get; set; }

            /// <summary>
            /// 申请科室
            /// </summary>
            public string ApplyDepartment { get; set; }

            /// <summary>
            /// 申请医师
            /// </summary>
            public string ApplyDoctor { get; set; }

            /// <summary>
            /// 申请单
            /// </summary>
            public string ApplySheetNumber { get; set; }

            /// <summary>
            /// 登记类型
            /// </summary>
            public int HospitalNumberType { get; set; }
        }

        /// <summary>
        /// 检测项目API模型
        /// </summary>
        public class InspectionItemAPIModel
        {
            public int? Id { get; set; }
            public int PatientId { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Medication is free text, while MedicationState below holds the numeric state.
            /// Nothing in this class keeps the two in step.
            /// </summary>
            public string Medication { get; set; }
            public int Type { get; set; }
            public string Remark { get; set; }
            public int InspectionSheetId { get; set; }
            public long? MedicationTime { get; set; }
            public int DeviceType { get; set; }
            /// <summary>
            /// No rule here ties which result object is filled to Type or DeviceType, so code
            /// reading an item must allow any of the three to be null.
            /// </summary>
            public FvcInspectionResultAPIModel FvcInspectionResult { get; set; }
            public MvvInspectionResultAPIModel MvvInspectionResult { get; set; }
            public VcInspectionResultAPIModel VcInspectionResult { get; set; }
            public int CreateId { get; set; }
            public int UpdateId { get; set; }
            public long Time { get; set; }
            /// <summary>
            /// Holds the numbers of MedicationType: 0 before, 1 after.
            /// FvcPfmRecordAPIModel.Medication uses the same numbers, so (int)MedicationType.After
            /// gives the 1 stored here.
            /// </summary>
            public int MedicationState { get; set; }
            public int IsReference { get; set; }
            /// <summary>
            /// FVC型
            /// </summary>
            public List<FvcPfmRecordAPIModel> FvcPfmRecordList { get; set; }

            /// <summary>
            /// 最大通气量型气道特异性
            /// </summary>
            public List<MvvRawPfmRecordAPIModel> MvvPfmRecordList { get; set; }

            /// <summary>
            /// 潮气量型
            /// </summary>
            public List<VcRawPfmRecordAPIModel> VcPfmRecordList { get; set; }
        }

        /// <summary>
        /// 最大通气量的呼吸评估结果
        /// </summary>
        public class MvvInspectionResultAPIModel
        {

            public int? Id { get; set; }
            public int PatientId { get; set; }
            public int InspectionItemId { get; set; }
            public long Time { get; set; }
            /// <summary>
            /// Each result is a nullable int, so an unset value stays null instead of 0. The Zscore
            /// fields are ints too, so they cannot hold a fractional part.
            /// </summary>
            public int? BestRr { get; set; }
            public int? BestVt { get; set; }
            public int? BestMvv { get; set; }
            public int? RrZscore { get; set; }
            public int? VtZscore { get; set; }
            public int? MvvZscore { get; set; }
        }

        /// <summary>
        /// 最大吸气呼气量的呼吸评估结果
        /// </summary>
        public class VcInspectionResultAPIModel
        {

            public int? Id { get; set; }
            public int PatientId { get; set; }
            public int InspectionItemId { get; set; }
            public long Time { get; set; }
            /// <summary>
            /// As with the MVV results, every best value and z-score here is a nullable int that
            /// stays null until it is set.
            /// </summary>
            public int? BestVc { get; set; }
            public int? BestVt { get; set; }
            public int? BestIrv { get; set; }
            public int? BestErv { get; set; }
            public int? BestIc { get; set; }
            public int? BestVcMax { get; set; }
            public int? VcZscore { get; set; }
            public int? VtZscore { get; set; }
            public int? IrvZscore { get; set; }
            public int? ErvZscore { get; set; }
            public int? IcZscore { get; set; }
            public int? VcMaxZscore { get; set; }
        }
        /// <summary>
        /// FVC的呼吸评估结果
        /// </summary>
        public class FvcInspectionResultAPIModel
        {
            /// <summary>
            /// The value whose quality grade is asked (GetQualityLevel).
            /// </summary>
            public enum InspectionResultType
            {
                /// <summary>
                /// These numbers, 0 and 1, are what an int holds when the enum is cast.
                /// </summary>
                Fvc = 0,
                Fev1 = 1
            }

            public int? Id { get; set; }
            public int PatientId { get; set; }
            public int InspectionItemId { get; set; }
            /// <summary>
            /// These best values are nullable ints, while the matching values on
            /// FvcPfmRecordAPIModel are strings. Copying a record's Fvc or Fev1 into BestFvc or
            /// BestFev1 therefore takes parsing, and text that does not parse has no int form.
            /// </summary>
            public int? BestFvc { get; set; }
            public int? BestFev1 { get; set; }
            public int? BestFev1per { get; set; }
            public int? BestPef { get; set; }
            public int? BestMmef { get; set; }
            public int? BestFef25 { get; set; }
            public int? BestFef50 { get; set; }
            public int? BestFef75 { get; set; }
            public int? BestFet { get; set; }
            public int? BestEv { get; set; }
            public int? BestFev6 { get; set; }
            public int? BestFev3 { get; set; }
            public int? QualityLevel { get; set; }
            public int? GoldLevel { get; set; }
            /// <summary>
            /// The FVC and FEV1 grades are strings, kept apart from the int QualityLevel and
            /// GoldLevel above. Nothing in this class derives one from the other.
            /// </summary>
            public string FvcQualityLevel { get; set; }
            public string Fev1QualityLevel { get; set; }
            public long Time { get; set; }
            public int? BestPif { get; set; }
            public int? BestFif50 { get; set; }
            public int? BestFic { get; set; }
            public int? BestVcMax { get; set; }
            public int? BestFev1pvcMax { get; set; }
            public int? BestFef50pfif50 { get; set; }
            public int? FvcZscore { get; set; }
            public int? Fev1Zscore { get; set; }
            public int? Fev1perZscore { get; set; }
            public int? PefZscore { get; set; }
            public int? MmefZscore { get; set; }
            public int? Fef25Zscore { get; set; }
            public int? Fef50Zscore { get; set; }
            public int? Fef75Zscore { get; set; }
            public int? FetZscore { get; set; }
            public int? EvZscore { get; set; }

            public int? Fev6Zscore { get; set; }
            public int? PifZscore { get; set; }
            public int? Fif50Zscore { get; set; }
            public int? FicZscore { get; set; }
            public int? VcMaxZscore { get; set; }
            public int? Fev1pvcMaxZscore { get; set; }
            public int? Fef50pfif50Zscore { get; set; }
            public int? BestFev1M30 { get; set; }
            public int? Fev1M30Zscore { get; set; }
            public int? BestFev1pfev6 { get; set; }
            public int? BestVexppfvc { get; set; }
            public int? BestFevdot5 { get; set; }
            public int? Fev1pfev6Zscore { get; set; }
            public int? VexppfvcZscore { get; set; }
            public int? Fevdot5Zscore { get; set; }
            public string CoordinateInterval { get; set; }
            public string ReferenceAdvice { get; set; }
        }
    }
}
