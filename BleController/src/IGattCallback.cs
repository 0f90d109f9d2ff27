/*
 * Declares the callbacks a listener implements to learn of GATT events: connection state changes,
 * each discovered service and characteristic, the end of each discovery phase, and characteristic
 * reads and value changes.
 */
namespace BleController
{
    public interface IGattCallback
    {
        # region GATT part.
        void OnConnectionStateChange(BluetoothGatt gatt, int newState);
        void OnServicesDiscovered(BluetoothGatt gatt, BluetoothGattService service);
        void OnCharacteristicDiscovered(BluetoothGatt gatt, BluetoothGattService serivce, BluetoothGattCharacteristic characteristic);
        void OnCharacteristicDiscoveryFinished(BluetoothGatt gatt);
        void OnServiceDiscoveryFinished(BluetoothGatt gatt);
        void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic);
        void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic);

        # endregion // GATT part
    }
}
