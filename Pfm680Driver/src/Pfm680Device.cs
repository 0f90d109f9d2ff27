/*
 * Represents one discovered spirometry device and turns caller requests into queued command tasks,
 * then relays what the device reports back to both per-device and pool-wide listeners. Each public
 * command builds a task, attaches the caller's callbacks and posts it to the frame consumer, so
 * the method returns at once and the result arrives later through a callback. Incoming frames
 * reach the overridden Dev* methods, which first run the base context handling and then fire this
 * device's delegate followed by the matching pool delegate, passing this device as the sender.
 * RegisterDevice and ReleaseDevice bracket a connection: they attach and detach the data
 * subscription, set the device state and announce the change.
 */
using System;
using System.Text;
using Pfm680Driver.ActiveTasks;
using Pfm680Driver.Data;
using Pfm680Driver.DevData;
using Pfm680Driver.DevCommand;
using Pfm680Driver.ActiveTasksVer4;

namespace Pfm680Driver
{
    /// <summary>
    /// Device object handed out by the device pool; it pairs a discovery record with the shared
    /// communication layer and keeps its own frame producer and consumer.
    /// </summary>
    public class Pfm680Device : Pfm680Context
    {
        /// <summary>
        /// Pool that opens connections for this device, keeps the list of registered devices and
        /// holds the pool-wide event delegates that every notification here also fires.
        /// </summary>
        private Pfm680DevicePool _devicePool;

        /// <summary>
        /// Discovery record that supplies the remote IP address and serial number, and decides
        /// equality between device objects.
        /// </summary>
        private SearchedPf680Device _searchedDevice;

        /// <summary>
        /// The frame consumer is given this device so that decoded frames can reach the overridden
        /// Dev* methods; the serial number is copied once from the discovery record at
        /// construction.
        /// </summary>
        internal Pfm680Device(SearchedPf680Device searchedDev, CommunicationLayer communicationLayer, Pfm680DevicePool devicePool)
        {
            this.frameExtractor = new DataFrameProducer();
            this.frameConsumer = new DataFrameConsumer(this);
            _searchedDevice = searchedDev;
            _communicationLayer = communicationLayer;
            _devicePool = devicePool;

            DeviceSN = _searchedDevice.DeviceSN;
        }
      
        #region  ----Method's Members----
        /// <summary>
        /// 连接设备
        /// </summary>
        public bool Connect() 
        {
           // Opening the connection is left to the pool, and the returned flag is whatever the
           // pool reports; this method does not itself change ConnectionId or DeviceState.
           return   _devicePool.Connect(this);
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        public bool Disconnect() 
        {
            // Without a connection id there is nothing to close, so the call reports false and
            // touches nothing.
            if (ConnectionId == null)
            {
                return false;
            }
            // Only the transport connection is closed here; ConnectionId, the lock flag and the
            // state are reset in ReleaseDevice, not in this method.
            _communicationLayer.CloseConnection((int)ConnectionId);
            return true;
        }

        public bool IsConnected() 
        {
            // STATE_DISCONNECTED and STATE_SEARCHED count as not connected even while a
            // ConnectionId is still held. ReleaseDevice sets STATE_DISCONNECTED.
            if ((DeviceState == STATE_DISCONNECTED) || (DeviceState == STATE_SEARCHED))
            {
                return false;
            }
            // Any other state counts as connected only while a connection id is held.
            return  ConnectionId == null ? false : true;
        }

        /// <summary>
        /// 设置设备时钟
        /// </summary>
        public void SetDeviceTime(ActiveTaskSuccessHandler<object> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null) 
        {
            // The epoch is built with an unspecified kind, so ToLocalTime treats it as UTC and
            // shifts it to local time; subtracting that from local now yields seconds since the
            // UTC epoch. Example: at UTC+8 the epoch becomes 08:00 local, so local 08:00:10 on
            // that day gives t = 10. The cast to long drops the fractional seconds.
            long t = (long)(DateTime.Now - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;
            // The clock value travels inside the task, and the callbacks are attached before
            // posting so that a quick reply still finds them.
            SetDeviceTimeTask timeTask = new SetDeviceTimeTask(t);
            timeTask.SuccessCallback = successCallback;
            timeTask.ErrorCallback = errorCallback;
            this.frameConsumer.PostActiveTask(timeTask);
        }


        /// <summary>
        /// 上传设备状态
        /// </summary>
        public void UploadDeviceState(ActiveTaskSuccessHandler<int> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null)
        {
            // The success callback here is typed on int, so the device state arrives as an integer
            // rather than as an object.
            this.frameConsumer.PostActiveTask(new UploadDeviceStateTask()
            {
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            });
        }

        /// <summary>
        /// 启动自检
        /// </summary>
        public void StartRestartTest(ActiveTaskSuccessHandler<object> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null) 
        {
            // Firmware below internal version 100205 cannot run the self test, so no task is
            // queued and the request ends here.
            if (this.InternalVersionCode < 100205)
            {
                if (errorCallback != null)
                {
                    // The error code is paired with a localized message looked up by key, and the
                    // data argument is null. When no error callback is given, the rejected request
                    // leaves no trace at all.
                    errorCallback(ActiveTaskErrorCode.ERRCODE_DEVICE_VERSION_LOW,DeviceGlobalAttributes.GetString("deviceNamespaceVersionNosuppertTitle"), null);
                }
            }
            else
            {
                // The first StartTestTask argument is the TestControlCommand model that selects the
                // test kind. The second argument is 0 except for calibrations, which pass the
                // volume.
                this.frameConsumer.PostActiveTask(new StartTestTask(TestControlCommand.MODEL_RESTART_TEST, 0)
                {
                    SuccessCallback = successCallback,
                    ErrorCallback = errorCallback
                });
            }           
        }
        /// <summary>
        /// 启动FVC测量
        /// </summary>
        public void StartFvcTest(ActiveTaskSuccessHandler<object> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null) 
        {
            // Model MODEL_START_FVC_TEST with a zero second argument; the FVC record is reported
            // later through FVCDataRecordReceived.
            this.frameConsumer.PostActiveTask(new StartTestTask(TestControlCommand.MODEL_START_FVC_TEST, 0)
            {
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            });
        }
        /// <summary>
        /// 启动VC测量
        /// </summary>
        public void StartVCTest(ActiveTaskSuccessHandler<object> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null)
        {
            // VC record delivery depends on firmware version and device state; see
            // DevVcDataReceived and DevMvvAndVcCurveReceived.
            this.frameConsumer.PostActiveTask(new StartTestTask(TestControlCommand.MODEL_START_VC_TEST, 0)
            {
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            });
        }

        /// <summary>
        /// 启动MVV测量
        /// </summary>
        public void StartMvvTest(ActiveTaskSuccessHandler<object> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null)
        {
            // MVV record delivery follows the same version and state rule as VC; see
            // DevMvvDataReceived.
            this.frameConsumer.PostActiveTask(new StartTestTask(TestControlCommand.MODEL_START_MVV_TEST, 0)
            {
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            });
        }

        /// <summary>
        /// 启动容量标定测量
        /// </summary>
        public void StartVolumeCalibrationTest(int volume, ActiveTaskSuccessHandler<object> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null)
        {
            // The volume is passed through unchanged as the task's second argument.
            this.frameConsumer.PostActiveTask(new StartTestTask(TestControlCommand.MODEL_START_VOLUME_CALIBRATION, volume)
            {
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            });
        }

        /// <summary>
        /// 启动三流速标定测量
        /// </summary>
        public void StartThreeFlowCalibrationTest(int volume, ActiveTaskSuccessHandler<object> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null)
        {
            // Also passes volume as the second argument, under the three-flow calibration model.
            this.frameConsumer.PostActiveTask(new StartTestTask(TestControlCommand.MODEL_START_THREE_FLOW_CALIBRATION, volume)
            {
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            });
        }

        /// <summary>
        /// 停止测量
        /// </summary>
        public void StopTest(ActiveTaskSuccessHandler<object> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null)
        {
            // Queued like every other command, so it runs only after any tasks already waiting in
            // the consumer.
            this.frameConsumer.PostActiveTask(new StopTestTask()
            {
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            });
        }

        /// <summary>
        /// 取消标定
        /// </summary>
        public void CancelCalibrationCoefficient(ActiveTaskSuccessHandler<object> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null)
        {
            // Posts a cancel task with the caller's callbacks, queued behind any pending tasks
            // like the other commands.
            this.frameConsumer.PostActiveTask(new CancelCalibrationCoefficientTask()
            {
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            });
        }
       
        /// <summary>
        /// 保存标定系数
        /// </summary>
        public void SaveCalibrationCoefficient(ActiveTaskSuccessHandler<int> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null)
        {
            // The success callback receives an int result from the save task.
            this.frameConsumer.PostActiveTask(new SaveCalibrationCoefficientTask()
            {
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            });
        }

        /// <summary>
        /// 上传标定系数
        /// </summary>
        public void UploadCalibration(CalibrationType type, UploadCalibrationSuccessHandler successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null)
        {
            // Internal version 100204 marks the split between the two upload task formats.
            if ((this != null) && (this.InternalVersionCode >= 100204))
            {
                // Newer firmware gets the Ver1024 task type; both branches take the same
                // calibration type and callbacks.
                this.frameConsumer.PostActiveTask(new UploadCalibrationDataTaskVer1024(type)
                {
                    SuccessCallback = successCallback,
                    ErrorCallback = errorCallback
                });
            }
            else
            {
                // Older firmware falls back to the original upload task format.
                this.frameConsumer.PostActiveTask(new UploadCalibrationDataTask(type)
                {
                    SuccessCallback = successCallback,
                    ErrorCallback = errorCallback
                });
            }
        }

        /// <summary>
        /// 上传环境参数
        /// </summary>
        public void GetEnvParams(GetEnviromentParamsSuccessHandler successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null)
        {
            // Results come back through the dedicated GetEnviromentParamsSuccessHandler rather
            // than the generic success handler.
            this.frameConsumer.PostActiveTask(new GetEnviromentParamsTask()
            {
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            });
        }

        /// <summary>
        /// 获取可用的线性截核曲线数据条数
        /// </summary>
        public void GetLinearVerificationDataStatus(ActiveTaskSuccessHandler<int> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null)
        {
            // The success callback receives the count as an int.
            this.frameConsumer.PostActiveTask(new GetLinearVerificationDataStatusTask()
            {
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            });
        }

        /// <summary>
        /// 设置环境参数
        /// </summary>
        public void SetEnvParams(EnvParams envParams, ActiveTaskSuccessHandler<object> successCallback = null, ActiveTaskErrorHandler<object> errorCallback = null)
        {
            // The parameters object is handed to the task as is, and is sent when the consumer
            // reaches that task.
            this.frameConsumer.PostActiveTask(new SetEnviromentParamTask(envParams)
            {
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            });
        }

        /// <summary>
        /// Useful for telling whether posted commands are still waiting.
        /// </summary>
        public int GetQueuedTaskCount()
        {
            // Counts tasks still waiting in this device's own consumer queue, not across the pool.
            return this.frameConsumer.GetQueuedTaskCount();
        }
        #endregion
        #region  ----ValueDefine's Members----
       
        internal string RemoteIpAddress
        {
            // Read live from the discovery record each time, so it follows any updates made to
            // that record.
            get { return _searchedDevice.RemoteIpAddress; }
        }

        /// <summary>
        /// Exposes the discovery record so the pool can match or look up devices.
        /// </summary>
        internal SearchedPf680Device SearchedDevice
        {
            get { return _searchedDevice; }
        }

        /// <summary>
        /// Two device objects are equal exactly when their discovery records are equal; null or any
        /// other type gives false, because the is test fails for null.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Pfm680Device))
            {
                return false;
            }

            // Equality rests on the discovery record's own Equals, not on connection id or state.
            return this._searchedDevice.Equals((obj as Pfm680Device)._searchedDevice);
        }

        #endregion

        #region  ----Event Handler's----
     
        /// <summary>
        /// 设备已经连接
        /// </summary>
        public ConnectedHandler Connected { get; set; }

        /// <summary>
        /// 设备关闭连接
        /// </summary>
        public DisconnectedHandler Disconnected { get; set; }

        /// <summary>
        /// 设备已经初始化
        /// </summary>
        public InitializedHandler Initialized { get; set; }

        /// <summary>
        /// 设备状态变化
        /// </summary>
        public DeviceStateChangeHandler StateChanged { get; set; }

        /// <summary>
        /// FVC测试数据记录接收事件处理
        /// </summary>
        public FvcDataRecordReceivedHandler FVCDataRecordReceived { get; set; }

        /// <summary>
        /// VC测试数据记录接收事件处理
        /// </summary>
        public VcDataRecordReceivedHandler VCDataRecordReceived { get; set; }

        /// <summary>
        /// MVV测试数据记录接收事件处理
        /// </summary>
        public MvvDataRecordReceivedHandler MvvDataRecordReceived { get; set; }

        /// <summary>
        /// 实时曲线数据接收事件
        /// </summary>
        public IntimeCurveReceivedHandler IntimeCurveReceived { get; set; }

        /// <summary>
        /// 扫码枪枪条码内容获取事件
        /// </summary>
        public ScanCodeContentReceivedHandler ScanCodeContentReceived { get; set; }

        /// <summary>
        /// 推拉气缸数据获取事件
        /// </summary>
        public PushAndPullTimesReceivedHandler PushAndPullTimesReceived { get; set; }

        /// <summary>
        /// 校准曲线数据获取事件
        /// </summary>
        public CalibrationDataReceivedHandler CalibrationDataReceived { get; set; }

        /// <summary>
        /// 校准系数数据获取事件
        /// </summary>
        public CalibrationTrisFlowDataReceivedHandler CalibrationTrisFlowDataReceived { get; set; }

        #endregion

        #region  ---- Internal Methods ----

        /// <summary>
        /// Runs the base handling first, then acts on two info types; every other type gets only
        /// the base handling.
        /// </summary>
        internal override void DevInstInfoReceived(DevInstInfo instInfo)
        {
            base.DevInstInfoReceived(instInfo);

            switch (instInfo.Type)
            {
                // A serial number frame updates the discovery record; the DeviceSN copied in the
                // constructor is not reassigned here.
                case DevInstInfo.TYPE_INST_SN:
                {
                    _searchedDevice.DeviceSN = instInfo.Information;
                    break;
                }
                // Arrival of the PCBA version is treated as the end of initialization, so
                // Initialized and the pool's DeviceInitialized fire at that point.
                case DevInstInfo.TYPE_PCBA_VERSION:
                {
                    if (Initialized != null)
                    {
                        Initialized();
                    }

                    if (_devicePool.DeviceInitialized != null)
                    {
                        _devicePool.DeviceInitialized(this);
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Runs the base handling before looking at the reported state.
        /// </summary>
        internal override void DevInstStateReceived(DevInstState instState)
        {
            base.DevInstStateReceived(instState);

            // When the device reports that its Wi-Fi is shutting down, the driver closes the
            // connection from its side.
            if (instState.State == DevInstState.ST_SHUT_WIFI)
            {
                Disconnect();
            }
        }

        /// <summary>
        /// Listeners receive the context's PushAndPullTimes value, not the incoming frame object,
        /// and the base call comes before them.
        /// </summary>
        internal override void DevPushAndPullTimesReceived(DevPushAndPullTimes pushAndPullTimes)
        {
            base.DevPushAndPullTimesReceived(pushAndPullTimes);

            // The per-device handler fires before the pool-wide one; this order holds in every
            // forwarding method below.
            if (PushAndPullTimesReceived != null)
            {
                PushAndPullTimesReceived(PushAndPullTimes);
            }

            if (_devicePool.PushAndPullTimesReceived != null)
            {
                _devicePool.PushAndPullTimesReceived(PushAndPullTimes, this);
            }
        }

        /// <summary>
        /// Like the push and pull handler, this forwards the context's CalibrationData value after
        /// the base call.
        /// </summary>
        internal override void DevCalibrationDataReceived(DevCalibrationData calibrationData)
        {
            base.DevCalibrationDataReceived(calibrationData);

            if (CalibrationDataReceived != null)
            {
                CalibrationDataReceived(CalibrationData);
            }

            if (_devicePool.CalibrationDataReceived != null)
            {
                _devicePool.CalibrationDataReceived(CalibrationData, this);
            }
        }

        /// <summary>
        /// Forwards the context's TrisFlowCalibrationData value after the base call.
        /// </summary>
        internal override void DevCalibrationTrisFlowDataReceived(DevCalibrationTrisFlowData calibrationData)
        {
            base.DevCalibrationTrisFlowDataReceived(calibrationData);

            if (CalibrationTrisFlowDataReceived != null)
            {
                CalibrationTrisFlowDataReceived(TrisFlowCalibrationData);
            }

            if (_devicePool.CalibrationTrisFlowDataReceived != null)
            {
                _devicePool.CalibrationTrisFlowDataReceived(TrisFlowCalibrationData, this);
            }
        }

        /// <summary>
        /// No listener is called here; the FVC record is announced later from DevFvcCurveReceived.
        /// </summary>
        internal override void DevFvcDataReceived(DevFvcData fvcData)
        {
            base.DevFvcDataReceived(fvcData);
        }

        /// <summary>
        /// The scanned text is forwarded unchanged, unlike the other handlers, which pass a context
        /// value.
        /// </summary>
        internal override void DevScanCodeContentReceived(string content)
        {
            base.DevScanCodeContentReceived(content);

            if (ScanCodeContentReceived != null)
            {
                ScanCodeContentReceived(content);
            }

            if (_devicePool.ScanCodeContentReceived != null)
            {
                _devicePool.ScanCodeContentReceived(content, this);
            }
        }

        /// <summary>
        /// Each FVC curve frame goes through the base handling before the checks below decide
        /// whether to notify.
        /// </summary>
        internal override void DevFvcCurveReceived(DevFvcCurve fvcCurve)
        {
            base.DevFvcCurveReceived(fvcCurve);

            // A curve is ignored until a FVC data record exists. Listeners are notified only for
            // the VT curve, the last of the three, and they receive the stored record, not the curve.
            if (FvcDataRecord == null)
            {
                return;
            }

            if (
                fvcCurve.Type == DevFvcCurve.TYPE_V_T
            )
            {
                if (FVCDataRecordReceived != null)
                {
                    FVCDataRecordReceived(FvcDataRecord);
                }

                if (_devicePool.FvcDataRecordReceived != null)
                {
                    _devicePool.FvcDataRecordReceived(FvcDataRecord, this);
                }
            }
        }

        /// <summary>
        /// Runs the base handling first; forwarding of the VC record then depends on the state and
        /// version check below.
        /// </summary>
        internal override void DevVcDataReceived(DevVcData vcData)
        {
            base.DevVcDataReceived(vcData);

            // On internal version 100205 and newer, a VC result that arrives in the
            // data-sync state is not forwarded. VC results are then reported through
            // DevMvvAndVcCurveReceived when the VC curve arrives.
            if((DeviceState == STATE_DATA_SYNC) && (InternalVersionCode >= 100205))
            {
                return;
            }         

            if (VCDataRecordReceived != null)
            {
                VCDataRecordReceived(VcDataRecord);
            }

            if (_devicePool.VcDataRecordReceived != null)
            {
                _devicePool.VcDataRecordReceived(VcDataRecord,this);
            }
        }

        /// <summary>
        /// Same rule as for VC: on internal version 100205 or newer, an MVV result received in the
        /// data-sync state is held back until the MVV curve arrives in DevMvvAndVcCurveReceived.
        /// </summary>
        internal override void DevMvvDataReceived(DevMVVData mvvData)
        {
            base.DevMvvDataReceived(mvvData);          

            if ((DeviceState == STATE_DATA_SYNC) && (InternalVersionCode >= 100205))
            {
                return;
            }

            if (MvvDataRecordReceived != null)
            {
                MvvDataRecordReceived(MvvDataRecord);
            }

            if (_devicePool.MvvDataRecordReceived != null)
            {
                _devicePool.MvvDataRecordReceived(MvvDataRecord, this);
            }
        }

        /// <summary>
        /// Here the curve type picks which record to announce; this path is not gated by device
        /// state or firmware version, and other curve types fire nothing.
        /// </summary>
        internal override void DevMvvAndVcCurveReceived(DevMvvAndVcCurve mvvAndVcCurve)
        {
            base.DevMvvAndVcCurveReceived(mvvAndVcCurve);

            if (mvvAndVcCurve.CurveTypeEnum == DevMvvAndVcCurve.CurveType.CurveTypeVc)
            {
                if (VCDataRecordReceived != null)
                {
                    VCDataRecordReceived(VcDataRecord);
                }

                if (_devicePool.VcDataRecordReceived != null)
                {
                    _devicePool.VcDataRecordReceived(VcDataRecord, this);
                }  
            }
            else if (mvvAndVcCurve.CurveTypeEnum == DevMvvAndVcCurve.CurveType.CurveTypeMvv)
            {
                if (MvvDataRecordReceived != null)
                {
                    MvvDataRecordReceived(MvvDataRecord);
                }

                if (_devicePool.MvvDataRecordReceived != null)
                {
                    _devicePool.MvvDataRecordReceived(MvvDataRecord, this);
                }
            }
        }

        /// <summary>
        /// Each in-time curve frame is forwarded as the context's IntimeCurve value, first to the
        /// device handler and then to the pool.
        /// </summary>
        internal override void DevIntimeCurveReceived(DevIntimeCurve intimeCurve)
        {
            base.DevIntimeCurveReceived(intimeCurve);

            if (IntimeCurveReceived != null)
            {
                IntimeCurveReceived(IntimeCurve);
            }

            if (_devicePool.IntimeCurveReceived != null)
            {
                _devicePool.IntimeCurveReceived(IntimeCurve, this);
            }
        }
        /// <summary>
        /// 测量开始之前，需要发送数据同步指令。
        /// </summary>
        internal override bool DevDataSyncReceived(DevDataSync dataSync) 
        {
            // If the base context does not accept the sync frame, the pool's SyncInfoReceived
            // handler decides, and its answer becomes the result. With no pool handler the false
            // result from the base stands.
            bool result = base.DevDataSyncReceived(dataSync);

            if (!result)
            {
                if (_devicePool.SyncInfoReceived != null)
                {
                    result = _devicePool.SyncInfoReceived(DataSyncInfo, this);
                }
            }

            // After any data-sync frame the device is forced into the data-sync state.
            // This is what suppresses the VC and MVV result forwarding above on newer firmware.
            if (DeviceState != STATE_DATA_SYNC)
            {
                // The inequality test avoids reassigning a state the device already has.
                DeviceState = STATE_DATA_SYNC;
            }

            return result;
        }


        /// <summary>
        /// Reports the current DeviceState value after the base handling, device handler first and
        /// then the pool handler.
        /// </summary>
        internal override void DevStateChanged()
        {
            base.DevStateChanged();

            if (StateChanged != null)
            {
                StateChanged(DeviceState);
            }

            if (_devicePool.DeviceStateChanged != null)
            {
                _devicePool.DeviceStateChanged(DeviceState, this);
            }
        }

        /// <summary>
        /// Undoes RegisterDevice: clears the connection id and lock, detaches the data
        /// subscription, marks the device disconnected and then notifies.
        /// </summary>
        internal void ReleaseDevice()
        {
            this.ConnectionId = null;
            IsDeviceLocked = false;

            // A new delegate for the same method and target compares equal, so this removes the
            // one added in RegisterDevice; without it frames would keep arriving after release.
            _communicationLayer.DataReceived -= new DataReceivedHandler(DataReceived);
            // STATE_DISCONNECTED is one of the two states IsConnected treats as disconnected.
            DeviceState = STATE_DISCONNECTED;

            if (Disconnected != null)
            {
                // The device's own Disconnected handler runs before the list refresh and before
                // the pool's DeviceDisconnected.
                Disconnected();
            }

            //主动查询设备列表
            Pfm680DevicePool.GetInstance().GetConnectedPfmDevices();

            if (_devicePool.DeviceDisconnected != null)
            {
                _devicePool.DeviceDisconnected(this);
            }
        }

        /// <summary>
        /// Called with the id of a new connection; it must pair with ReleaseDevice, since
        /// registering twice would add the DataReceived handler twice and every frame would be
        /// handled twice.
        /// </summary>
        internal void RegisterDevice(int connectionId)
        {
            //主动查询设备列表
            Pfm680DevicePool.GetInstance().GetConnectedPfmDevices();

            // The connection id is set before the subscription, so IsConnected can already see it
            // when frames start arriving.
            this.ConnectionId = connectionId;
            _communicationLayer.DataReceived += new DataReceivedHandler(DataReceived);

            // STATE_INITIALIZING holds until the PCBA version info arrives and Initialized fires
            // in DevInstInfoReceived.
            DeviceState = STATE_INITIALIZING;

            //主动查询设备列表
            Pfm680DevicePool.GetInstance().GetConnectedPfmDevices();

            // The device joins the pool's list before the Connected notifications, so listeners
            // can find it there.
            _devicePool.AddPfmDevice(this);

            //主动查询设备列表
            Pfm680DevicePool.GetInstance().GetConnectedPfmDevices();
            // The device's Connected handler fires before the pool's DeviceConnected.
            if (Connected != null)
            {
                Connected();
            }

            if (_devicePool.DeviceConnected != null)
            {
                _devicePool.DeviceConnected(this);
            }
        }

        /// <summary>
        /// Parses the firmware version after dropping its first character, falling back to 1.0.2
        /// when the version is empty or cannot be parsed.
        /// </summary>
        private Version GetVersion()
        {
            Version version = new Version("1.0.2");

            if ((this != null) && !string.IsNullOrEmpty(FirmwareVersion))
            {
                try
                {

                    // Example: "V1.0.5" becomes 1.0.5. A one-character value leaves an empty
                    // string, which Version rejects, so the catch returns 1.0.2.
                    version = new Version(FirmwareVersion.Substring(1));
                }
                catch
                {
                    version = new Version("1.0.2");
                }
            }

            return version;
        }
        #endregion

       /// <summary>
       /// Signature for listeners of CalibrationDataReceived.
       /// </summary>
       public delegate void CalibrationDataReceivedHandler(CalibrationData dataRecord);

       /// <summary>
       /// Signature for listeners of CalibrationTrisFlowDataReceived.
       /// </summary>
       public delegate void CalibrationTrisFlowDataReceivedHandler(TrisFlowCalibrationData dataRecord);

       public delegate void ConnectedHandler();
       
       /// <summary>
       /// The state is passed as the raw integer DeviceState value.
       /// </summary>
       public delegate void DeviceStateChangeHandler(int deviceState);

       public delegate void DisconnectedHandler();

       /// <summary>
       /// Receives the stored FVC record, which is fired when the VT curve arrives.
       /// </summary>
       public delegate void FvcDataRecordReceivedHandler(FvcDataRecord dataRecord);

       public delegate void InitializedHandler();

       /// <summary>
       /// Signature for listeners of IntimeCurveReceived.
       /// </summary>
       public delegate void IntimeCurveReceivedHandler(IntimeCurve intimeCurve);

       /// <summary>
       /// Signature for listeners of MvvDataRecordReceived.
       /// </summary>
       public delegate void MvvDataRecordReceivedHandler(MvvDataRecord dataRecord);

       /// <summary>
       /// Signature for listeners of PushAndPullTimesReceived.
       /// </summary>
       public delegate void PushAndPullTimesReceivedHandler(PushAndPullTimes dataRecord);

       /// <summary>
       /// Receives the scanned text as it was passed to DevScanCodeContentReceived.
       /// </summary>
       public delegate void ScanCodeContentReceivedHandler(string content);

       /// <summary>
       /// Signature for listeners of VCDataRecordReceived.
       /// </summary>
       public delegate void VcDataRecordReceivedHandler(VcDataRecord dataRecord);
    }
}
