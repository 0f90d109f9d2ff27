/*
 * Builds a frame that carries only the linear-verification status command code; its Params stays
 * null, so its length is zero.
 */
using Pfm680Driver.Data;
using Pfm680Driver.DevData;

namespace Pfm680Driver.DevCommand
{
    internal class DownloadLinearVerificationDataStatusCommand : DataFrame
    {
        public DownloadLinearVerificationDataStatusCommand() : base(CMD_UPLOAD_LINEAR_VERIFICATION_DATA_STATUS, null)
        {

        }

    }
}
