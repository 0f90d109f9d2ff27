/*
 * Answers a request with predicted values supplied at construction and ignores the contents of the
 * incoming frame; GetValue always returns null.
 */
using PfmController.Data;

namespace PfmController.Servlet
{
    class SetPredictedValueServlet : GattServlet<object>
    {

        private BtPredictedValues predictedValues;
        public SetPredictedValueServlet(BtPredictedValues predictedValues)
            : base(CMD_SET_REDICTED_VALUES)
        {
            this.predictedValues = predictedValues;
        }

        public override object GetValue()
        {
            return null;
        }


        public override DataFrame HandlePost(DataFrame frame)
        {
            byte[] data;
            // Without predicted values, the reply is only the single byte 1 acknowledgement.
            if (predictedValues == null)
            {
                data = new byte[] { (byte)1 };
                return new DataFrame(mCommand, data);
            }

            // Sends sixteen bytes: eight values, each as low byte then high byte, in the order
            // PEF, FEV1, FVC, FEV1PER, FEF25, FEF50, FEF75, MMEF. Only the low 16 bits of each
            // value are kept, so a PEF of 450 (0x01C2) is sent as 0xC2, 0x01.
            data = new byte[]{ (byte)(predictedValues.PEF & 0xFF) , 
                (byte)((predictedValues.PEF >> 8) & 0xFF) ,
                (byte)(predictedValues.FEV1 & 0xFF) ,
                (byte)((predictedValues.FEV1 >> 8) & 0xFF) ,
                (byte)(predictedValues.FVC & 0xFF),
                (byte)((predictedValues.FVC >> 8) & 0xFF) ,
                (byte)(predictedValues.FEV1PER & 0xFF) ,
                (byte)((predictedValues.FEV1PER >> 8) & 0xFF),
                (byte)(predictedValues.FEF25 & 0xFF),
                (byte)((predictedValues.FEF25 >> 8) & 0xFF),
                (byte)(predictedValues.FEF50 & 0xFF),
                (byte)((predictedValues.FEF50 >> 8) & 0xFF),
                (byte)(predictedValues.FEF75 & 0xFF),
                (byte)((predictedValues.FEF75 >> 8) & 0xFF),
                (byte)(predictedValues.MMEF & 0xFF),
                (byte)((predictedValues.MMEF >> 8) & 0xFF),
                         };

            return new DataFrame(mCommand, data);
        }
    }
}
