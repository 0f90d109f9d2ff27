/*
 * Splits each live-curve frame into three parallel arrays of flow, volume and time values, one
 * entry per point, and passes the curve to the context.
 */
namespace Pfm680Driver.DevDataHandler
{
    /// <summary>
    /// 实时曲线数据处理器
    /// 0x15
    /// </summary>
    internal class IntimeCurveHandler : BaseDevDataHandler
    {
        private DevData.DevIntimeCurve _value;
        public IntimeCurveHandler() : base(Data.DataFrame.CMD_UPLOAD_INTIME_CURVE)
        {

        }

        public override Data.DataFrame Handle(Data.DataFrame frame, Pfm680Context context)
        {
            // A body of 1 to 5 bytes still passes this check, gives count 0 and reports a curve
            // with empty arrays.
            if (frame.ParamsLength > 0)
            {
                byte[] body = frame.Params;

                // Each point takes 6 bytes: flow, volume, time, 2 bytes each. A leftover tail is
                // ignored; 20 bytes gives 3 points.
                int count = body.Length / 6;

                // The three arrays share one index, so the same position holds the flow, volume
                // and time of one point.
                int[] fValues = new int[count];
                int[] vValues = new int[count];
                int[] tValues = new int[count];

                int index = 0;
                for (int i = 0; i < count; i++)
                {
                    fValues[i] = ConvertFromBytes(body[index], body[index+1]);
                    index+=2;
                    vValues[i] = ConvertFromBytes(body[index], body[index + 1]);
                    index += 2;
                    tValues[i] = ConvertFromBytes(body[index], body[index + 1]);
                    index += 2;
                }

                DevData.DevIntimeCurve intimeCurve = new DevData.DevIntimeCurve();
                intimeCurve.FValues = fValues;
                intimeCurve.VValues = vValues;
                intimeCurve.TValues = tValues;

                _value = intimeCurve;

            }

            // Consume makes a new handler for each frame, so an empty body leaves _value null and
            // nothing is reported.
            if (_value != null)
            {
                context.DevIntimeCurveReceived(_value);
            }


            // A live curve gets no reply, so that streaming is not slowed.
            return null;
        }
    }
}
