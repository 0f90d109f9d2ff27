/*
 * Holds what is known about one remote device: its address, connection state, and the services and
 * characteristics found by discovery. Services live in a fixed 20-slot array guarded by locking on
 * that array, and each Service keeps its characteristics in its own 20-slot array. Lookups go
 * either by UUID or by attribute handle. A handle is mapped to the service whose inclusive range
 * contains it, then to a characteristic within that service. Duplicates by UUID and anything
 * beyond 20 entries are ignored.
 */
using System;

namespace BleController
{
	public class BtDevice
	{
		public string Name { get; internal set; }

		public bool IsConnected { get; internal set; }

		public byte[] Address { get; internal set; }

		/// <summary>
		/// Keeps this initial value until OnDeviceConnected stores the handle reported by the
		/// manager.
		/// </summary>
		private ushort mConnectHandle = 0xFFFE;

		internal BtDevice()
		{
		}

		public override string ToString()
		{
			String name = Name;
			byte[] addr = Address;
			// Without a name, the address is shown as six decimal bytes joined by colons; for
			// example, bytes 0x0A and 0xFF appear as 10 and 255.
			if ((name == null) || (name.Length == 0))
			{
				return String.Format("{0}:{1}:{2}:{3}:{4}:{5}",
					addr[0], addr[1], addr[2], addr[3], addr[4], addr[5]);
			}
			else
			{
				return name;
			}
		}

		/// <summary>
		/// Two devices are equal when their address type and first six address bytes match; the
		/// name and connection state are not compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is BtDevice))
			{
				return false;
			}
			BtDevice other = (BtDevice)obj;
			byte[] otherAddr = other.Address;
			byte type = other.AddressType;
			if (type != AddressType)
			{
				return false;
			}
			byte[] addr = Address;
			for (int i = 0; i < 6; i++)
			{
				if (addr[i] != otherAddr[i])
				{
					return false;
				}
			}
			return true;
		}

		internal byte AddressType { get; set; }

		internal ushort ConnectHandle
		{
			get { return mConnectHandle; }
			set { mConnectHandle = value; }
		}

		private int mServiceCnt = 0;
		private Service[] mServices = new Service[20];

		internal Service GetService(UUID uuid)
		{
			bool lockTaken = false;
			try
			{
				// The service array itself is the lock for every method here, and it also guards
				// the count.
				System.Threading.Monitor.Enter(mServices, ref lockTaken);
				for (int i = 0; i < mServiceCnt; i++)
				{
					Service service = mServices[i];
					if (service.Uuid.Equals(uuid))
					{
						return service;
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(mServices);
				}
			}
			return null;
		}

        internal Service GetService(ushort charHandle)
        {
			bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(mServices, ref lockTaken);
                for (int i = 0; i < mServiceCnt; i++)
                {
                    Service service = mServices[i];
                    // The range is inclusive: a service with StartHandle 12 and EndHandle 15 owns
                    // handles 12 through 15.
                    if ((charHandle >= service.StartHandle) && (charHandle <= service.EndHandle))
                    {
                        return service;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
					System.Threading.Monitor.Exit(mServices);
                }
            }
            return null;
        }

		internal Service[] Services()
		{
			Service[] list;
            int i;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(mServices, ref lockTaken);
				// Copies the filled slots into a new array, so callers get a snapshot sized to the
				// current count.
				list = new Service[mServiceCnt];
                for (i = 0; i < mServiceCnt; i++)
                {
                    list[i] = mServices[i];
                }
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(mServices);
				}
			}
			return list;
		}

        internal Characteristic GetCharacteristic(UUID uuid)
        {
			Service service = null;
			Characteristic ch;
            int i;
			bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(mServices, ref lockTaken);
                // Services are searched in discovery order, and the first match wins.
                for (i = 0; i < mServiceCnt; i++)
                {
                    service = mServices[i];
                    ch = service.GetCharacteristic(uuid);
                    if (ch != null)
                    {
                        return ch;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
					System.Threading.Monitor.Exit(mServices);
                }
            }
			return null;
        }

        internal Characteristic GetCharacteristic(UInt16 handle)
        {
			bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(mServices, ref lockTaken);
                for (int i = 0; i < mServiceCnt; i++)
                {
                    Service service = mServices[i];
					// Only the first service whose range covers the handle is asked, and its
					// result, even null, is returned without checking later services.
					if ((handle >= service.StartHandle) && (handle <= service.EndHandle))
					{
						return service.GetCharacteristic(handle);	
					}
                }
            }
            finally
            {
                if (lockTaken)
                {
					System.Threading.Monitor.Exit(mServices);
                }
            }
			return null;
        }

		internal void AddService(Service service)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(mServices, ref lockTaken);
				// The lock is already held here; Monitor lets the same thread take it again, so
				// this nested GetService call does not block.
				if (GetService(service.Uuid) != null)
				{
					return;
				}
				// Once 20 services are stored, further services are dropped without any error.
				if (mServiceCnt == mServices.Length)
				{
					return;
				}
				mServices[mServiceCnt] = service;
				mServiceCnt++;
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(mServices);
				}
			}
		}
	}

	internal class Service
	{
		internal UInt16 StartHandle { get; set; }

		internal UInt16 EndHandle { get; set; }

		public UUID Uuid { get; internal set; }

		/// <summary>
		/// Unlike BtDevice, Service takes no lock of its own.
		/// </summary>
		private int mCharacteristicCount = 0;
		private Characteristic[] mCharacteristics = new Characteristic[20];

		public Characteristic GetCharacteristic(UUID uuid)
		{
            Characteristic ch;
			for (int i = 0; i < mCharacteristicCount; i++)
			{
				ch = mCharacteristics[i];
				if (uuid.Equals(ch.Uuid))
				{
					return ch;
				}
			}
			return null;
		}

        public Characteristic GetCharacteristic(UInt16 handle)
        {
            Characteristic ch;
            for (int i = 0; i < mCharacteristicCount; i++)
            {
                ch = mCharacteristics[i];
                // A handle matches a characteristic's readable handle, its writable handle or its
                // readable handle plus 2; for example, readable handle 16 also matches 18.
                if ((handle == ch.ReadableHandle) || (handle == ch.WritableHandle) || (handle == (ch.ReadableHandle + 2)))
                {
                    return ch;
                }
            }
            return null;
        }

        internal void AddCharacteristic(Characteristic characteristic)
		{
			// Same rules as AddService: duplicate UUIDs and additions past 20 are ignored.
			if (GetCharacteristic(characteristic.Uuid) != null)
			{
				return;
			}
			if (mCharacteristicCount == mCharacteristics.Length)
			{
				return;
			}
			mCharacteristics[mCharacteristicCount] = characteristic;
			mCharacteristicCount++;
		}
	}

	internal class Characteristic
	{
        internal UInt16 ReadableHandle { get; set; }

        internal UInt16 WritableHandle { get; set; }

		/// <summary>
		/// Set from the byte reported during discovery; the GATT_PROP constants below are
		/// single-bit masks.
		/// </summary>
		internal Byte Permission { get; set; }

		public UUID Uuid { get; internal set; }

		// Characteristic property definitions see Core_v4.0 Vol3 PartG 3.3.1.1
		internal const int GATT_PROP_BCAST = 0x01;
		internal const int GATT_PROP_READ = 0x02;
		internal const int GATT_PROP_WRITE_NO_RSP = 0x04;
		internal const int GATT_PROP_WRITE = 0x08;
		internal const int GATT_PROP_NOTIFY = 0x10;
		internal const int GATT_PROP_INDICATE = 0x20;
		internal const int GATT_PROP_AUTHEN = 0x40;
		internal const int GATT_PROP_EXTENDED = 0x80;
	}
}
