/*
 * Acknowledges any command that has no dedicated handler by echoing its command code with a single
 * 0x01 byte.
 */
namespace Pfm680Driver.DevDataHandler
{
    /// <summary>
    /// 其他未实现数据处理器
    /// </summary>
    internal class OtherCommandHandler : BaseDevDataHandler
    {
        public OtherCommandHandler(byte command) : base(command)
        {

        }

        public override Data.DataFrame Handle(Data.DataFrame frame, Pfm680Context context)
        {
            return new Data.DataFrame(_cmd, new byte[] { 0x01 });
        }
    }
}
