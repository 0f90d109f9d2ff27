/*
 * Connects to a BLE device over GATT, finds one service with a write characteristic and a notify
 * characteristic, and turns incoming bytes into command frames. Connect starts the chain. The
 * private callback starts service discovery once connected, then looks up the service, the write
 * characteristic and the notify characteristic in successive discovery passes, and enables
 * notifications. Bytes from notifications and reads go to handleDataReceived, which gathers them
 * in mReceivedBuf, checks each frame and hands good ones to the listener. WriteDataFrame only
 * sends after the write characteristic has been found.
 */
using System;
using System.Collections.Generic;

using BleController;
namespace PfmController {
    public class BtDeviceController {
        public interface IBtDeviceControllerListener {
            void OnConnectionStateChanged(bool isConnected);
            void OnDataReceived(Data.DataFrame frame);
        }
        protected BtDevice mDevice = null;
        protected BluetoothGatt mBluetoothGatt = null;
        protected BluetoothGattService mService = null;
        protected BluetoothGattCharacteristic mNotiCharacteristic = null;
        protected BluetoothGattCharacteristic mWriteCharacteristic = null;
        /// <summary>
        /// 16-bit UUIDs of the service and its write and notify characteristics; the discovery
        /// callbacks look objects up by these values.
        /// </summary>
        protected BleController.UUID SERVICE_UUID = BleController.UUID.FromUint16(0xFFF0);
        protected BleController.UUID CHAR_WRITE_UUID = BleController.UUID.FromUint16(0xFFF6);
        protected BleController.UUID CHAR_NOTIF_UUID = BleController.UUID.FromUint16(0xFFF7);
        /// <summary>
        /// Bytes kept between notifications until a whole frame has arrived; null when nothing is
        /// pending.
        /// </summary>
        protected byte[] mReceivedBuf = null;
        /// <summary>
        /// A device that is already connected is rejected with IllgalParamsException.
        /// </summary>
        public BtDeviceController(BtDevice device) {
            mDevice = device;
            if (mDevice.IsConnected) {
                throw new IllgalParamsException("device is Connected");
            }
        }
        #region -- public functions --
        public void Connect() {
            if (mDevice.IsConnected) return;
            // A new connection discovers its own service and characteristics.
            mService = null;
            mWriteCharacteristic = null;
            mNotiCharacteristic = null;
            mBluetoothGatt = BluetoothGatt.Connect(mDevice, new BluetoothGattCallback(this));
        }
        public void Disconnect() {
            if (mBluetoothGatt == null) return;
            mBluetoothGatt.Disconnect();
        }
        /// <summary>
        /// False before the first Connect, since no GATT object exists yet.
        /// </summary>
        public bool IsConnected() {
            if (mBluetoothGatt == null) return false;
            return mBluetoothGatt.IsConnect;
        }
        public BtDevice BtDevice {
            get { return mDevice; }
        }
        /// <summary>
        /// Returns false until connected and the write characteristic is found; true only means the
        /// write was issued, because the outcome of WriteCharacteristic is not checked.
        /// </summary>
        internal bool WriteDataFrame(Data.DataFrame frame) {
            if (mBluetoothGatt == null) return false;
            if (!mBluetoothGatt.IsConnect) return false;
            if (mWriteCharacteristic == null) return false;
            mWriteCharacteristic.Value = frame.ToBytes();
            mBluetoothGatt.WriteCharacteristic(mWriteCharacteristic);
            return true;
        }
        #endregion
        private class BluetoothGattCallback : IGattCallback {
            BtDeviceController mController;
            public BluetoothGattCallback(BtDeviceController controller) {
                mController = controller;
            }
            /// <summary>
            /// The listener hears about both states. On connect, service discovery starts, which
            /// drives the lookups below; other states are ignored.
            /// </summary>
            public void OnConnectionStateChange(BluetoothGatt gatt, int newState) {
                switch (newState) {
                    case BluetoothGatt.STATE_DISCONNECTED:
                        if (mController.mListener != null) {
                            mController.mListener.OnConnectionStateChanged(false);
                        }
                        break;
                    case BluetoothGatt.STATE_CONNECTED:
                        if (mController.mListener != null) {
                            mController.mListener.OnConnectionStateChanged(true);
                        }

                        gatt.DiscoveryServices();
                        break;
                }
            }

            public void OnServicesDiscovered(BluetoothGatt gatt, BluetoothGattService service) {
            }

            public void OnCharacteristicDiscovered(BluetoothGatt gatt, BluetoothGattService serivce, BluetoothGattCharacteristic characteristic) {
            }
            /// <summary>
            /// Runs after each characteristic discovery pass. The first pass, started for the write
            /// UUID, stores the write characteristic and starts a second pass for the notify UUID.
            /// The notify lookup is retried on each pass while it is still null, and notifications
            /// are enabled once it is found.
            /// </summary>
            public void OnCharacteristicDiscoveryFinished(BluetoothGatt gatt) {
                if (mController.mWriteCharacteristic == null) {
                    mController.mWriteCharacteristic = gatt.GetCharacteristic(mController.CHAR_WRITE_UUID);
                    gatt.DiscoveryCharacteristicByUUID(mController.mService, mController.CHAR_NOTIF_UUID);
                }
                if (mController.mNotiCharacteristic == null) {
                    mController.mNotiCharacteristic = gatt.GetCharacteristic(mController.CHAR_NOTIF_UUID);
                    if (mController.mNotiCharacteristic != null) {
                        gatt.SetNotification(mController.mNotiCharacteristic);
                    }
                }
            }
            /// <summary>
            /// Only the first lookup counts. If the service is missing, no characteristic discovery
            /// starts and WriteDataFrame keeps returning false.
            /// </summary>
            public void OnServiceDiscoveryFinished(BluetoothGatt gatt) {
                if (mController.mService == null) {
                    mController.mService = gatt.GetService(mController.SERVICE_UUID);
                    if (mController.mService != null) {
                        gatt.DiscoveryCharacteristicByUUID(mController.mService, mController.CHAR_WRITE_UUID);
                    }
                }
            }

            /// <summary>
            /// Notifications and reads feed the same reassembly buffer.
            /// </summary>
            public void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic) {
                mController.handleDataReceived(characteristic.Value);
            }

            public void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic) {
                mController.handleDataReceived(characteristic.Value);
            }
        }

        public IBtDeviceControllerListener Listener {
            get { return mListener; }
            set { mListener = value; }
        }
        /// <summary>
        /// Static, so one lock serialises reception across all controller instances. C# locks are
        /// reentrant, so the recursive call below does not deadlock.
        /// </summary>
        static object receiveLock = new object();
        /// <summary>
        /// Frame layout: 0x55 0xAA, a length byte L at [2], the command at [3], L-4 parameter bytes
        /// from [4], a 16-bit sum with its low byte at [L] and high byte at [L+1], then 0x0D at
        /// [L+2], for L+3 bytes in all. For example, 55 AA 04 01 sums to 0x0104, so the full frame
        /// is 55 AA 04 01 04 01 0D.
        /// </summary>
        protected void handleDataReceived(byte[] value) {
            lock (receiveLock) {
                if (mReceivedBuf == null) {
                    mReceivedBuf = value;
                }
                else {
                    // A pending buffer that does not start with the header is dropped in favour of
                    // the new bytes. A buffer that starts with the header, or is shorter than 2
                    // bytes, gets the new bytes appended.
                    if (mReceivedBuf.Length >= 2 && (mReceivedBuf[0] != 0x55 || mReceivedBuf[1] != 0xaa)) {//not a head
                        mReceivedBuf = value;
                    }
                    else {//a head, or length is not engough to check if this is a head;
                        byte[] newBuf = new byte[mReceivedBuf.Length + value.Length];
                        mReceivedBuf.CopyTo(newBuf, 0);
                        value.CopyTo(newBuf, mReceivedBuf.Length);
                        mReceivedBuf = newBuf;
                    }
                }
                bool isValid = true;
                int nextOffset = 1;
                // These early returns keep the buffer and wait for more bytes.
                if (mReceivedBuf.Length < 2) return;
                if (mReceivedBuf[0] != 0x55 || mReceivedBuf[1] != 0xaa) {
                    isValid = false;
                }
                if (isValid) {
                    if (mReceivedBuf.Length < 3) return;
                    if (mReceivedBuf[2] < 4) {//too short to hold command, checksum and tail
                        isValid = false;
                    }
                }
                if (isValid) {
                    int len = mReceivedBuf[2];
                    // The whole frame has not arrived yet.
                    if (mReceivedBuf.Length < (len + 3)) return;

                    int sumOffset = len;
                    // The sum is stored little-endian and covers every byte before it, header and
                    // length byte included.
                    int receivedSum = mReceivedBuf[sumOffset + 1];
                    receivedSum = (receivedSum << 8) | mReceivedBuf[sumOffset];
                    int calculatedSum = 0;
                    for (int i = 0; i < sumOffset; i++) {
                        calculatedSum += mReceivedBuf[i];
                    }
                    calculatedSum = calculatedSum & 0xffff;
                    if (calculatedSum != receivedSum || mReceivedBuf[sumOffset + 2] != 0x0d) {
                        isValid = false;
                    }
                    // The frame is built even when the checksum or tail fails, but it is passed to
                    // the listener only if it is valid.
                    Data.DataFrame frame = new Data.DataFrame();
                    frame.Cmd = mReceivedBuf[3];
                    // L counts header, length, command and parameters, so removing the 4 fixed
                    // bytes leaves the parameter count.
                    int paramLen = len - 1 - 3;
                    byte[] paramBuf = new byte[paramLen];
                    for (int i = 0; i < paramLen; i++) {
                        paramBuf[i] = mReceivedBuf[i + 4];
                    }
                    frame.Params = paramBuf;

                    if (isValid && mListener != null) {
                        mListener.OnDataReceived(frame);
                    }
                    // The scan moves past this frame whether it was valid or not. Setting isValid
                    // to false sends control into the head search for whatever follows.
                    nextOffset = len + 3;
                    isValid = false;
                }
                // The search starts at index 1 after a bad header, or just past a parsed frame.
                if (!isValid) {//next head
                    int nextHeadOffset = mReceivedBuf.Length - 1;
                    bool foundHead = false;
                    for (int i = nextOffset; i < mReceivedBuf.Length - 1; i++) {
                        if (mReceivedBuf[i] == 0x55 && mReceivedBuf[i + 1] == 0xaa) {
                            nextHeadOffset = i;
                            foundHead = true;
                            break;
                        }
                    }
                    // If no header was found, a final 0x55 is kept as a possibly split header;
                    // otherwise the whole buffer is discarded.
                    if (!foundHead && mReceivedBuf[nextHeadOffset] != 0x55) {
                        nextHeadOffset = mReceivedBuf.Length;
                    }
                    int restLen = mReceivedBuf.Length - nextHeadOffset;
                    if (restLen <= 0) {
                        mReceivedBuf = null;
                    }
                    else {
                        byte[] newBuf = new byte[restLen];
                        for (int i = 0; i < restLen; i++) {
                            newBuf[i] = mReceivedBuf[nextHeadOffset + i];
                        }
                        mReceivedBuf = newBuf;
                        // An empty array appends nothing, so this re-parses the remainder, which
                        // starts with a header or a lone 0x55.
                        handleDataReceived(new byte[0]);//a further frame in the same notification
                    }
                }

            }
        }

        /// <summary>
        /// The callback class reads this to report connection changes and frames.
        /// </summary>
        internal IBtDeviceControllerListener mListener = null;
    }
}
namespace PfmController {
    /// <summary>
    /// Thrown by the BtDeviceController constructor for an already connected device.
    /// </summary>
    public class IllgalParamsException: Exception {
        public IllgalParamsException(string msg)
            : base(msg) {
        }
    }
}
