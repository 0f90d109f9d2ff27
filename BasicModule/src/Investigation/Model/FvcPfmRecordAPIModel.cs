/*
 * Defines the transport shape of a detection record. A base class carries identifiers, device data
 * and raw Int16 sample arrays. A derived FVC model holds every measurement as a string, and the
 * conversion methods in InvestigationRecordBLL parse those strings into typed records. The derived
 * class also derives FEV3/FVC on demand from Fev3 and Fvc, and it offers a shallow copy through
 * both a typed Clone and ICloneable.
 */
using System;

namespace BasicModule.Investigation.Model
{
    /// <summary>
    /// 原始型检测记录的基类
    /// </summary>
    public class RawPfmRecordBase
    {
        /// <summary>
        /// 数据类型：实测值、预计值
        /// </summary>
        public enum PfmResultModelEnum
        {
            ActualMeasured = 0,
            Predicted = 1
        }

        public string Id { get; set; }
        public string PatientId { get; set; }
        public string InspectionSheetId { get; set; }
        public string ItemId { get; set; }
        public string Time { get; set; }
        public string DeviceSn { get; set; }
        public int? DeviceId { get; set; }
        public string DeviceVersion { get; set; }
        public int IsSelect { get; set; }
        public int RecordStatus { get; set; }
        public int IsAccept { get; set; }
        public string DeviceModel { get; set; }
        public int Source { get; set; }
        public Int16[] RawFValue { get; set; }
        public Int16[] RawVValue { get; set; }
        public Int16[] RawTValue { get; set; }
    }

    /// <summary>
    /// FVC检测记录API模型
    /// </summary>
    public class FvcPfmRecordAPIModel : RawPfmRecordBase, ICloneable
    {
        /// <summary>
        /// 用药状态（与检查项目的 MedicationState 相同）：用药前、用药后
        /// </summary>
        public enum Medication
        {
            MedicationNone = 0,
            Medication1 = 1
        }

        public string Fvc { get; set; }
        public string Fev1 { get; set; }
        public string Fev1per { get; set; }
        public string Fevdot5 { get; set; }
        public string Pef { get; set; }
        public string Fev6 { get; set; }
        public string Fef25 { get; set; }
        public string Fef50 { get; set; }
        public string Fef75 { get; set; }
        public string Mmef { get; set; }
        public string Vexp { get; set; }
        public string FET { get; set; }
        public string FvCurve { get; set; }
        public string FtCurve { get; set; }
        public string VtCurve { get; set; }
        public string Pif { get; set; }
        public string Fif50 { get; set; }
        public string Fic { get; set; }
        public string VcMax { get; set; }
        public string Fev1pvcMax { get; set; }
        public string Fef50pfif50 { get; set; }
        public string Timestamp { get; set; }
        public string InvestionRecordTime { get; set; }
        public string Fev1M30 { get; set; }
        public string Fev1pfev6 { get; set; }
        public string Vexppfvc { get; set; }
        public string Fev3 { get; set; }

        /// <summary>
        /// Backing field for Fev3pfvc. While it is null or empty, the getter computes the ratio
        /// instead of returning it.
        /// </summary>
        private string _fev3pfvc;
        /// <summary>
        /// FEV3/FVC，系统根据fev3和FVC自动计算，
        /// </summary>
        public string Fev3pfvc
        {
            get
            {
                if (string.IsNullOrEmpty(_fev3pfvc))
                {
                    int outValue;
                    // Both values must parse as int and Fvc must be nonzero, which rules out a
                    // division by zero. Otherwise the getter returns "".
                    if (int.TryParse(Fev3, out outValue) && int.TryParse(Fvc,out outValue)&& int.Parse(Fvc)!=0)
                    {
                        // Gives FEV3 as a whole-number percentage of FVC, rounded half away from
                        // zero. For example, Fev3 2900 and Fvc 3500 give 82.857, which becomes
                        // "83", and Fev3 1 and Fvc 8 give 12.5, which becomes "13". The result is
                        // not cached, so later changes to Fev3 or Fvc are reflected on the next
                        // read.
                        return System.Math.Round((int.Parse(Fev3) * 100.0) / int.Parse(Fvc), MidpointRounding.AwayFromZero).ToString();
                    }
                    return "";
                }
                return _fev3pfvc;
            }
            // A non-empty value overrides the computed ratio. Setting null or "" switches the
            // getter back to computing it.
            set
            {
                _fev3pfvc = value;
            }
        }
        public string AlgorithmName { get; set; }
        public int AlgorithmType { get; set; }
        public string Temperature { get; set; }
        public int? ResultStartTime { get; set; }
        public int? ResultEndTime { get; set; }
        public string ReferenceAdvice { get; set; }

        /// <summary>
        /// 浅拷贝
        /// </summary>
        /// <returns>拷贝产生的副本</returns>
        public FvcPfmRecordAPIModel Clone()
        {
            // MemberwiseClone copies the fields one by one. The copy therefore shares the
            // RawFValue, RawVValue and RawTValue arrays with the original, so editing an element
            // in one shows up in the other.
            return (FvcPfmRecordAPIModel)this.MemberwiseClone();
        }

        #region 实现ICloneable
        /// <summary>
        /// The explicit ICloneable implementation forwards to the typed Clone, so both routes
        /// produce the same shallow copy.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }
        #endregion
    }
}
