/*
 * Tracks one GATT connection per Bluetooth device on top of a shared, static device manager.
 * Connect creates or reuses an entry in a static list, subscribes it to every manager event and
 * asks the manager to connect. Because every entry hears every event, each handler first checks
 * the device address or connection handle. A 3-second timer abandons a connection that is still
 * pending, and a successful connect starts a background thread that sends queued writes in 20-byte
 * chunks. Disconnection or serial port closure removes the entry and its subscriptions, and
 * BtDeviceManager must be set before Connect, which uses the manager directly.
 */
using System;
using System.Collections.Generic;
using System.Timers;

namespace BleController
{
	public class BluetoothGatt
	{
		/// <summary>
		/// These constants are the values kept in State and passed to OnConnectionStateChange; a
		/// new instance starts at STATE_UNCONNECTED.
		/// </summary>
		public const int STATE_UNCONNECTED = 4;

		public const int STATE_CONNECTED = 2;

		public const int STATE_CONNECTING = 1;

		public const int STATE_DISCONNECTED = 0;

		public const int STATE_DISCONNECTING = 3;

		public int State { get; internal set; }

		public BtDevice Device
		{
			get { return device; }
		}

		/// <summary>
		/// Shared by all instances and guarded by locking on the list itself; it holds every
		/// instance that is currently subscribed to the manager's events.
		/// </summary>
		protected static List<BluetoothGatt> mBluetoothGatts = new List<BluetoothGatt>();

		/// <summary>
		/// One manager serves every instance; Connect, Disconnect and the discovery and write
		/// methods call it without a null check.
		/// </summary>
		protected static BtDeviceManager manager;

		protected IGattCallback callback;

		protected BtDevice device;

		/// <summary>
		/// Fires once, 3000 ms after construction, to end a connection that never completed.
		/// </summary>
		protected Timer mTimer;

		/// <summary>
		/// WriteCharacteristic fills this queue and the write thread drains it; the list object is
		/// also the monitor that both sides lock and signal on.
		/// </summary>
		private LinkedList<PendingWrite> mPendingWrites = new LinkedList<PendingWrite>();

		private class PendingWrite
		{
			public Characteristic Characteristic { get; set; }

			public byte[] Values { get; set; }

			public PendingWrite(Characteristic characteristic, byte[] values)
			{
				this.Characteristic = characteristic;
				this.Values = values;
			}
		}

		/// <summary>
		/// Both arguments are required, and the timer starts here, so the 3-second window counts
		/// from creation.
		/// </summary>
		internal BluetoothGatt(BtDevice device, IGattCallback callback)
		{
			if (device == null)
			{
				throw new NullReferenceException();
			}
			if (callback == null)
			{
				throw new NullReferenceException();
			}
			State = STATE_UNCONNECTED;
			this.device = device;
			this.callback = callback;
			mTimer = new Timer(3000);
			mTimer.Elapsed += new ElapsedEventHandler(HandleTimer);
			mTimer.Enabled = true;
			mTimer.Start();
		}

		public static BtDeviceManager BtDeviceManager
		{
			get { return BluetoothGatt.manager; }
			// Replacing a non-null manager with a different one drops all instances first. This
			// runs before the assignment, so their handlers come off the old manager rather than
			// the new one. Setting the first manager, or the same one again, leaves the list
			// untouched.
			set
			{
				if ((BluetoothGatt.manager != value) && (BluetoothGatt.manager != null))
				{
					DeleteAllBluetoothGatts();
				}
				BluetoothGatt.manager = value;
			}
		}

		public static BluetoothGatt Connect(BtDevice device, IGattCallback callback)
		{
			manager.CancelDiscovery();
			// An existing instance for an equal device (same address type and six address bytes)
			// is reused and keeps its original callback, so the callback passed here is then
			// unused.
			BluetoothGatt gatt = GetGattByDevice(device);
			if (gatt == null)
			{
				gatt = new BluetoothGatt(device, callback);
				AddBluetoothGatt(gatt);
			}
			// State becomes CONNECTING before the manager is asked to connect, so HandleTimer can
			// tell that the connection is still pending.
			gatt.State = STATE_CONNECTING;
			manager.ConnectDevice(device);
			return gatt;
		}

        public static BluetoothGatt[] BluetoothGatts
        {
            get
            {
				// Returns a snapshot copy, so callers can iterate over it while other threads add
				// or remove entries.
				bool lockTaken = false;
				BluetoothGatt[] resultGatts;
                try
                {
                    System.Threading.Monitor.Enter(mBluetoothGatts, ref lockTaken);
                    resultGatts = mBluetoothGatts.ToArray();
                }
                finally
                {
                    if (lockTaken)
                    {
						System.Threading.Monitor.Exit(mBluetoothGatts);
                    }
                }
                return resultGatts;
            }
        }

		protected static void AddBluetoothGatt(BluetoothGatt gatt)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(mBluetoothGatts, ref lockTaken);
				// The subscription happens under the list lock together with the add, so the list
				// and the set of subscribed instances stay in step; with no manager set, the
				// instance is listed but receives no events.
				gatt.InitBtDeviceManager();
				mBluetoothGatts.Add(gatt);
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(mBluetoothGatts);
				}
			}
		}

		protected static void DeleteBluetoothGatt(BluetoothGatt gatt)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(mBluetoothGatts, ref lockTaken);
				// Unsubscribes before removal so a removed instance gets no further callbacks;
				// List.Remove just returns false for an instance that is not in the list.
				gatt.ReleaseBtDeviceManager();
				mBluetoothGatts.Remove(gatt);
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(mBluetoothGatts);
				}
			}
		}

		protected static void DeleteAllBluetoothGatts()
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(mBluetoothGatts, ref lockTaken);
				foreach (BluetoothGatt gatt in mBluetoothGatts)
				{
					gatt.ReleaseBtDeviceManager();
				}
				mBluetoothGatts.Clear();
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(mBluetoothGatts);
				}
			}
		}

		/// <summary>
		/// Linear search using BtDevice.Equals; the method returns from inside the try block, and
		/// the finally block still releases the lock.
		/// </summary>
		protected static BluetoothGatt GetGattByDevice(BtDevice device)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(mBluetoothGatts, ref lockTaken);
				foreach (BluetoothGatt gatt in mBluetoothGatts)
				{
					if (gatt.device.Equals(device))
					{
						return gatt;
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(mBluetoothGatts);
				}
			}
			return null;
		}

		public void Disconnect()
		{
			// Already down or going down: nothing to do, and no second callback is raised.
			if ((State == STATE_DISCONNECTED) || (State == STATE_DISCONNECTING))
			{
				return;
			}
			// With no link established yet, the disconnect is reported at once and the instance is
			// removed; the manager is still told to disconnect below.
			if ((State == STATE_CONNECTING) || (State == STATE_UNCONNECTED))
			{
				device.IsConnected = false;
				State = STATE_DISCONNECTED;
				callback.OnConnectionStateChange(this, STATE_DISCONNECTED);
				DeleteBluetoothGatt(this);
			}
			else
			{
				// When connected, this only marks the state as DISCONNECTING; the callback and
				// removal wait for OnDeviceDisconnected with the matching handle.
				State = STATE_DISCONNECTING;
			}
			manager.DisconnectDevice(device);
		}

		public bool IsConnect
		{
			get { return device.IsConnected; }
		}

		public void DiscoveryServices()
		{
			manager.DiscAllPrimaryServices(device);
		}

		public void DiscoveryServiceByUUID(UUID uuid)
		{
			manager.DiscPrimaryServiceByUUID(device, uuid);
		}

		public void DiscoveryCharacteristicByUUID(BluetoothGattService service, UUID uuid)
		{
			manager.DiscCharacteristicByUUID(device, service.Service, uuid);
		}

		/// <summary>
		/// Wraps the cached result of earlier discovery and returns null until that service has
		/// been discovered; each call returns a new wrapper around the same Service object.
		/// </summary>
		public BluetoothGattService GetService(UUID uuid)
		{
			Service srv = device.GetService(uuid);
			if (srv == null)
			{
				return null;
			}
			BluetoothGattService service = new BluetoothGattService();
			service.Service = srv;
			return service;
		}

		/// <summary>
		/// Searches every discovered service of the device and returns the first characteristic
		/// with this UUID, or null.
		/// </summary>
		public BluetoothGattCharacteristic GetCharacteristic(UUID uuid)
		{
			Characteristic ch = device.GetCharacteristic(uuid);
			if (ch == null)
			{
				return null;
			}
			BluetoothGattCharacteristic characteristic = new BluetoothGattCharacteristic();
			characteristic.Characteristic = ch;
			return characteristic;
		}

		public void ReadCharacteristic(BluetoothGattCharacteristic characteristic)
		{
		}

		public void WriteCharacteristic(BluetoothGattCharacteristic characteristic)
		{
			// While not connected, writes are dropped without notice instead of being queued.
			if (!device.IsConnected)
			{
				return;
			}

			try
			{
				System.Threading.Monitor.Enter(mPendingWrites);
				// Queues the characteristic together with its current Value array; the write
				// thread sends frames in the order they arrive.
				mPendingWrites.AddLast(new PendingWrite(characteristic.Characteristic, characteristic.Value));
				// Wakes the write thread if it is waiting on an empty queue.
				System.Threading.Monitor.PulseAll(mPendingWrites);
			}
			finally
			{
				System.Threading.Monitor.Exit(mPendingWrites);
			}
		}

		/// <summary>
		/// 超时未连接上，断开连接
		/// </summary>
		/// <param name="source">Source.</param>
		/// <param name="e">E.</param>
		protected void HandleTimer(Object source, ElapsedEventArgs e)
		{
			// Fires once: a connection still pending after 3 s is abandoned through Disconnect,
			// which reports DISCONNECTED and removes this instance. In any other state the timer
			// just stops.
			if (State == STATE_CONNECTING)
			{
				Disconnect();
			}
			mTimer.Stop();
			mTimer.Dispose();
		}

		protected void RunWriteThread()
		{
			// Runs on its own background thread for each connection and ends when IsConnect turns
			// false; anything still queued at that point is not sent.
			int writeTime = Environment.TickCount;
			while (IsConnect)
			{
				int currentTime = Environment.TickCount;
				// Keeps at least 5 ms between the end of one frame and the start of the next; for
				// example, 2 ms after the last frame it sleeps for 3 ms.
				if ((currentTime - writeTime) < 5)
				{
					System.Threading.Thread.Sleep(5 - (currentTime - writeTime));
				}

				PendingWrite frame = null;
                try
                {
                    System.Threading.Monitor.Enter(mPendingWrites);

                    if (mPendingWrites.Count == 0)
                    {
                        // Waits at most 100 ms for a pulse and then loops to recheck IsConnect, so
                        // a disconnect is noticed even when nothing is queued.
                        System.Threading.Monitor.Wait(mPendingWrites, 100);
                    }
                    else
                    {
						frame = mPendingWrites.First.Value;
						mPendingWrites.RemoveFirst();
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(mPendingWrites);
                }

				if (frame != null)
				{
                    // Splits the frame into chunks of up to 20 bytes. For example, 45 bytes go out
                    // as 20, 20 and 5, with 300 ms after each middle chunk and 100 ms after the
                    // last, so about 700 ms in all. An empty array sends nothing.
                    byte[] values = frame.Values;
					int oldPos = 0;
					int writeBytes = 20;
					while (oldPos < values.Length)
					{
						if (values.Length - oldPos < writeBytes)
						{
							writeBytes = values.Length - oldPos;
						}
						byte[] chunk = new byte[writeBytes];
						for (int i = 0; i < writeBytes; i++)
						{
							chunk[i] = values[i + oldPos];
						}
						manager.WriteCharValues(chunk, frame.Characteristic, device);
						oldPos += writeBytes;
						if (oldPos == values.Length)
						{
							System.Threading.Thread.Sleep(100);
						}
						else
						{
							System.Threading.Thread.Sleep(300);
						}
					}
					// Taken after the final sleep, so the 5 ms gap comes on top of the 100 ms
					// pause.
					writeTime = Environment.TickCount;
				}
			}
		}

		public void SetNotification(BluetoothGattCharacteristic characteristic)
		{
			// Ignored while the device is not connected.
			if (!device.IsConnected)
			{
				return;
			}
			manager.SetNotification(characteristic.Characteristic, device);
		}

		/// <summary>
		///  GATT连接成功
		/// </summary>
		/// <param name="addr"></param>
		/// <param name="addrType"></param>
		protected void OnDeviceConnected(byte[] addr, byte addrType, UInt16 connectHandle)
		{
			// Every instance hears every connect event, so this one accepts it only when the
			// address type and the first six address bytes match its own device.
			byte[] address = device.Address;
			byte type = device.AddressType;
			if (type != addrType)
			{
				return;
			}
			for (int i = 0; i < 6; i++)
			{
				if (address[i] != addr[i])
				{
					return;
				}
			}
			// The handle saved here is what all later handlers compare against to pick out events
			// for this device.
			State = STATE_CONNECTED;
			device.ConnectHandle = connectHandle;
			device.IsConnected = true;
			// One write thread starts per successful connect, and it stops by itself once
			// IsConnected is false.
			System.Threading.Thread thread = new System.Threading.Thread(RunWriteThread);
			thread.IsBackground = true;
			thread.Start();
			callback.OnConnectionStateChange(this, STATE_CONNECTED);
			// Stopping the timer keeps HandleTimer from tearing down a connection that has just
			// succeeded.
			mTimer.Stop();
			mTimer.Dispose();
		}

		/// <summary>
		/// 连接断开
		/// </summary>
		/// <param name="connectHandle"></param>
		protected void OnDeviceDisconnected(UInt16 connectHandle)
		{
			// Only the disconnect for this device's own handle counts; the others belong to other
			// instances.
			if (device.ConnectHandle != connectHandle)
			{
				return;
			}
			// Follows the same sequence as the pending case in Disconnect: the flag is cleared
			// (which also ends the write thread), the callback is raised, and then the instance is
			// removed and unsubscribed.
			device.IsConnected = false;
			State = STATE_DISCONNECTED;
			callback.OnConnectionStateChange(this, STATE_DISCONNECTED);
			DeleteBluetoothGatt(this);
		}

		/// <summary>
		/// 发现primary services
		/// </summary>
		/// <param name="startHandle"></param>
		/// <param name="endHandle"></param>
		/// <param name="serviceUUID"></param>
		/// <param name="connectHandle"></param>
		protected void OnServiceDiscovered(UInt16 startHandle, UInt16 endHandle, UUID serviceUUID, UInt16 connectHandle)
		{
			if (device.ConnectHandle != connectHandle)
			{
				return;
			}
			// The service records its inclusive handle range, which is later used to map
			// characteristic handles back to it.
			Service srv = new Service();
			srv.StartHandle = startHandle;
			srv.EndHandle = endHandle;
			srv.Uuid = serviceUUID;
			// AddService ignores a UUID it already knows, but the callback below still fires with
			// the newly built Service object.
			device.AddService(srv);
			BluetoothGattService service = new BluetoothGattService();
			service.Service = srv;
			if (callback != null)
			{
				callback.OnServicesDiscovered(this, service);
			}
		}

		protected void OnServiceDiscoveryFinished(UInt16 connectHandle)
		{
			if (connectHandle != device.ConnectHandle)
			{
				return;
			}
			if (callback != null)
			{
				callback.OnServiceDiscoveryFinished(this);
			}
		}

		/// <summary>
		/// 发现characteristic
		/// </summary>
		/// <param name="readableHandle"></param>
		/// <param name="writtableHandle"></param>
		/// <param name="permission"></param>
		/// <param name="charUUID"></param>
		/// <param name="connectHandle"></param>
		protected void OnCharacteristicDiscovered(UInt16 readableHandle, UInt16 writtableHandle, byte permission, UUID charUUID, UInt16 connectHandle)
		{
			if (connectHandle != device.ConnectHandle)
			{
				return;
			}
			// The owning service is the one whose handle range contains the readable handle; a
			// characteristic outside every known range is dropped, so services must be discovered
			// first.
			Service service = device.GetService(readableHandle);
			if (service == null)
			{
				return;
			}
			Characteristic ch = new Characteristic();
			ch.ReadableHandle = readableHandle;
			ch.WritableHandle = writtableHandle;
			ch.Permission = permission;
			ch.Uuid = charUUID;
			service.AddCharacteristic(ch);
			BluetoothGattCharacteristic characteristic = new BluetoothGattCharacteristic();
			characteristic.Characteristic = ch;
			BluetoothGattService srv = new BluetoothGattService();
			srv.Service = service;
			if (callback != null)
			{
				callback.OnCharacteristicDiscovered(this, srv, characteristic);
			}
		}

		protected void OnCharacteristicDiscoveryFinished(UInt16 connectHandle)
		{
			if (connectHandle != device.ConnectHandle)
			{
				return;
			}
			if (callback != null)
			{
				callback.OnCharacteristicDiscoveryFinished(this);
			}
		}

		/// <summary>
		/// characteristic改变
		/// </summary>
		/// <param name="handle"></param>
		/// <param name="value"></param>
		protected void OnCharacteristicChanged(UInt16 handle, UInt16 connectHandle, byte[] value)
		{
			if (connectHandle != device.ConnectHandle)
			{
				return;
			}
			// The handle may be the readable handle, the writable handle or the readable handle
			// plus 2, as matched in Service.GetCharacteristic; unknown handles are ignored.
			Characteristic ch = device.GetCharacteristic(handle);
			if (ch == null)
			{
				return;
			}
			BluetoothGattCharacteristic characteristic = new BluetoothGattCharacteristic();
			characteristic.Characteristic = ch;
			characteristic.Value = value;
			callback.OnCharacteristicChanged(this, characteristic);
		}

		/// <summary>
		/// characteristic读取
		/// </summary>
		/// <param name="value"></param>
		protected void OnCharacteristicReaded(UInt16 handle, UInt16 connectHandle, byte[] value)
		{
			if (connectHandle != device.ConnectHandle)
			{
				return;
			}
			// Uses the same handle lookup as OnCharacteristicChanged; the read bytes are reported
			// through OnCharacteristicRead.
			Characteristic ch = device.GetCharacteristic(handle);
			if (ch == null)
			{
				return;
			}
			BluetoothGattCharacteristic characteristic = new BluetoothGattCharacteristic();
			characteristic.Characteristic = ch;
			characteristic.Value = value;
			callback.OnCharacteristicRead(this, characteristic);
		}

		/// <summary>
		/// serial port关闭
		/// </summary>
		protected void OnSerialPortClosed()
		{
			// Unlike the other handlers there is no handle check, so closing the serial port
			// disconnects and removes every instance.
			device.IsConnected = false;
			State = STATE_DISCONNECTED;
			callback.OnConnectionStateChange(this, STATE_DISCONNECTED);
			DeleteBluetoothGatt(this);
		}

		/// <summary>
		/// Every instance subscribes to all nine manager events; with no manager set, it subscribes
		/// to nothing.
		/// </summary>
		protected void InitBtDeviceManager()
		{
			if (manager == null)
			{
				return;
			}
			manager.DeviceConnected += new BtDeviceManager.DeviceConnectedHandle(OnDeviceConnected);
            manager.DeviceDisconnected += new BtDeviceManager.DeviceDisconnectedHandle(OnDeviceDisconnected);
            manager.ServiceDiscovered += new BtDeviceManager.ServicesDiscoveredHandle(OnServiceDiscovered);
			manager.ServiceDiscoveryFinished += new BtDeviceManager.ServiceDiscoveryFinishedHandle(OnServiceDiscoveryFinished);
            manager.CharacteristicDiscovered += new BtDeviceManager.CharacteristicDiscoveredHandle(OnCharacteristicDiscovered);
			manager.CharacteristicDiscoveryFinished += new BtDeviceManager.CharacteristicDiscoveryFinishedHandle(OnCharacteristicDiscoveryFinished);
            manager.CharacteristicChanged += new BtDeviceManager.CharacteristicChangedHandle(OnCharacteristicChanged);
            manager.CharacteristicReaded += new BtDeviceManager.CharacteristicReadedHandle(OnCharacteristicReaded);
            manager.SerialPortClosed += new BtDeviceManager.SerialPortClosedHandle(OnSerialPortClosed);
		}

		protected void ReleaseBtDeviceManager()
		{
			if (manager == null)
			{
				return;
			}
			// Removing works with new delegate objects because delegates to the same method on the
			// same instance compare equal.
			manager.DeviceConnected -= new BtDeviceManager.DeviceConnectedHandle(OnDeviceConnected);
			manager.DeviceDisconnected -= new BtDeviceManager.DeviceDisconnectedHandle(OnDeviceDisconnected);
            manager.ServiceDiscovered -= new BtDeviceManager.ServicesDiscoveredHandle(OnServiceDiscovered);
			manager.ServiceDiscoveryFinished -= new BtDeviceManager.ServiceDiscoveryFinishedHandle(OnServiceDiscoveryFinished);
            manager.CharacteristicDiscovered -= new BtDeviceManager.CharacteristicDiscoveredHandle(OnCharacteristicDiscovered);
			manager.CharacteristicDiscoveryFinished -= new BtDeviceManager.CharacteristicDiscoveryFinishedHandle(OnCharacteristicDiscoveryFinished);
            manager.CharacteristicChanged -= new BtDeviceManager.CharacteristicChangedHandle(OnCharacteristicChanged);
            manager.CharacteristicReaded -= new BtDeviceManager.CharacteristicReadedHandle(OnCharacteristicReaded);
            manager.SerialPortClosed -= new BtDeviceManager.SerialPortClosedHandle(OnSerialPortClosed);
		}
	}
}
