/*
 * Builds the prediction-algorithm-options frame with two parameter bytes. The race code comes
 * first and the algorithm code second, the reverse of the constructor's argument order, and each
 * is cut to its low byte.
 */
using Pfm680Driver.Data;
using Pfm680Driver.DevData;

namespace Pfm680Driver.DevCommand
{
    internal class DownloadPredictionAlgorithmOptionsCommand : DataFrame
    {
        public DownloadPredictionAlgorithmOptionsCommand(int algorithmCode, int raceCode)
            : base (CMD_DOWNLOAD_PREDICT_ALGORITHM_OPTIONS, new byte[] { (byte)(raceCode & 0xFF), (byte)(algorithmCode & 0xFF) })
        {
        }
    }
}
