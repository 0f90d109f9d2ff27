/*
 * Connects the Pfm680 device pool to the rest of the program through one shared instance. Private
 * handlers, subscribed by InitPfm680DevicePool, update shared state and then pass each event on to
 * a public delegate field when one is set. During a live test, state changes create or clear the
 * FVC, VC and MVV record models. Real-time curve packets build up in windowed flow, volume and
 * tick buffers that are copied into those models, and device results are converted into the same
 * models. In any receive mode other than none, each offered sync record first builds the patient,
 * predicted values and parameters, and the result that follows is converted with that patient's
 * age and stored through DetectionClient. The firmware version parsed from the current device
 * decides which features are open and how results and patient sizes are handled.
 */
namespace BasicModule
{
    using System;
    using Model;
    using System.Linq;
    using BasicModule.Patient.Model;
    using BasicModule.Investigation.Model;
    using Pfm680Driver;
    using Pfm680Driver.ActiveTasks;
    using Pfm680Driver.Data;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using BasicModule.Device;
    using Tool;

    /// <summary>
    /// Every private On... handler updates state here first and only then calls its public
    /// delegate. A receiver of any forwarded event can therefore read Device, the record models and
    /// the curve buffers as already updated for that event.
    /// </summary>
    public class Pfm680DeviceListenter
    {
        /// <summary>
        /// Set only in OnDeviceStateChanged: 1 when FVC testing starts, 4 for VC and 3 for MVV. It
        /// becomes 0 on initializing, idle, test done and disconnected. Zeroing, moving,
        /// calibration, check, searched and data-sync states leave it as it was.
        /// </summary>
        public int TestType = 0;
        private static Pfm680DeviceListenter _instance = null;
        private Pfm680Device _device;
        /// <summary>
        /// Live models for the test in progress. OnDeviceStateChanged creates the matching one when
        /// its test state begins and sets all three to null on initializing, idle and disconnected.
        /// OnIntimeCurveReceived writes raw curve arrays into each one that isn't null, and the
        /// result handlers in the none mode fill in the results. Test done keeps them, so they can
        /// still be read after the result arrives.
        /// </summary>
        public FvcPfmRecordAPIModel FvcPfmRecrod;
        public MvvRawPfmRecordAPIModel MvvPfmRecord;
        public VcRawPfmRecordAPIModel VcPfmRecord;

        /// <summary>
        /// Guards creation of the shared instance in GetInstance.
        /// </summary>
        private static object _lockObj = new object();
        private static Queue<Dictionary<string, object>> _parameterQueue = new Queue<Dictionary<string, object>>();
        #region 进度条相关
        /// <summary>
        /// OnIntimeCurveReceived keeps only samples whose tick is no more than _timeRange * 100 =
        /// 8,640,000 below the newest tick of the arriving packet.
        /// </summary>
        private int _timeRange = 86400;//24小时记录，不重复
        /// <summary>
        /// Rolling buffers of flow, volume and tick values, filled by OnIntimeCurveReceived. All
        /// three are trimmed, cleared and appended together, so index i refers to one sample as
        /// long as each packet carries arrays of equal length. They are not emptied when a test
        /// starts. GenerateIntimeCurve, GetIntimeValues and the MVV conversion read whatever the
        /// buffers hold at that moment.
        /// </summary>
        public List<int> fvInt = new List<int>();
        public List<int> vvInt = new List<int>();
        public List<int> tvInt = new List<int>();
        #endregion

        /// <summary>
        /// Public delegate fields that consumers assign. Each private handler calls the matching
        /// one only when it isn't null, and only after updating this object's state.
        /// </summary>
        public DeviceConnectedHandler DeviceConnected;
        public DeviceDisconnectedHandler DeviceDisconnected;
        public DeviceInitializedHandler DeviceInitialized;
        public DeviceStatechangedHandler DeviceStateChanged;

        public FvcDataRecordReceivedHandler FvcDataRecordReceived;
        public VcDataRecordReceivedHandler VcDataRecordReceived;
        public MvvDataRecordReceivedHandler MvvDataRecordReceived;
        public IntimeCurveReceivedHandler IntimeCurveReceived;

        public SearchFinishedHandler SearchFinished;
        public ConnectFailedHandler DeviceConnectFailed;
        public DeviceSearchedHandler DeviceSearched;

        public LinkerConnectionChangedHandler LinkerConnectionChanged;

        public ApConfigChangedHandler ApConfigChanged;
        public ScanCodeContentReceivedHandler ScanCodeContentReceived;
        public PushAndPullTimesReceivedHandler PushAndPullTimesReceived;

        public CalibrationDataReceivedHandler CalibrationDataReceived;

        public CalibrationTrisFlowDataReceivedHandler CalibrationTrisFlowDataReceived;
        /// <summary>
        /// Unlike the other delegates, this receiver returns a value. OnSyncInfoReceived hands that
        /// bool straight back to the pool as its answer for the offered record.
        /// </summary>
        public SyncInfoReceivedHandler SyncInfoReceived;

        public string OldDevoiceSn;

        /// <summary>
        /// Set by OnSyncInfoReceived from the offered record. In software-led mode, the three
        /// result handlers read it to attach the following result to that patient.
        /// </summary>
        public PatientAPIModel CurrentPatientAPIModel;

        /// <summary>
        /// PredictedPfm and Parames are rebuilt with each sync info and passed to DetectionClient,
        /// together with the converted result, when a sheet is stored. The result handlers add sex,
        /// birth and sheetTime to Parames first.
        /// </summary>
        public PredictedPfm PredictedPfm;
        public Dictionary<string, object> Parames;
        /// <summary>
        /// True only while GlobalAttributes.FvcReceiveType holds the offline value. It reads that
        /// global setting, not any event this object received.
        /// </summary>
        public bool IsSyncInfoReceived { get { return GlobalAttributes.FvcReceiveType == GlobalAttributes.FvcReceiveTypeEnum.FvcReceiveType680OffLineing; } }
        private long _currentTime;
        /// <summary>
        /// Reset to 0, together with TotalCount, when the device enters the data-sync state.
        /// ImportDataTotalCount grows by one for each imported result that gets stored. TotalCount
        /// grows by one for each sync info handled while a receiver is set.
        /// </summary>
        public int ImportDataTotalCount;
        /// <summary>
        /// 本地记录数
        /// </summary>
        public int TotalCount;

        /// <summary>
        /// Signatures of the public delegate fields. The private On... methods take the same
        /// parameters and forward them unchanged.
        /// </summary>
        public delegate void ApConfigChangedHandler(string ssid, string passwd, bool isSuccess);
        public delegate void CalibrationDataReceivedHandler(CalibrationData dataRecord, Pfm680Device device);
        public delegate void CalibrationTrisFlowDataReceivedHandler(TrisFlowCalibrationData dataRecord, Pfm680Device device);
        public delegate void ConnectFailedHandler(int errorCode, Pfm680Device device);
        public delegate void DeviceConnectedHandler(Pfm680Device device);
        public delegate void DeviceDisconnectedHandler(Pfm680Device device);
        public delegate void DeviceInitializedHandler(Pfm680Device device);
        public delegate void DeviceSearchedHandler(Pfm680Device device);
        public delegate void DeviceStatechangedHandler(int deviceState, Pfm680Device device);
        public delegate void FvcDataRecordReceivedHandler(FvcDataRecord dataRecord, Pfm680Device device);
        public delegate void IntimeCurveReceivedHandler(IntimeCurve intimeCurve, Pfm680Device device);
        public delegate void LinkerConnectionChangedHandler(bool isReady);
        public delegate void MvvDataRecordReceivedHandler(MvvDataRecord dataRecord, Pfm680Device device);
        public delegate void PushAndPullTimesReceivedHandler(PushAndPullTimes dataRecord, Pfm680Device device);
        public delegate void ScanCodeContentReceivedHandler(string content, Pfm680Device device);
        public delegate void SearchFinishedHandler();
        public delegate bool SyncInfoReceivedHandler(DataSyncInfo syncInfo, Pfm680Device device);
        public delegate void VcDataRecordReceivedHandler(VcDataRecord dataRecord, Pfm680Device device);

        /// <summary>
        /// Returns an existing instance without locking; only the first creation takes the lock.
        /// Creating the instance subscribes to nothing, so InitPfm680DevicePool must be called
        /// before any device event can reach it.
        /// </summary>
        public static Pfm680DeviceListenter GetInstance()
        {
            if (_instance != null) return _instance;
            lock (_lockObj)
            {
                _instance = new Pfm680DeviceListenter();
                return _instance;
            }
        }

        /// <summary>
        /// Not cached: each read calls the pool again.
        /// </summary>
        public List<Pfm680Device> SearchedDevices
        {
            get { return Pfm680DevicePool.GetInstance().GetSearchedDeviceList(); }
        }

        public List<Pfm680Device> Pfm680Devices
        {
            get { return Pfm680DevicePool.GetInstance().GetPfm680Devices(); }
        }

        /// <summary>
        /// The device passed to the most recent handler, excluding search-finished, AP-config and
        /// linker events. A disconnected, failed or merely searched device also replaces it, so it
        /// is not necessarily the connected one.
        /// </summary>
        public Pfm680Device Device
        {
            get { return _device; }
        }

        /// <summary>
        /// Finds the best expiratory segment of a flow-volume curve (flow samples at equal volume
        /// steps, positive while breathing out): the longest run of positive samples, zeros inside
        /// it included, up to the sample before the next inspiratory (negative) one. reStart and
        /// reEnd are its first and last positive samples; with none, (0, len) keeps the curve.
        /// </summary>
        public static void getBestExInCur(short[] curData, int len, out int reStart, out int reEnd)
        {
            // With no positive sample the caller gets (0, len), which
            // FvcDataReceivedToFvcPfmRecord treats as "keep the whole curve".
            reStart = 0;
            reEnd = len;
            int start = -1, last = -1, best = 0;
            // The loop runs one step past the end, to i == len, so a run still open at the end of
            // the data is closed and measured. curData[len] is never read, because both branches
            // test i against len first.
            for (int i = 0; i <= len; i++)
            {
                // Zero samples match neither branch, so inside a run they neither end it nor move
                // last. Zeros between positives stay in the run, while zeros before the next
                // negative sample fall outside reEnd. Example: [0, 5, 0, 7, -2, 3] has runs 1..3
                // (closed at index 4) and 5..5 (closed at i == len), giving reStart 1 and reEnd 3.
                if (i < len && curData[i] > 0)
                {
                    if (start < 0) start = i;
                    last = i;
                }
                else if (start >= 0 && (i == len || curData[i] < 0))
                {
                    // Only a strictly longer run replaces the best one, so of two runs with equal
                    // length the earlier one is kept.
                    if (last - start + 1 > best)
                    {
                        best = last - start + 1;
                        reStart = start;
                        reEnd = last;
                    }
                    start = -1;
                }
            }
        }
        /// <summary>
        /// Uses the stored current device, the one from the most recent event, not a device chosen
        /// by the caller.
        /// </summary>
        public Version GetCurrentDeviceVersion()
        {
            return GetDeviceVersion(_device);
        }

        public Version GetDeviceVersion(Pfm680Device device)
        {
            var version = new Version("1.0.2");
            if (device != null) {
                if (!string.IsNullOrEmpty(device.FirmwareVersion))
                {
                    try {
                        version = new Version(device.FirmwareVersion.Substring(1));
                    } catch
                    {
                        version = new Version("1.0.2");
                    }
                
                }
            }
            return version;
        }

        public void InitPfm680DevicePool()
        {
            // Must run before events can flow; until then none of the handlers below fire and the
            // public delegates stay silent.
            Pfm680DevicePool.GetInstance().DeviceConnected += OnDeviceConnected;
            Pfm680DevicePool.GetInstance().DeviceDisconnected += OnDeviceDisconnected;
            Pfm680DevicePool.GetInstance().DeviceInitialized += OnDeviceInitialized;
            Pfm680DevicePool.GetInstance().DeviceStateChanged += OnDeviceStateChanged;

            Pfm680DevicePool.GetInstance().FvcDataRecordReceived += OnFvcDataReceived;
            Pfm680DevicePool.GetInstance().VcDataRecordReceived += OnVcDataReceived;
            Pfm680DevicePool.GetInstance().MvvDataRecordReceived += OnMvvDataReceived;
            Pfm680DevicePool.GetInstance().IntimeCurveReceived += OnIntimeCurveReceived;

            Pfm680DevicePool.GetInstance().DeviceSearched += OnDeviceSearched;
            Pfm680DevicePool.GetInstance().SearchFinished += OnSearchFinished;
            Pfm680DevicePool.GetInstance().DeviceConnectFailed += OnDeviceConnectFailed;
            Pfm680DevicePool.GetInstance().LinkerConnectionChanged += OnLinkerConnectionChanged;

            Pfm680DevicePool.GetInstance().ApConfigChanged += OnApConfigChanged;
            Pfm680DevicePool.GetInstance().ScanCodeContentReceived += OnScanCodeContentReceived;

            Pfm680DevicePool.GetInstance().PushAndPullTimesReceived += OnPushAndPullTimesReceived;
            Pfm680DevicePool.GetInstance().CalibrationDataReceived += OnCalibrationDataReceived;
            Pfm680DevicePool.GetInstance().CalibrationTrisFlowDataReceived += OnCalibrationTrisFlowDataReceived;
            // Assigned rather than added, so this object becomes the pool's single sync-info
            // receiver and the bool it returns becomes the pool's answer.
            Pfm680DevicePool.GetInstance().SyncInfoReceived = OnSyncInfoReceived;
        }
        /// <summary>
        /// 是否支持软件主导测试
        /// </summary>
        /// <returns></returns>
        public bool CanSoftwareLeadTest()
        {
            var deviceVersion = GetDeviceVersion(_device);
            return deviceVersion.CompareTo(new Version("1.0.2.5")) >= 0;
        }

        /// <summary>
        /// 1.0.2.3版本之后可以修改简单的天气参数
        /// </summary>
        /// <returns></returns>
        public bool CanEditEnvParames()
        {
            // The threshold here is 1.0.2.3. Like CanSoftwareLeadTest it checks the current
            // device, while the two QC checks below take the device as a parameter.
            var deviceVersion = GetDeviceVersion(_device);
            return deviceVersion.CompareTo(new Version("1.0.2.3")) >= 0;
        }
        /// <summary>
        /// 支持测试内部质控
        /// </summary>
        /// <returns></returns>
        public bool CanTestQC(Pfm680Device device)
        {
            var deviceVersion = GetDeviceVersion(device);
            return deviceVersion.CompareTo(new Version("1.0.2.4")) >= 0;
        }

        public bool CanGetQC(Pfm680Device device)
        {
            var deviceVersion = GetDeviceVersion(device);
            return deviceVersion.CompareTo(new Version("1.0.2.3")) >= 0;
        }
        /// <summary>
        /// Maps the current device's state to a localized label. In-progress states get "..."
        /// appended, the data-sync state shows the idle text, and any state not listed gives an
        /// empty string. It reads _device, so some device must have raised an event first.
        /// </summary>
        public string DeviceStateStr
        {
            get
            {
                var stateStr = "";
                switch (_device.DeviceState)
                {
                    case Pfm680Context.STATE_INITIALIZING:
                        stateStr = GlobalAttributes.GetString("deviceListFormInitTitle");
                        break;
                    case Pfm680Context.STATE_IDLE:
                        stateStr = GlobalAttributes.GetString("deviceListFormIdleTitle");
                        break;
                    case Pfm680Context.STATE_FVC_TESTING:
                        stateStr = GlobalAttributes.GetString("deviceListFormFvcTestingTitle") + "...";
                        break;
                    case Pfm680Context.STATE_ZEROING:
                        stateStr = GlobalAttributes.GetString("deviceListFormZeroTitle");
                        break;
                    case Pfm680Context.STATE_MOVING:
                        stateStr = GlobalAttributes.GetString("deviceListFormNoMoveTitle");
                        break;
                    case Pfm680Context.STATE_VC_TESTING:
                        stateStr = GlobalAttributes.GetString("deviceListFormVcTestingTitle") + "...";
                        break;
                    case Pfm680Context.STATE_MVV_TESTING:
                        stateStr = GlobalAttributes.GetString("deviceListFormMvvTestingTitle") + "...";
                        break;
                    case Pfm680Context.STATE_CAL_TESTING:
                        stateStr = GlobalAttributes.GetString("deviceListFormCalTestingTitle") + "...";
                        break;
                    case Pfm680Context.STATE_CHECK_TESTING:
                        stateStr = GlobalAttributes.GetString("deviceListFormLvTestingTitle") + "...";
                        break;
                    case Pfm680Context.STATE_TEST_DONE:
                        stateStr = GlobalAttributes.GetString("deviceListFormTestFinshTitle");
                        break;
                    case Pfm680Context.STATE_DISCONNECTED:
                        stateStr = GlobalAttributes.GetString("mainFormDisconnedTitle");
                        break;
                    case Pfm680Context.STATE_SEARCHED:
                        stateStr = GlobalAttributes.GetString("deviceListFormSearchingTitle") + "...";
                        break;
                    case Pfm680Context.STATE_DATA_SYNC:
                        stateStr = GlobalAttributes.GetString("deviceListFormIdleTitle");
                        break;
                }
                return stateStr;
            }

        }

        public void DeinitPfm680DevicePool()
        {
            // Removes only the eleven device, data, curve and search subscriptions. The linker,
            // AP-config, scan-code, push/pull, calibration and sync-info hookups made by
            // InitPfm680DevicePool stay in place.
            Pfm680DevicePool.GetInstance().DeviceConnected -= OnDeviceConnected;
            Pfm680DevicePool.GetInstance().DeviceDisconnected -= OnDeviceDisconnected;
            Pfm680DevicePool.GetInstance().DeviceInitialized -= OnDeviceInitialized;
            Pfm680DevicePool.GetInstance().DeviceStateChanged -= OnDeviceStateChanged;

            Pfm680DevicePool.GetInstance().FvcDataRecordReceived -= OnFvcDataReceived;
            Pfm680DevicePool.GetInstance().VcDataRecordReceived -= OnVcDataReceived;
            Pfm680DevicePool.GetInstance().MvvDataRecordReceived -= OnMvvDataReceived;
            Pfm680DevicePool.GetInstance().IntimeCurveReceived -= OnIntimeCurveReceived;

            Pfm680DevicePool.GetInstance().DeviceSearched -= OnDeviceSearched;
            Pfm680DevicePool.GetInstance().SearchFinished -= OnSearchFinished;
            Pfm680DevicePool.GetInstance().DeviceConnectFailed -= OnDeviceConnectFailed;
        }

        public bool ExistLinkedDevice()
        {
            // True when any device in either the device list or the searched list reports
            // IsConnected. A null list is skipped, and two empty lists give false.
            var state = 0;
            if (Pfm680Devices != null)
            {
                Pfm680Devices.ForEach(item =>
                {
                    if (item.IsConnected())
                    {
                        state = 1;
                    }
                });
            }
            if (SearchedDevices != null)
            {
                SearchedDevices.ForEach(item =>
                {
                    if (item.IsConnected())
                    {
                        state = 1;
                    }
                });
            }
            if (state == 1)
            {
                return true;
            }
            return false;
        }

        //停止搜索
        public void CancelSearch()
        {
            Pfm680DevicePool.GetInstance().CancelSearch();
        }
        //开始搜索
        public void StartSearch()
        {
            // Devices found during the search arrive through OnDeviceSearched, each becoming the
            // current device, and the end of the search through OnSearchFinished.
            Pfm680DevicePool.GetInstance().StartSearch();
        }

        private void OnDeviceConnected(Pfm680Device device)
        {
            // Stored before forwarding, so receivers reading Device already see the newly
            // connected device.
            _device = device;
            Console.WriteLine("device connected " + device.DeviceSN);
            if (DeviceConnected != null)
            {
                DeviceConnected(device);
            }
        }

        private void OnDeviceDisconnected(Pfm680Device device)
        {
            // The disconnected device still becomes the current one, so version checks and
            // DeviceStateStr use it afterwards.
            _device = device;
            Console.WriteLine("device disconnected " + device.DeviceSN);
            if (DeviceDisconnected != null)
            {
                DeviceDisconnected(device);
            }
        }

        private void OnDeviceInitialized(Pfm680Device device)
        {
            _device = device;
            if (DeviceInitialized != null)
            {
                DeviceInitialized(device);
            }
        }

        private void OnDeviceStateChanged(int deviceState, Pfm680Device device)
        {
            // The switch reads device.DeviceState, not the deviceState argument; that argument is
            // only passed on to receivers. Models are created or cleared here before the event is
            // forwarded, so a receiver already sees the new state applied.
            _device = device;
            switch (device.DeviceState)
            {
                case Pfm680Context.STATE_INITIALIZING:
                    TestType = 0;
                    FvcPfmRecrod = null;
                    MvvPfmRecord = null;
                    VcPfmRecord = null;
                    Console.WriteLine("初始化");
                    break;
                case Pfm680Context.STATE_IDLE:
                    TestType = 0;
                    FvcPfmRecrod = null;
                    MvvPfmRecord = null;
                    VcPfmRecord = null;
                    Console.WriteLine("空闲");
                    break;
                case Pfm680Context.STATE_FVC_TESTING:
                    TestType = 1;
                    // A new empty model is made at every FVC test start. The curve buffers are not
                    // cleared, so OnIntimeCurveReceived fills the model with the buffered history
                    // plus new packets.
                    FvcPfmRecrod = new FvcPfmRecordAPIModel();
                    break;
                case Pfm680Context.STATE_VC_TESTING:
                    TestType = 4;
                    VcPfmRecord = new VcRawPfmRecordAPIModel();
                    break;
                case Pfm680Context.STATE_MVV_TESTING:
                    TestType = 3;
                    MvvPfmRecord = new MvvRawPfmRecordAPIModel();
                    break;
                // Test done resets TestType but keeps the three models, so results and curves stay
                // readable until the next idle or initializing state clears them.
                case Pfm680Context.STATE_TEST_DONE:
                    TestType = 0;
                    Console.WriteLine("测量结束");
                    break;
                case Pfm680Context.STATE_DISCONNECTED:
                    TestType = 0;
                    FvcPfmRecrod = null;
                    MvvPfmRecord = null;
                    VcPfmRecord = null;
                    break;
                case Pfm680Context.STATE_DATA_SYNC:
                    // Entering data sync starts the import counters from zero and leaves the
                    // models and TestType unchanged.
                    ImportDataTotalCount = 0;
                    TotalCount = 0;
                    break;
            }
            Console.WriteLine("state change: " + device.DeviceState);
            if (DeviceStateChanged != null)
            {
                DeviceStateChanged(deviceState, device);
            }
        }
        /// <summary>
        /// 最简呼VC对象
        /// </summary>
        /// <param name="dataRecord"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public VcRawPfmRecordAPIModel GenerateVcPfmRecordAPIModel(VcDataRecord dataRecord, Pfm680Device device)
        {
            // Converts the result, then GenerateIntimeCurve copies the current curve buffers into
            // the model's raw arrays.
            var pfmRecord = new VcRawPfmRecordAPIModel();
            pfmRecord = VcDataRecordToVcRawPfmRecord(dataRecord, device, -1);
            pfmRecord = GenerateIntimeCurve(pfmRecord);
            return pfmRecord;
        }
        /// <summary>
        /// 最简MVV对象
        /// </summary>
        /// <param name="dataRecord"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public MvvRawPfmRecordAPIModel GenerateMvvPfmRecordAPIModel(MvvDataRecord dataRecord, Pfm680Device device)
        {
            // The MVV conversion already reads the buffers to build its MVV curves;
            // GenerateIntimeCurve then adds the raw flow, volume and tick arrays.
            var pfmRecord = new MvvRawPfmRecordAPIModel();
            pfmRecord = MvvDataRecordToMvvRawPfmRecord(dataRecord, device, -1);
            pfmRecord = GenerateIntimeCurve(pfmRecord);
            return pfmRecord;
        }

        public FvcPfmRecordAPIModel GenerateFvcPfmRecordAPIModel(FvcDataRecord dataRecord, Pfm680Device device)
        {
            // Age -1 makes FvcDataReceivedToFvcPfmRecord set IsAccept to 0 without running
            // VerificationAcceptional.
            var pfmRecord = new FvcPfmRecordAPIModel();
            pfmRecord =  FvcDataReceivedToFvcPfmRecord(dataRecord, device, -1);
            pfmRecord = GenerateIntimeCurve(pfmRecord);
            return pfmRecord;
        }

        /// <summary>
        /// Works on any type by reflection. T must have public settable properties RawFValue,
        /// RawVValue and RawTValue of type Int16[]; otherwise GetProperty returns null and SetValue
        /// throws. A null argument is replaced by an instance made with T's parameterless
        /// constructor. Each buffer value is narrowed to Int16, so in an unchecked context a tick
        /// of 40000 becomes -25536.
        /// </summary>
        public T GenerateIntimeCurve<T>(T t)
        {
            if (t == null)
            {
                t = Activator.CreateInstance<T>();
            }
            var fvInt16 = new List<Int16>();
            var vvInt16 = new List<Int16>();
            var tvInt16 = new List<Int16>();
            fvInt.ForEach(item =>
            {
                fvInt16.Add((Int16)item);
            });
            vvInt.ForEach(item =>
            {
                vvInt16.Add((Int16)item);
            });
            tvInt.ForEach(item =>
            {
                tvInt16.Add((Int16)item);
            });
            t.GetType().GetProperty("RawFValue").SetValue(t, fvInt16.ToArray(), null);
            t.GetType().GetProperty("RawVValue").SetValue(t, vvInt16.ToArray(), null);
            t.GetType().GetProperty("RawTValue").SetValue(t, tvInt16.ToArray(), null);

            return t;
        }

        /// <summary>
        /// Produces the same Int16 copies as GenerateIntimeCurve and hands them back through ref.
        /// Whatever the ref arrays held before is replaced by new arrays on each call.
        /// </summary>
        public void GetIntimeValues(ref Int16[] fvalues, ref Int16[] vvalues, ref Int16[] tvalues)
        {
            var fvInt16 = new List<Int16>();
            var vvInt16 = new List<Int16>();
            var tvInt16 = new List<Int16>();
            fvInt.ForEach(item =>
            {
                fvInt16.Add((Int16)item);
            });
            vvInt.ForEach(item =>
            {
                vvInt16.Add((Int16)item);
            });
            tvInt.ForEach(item =>
            {
                tvInt16.Add((Int16)item);
            });
            fvalues = fvInt16.ToArray();
            vvalues = vvInt16.ToArray();
            tvalues = tvInt16.ToArray();
        }

        /// <summary>
        /// 获得subsVt
        /// </summary>
        /// <param name="exStartIndex"></param>
        /// <param name="inEndIndex"></param>
        /// <param name="fvalues"></param>
        /// <param name="vvalues"></param>
        /// <returns></returns>
        public List<int> GetMVVVTs(int exStartIndex, int inEndIndex, Int16[] fvalues, Int16[] vvalues)
        {
            // Builds one entry per index from exStartIndex up to, but not including, inEndIndex:
            // during an exhalation, the volume gained since that exhalation began; otherwise 0.
            // Trace with f = [3, 0, -2, 4] and v = [10, 12, 11, 15] over 0..4. Index 0 sets the
            // base to 10 and adds 0. The zero at index 1 follows a positive, so it adds 2. Index 2
            // adds 0. Index 3 starts a new exhalation with base 15 and adds 0, giving [0, 2, 0,
            // 0].
            var mvvVTList = new List<int>();
            var exhaleStartVolume = 0;
            var state = 0;
            for (int i = exStartIndex; i < inEndIndex; i++)
            {
                var f = fvalues[i];
                var v = vvalues[i];
                if (f > 0)
                {
                    if (i == exStartIndex)
                    {
                        exhaleStartVolume = v;
                    }
                    else if (state < 0)
                    {
                        exhaleStartVolume = v;
                    }
                    // exhaleStartVolume is reset only at the first index or right after a negative run, so each
                    // exhalation starts at 0.
                    mvvVTList.Add(v - exhaleStartVolume);
                    state = 1;
                }
                else if (f < 0)
                {
                    // Inspiration contributes 0, which GetMVVMVVs later reads as the end of a
                    // breath.
                    state = -1;
                    mvvVTList.Add(0);
                }
                else
                {
                    // Zero flow continues the sign of the sample before it. After a positive
                    // sample it counts as exhalation with the same base; otherwise it counts as 0.
                    // At exStartIndex state is still 0, so a leading zero gives 0.
                    if (state > 0)
                    {
                        if (i == exStartIndex)
                        {
                            exhaleStartVolume = v;
                        }
                        else if (state < 0)
                        {
                            exhaleStartVolume = v;
                        }
                        mvvVTList.Add(v - exhaleStartVolume);
                        state = 1;
                    }
                    else
                    {
                        state = -1;
                        mvvVTList.Add(0);
                    }
                }
            }
            return mvvVTList;
        }

        /// <summary>
        /// Turns per-breath volumes into a running total scaled by rate, with one output entry per
        /// input entry.
        /// </summary>
        public List<int> GetMVVMVVs(List<int> vts, float rate)
        {
            // temp holds the scaled volume of all finished breaths. Each breath's last nonzero
            // entry, scaled, is added to temp once the following entry is 0.
            var temp = 0;
            var curveTemp = new List<int>();
            for (int i = 0; i < vts.Count; i++)
            {
                var value = 0;
                var item = vts[i];
                // Trace with vts [0, 2, 0, 0] and rate 10. Index 0 gives 0. Index 1 gives 2 * 10 +
                // 0 = 20. At index 2 the zero follows 2, so temp becomes 20 and the entry is 20.
                // Index 3 follows a zero, so temp stays and the entry is 20. Result: [0, 20, 20,
                // 20]. Products are truncated to int.
                if (i >= 1 && item == 0 && vts[i - 1] != 0)
                {
                    temp += (int)(vts[i - 1] * rate);
                }
                if (item == 0)
                {
                    value = temp;
                }
                else
                {
                    value = (int)(item * rate) + temp;
                }
                curveTemp.Add(value);
            }
            return curveTemp;
        }

        public int GetInEndIndex(Int16[] fvalues)
        {
            // Finds the last negative flow sample by scanning from the end. A result of 0 means
            // either none was found or only index 0 is negative, so callers check that it lies
            // beyond a positive start index.
            var inEndIndex = 0;
            if (fvalues != null)
            {
                for (int i = fvalues.Length - 1; i >= 0; i--)
                {
                    var f = fvalues[i];
                    if (f < 0)
                    {
                        inEndIndex = i;
                        break;
                    }
                }
            }
            return inEndIndex;
        }

        public int GetExStartIndex(Int16[] fvalues, Int16[] vvalues)
        {
            // Counts changes between positive and negative flow, ignoring zeros, and returns the
            // index where the third such run begins; 0 means fewer than three runs. State 0 waits
            // for a positive sample and state 1 for a negative one, except that index 0 counts
            // whatever sign it has. Trace f = [2, 2, -1, -1, 3]: index 0 starts run 1, index 2 run
            // 2 and index 4 run 3, so 4 is returned. Negative samples after a leading zero are not
            // counted until a positive one appears.
            var state = 0;
            var count = 0;
            var exStartIndex = 0;
            if (fvalues != null && vvalues != null)
            {
                for (int i = 0; i < fvalues.Length; i++)
                {
                    var f = fvalues[i];
                    var v = vvalues[i];
                    if (f > 0)
                    {
                        if (state == 0 || i == 0)
                        {
                            state = 1;
                            count++;
                            if (count > 2)
                            {
                                exStartIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (f < 0)
                        {
                            if (state == 1 || i == 0)
                            {
                                state = 0;
                                count++;
                                if (count > 2)
                                {
                                    exStartIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return exStartIndex;
        }

        private void OnFvcDataReceived(FvcDataRecord dataRecord, Pfm680Device device)
        {
            // The global receive type picks the mode. In the none mode the device leads a live
            // test, and the result fills the model created at the FVC-testing state, which already
            // carries the raw curves. If no model exists yet, a new one is built from the buffers.
            // Either way, age -1 leaves IsAccept at 0.
            if (GlobalAttributes.FvcReceiveType == GlobalAttributes.FvcReceiveTypeEnum.FvcReceiveTypeNone)
            {//仪器主控 先转换为FvcPfm对象 
                if (FvcPfmRecrod != null)
                {
                    FvcPfmRecrod = FvcDataReceivedToFvcPfmRecord(dataRecord, device, -1, FvcPfmRecrod);
                }
                else
                {
                    FvcPfmRecrod = GenerateFvcPfmRecordAPIModel(dataRecord, device);
                }
            }
            else
            {//软件主控 检验收集过来的
                // Any other mode imports stored records. A result is stored only when a sync info
                // has set CurrentPatientAPIModel and DetectionClient finds that patient by IdCard.
                // Converting with the patient's age runs the acceptability checks, and PatientId
                // and RecordStatus 0 are set before storing.
                if (CurrentPatientAPIModel != null)
                {// 先判断患者
                    if (DetectionClient.GetInstance().SyncExistPatientRecord(CurrentPatientAPIModel.IdCard))
                    {

                        var version = new Version("1.0.2.4");
                        var airPfm = GetInstance().FvcDataReceivedToFvcPfmRecord(dataRecord, device, ToolManager.GetAge(CurrentPatientAPIModel.Birth));
                        airPfm.PatientId = CurrentPatientAPIModel.Id;
                        airPfm.RecordStatus = 0;
                        if (GetCurrentDeviceVersion().CompareTo(version) >= 0)
                        {
                            // 新的获取筛查日记的协议
                            Parames["sex"] = CurrentPatientAPIModel.Sex;
                            Parames["birth"] = CurrentPatientAPIModel.Birth;
                            Parames["sheetTime"] = dataRecord.InspectionSheetTime;
                            var ret = DetectionClient.GetInstance().AddInspectionSheetFrom680Device1024(airPfm, PredictedPfm, CurrentPatientAPIModel, Parames);

                            if (ret > 0)
                            {
                                ImportDataTotalCount++;
                            }
                        }
                        else
                        {// 老版本
                         //  同步记录
                            if (CurrentPatientAPIModel.IdCard == dataRecord.Uid)
                            {// 再判断记录，筛查日志号已经存在，不增加计数
                                // Older firmware: the record's Uid must equal the patient's
                                // IdCard. A record that SyncExistPfmRecord already finds is
                                // neither counted nor added again. A new one is counted before
                                // AddInspectionSheetFrom680Device1022 runs, whatever that call
                                // returns.
                                var exist = DetectionClient.GetInstance().SyncExistPfmRecord(airPfm);
                                if (!exist)
                                {
                                    ImportDataTotalCount++;
                                    DetectionClient.GetInstance().AddInspectionSheetFrom680Device1022(airPfm, PredictedPfm, CurrentPatientAPIModel, Parames);
                                }
                            }
                        }

                    }
                }
            }
            // Stored and forwarded in both modes, whether or not anything was stored.
            _device = device;
            if (FvcDataRecordReceived != null)
            {
                FvcDataRecordReceived(dataRecord, device);
            }
        }



        private void OnVcDataReceived(VcDataRecord dataRecord, Pfm680Device device)
        {
            // Same two modes as OnFvcDataReceived, using the VC model and the VC conversion.
            if (GlobalAttributes.FvcReceiveType == GlobalAttributes.FvcReceiveTypeEnum.FvcReceiveTypeNone)
            {
                if (VcPfmRecord != null)
                {
                    VcPfmRecord = VcDataRecordToVcRawPfmRecord(dataRecord, device, -1, VcPfmRecord);
                }
                else
                {
                    VcPfmRecord = GenerateVcPfmRecordAPIModel(dataRecord, device);
                }
            }
            else
            {
                if (CurrentPatientAPIModel != null)
                {
                    if (DetectionClient.GetInstance().SyncExistPatientRecord(CurrentPatientAPIModel.IdCard))
                    {

                        var version = new Version("1.0.2.4");
                        var airPfm = GetInstance().VcDataRecordToVcRawPfmRecord(dataRecord, device, ToolManager.GetAge(CurrentPatientAPIModel.Birth));
                        airPfm.PatientId = CurrentPatientAPIModel.Id;
                        airPfm.RecordStatus = 0;
                        if (GetCurrentDeviceVersion().CompareTo(version) >= 0)
                        {
                            // 新的获取筛查日记的协议
                            Parames["sex"] = CurrentPatientAPIModel.Sex;
                            Parames["birth"] = CurrentPatientAPIModel.Birth;
                            Parames["sheetTime"] = dataRecord.InspectionSheetTime;
                            var ret = DetectionClient.GetInstance().AddInspectionSheetFrom680Device1024(airPfm, PredictedPfm, CurrentPatientAPIModel, Parames);
                            if (ret > 0)
                            {
                                ImportDataTotalCount++;
                            }
                        }
                    }
                }
            }
            _device = device;
            if (VcDataRecordReceived != null)
            {
                VcDataRecordReceived(dataRecord, device);
            }
        }

        private void OnMvvDataReceived(MvvDataRecord dataRecord, Pfm680Device device)
        {
            if (GlobalAttributes.FvcReceiveType == GlobalAttributes.FvcReceiveTypeEnum.FvcReceiveTypeNone)
            {
                if (MvvPfmRecord != null)
                {
                    MvvPfmRecord = MvvDataRecordToMvvRawPfmRecord(dataRecord, device, -1, MvvPfmRecord);
                }
                else
                {
                    MvvPfmRecord = GenerateMvvPfmRecordAPIModel(dataRecord, device);
                }
            }
            else
            {
                if (CurrentPatientAPIModel != null)
                {
                    //先判断患者存不存在
                    if (DetectionClient.GetInstance().SyncExistPatientRecord(CurrentPatientAPIModel.IdCard))
                    {
                        var version = new Version("1.0.2.4");
                        // This conversion also reads the live curve buffers. When they hold no
                        // usable breathing, the MVV curves are built from dataRecord.Values
                        // instead.
                        var airPfm = GetInstance().MvvDataRecordToMvvRawPfmRecord(dataRecord, device, ToolManager.GetAge(CurrentPatientAPIModel.Birth));
                        airPfm.PatientId = CurrentPatientAPIModel.Id;
                        airPfm.RecordStatus = 0;
                        if (GetCurrentDeviceVersion().CompareTo(version) >= 0)
                        {
                            // 新的获取筛查日记的协议
                            Parames["sex"] = CurrentPatientAPIModel.Sex;
                            Parames["birth"] = CurrentPatientAPIModel.Birth;
                            Parames["sheetTime"] = dataRecord.InspectionSheetTime;
                            var ret = DetectionClient.GetInstance().AddInspectionSheetFrom680Device1024(airPfm, PredictedPfm, CurrentPatientAPIModel, Parames);
                            if (ret > 0)
                            {
                                ImportDataTotalCount++;
                            }
                        }
                    }
                }
            }
            _device = device;
            if (MvvDataRecordReceived != null)
            {
                MvvDataRecordReceived(dataRecord, device);
            }
        }

        /// <summary>
        /// A stored record is offered (data sync): while a receiver is set, the record's patient is
        /// built and added if missing, with its predicted values and sheet parameters, so the
        /// record that follows is stored as a sheet of that patient. The receiver's answer is the
        /// device's reply.
        /// </summary>
        private bool OnSyncInfoReceived(DataSyncInfo syncInfo, Pfm680Device device)
        {
            _device = device;
            // Without a receiver nothing is built or stored, TotalCount stays the same, and the
            // pool gets false.
            if (SyncInfoReceived == null)
            {
                return false;
            }
            // The offering device's version decides whether height and weight are scaled. The
            // patient is then handed to AddSyncPatientRecord for every offered record, and the
            // result handlers later look it up by IdCard.
            CurrentPatientAPIModel = InitPatientAPIModel(syncInfo, GetDeviceVersion(device));
            DetectionClient.GetInstance().AddSyncPatientRecord(CurrentPatientAPIModel);
            // The predictor is looked up under the key "predicated" and called by reflection with
            // sex, age at the record's time, height and weight parsed back to double, patient id,
            // predicate type and ethnicity. The as cast leaves PredictedPfm null if the call
            // returns another type.
            object predictor = GlobalAttributes.MethodClassDict["predicated"];
            PredictedPfm = predictor.GetType().GetMethod("GetModelPredictedPfm").Invoke(predictor, new object[] { syncInfo.Sex, ToolManager.GetMoreAccurateAge(CurrentPatientAPIModel.Birth, syncInfo.Time.ToString()), double.Parse(CurrentPatientAPIModel.Height), double.Parse(CurrentPatientAPIModel.Weight), CurrentPatientAPIModel.Id, GlobalAttributes.FvcPredicateType, CurrentPatientAPIModel.Ethnicity }) as PredictedPfm;
            // A fresh dictionary is made for each offered record, so the sex, birth and sheetTime
            // the result handlers add belong to that record only.
            Parames = new Dictionary<string, object> { { "temperature", "" }, { "atmos", "" } };
            // Counted before the receiver answers, so records the receiver declines are counted as
            // well.
            TotalCount++;
            return SyncInfoReceived(syncInfo, device);
        }

        private PatientAPIModel InitPatientAPIModel(DataSyncInfo syncInfo, Version version)
        {
            // Builds the patient from the offered record alone. Without a name, the id becomes
            // FirstName and PatientConfirmFlag is 1; with a name, the flag is 0.
            var patient = new PatientAPIModel();
            patient.IdCard = syncInfo.Id;
            if (string.IsNullOrEmpty(syncInfo.Name))
            {
                patient.FirstName = syncInfo.Id;
                patient.PatientConfirmFlag = 1;
            }
            else
            {
                patient.FirstName = syncInfo.Name;
                patient.PatientConfirmFlag = 0;
            }

            if (version.CompareTo(new Version("1.0.2.4")) >= 0)
            {
                patient.Height = Math.Round((syncInfo.Height * 0.1), 1, MidpointRounding.AwayFromZero).ToString();
                patient.Weight = Math.Round((syncInfo.Weight * 0.1), 1, MidpointRounding.AwayFromZero).ToString();
            }
            else
            {
                patient.Height = syncInfo.Height.ToString();
                patient.Weight = syncInfo.Weight.ToString();
            }
            patient.Sex = syncInfo.Sex.ToString();
            patient.Birth = syncInfo.Birth.ToString();
            // Contact fields are blanked, AddressType is -1, and both timestamps take the record's
            // time.
            patient.Address = "";
            patient.AddressType = -1;
            patient.Position = "";
            patient.Phone = "";
            patient.UpdateTime = syncInfo.Time;
            patient.CreateTime = syncInfo.Time;
            patient.HospitalNumberType = syncInfo.UidType;
            return patient;
        }

        private void OnScanCodeContentReceived(string content, Pfm680Device device)
        {
            // This handler and the ones after it that take a device only store it as current and
            // forward their arguments unchanged.
            _device = device;
            if (ScanCodeContentReceived != null)
            {
                ScanCodeContentReceived(content, device);
            }
        }

        private void OnCalibrationTrisFlowDataReceived(TrisFlowCalibrationData dataRecord, Pfm680Device device)
        {
            _device = device;
            if (CalibrationTrisFlowDataReceived != null)
            {
                CalibrationTrisFlowDataReceived(dataRecord, device);
            }
        }

        private void OnCalibrationDataReceived(CalibrationData dataRecord, Pfm680Device device)
        {
            _device = device;
            if (CalibrationDataReceived != null)
            {
                CalibrationDataReceived(dataRecord, device);
            }
        }

        private void OnPushAndPullTimesReceived(PushAndPullTimes dataRecord, Pfm680Device device)
        {
            _device = device;
            if (PushAndPullTimesReceived != null)
            {
                PushAndPullTimesReceived(dataRecord, device);
            }
        }

        private void OnIntimeCurveReceived(IntimeCurve intimeCurve, Pfm680Device device)
        {
            // Appends one real-time packet to the buffers, keeping only a window of 8,640,000
            // ticks behind the packet's newest tick. exIndex and inIndex stay 0, so everything is
            // kept, when either the buffer or the packet is empty.
            var exIndex = 0;
            var inIndex = 0;
            if (tvInt.Count() > 0)
            {
                if (intimeCurve.TValues.Count() > 0)
                {
                    // Example: a newest packet tick of 8,640,250 gives a cutoff of 250. Buffered
                    // ticks [100, 200, 300] put inIndex at 2, and packet ticks all at or above 250
                    // put exIndex at 0. When no buffered tick reaches the cutoff, inIndex equals
                    // the count and the whole buffer is dropped.
                    var time = intimeCurve.TValues.Last() - _timeRange * 100;
                    inIndex = tvInt.Count();
                    for (int i = 0; i < tvInt.Count(); i++)
                    {
                        if (tvInt[i] >= time)
                        {
                            inIndex = i;
                            break;
                        }
                    }
                    exIndex = intimeCurve.TValues.Count();
                    for (int i = 0; i < intimeCurve.TValues.Count(); i++)
                    {
                        if (intimeCurve.TValues[i] >= time)
                        {
                            exIndex = i;
                            break;
                        }
                    }
                }
            }
            //删除插入以前数据
            if (inIndex > 0)
            {
                // The same number of old samples is removed from all three buffers, so they stay
                // aligned.
                fvInt.RemoveRange(0, inIndex);
                vvInt.RemoveRange(0, inIndex);
                tvInt.RemoveRange(0, inIndex);
            }
            if (tvInt.Count > 0)
            {
                if (intimeCurve.TValues.Count() > 0)
                {
                    // A tick that goes backwards between the buffer's end and the packet's start
                    // empties all three buffers, so the new run starts fresh instead of joining
                    // the earlier one.
                    if (tvInt.Last() > intimeCurve.TValues.First()) //设备重启后丢包
                    {
                        fvInt.Clear();
                        vvInt.Clear();
                        tvInt.Clear();
                    }
                }
            }
            // Packet samples before the cutoff are skipped; the rest are appended in order.
            fvInt.AddRange(intimeCurve.FValues.Skip(exIndex).ToArray());
            vvInt.AddRange(intimeCurve.VValues.Skip(exIndex).ToArray());
            tvInt.AddRange(intimeCurve.TValues.Skip(exIndex).ToArray());

            List<Int16> fvInt16 = new List<short>();
            List<Int16> vvInt16 = new List<short>();
            List<Int16> tvInt16 = new List<short>();
            fvInt.ForEach(item =>
            {
                fvInt16.Add((Int16)item);
            });
            vvInt.ForEach(item =>
            {
                vvInt16.Add((Int16)item);
            });
            tvInt.ForEach(item =>
            {
                tvInt16.Add((Int16)item);
            });
            // Each model that exists gets its own fresh Int16 copy of the whole buffer. Every live
            // model therefore shows the same curves, including samples from before its test
            // started.
            if (FvcPfmRecrod != null)
            {
                FvcPfmRecrod.RawFValue = fvInt16.ToArray();
                FvcPfmRecrod.RawVValue = vvInt16.ToArray();
                FvcPfmRecrod.RawTValue = tvInt16.ToArray();

            }
            if (VcPfmRecord != null)
            {
                VcPfmRecord.RawFValue = fvInt16.ToArray();
                VcPfmRecord.RawVValue = vvInt16.ToArray();
                VcPfmRecord.RawTValue = tvInt16.ToArray();
            }
            if (MvvPfmRecord != null)
            {
                MvvPfmRecord.RawFValue = fvInt16.ToArray();
                MvvPfmRecord.RawVValue = vvInt16.ToArray();
                MvvPfmRecord.RawTValue = tvInt16.ToArray();
            }
            // Stored and forwarded only after the buffers and models are updated.
            _device = device;
            if (IntimeCurveReceived != null)
            {
                IntimeCurveReceived(intimeCurve, device);
            }
        }


        private void OnDeviceSearched(Pfm680Device device)
        {
            // Every searched device becomes the current one, even while another device is
            // connected.
            _device = device;
            Console.WriteLine("设备:" + device.DeviceSN);
            if (DeviceSearched != null)
            {
                DeviceSearched(device);
            }
        }

        private void OnSearchFinished()
        {
            if (SearchFinished != null)
            {
                SearchFinished();
            }
        }

        private void OnDeviceConnectFailed(int errorCode, Pfm680Device device)
        {
            _device = device;
            if (DeviceConnectFailed != null)
            {
                DeviceConnectFailed(errorCode, device);
            }
        }

        private void OnApConfigChanged(string ssid, string passwd, bool isSuccess)
        {
            if (ApConfigChanged != null)
            {
                ApConfigChanged(ssid, passwd, isSuccess);
            }
        }

        private void OnLinkerConnectionChanged(bool isReady)
        {
            if (LinkerConnectionChanged != null)
            {
                LinkerConnectionChanged(isReady);
            }
        }

        public string GetTaskError(ActiveTaskErrorCode code)
        {
            // Codes not listed fall back to the general system-error text; ERRCODE_OK gives an
            // empty string.
            string error = GlobalAttributes.GetString("loginFormLoginErrorTypeSystemError");
            switch (code)
            {
                case ActiveTaskErrorCode.ERRCODE_OK:
                    error = "";
                    break;
                case ActiveTaskErrorCode.ERRCODE_LOCK_DEVICE_FAILED:
                    error = GlobalAttributes.GetString("deviceListFormLockDeviceFailTitle");
                    break;
                case ActiveTaskErrorCode.ERRCODE_RELEASE_DEVICE_FAILED:
                    error = GlobalAttributes.GetString("deviceListFormSaveDeviceFailTitle");
                    break;
                case ActiveTaskErrorCode.ERRCODE_TASK_TIMEOUT:
                    error = GlobalAttributes.GetString("deviceListFormTimeOutTitle");
                    break;
                case ActiveTaskErrorCode.ERRCODE_COMMAND_FAILED:
                    error = GlobalAttributes.GetString("deviceListFormCommandFailTitle");
                    break;
                case ActiveTaskErrorCode.ERRCODE_DEVICE_IS_LOCKED:
                    error = GlobalAttributes.GetString("deviceListFormDeviceIsLockTitle");
                    break;
                case ActiveTaskErrorCode.ERRCODE_DEVICE_IS_RELEASED:
                    error = GlobalAttributes.GetString("deviceListFormDeviceReleaseTitle");
                    break;
                case ActiveTaskErrorCode.ERRCODE_DEVICE_IS_DISCONNECTED:
                    error = GlobalAttributes.GetString("deviceListFormDeviceDisconnectTitle");
                    break;
            }
            return error;
        }

        public MvvRawPfmRecordAPIModel MvvDataRecordToMvvRawPfmRecord(MvvDataRecord dataRecord, Pfm680Device device, int age, MvvRawPfmRecordAPIModel old = null)
        {
            // Fills either a new model or the live one passed as old. A reused model keeps its raw
            // curve arrays and receives the device's scalar MVV results.
            MvvRawPfmRecordAPIModel pfmRecord;
            if (old == null)
            {
                pfmRecord = new MvvRawPfmRecordAPIModel();
            }
            else
            {
                pfmRecord = old;
            }
            pfmRecord.Atmos = dataRecord.EnvBarometricPressure;
            pfmRecord.Temperature = dataRecord.EnvTemperature;
            pfmRecord.Humidity = dataRecord.EnvHumidity;
            pfmRecord.DeviceModel = "PF680";
            // A missing firmware version is stored as "V1.0.2", which GetDeviceVersion would read
            // back as 1.0.2.
            pfmRecord.DeviceVersion = string.IsNullOrEmpty(device.FirmwareVersion) ? "V1.0.2" : device.FirmwareVersion;
            pfmRecord.DeviceSn = device.DeviceSN;
            pfmRecord.Mvv = dataRecord.MVV;
            pfmRecord.Rr = dataRecord.RR;
            pfmRecord.Vt = dataRecord.VT;
            pfmRecord.Time = dataRecord.Time.ToString();
            var fs = new List<Int16>();
            var vs = new List<Int16>();
            fvInt.ForEach(item =>
            {
                fs.Add((Int16)item);
            });
            vvInt.ForEach(item =>
            {
                vs.Add((Int16)item);
            });
            // Finds the start of the third flow run and the last inspiratory sample, both on the
            // live buffers; empty buffers give 0 and 0.
            var exStartIndex = GetExStartIndex(fs.ToArray(), vs.ToArray());
            var inEndIndex = GetInEndIndex(fs.ToArray());
            // The buffer path needs a start after index 0, an end after the start, and a tick for
            // the end. Otherwise the curves come from dataRecord.Values.
            if (exStartIndex > 0 && inEndIndex > exStartIndex && inEndIndex < tvInt.Count)
            {
                // Ticks come from the int buffer, which does not wrap at 32767 as an Int16 copy would.
                var endTime = tvInt[inEndIndex] - tvInt[exStartIndex];
                // The rate is 6000 divided by the tick span between start and end. A span of 600
                // ticks gives 10, which GetMVVMVVs multiplies into every breath volume.
                var rate = 6000f / endTime;
                //添加曲线数据
                var mvvVTs = GetInstance().GetMVVVTs(exStartIndex, inEndIndex, fs.ToArray(), vs.ToArray());
                var mvvs = GetInstance().GetMVVMVVs(mvvVTs, rate);
                List<Int16> vtList = new List<Int16>();
                List<Int16> mList = new List<Int16>();
                mvvVTs.ForEach(item =>
                {
                    vtList.Add((Int16)item);
                });
                mvvs.ForEach(item =>
                {
                    mList.Add((Int16)item);
                });
                var subs = new List<Int16>();
                // CommonVtCurve runs from one sample before exStartIndex through inEndIndex
                // inclusive, measured from that first sample. It therefore starts at 0 and has
                // inEndIndex - exStartIndex + 2 entries.
                for (int i = exStartIndex - 1; i <= inEndIndex; i++)
                {
                    subs.Add((Int16)(vs[i] - vs[exStartIndex - 1]));
                }
                pfmRecord.CommonVtCurve = subs.ToArray();
                pfmRecord.MvvVtCurve = vtList.ToArray();
                pfmRecord.MvvCurve = mList.ToArray();
            }
            else if (dataRecord.Values != null && dataRecord.Values.Count() > 0)
            {
                // Fallback that uses only the values carried in the result; CommonVtCurve is
                // cleared on this path.
                var temp = new List<int>();
                var step = 0;
                var elapsedMs = 0;
                for (int i = 0; i < dataRecord.Values.Length; i++)
                {
                    var item = dataRecord.Values[i];
                    var itemValue = 0;
                    if (item > 0)
                    {
                        itemValue = item - step;
                    }
                    // step keeps the last nonzero value before a zero, and later positive values
                    // are measured from it. Values 80, then 0, then 120 give 120 - 80 = 40, stored
                    // as 40 * 1.25 = 50. Non-positive values are stored as 0.
                    if (i < dataRecord.Values.Length - 1 && dataRecord.Values[i + 1] == 0 && dataRecord.Values[i] != 0)
                    {
                        step = item;
                    }
                    // After a zero gap, a marker of 1 is inserted before the first rising value.
                    // Each entry adds 25 to elapsedMs, which is treated as milliseconds; 60000 / elapsedMs
                    // then extrapolates to one minute. For example, 240 entries make 6000 ms, so
                    // the rate is 10.
                    if (i > 0 && dataRecord.Values[i - 1] == 0 && itemValue > 1)
                    {
                        temp.Add(1);
                        elapsedMs += 25;
                    }
                    temp.Add((int)(itemValue * 1.25));
                    elapsedMs += 25;
                }
                // elapsedMs is at least 25 whenever this branch runs, since Values is non-empty.
                var rate = 60000f / elapsedMs;
                var mvvs = GetInstance().GetMVVMVVs(temp, rate);
                List<Int16> vtList = new List<Int16>();
                List<Int16> mList = new List<Int16>();
                temp.ForEach(item =>
                {
                    vtList.Add((Int16)item);
                });
                mvvs.ForEach(item =>
                {
                    mList.Add((Int16)item);
                });
                pfmRecord.CommonVtCurve = null;
                pfmRecord.MvvVtCurve = vtList.ToArray();
                pfmRecord.MvvCurve = mList.ToArray();
            }
            // In both paths these hold the buffer indices found above, not times; with empty
            // buffers both are 0.
            pfmRecord.ResultStartTime = exStartIndex;
            pfmRecord.ResultEndTime = inEndIndex;
            return pfmRecord;
        }

        public VcRawPfmRecordAPIModel VcDataRecordToVcRawPfmRecord(VcDataRecord dataRecord, Pfm680Device device, int age, VcRawPfmRecordAPIModel old = null)
        {
            // As in the MVV conversion, an old model passed in keeps its raw curve arrays and
            // receives new results.
            VcRawPfmRecordAPIModel pfmRecord;
            if (old == null)
            {
                pfmRecord = new VcRawPfmRecordAPIModel();
            }
            else
            {
                pfmRecord = old;
            }
            pfmRecord.Atmos = dataRecord.EnvBarometricPressure;
            pfmRecord.Temperature = dataRecord.EnvTemperature;
            pfmRecord.Humidity = dataRecord.EnvHumidity;
            pfmRecord.DeviceModel = "PF680";
            pfmRecord.DeviceVersion = string.IsNullOrEmpty(device.FirmwareVersion) ? "V1.0.2" : device.FirmwareVersion;
            pfmRecord.DeviceSn = device.DeviceSN;
            pfmRecord.Erv = dataRecord.ERV;
            pfmRecord.Ic = dataRecord.IC;
            pfmRecord.Irv = dataRecord.IRV;
            pfmRecord.Vc = dataRecord.VC;
            pfmRecord.Vt = dataRecord.VT;
            pfmRecord.Time = dataRecord.Time.ToString();
            // VtCurve keeps the first value as it is and maps each later one to (value - 231) *
            // 2.5, truncated, so 251 becomes 50 and 200 becomes -77. With no values VtCurve is
            // left as it was, so a reused model keeps its earlier curve.
            if (dataRecord.Values != null && dataRecord.Values.Count() > 0)
            {
                var vs = new List<Int16>();
                for (int i = 0; i < dataRecord.Values.Count(); i++)
                {
                    var item = dataRecord.Values[i];
                    if (i == 0)
                    {
                        vs.Add((Int16)item);
                    }
                    else
                    {
                        vs.Add((Int16)((item - 231) * 2.5));
                    }
                }
                pfmRecord.VtCurve = vs.ToArray();
            }
            return pfmRecord;
        }

        public FvcPfmRecordAPIModel FvcDataReceivedToFvcPfmRecord(FvcDataRecord dataRecord, Pfm680Device device, int age, FvcPfmRecordAPIModel old = null)
        {
            FvcPfmRecordAPIModel pfmRecord;
            if (old == null)
            {
                pfmRecord = new FvcPfmRecordAPIModel();
            }
            else
            {
                pfmRecord = old;
            }
            pfmRecord.DeviceModel = "PF680";
            // FET is the curve time of VTCurve times 1000, rounded half away from zero to a whole
            // number. Like every result here, it is kept as text.
            pfmRecord.FET = (Math.Round((ToolManager.GetCurveTime(dataRecord.VTCurve) * 1000), 0, MidpointRounding.AwayFromZero)).ToString();
            pfmRecord.Pef = dataRecord.PEF.ToString();
            pfmRecord.Fev1 = dataRecord.FEV1.ToString();
            pfmRecord.Fvc = dataRecord.FVC.ToString();
            pfmRecord.Fev1per = dataRecord.FEV1pFVC.ToString();
            pfmRecord.Fef25 = dataRecord.FEF25.ToString();
            pfmRecord.Fef50 = dataRecord.FEF50.ToString();
            pfmRecord.Fef75 = dataRecord.FEF75.ToString();
            pfmRecord.Mmef = dataRecord.MMEF.ToString();
            pfmRecord.Fevdot5 = dataRecord.FEVd5.ToString();
            pfmRecord.Pif = dataRecord.PIF.ToString();
            // An FIF50 outside 0..2000 is stored as empty text. The FEF50/FIF50 ratio below is
            // also empty in that case, and when FIF50 is 0.
            if (dataRecord.FIF50 < 0 || dataRecord.FIF50 > 2000)
            {
                pfmRecord.Fif50 = ("");
            }
            else
            {
                pfmRecord.Fif50 = dataRecord.FIF50.ToString();
            }
            pfmRecord.Fic = dataRecord.FIC.ToString();
            // VcMax is the larger of FVC and FIC. Example: FEV1 300, FVC 400 and FIC 380 give
            // VcMax 400 and Fev1pvcMax round(30000 / 400) = 75. A maximum of 0 gives empty text.
            int[] temp = { dataRecord.FVC, dataRecord.FIC };
            pfmRecord.VcMax = temp.Max().ToString();
            if (temp.Max() == 0)
            {
                pfmRecord.Fev1pvcMax = "";
            }
            else
            {
                pfmRecord.Fev1pvcMax = (Math.Round((dataRecord.FEV1 * 100.0) / temp.Max(), 0, MidpointRounding.AwayFromZero)).ToString();
            }
            if (dataRecord.FIF50 == 0 || dataRecord.FIF50 < 0 || dataRecord.FIF50 > 2000)
            {
                pfmRecord.Fef50pfif50 = "";
            }
            else
            {
                // The ratio is scaled by 1000: FEF50 250 and FIF50 500 give 500.
                pfmRecord.Fef50pfif50 = (Math.Round((dataRecord.FEF50 * 1000.0) / dataRecord.FIF50, 0, MidpointRounding.AwayFromZero)).ToString();
            }
            // FEV1 times 30, so an FEV1 of 300 gives 9000.
            pfmRecord.Fev1M30 = (dataRecord.FEV1 * 30).ToString();
            pfmRecord.Vexp = dataRecord.EV.ToString();
            pfmRecord.VtCurve = ToolManager.ConvertToJSON(dataRecord.VTCurve);// result
            pfmRecord.FtCurve = ToolManager.ConvertToJSON(dataRecord.FTCurve);
            // Percentages against FEV6 and FVC, each empty when its denominator is 0.
            if (dataRecord.FEV6 != 0)
            {
                pfmRecord.Fev1pfev6 = (Math.Round((dataRecord.FEV1 * 100.0) / dataRecord.FEV6, 0, MidpointRounding.AwayFromZero)).ToString();
            }
            else
            {
                pfmRecord.Fev1pfev6 = "";
            }
            if (dataRecord.FVC != 0)
            {
                pfmRecord.Vexppfvc = (Math.Round((dataRecord.EV * 100.0) / dataRecord.FVC, 0, MidpointRounding.AwayFromZero)).ToString();
            }
            else
            {
                pfmRecord.Vexppfvc = "";
            }
            // Fev3 comes from the curve but is raised to FEV1 when smaller, so it never falls
            // below FEV1.
            int fev3 = PfmDataManager.GetInstance().GetFev3(dataRecord.VTCurve, dataRecord.EV);
            if (fev3 < dataRecord.FEV1)
            {
                fev3 = dataRecord.FEV1;
            }
            pfmRecord.Fev3 = fev3.ToString();
            var fiList = new List<Int16>();
            // The flow-volume curve is narrowed to Int16 before its best expiratory segment is
            // found; a null curve gives an empty list.
            if (dataRecord.FVCurve != null)
            {
                for (int i = 0; i < dataRecord.FVCurve.Length; i++)
                {
                    fiList.Add((Int16)dataRecord.FVCurve[i]);
                }
            }
            // 流速截取有效曲线
            Int32 reStart;
            Int32 reEnd;
            // Gets the start and end indexes of the best expiratory segment of the flow curve.
            getBestExInCur(fiList.ToArray(), fiList.Count, out reStart, out reEnd);
            int[] resultFiArray = null;
            // When the range covers the whole curve, the whole new curve is kept.
            if (reStart == 0 && reEnd == fiList.Count)
            {
                // This happens only when the curve has no positive sample, including when it is
                // empty.
                resultFiArray = fiList.Select(f => (int)f).ToArray();
            }
            else
            {
                // Otherwise samples reStart..reEnd are copied. Both ends are positive by
                // construction, so a 0 is always added at each end: [0, 5, 0, 7, -2, 3] becomes
                // [0, 5, 0, 7, 0].
                var fs = new List<int>();
                for (int mvvIndex = reStart; mvvIndex <= reEnd; mvvIndex++)
                {
                    fs.Add(fiList[mvvIndex]);
                }
                if (fs.Count > 0)
                {
                    if (fs.Last() != 0)
                    {
                        fs.Add(0);
                    }
                    if (fs.First() != 0)
                    {
                        fs.Insert(0, 0);
                    }
                }
                resultFiArray = fs.ToArray();
            }
            pfmRecord.FvCurve = ToolManager.ConvertToJSON(resultFiArray);//result
            pfmRecord.Time = dataRecord.Time.ToString();
            pfmRecord.DeviceVersion = string.IsNullOrEmpty(device.FirmwareVersion) ? "V1.0.2" : device.FirmwareVersion;
            pfmRecord.DeviceSn = device.DeviceSN;
            // ResultStartTime and ResultEndTime come straight from the device's forced-expiration
            // start and end.
            pfmRecord.ResultStartTime = dataRecord.ForceExpiratoryStart;
            pfmRecord.ResultEndTime = dataRecord.ForceExpiratoryEnd;
            pfmRecord.Fev6 = dataRecord.FEV6.ToString();
            // The none-mode paths pass -1, which marks the record not accepted without running any
            // checks. Otherwise the record is accepted only when VerificationAcceptional returns
            // no errors. IsSelect always starts at 0.
            if (age < 0)
            {
                pfmRecord.IsAccept = 0;
            }
            else
            {
                pfmRecord.IsAccept = VerificationAcceptional(pfmRecord, age).Count == 0 ? 1 : 0;
            }
            pfmRecord.IsSelect = 0;
            return pfmRecord;
        }

        public HashSet<string> VerificationAcceptional(FvcPfmRecordAPIModel pfmRecord, int age)
        {
            // Returns localized error texts, where an empty set means acceptable. Entry 0 marks
            // unusable input, entry 1 a Vexp too large against FVC, and entry 2 an FET too short
            // or an end still rising.
            HashSet<string> errors = new HashSet<string>();
            string[] systemErrors = {GlobalAttributes.GetString("loginFormLoginErrorTypeSystemError"),
                                    GlobalAttributes.GetString("fvcError1"),
                                    GlobalAttributes.GetString("fvcError2")};

            if (pfmRecord != null)
            {
                int num;
                // Vexp and Fvc must parse as ints, and VtCurve must be present and parse to a
                // list. Any failure adds only the system error.
                if (int.TryParse(pfmRecord.Vexp, out num) &&
                    int.TryParse(pfmRecord.Fvc, out num))
                {
                    if (!string.IsNullOrEmpty(pfmRecord.VtCurve))
                    {
                        var value = ToolManager.JsonToIntList(pfmRecord.VtCurve);
                        if (value != null)
                        {
                            // An FET that won't parse is recomputed from the curve and written
                            // back into the record, so this check changes its input.
                            if (!int.TryParse(pfmRecord.FET, out num))
                            {
                                pfmRecord.FET = ((int)(ToolManager.GetCurveTime(value) * 1000f)).ToString();
                            }
                            // Vexp and Fvc are scaled by 0.01, and FET by 0.001.
                            double exp = int.Parse(pfmRecord.Vexp) * 0.01;
                            double fvc = int.Parse(pfmRecord.Fvc) * 0.01;
                            double fet = int.Parse(pfmRecord.FET) * 0.001;
                            // Over age 6 the limit is the larger of 0.15 and 5% of FVC; otherwise
                            // it is the larger of 0.08 and 12.5%. Reaching the limit adds error 1.
                            // Example: Fvc 400 gives 4.0 and a limit of max(0.15, 0.2) = 0.2; Vexp
                            // 18 gives 0.18, which passes.
                            if (age > 6)
                            {
                                var arr = new double[]
                                {
                        0.15,
                        0.05 * fvc
                                };

                                if (exp >= arr.Max())
                                {
                                    errors.Add(systemErrors[1]);
                                }
                            }
                            else
                            {
                                var arr = new double[]
                                {
                        0.08,
                        0.125 * fvc
                                };
                                if (exp >= arr.Max())
                                {
                                    errors.Add(systemErrors[1]);
                                }
                            }
                            // Over age 10, FET must reach 6; otherwise it must reach 3. A shorter
                            // FET adds error 2. With neither error, the empty set is returned
                            // right after this step.
                            int isJudge = 0;
                            if (age > 10)
                            {
                                if (fet < 6)
                                {
                                    isJudge = 1;
                                    errors.Add(systemErrors[2]);
                                }
                            }
                            else
                            {
                                if (fet < 3)
                                {
                                    isJudge = 1;
                                    errors.Add(systemErrors[2]);
                                }

                            }
                            if (isJudge == 0 && errors.Count == 0)
                            {
                                return errors;
                            }

                            // Reached with error 1, error 2 or both. The end check compares the
                            // last curve volume with an earlier sample whose index comes from fet
                            // - 1. The first 2 of that amount count at 0.02 per index, and the
                            // rest at 0.04 per index after index 100. FET 5000 gives item 4 and
                            // index (4 - 2) / 0.04 + 100 = 150; FET 2500 gives item 1.5 and index
                            // 75.
                            var finalVolume = value.Last();
                            double item = ((fet - 1) < 0) ? 0 : (fet - 1);
                            int lookbackIndex = 0;
                            if (item > 0)
                            {
                                if (item > 2)
                                {
                                    item -= 2;
                                    lookbackIndex = (int)(item / 0.04 + 100);
                                }
                                else
                                {
                                    lookbackIndex = (int)(item / 0.02);
                                }

                                // An index past the curve's end adds the system error and returns
                                // at once, keeping any earlier errors.
                                if (lookbackIndex >= value.Length)
                                {
                                    errors.Add(systemErrors[0]);
                                    return errors;
                                }
                                var val = value[lookbackIndex];
                                // A rise of more than 25 from that sample to the end adds error 2.
                                // Otherwise error 2 is removed, so a short FET is forgiven when
                                // the end rises little. Error 1 is never removed here.
                                if (finalVolume - val > 25)
                                {
                                    errors.Add(systemErrors[2]);
                                }
                                else
                                {
                                    errors.Remove(systemErrors[2]);
                                }
                            }
                            else
                            {
                                // An FET of 1 or less leaves no earlier sample to compare, so
                                // error 2 stands.
                                errors.Add(systemErrors[2]);
                            }

                        }
                        else
                        {
                            errors.Add(systemErrors[0]);
                        }

                    }
                    else
                    {
                        errors.Add(systemErrors[0]);
                    }
                }
                else
                {
                    errors.Add(systemErrors[0]);
                }
            }
            else
            {
                errors.Add(systemErrors[0]);
            }
            return errors;
        }
    }

}
