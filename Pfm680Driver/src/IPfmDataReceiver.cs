/*
 * Internal callback contract with one method per kind of device data object, plus Response, which
 * takes a raw DataFrame.
 */
using Pfm680Driver.Data;
using Pfm680Driver.DevData;

namespace Pfm680Driver
{
    internal interface IPfmDataReceiver
    {
        void InstInfoReceived(DevInstInfo instInfo);
        void InstStateReceived(DevInstState instState);
        void FvcDataReceived(DevFvcData fvcData);
        void FvcCurveReceived(DevFvcCurve fvcCurve);
        void VcDataReceived(DevVcData vcData);
        void MvvDataReceived(DevMVVData mvvData);
        /// <summary>
        /// Unlike the other callbacks, this one returns a bool to its caller.
        /// </summary>
        bool DataSyncReceived(DevDataSync dataSync);
        void IntimeCurveReceived(DevIntimeCurve intimeCurve);
        void Response(DataFrame frame);
    }
}
