/*
 * Builds a CMD_UPLOAD_NO_INSPECTION_RESULT frame with one mode byte that requests all records (1)
 * or only the records not yet uploaded (2).
 */
using Pfm680Driver.DevDataHandler;
using Pfm680Driver.Data;

namespace Pfm680Driver.DevCommand
{
    /// <summary>
    /// 上传测试记录命令
    /// </summary>
    class UploadNoInspectionData : DataFrame
    {
        public const int MODEL_ALL = 0x01;
        public const int MODEL_UNUPLOADED = 0x02;

        public UploadNoInspectionData(int model)
            : base(CMD_UPLOAD_NO_INSPECTION_RESULT, new byte[] { (byte)(model & 0xff) })
        {
        }
    }
}
