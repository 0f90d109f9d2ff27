/*
 * Drives a modal linear-verification screen for one connected device. The constructor subscribes
 * to the device listener's events and the close handler removes them; loading shows environment
 * data, a button starts a three-flow test, the live flow curve and push/pull counts update while
 * the device reports state 11, and the result table fills when the verification record arrives.
 * Each device request is sent first and then followed by a modal LoadingForm, which the request's
 * success or error callback closes through BeginInvoke. Generating a report uploads the device's
 * calibration records, builds a DeviceCalibrationAPIModel and looks it up on the server; the
 * returned record is shown, or, when none comes back, the operator name is confirmed and the
 * record is added first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BasicModule;
using BasicModule.Account.Model;
using BasicModule.Client;
using BasicModule.Client.DeviceCalibration;
using PfmDevicesPool;
using Pfm680Driver;
using Pfm680Driver.ActiveTasks;
using Pfm680Driver.Data;
using DetectionSystem.Control;
using DetectionSystem.Views.Control;
using DetectionSystem.Views.Home;
using DetectionSystem.Views.LungFuncation.Controls;
using DetectionSystem.Views.Vendor.Forms;
using Tool;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace DetectionSystem.Views.QC
{
    public partial class AlertLinearVerificationForm : AlertBaseForm
    {
        /// <summary>
        /// Signature of the callback raised after the operator name is saved from the settings
        /// dialog opened during report creation.
        /// </summary>
        public delegate void EditOperatorNameListerCallbackHandler(AccountInfoModel model);
        /// <summary>
        /// <para>DESC:新增记录完成后</para>
        /// </summary>
        /// <param name="data"></param>
        public delegate void AddDeviceCalibrationListerHandler(DeviceCalibrationAPIModel data);

        /// <summary>
        /// Flow chart placed in pl_curve by InitForm; IntimeCurveReceived replaces its Curves and
        /// ClearCurrentDataAndCurve empties it.
        /// </summary>
        private QCCurveChartView _curveView;
        /// <summary>
        /// Counter column placed in pl_number; PushAndPullTimesReceived fills it and
        /// ClearCurrentDataAndCurve clears it when a new run starts.
        /// </summary>
        private QCCurveNumberView _numberView;

        /// <summary>
        /// UI context captured in the constructor; the network callbacks post through it so that
        /// their object-state overloads run on the UI thread, which requires the form to be
        /// constructed on that thread.
        /// </summary>
        private SynchronizationContext mSycContext;
        //获取缓冲类
        private LoadingForm loadingForm;

        /// <summary>
        /// 编辑Operator回调.
        /// </summary>
        public EditOperatorNameListerCallbackHandler EditOperatorNameListerCallback;
        /// <summary>
        /// <para>DESC:医学报告页面新增报告记录</para>
        /// </summary>
        public AddDeviceCalibrationListerHandler AddDeviceCalibrationLister;
        //提示框
        AlertBaseOKCanelForm _alertForm;
        //系统设置
        AlertSystemSettingForm _alertSystemSettingForm;

        /// <summary>
        /// 获取缓冲类属性
        /// </summary>
        /// <value>LoadingForm</value>
        private LoadingForm LoadingForm
        {
            // Close on a form shown with ShowDialog hides it without disposing it, so one instance
            // is normally reused across requests; a new one is made only when none exists yet or
            // the old one was disposed.
            get
            {
                if (null == loadingForm)
                    loadingForm = new DetectionSystem.Views.Vendor.Forms.LoadingForm();
                if (loadingForm.IsDisposed)
                    loadingForm = new DetectionSystem.Views.Vendor.Forms.LoadingForm();
                return loadingForm;
            }
        }

        /// <summary>
        /// Last push/pull counts received during a run; the data panel gets them when the
        /// verification record arrives, so the table shows the counts from the run that produced
        /// the result.
        /// </summary>
        private PushAndPullTimes _times = new PushAndPullTimes();
        /// <summary>
        /// Holds the model that ShowAlertHtmlTargetReportForm stores; AddDeviceCalibration adds
        /// names and pressure units to this same instance and sends it.
        /// </summary>
        private DeviceCalibrationAPIModel _deviceCalibration = new DeviceCalibrationAPIModel();

        public AlertLinearVerificationForm()
        {
            InitializeComponent();

            mSycContext = SynchronizationContext.Current;
            // Every handler attached below is detached in AlertLinearVerificationForm_FormClosed.
            // The listener is a shared instance, so a handler left attached would keep calling
            // BeginInvoke on this form after it has closed.
            this.FormClosed += new FormClosedEventHandler(AlertLinearVerificationForm_FormClosed);
            //监听连接状态
            Pfm680DeviceListenter.GetInstance().DeviceStateChanged += PF680DeviceStateChange;
            //监听实时曲线返回
            Pfm680DeviceListenter.GetInstance().IntimeCurveReceived += IntimeCurveReceived;
            //监听推拉次数和时间返回
            Pfm680DeviceListenter.GetInstance().PushAndPullTimesReceived += PushAndPullTimesReceived;
            //监听三流量验证数据返回
            Pfm680DeviceListenter.GetInstance().CalibrationTrisFlowDataReceived += CalibrationTrisFlowDataReceived;
            //断开监听
            Pfm680DeviceListenter.GetInstance().DeviceDisconnected += DeviceDisconnected;
            // The BtDeviceClient connect event is used only when its static
            // SerialPortClosedCallback is set; the close handler tests the same condition so that
            // the removal matches the subscription.
            if (BtDeviceClient.SerialPortClosedCallback != null)
            {
                BtDeviceClient.GetInstance().lister.DeviceConnected += PF280DeviceConnected;
            }
        }

        #region 监听

        /// <summary>
        /// Runs after the form has closed and detaches the same handlers the constructor attached,
        /// in the same order.
        /// </summary>
        private void AlertLinearVerificationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //监听连接状态
            Pfm680DeviceListenter.GetInstance().DeviceStateChanged -= PF680DeviceStateChange;
            //监听实时曲线返回
            Pfm680DeviceListenter.GetInstance().IntimeCurveReceived -= IntimeCurveReceived;
            //监听推拉次数和时间返回
            Pfm680DeviceListenter.GetInstance().PushAndPullTimesReceived -= PushAndPullTimesReceived;
            //监听三流量验证数据返回
            Pfm680DeviceListenter.GetInstance().CalibrationTrisFlowDataReceived -= CalibrationTrisFlowDataReceived;
            //断开监听
            Pfm680DeviceListenter.GetInstance().DeviceDisconnected -= DeviceDisconnected;
            if (BtDeviceClient.SerialPortClosedCallback != null)
            {
                BtDeviceClient.GetInstance().lister.DeviceConnected -= PF280DeviceConnected;
            }
        }

        #endregion

        #region 加载、退出按钮

        /// <summary>
        /// Shows the device title first, then builds the rest of the screen; InitForm may block in
        /// a modal loading dialog while environment data is fetched.
        /// </summary>
        private void AlertLinearVerificationForm_Load(object sender, EventArgs e)
        {
            //初始化当前设备标题
            ReloadTitleLabel();
            //初始化界面
            InitForm();
        }

        /// <summary>
        /// Localizes the texts, lays out the flow-band labels, resets the data panel and builds the
        /// chart and counter views. If a device is connected, it then requests environment
        /// parameters and waits on the loading dialog until either callback closes it.
        /// </summary>
        public void InitForm()
        {
            Title = ResourceCulture.GetString("qcDataListFormLvTitle");
            this.ControlBox = false;
            //当前设备
            currentDeviceTitleLabel.Text = ResourceCulture.GetString("qcDataListFormCurrentDeviceTitle") + ":";
            // The 3 L volume is written into the label text and is not read from the device.
            lbl_volumn.Text = ResourceCulture.GetString("ccFormvolumnTitle") + ":" + "3" + "L" + ResourceCulture.GetString("ccFormclTitle");
            //验证测试
            btn_test.Text = ResourceCulture.GetString("lvFormTestTitle");
            //生成报告
            btn_report.Text = ResourceCulture.GetString("lvFormGenerReportTitle");
            //推拉流速曲线
            lbl_curve_title.Text = ResourceCulture.GetString("lvFormCurveTitle");
            //退出
            btn_quit.Text = ResourceCulture.GetString("ccFormQuitTitle");

            lbl_low.Text = ResourceCulture.GetString("lvFormLowTitle") + ":<1.5L/s";
            lbl_mid.Text = ResourceCulture.GetString("lvFormMidTitle") + ":1.5~5L/s";
            lbl_high.Text = ResourceCulture.GetString("lvFormHighTitle") + ":>5L/s";
            //字体
            currentDeviceTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            lbl_volumn.Font = ResourceCulture.GetFont(10.5f);
            btn_test.Font = ResourceCulture.GetFont(9f);
            btn_report.Font = ResourceCulture.GetFont(9f);
            lbl_curve_title.Font = ResourceCulture.GetFont(10.5f);
            btn_quit.Font = ResourceCulture.GetFont(9f);
            lbl_deviceName.Font = ResourceCulture.GetFont(10.5f);
            lbl_result.Font = ResourceCulture.GetFont(10.5f);
            // The three band labels are placed in a row by measuring each text. With lbl_low at
            // X=229 and a measured width of 96, lbl_mid moves to 229+96+20=345; lbl_high follows
            // lbl_mid the same way, and all three keep lbl_low's Y.
            float width = FormManager.GetInstance().GetStringWidth(lbl_low.Text, CreateGraphics(), lbl_low.Font, int.MaxValue);
            lbl_mid.Location = new Point((int)(lbl_low.Location.X + width + 20), lbl_low.Location.Y);
            width = FormManager.GetInstance().GetStringWidth(lbl_mid.Text, CreateGraphics(), lbl_mid.Font, int.MaxValue);
            lbl_high.Location = new Point((int)(lbl_mid.Location.X + width + 20), lbl_low.Location.Y);

            width = FormManager.GetInstance().GetStringWidth(currentDeviceTitleLabel.Text, CreateGraphics(), currentDeviceTitleLabel.Font, int.MaxValue);
            // The device name starts 10 pixels plus the measured width of the localized title, so
            // it sits after the title, which is placed at X=0.
            lbl_deviceName.Location = new Point((int)(10 + width), lbl_deviceName.Location.Y);
            lbl_curve_title.Text = ResourceCulture.GetString("lvFormAlert1Title");
            ldp_data.MainContent = ResourceCulture.GetString("qcDataListFormLvTitle");
            ldp_data.MainState = 1;
            ldp_data.SubContent1 = ResourceCulture.GetString("lvFormFilterTimeTitle") + ":--";
            ldp_data.SubContent2 = ResourceCulture.GetString("qcDataListFormEnvTitle") + ":--";
            // Six entries, the same count as the six averages placed in TestValues when results
            // arrive.
            ldp_data.ReferenceValues = new int[] { 300, 300, 300, 300, 300, 300 };
            ldp_data.ReloadDgvData();
            //line
            lbl_low.BackColor = CommonColor.LowColor;
            lbl_mid.BackColor = CommonColor.MidColor;
            lbl_high.BackColor = CommonColor.HighColor;
            linePanel1.BackColor = CommonColor.BackgroupColorWithMainColor;

            //按钮禁用
            FormManager.GetInstance().SetDAButtonDisenabled(btn_report);

            tip_title.Content = ResourceCulture.GetString("lvFormFilterResultTitle");
            tip_title.State = 1;
            lbl_result.TextAlign = ContentAlignment.TopLeft;
            // '--' means there is no result yet; ClearCurrentDataAndCurve writes it again when a
            // new run starts.
            lbl_result.Text = "--";
            //曲线
            _curveView = new QCCurveChartView(CurveType.CurveTypeLV, 3);
            _curveView.Margin = new Padding(0);
            _curveView.Dock = DockStyle.Fill;
            pl_curve.Controls.Add(_curveView);

            // The counter view is initialized from the chart's rectangle, config and critical Y
            // values, so the chart view must be created and added before the counter view's
            // InitForm runs.
            Rectangle rect = _curveView.GetChartRectangle();
            CurveConfig config = _curveView.Config;
            int[] criticalYs = _curveView.GetCriticalYs();

            //数据
            _numberView = new QCCurveNumberView();
            _numberView.Margin = new Padding(0);
            _numberView.Dock = DockStyle.Fill;
            pl_number.Controls.Add(_numberView);

            _numberView.InitForm(rect, config, criticalYs, CurveType.CurveTypeLV);

            // The push-pull prompt stays hidden until a run starts; ClearCurrentDataAndCurve shows
            // it and the result handler hides it again.
            pl_curve_title.Visible = false;
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            if (device != null && device.IsConnected())
            {
                // Both environment callbacks marshal back with BeginInvoke because they touch
                // controls, and both close the loading dialog shown at the end of this block.
                GetEnviromentParamsSuccessHandler success = (EnvParams env) =>
                {
                    BeginInvoke(new Action(delegate ()
                    {
                        LoadingForm.Close();
                        // Unit setting 0 shows mmHg as three quarters of the raw reading (a
                        // reading of 1013 gives about 760); any other setting shows the raw value
                        // as hPa.
                        int unit = LocalFileManagerTool.ReadEnvPressureUnit();
                        string unitText = "";
                        string atmo = "";
                        if (unit == 0)
                        {
                            unitText = "mmHg";
                            atmo = (env.Atmosphere * 3 / 4).ToString();
                        }
                        else
                        {
                            unitText = "hpa";
                            atmo = env.Atmosphere.ToString();
                        }
                        // Temperature arrives in tenths of a degree. A reading of 235 becomes
                        // 23.5, rounded half away from zero to one decimal, giving text such as
                        // '23.5℃/45%/759mmHg' after the title.
                        ldp_data.SubContent2 = ResourceCulture.GetString("qcDataListFormEnvTitle") + ":" + Math.Round(env.Temperature * 0.1, 1, MidpointRounding.AwayFromZero).ToString("0.0") + "℃/" + env.Humidity + "%/" + atmo + unitText;
                    }));
                };
                ActiveTaskErrorHandler<object> error = delegate (ActiveTaskErrorCode errcode, string message, object o)
                {
                    BeginInvoke(new Action(() =>
                    {
                        LoadingForm.Close();
                        AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                    }));
                };
                // The request goes out first and the modal dialog follows. ShowDialog blocks here
                // but keeps pumping messages, which is what lets the BeginInvoke in either
                // callback run and close the dialog.
                device.GetEnvParams(success, error);
                LoadingForm.ShowDialog();
            }
        }

        /// <summary>
        /// Refuses to start without a connected device, then asks the device for its
        /// linear-verification data status. State 0 shows a confirmation whose OK button starts the
        /// test; any other state starts the test at once.
        /// </summary>
        private void btn_test_Click(object sender, EventArgs e)
        {
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            if (device == null || !device.IsConnected())
            {
                AlertErrorForm(ResourceCulture.GetString("lvFormUse680Title"));
                return;
            }

            ActiveTaskSuccessHandler<int> success = delegate (int state)
            {
                BeginInvoke(new Action(delegate ()
                {
                    LoadingForm.Close();

                    // The task only posts back to the UI thread, so the alert or the test start is
                    // queued as a new message after this Close rather than running inside the
                    // callback.
                    Task showTips = new Task(delegate ()
                    {
                        BeginInvoke(new Action(() =>
                        {
                            if (state == 0)
                            { 
                                AlertBaseOKForm alert = new AlertBaseOKForm();
                                alert.NormalError = ResourceCulture.GetString("lvFormAlert2Title");
                                alert.OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
                                alert.OKButton.Click += StartTestOKButton_Click;
                                alert.ShowDialog();
                            }
                            else
                            {
                                StartTestOKButton_Click(null, null);
                            }
                        }));
                    });
                    showTips.Start();
                }));
            };
            ActiveTaskErrorHandler<object> error = delegate (ActiveTaskErrorCode errcode, string msg, object o)
            {
                BeginInvoke(new Action(() =>
                {
                    LoadingForm.Close();
                    AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                }));
            };
            device.GetLinearVerificationDataStatus(success, error);

            LoadingForm.ShowDialog();
        }

        /// <summary>
        /// Used as the confirmation's OK handler and also called directly with null arguments. It
        /// reads the device again without a null check, so it relies on the caller having just
        /// confirmed a connected device.
        /// </summary>
        private void StartTestOKButton_Click(object sender, EventArgs e)
        {
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            // Starts the three-flow test with argument 3. On success, the earlier results and
            // curves are cleared and both buttons are disabled until the device reports back.
            device.StartThreeFlowCalibrationTest(3, delegate (object o)
            {
                BeginInvoke(new Action(() =>
                {
                    LoadingForm.Close();
                    ClearCurrentDataAndCurve();
                }));
            }, delegate (ActiveTaskErrorCode errcode, string msg, object o)
            {
                BeginInvoke(new Action(() =>
                {
                    LoadingForm.Close();
                    AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                }));
            });

            // The confirmation can run inside the status request's dialog loop before that loop has
            // ended (Mono); the closed dialog then cannot be shown again, and the test runs without it.
            if (!LoadingForm.Modal)
                LoadingForm.ShowDialog();
        }

        /// <summary>
        /// Resets the screen for a new run: result back to '--', empty table, chart and counters,
        /// and the prompt shown. Both buttons are disabled here; state 1 re-enables the test
        /// button, and a received record enables both.
        /// </summary>
        private void ClearCurrentDataAndCurve()
        {
            lbl_result.Text = "--";
            ldp_data.SubContent1 = ResourceCulture.GetString("lvFormFilterTimeTitle") + ":--";
            ldp_data.TestValues = null;
            ldp_data.ReloadDgvData();
            _curveView.ClearCurve();
            _numberView.ClearData();
            pl_curve_title.Visible = true;
            FormManager.GetInstance().SetDAButtonDisenabled(btn_test);
            FormManager.GetInstance().SetDAButtonDisenabled(btn_report);
        }

        /// <summary>
        /// Bound to btn_report in the designer. It needs a connected device and then delegates to
        /// GetReport.
        /// </summary>
        private void btn_calibration_Click(object sender, EventArgs e)
        {
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            if (device == null || !device.IsConnected())
            {
                AlertErrorForm(ResourceCulture.GetString("lvFormUse680Title"));
                return;
            }
            // The loading dialog is shown only when the request went out; the early exits have
            // already shown their error.
            if (GetReport(true))
                LoadingForm.ShowDialog();
        }

        /// <summary>
        /// Returns true only when UploadCalibration was sent; on each false path the error alert
        /// has already been shown. The device must pass CanGetQC and be in state 1 with an empty
        /// task queue.
        /// </summary>
        private bool GetReport(bool showReport)
        {
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            if (!Pfm680DeviceListenter.GetInstance().CanGetQC(device))
            {
                LoadingForm.Close();
                AlertErrorForm(ResourceCulture.GetString("qcDataListFormVersionErrorTitle"));
                return false;
            }
            if ((device as Pfm680Context).DeviceState == 1)
            {
                //设备空闲
                if (device.GetQueuedTaskCount() > 0)
                {
                    LoadingForm.Close();
                    AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                    return false;
                }
                device.UploadCalibration(CalibrationType.CalibrationTypeVerify, delegate (CalibrationData last, CalibrationData cur, TrisFlowCalibrationData tris)
                {
                    // The upload can complete after the form is gone; without this check,
                    // BeginInvoke on a disposed form or one without a handle would throw.
                    if (this.IsDisposed || !this.IsHandleCreated)
                        return;
                    this.BeginInvoke(new Action(() =>
                    {
                        LoadingForm.Close();
                    }));
                    // The model is built from the three records. A missing previous or
                    // verification record sets its fields to null, but a missing current record
                    // ends the callback with a no-data alert and nothing is posted.
                    DeviceCalibrationAPIModel data = new DeviceCalibrationAPIModel();
                    data.DeviceSn = (device as Pfm680Context).DeviceSN;
                    // The fixed value 2 is sent to the server and is also used as deviceType in
                    // the later lookup.
                    data.DeviceType = 2;
                    if (last != null)
                    {
                        data.LastAtmos = last.EnvBarometricPressure;
                        data.LastAverageBreath = last.ExpirationVolumeAverage;
                        data.LastAverageInhale = last.InspirationVolumeAverate;
                        // Volume lists are stored as JSON text, and each curve is narrowed to
                        // short one element at a time.
                        data.LastBreathTest = JsonConvert.SerializeObject(last.ExpirationVolumes);
                        data.LastCalibrationTime = last.Time;
                        data.LastCalibratorType = last.CalibrationCylinderVolume;
                        data.LastHumidity = last.EnvHumidity;
                        data.LastInhaleTest = JsonConvert.SerializeObject(last.InspirationVolumes);
                        data.LastTemperature = last.EnvTemperature;
                        List<short> lastData = new List<short>();
                        for (int k = 0; k < last.Curve.Length; k++)
                        {
                            lastData.Add((short)last.Curve[k]);
                        }
                        data.LastCalibrationData = lastData.ToArray();
                    }
                    else
                    {
                        data.LastAtmos = null;
                        data.LastAverageBreath = null;
                        data.LastAverageInhale = null;
                        data.LastBreathTest = null;
                        data.LastCalibrationTime = null;
                        data.LastCalibratorType = null;
                        data.LastHumidity = null;
                        data.LastInhaleTest = null;
                        data.LastTemperature = null;
                        data.LastCalibrationData = null;
                    }
                    if (cur != null)
                    {
                        data.Atmos = cur.EnvBarometricPressure;
                        data.AverageBreath = cur.ExpirationVolumeAverage;
                        data.AverageInhale = cur.InspirationVolumeAverate;
                        data.BreathTest = JsonConvert.SerializeObject(cur.ExpirationVolumes);
                        data.CalibrationTime = cur.Time;
                        data.CalibratorType = cur.CalibrationCylinderVolume;
                        data.Humidity = cur.EnvHumidity;
                        data.InhaleTest = JsonConvert.SerializeObject(cur.InspirationVolumes);
                        data.Temperature = cur.EnvTemperature;
                        List<short> curData = new List<short>();
                        for (int k = 0; k < cur.Curve.Length; k++)
                        {
                            curData.Add((short)cur.Curve[k]);
                        }
                        data.CalibrationData = curData.ToArray();
                    }
                    else
                    {
                        this.BeginInvoke(new Action(() =>
                        {
                            AlertErrorForm(ResourceCulture.GetString("qcDataListFormNoDataTitle"));
                        }));
                        return;
                    }
                    if (tris != null)
                    {
                        // Six averages in a fixed order: low, middle, high, each as expiration
                        // then inspiration. They are serialized as one JSON array, e.g.
                        // [2980,3010,3005,2995,3020,2990].
                        int[] aversVolumes = {tris.LowExpirationVolumeAverage,tris.LowInspirationVolumeAverage,tris.MiddleExpirationVolumeAverage,
                            tris.MiddleInspirationVolumeAverage,tris.HightExpirationVolumeAverage,tris.HightInspirationVolumeAverage};
                        data.VerifyAtmos = tris.EnvBarometricPressure;
                        data.VerifyAverageBreath = JsonConvert.SerializeObject(aversVolumes);
                        data.VerifyBreathTest = JsonConvert.SerializeObject(tris.ExpirationVolumes);
                        data.VerifyTime = tris.Time;
                        data.VerifyCalibratorType = tris.CalibrationCylinderVolume;
                        data.VerifyHumidity = tris.EnvHumidity;
                        data.VerifyInhaleTest = JsonConvert.SerializeObject(tris.InspirationVolumes);
                        data.VerifyTemperature = tris.EnvTemperature;
                        List<short> verifyData = new List<short>();
                        for (int k = 0; k < tris.Curve.Length; k++)
                        {
                            verifyData.Add((short)tris.Curve[k]);
                        }
                        data.VerifyData = verifyData.ToArray();
                        data.ResultType = tris.CheckResultType;
                    }
                    else
                    {
                        data.VerifyAtmos = null;
                        data.VerifyAverageBreath = null;
                        data.VerifyBreathTest = null;
                        data.VerifyTime = null;
                        data.VerifyCalibratorType = null;
                        data.VerifyHumidity = null;
                        data.VerifyInhaleTest = null;
                        data.VerifyTemperature = null;
                        data.VerifyData = null;
                        // ResultType becomes -1 when there is no verification record; otherwise it
                        // is copied from the record's CheckResultType.
                        data.ResultType = -1;
                    }
                    // Posting to the captured UI context hands the model to
                    // ShowAlertHtmlTargetReportForm on the UI thread; with showReport false, the
                    // model is built and then dropped.
                    if (showReport)
                    {
                        mSycContext.Post(ShowAlertHtmlTargetReportForm, data);
                    }
                }, delegate (ActiveTaskErrorCode errcode, string message, object o)
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        LoadingForm.Close();
                        AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                    }));
                });
                return true;
            }
            else
            {
                LoadingForm.Close();
                AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                return false;
            }
        }

        /// <summary>
        /// Stores the model for a later AddDeviceCalibration and looks it up on the server by
        /// serial number, calibration time, device type and verification time; the reply comes back
        /// through the two LoadDeviceCalibration callbacks.
        /// </summary>
        private void ShowAlertHtmlTargetReportForm(object state)
        {
            _deviceCalibration = state as DeviceCalibrationAPIModel;
            Dictionary<string, object> parames = new Dictionary<string, object>();
            parames["deviceSn"] = _deviceCalibration.DeviceSn;
            parames["calibrationTime"] = _deviceCalibration.CalibrationTime;
            parames["deviceType"] = _deviceCalibration.DeviceType;
            parames["verifyTime"] = _deviceCalibration.VerifyTime;
            ResponseLister lister = new ResponseLister();
            lister.ResponseSuccess = LoadDeviceCalibrationSuccess;
            lister.ResponseError = LoadDeviceCalibrationError;
            DetectionClient.GetInstance().LoadDeviceCalibration(parames, lister);
        }

        /// <summary>
        /// States 11, 12 and 13 always ask for confirmation before leaving. Otherwise a
        /// disconnected device closes the form at once, and a connected one is asked for its
        /// verification data status: 0 shows a confirmation with a question mark added to its text,
        /// and any other value closes.
        /// </summary>
        private void btn_quit_Click(object sender, EventArgs e)
        {
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            int flag = 0;
            if (device != null && device.IsConnected())
            {
                if ((device as Pfm680Context).DeviceState == 11 || (device as Pfm680Context).DeviceState == 13 || (device as Pfm680Context).DeviceState == 12)
                {
                    flag = 1;
                }
            }
            if (flag == 1)
            {
                //工作模式
                AlertBaseOKForm alert = new AlertBaseOKForm();
                alert.NormalError = ResourceCulture.GetString("ccFormAlert1Title");
                alert.OKButton.Text = ResourceCulture.GetString("mainFormQuitTitle");
                alert.OKButton.Click += CloseFormOKButton_Click;
                alert.ShowDialog();
            }
            else
            {
                if (device == null || !device.IsConnected())
                {
                    CloseForm();
                    return;
                }
                ActiveTaskSuccessHandler<int> success = delegate (int state)
                {
                    BeginInvoke(new Action(delegate ()
                    {
                        LoadingForm.Close();

                        Task showTips = new Task(delegate ()
                        {
                            BeginInvoke(new Action(() =>
                            {
                                if (state == 0)
                                {
                                    AlertBaseOKForm alert = new AlertBaseOKForm();
                                    alert.NormalError = ResourceCulture.GetString("lvFormNoReportTitle") + "?";
                                    alert.OKButton.Text = ResourceCulture.GetString("mainFormQuitTitle");
                                    alert.OKButton.Click += CloseFormOKButton_Click;
                                    alert.ShowDialog();
                                }
                                else
                                {
                                    CloseForm();
                                }
                            }));
                        });
                        showTips.Start();
                    }));
                };
                ActiveTaskErrorHandler<object> error = delegate (ActiveTaskErrorCode errcode, string msg, object o)
                {
                    BeginInvoke(new Action(() =>
                    {
                        LoadingForm.Close();
                        AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                    }));
                };
                device.GetLinearVerificationDataStatus(success, error);

                LoadingForm.ShowDialog();
            }
        }

        /// <summary>
        /// Shared OK handler for the quit, status and disconnect alerts.
        /// </summary>
        private void CloseFormOKButton_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// <para>DESC:关闭窗口</para>
        /// </summary>
        private void CloseForm()
        {
            // In states 11, 12 and 13 the device is first sent CancelCalibrationCoefficient, and
            // the form closes only when that succeeds; on error it stays open and shows an alert.
            // In any other state, or with no connected device, the form closes directly.
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            if (device == null || !device.IsConnected())
            {
                Close();
                return;
            }
            if ((device as Pfm680Context).DeviceState == 11 || (device as Pfm680Context).DeviceState == 13 || (device as Pfm680Context).DeviceState == 12)
            {
                ActiveTaskSuccessHandler<object> success = delegate (object o)
                {
                    BeginInvoke(new Action(() =>
                    {
                        LoadingForm.Close();
                        Close();
                    }));
                };
                ActiveTaskErrorHandler<Object> error = delegate (ActiveTaskErrorCode code, string msg, object o)
                {
                    BeginInvoke(new Action(() =>
                    {
                        LoadingForm.Close();
                        AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                    }));
                };
                device.CancelCalibrationCoefficient(success, error);
                LoadingForm.ShowDialog();
            }
            else
            {
                Close();
            }
        }
        #endregion

        #region 设备状态监听
        /// <summary>
        /// Refreshes the device title whenever the BtDeviceClient listener reports a connection.
        /// </summary>
        private void PF280DeviceConnected(PfmDevice device)
        {
            BeginInvoke(new Action(() =>
            {
                ReloadTitleLabel();
            }));
        }
        /// <summary>
        /// Decides by the device object's DeviceState. State 11 resets the screen for a run and
        /// state 1 enables the test button; the title is refreshed on every change.
        /// </summary>
        private void PF680DeviceStateChange(int deviceState, Pfm680Device device)
        {
            BeginInvoke(new Action(() =>
            {
                if ((device as Pfm680Context).DeviceState == 11)
                {
                    ClearCurrentDataAndCurve();
                }
                else if ((device as Pfm680Context).DeviceState == 1)
                {
                    FormManager.GetInstance().SetDAButtonEnabled(btn_test);
                }
                ReloadTitleLabel();
            }));
        }
        /// <summary>
        /// Offers only a quit button, which leads to CloseForm; that closes directly once the
        /// device no longer reports itself connected.
        /// </summary>
        private void DeviceDisconnected(Pfm680Device device)
        {
            BeginInvoke(new Action(() =>
            {
                AlertBaseOKForm alert = new AlertBaseOKForm();
                alert.NormalError = ResourceCulture.GetString("ccFormDeviceDisconnectTitle");
                alert.OKButton.Text = ResourceCulture.GetString("mainFormQuitTitle");
                alert.OKButton.Click += CloseFormOKButton_Click;
                alert.ShowDialog();
            }));
        }
        #endregion
        #region 验证数据
        /// <summary>
        /// A finished verification record first stops the test. Only when StopTest succeeds is the
        /// record shown and both buttons enabled, the report button in green.
        /// </summary>
        private void CalibrationTrisFlowDataReceived(TrisFlowCalibrationData dataRecord, Pfm680Device device)
        {
            BeginInvoke(new Action(delegate ()
            {
                device.StopTest(delegate (object o)
                {

                    BeginInvoke(new Action(() =>
                    {
                        LoadingForm.Close();
                        // The record's time goes through ToolManager.ConvertToDateTime and is
                        // shown to the minute.
                        ldp_data.SubContent1 = ResourceCulture.GetString("lvFormFilterTimeTitle") + ":" + Tool.ToolManager.ConvertToDateTime(dataRecord.Time.ToString()).ToString("yyyy-MM-dd HH:mm");
                        int unit = LocalFileManagerTool.ReadEnvPressureUnit();
                        string unitText = "";
                        string atmo = "";
                        if (unit == 0)
                        {
                            unitText = "mmHg";
                            // Same unit rule as the environment display in InitForm: setting 0
                            // gives three quarters of the reading as mmHg, and any other setting
                            // gives the raw value as hPa.
                            atmo = (dataRecord.EnvBarometricPressure * 3 / 4).ToString();
                        }
                        else
                        {
                            unitText = "hpa";
                            atmo = dataRecord.EnvBarometricPressure.ToString();
                        }
                        ldp_data.SubContent2 = ResourceCulture.GetString("qcDataListFormEnvTitle") + ":" + Math.Round(dataRecord.EnvTemperature * 0.1, 1, MidpointRounding.AwayFromZero).ToString("0.0") + "℃/" + dataRecord.EnvHumidity + "%/" + atmo + unitText;
                        ldp_data.TestValues = new int[]
                        {
                            dataRecord.LowExpirationVolumeAverage,
                            dataRecord.LowInspirationVolumeAverage,
                            dataRecord.MiddleExpirationVolumeAverage,
                            dataRecord.MiddleInspirationVolumeAverage,
                            dataRecord.HightExpirationVolumeAverage,
                            dataRecord.HightInspirationVolumeAverage
                        };
                        // _times holds the counts last received while the device was in state 11.
                        ldp_data.Times = _times;
                        ldp_data.ReloadDgvData();
                        //测试结果
                        FormManager.GetInstance().SetDAButtonEnabled(btn_report,CommonColor.ButtonColorWithBreathGreen);
                        FormManager.GetInstance().SetDAButtonEnabled(btn_test);
                        pl_curve_title.Visible = false;

                        string checkResult = "";
                        // Result types 0 to 3 select the first four result texts; any other value,
                        // including negative ones, selects the fifth.
                        if (dataRecord.CheckResultType == 0)
                        {
                            checkResult = ResourceCulture.GetString("lvFormResultType1Title");
                        }
                        else if (dataRecord.CheckResultType == 1)
                        {
                            checkResult = ResourceCulture.GetString("lvFormResultType2Title");
                        }
                        else if (dataRecord.CheckResultType == 2)
                        {
                            checkResult = ResourceCulture.GetString("lvFormResultType3Title");
                        }
                        else if (dataRecord.CheckResultType == 3)
                        {
                            checkResult = ResourceCulture.GetString("lvFormResultType4Title");
                        }
                        else
                        {
                            checkResult = ResourceCulture.GetString("lvFormResultType5Title");
                        }
                        lbl_result.Text = checkResult;
                    }));
                }, delegate (ActiveTaskErrorCode errcode, string msg, object o)
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        LoadingForm.Close();
                        AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                    }));
                });
                // Sends the stop request and then waits on the loading dialog, in the same order
                // as the other requests.
                LoadingForm.ShowDialog();
            }));
        }
        private void PushAndPullTimesReceived(PushAndPullTimes dataRecord, Pfm680Device device)
        {
            // Counts are accepted only in state 11; the six values are copied to the counter view
            // and the whole record is kept in _times.
            if ((device as Pfm680Context).DeviceState == 11)
            {
                this.BeginInvoke(new Action(() =>
                {
                    _numberView.Li = dataRecord.Li;
                    _numberView.Lx = dataRecord.Lx;
                    _numberView.Mi = dataRecord.Mi;
                    _numberView.Mx = dataRecord.Mx;
                    _numberView.Hi = dataRecord.Hi;
                    _numberView.Hx = dataRecord.Hx;
                    _times = dataRecord;
                }));
            }
        }
        private void IntimeCurveReceived(IntimeCurve intimeCurve, Pfm680Device device)
        {
            if ((device as Pfm680Context).DeviceState == 11)
            {
                this.BeginInvoke(new Action(() =>
                {
                    // A null curve clears the chart.
                    if (intimeCurve == null)
                    {
                        _curveView.Curves = null;
                        return;
                    }
                    // Reads the listener's two running sample lists. The loop indexes both lists
                    // up to the first list's count, so it assumes the second list is at least as
                    // long.
                    List<int> tempBaseList = Pfm680DeviceListenter.GetInstance().fvInt;
                    List<int> tempBaseList2 = Pfm680DeviceListenter.GetInstance().vvInt;

                    List<DefCurveChartView.Curve> temp = new List<DefCurveChartView.Curve>();

                    List<float> tempbufferList = new List<float>();
                    List<float> tempbufferList2 = new List<float>();
                    List<int> strokeStarts = new List<int>();
                    // dd tracks the sign of the last non-zero sample in the first list and starts
                    // as positive, so zero samples keep the current direction. Each sign change
                    // records a stroke start and rebases basec to the second list's value at that
                    // index.
                    bool dd = true;
                    int basec = 0;
                    // The first stroke always starts at 0. If the very first sample is negative, 0
                    // is recorded a second time, and the loop below then makes one empty curve.
                    strokeStarts.Add(basec);
                    for (int i = 0; i < tempBaseList.Count; i++)
                    {
                        int tempb = tempBaseList[i];
                        int tempb2 = tempBaseList2[i];
                        if (tempb > 0)
                        {
                            if (dd == false)
                            {
                                basec = tempb2;
                                strokeStarts.Add(i);
                            }
                            dd = true;
                        }
                        else if (tempb < 0)
                        {
                            if (dd == true)
                            {
                                basec = tempb2;
                                strokeStarts.Add(i);
                            }
                            dd = false;
                        }
                        // y is the first list in hundredths, and x is the distance of the second
                        // list from the stroke base. With a first list of [50,80,-30,-60] and a
                        // second of [0,100,180,150], the flip at index 2 sets basec to 180, giving
                        // x values 0,1,0,0.3, y values 0.5,0.8,-0.3,-0.6 and starts [0,2].
                        tempbufferList2.Add((float)Math.Round(tempb * 0.01f, 2, MidpointRounding.AwayFromZero));
                        tempbufferList.Add((float)Math.Round(Math.Abs(tempb2 - basec) * 0.01f, 2, MidpointRounding.AwayFromZero));
                    }
                    int countc = tempbufferList.Count;
                    // Walks the starts from last to first, cutting the range from each start up to
                    // countc and then moving countc down to that start. With starts [0,2] and four
                    // samples, this yields samples 2–3 and then 0–1, so the newest stroke comes
                    // first in Curves.
                    for (int i = strokeStarts.Count - 1; i >= 0; i--)
                    {
                        int dd2 = strokeStarts[i];
                        DefCurveChartView.Curve tempc = new DefCurveChartView.Curve();
                        tempc.Color = CommonColor.CurveColorWithBreathBlue;
                        float[] tz = new float[countc - dd2];
                        float[] tz2 = new float[countc - dd2];
                        Array.Copy(tempbufferList.ToArray(), dd2, tz, 0, countc - dd2);
                        Array.Copy(tempbufferList2.ToArray(), dd2, tz2, 0, countc - dd2);
                        tempc.xValues = tz;
                        tempc.yValues = tz2;
                        temp.Add(tempc);
                        countc = dd2;
                    }
                    _curveView.Curves = temp.ToArray();
                }));
            }
        }
        #endregion
        #region 获取报告监听

        /// <summary>
        /// Network callbacks may arrive off the UI thread, so each pair of overloads posts to
        /// mSycContext and lets the object-state overload do the UI work.
        /// </summary>
        private void LoadDeviceCalibrationError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            mSycContext.Post(LoadDeviceCalibrationError, errorCode);
        }

        /// <summary>
        /// Closes the loading dialog left open by the report request before showing a general
        /// system error.
        /// </summary>
        private void LoadDeviceCalibrationError(object state)
        {
            //关闭当前窗口
            LoadingForm.Close();
            AlertErrorForm(ResourceCulture.GetString("loginFormLoginErrorTypeSystemError"));
        }

        private void LoadDeviceCalibrationSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(LoadDeviceCalibrationSuccess, response);
        }

        /// <summary>
        /// A reply that is not a DeviceCalibrationAPIModel, including null, opens the operator-name
        /// dialog; its right button adds the stored model and its left button edits the name.
        /// Otherwise the report is shown and btn_report is disabled.
        /// </summary>
        private void LoadDeviceCalibrationSuccess(object state)
        {
            //关闭当前窗口--这一步很重要，可以为网络请求会获得其他线程里，导致主线程Modal不了
            LoadingForm.Close();
            DeviceCalibrationAPIModel data = state as DeviceCalibrationAPIModel;
            if (data == null)
            {
                _alertForm = new AlertBaseOKCanelForm();
                _alertForm.ControlBox = false;
                _alertForm.NormalError = ResourceCulture.GetString("qcDataListFormCurrentNameTitle") + ":" + GlobalAttributes.OperatorName;
                _alertForm.Size = new Size(460, 276);
                _alertForm.LeftButton.Text = ResourceCulture.GetString("qcDataListFormUpdateNameTitle");
                _alertForm.RightButton.Text = ResourceCulture.GetString("qcDataListFormGetReportTitle");
                _alertForm.RightButton.BackColor = CommonColor.MainColorWithJaldeVexBlue;
                _alertForm.RightButton.ForeColor = Color.White;
                //监听
                _alertForm.RightButton.Click += RightButton_Click;
                _alertForm.LeftButton.Click += LeftButton_Click;
                _alertForm.ShowDialog();
                return;
            }
            FormManager.GetInstance().SetDAButtonDisenabled(btn_report);
            AlertHtmlTargetReportForm form = new AlertHtmlTargetReportForm(data);
            form.ShowDialog();
        }

        /// <summary>
        /// Opens the settings dialog; EditOperatorNameLister runs when that dialog saves.
        /// </summary>
        private void LeftButton_Click(object sender, EventArgs e)
        {
            //修改名字
            _alertSystemSettingForm = new AlertSystemSettingForm();
            _alertSystemSettingForm.SaveAccountInfo = EditOperatorNameLister;
            _alertSystemSettingForm.ShowDialog();
        }

        /// <summary>
        /// Closes the settings dialog, refreshes the name line of the still-open name dialog and
        /// forwards the model to EditOperatorNameListerCallback if one is set. It relies on
        /// _alertForm having been created by LoadDeviceCalibrationSuccess.
        /// </summary>
        private void EditOperatorNameLister(AccountInfoModel model)
        {
            _alertSystemSettingForm.Close();
            _alertForm.NormalError = ResourceCulture.GetString("qcDataListFormCurrentNameTitle") + ":" + BasicModule.GlobalAttributes.OperatorName;
            if (EditOperatorNameListerCallback != null)
                EditOperatorNameListerCallback(model);
        }

        private void RightButton_Click(object sender, EventArgs e)
        {
            AddDeviceCalibration();
        }

        #endregion

        #region 获取添加历史报告

        /// <summary>
        /// Closes the name dialog and records the current operator as both doctor and operator. It
        /// then converts pressures when needed, sends the stored model and waits on the loading
        /// dialog.
        /// </summary>
        private void AddDeviceCalibration()
        {
            _alertForm.Close();
            _deviceCalibration.DoctorName = GlobalAttributes.OperatorName;
            _deviceCalibration.OperatorName = GlobalAttributes.OperatorName;
            //更新环境气压
            int unit = LocalFileManagerTool.ReadEnvPressureUnit();
            // Only the mmHg setting converts, and only when AtmosUnit is not already 0, so a
            // second call with the same model does not convert twice. With any other setting, the
            // values and AtmosUnit stay as the device gave them.
            if (unit == 0)
            {
                if (_deviceCalibration.AtmosUnit != unit || _deviceCalibration.AtmosUnit == null)
                {
                    _deviceCalibration.AtmosUnit = unit;
                    // Takes three quarters in integer arithmetic, which truncates: 1013 becomes
                    // 3039/4 = 759, and null stays null.
                    Func<int?, int?> toMmHg = (atmo) =>
                    {
                        if (atmo == null)
                        {
                            return null;
                        }
                        int? tripled = atmo * 3;
                        if (tripled == null)
                        {
                            return null;
                        }
                        return tripled / 4;
                    };
                    _deviceCalibration.Atmos = toMmHg(_deviceCalibration.Atmos);
                    _deviceCalibration.LastAtmos = toMmHg(_deviceCalibration.LastAtmos);
                    _deviceCalibration.VerifyAtmos = toMmHg(_deviceCalibration.VerifyAtmos);
                }
            }
            //网络监听
            ResponseLister lister = new ResponseLister();
            lister.ResponseSuccess = AddDeviceCalibrationSuccess;
            lister.ResponseError = AddDeviceCalibrationError;
            // Sends the model and then blocks on the loading dialog until one of the
            // AddDeviceCalibration callbacks closes it.
            DetectionClient.GetInstance().AddDeviceCalibration(_deviceCalibration, lister);
            LoadingForm.ShowDialog();
        }

        private void AddDeviceCalibrationError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            mSycContext.Post(AddDeviceCalibrationError, errorCode);
        }

        private void AddDeviceCalibrationError(object state)
        {
            LoadingForm.Close();
            AlertErrorForm(ResourceCulture.GetString("loginFormLoginErrorTypeSystemError"));
        }

        private void AddDeviceCalibrationSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(AddDeviceCalibrationSuccess, response);
        }

        /// <summary>
        /// Passes the server's reply to AddDeviceCalibrationLister, disables btn_report and opens
        /// the report for that reply.
        /// </summary>
        private void AddDeviceCalibrationSuccess(object state)
        {
            //关闭当前窗口
            LoadingForm.Close();
            DeviceCalibrationAPIModel data = state as DeviceCalibrationAPIModel;

            if (AddDeviceCalibrationLister != null)
                AddDeviceCalibrationLister(data);

            FormManager.GetInstance().SetDAButtonDisenabled(btn_report);
            AlertHtmlTargetReportForm form = new AlertHtmlTargetReportForm(data);
            form.ShowDialog();
        }
        #endregion

        #region Label当前设备
        /// <summary>
        /// <para>DESC:重新加载标题文字</para>
        /// </summary>
        private void ReloadTitleLabel()
        {
            // The device name is looked up only when ExtremeSpeedEnum is ExtremeSpeedClosed, and a
            // device linked through BtDeviceClient takes priority over the listener's device. If
            // neither yields a name, the localized fallback text is shown.
            string deviceName = "";
            if (FormGlobalAttributes.ExtremeSpeedEnum == FormGlobalAttributes.ExtremeSpeed.ExtremeSpeedClosed)
            {
                if (BtDeviceClient.GetInstance().ExistLinkedDevice())
                {
                    //连接的是PF280
                    BtDeviceClient.EquipmentModel model = BtDeviceClient.GetInstance().CurrentEquipment;
                    if (model != null && model.PfmDevice != null)
                        deviceName = "【PF280】" + model.PfmDevice.DeviceSN;
                }
                else if (Pfm680DeviceListenter.GetInstance().ExistLinkedDevice() && Pfm680DeviceListenter.GetInstance().Device != null)
                {
                    //连接的是PF680
                    deviceName = "【PF680】" + (Pfm680DeviceListenter.GetInstance().Device as Pfm680Context).DeviceSN;
                }
            }
            if (string.IsNullOrEmpty(deviceName))
                deviceName = ResourceCulture.GetString("qcDataListFormNoHistoryReportTitle");
            lbl_deviceName.Text = deviceName;
        }
        #endregion

        /// <summary>
        /// Modal, so the caller waits until the alert is dismissed.
        /// </summary>
        private void AlertErrorForm(string error)
        {
            AlertBaseOKForm form = new AlertBaseOKForm();
            form.NormalError = error;
            form.OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
            form.ShowDialog();
        }
    }
}
