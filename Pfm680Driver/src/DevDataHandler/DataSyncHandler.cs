/*
 * Parses a data-sync request that carries a subject's identity, body data and measurement type. It
 * passes the result to the context's DevDataSyncReceived event and answers with one status byte: 0
 * when the event was handled, 1 when it was not.
 */
using System;

namespace Pfm680Driver.DevDataHandler
{
    /// <summary>
    /// 数据同步数据处理器
    /// 0x06
    /// </summary>
    internal class DataSyncHandler : BaseDevDataHandler
    {
        private DevData.DevDataSync value;
        public DataSyncHandler() : base(Data.DataFrame.CMD_DATA_SYNC)
        {

        }

        public override Data.DataFrame Handle(Data.DataFrame frame, Pfm680Context context)
        {

            byte[] body = frame.Params;
            int index = 0;
            string uuid = StringUtils.FromBytes(body, index);
            // Skips the id string and the one byte after it. Then come sex (1), birth date (3),
            // height (1), weight (1), data type (1) and a 6-byte timestamp, 13 bytes in all.
            index += uuid.Length + 1;
            int sex = (body[index]);
            index++;
            long birthDate = TimeUtils.ToTimestampDate(body, index);
            index += 3;
            int height = (body[index]);
            index++;
            int weight = (body[index]);
            index++;

            int dataType = (body[index]);
            index++;

            long timestamp = TimeUtils.ToTimestamp(body, index);
            index += 6;

            DevData.DevDataSync result = new DevData.DevDataSync();
            result.Id = uuid;
            result.Sex = sex;
            result.Birth = birthDate;
            result.Height = height;
            result.Weight = weight;
            // The data type byte is honoured only when the firmware code is above 1001 (V1.0.2
            // gives 1002); older firmware is always treated as FVC.
            if (context.FirmwareVersionCode > 1001)
            {
                result.Type = dataType;
            }
            else
            {
                result.Type = Pfm680Driver.Data.DataSyncInfo.TYPE_FVC;
            }

            result.Time = timestamp;

            value = result;

            bool eventHandled = context.DevDataSyncReceived(result);

            if (eventHandled)
            {
                return new Data.DataFrame(_cmd, new byte[1]);
            }
            else
            {
                byte[] b = new byte[1];
                b[0] = 1;
                return new Data.DataFrame(_cmd, b);
            }

        }
    }
}
