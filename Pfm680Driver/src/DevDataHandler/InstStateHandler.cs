/*
 * Takes the first parameter byte as the instrument state, tags it with command source 2, raises
 * DevInstStateReceived and acknowledges with 0x01. An empty frame raises nothing but is still
 * acknowledged.
 */
using Pfm680Driver.DevData;

namespace Pfm680Driver.DevDataHandler
{
    /// <summary>
    /// 仪器状态数据处理器
    /// 0x02
    /// 收到扩展设备状态
    /// 回复仪器状态查询成功
    /// </summary>
    internal class InstStateHandler : BaseDevDataHandler
    {
        private DevInstState _value;
        public InstStateHandler():base(Data.DataFrame.CMD_UPLOAD_INST_STATE)
        {

        }
        public override Data.DataFrame Handle(Data.DataFrame frame, Pfm680Context context)
        {
            byte[] body = frame.Params;
            if (frame.ParamsLength >= 1)
            {
                DevInstState instState = new DevInstState();
                instState.State = body[0];

                instState.CmdSource = 2;

                _value = instState;
            }

            if (_value != null)
            {
                context.DevInstStateReceived(_value);
            }

            return new Data.DataFrame(_cmd, new byte[] { 0x01 });
        }
    }
}
