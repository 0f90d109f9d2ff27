/*
 * Holds what a search reply revealed about one device: address, port, serial, firmware and the
 * local server address. Equality compares only the serial number.
 */
using System;
using System.Net.Sockets;
namespace Pfm680Driver
{
    [Serializable]
    public class SearchedPf680Device
    {
        /// <summary>
        /// Throws NullReferenceException when this instance's DeviceSN is null.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is SearchedPf680Device && this.DeviceSN.Equals(((SearchedPf680Device)obj).DeviceSN);
        }
        public SearchedPf680Device()
        {
        }
        public string RemoteIpAddress { get; set; }
        public int RemotePort { get; set; }
        public string DeviceSN { get; set; }
        public string FirmwareVersion { get; set; }
        public string ServerIp { get; set; }
    }
}
