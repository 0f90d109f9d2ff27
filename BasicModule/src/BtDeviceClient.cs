/*
 * Opens the serial link to the Bluetooth device manager, checks the shared device pool for
 * connected devices, and wraps a device in a display model. InitCom builds a new BtDeviceManager
 * and starts a handshake, passing HandleComScanCallback as the callback. The callback stores the
 * outcome and, on success, subscribes SerialPortClosed to the manager's close event. Both outcomes
 * go out through SerialPortInitLister. When the port closes, SerialPortClosed clears the success
 * flag, raises SerialPortClosedCallback and unsubscribes. After that, the next InitCom runs a
 * fresh handshake instead of returning early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BleController;
using DataSync;
using System.IO.Ports;
using PfmDevicesPool;
using System.Threading;

namespace BasicModule
{
    /// <summary>
    /// 设备客户端
    /// </summary>
    public class BtDeviceClient
    {
        /// <summary>
        /// Created on the first GetInstance call and returned unchanged afterwards.
        /// </summary>
        private static BtDeviceClient uniqueInstance;

        /// <summary>
        /// Static, so every instance's BtDeviceManager property returns this same manager. Each
        /// InitCom that gets past its early return replaces it.
        /// </summary>
        private static BtDeviceManager mBtDeviceManager;

        private static bool result = false;

        public delegate void SerialPortClosedHandler();
        /// <summary>
        /// Raised from SerialPortClosed after isInitComSuccess has already been reset to false.
        /// </summary>
        public static SerialPortClosedHandler SerialPortClosedCallback;

        public delegate void SerialPortInitListerHandler(bool isSuccess);
        /// <summary>
        /// Receives the handshake outcome from HandleComScanCallback, or true from InitCom's early
        /// return.
        /// </summary>
        public static SerialPortInitListerHandler SerialPortInitLister;

        private static object mLockObject = new object();
        /// <summary>
        /// Set from the handshake outcome and cleared when the port closes. While it is true,
        /// InitCom starts no new handshake.
        /// </summary>
        private static bool isInitComSuccess = false;

        public bool Result
        {
            get { return result; }
        }

        public BtDeviceManager BtDeviceManager
        {
            get { return mBtDeviceManager; }
        }

        public static BtDeviceClient GetInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new BtDeviceClient();
            }

            return uniqueInstance;
        }

        /// <summary>
        /// Returns true at once if an earlier handshake succeeded and the port has not closed
        /// since. Returns false if InitByHandShake throws NoSerialPortException. Otherwise returns
        /// whether the port is open once InitByHandShake returns; the outcome also arrives through
        /// HandleComScanCallback.
        /// </summary>
        public static bool InitCom()
        {
            if (isInitComSuccess)
            {
                if (SerialPortInitLister != null)
                {
                    SerialPortInitLister(true);
                }

                return true;
            }

            mBtDeviceManager = new BtDeviceManager();
            try
            {
                lock (mLockObject)
                {
                    // Runs while holding mLockObject, the same lock HandleComScanCallback takes
                    // before pulsing.
                    mBtDeviceManager.InitByHandShake(new BtDeviceManager.HandShakeCallbackHandle(HandleComScanCallback));
                }
            }
            catch (NoSerialPortException e)
            {
                return false;
            }

            return mBtDeviceManager.IsPortOpen();
        }

        private static void SerialPortClosed()
        {
            isInitComSuccess = false;

            Console.WriteLine("端口被拔了");

            if (SerialPortClosedCallback != null)
            {
                SerialPortClosedCallback();
            }

            // Undoes the += from HandleComScanCallback, so the next successful handshake can
            // subscribe once more.
            mBtDeviceManager.SerialPortClosed -= SerialPortClosed;
        }

        /// <summary>
        /// Handshake callback. It first pulses any thread waiting on mLockObject, then records the
        /// outcome, hooks the close event on success only, and forwards the outcome to
        /// SerialPortInitLister.
        /// </summary>
        public static void HandleComScanCallback(bool isSuccess)
        {
            lock (mLockObject)
            {
                Monitor.PulseAll(mLockObject);
            }

            isInitComSuccess = isSuccess;

            if (isSuccess)
            {
                // Only a port that actually connected gets close notifications.
                mBtDeviceManager.SerialPortClosed += SerialPortClosed;
                Console.WriteLine("设备已找到，连接串口：" + mBtDeviceManager.GetCurrentPortName());
            }
            else
            {
                Console.WriteLine("找不到设备");
            }

            if (SerialPortInitLister  != null)
            {
                SerialPortInitLister(isSuccess);
            }
        }

        /// <summary>
        /// 判断是否存在已连接的设备
        /// </summary>
        /// <returns></returns>
        public bool ExistLinkedDevice()
        {
            // Returns true only when the pool holds at least one device whose IsConnected() is
            // true. A null or empty array returns false.
            PfmDevice[] pfmDevices = PfmDevicesPool.PfmDevicesPool.GetInstance().GetPfmDevices();
            if (pfmDevices == null || pfmDevices.Length == 0)
            {
                return false;
            }

            IEnumerable<PfmDevice> connectDevice = pfmDevices.ToList().Where(item => item.IsConnected());
            if (connectDevice == null || connectDevice.ToList().Count == 0)
            {
                return false;
            }

            return true;
        }

        public Pfm280DeviceListener lister = new Pfm280DeviceListener();

        public EquipmentModel CurrentEquipment;

        public class EquipmentModel
        {
            /// <summary>
            /// Looks up the pool's PfmDevice for this Bluetooth device. If there is none, the name
            /// falls back to the BtDevice's text, DeviceSN stays null and the model counts as not
            /// connected.
            /// </summary>
            public EquipmentModel(BtDevice device)
            {
                this.Device = device;
                PfmDevice = PfmDevicesPool.PfmDevicesPool.GetInstance().GetPfmDevice(device);

                if (PfmDevice == null)
                {
                    DeviceName = device.ToString();
                    IsConnected = false;
                    return;
                }

                DeviceName = PfmDevice.ToString();
                DeviceSN = PfmDevice.DeviceSN;
                IsConnected = PfmDevice.IsConnected();
            }

            public EquipmentModel(PfmDevice device)
            {
                // With no Bluetooth device, a null PfmDevice leaves both DeviceName and DeviceSN
                // null.
                Device = null;
                PfmDevice = device;

                if (PfmDevice == null)
                {
                    IsConnected = false;
                    return;
                }

                DeviceName = PfmDevice.ToString();
                DeviceSN = PfmDevice.DeviceSN;
                IsConnected = PfmDevice.IsConnected();
            }

            public String DeviceName { get; set; }
            public String DeviceSN { get; set; }
            public bool IsConnected { get; set; }
            public PfmDevice PfmDevice { get; set; }
            public BtDevice Device { get; set; }

            /// <summary>
            /// Orders by serial number, or by name when this model's DeviceSN is null or empty.
            /// Either way it compares against the other model's matching field. For example, if
            /// this model has no SN and is named "B" and the other is named "A", the result is
            /// positive.
            /// </summary>
            public int CompareTo(object obj)
            {
                EquipmentModel a = (EquipmentModel)obj;
                if(String.IsNullOrEmpty(DeviceSN))
                {
                    return DeviceName.CompareTo(a.DeviceName);
                }

                return DeviceSN.CompareTo(a.DeviceSN);
            }
        }
    }
}
