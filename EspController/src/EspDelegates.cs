/*
 * Callback signatures: CmdCallbackHandler is limited to EspArgs subclasses so each command returns
 * its own result type, while the others carry an EspDevice and event arguments.
 */
namespace EspController
{
    public delegate void CmdCallbackHandler<T>(object sender, T args) where T : EspArgs;

    public delegate void ConnectionChangedHandler(EspDevice device, EspConnectArgs args);

    public delegate void DataReceivedHandler(EspDevice device, EspDataReceivedArgs args);

    public delegate void EspDeviceStateChangedHandler(EspDevice device, EspDeviceStateChangedArgs args);

    public delegate void ResponseTimeoutHandler(EspDevice device, EspResponseTimeoutArgs args);
}
