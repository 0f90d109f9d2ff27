/*
 * Holds what is known about one device connection and turns its TCP bytes into typed records.
 * DataReceived appends each chunk to a 4096-byte buffer, lets DataFrameProducer cut out complete
 * frames and posts them to DataFrameConsumer. The Dev…Received methods copy device-side objects
 * into the public records and properties that callers read. DeviceState is the shared status:
 * state frames and data sync change it, its setter calls DevStateChanged on each real change, and
 * a disconnected state makes DataReceived ignore incoming data. Send and Response write frames
 * through CommunicationLayer on ConnectionId, and Put, Get and Remove keep a free key-value store.
 */
using Pfm680Driver.DevData;
using Pfm680Driver.Data;
using System;
using Pfm680Driver.DevDataHandler;
using System.Collections.Generic;

namespace Pfm680Driver
{
    /// <summary>
    /// 上层和CommunicationLayer间的通讯句柄
    /// </summary>
    public class Pfm680Context
    {
        #region 常量
        /// <summary>
        /// || 状态值    |名称         |备注
        /// ||-------   |-------     |-------
        /// || 0        |初始化        | 设备完成开机自检并连接USB加载触控系统
        /// || 1        |空闲          |  已完成开机自检
        /// || 2        |测试FVC        | 等待搭载传感器、蹲起、做动作和随后搭载传感器的系统操作 
        /// || 3        |测试VC         | 等待搭载传感器、蹲起、做动作和随后搭载传感器的系统操作
        /// || 4        |测试MVV        | 等待搭载传感器蹲起、做动作和随后搭载传感器的系统操作
        /// || 6        |测试完成        | 已完成数据测试
        /// || 7        |已断开连接       | 已主动离线脱离连接
        /// || 8        |已搜索          | 设备已搜索到，等待连接
        /// || 9        |数据同步         | 已完成设备信息同步
        /// || 10       |正在校准         | 校准正在测试等待结果
        /// || 11       |容积校验         | 校验正在测试等待结果
        /// || 12       |已归零           | 已完成一次归零操作
        /// || 13       |正在移动         | 正在移动
        /// </summary>
        public const int STATE_INITIALIZING = 0;
        public const int STATE_IDLE = 1;
        public const int STATE_FVC_TESTING = 2;
        public const int STATE_VC_TESTING = 3;
        public const int STATE_MVV_TESTING = 4;
        public const int STATE_TEST_DONE = 6;
        public const int STATE_DISCONNECTED = 7;
        public const int STATE_SEARCHED = 8;
        public const int STATE_DATA_SYNC = 9;
        public const int STATE_CAL_TESTING = 10;
        public const int STATE_CHECK_TESTING = 11;
        /// <summary>
        /// These two are bytes, but they widen to int when assigned to DeviceState, so all states
        /// compare alike.
        /// </summary>
        public const byte STATE_ZEROING = (byte)12;
        public const byte STATE_MOVING = (byte)13;
        #endregion

        #region 成员变量
        /// <summary>
        /// Transport used by Send; nothing goes out while ConnectionId is null.
        /// </summary>
        internal CommunicationLayer _communicationLayer;
        /// <summary>
        /// Parser that DataReceived runs over the receive buffer after each copy.
        /// </summary>
        internal DataFrameProducer frameExtractor;
        /// <summary>
        /// Receives every parsed frame, in the order the frames appear in the stream.
        /// </summary>
        internal DataFrameConsumer frameConsumer;
        #endregion

        #region 回调代理
        /// <summary>
        /// Its result decides whether DevDataSyncReceived moves DeviceState to STATE_DATA_SYNC.
        /// </summary>
        public delegate bool SyncInfoReceivedHandler(DataSyncInfo dataSync);
        #endregion

        /// <summary>
        /// Patient defaults are filled before anything arrives, so Inspection is never null on a
        /// new context. The firmware version codes start fixed here; InstInfoHandler replaces them,
        /// and sets FirmwareVersion, the string, from a device info frame.
        /// </summary>
        internal Pfm680Context()
        {
            InitDefaultHealthInfo();
            // 固定的固件版本1002
            FirmwareVersionCode = 1002;
            InternalVersionCode = 100200;
        }
        #region 回调事件
        /// <summary>
        /// 回调事件-判断数据同步信息是否接收成功
        /// 返回true表示获取成功，设备变化，反之无变化
        /// </summary>
        public SyncInfoReceivedHandler SyncInfoReceived { get; set; }
        #endregion

        #region 数据转换
        /// <summary>
        /// Stores one information item in the property chosen by its type. Unknown types are
        /// ignored and earlier values stay, so the properties fill up over several frames.
        /// </summary>
        internal virtual void DevInstInfoReceived(DevInstInfo instInfo)
        {
            switch (instInfo.Type)
            {
                case DevInstInfo.TYPE_FACTORY_NAME:
                    FactoryName = instInfo.Information;
                    break;
                case DevInstInfo.TYPE_INST_NAME:
                    InstrumentName = instInfo.Information;
                    break;
                case DevInstInfo.TYPE_INST_TYPE:
                    InstrumentType = instInfo.Information;
                    break;
                case DevInstInfo.TYPE_INST_SN:
                    DeviceSN = instInfo.Information;
                    break;
                case DevInstInfo.TYPE_PRODUCT_DATE:
                    ProductDate = instInfo.Information;
                    break;
                case DevInstInfo.TYPE_FIRMWARE_VERSION:
                    FirmwareVersion = instInfo.Information;
                    break;
                case DevInstInfo.TYPE_PCB_VERSION:
                    PCBVersion = instInfo.Information;
                    break;
                case DevInstInfo.TYPE_PCBA_VERSION:
                    PCBAVersion = instInfo.Information;
                    break;
            }
        }
        internal virtual void DevInstStateReceived(DevInstState instState)
        {
            // Starts from the current state, so a device state not listed below leaves DeviceState
            // as it is.
            int state = DeviceState;
            switch (instState.State)
            {
                case DevInstState.ST_IDLE:
                    state = Pfm680Context.STATE_IDLE;
                    break;
                case DevInstState.ST_FVC_TESTING:
                    state = Pfm680Context.STATE_FVC_TESTING;
                    break;
                case DevInstState.ST_MVV_TESTING:
                    state = Pfm680Context.STATE_MVV_TESTING;
                    break;
                case DevInstState.ST_VC_TESTING:
                    state = Pfm680Context.STATE_VC_TESTING;
                    break;
                case DevInstState.ST_CAL_TESTING:
                    state = Pfm680Context.STATE_CAL_TESTING;
                    break;
                case DevInstState.ST_CHECK_TESTING:
                    state = Pfm680Context.STATE_CHECK_TESTING;
                    break;
                case DevInstState.ST_MOVING:
                    state = Pfm680Context.STATE_MOVING;
                    break;
                case DevInstState.ST_ZEROING:
                    state = Pfm680Context.STATE_ZEROING;
                    break;
                case DevInstState.ST_TEST_DONE:
                    state = Pfm680Context.STATE_TEST_DONE;
                    break;
                case DevInstState.ST_SHUT_WIFI:
                    // After this state DataReceived returns false and drops all data.
                    state = Pfm680Context.STATE_DISCONNECTED;
                    break;
            }
            // The setter raises DevStateChanged only when the mapped value differs from the old
            // one.
            DeviceState = state;
        }
        internal virtual void DevFvcDataReceived(DevFvcData fvcData)
        {
            // The new record replaces the previous one and starts without curves;
            // DevFvcCurveReceived attaches them later.
            FvcDataRecord record = new FvcDataRecord();

            record.Time = fvcData.Time;
            record.InspectionSheetTime = fvcData.InspectionSheetTime;
            record.Uid = fvcData.Uid;
            record.PEF = fvcData.PEF;
            record.FEV1 = fvcData.FEV1;
            record.FVC = fvcData.FVC;
            record.FEV1pFVC = fvcData.FEV1pFVC;
            record.FEF25 = fvcData.FEF25;
            record.FEF50 = fvcData.FEF50;
            record.FEF75 = fvcData.FEF75;
            record.FEVd5 = fvcData.FEVd5;
            record.MMEF = fvcData.MMEF;
            record.EV = fvcData.EV;
            record.EnvTemperature = fvcData.EnvTemperature;
            record.PIF = fvcData.PIF;
            record.FIF50 = fvcData.FIF50;
            record.FIC = fvcData.FIC;
            record.EnvBarometricPressure = fvcData.EnvBarometricPressure;
            record.EnvHumidity = fvcData.EnvHumidity;
            record.ExtrapolatedZeroPointTime = fvcData.ExtrapolatedZeroPointTime;
            record.FET = fvcData.PeekExpiratoryFlowTime;
            record.ForceExpiratoryStart = fvcData.ForceExpiratoryStart;
            record.ForceExpiratoryEnd = fvcData.ForceExpiratoryEnd;
            record.FEV6 = fvcData.FEV6;

            FvcDataRecord = record;
        }
        internal virtual void DevScanCodeContentReceived(string content)
        {
            ScanCodeContent = content;
        }
        internal virtual void DevPushAndPullTimesReceived(DevPushAndPullTimes pushAndPullTimes)
        {
            PushAndPullTimes timeRecord = new PushAndPullTimes();
            timeRecord.Hi = pushAndPullTimes.Hi;
            timeRecord.Hx = pushAndPullTimes.Hx;
            timeRecord.Li = pushAndPullTimes.Li;
            timeRecord.Lx = pushAndPullTimes.Lx;
            timeRecord.Mi = pushAndPullTimes.Mi;
            timeRecord.Mx = pushAndPullTimes.Mx;
            PushAndPullTimes = timeRecord;
        }
        internal virtual void DevCalibrationDataReceived(DevCalibrationData calibrationData)
        {
            CalibrationData record = new CalibrationData();

            record.EnvTemperature = calibrationData.EnvTemperature;
            record.EnvHumidity = calibrationData.EnvHumidity;
            record.EnvBarometricPressure = calibrationData.EnvBarometricPressure;
            record.CalibrationCylinderVolume = calibrationData.CalibrationCylinderVolume;
            record.Time = calibrationData.Time;
            record.ExpirationVolumeAverage = calibrationData.ExpirationVolumeAverage;
            record.InspirationVolumeAverate = calibrationData.InspirationVolumeAverate;
            record.ExpirationVolumes = calibrationData.ExpirationVolumes;
            record.InspirationVolumes = calibrationData.InspirationVolumes;
            // No curve is taken from the device data; an empty array is stored, never null.
            record.Curve = new int[0];
            record.CaliResultType = calibrationData.CaliResultType;
            CalibrationData = record;
        }
        internal virtual void DevCalibrationTrisFlowDataReceived(DevCalibrationTrisFlowData calibrationData)
        {
            TrisFlowCalibrationData record = new TrisFlowCalibrationData();

            record.EnvTemperature = calibrationData.EnvTemperature;
            record.EnvHumidity = calibrationData.EnvHumidity;
            record.EnvBarometricPressure = calibrationData.EnvBarometricPressure;
            record.CalibrationCylinderVolume = calibrationData.CalibrationCylinderVolume;
            record.Time = calibrationData.Time;
            record.LowExpirationVolumeAverage = calibrationData.LowExpirationVolumeAverage;
            record.LowInspirationVolumeAverage = calibrationData.LowInspirationVolumeAverage;
            record.MiddleExpirationVolumeAverage = calibrationData.MiddleExpirationVolumeAverage;
            record.MiddleInspirationVolumeAverage = calibrationData.MiddleInspirationVolumeAverage;
            record.HightExpirationVolumeAverage = calibrationData.HightExpirationVolumeAverage;
            record.HightInspirationVolumeAverage = calibrationData.HightInspirationVolumeAverage;
            record.ExpirationVolumes = calibrationData.ExpirationVolumes;
            record.InspirationVolumes = calibrationData.InspirationVolumes;
            // As with CalibrationData, the curve is an empty array.
            record.Curve = new int[0];
            record.CheckResultType = calibrationData.CheckResultType;
            TrisFlowCalibrationData = record;
        }
        /// <summary>
        /// Attaches one of three curves to the current FVC record. A curve arriving while no record
        /// exists is dropped. Each curve type is stored only once per record, so a repeat is
        /// ignored until a new record replaces this one.
        /// </summary>
        internal virtual void DevFvcCurveReceived(DevFvcCurve fvcCurve)
        {
            if(FvcDataRecord == null)
            {
                return;
            }
            switch(fvcCurve.Type)
            {
                case DevFvcCurve.TYPE_F_T:
                    if(FvcDataRecord.FTCurve != null)
                    {
                        return;
                    }
                    FvcDataRecord.FTCurve = fvcCurve.Values;
                    break;
                case DevFvcCurve.TYPE_F_V:
                    if(FvcDataRecord.FVCurve != null)
                    {
                        return;
                    }
                    FvcDataRecord.FVCurve = fvcCurve.Values;
                    break;
                case DevFvcCurve.TYPE_V_T:
                    if(FvcDataRecord.VTCurve != null)
                    {
                        return;
                    }
                    FvcDataRecord.VTCurve = fvcCurve.Values;

                    // The V-T curve is the completion check. If F-T or F-V has not arrived yet, or
                    // the V-T values are null, the whole record is discarded, so F-T and F-V must
                    // come before V-T.
                    if (FvcDataRecord.VTCurve == null ||
                        FvcDataRecord.FTCurve == null ||
                        FvcDataRecord.FVCurve == null)
                    {
                        Console.WriteLine("ERROR RECEIVED DATA//////////////");
                        FvcDataRecord = null;
                    }
                    break;
            }
        }
        internal virtual void DevVcDataReceived(DevVcData vcData)
        {
            VcDataRecord record = new VcDataRecord();
            record.Uid = vcData.Uid;
            record.Time = vcData.Time;
            record.InspectionSheetTime = vcData.InspectionSheetTime;
            record.VC = vcData.VC;
            record.VT = vcData.VT;
            record.IRV = vcData.IRV;
            record.ERV = vcData.ERV;
            record.IC = vcData.IC;
            record.EnvTemperature = vcData.EnvTemperature;
            record.EnvBarometricPressure = vcData.EnvBarometricPressure;
            record.EnvHumidity = vcData.EnvHumidity;
            VcDataRecord = record;
        }
        internal virtual void DevMvvDataReceived(DevMVVData mvvData)
        {
            MvvDataRecord record=new MvvDataRecord();
            record.Uid = mvvData.Uid;
            record.Time=mvvData.Time;
            record.InspectionSheetTime=mvvData.InspectionSheetTime;
            record.MVV=mvvData.MVV;
            record.VT=mvvData.VT;
            record.RR=mvvData.RR;
            record.EnvTemperature=mvvData.EnvTemperature;
            record.EnvBarometricPressure=mvvData.EnvBarometricPressure;
            record.EnvHumidity=mvvData.EnvHumidity;
            MvvDataRecord=record;
        }
        /// <summary>
        /// Curves attach to the record already stored for that test. A curve for a test whose data
        /// has not arrived is dropped, and a later curve of the same type overwrites the earlier
        /// values.
        /// </summary>
        internal virtual void DevMvvAndVcCurveReceived(DevMvvAndVcCurve mvvAndVcCurve)
        {
            if(mvvAndVcCurve==null)
            {
                return;
            }
            switch(mvvAndVcCurve.CurveTypeEnum)
            {
                case DevMvvAndVcCurve.CurveType.CurveTypeMvv:
                    {
                        if(MvvDataRecord==null)
                        {
                            return;
                        }
                        MvvDataRecord.Values=mvvAndVcCurve.Values;
                    }
                    break;
                case DevMvvAndVcCurve.CurveType.CurveTypeVc:
                    {
                        if (VcDataRecord == null)
                        {
                            return;
                        }
                        VcDataRecord.Values=mvvAndVcCurve.Values;
                    }
                    break;
            }
        }
        /// <summary>
        /// Stores the synced patient data, then asks SyncInfoReceived whether it means a change.
        /// Without a callback the result is false and the state stays as it is. Example: the
        /// callback returns true while DeviceState is STATE_IDLE, so DeviceState becomes
        /// STATE_DATA_SYNC, DevStateChanged runs and true is returned.
        /// </summary>
        internal virtual bool DevDataSyncReceived(DevDataSync dataSync)
        {
            DataSyncInfo record=new DataSyncInfo();
            record.Id=dataSync.Id;
            record.Sex=dataSync.Sex;
            record.Birth=dataSync.Birth;
            record.Height=dataSync.Height;
            record.Weight=dataSync.Weight;
            record.Type=dataSync.Type;
            record.Time=dataSync.Time;
            record.UidTypeName=dataSync.UidTypeName;
            record.UidType=dataSync.UidType;
            record.Name=dataSync.Name;
            DataSyncInfo = record;

            bool isNewDevice = false;
            if (SyncInfoReceived!=null)
            {
                isNewDevice=SyncInfoReceived(record);
            }

            if (isNewDevice == true && DeviceState != STATE_DATA_SYNC)
            {
                DeviceState = STATE_DATA_SYNC;
            }

            return isNewDevice;
        }
        internal virtual void DevIntimeCurveReceived(DevIntimeCurve intimeCurve)
        {
            Data.IntimeCurve intime = new Data.IntimeCurve();
            intime.FValues = intimeCurve.FValues;
            intime.VValues = intimeCurve.VValues;
            intime.TValues = intimeCurve.TValues;
            // Each call replaces the previous real-time curve as a whole.
            IntimeCurve = intime;
        }
        #endregion

        #region 设备状态改变处理
        /// <summary>
        /// Hook the DeviceState setter calls after each change of value; the base version does
        /// nothing, so a derived context can override it.
        /// </summary>
        internal virtual void DevStateChanged()
        {
        }
        #endregion

        /// <summary>
        /// DataReceived and Response also set this timestamp, so it tracks the last traffic in
        /// either direction.
        /// </summary>
        internal void RefreshLastReceivedTime() { _lastReceivedTime = DateTime.Now; }
        internal DateTime LastReceivedTime { get { return _lastReceivedTime; } }

        #region 属性用户
        /// <summary>
        /// Only data from this connection is accepted. While it is null, DataReceived rejects every
        /// chunk and Send does nothing.
        /// </summary>
        internal int? ConnectionId { get; set; }
        public string DeviceSN { get; internal set; }
        public string FactoryName { get; internal set; }
        public string InstrumentName { get; internal set; }
        public string InstrumentType { get; internal set; }
        public string ProductDate { get; internal set; }
        public string FirmwareVersion { get; internal set; }
        public int FirmwareVersionCode {  get; internal set; }
        internal int InternalVersionCode { get; set; }
        public string PCBVersion { get; internal set; }
        public string PCBAVersion { get; internal set; }
        public bool IsDeviceLocked { get; internal set; }
        private int _deviceState;
        public int DeviceState
        {
            get
            {
                return _deviceState;
            }
            internal set
            {
                // The old value is kept so DevStateChanged runs only on a real change, not on
                // repeated equal assignments.
                int old = _deviceState;
                _deviceState = value;
                if (old != _deviceState)
                {
                    DevStateChanged();
                }
            }
        }
        /// <summary>
        /// 获取扫码内容
        /// </summary>
        public string ScanCodeContent { get; internal set; }
        /// <summary>
        /// FVC实时检测曲线
        /// </summary>
        public FvcDataRecord FvcDataRecord { get; internal set; }
        /// <summary>
        /// MVV推拉时间
        /// </summary>
        public PushAndPullTimes PushAndPullTimes { get; internal set; }
        /// <summary>
        /// 校准容积检测数据
        /// </summary>
        public CalibrationData CalibrationData { get; internal set; }
        /// <summary>
        /// 三段流速 - 校准容积检测数据
        /// </summary>
        public TrisFlowCalibrationData TrisFlowCalibrationData { get; internal set; }
        /// <summary>
        /// VC实时检测曲线
        /// </summary>
        public VcDataRecord VcDataRecord { get; internal set; }
        /// <summary>
        /// MVV实时检测曲线
        /// </summary>
        public MvvDataRecord MvvDataRecord { get; internal set; }
        /// <summary>
        /// 流速 容积曲线
        /// </summary>
        public IntimeCurve IntimeCurve { get; internal set; }
        /// <summary>
        /// 用户同步的信息
        /// </summary>
        public DataSyncInfo DataSyncInfo { get; internal set; }
        #endregion

        #region 实际数据接收处理
        /// <summary>
        /// Returns false when disconnected or when the data comes from another connection, and true
        /// once the data has been processed. The chunk is copied in pieces that fit the buffer.
        /// After each piece the producer extracts frames and moves the leftovers to the front, and
        /// every frame is posted before the next piece is copied. Example: 5000 bytes into an empty
        /// buffer copies 4096 first; if 3 bytes remain unparsed, the next pass copies the other 904
        /// after them.
        /// </summary>
        internal bool DataReceived(int connectionId, string remoteIpAddress, int remotePort, byte[] data)
        {
            bool result = false;
            if (DeviceState == STATE_DISCONNECTED)
            {
                return result;  // 不处理
            }
            if (connectionId != ConnectionId)
            {
                return result;
            }
            result = true;

            _lastReceivedTime = DateTime.Now;
            int copied = 0;
            do
            {
                // count is how much still fits; it is 0 once the buffer is full.
                int count = Math.Min(data.Length - copied, _receivedBuffer.Length - _receivedBufCount);
                // A buffer full of bytes the producer could not consume, with data still pending,
                // would leave nothing to copy, so the call throws instead of looping forever. An
                // empty data array still runs one extraction pass.
                if (count < 0 || (count == 0 && copied < data.Length))
                {
                    throw new Exception("buffer is spill over!");
                }
                Array.Copy(data, copied, _receivedBuffer, _receivedBufCount, count);
                _receivedBufCount += count;
                copied += count;

                Dictionary<string, object> results = frameExtractor.Extract(_receivedBuffer, _receivedBufCount);

                // The boxed int is unboxed through int?. From here the count covers only the
                // leftover bytes now at index 0.
                _receivedBufCount = ((int?)results[DataFrameProducer.KEY_BUFLEN]).Value;
                List<Data.DataFrame> frames = results[DataFrameProducer.KEY_FRAMES] as List<Data.DataFrame>;

                for (int i = 0; i < frames.Count; ++i)
                {
                    frameConsumer.PostDataFrame(frames[i]);
                }
            } while (copied < data.Length);
            return result;
        }

        /// <summary>
        /// The first _receivedBufCount bytes of _receivedBuffer are carried over between calls,
        /// such as a partial frame or a lone possible first header byte.
        /// </summary>
        protected int _receivedBufCount;
        protected byte[] _receivedBuffer = new byte[4096];
        protected DateTime _lastReceivedTime = DateTime.Now;
        #endregion

        #region 发送数据
        internal void Response(DataFrame frame)
        {
            // Unlike Send, this also counts as activity by refreshing the timestamp.
            _lastReceivedTime = DateTime.Now;
            Send(frame);
        }

        internal void Send(DataFrame frame)
        {
            // A missing connection or a null frame makes the send a silent no-op.
            if (ConnectionId != null && frame != null)
            {
                _communicationLayer.SendTcpData(ConnectionId.Value, frame.ToBytes());
            }
        }
        #endregion

        #region 健康属性
        /// <summary>
        /// Fills Inspection with fixed default patient values and uses construction time as the
        /// inspection sheet time, so Inspection exists before any sync.
        /// </summary>
        private void InitDefaultHealthInfo()
        {
            DevInspection devInspection = new DevInspection();
            devInspection.ID = "0";
            devInspection.Sex = 0;
            devInspection.Birth = TimeUtils.ToTimestamp(new DateTime(1988, 06, 21));
            devInspection.Weight = 650;
            devInspection.Height = 1700;
            devInspection.InspectionSheetTime = TimeUtils.ToTimestamp(DateTime.Now);
            devInspection.InspectionId = 1;
            devInspection.InspectionSheetId = "1";
            devInspection.Name = "";
            devInspection.Remark = "";
            Inspection = devInspection;
        }
        public DevInspection Inspection { get; set; }
        public DevPredictedValues PredictedValues { get; set; }
        #endregion

        #region 键值对
        protected Dictionary<string, object> mDic = new Dictionary<string, object>();
        /// <summary>
        /// Replaces any existing value for the key; a null key makes the Dictionary calls throw.
        /// </summary>
        public void Put(string key, object value)
        {
            if (mDic.ContainsKey(key))
            {
                mDic.Remove(key);
            }
            mDic.Add(key, value);
        }
        /// <summary>
        /// Returns null both for a missing key and for a key stored with a null value.
        /// </summary>
        public object Get(string key)
        {
            if (mDic.ContainsKey(key))
            {
                return mDic[key];
            }
            return null;
        }
        /// <summary>
        /// Removing a key that is not present does nothing.
        /// </summary>
        public void Remove(string key)
        {
            if (mDic.ContainsKey(key))
            {
                mDic.Remove(key);
            }
        }
        #endregion
    }
}
