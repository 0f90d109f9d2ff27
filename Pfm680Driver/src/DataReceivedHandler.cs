using System;
namespace Pfm680Driver
{
    /// <summary>
    /// 用于处理客户端发送的数据
    /// 返回true表示已经处理,false表示应该继续寻找能够处理的Handler
    /// </summary>
    /// <param name="connectionId"></param>
    /// <param name="remoteIpAddress"></param>
    /// <param name="remotePort"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public delegate Boolean DataReceivedHandler(int connectionId, String remoteIpAddress, int remotePort, Byte[] data);
}
