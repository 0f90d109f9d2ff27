/*
 * Public wrappers that expose discovered services and characteristics while keeping the internal
 * Service and Characteristic objects hidden.
 */
namespace BleController
{
	public class BluetoothGattService
	{
		internal Service Service { get; set; }

		public BluetoothGattCharacteristic GetCharacteristic(UUID uuid)
		{
			Characteristic ch = Service.GetCharacteristic(uuid);
			if (ch == null)
			{
				return null;
			}
			BluetoothGattCharacteristic characteristic = new BluetoothGattCharacteristic();
			characteristic.Characteristic = ch;
			return characteristic;
		}
	}

	public class BluetoothGattCharacteristic
	{
		internal Characteristic Characteristic { get; set; }

		/// <summary>
		/// Holds the bytes to write, or the bytes received in an event.
		/// </summary>
		public byte[] Value { get; set; }
	}
}
