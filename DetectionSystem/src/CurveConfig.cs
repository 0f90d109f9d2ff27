using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem
{
    /// <summary>
    /// Plain settings holder with no validation or defaults. A new instance has every Color set to
    /// Color.Empty, every float at 0, ChartPadding all zero, and the fonts, ranges, label arrays
    /// and titles null. Range, Axislabel and AxisTitle are classes, so assigning one instance to
    /// two configs shares it.
    /// </summary>
    public class CurveConfig
    {
        /// <summary>
        /// 显示网格
        /// </summary>
        public bool ShowGrid { get; set; }

        #region 坐标轴公共属性
        /// <summary>
        /// 坐标轴颜色
        /// </summary>
        public Color ColorAxis { get; set; }
        /// <summary>
        /// 网格颜色
        /// </summary>
        public Color ColorGrid { get; set; }
        /// <summary>
        /// 标注文字颜色
        /// </summary>
        public Color ColorAxisLabel { get; set; }
        /// <summary>
        /// 标题颜色
        /// </summary>
        public Color ColorTitle { get; set; }
        /// <summary>
        /// 曲线颜色
        /// </summary>
        public Color ColorCurve { get; set; }
        /// <summary>
        /// 标注字体
        /// </summary>
        public Font FontLabel { get; set; }
        /// <summary>
        /// 标题字体
        /// </summary>
        public Font FontTitle { get; set; }
        /// <summary>
        /// 坐标轴线宽
        /// </summary>
        public float LineWidthAxis { get; set; }
        /// <summary>
        /// 网格线宽
        /// </summary>
        public float LineWidthGrid { get; set; }
        /// <summary>
        /// 标注文字线宽
        /// </summary>
        public float LineWidthAxisLabel { get; set; }
        /// <summary>
        /// 曲线线宽
        /// </summary>
        public float LineWidthCurve { get; set; }
        /// <summary>
        /// X轴范围
        /// </summary>
        public Range XAxisRange { get; set; }
        /// <summary>
        /// Y轴范围
        /// </summary>
        public Range YAxisRange { get; set; }
        /// <summary>
        /// X轴标注信息
        /// </summary>
        public Axislabel[] XAxisLabels { get; set; }
        /// <summary>
        /// Y轴标注信息
        /// </summary>
        public Axislabel[] YAxisLabels { get; set; }
        /// <summary>
        /// X轴标题
        /// </summary>
        public AxisTitle XAxisTitle { get; set; }
        /// <summary>
        /// Y轴标题
        /// </summary>
        public AxisTitle YAxisTitle { get; set; }
        /// <summary>
        /// 绘图时, 除去四周所空出的部分
        /// </summary>
        public Padding ChartPadding { get; set; }



        public float XAxisValue { get; set; }

        public float YAxisValue { get; set; }

        public float XAxisSpan { get; set; }

        /// <summary>
        /// Y增量(单位不能维mm, 根据绘图的对象决定)
        /// </summary>
        public float YAxisSpan { get; set; } 
        #endregion
        /// <summary>
        /// Nothing here enforces MinValue &lt;= MaxValue. Both default to 0, so an unset range has
        /// zero width.
        /// </summary>
        public class Range
        {
            /// <summary>
            /// 最小值
            /// </summary>
            public float MinValue { get; set; }
            /// <summary>
            /// 最大值
            /// </summary>
            public float MaxValue { get; set; }
        }
        /// <summary>
        /// Value is a float, but LineStart and LineEnd are whole numbers. Offset is kept on every
        /// label, even though its comment limits it to Y.
        /// </summary>
        public class Axislabel
        {
            /// <summary>
            /// 标注文本
            /// </summary>
            public string Text { get; set; }
            /// <summary>
            /// X或Y坐标的刻度对应的位置
            /// </summary>
            public float Value { get; set; }
            /// <summary>
            /// 刻度线的起始点
            /// </summary>
            public int LineStart { get; set; }
            /// <summary>
            /// 刻度线的终点
            /// </summary>
            public int LineEnd { get; set; }
            /// <summary>
            /// 坐标值的文本距离刻度线的偏移量, 只对Y坐标起作用.
            /// </summary>
            public int Offset { get; set; }
        }
        /// <summary>
        /// Location is a Point struct, so an unset title sits at (0,0) rather than being null.
        /// </summary>
        public class AxisTitle
        {
            /// <summary>
            /// 标题文本
            /// </summary>
            public string Text { get; set; }
            /// <summary>
            /// 坐标轴长度方向上的位置
            /// </summary>
            public float Value { get; set; }
            /// <summary>
            /// 坐标值的文本距离刻度线的偏移量, 只对Y坐标起作用.
            /// </summary>
            public int Offset { get; set; }
            /// <summary>
            /// 坐标轴上的位置
            /// </summary>
            public Point Location { get; set; }
        }
    }
}
