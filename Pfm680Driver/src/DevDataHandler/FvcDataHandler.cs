/*
 * Parses one FVC result frame into a DevFvcData, passes it to DevFvcDataReceived and then
 * acknowledges with 0x01. The frame holds a UID, a 6-byte timestamp and then 2-byte values in the
 * order of the layout above. Only the values up to EV are read; later fields in the frame are left
 * unparsed.
 */
namespace Pfm680Driver.DevDataHandler
{
    //接收数据包：
    //UID	受测者检查单同步时间戳	扫描次数	PEF	FEV1	FVC	FEV1pFVC	FEF25	FEF50	FEF75	FEVd5	MMEF	EV	温度	大气压	湿度	外推零点时间	排气时间	用力呼气起点	用力呼气终点	FEV6
    //UID：4字节；时间戳：6字节；数值：2字节
    //预测值乘以100显示，其中FEV1pFVC乘以1000，外推零点时间为us
    //测量数据乘以100显示，其中FEV1pFVC乘以1000
    //时间戳是从2000年1月1日0时开始经过的秒数，例如时间戳8640045个小时，换算结果为2016年1月1日
    

    /// <summary>
    /// FVC数据处理器
    /// 0x04
    /// </summary>
    internal class FvcDataHandler : BaseDevDataHandler
    {
        private DevData.DevFvcData _value;
        public FvcDataHandler() : base(Data.DataFrame.CMD_UPLOAD_FVC_DATA)
        {

        }

        

        public override Data.DataFrame Handle(Data.DataFrame frame, Pfm680Context context)
        {
            byte[] data = frame.Params;
            DevData.DevFvcData fvcData = new DevData.DevFvcData();

            int index = 0;
            fvcData.Uid = StringUtils.FromBytes(data, 0);
            index += fvcData.Uid.Length + 1;
            fvcData.Time = TimeUtils.ToTimestamp(data, index);
            
            index += 6;

            // The scan-count field is read and discarded so that the offset lands on PEF.
            ConvertFromBytes(data[index], data[index + 1]);
            index += 2;
            // PEF, FEV1, FVC, FEV1pFVC, FEF25, FEF50, FEF75, FEVd5, MMEF and EV follow, 20 bytes.
            // The body therefore needs the UID, its extra byte and 28 more bytes. A shorter body
            // throws IndexOutOfRangeException, which Consume handles as a malformed frame.
            fvcData.PEF = ConvertFromBytes(data[index], data[index + 1]);
            index += 2;


            fvcData.FEV1 = ConvertFromBytes(data[index], data[index + 1]);
            index += 2;


            fvcData.FVC = ConvertFromBytes(data[index], data[index + 1]);
            index += 2;


            fvcData.FEV1pFVC = ConvertFromBytes(data[index], data[index + 1]);
            index += 2;


            fvcData.FEF25 = ConvertFromBytes(data[index], data[index + 1]);
            index += 2;


            fvcData.FEF50 = ConvertFromBytes(data[index], data[index + 1]);
            index += 2;


            fvcData.FEF75 = ConvertFromBytes(data[index], data[index + 1]);
            index += 2;


            fvcData.FEVd5 = ConvertFromBytes(data[index], data[index + 1]);
            index += 2;


            fvcData.MMEF = ConvertFromBytes(data[index], data[index + 1]);
            index += 2;


            fvcData.EV = ConvertFromBytes(data[index], data[index + 1]);
            index += 2;


            _value = fvcData; 

            context.DevFvcDataReceived(_value);

            // The acknowledgement is the same however the event was handled.
            return new Data.DataFrame(_cmd, new byte[] { 0x01 });

        }
    }
}
