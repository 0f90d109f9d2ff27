/*
 * Keeps one process-wide list of PfmDevice objects, looked up by Bluetooth address, and relays
 * their events to one pool listener. Connect creates a new PfmDevice for a Bluetooth device that
 * is not already connected and stores it, replacing any earlier entry for the same device.
 * Instrument info is split into one callback per info type, and finished data records are passed
 * through. All list access is guarded by locking mDevices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BleController;

namespace PfmDevicesPool
{
	public class PfmDevicesPool : PfmDevice.IPfmDeviceListener
	{
		public interface IPfmDevicesPoolListener
		{
			void OnDevicesListChanged();
			void OnConnected(PfmDevice device);
			void OnDisconnected(PfmDevice device);
			void OnStateChanged(PfmDevice device);
			void OnDataReceived(Data.PfmDataRecord record, PfmDevice device);

			void OnDeviceSNReceived(String deviceSN, PfmDevice device);
			void OnFactoryNameReceived(String FactoryName, PfmDevice device);
			void OnDeviceNameReceived(String deviceName, PfmDevice device);
			void OnDeviceTypeReceived(String deviceType, PfmDevice device);
			void OnProductDateReceived(String productDate, PfmDevice device);
			void OnFirmwareVersionReceived(String firmwareVersion, PfmDevice device);
			void OnPCBVersionReceived(String pcbVersion, PfmDevice device);
			void OnPCBAVersionReceived(String pcbaVersion, PfmDevice device);
		}

		/// <summary>
		/// Also serves as the lock object for creating the single instance.
		/// </summary>
		protected static String TAG = "PfmDevicesPool";

		protected static PfmDevicesPool mPool;

		protected IPfmDevicesPoolListener mListener;

		protected List<PfmDevice> mDevices = new List<PfmDevice>();

		protected PfmDevicesPool()
		{
		}

		/// <summary>
		/// Double-checked: the unlocked read skips the lock once the instance exists, and the
		/// second check under the lock stops two threads from both creating one.
		/// </summary>
		public static PfmDevicesPool GetInstance()
		{
			if(mPool != null)
			{
				return mPool;
			}

			lock(TAG)
			{
				if(mPool != null)
				{
					return mPool;
				}
				mPool = new PfmDevicesPool();
				return mPool;
			}
		}

		public void Init()
		{
		}

		/// <summary>
		/// Returns false when the Bluetooth device already reports a connection, or when a stored
		/// device with the same address is connected. Otherwise a new PfmDevice is always built,
		/// even if one with that address is stored, and AddPfmDevice replaces the old entry.
		/// </summary>
		public Boolean Connect(BtDevice device)
		{
			if(device.IsConnected)
			{
				// any PFM device can be connected only once
				return false;
			}

			lock(mDevices)
			{
				// Try to find already stored PFM device by its address
				PfmDevice pfmDevice = GetPfmDevice(device);
				if(pfmDevice != null && pfmDevice.IsConnected())
				{
					return false;
				}
				pfmDevice = new PfmDevice(device);
				// The listener is set before Connect so the state change that Connect raises
				// reaches the pool.
				pfmDevice.Listener = this;
				pfmDevice.Connect();
				AddPfmDevice(pfmDevice);
				return true;
			}
		}

		public PfmDevicesPool.IPfmDevicesPoolListener Listener { set { mListener = value; } }

		/// <summary>
		/// A linear search that compares addresses byte by byte. Addresses of different lengths
		/// never match, for example a 6-byte and a 4-byte address. Returns the first match, or null
		/// if there is none.
		/// </summary>
		public PfmDevice GetPfmDevice(BtDevice device)
		{
			lock(mDevices)
			{
				foreach(PfmDevice pfmDevice in mDevices)
				{
					Byte[] pfmDeviceAddress = pfmDevice.BtDevice.Address;
					// Check addresses to be of the same length
					if(pfmDeviceAddress.Length == device.Address.Length)
					{
						Boolean allEqual = true;
						for(Int32 i = 0; i < pfmDeviceAddress.Length; i++)
						{
							if(pfmDeviceAddress[i] != device.Address[i])
							{
								allEqual = false;
								break;
							}
						}
						if(allEqual)
						{
							return pfmDevice;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Same search as the overload above, taking a raw address instead of a BtDevice.
		/// </summary>
		public PfmDevice GetPfmDevice(Byte[] address)
		{
			lock(mDevices)
			{
				foreach(PfmDevice pfmDevice in mDevices)
				{
					Byte[] pfmDeviceAddress = pfmDevice.BtDevice.Address;
					// Check addresses to be of the same length
					if(pfmDeviceAddress.Length == address.Length)
					{
						Boolean allEqual = true;
						for(Int32 i = 0; i < pfmDeviceAddress.Length; i++)
						{
							if(pfmDeviceAddress[i] != address[i])
							{
								allEqual = false;
								break;
							}
						}
						if(allEqual)
						{
							return pfmDevice;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Returns a copy, so callers can iterate without holding the lock while devices are added.
		/// </summary>
		public PfmDevice[] GetPfmDevices()
		{
			lock(mDevices)
			{
				return mDevices.ToArray();
			}
		}

		/// <summary>
		/// Replacement matches on BtDevice.Equals, not on the address bytes that GetPfmDevice
		/// compares.
		/// </summary>
		protected void AddPfmDevice(PfmDevice device)
		{
			lock(mDevices)
			{
				// Try to find already stored PFM device by its Bluetooth device
				PfmDevice storedDevice = null;
				foreach(PfmDevice pfm in mDevices)
				{
					if(device.BtDevice.Equals(pfm.BtDevice))
					{
						storedDevice = pfm;
						break;
					}
				}

				// Remove stored PFM device from the list
				if(storedDevice != null)
				{
					mDevices.Remove(storedDevice);
					// Clearing the old device's listener stops its remaining callbacks from
					// reaching the pool.
					storedDevice.Listener = null;
				}

				// Add new PFM device into the list
				mDevices.Add(device);

				// Notify listener
				if(mListener != null)
				{
					// Called while mDevices is locked. A listener that calls back into the pool on
					// the same thread can re-enter, because Monitor locks are reentrant.
					mListener.OnDevicesListChanged();
				}
			}
		}

		#region PfmDevice.IPfmDeviceListener members

		void PfmDevice.IPfmDeviceListener.OnConnected(PfmDevice device)
		{
			if(mListener != null)
			{
				mListener.OnConnected(device);
			}
		}

		void PfmDevice.IPfmDeviceListener.OnDisconnected(PfmDevice device)
		{
			if(mListener != null)
			{
				mListener.OnDisconnected(device);
			}
		}

		void PfmDevice.IPfmDeviceListener.OnStateChanged(PfmDevice device)
		{
			if(mListener != null)
			{
				mListener.OnStateChanged(device);
			}
		}

		/// <summary>
		/// Battery state is not forwarded to the pool listener.
		/// </summary>
		void PfmDevice.IPfmDeviceListener.OnBatteryStateChanged(PfmController.Data.BTBatteryState state, PfmDevice device)
		{
		}

		void PfmDevice.IPfmDeviceListener.OnInstrumentInfoReceived(PfmController.Data.BTInstrumentInfo instInfo, PfmDevice device)
		{
			if(mListener == null)
			{
				return;
			}
			// Each known info type goes to its own callback; any other type is ignored.
			switch(instInfo.Type)
			{
				case PfmController.Data.BTInstrumentInfo.IN_FACTORY_NAME:
					mListener.OnFactoryNameReceived(instInfo.Value, device);
					break;
				case PfmController.Data.BTInstrumentInfo.IN_INST_NAME:
					mListener.OnDeviceNameReceived(instInfo.Value, device);
					break;
				case PfmController.Data.BTInstrumentInfo.IN_INST_TYPE:
					mListener.OnDeviceTypeReceived(instInfo.Value, device);
					break;
				case PfmController.Data.BTInstrumentInfo.IN_INST_SN:
					mListener.OnDeviceSNReceived(instInfo.Value, device);
					break;
				case PfmController.Data.BTInstrumentInfo.IN_PRODUCT_DATE:
					mListener.OnProductDateReceived(instInfo.Value, device);
					break;
				case PfmController.Data.BTInstrumentInfo.IN_FIRMWARE_VERSION:
					mListener.OnFirmwareVersionReceived(instInfo.Value, device);
					break;
				case PfmController.Data.BTInstrumentInfo.IN_PCB_VERSION:
					mListener.OnPCBVersionReceived(instInfo.Value, device);
					break;
				case PfmController.Data.BTInstrumentInfo.IN_PCBA_VERSION:
					mListener.OnPCBAVersionReceived(instInfo.Value, device);
					break;
			}
		}

		void PfmDevice.IPfmDeviceListener.OnPfmDataRecordReceived(Data.PfmDataRecord record, PfmDevice device)
		{
			if(mListener != null)
			{
				mListener.OnDataReceived(record, device);
			}
		}

		#endregion
	}
}
