/*
 * Handler for CMD_DOWNLOAD_PRED_VALUE frames. Handle ignores the incoming frame, reads the
 * predicted values held on the Pfm680Context, and packs them into the outgoing payload. The 16
 * fields are written in a fixed order, PEF first and RR last, one per two-byte slot from offset 0
 * to offset 30.
 */
using Pfm680Driver.DevData;
using Pfm680Driver.Data;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevDataHandlerVer4
{
    /// <summary>
    /// Builds the predicted-values frame (command 17): 16 values, each 2 bytes, low byte first, 32
    /// bytes in all.
    /// </summary>
    class SetPredictedValuesHandlerVer1024 : BaseDevDataHandler
    {
        public SetPredictedValuesHandlerVer1024() : base(DataFrame.CMD_DOWNLOAD_PRED_VALUE)
        { }

        public override DataFrame Handle(DataFrame frame, Pfm680Context context)
        {
            DevPredictedValues predictedValues = context.PredictedValues;
            // Without predicted values, a 1-byte 0x01 frame is sent instead of the 32-byte table.
            if (predictedValues == null)
            {
                return new DataFrame(_cmd, new byte[] { 0x01 });
            }

            // 32 = 16 fields × 2 bytes; adding a field means growing this array.
            byte[] reqParams = new byte[32];
            // off advances by two per field; after the last field it equals 32, the array length.
            int off = 0;

            // Values are truncated to 16 bits; 70000 (0x11170) goes out as 0x70, 0x11.
            reqParams[off++] = (byte)(predictedValues.PEF & 0xFF);
            // This writes PEF's high byte. Example: for a PEF of 600 (0x0258), the line above
            // writes 0x58 at offset 0 and this line writes 0x02 at offset 1.
            reqParams[off++] = (byte)((predictedValues.PEF >> 8) & 0xFF);
            // A negative value goes out as its low 16 bits in two's complement, so -1 becomes
            // 0xFF, 0xFF. Each remaining field takes the next two offsets in the same way.
            reqParams[off++] = (byte)(predictedValues.FEV1 & 0xFF);
            reqParams[off++] = (byte)((predictedValues.FEV1 >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.FVC & 0xFF);
            reqParams[off++] = (byte)((predictedValues.FVC >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.FEV1pFVC & 0xFF);
            reqParams[off++] = (byte)((predictedValues.FEV1pFVC >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.FEF25 & 0xFF);
            reqParams[off++] = (byte)((predictedValues.FEF25 >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.FEF50 & 0xFF);
            reqParams[off++] = (byte)((predictedValues.FEF50 >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.FEF75 & 0xFF);
            reqParams[off++] = (byte)((predictedValues.FEF75 >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.MMEF & 0xFF);
            reqParams[off++] = (byte)((predictedValues.MMEF >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.VC & 0xFF);
            reqParams[off++] = (byte)((predictedValues.VC >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.VCVT & 0xFF);
            reqParams[off++] = (byte)((predictedValues.VCVT >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.IRV & 0xFF);
            reqParams[off++] = (byte)((predictedValues.IRV >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.ERV & 0xFF);
            reqParams[off++] = (byte)((predictedValues.ERV >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.IC & 0xFF);
            reqParams[off++] = (byte)((predictedValues.IC >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.MVV & 0xFF);
            reqParams[off++] = (byte)((predictedValues.MVV >> 8) & 0xFF);
            reqParams[off++] = (byte)(predictedValues.MVVVT & 0xFF);
            reqParams[off++] = (byte)((predictedValues.MVVVT >> 8) & 0xFF);
            // RR fills offsets 30 and 31, the last two bytes.
            reqParams[off++] = (byte)(predictedValues.RR & 0xFF);
            reqParams[off++] = (byte)((predictedValues.RR >> 8) & 0xFF);

            // Every one of the 32 bytes has been written, so none is left at its zero default.
            return new DataFrame(_cmd, reqParams);
        }
    }
}
