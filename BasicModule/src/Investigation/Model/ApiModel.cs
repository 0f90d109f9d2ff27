/*
 * Data holders for two kinds of recorded test trial and for a link between two sheet items. The
 * two trial models add their own volumes, test conditions and sampled curves to the fields of
 * RawPfmRecordBase. Both copy themselves through MemberwiseClone, so a clone has its own value
 * fields but shares the same curve arrays with its source.
 */
using BasicModule.Investigation.Model;
using System;


namespace BasicModule.Investigation.Model
{
    public class VcRawPfmRecordAPIModel : RawPfmRecordBase, ICloneable
    {
        /// <summary>
        /// Which trials give the VC maximum: VcEMax takes the selected ones (IsSelect 1).
        /// </summary>
        public enum VcMaxType
        {
            VcEMax = 1
        }

        public int Vc { get; set; }
        public int Vt { get; set; }
        /// <summary>
        /// 吸气储备容量
        /// </summary>
        public int Irv { get; set; }
        /// <summary>
        /// 呼气储备容量
        /// </summary>
        public int Erv { get; set; }
        /// <summary>
        /// 深吸气量
        /// </summary>
        public int Ic { get; set; }

        /// <summary>
        /// 测试时的温度
        /// </summary>
        public int? Temperature { get; set; }
        /// <summary>
        /// 测试时的湿度
        /// </summary>
        public int? Humidity { get; set; }
        /// <summary>
        /// 测试时的大气压
        /// </summary>
        public int? Atmos { get; set; }

        /// <summary>
        /// 肺活量数据点
        /// </summary>
        public short[] VtCurve { get; set; }


        /// <summary>
        /// This is a shallow copy. Value and nullable fields are copied, but VtCurve points to the
        /// same array, so writing into a clone's curve also changes the source's curve.
        /// </summary>
        public VcRawPfmRecordAPIModel Clone()
        {
            return (VcRawPfmRecordAPIModel)MemberwiseClone();
        }

        /// <summary>
        /// The explicit ICloneable version forwards to the typed Clone, so both give the same
        /// shallow copy.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
    }

    public class MvvRawPfmRecordAPIModel : RawPfmRecordBase, ICloneable
    {
        public int Rr { get; set; }
        public int Vt { get; set; }
        public int Mvv { get; set; }
        public short[] MvvCurve { get; set; }
        public short[] MvvVtCurve { get; set; }
        public short[] CommonVtCurve { get; set; }

        /// <summary>
        /// 测试时的温度
        /// </summary>
        public int? Temperature { get; set; }
        /// <summary>
        /// 测试时的湿度
        /// </summary>
        public int? Humidity { get; set; }
        /// <summary>
        /// 测试时的大气压
        /// </summary>
        public int? Atmos { get; set; }
        /// <summary>
        /// The start and end times are nullable, so a trial with no result window can be told apart
        /// from one whose window starts at zero.
        /// </summary>
        public int? ResultStartTime { get; set; }
        public int? ResultEndTime { get; set; }


        public MvvRawPfmRecordAPIModel Clone()
        {
            return (MvvRawPfmRecordAPIModel)MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }

    /// <summary>
    /// Id is nullable, unlike the two item ids and the long Time, which always hold a value.
    /// </summary>
    public class SheetItemReferenceAPIModel
    {
        public int? Id { get; set; }
        public int ItemId { get; set; }
        public int ReferenceItemId { get; set; }
        public long Time { get; set; }
    }
}
