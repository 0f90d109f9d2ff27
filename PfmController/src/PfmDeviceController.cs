/*
 * Builds the device-level protocol on top of a BtDeviceController. The nested listener passes
 * connection changes and parsed frames to this class. handleDataFrame picks a servlet by command
 * byte; the servlet parses the params, exposes the result through GetValue and builds a reply
 * frame. Replies go back through WriteDataFrame, and parsed values are cached in fields and
 * forwarded to IPfmControllerListener. Callers build it for an unconnected device, set Listener,
 * then call Connect.
 */
using System;
using System.Collections.Generic;

using BleController;
namespace PfmController {
    public class PfmDeviceController {
        /// <summary>
        /// These are the values DeviceState returns.
        /// </summary>
        public const int INST_STATE_NO_DEV = 0;
        public const int INST_STATE_CONNECTING = 1;
        public const int INST_STATE_INITIALIZING = 2;
        public const int INST_STATE_IDLE = 3;
        public const int INST_STATE_TESTING = 4;
        public const int INST_STATE_FINISH_TEST = 5;
        public const int INST_STATE_DISCONNECTED = 6;
        /// <summary>
        /// Created in the constructor and never replaced in this class; it owns the BLE session and
        /// frame parsing.
        /// </summary>
        protected BtDeviceController mController = null;
        /// <summary>
        /// Set only through PredictedValues, may be null, and is passed as is to
        /// SetPredictedValueServlet.
        /// </summary>
        protected Data.BtPredictedValues mBtPredictedValuse = null;
        /// <summary>
        /// These hold the latest info of each IN_ type, filled by handleCmdInstInfo; each stays
        /// null until its type arrives, and its getter then returns null.
        /// </summary>
        protected Data.BTInstrumentInfo mFactoryName = null;
        protected Data.BTInstrumentInfo mInstrumentName = null;
        protected Data.BTInstrumentInfo mInstrumentType = null;
        protected Data.BTInstrumentInfo mInstrumentSN = null;
        protected Data.BTInstrumentInfo mProductDate = null;
        protected Data.BTInstrumentInfo mFirmwareVersion = null;
        protected Data.BTInstrumentInfo mPCBVersion = null;
        protected Data.BTInstrumentInfo mPCBAVersion = null;
        /// <summary>
        /// Holds the last state the instrument reported; it is null until the first state frame.
        /// </summary>
        protected Data.BTInstrumentState mInstrumentState = null;
        protected Data.BTBatteryState mBatteryState = null;
        /// <summary>
        /// Starts with the BTUserHealthInfo defaults and can't be set to null, so
        /// SetUserInfoServlet always gets an object.
        /// </summary>
        protected Data.BTUserHealthInfo mUserHealthInfo = new Data.BTUserHealthInfo();
        /// <summary>
        /// True from Connect until the first connected or disconnected notification; DeviceState
        /// reports connecting during that time.
        /// </summary>
        protected bool mConnecting = false;
        public IPfmControllerListener Listener { get; set; }
        public PfmDeviceController(BtDevice device) {
            mController = new BtDeviceController(device);
            // BtDeviceController drops events while its listener is null, so the listener is
            // attached here, before Connect can be called.
            mController.Listener = new BtDeviceControllerListener(this);
        }
        public void Connect() {
            mConnecting = true;
            mController.Connect();
        }
        public void Disconnect() {
            mController.Disconnect();
        }
        public bool IsConnected() {
            return mController.IsConnected();
        }
        public BtDevice BtDevice {
            get {
                return mController.BtDevice;
            }
        }
        #region -- Device Info --
        /// <summary>
        /// Trimmed, unlike the other info getters, which return Value as received.
        /// </summary>
        public string DeviceSN {
            get {
                if (mInstrumentSN == null) return null;
                return mInstrumentSN.Value.Trim();
            }
        }
        public string FactoryName {
            get {
                if (mFactoryName == null) return null;
                return mFactoryName.Value;
            }
        }
        public string DeviceName {
            get {
                if (mInstrumentName == null) return null;
                return mInstrumentName.Value;
            }
        }
        public string DeviceType {
            get {
                if (mInstrumentType == null) return null;
                return mInstrumentType.Value;
            }
        }
        public string ProductDate {
            get {
                if (mProductDate == null) return null;
                return mProductDate.Value;
            }
        }
        public string FirmwareVersion {
            get {
                if (mFirmwareVersion == null) return null;
                return mFirmwareVersion.Value;
            }
        }
        public string PCBVersion {
            get {
                if (mPCBVersion == null) return null;
                return mPCBVersion.Value;
            }
        }
        public string PCBAVersion {
            get {
                if (mPCBAVersion == null) return null;
                return mPCBAVersion.Value;
            }
        }
        /// <summary>
        /// The checks run in order and the first match wins. While connecting, a cached SN or state
        /// is ignored. Once connected, a missing SN gives initializing, and an SN without a state
        /// gives idle. ST_IDLE, ST_SHUT_BLE, ST_CHARGING and unknown codes all map to idle.
        /// </summary>
        public int DeviceState {
            get {
                if (mController == null) {
                    return INST_STATE_NO_DEV;
                }
                if (mConnecting) {
                    return INST_STATE_CONNECTING;
                }
                // This is also the result before Connect is ever called, since IsConnected is
                // false without a session.
                if (!IsConnected()) {
                    return INST_STATE_DISCONNECTED;
                }
                if (mInstrumentSN == null) {
                    return INST_STATE_INITIALIZING;
                }
                if (mInstrumentState == null) {
                    return INST_STATE_IDLE;
                }
                switch (mInstrumentState.InstrumentState) {
                    case Data.BTInstrumentState.ST_TESTING:
                        return INST_STATE_TESTING;
                    case Data.BTInstrumentState.ST_TEST_DONE:
                        return INST_STATE_FINISH_TEST;
                    default:
                        return INST_STATE_IDLE;
                }
            }
        }
        public Data.BTUserHealthInfo UserHealthInfo {
            set {
                // Null is ignored and the previous info is kept.
                if (value == null) return;
                mUserHealthInfo = value;
            }
        }
        public Data.BtPredictedValues PredictedValues {
            set {
                // Unlike UserHealthInfo, this setter stores null as well.
                mBtPredictedValuse = value;
            }
        }

        #endregion
        #region -- Notifier --
        /// <summary>
        /// mConnecting is cleared before notifying, so DeviceState has already moved on when the
        /// listener runs.
        /// </summary>
        protected void NotifyConnected() {
            mConnecting = false;
            Logger.Info("connection", BtDevice.Name + " is connected");
            if (Listener != null) {
                Listener.OnConnected();
            }
        }
        protected void NotifyDisconnected() {
            mConnecting = false;
            Logger.Info("connection", BtDevice.Name + " is disconnected");
            if (Listener != null) {
                Listener.onDisconnected();
            }
        }
        protected void NotifyBatteryStateChanged(Data.BTBatteryState state) {
            if (Listener != null) {
                Listener.OnBatteryStateChanged(state);
            }
        }
        /// <summary>
        /// The code is turned into a word only for the log; codes outside the ST_ constants log as
        /// unknown, and the listener gets the object unchanged.
        /// </summary>
        protected void NotifyInstrumentStateChanged(Data.BTInstrumentState state) {
            string strState ="unknown";
            switch (state.InstrumentState) {
                case Data.BTInstrumentState.ST_IDLE:
                    strState = "idle";
                    break;
                case Data.BTInstrumentState.ST_TESTING:
                    strState = "testing";
                    break;
                case Data.BTInstrumentState.ST_TEST_DONE:
                    strState = "test done";
                    break;
                case Data.BTInstrumentState.ST_CHARGING:
                    strState = "charging";
                    break;
                case Data.BTInstrumentState.ST_SHUT_BLE:
                    strState = "shutdown";
                    break;
            }
            Logger.Info("state changed", BtDevice.Name + String.Format(" state is {0}", strState));
            if (Listener != null) {
                Listener.OnStateChanged(state);
            }
        }
        protected void NotifyInstrumentInfoReceived(Data.BTInstrumentInfo info) {
            if (Listener != null) {
                Listener.OnInstrumentInfoReceived(info);
            }
        }
        /// <summary>
        /// The record gets the cached serial number, which is null if no SN info frame has arrived
        /// yet.
        /// </summary>
        protected void NotifyDataRecordReceived(Data.BTPfmDataRecord record) {
            record.DeviceSN = this.DeviceSN;
            Logger.Info("data received", BtDevice.Name + " pef received: "+record.PEF);
            if (Listener != null) {
                Listener.OnDataRecordReceived(record);
            }
        }
        protected void NotifyFTCurveReceived(Data.BTCurveRecord curve) {
            if (Listener != null) {
                Listener.OnFTCurveReceived(curve);
            }
        }
        protected void NotifyFVCurveReceived(Data.BTCurveRecord curve) {
            if (Listener != null) {
                Listener.OnFVCurveReceived(curve);
            }
        }
        protected void NotifyVTCurveReceived(Data.BTCurveRecord curve) {
            if (Listener != null) {
                Listener.OnVTCurveReceived(curve);
            }
        }
        protected void NotifyExtrapolatedVolumeReceived(Data.BTExtrapolatedVolume ev) {
            if (Listener != null) {
                Listener.OnExtrapolatedVolumeReceived(ev);
            }
        }
        protected void NotifyExternalValuesReceived(Data.BTExternalValues values) {
            if (Listener != null) {
                Listener.OnExternalValuesReceived(values);
            }
        }
        #endregion
        #region -- Protocol command --
        /// <summary>
        /// Entry point for every valid frame. The GattServlet type argument only qualifies the
        /// constants, which are the same for any T. Commands without a case, CMD_GET_USERINFO among
        /// them, go to handleOtherCmd. A non-null reply is written back; if WriteDataFrame returns
        /// false, the reply is not retried.
        /// </summary>
        internal void handleDataFrame(Data.DataFrame frame) {
            Data.DataFrame respFrame;
            switch (frame.Cmd) {
                case Servlet.GattServlet<Data.BTBatteryState>.CMD_INST_INFO:
                    respFrame = handleCmdInstInfo(frame);
                    break;
                case Servlet.GattServlet<Data.BTBatteryState>.CMD_INST_STATE:
                    respFrame = handleCmdInstState(frame);
                    break;
                case Servlet.GattServlet<Data.BTBatteryState>.CMD_CELL_STATE:
                    respFrame = handleCmdBatteryState(frame);
                    break;
                case Servlet.GattServlet<Data.BTBatteryState>.CMD_GET_DATA:
                    respFrame = handleCmdGetDataRecord(frame);
                    break;
                case Servlet.GattServlet<Data.BTBatteryState>.CMD_GET_CURVE:
                    respFrame = handleCmdGetCurve(frame);
                    break;
                case Servlet.GattServlet<Data.BTBatteryState>.CMD_CHECK_SYNC:
                    respFrame = handleCmdCheckSync(frame);
                    break;
                case Servlet.GattServlet<Data.BTBatteryState>.CMD_ERROR:
                    respFrame = handleCmdError(frame);
                    break;
                case Servlet.GattServlet<Data.BTBatteryState>.CMD_SET_USERINFO:
                    respFrame = handleCmdSetUserInfo(frame);
                    break;
                case Servlet.GattServlet<Data.BTBatteryState>.CMD_SET_SYSTEM_TIME:
                    respFrame = handleCmdSetSystemTime(frame);
                    break;
                case Servlet.GattServlet<Data.BTBatteryState>.CMD_SET_REDICTED_VALUES:
                    respFrame = handleCmdSetPredictedValues(frame);
                    break;
                case Servlet.GattServlet<Data.BTBatteryState>.CMD_GET_EXTRAPOLATED_VOLUME:
                    respFrame = handleCmdGetExtrapolatedVolume(frame);
                    break;
                case Servlet.GattServlet<Data.BTBatteryState>.CMD_GET_EXTERNAL_DATA:
                    respFrame = handleCmdGetExternalValues(frame);
                    break;
                default:
                    respFrame = handleOtherCmd(frame);
                    break;
            }
            if (respFrame != null)
                mController.WriteDataFrame(respFrame);
        }
        /// <summary>
        /// Each handler uses a new servlet per frame, except the curve handler: HandlePost parses
        /// the frame and builds the reply, then GetValue returns the parsed object.
        /// </summary>
        internal Data.DataFrame handleCmdInstInfo(Data.DataFrame frame) {
            Servlet.InstrumentInfoServlet servlet = new Servlet.InstrumentInfoServlet();
            Data.DataFrame respFrame = servlet.HandlePost(frame);
            Data.BTInstrumentInfo info = servlet.GetValue();
            // Info of a type outside the IN_ constants is not stored, and the listener is called
            // even when info is null.
            if (info != null) {
                switch (info.Type) {
                    case Data.BTInstrumentInfo.IN_FACTORY_NAME:
                        mFactoryName = info;
                        break;
                    case Data.BTInstrumentInfo.IN_INST_NAME:
                        mInstrumentName = info;
                        break;
                    case Data.BTInstrumentInfo.IN_INST_TYPE:
                        mInstrumentType = info;
                        break;
                    case Data.BTInstrumentInfo.IN_INST_SN:
                        mInstrumentSN = info;
                        break;
                    case Data.BTInstrumentInfo.IN_PRODUCT_DATE:
                        mProductDate = info;
                        break;
                    case Data.BTInstrumentInfo.IN_FIRMWARE_VERSION:
                        mFirmwareVersion = info;
                        break;
                    case Data.BTInstrumentInfo.IN_PCB_VERSION:
                        mPCBVersion = info;
                        break;
                    case Data.BTInstrumentInfo.IN_PCBA_VERSION:
                        mPCBAVersion = info;
                        break;
                }
            }
            NotifyInstrumentInfoReceived(info);
            return respFrame;
        }
        internal Data.DataFrame handleCmdInstState(Data.DataFrame frame) {
            Servlet.InstrumentStateServlet servlet = new Servlet.InstrumentStateServlet();
            Data.DataFrame respFrame = servlet.HandlePost(frame);
            // A null result also clears the cached state, and DeviceState then reports idle.
            mInstrumentState = servlet.GetValue();
            // ST_SHUT_BLE disconnects before the listener hears of it; the reply is still
            // returned, and WriteDataFrame sends nothing once IsConnect is false.
            if (mInstrumentState != null && mInstrumentState.InstrumentState == Data.BTInstrumentState.ST_SHUT_BLE) {
                Disconnect();
            }
            if (mInstrumentState != null) {
                NotifyInstrumentStateChanged(mInstrumentState);
            }
            return respFrame;
        }
        internal Data.DataFrame handleCmdBatteryState(Data.DataFrame frame) {
            Servlet.BatteryStateServlet servlet = new Servlet.BatteryStateServlet();
            Data.DataFrame respFrame = servlet.HandlePost(frame);
            mBatteryState = servlet.GetValue();
            if (mBatteryState != null) {
                NotifyBatteryStateChanged(mBatteryState);
            }
            return respFrame;
        }
        internal Data.DataFrame handleCmdGetDataRecord(Data.DataFrame frame) {
            Servlet.DataRecordServlet servlet = new Servlet.DataRecordServlet();
            Data.DataFrame respFrame = servlet.HandlePost(frame);
            Data.BTPfmDataRecord record = servlet.GetValue();
            if (record != null) {
                mBufferedCurveSevelet = null;   // a new record starts a new curve block
                NotifyDataRecordReceived(record);
            }
            return respFrame;
        }
        /// <summary>
        /// Keeps the curve servlet between frames while a curve is incomplete, so the next curve
        /// frame continues the same curve.
        /// </summary>
        Servlet.CurveServlet mBufferedCurveSevelet = null;
        /// <summary>
        /// A curve can span several frames, and the servlet is kept while GetValue returns null.
        /// After a curve completes, a kept servlet stays for FT and FV and is dropped after VT; a
        /// new data record also drops it. Example: frames 1 and 2 return null and are buffered,
        /// frame 3 completes an FT curve, and the following FV and VT frames continue on the same
        /// servlet. A fresh servlet that completes a curve at once is not kept.
        /// </summary>
        internal Data.DataFrame handleCmdGetCurve(Data.DataFrame frame) {
            Servlet.CurveServlet servlet = mBufferedCurveSevelet;
            if (servlet == null) {
                servlet = new Servlet.CurveServlet();
            }
            Data.DataFrame respFrame = servlet.HandlePost(frame);
            Data.BTCurveRecord curve = servlet.GetValue();
            if (curve == null) {
                mBufferedCurveSevelet = servlet;
            }
            else {
                if (mInstrumentSN != null) {
                    curve.DeviceSN = mInstrumentSN.Value;
                }
                if (curve.Type == Data.BTCurveRecord.CURVE_VT)
                    mBufferedCurveSevelet = null;

                // Types outside the CURVE_ constants are parsed but not reported.
                switch (curve.Type) {
                    case Data.BTCurveRecord.CURVE_FT:
                        NotifyFTCurveReceived(curve);
                        break;
                    case Data.BTCurveRecord.CURVE_FV:
                        NotifyFVCurveReceived(curve);
                        break;
                    case Data.BTCurveRecord.CURVE_VT:
                        NotifyVTCurveReceived(curve);
                        break;
                }
            }
            return respFrame;
        }
        /// <summary>
        /// The sync, user info, system time and predicted values handlers only build a reply;
        /// nothing is cached or reported.
        /// </summary>
        internal Data.DataFrame handleCmdCheckSync(Data.DataFrame frame) {
            Servlet.SynchronizedStateServlet servlet = new Servlet.SynchronizedStateServlet();
            return servlet.HandlePost(frame);
        }
        internal Data.DataFrame handleCmdError(Data.DataFrame frame) {
            Servlet.ErrorCmdServlet servlet = new Servlet.ErrorCmdServlet();
            Data.DataFrame respFrame = servlet.HandlePost(frame);
            List<Data.BtErrorInfo> errInfos = servlet.GetValue();
            for (int i = 0; errInfos != null && i < errInfos.Count; i++) {
                Data.BtErrorInfo errInfo = errInfos[i];
                // Time is read as seconds after 1970-01-01 UTC and shown in local time. The code
                // is logged as two hex digits, so 26 shows as 1a. Errors are only logged, never
                // sent to the listener.
                DateTime errTime = (new DateTime(1970, 1, 1)).ToLocalTime().AddSeconds(errInfo.Time);
                Logger.Info("error command", string.Format("device report error: {0:yyyy-MM-dd HH:mm:ss}, code: {1:x2}", errTime, errInfo.Errorcode));
            }
            return respFrame;
        }
        internal Data.DataFrame handleCmdSetUserInfo(Data.DataFrame frame) {
            Servlet.SetUserInfoServlet servlet = new Servlet.SetUserInfoServlet(mUserHealthInfo);
            return servlet.HandlePost(frame);
        }
        internal Data.DataFrame handleCmdSetSystemTime(Data.DataFrame frame) {
            Servlet.SetSystemTimeServlet servlet = new Servlet.SetSystemTimeServlet();
            return servlet.HandlePost(frame);
        }
        internal Data.DataFrame handleCmdGetExtrapolatedVolume(Data.DataFrame frame) {
            Servlet.GetExtrapolatedVolumeServlet servlet = new Servlet.GetExtrapolatedVolumeServlet();
            Data.DataFrame respFrame = servlet.HandlePost(frame);
            Data.BTExtrapolatedVolume ev = servlet.GetValue();
            if (ev != null) {
                NotifyExtrapolatedVolumeReceived(ev);
            }
            return respFrame;
        }
        internal Data.DataFrame handleCmdSetPredictedValues(Data.DataFrame frame) {
            Servlet.SetPredictedValueServlet servlet = new Servlet.SetPredictedValueServlet(mBtPredictedValuse);
            return servlet.HandlePost(frame);
        }
        internal Data.DataFrame handleCmdGetExternalValues(Data.DataFrame frame) {
            Servlet.GetExternalValuesServlet servlet = new Servlet.GetExternalValuesServlet();
            Data.DataFrame respFrame = servlet.HandlePost(frame);
            if (servlet.GetValue() != null)
                NotifyExternalValuesReceived(servlet.GetValue());
            return respFrame;
        }
        internal Data.DataFrame handleOtherCmd(Data.DataFrame frame) {
            // The servlet is given the frame's own command byte.
            Servlet.OtherCmdServlet servlet = new Servlet.OtherCmdServlet(frame.Cmd);
            return servlet.HandlePost(frame);
        }
        #endregion
        #region -- DeviceControllerListener --
        /// <summary>
        /// Passes BtDeviceController events into this controller; because the interface is
        /// implemented explicitly, these methods are reachable only through that interface.
        /// </summary>
        protected class BtDeviceControllerListener : BtDeviceController.IBtDeviceControllerListener {
            protected PfmDeviceController mController;
            public BtDeviceControllerListener(PfmDeviceController controller) {
                mController = controller;
            }

            void BtDeviceController.IBtDeviceControllerListener.OnConnectionStateChanged(bool isConnected) {
                if (isConnected) {
                    mController.NotifyConnected();
                }
                else {
                    mController.NotifyDisconnected();
                }
            }

            void BtDeviceController.IBtDeviceControllerListener.OnDataReceived(Data.DataFrame frame) {
                mController.handleDataFrame(frame);
            }
        }
        /// <summary>
        /// These callbacks go to the owner of a PfmDeviceController and are skipped while Listener
        /// is null; OnInstrumentInfoReceived can receive null.
        /// </summary>
        public interface IPfmControllerListener {
            void OnConnected();
            void onDisconnected();
            void OnStateChanged(Data.BTInstrumentState state);
            void OnBatteryStateChanged(Data.BTBatteryState state);
            void OnInstrumentInfoReceived(Data.BTInstrumentInfo instInfo);
            void OnDataRecordReceived(Data.BTPfmDataRecord record);
            void OnFTCurveReceived(Data.BTCurveRecord curve);
            void OnFVCurveReceived(Data.BTCurveRecord curve);
            void OnVTCurveReceived(Data.BTCurveRecord curve);
            void OnExtrapolatedVolumeReceived(Data.BTExtrapolatedVolume ev);
            void OnExternalValuesReceived(Data.BTExternalValues values);
        }
        #endregion
    }
}
