/*
 * Answers CMD_DOWNLOAD_PRED_VALUE with the predicted values held in the context, ignoring the
 * incoming frame.
 */
using Pfm680Driver.Data;
using Pfm680Driver.DevData;

namespace Pfm680Driver.DevDataHandler
{
    internal class SetPredictedValuesHandler : BaseDevDataHandler
    {
        public SetPredictedValuesHandler()
            : base(DataFrame.CMD_DOWNLOAD_PRED_VALUE)
        {
        }

        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            DevPredictedValues local = context.PredictedValues;
            // With no predicted values set, the reply carries the single byte 0x01 instead of the
            // value block.
            if (local == null)
            {
                return new DataFrame(this._cmd, new byte[1] { 0x01 });
            }
            else
            {
                // The buffer is 32 bytes, but only the eight values PEF through MMEF are written,
                // so bytes 16 to 31 stay zero.
                byte[] bytes = new byte[16 * 2]; int index = 0;
                // Each value is written low byte first: PEF 600 (0x0258) becomes 0x58 then 0x02.
                // Only bits 0 to 15 survive the casts, so 70000 would arrive as 4464 and -1 as
                // 0xFF, 0xFF.
                bytes[index++] = (byte) (local.PEF & 0xff);
                bytes[index++] = (byte)(local.PEF >> 8);
                bytes[index++] = (byte)(local.FEV1 & 0xff);
                bytes[index++] = (byte)(local.FEV1 >> 8);
                bytes[index++] = (byte)(local.FVC & 0xff);
                bytes[index++] = (byte)(local.FVC >> 8);
                bytes[index++] = (byte)(local.FEV1pFVC & 0xff);
                bytes[index++] = (byte)(local.FEV1pFVC >> 8);
                bytes[index++] = (byte)(local.FEF25 & 0xff);
                bytes[index++] = (byte)(local.FEF25 >> 8);
                bytes[index++] = (byte)(local.FEF50 & 0xff);
                bytes[index++] = (byte)(local.FEF50 >> 8);
                bytes[index++] = (byte)(local.FEF75 & 0xff);
                bytes[index++] = (byte)(local.FEF75 >> 8);
                bytes[index++] = (byte)(local.MMEF & 0xff);
                bytes[index++] = (byte)(local.MMEF >> 8);

                return new DataFrame(this._cmd, bytes);
            }
        }
    }
}
