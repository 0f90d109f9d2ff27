/*
 * Implements the device pool's listener interface and turns its callbacks into delegate fields
 * that other code assigns. Each handled callback writes a console line first, then calls the
 * matching delegate only if one is set, so an unassigned delegate means the event is logged and
 * nothing more. The callbacks for factory name, device name, device type, product date, firmware
 * version and the two board versions are accepted but do nothing.
 */
using PfmDevicesPool;
using PfmDevicesPool.Data;
using System;

namespace BasicModule
{
    public class Pfm280DeviceListener : PfmDevicesPool.PfmDevicesPool.IPfmDevicesPoolListener
    {
        public delegate void DevicesListChangedHandler();
        /// <summary>
        /// These are public delegate fields, not events, so any holder can invoke them or replace
        /// them outright; assigning with = drops any handler set before.
        /// </summary>
        public DevicesListChangedHandler DevicesListChanged;

        public delegate void DeviceConnectedHandler(PfmDevicesPool.PfmDevice device);
        public DeviceConnectedHandler DeviceConnected;

        public delegate void DeviceDisconnectedHandler(PfmDevicesPool.PfmDevice device);
        public DeviceDisconnectedHandler DeviceDisconnected;

        public delegate void DeviceStateChangeHandler(PfmDevicesPool.PfmDevice device);
        public DeviceStateChangeHandler DeviceStateChange;

        public delegate void DeviceDeviceSNReceivedHandler(string deviceSN, PfmDevicesPool.PfmDevice device);
        public DeviceDeviceSNReceivedHandler DeviceDeviceSNReceived;

        public delegate void DeviceDataReceivedHandler(PfmDataRecord record, PfmDevice device);
        public DeviceDataReceivedHandler DeviceDataReceived;

        public void OnDevicesListChanged()
        {
            Console.WriteLine("设备列表发生变化");
            if (DevicesListChanged != null)
            {
                DevicesListChanged();
            }
        }

        public void OnConnected(PfmDevicesPool.PfmDevice device)
        {
            Console.WriteLine("设备：" + device.Name + " 已连接");
            if (DeviceConnected != null)
            {
                DeviceConnected(device);
            }
        }

        public void OnDisconnected(PfmDevicesPool.PfmDevice device)
        {
            Console.WriteLine("设备：" + device.Name + " 已断开");
            if (DeviceDisconnected != null)
            {
                DeviceDisconnected(device);
            }
        }

        public void OnStateChanged(PfmDevicesPool.PfmDevice device)
        {
            Console.WriteLine("设备：" + device.Name + " 状态为 " + device.DeviceStateString);
            if (DeviceStateChange != null)
            {
                DeviceStateChange(device);
            }
        }
        /// <summary>
        /// Logs the device serial number rather than its name, with the PEF, FVC and time from the
        /// record, before handing the record and device to the delegate.
        /// </summary>
        public void OnDataReceived(PfmDevicesPool.Data.PfmDataRecord record, PfmDevicesPool.PfmDevice device)
        {
            Console.WriteLine("设备： " + device.DeviceSN + "接收到测量数据, PEF = " + record.PEF + ", FVC = " + record.FVC + ", " + record.Time);
            if (DeviceDataReceived != null)
            {
                DeviceDataReceived(record, device);
            }
        }
        /// <summary>
        /// The delegate receives the deviceSN argument, while the console line prints the device's
        /// own DeviceSN property.
        /// </summary>
        public void OnDeviceSNReceived(string deviceSN, PfmDevicesPool.PfmDevice device)
        {
            Console.WriteLine("设备：" + device.Name + "的序列号是 " + device.DeviceSN);
            if (DeviceDeviceSNReceived != null)
            {
                DeviceDeviceSNReceived(deviceSN, device);
            }
        }
        public void OnFactoryNameReceived(string FactoryName, PfmDevicesPool.PfmDevice device) { }
        public void OnDeviceNameReceived(string deviceName, PfmDevicesPool.PfmDevice device) { }
        public void OnDeviceTypeReceived(string deviceType, PfmDevicesPool.PfmDevice device) { }
        public void OnProductDateReceived(string productDate, PfmDevicesPool.PfmDevice device) { }
        public void OnFirmwareVersionReceived(string firmwareVersion, PfmDevicesPool.PfmDevice device) { }
        public void OnPCBVersionReceived(string pcbVersion, PfmDevicesPool.PfmDevice device) { }
        public void OnPCBAVersionReceived(string pcbaVersion, PfmDevicesPool.PfmDevice device) { }
    }
}
