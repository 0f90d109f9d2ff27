/*
 * Builds a CMD_UPLOAD_DEVICE_STATE frame that carries no parameters.
 */
using Pfm680Driver.Data;

namespace Pfm680Driver.DevCommand
{
    /// <summary>
    /// 上传设备状态命令
    /// </summary>
    class UploadDeviceStateCommand : DataFrame
    {
        public UploadDeviceStateCommand()
            : base(CMD_UPLOAD_DEVICE_STATE, null)
        {
        }
    }
}
