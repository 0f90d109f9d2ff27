using Pfm680Driver.Data;

namespace Pfm680Driver.ActiveTasks
{
    /// <summary>
    /// Values are distinct bits (1, 2, 4), so a request can combine several uploads, for example
    /// 0x03 for current and last data.
    /// </summary>
    public enum CalibrationType
    {
        /// <summary>
        /// 无数据上传
        /// </summary>
        TYPE_NONE = 0x00,
        /// <summary>
        /// 上传当前数据
        /// </summary>
        TYPE_CURRENT = 0x01,
        /// <summary>
        /// 上传上次的操作数据
        /// </summary>
        TYPE_LAST = 0x02,
        /// <summary>
        /// 上传TrisFlow的数据
        /// </summary>
        TYPE_TRIS_FLOW = 0x04,
        /// <summary>
        /// Names the QC screens use: the capacity calibration reads the current data, the QC
        /// hub and the linear verification read current, last and tris-flow data.
        /// </summary>
        Capcacity = TYPE_CURRENT,
        AirVolumeAndTrisFlow = TYPE_CURRENT | TYPE_LAST | TYPE_TRIS_FLOW,
        CalibrationTypeVerify = AirVolumeAndTrisFlow
    }

    public delegate void UploadCalibrationSuccessHandler(CalibrationData last, CalibrationData current, TrisFlowCalibrationData tris);
}
