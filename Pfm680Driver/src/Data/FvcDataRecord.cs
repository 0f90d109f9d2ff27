namespace Pfm680Driver.Data
{
    /// <summary>
    /// FVC数据记录
    /// </summary>
    public class FvcDataRecord
    {
        /// <summary>
        /// 数据同步时的手机本地时间
        /// </summary>
        public long Time { get; set; }
        /// <summary>
        /// 受测者检查单的时间
        /// </summary>
        public long InspectionSheetTime { get; set; }
        /// <summary>
        /// 外部Id
        /// 如果外部id不为空时，以外部id为主键，否则以时间戳(Time)为主键
        /// </summary>
        public string Uid { get; set; }

        /// <summary>
        /// 呼气峰值流速(PEF,单位:0.01 L/S)
        /// </summary>
        public int PEF { get;set; }

        /// <summary>
        /// 第一秒的用力呼气容积(FEV1,单位:0.01 L)
        /// </summary>
        public int FEV1 { get; set; }

        /// <summary>
        /// 用力肺活量(FVC,单位:0.01 L)
        /// </summary>
        public int FVC { get; set; }

        /// <summary>
        /// FEV1/FVC比值(FEV1pFVC,单位:%)
        /// </summary>
        public int FEV1pFVC { get; set; }

        /// <summary>
        /// FEF25(单位:0.01 L/S)
        /// </summary>
        public int FEF25 { get; set; }

        /// <summary>
        /// FEF50(单位:0.01 L/S)
        /// </summary>
        public int FEF50 { get; set; }

        /// <summary>
        /// FEF75(单位:0.01 L/S)
        /// </summary>
        public int FEF75 { get; set; }

        /// <summary>
        /// FEVd5(单位:0.01 L)
        /// </summary>
        public int FEVd5 { get; set; }
        /// <summary>
        /// MMEF(单位:0.01 L/S)
        /// </summary>
        public int MMEF { get; set; }

        /// <summary>
        /// 外推容积(EV,单位:0.01 L)
        /// </summary>
        public int EV { get; set; }

        /// <summary>
        /// 用力呼气容积-时间曲线，扩大100倍(VTCruve, 单位:0.01 L)
        /// </summary>
        public int[] VTCurve { get; set; }

        /// <summary>
        /// 用力呼气容积-流速曲线，扩大100倍(FTCurve,单位:0.01 L/S)
        /// </summary>
        public int[] FTCurve { get; set; }

        /// <summary>
        /// 用力呼气流速-容量曲线(FVCurve,单位:0.01 L, 0.01 L/S)
        /// </summary>
        public int[] FVCurve { get; set; }

        /// <summary>
        /// FVC预测实验数据，环境温度(单位:0.01 degC)
        /// </summary>
        public int EnvTemperature { get; set; }

        /// <summary>
        /// Has no unit noted, unlike the other values in this record.
        /// </summary>
        public int PIF { get; set; }
        public int FIF50 { get; set; }
        public int FIC { get; set; }
        /// <summary>
        /// FVC预测实验数据，大气压(单位:0.01 hPa)
        /// </summary>
        public int EnvBarometricPressure { get; set; }
        /// <summary>
        /// FVC预测实验数据，湿度(单位:0.01 %RH)
        /// </summary>
        public int EnvHumidity { get; set; }
        /// <summary>
        /// FVC预测实验数据，
        /// </summary>
        public int ExtrapolatedZeroPointTime { get; set; }
        /// <summary>
        /// FVC预测实验数据，用力呼气时间(单位:us)
        /// </summary>
        public int FET { get; set; }

        /// <summary>
        /// FVC预测实验数据，用力呼气起点
        /// </summary>
        public int ForceExpiratoryStart { get; set; }

        /// <summary>
        /// FVC预测实验数据，用力呼气终点
        /// </summary>
        public int ForceExpiratoryEnd { get; set; }

        /// <summary>
        /// FVC预测实验数据，FEV6(用力呼气6秒容积,单位:0.01 L)
        /// </summary>
        public int FEV6 { get; set; }
    }
}
