/*
 * Wraps one PfmDeviceController for a Bluetooth device and turns its callbacks into PfmDevice
 * events for a single listener. When the controller reports a connection, a 10-second timer
 * starts; only the arrival of the serial number, or a disconnect, stops it, and otherwise the
 * device is disconnected. Results arrive in pieces: a data record opens a new PfmDataRecord, and
 * the curves, extrapolated volume and FEF25 that follow are attached to it. The VT curve hands the
 * record on if the FT and FV curves are present. User health data and predicted values flow the
 * other way, converted into controller types when assigned.
 */
using System;
using System.Text;

using PfmController;
using PfmController.Data;
using BleController;

using PfmDevicesPool.Data;

namespace PfmDevicesPool
{
	public class PfmDevice : PfmDeviceController.IPfmControllerListener
	{
		public interface IPfmDeviceListener
		{
			void OnConnected(PfmDevice device);
			void OnDisconnected(PfmDevice device);
			void OnStateChanged(PfmDevice device);
			void OnBatteryStateChanged(BTBatteryState state, PfmDevice device);
			void OnInstrumentInfoReceived(BTInstrumentInfo instInfo, PfmDevice device);
			void OnPfmDataRecordReceived(PfmDataRecord record, PfmDevice device);
		}

		protected IPfmDeviceListener mListener;
		protected PfmDeviceController mController;
		protected System.Timers.Timer mConnectTimeoutTimer;

		/// <summary>
		/// The record being assembled. Each data record replaces it, and it stays set after it has
		/// been delivered.
		/// </summary>
		protected PfmDataRecord mCurrentPfmDataRecord;

		public PfmDevice(BtDevice device)
		{
			mController = new PfmDeviceController(device);
			mController.Listener = this;
		}

		public IPfmDeviceListener Listener { set { mListener = value; } }

		public BtDevice BtDevice { get { return mController.BtDevice; } }

		/// <summary>
		/// Raises OnStateChanged right after the connect request, so the listener can refresh the
		/// state before the controller calls back.
		/// </summary>
		public void Connect()
		{
			mController.Connect();
			if(mListener != null)
			{
				mListener.OnStateChanged(this);
			}
		}

		public void Disconnect()
		{
			mController.Disconnect();
		}

		public Boolean IsConnected()
		{
			return mController.IsConnected();
		}

		public UserHealthRecord UserHealthRecord
		{
			set
			{
				BTUserHealthInfo info = new BTUserHealthInfo();
				info.Weight = value.Weight;
				info.Height = value.Height;
				info.Birth = value.Birth;
				// Sex is sent as its enum number: male 0, female 1.
				info.Sex = (int)value.Sex;
				mController.UserHealthInfo = info;
			}
		}
		/// <summary>
		/// PfmDataRecord is reused here only as a holder. Eight of its values are sent, and the
		/// rest, such as Time, FEVd5 and the curves, are ignored.
		/// </summary>
		public PfmDataRecord PredictedValue
		{
			set
			{
				BtPredictedValues predValues = new BtPredictedValues();
				predValues.PEF = value.PEF;
				predValues.FEV1 = value.FEV1;
				predValues.FVC = value.FVC;
				predValues.FEV1PER = value.FEV1Per;
				predValues.FEF25 = value.FEF25;
				predValues.FEF50 = value.FEF50;
				predValues.FEF75 = value.FEF75;
				predValues.MMEF = value.MMEF;
				mController.PredictedValues = predValues;
			}
		}

		public String Name { get { return mController.BtDevice.Name; } }

		public String FactoryName { get { return mController.FactoryName; } }
		public String DeviceSN { get { return mController.DeviceSN; } }
		public String DeviceName { get { return mController.DeviceName; } }
		public String DeviceType { get { return mController.DeviceType; } }
		public String ProductDate { get { return mController.ProductDate; } }
		public String FirmwareVersion { get { return mController.FirmwareVersion; } }
		public String PCBVersion { get { return mController.PCBVersion; } }
		public String PCBAVersion { get { return mController.PCBAVersion; } }
		public int DeviceState { get { return mController.DeviceState; } }

		/// <summary>
		/// Maps the controller's state constants to text keys looked up through
		/// DeviceGlobalAttributes. Any value not listed gives the unknown-state text.
		/// </summary>
		public String DeviceStateString
		{
			get
			{
				switch(mController.DeviceState)
				{
					case PfmDeviceController.INST_STATE_DISCONNECTED:
						{
							return DeviceGlobalAttributes.GetString("mainFormHasDisconnectedTitle");
						}
					case PfmDeviceController.INST_STATE_CONNECTING:
						{
							return DeviceGlobalAttributes.GetString("deviceNamespaceConnectingTitle");
						}
					case PfmDeviceController.INST_STATE_INITIALIZING:
						{
							return DeviceGlobalAttributes.GetString("deviceListFormInitTitle");
						}
					case PfmDeviceController.INST_STATE_IDLE:
						{
							return DeviceGlobalAttributes.GetString("deviceNamespaceIdleTitle");
						}
					case PfmDeviceController.INST_STATE_TESTING:
						{
							return DeviceGlobalAttributes.GetString("deviceNamespaceTestTitle");
						}
					case PfmDeviceController.INST_STATE_FINISH_TEST:
						{
							return DeviceGlobalAttributes.GetString("deviceNamespaceSyncTitle");
						}
				}
				return DeviceGlobalAttributes.GetString("deviceNamespaceUnknowStateTitle");
			}
		}

		#region PfmDeviceController.IPfmControllerListener members

		void PfmDeviceController.IPfmControllerListener.OnConnected()
		{
			// Starts the timeout that disconnects the device unless its serial number arrives
			// within 10 seconds.
			StartConnectTimeoutTimer();
			if(mListener != null)
			{
				mListener.OnConnected(this);
				mListener.OnStateChanged(this);
			}
		}

		void PfmDeviceController.IPfmControllerListener.onDisconnected()
		{
			// Stopping here keeps a pending timeout from firing after the device is already gone.
			StopConnectTimeoutTimer();
			if(mListener != null)
			{
				mListener.OnDisconnected(this);
				mListener.OnStateChanged(this);
			}
		}

		void PfmDeviceController.IPfmControllerListener.OnStateChanged(BTInstrumentState state)
		{
			if(mListener != null)
			{
				mListener.OnStateChanged(this);
			}
		}

		void PfmDeviceController.IPfmControllerListener.OnBatteryStateChanged(BTBatteryState state)
		{
			if(mListener != null)
			{
				mListener.OnBatteryStateChanged(state, this);
			}
		}

		void PfmDeviceController.IPfmControllerListener.OnInstrumentInfoReceived(BTInstrumentInfo instInfo)
		{
			// device serial number received
			if(instInfo.Type == BTInstrumentInfo.IN_INST_SN)
			{
				// The serial number marks the connection as usable, so the timeout is cancelled;
				// other info types leave it running.
				StopConnectTimeoutTimer();
			}
			if(mListener != null)
			{
				mListener.OnInstrumentInfoReceived(instInfo, this);
			}
		}

		void PfmDeviceController.IPfmControllerListener.OnDataRecordReceived(BTPfmDataRecord record)
		{
			// Starts a fresh record, dropping any earlier one that never got its VT curve.
			mCurrentPfmDataRecord = new PfmDataRecord();
			mCurrentPfmDataRecord.CopyFromBTPfmDataRecord(record);
		}

		void PfmDeviceController.IPfmControllerListener.OnFTCurveReceived(BTCurveRecord curve)
		{
			// A curve, EV or FEF25 that comes before any data record is dropped.
			if(mCurrentPfmDataRecord == null) return;
			CurveRecord record = new CurveRecord();
			record.CopyFromBtCurveRecord(curve);
			mCurrentPfmDataRecord.FTCurve = record;
		}

		void PfmDeviceController.IPfmControllerListener.OnFVCurveReceived(BTCurveRecord curve)
		{
			if(mCurrentPfmDataRecord == null) return;
			CurveRecord record = new CurveRecord();
			record.CopyFromBtCurveRecord(curve);
			mCurrentPfmDataRecord.FVCurve = record;
		}

		void PfmDeviceController.IPfmControllerListener.OnVTCurveReceived(BTCurveRecord curve)
		{
			if(mCurrentPfmDataRecord == null) return;
			CurveRecord record = new CurveRecord();
			record.CopyFromBtCurveRecord(curve);
			// Delivery is triggered only here. EV and FEF25 reach the listener with the record
			// only if they arrive before the VT curve.
			mCurrentPfmDataRecord.VTCurve = record;
			// A record whose FT or FV curve was lost (its frames went unanswered) is not passed on.
			if(mListener != null && mCurrentPfmDataRecord.FTCurve != null && mCurrentPfmDataRecord.FVCurve != null)
			{
				mListener.OnPfmDataRecordReceived(mCurrentPfmDataRecord, this);
			}
		}

		void PfmDeviceController.IPfmControllerListener.OnExtrapolatedVolumeReceived(BTExtrapolatedVolume ev)
		{
			if(mCurrentPfmDataRecord == null) return;
			mCurrentPfmDataRecord.EV = ev.Volume;
		}

		void PfmDeviceController.IPfmControllerListener.OnExternalValuesReceived(BTExternalValues values)
		{
			if(mCurrentPfmDataRecord == null) return;
			mCurrentPfmDataRecord.FEF25 = values.FEF25;
		}

		#endregion

		/// <summary>
		/// Under lock(this), a timer that is already running is kept, so repeated connect reports
		/// don't restart the 10-second window. AutoReset false makes it fire only once.
		/// </summary>
		protected void StartConnectTimeoutTimer()
		{
			lock(this)
			{
				if(mConnectTimeoutTimer != null)
				{
					return;
				}
				mConnectTimeoutTimer = new System.Timers.Timer(10000);
				mConnectTimeoutTimer.AutoReset = false;
				mConnectTimeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler(HandleConnectTimeout);
				mConnectTimeoutTimer.Enabled = true;
				mConnectTimeoutTimer.Start();
			}
		}

		protected void StopConnectTimeoutTimer()
		{
			lock(this)
			{
				if(mConnectTimeoutTimer == null)
				{
					return;
				}
				mConnectTimeoutTimer.Stop();
				// Removing a newly built handler works because delegates for the same method and
				// target compare equal.
				mConnectTimeoutTimer.Elapsed -= new System.Timers.ElapsedEventHandler(HandleConnectTimeout);
				mConnectTimeoutTimer = null;
			}
		}

		/// <summary>
		/// Raised on a thread-pool thread, not on the caller's thread. If Disconnect already led to
		/// onDisconnected clearing the timer, the second stop finds null and returns.
		/// </summary>
		protected void HandleConnectTimeout(Object source, System.Timers.ElapsedEventArgs e)
		{
			Disconnect();
			StopConnectTimeoutTimer();
		}
	}
}
