/*
 * Builds a CMD_UPLOAD_ERRORS frame that carries no parameters.
 */
using Pfm680Driver.Data;

namespace Pfm680Driver.DevCommand
{
    /// <summary>
    /// 上传故障列表命令
    /// </summary>
    class UploadErrorsCommand : DataFrame
    {
        public UploadErrorsCommand()
            : base(CMD_UPLOAD_ERRORS, null)
        {
        }
    }
}
