/*
 * Parses an MVV result frame into a DevMVVData, raises DevMvvDataReceived and acknowledges with
 * 0x01; an empty frame is only acknowledged.
 */
namespace Pfm680Driver.DevDataHandler
{
    //接收数据包：
    //UID	同步时间戳	扫描次数	MVV	VT	RR	温度	大气压	湿度
    //UID：4字节；时间戳：6字节；数值：2字节
    //预测值直接显示，测量数据乘以100显示
    //时间戳是从2000年1月1日0时开始经过的秒数，例如时间戳8640045个小时，换算结果为2016年1月1日
    /// <summary>
    /// MVV数据处理器
    /// 0x16
    /// </summary>
    internal class MvvDataHandler : BaseDevDataHandler
    {
        private DevData.DevMVVData _value;
        public MvvDataHandler() : base(Data.DataFrame.CMD_UPLOAD_MVV_DATA)
        {

        }

        public override Data.DataFrame Handle(Data.DataFrame frame, Pfm680Context context)
        {
            if (frame.ParamsLength > 0)
            {
                byte[] body = frame.Params;
                DevData.DevMVVData mvv = new DevData.DevMVVData();

                int index = 0;
                // The body needs the UID, its extra byte, 6 timestamp bytes and 8 value bytes. A
                // shorter body throws, and Consume treats that as a malformed frame.
                mvv.Uid = StringUtils.FromBytes(body, index);
                index += mvv.Uid.Length + 1;
                mvv.Time =TimeUtils.ToTimestamp(body, index);
                index += 6;

                // The scan count is read into a local and not stored. MVV, VT and RR follow; the
                // environment fields listed above are not read.
                int count = ConvertFromBytes(body[index], body[index + 1]);
                index += 2;
                mvv.MVV = ConvertFromBytes(body[index], body[index + 1]);
                index += 2;
                mvv.VT = ConvertFromBytes(body[index], body[index + 1]);
                index += 2;
                mvv.RR = ConvertFromBytes(body[index], body[index + 1]);
                index += 2;

                

                _value = mvv;
            }

            if (_value != null)
            {
                context.DevMvvDataReceived(_value);
            }

            return new Data.DataFrame(_cmd, new byte[] { 0x01 });
        }
    }
}
