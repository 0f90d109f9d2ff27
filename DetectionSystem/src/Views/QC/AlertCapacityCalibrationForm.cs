/*
 * Runs a volume calibration screen for a PF680 device. It shows the previous calibration and the
 * current run side by side, draws live flow curves, and lets the operator start a test, save the
 * calibration or quit. Device work is asynchronous: each action calls a device method with success
 * and error callbacks, then blocks on a modal loading dialog that those callbacks close after
 * marshalling back with BeginInvoke. Listener events drive the run: entering the QCVol state
 * clears the current run, curve and stroke-count events update the chart while in that state, and
 * calibration data stops the test and fills the current panel. The flags _testComplate and
 * _calibration decide which confirmation, if any, quitting shows.
 */
using BasicModule;
using DataSync;
using DetectionSystem.Control;
using DetectionSystem.Views;
using DetectionSystem.Views.Control;
using DetectionSystem.Views.LungFuncation.Controls;
using DetectionSystem.Views.QC;
using DetectionSystem.Views.Vendor.Forms;
using Model;
using Newtonsoft.Json;
using Pfm680Driver;
using Pfm680Driver.ActiveTasks;
using Pfm680Driver.Data;
using PfmDevicesPool;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DetectionSystem.Views.QC
{
    public partial class AlertCapacityCalibrationForm : AlertBaseForm
    {
        private LoadingForm loadingForm;
        /// <summary>
        /// Latest stroke counts. PushAndPullTimesReceived replaces them, a cleared or completed run
        /// resets them, and InitForm rebuilds them from stored volumes before handing them to a
        /// result panel.
        /// </summary>
        private PushAndPullTimes _times = new PushAndPullTimes();
        /// <summary>
        /// Set once calibration data has filled the current panel. Together with _calibration, it
        /// makes quitting ask for confirmation when a test finished but nothing was saved.
        /// </summary>
        private bool _testComplate = false;
        /// <summary>
        /// Set when the save call answers, whatever result code that call returns.
        /// </summary>
        private bool _calibration = false;
        /// <summary>
        /// Created in InitForm, so the handlers that use this view and _numberView assume the form
        /// has already loaded.
        /// </summary>
        private QCCurveChartView _curveView;
        private QCCurveNumberView _numberView;

        /// <summary>
        /// Hands out one shared loading dialog, creating a new one when none exists yet or the
        /// previous one was disposed, so every asynchronous call can show it modally again after an
        /// earlier Close.
        /// </summary>
        private LoadingForm LoadingForm
        {
            get
            {
                if (loadingForm == null)
                {
                    loadingForm = new LoadingForm();
                }
                if (loadingForm.IsDisposed)
                {
                    loadingForm = new LoadingForm();
                }
                return loadingForm;
            }
        }

        public AlertCapacityCalibrationForm()
        {
            InitializeComponent();
            // Listener events are subscribed here and removed in the FormClosed handler. Because
            // the listener is a shared instance, leaving them attached would keep calling into a
            // closed form.
            this.FormClosed += new FormClosedEventHandler(AlertCapacityCalibrationForm_FormClosed);
            //监听事件
            Pfm680DeviceListenter.GetInstance().DeviceStateChanged += PF680DeviceStateChange;
            Pfm680DeviceListenter.GetInstance().IntimeCurveReceived += IntimeCurveReceived;
            Pfm680DeviceListenter.GetInstance().PushAndPullTimesReceived += PushAndPullTimesReceived;
            Pfm680DeviceListenter.GetInstance().CalibrationDataReceived += CalibrationDataReceived;
            Pfm680DeviceListenter.GetInstance().DeviceDisconnected += DeviceDisconnected;
            // The PF280 connect event is attached only under this condition, and the FormClosed
            // handler detaches it under the same condition.
            if (BtDeviceClient.SerialPortClosedCallback != null)
            {
                BtDeviceClient.GetInstance().lister.DeviceConnected += PF280DeviceConnected;
            }
        }

        #region event
        private void AlertCapacityCalibrationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //关闭监听事件
            Pfm680DeviceListenter.GetInstance().DeviceStateChanged -= PF680DeviceStateChange;
            Pfm680DeviceListenter.GetInstance().IntimeCurveReceived -= IntimeCurveReceived;
            Pfm680DeviceListenter.GetInstance().PushAndPullTimesReceived -= PushAndPullTimesReceived;
            Pfm680DeviceListenter.GetInstance().CalibrationDataReceived -= CalibrationDataReceived;
            Pfm680DeviceListenter.GetInstance().DeviceDisconnected -= DeviceDisconnected;
            if (BtDeviceClient.SerialPortClosedCallback != null)
            {
                BtDeviceClient.GetInstance().lister.DeviceConnected -= PF280DeviceConnected;
            }
        }

        /// <summary>
        /// Initialization waits for Load, after InitializeComponent has built the controls that
        /// InitForm updates.
        /// </summary>
        private void AlertCapacityCalibrationForm_Load(object sender, EventArgs e)
        {
            this.InitForm();
        }

        /// <summary>
        /// Confirm handler for the quit and disconnect prompts. It goes through CloseForm, so a
        /// pending calibration is cancelled before the form closes.
        /// </summary>
        private void CloseFormOKButton_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Starts a volume calibration test with argument 3, the same 3 used for the chart and the
        /// stroke counts. The request is sent before ShowDialog because ShowDialog blocks. Success
        /// closes the loading dialog and clears the current run; an error closes it and shows the
        /// busy alert.
        /// </summary>
        private void daButton1_Click(object sender, EventArgs e)
        {
            var device = Pfm680DeviceListenter.GetInstance().Device;
            // Without a connected PF680 nothing is sent and the user only sees an alert.
            if (device == null || !device.IsConnected())
            {
                this.AlertErrorForm(ResourceCulture.GetString("ccFormUse680AlertTitle"));
                return;
            }
            // The callbacks post through BeginInvoke, so their Close is handled by the loading
            // dialog's own message loop once it is showing.
            device.StartVolumeCalibrationTest(3, (o) => {
                this.BeginInvoke(new Action(() =>
                {
                    this.LoadingForm.Close();
                    this.ClearCurrentDataAndCurve();
                }));
            }, (errcode, msg, o) => {
                this.BeginInvoke(new Action(() =>
                {
                    this.LoadingForm.Close();
                    AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                }));
            });
            this.LoadingForm.ShowDialog();
        }

        /// <summary>
        /// Asks the device to save the calibration coefficient and reports the result code it
        /// returns in o.
        /// </summary>
        private void btn_calibration_Click(object sender, EventArgs e)
        {
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            if (device == null || !device.IsConnected())
            {
                this.AlertErrorForm(ResourceCulture.GetString("ccFormUse680AlertTitle"));
                return;
            }
            device.SaveCalibrationCoefficient((o) =>
            {
                this.BeginInvoke(new Action(() =>
                {
                    this.LoadingForm.Close();
                    // Set before the code is checked, so quitting no longer asks about an unsaved
                    // test, even when the save reported an error code.
                    _calibration = true;

                    string alertMessage = "";
                    // Codes 0 and 2 share the success text. Codes 1, 3 and 4 each have their own
                    // error text with an exclamation mark, and any other code uses the fifth text
                    // without one.
                    if (o == 0 || o == 2)
                    {
                        alertMessage = ResourceCulture.GetString("ccFormcc1Title") + "!";
                    }
                    else if (o == 1)
                    {
                        alertMessage = ResourceCulture.GetString("ccFormcc2Title") + "!";
                    }
                    else if (o == 3)
                    {
                        alertMessage = ResourceCulture.GetString("ccFormcc3Title") + "!";
                    }
                    else if (o == 4)
                    {
                        alertMessage = ResourceCulture.GetString("ccFormcc4Title") + "!";
                    }
                    else
                    {
                        alertMessage = ResourceCulture.GetString("ccFormcc5Title");
                    }
                    var alert = new AlertBaseOKForm();
                    // Only on success does the OK button close the whole form; after an error the
                    // dialog just closes and the screen stays open.
                    if (o == 0 || o == 2)
                    {
                        alert.NormalSuccess = alertMessage;
                        alert.OKButton.Click += new EventHandler(CalibrationOKButton_Click);
                    }
                    else
                    {
                        alert.NormalError = alertMessage;
                    }
                    alert.OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
                    alert.ShowDialog();
                }));
            }, (errcode, errmsg, o) => {
                this.BeginInvoke(new Action(() =>
                {
                    this.LoadingForm.Close();
                    AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                }));
            });
            this.LoadingForm.ShowDialog();
        }

        /// <summary>
        /// Quitting asks first when the device is in one of the three QCVol states, or else when a
        /// test finished without a save. Otherwise it closes at once through CloseForm.
        /// </summary>
        private void btn_quit_Click(object sender, EventArgs e)
        {
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            int needAlert = 0;
            if (device != null && device.IsConnected())
            {
                if (device.DeviceState == (int)PF680DeviceState.PF680DeviceStateQCVol
                    || device.DeviceState == (int)PF680DeviceState.PF680DeviceStateQCVol2
                    || device.DeviceState == (int)PF680DeviceState.PF680DeviceStateQCVol3)
                {
                    needAlert = 1;
                }
            }
            // Writes the current device state string to the console for tracing.
            Console.WriteLine(ResourceCulture.GetString("ccFormLogoutSuccessTitle") + ":" + Pfm680DeviceListenter.GetInstance().DeviceStateStr);
            //上中下流量界面
            if (needAlert == 1)
            {
                var form = new AlertBaseOKForm();
                form.NormalError = ResourceCulture.GetString("ccFormAlert1Title") + "?";
                form.OKButton.Text = ResourceCulture.GetString("mainFormQuitTitle");
                form.OKButton.Click += new EventHandler(CloseFormOKButton_Click);
                form.ShowDialog();
            }
            else if (_testComplate && !_calibration)//已测试，未校准
            {
                var form = new AlertBaseOKForm();
                form.NormalError = ResourceCulture.GetString("ccFormAlert2Title") + "?";
                form.OKButton.Text = ResourceCulture.GetString("mainFormQuitTitle");
                form.OKButton.Click += new EventHandler(CloseFormOKButton_Click);
                form.ShowDialog();
            }
            else
            {
                CloseForm();
            }
        }
        #endregion

        #region private
        /// <summary>
        /// Shows a modal error dialog with the given text and an OK button, and returns once the
        /// user dismisses it.
        /// </summary>
        private void AlertErrorForm(string error)
        {
            var form = new AlertBaseOKForm();
            form.NormalError = error;
            form.OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
            form.ShowDialog();
        }

        /// <summary>
        /// Used after a successful save. It closes the form directly, skipping the cancel step in
        /// CloseForm.
        /// </summary>
        private void CalibrationOKButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handles a finished calibration run. On the UI thread it first stops the test on the
        /// device. Only when the stop succeeds does it fill the current-test panel, re-enable the
        /// buttons and record the run as complete.
        /// </summary>
        private void CalibrationDataReceived(CalibrationData dataRecord, Pfm680Device device)
        {
            this.BeginInvoke(new Action(() =>
            {
                device.StopTest((o) =>
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        this.LoadingForm.Close();

                        //获取测试数据
                        rcp_current.SubContent1 = ResourceCulture.GetString("ccFormfilterTimeTitle") + ":" + Tool.ToolManager.ConvertToDateTime(dataRecord.Time + "").ToString("yyyy-MM-dd HH:mm");
                        //环境参数
                        int pressureUnit = LocalFileManagerTool.ReadEnvPressureUnit();//0==mmhg 1==hpa
                        string attmos = "";
                        string unit = "";
                        // For hPa the barometric pressure is shown as is. For mmHg it is
                        // multiplied by 3 and then integer-divided by 4, so 1013 gives 3039 / 4 =
                        // 759.
                        if (pressureUnit == 0)
                        {
                            unit = "mmHg"; int mmhg = dataRecord.EnvBarometricPressure * 3 / 4;
                            attmos = mmhg.ToString();
                        }
                        else
                        {
                            unit = "hpa";
                            int hpa = dataRecord.EnvBarometricPressure;
                            attmos = hpa.ToString();
                        }
                        //温度（℃）保存一位小数
                        double temp = Math.Round(dataRecord.EnvTemperature * 0.1, 1, MidpointRounding.AwayFromZero);
                        // The raw temperature is scaled by 0.1 and rounded half away from zero, so
                        // 253 becomes 25.3, printed with one decimal.
                        string temperature = temp.ToString("0.0");
                        rcp_current.SubContent2 = ResourceCulture.GetString("qcDataListFormEnvTitle") + ":" + temperature + "℃/" + dataRecord.EnvHumidity + "%/" + attmos + unit;
                        //获取测试数据
                        rcp_current.TestValues = new int[] { dataRecord.ExpirationVolumeAverage, dataRecord.InspirationVolumeAverate };
                        // The panel gets the counts collected during this run before _times is
                        // replaced with a fresh instance for the next run.
                        rcp_current.Times = _times;
                        rcp_current.ReloadDgvData();
                        //改变按钮状态
                        FormManager.GetInstance().SetDAButtonEnabled(btn_calibration, CommonColor.ButtonColorWithBreathGreen);
                        FormManager.GetInstance().SetDAButtonEnabled(btn_test);
                        // Hides the instruction title that ClearCurrentDataAndCurve showed when
                        // the run began.
                        this.pl_curve_title.Visible = false;
                        _testComplate = true;
                        _times = new PushAndPullTimes();
                        //0 测试成功
                        //1 呼气<=50%下区
                        //2 吸气<=50%下区
                        //3 呼气和吸气达不到50%下区
                        if (dataRecord.CaliResultType != 0)
                        {
                            // A non-zero result keeps the data displayed but adds an alert. Codes
                            // 1 to 3 have their own texts, and any other value uses the generic
                            // system error text.
                            string alertMessage = "";
                            switch (dataRecord.CaliResultType)
                            {
                                case 1:
                                    alertMessage = ResourceCulture.GetString("ccFormResultType1Title");
                                    break;
                                case 2:
                                    alertMessage = ResourceCulture.GetString("ccFormResultType2Title");
                                    break;
                                case 3:
                                    alertMessage = ResourceCulture.GetString("ccFormResultType3Title");
                                    break;
                                default:
                                    alertMessage = ResourceCulture.GetString("loginFormLoginErrorTypeSystemError");
                                    break;
                            }
                            new AlertBaseOKForm()
                            {
                                NormalError = alertMessage,
                                OKButton =
                                {
                                    Text = ResourceCulture.GetString("qcDataListFormSureTitle")
                                }
                            }.ShowDialog();
                        }
                    }));

                }, (errcode, msg, o) =>
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        this.LoadingForm.Close();
                        AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                    }));
                });
                // This dialog waits for the StopTest answer. It is shown inside the queued action,
                // after the stop request has been sent.
                this.LoadingForm.ShowDialog();
            }));
        }

        /// <summary>
        /// Resets the current run: blank time, no values, fresh stroke counts, an empty curve and
        /// counters, and the instruction title shown again. Both buttons stay disabled until the
        /// device reaches ConstVol (test button) or calibration data arrives (both buttons).
        /// </summary>
        private void ClearCurrentDataAndCurve()
        {
            this.rcp_current.SubContent1 = ResourceCulture.GetString("ccFormfilterTimeTitle") + ":--";
            this.rcp_current.TestValues = null;
            this._times = new PushAndPullTimes();
            this.rcp_current.Times = _times;
            this.rcp_current.ReloadDgvData();
            this._curveView.ClearCurve();
            this._numberView.ClearData();
            this.pl_curve_title.Visible = true;

            FormManager.GetInstance().SetDAButtonDisenabled(btn_test);
            FormManager.GetInstance().SetDAButtonDisenabled(btn_calibration);
        }

        /// <summary>
        /// Closes the form, but first cancels the calibration coefficient when the device is still
        /// in a QCVol state. In that case the form closes only after the device confirms, and on an
        /// error it stays open with the busy alert. An absent or disconnected device closes the
        /// form immediately.
        /// </summary>
        private void CloseForm()
        {
            var device = Pfm680DeviceListenter.GetInstance().Device;
            if (device != null && device.IsConnected())
            {
                if (device.DeviceState == (int)PF680DeviceState.PF680DeviceStateQCVol
                    || device.DeviceState == (int)PF680DeviceState.PF680DeviceStateQCVol2
                    || device.DeviceState == (int)PF680DeviceState.PF680DeviceStateQCVol3)
                {
                    device.CancelCalibrationCoefficient((o) =>
                    {
                        this.BeginInvoke(new Action(() =>
                        {
                            this.LoadingForm.Close();
                            this.Close();
                        }));
                    }, (code, msg, o) =>
                    {
                        this.BeginInvoke(new Action(() =>
                        {
                            this.LoadingForm.Close();
                            AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                        }));
                    });
                    this.LoadingForm.ShowDialog();
                }
                else
                {
                    Close();
                }
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Tells the user the device disconnected. The quit button routes through CloseForm, which
        /// closes directly once the device is no longer connected.
        /// </summary>
        private void CloseFormWhenDeviceDisconnect()
        {
            var form = new AlertBaseOKForm();
            form.NormalError = ResourceCulture.GetString("ccFormDeviceDisconnectTitle");
            form.OKButton.Text = ResourceCulture.GetString("mainFormQuitTitle");
            form.OKButton.Click += new EventHandler(CloseFormOKButton_Click);
            form.ShowDialog();
        }
        #endregion

        #region reloadui
        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitForm()
        {
            // Replaces the designer's placeholder texts with localized strings and smaller fonts.
            this.Title = ResourceCulture.GetString("qcDataListFormQcTitle");
            pl_device.BackColor = CommonColor.BackgroupColorWithMainColor;
            this.ControlBox = false;
            currentDeviceTitleLabel.Text = ResourceCulture.GetString("qcDataListFormCurrentDeviceTitle") + ":";
            lbl_volumn.Text = ResourceCulture.GetString("ccFormvolumnTitle") + ":3L" + ResourceCulture.GetString("ccFormclTitle");
            btn_test.Text = ResourceCulture.GetString("ccFormccTestTitle");
            btn_calibration.Text = ResourceCulture.GetString("ccFormfilterTitle");
            lbl_curve_title.Text = ResourceCulture.GetString("ccFormAlert3Title");
            btn_quit.Text = ResourceCulture.GetString("ccFormQuitTitle");
            currentDeviceTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            lbl_volumn.Font = ResourceCulture.GetFont(10.5f);
            btn_test.Font = ResourceCulture.GetFont(10.5f);
            btn_calibration.Font = ResourceCulture.GetFont(10.5f);
            lbl_curve_title.Font = ResourceCulture.GetFont(10.5f);
            btn_quit.Font = ResourceCulture.GetFont(9);
            lbl_deviceName.Font = ResourceCulture.GetFont(10.5f);
            // Places the device name 10 pixels past the measured width of the title label; a title
            // 62 pixels wide puts the name at x = 72.
            float width = FormManager.GetInstance().GetStringWidth(currentDeviceTitleLabel.Text, this.CreateGraphics(), currentDeviceTitleLabel.Font, Int32.MaxValue);
            lbl_deviceName.Location = new Point((int)(10 + width), lbl_deviceName.Location.Y);
            rcp_last.MainContent = ResourceCulture.GetString("envParameCaliFormLastCaliTitle");
            rcp_last.MainState = 0;
            rcp_last.SubContent1 = ResourceCulture.GetString("ccFormfilterTimeTitle") + ":--";
            rcp_last.SubContent2 = ResourceCulture.GetString("qcDataListFormEnvTitle") + ":--";
            // Both panels compare their values against reference values of 300 and 300.
            rcp_last.ReferenceValues = new int[] { 300, 300 };
            rcp_last.ReloadDgvData();
            rcp_current.MainContent = ResourceCulture.GetString("ccFormCurrentTestTitle");
            rcp_current.MainState = 1;
            rcp_current.SubContent1 = ResourceCulture.GetString("ccFormfilterTimeTitle") + ":--";
            rcp_current.SubContent2 = ResourceCulture.GetString("qcDataListFormEnvTitle") + ":--";
            rcp_current.ReferenceValues = new int[] { 300, 300 };
            rcp_current.ReloadDgvData();
            //curve
            _curveView = new QCCurveChartView(CurveType.CurveTypeCC, 3);
            _curveView.Margin = new Padding(0);
            _curveView.Dock = DockStyle.Fill;
            pl_curve.Controls.Add(_curveView);
            Rectangle rect = _curveView.GetChartRectangle();
            CurveConfig config = _curveView.Config;
            int[] criticalYs = _curveView.GetCriticalYs();
            _numberView = new QCCurveNumberView();
            _numberView.Margin = new Padding(0);
            _numberView.Dock = DockStyle.Fill;
            this.pl_number.Controls.Add(_numberView);
            this._numberView.InitForm(rect, config, criticalYs, CurveType.CurveTypeCC);
            linePanel1.BackColor = CommonColor.BackgroupColorWithMainColor;
            // The title is centred using its width measured at the font in effect here: x = (panel
            // width - width) / 2, so a 672-pixel panel and a 300-pixel text give 186.
            width = FormManager.GetInstance().GetStringWidth(this.lbl_curve_title.Text, this.CreateGraphics(), this.lbl_curve_title.Font, Int32.MaxValue);
            this.lbl_curve_title.Font = ResourceCulture.GetFont(14.5f);
            this.lbl_curve_title.Location = new Point((int)((this.pl_curve_title.Width - width) * 0.5), 40);
            this.btn_calibration.BackColor = CommonColor.ButtonColorWithBreathGreen;
            // The instruction title stays hidden until a run is cleared.
            this.pl_curve_title.Visible = false;
            this.ReloadTitleLabel();
            // Calibration stays disabled until a run produces data.
            FormManager.GetInstance().SetDAButtonDisenabled(btn_calibration);
            var device = Pfm680DeviceListenter.GetInstance().Device;
            // With a connected device, the stored calibration and then the current environment are
            // fetched in sequence under a single loading dialog.
            if (device != null && device.IsConnected())
            {
                int unit = LocalFileManagerTool.ReadEnvPressureUnit();//0==mmhg 1==hpa
                string unitStr = "";
                string attmos1 = "";
                string attmos2 = "";
                if (unit == 0)
                {
                    unitStr = "mmHg";
                }
                else
                {
                    unitStr = "hpa";
                }
                // The cur argument fills the previous-calibration panel. A null cur leaves that
                // panel at its placeholders, but the environment request still follows.
                device.UploadCalibration(CalibrationType.Capcacity, (last, cur, tris) =>
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        if (cur != null)
                        {
                            rcp_last.SubContent1 = ResourceCulture.GetString("ccFormfilterTimeTitle") + ":" + Tool.ToolManager.ConvertToDateTime(cur.Time + "").ToString("yyyy-MM-dd HH:mm");
                            if (unit == 0)
                            {
                                int mmhg = cur.EnvBarometricPressure * 3 / 4;
                                attmos1 = mmhg.ToString();
                            }
                            else
                            {
                                int hpa = cur.EnvBarometricPressure;
                                attmos1 = hpa.ToString();
                            }
                            rcp_last.SubContent2 = ResourceCulture.GetString("qcDataListFormEnvTitle") + ":" + Math.Round(cur.EnvTemperature * 0.1, 1, MidpointRounding.AwayFromZero).ToString("0.0") + "℃/" + cur.EnvHumidity + "%/" + attmos1 + unitStr;
                            rcp_last.TestValues = new int[] { cur.ExpirationVolumeAverage, cur.InspirationVolumeAverate };
                            //time
                            this._times = new PushAndPullTimes();
                            // Strokes are counted as 3 minus the zero entries, so inspiration
                            // volumes of 2980, 0 and 3010 give Mi = 2.
                            this._times.Mi = 3 - cur.InspirationVolumes.Where((item) => { return item == 0; }).Count();
                            this._times.Mx = 3 - cur.ExpirationVolumes.Where((item) => { return item == 0; }).Count();
                            rcp_last.Times = this._times;
                            rcp_last.ReloadDgvData();
                        }
                        // This call is chained inside the first success callback, so the loading
                        // dialog closes only when this second call answers or when either call
                        // fails.
                        device.GetEnvParams((env) =>
                        {
                            this.BeginInvoke(new Action(() =>
                            {
                                this.LoadingForm.Close();
                                if (unit == 0)
                                {
                                    int mmhg = env.Atmosphere * 3 / 4;
                                    attmos2 = mmhg.ToString();
                                }
                                else
                                {
                                    int hpa = env.Atmosphere;
                                    attmos2 = hpa.ToString();
                                }
                                // The live environment goes into the current-test panel with the
                                // same temperature and pressure scaling as the stored record.
                                rcp_current.SubContent2 = ResourceCulture.GetString("qcDataListFormEnvTitle") + ":" + Math.Round(env.Temperature * 0.1, 1, MidpointRounding.AwayFromZero).ToString("0.0") + "℃/" + env.Humidity + "%/" + attmos2 + unitStr;
                            }));
                        }, (errcode, message, o) =>
                        {
                            this.BeginInvoke(new Action(() =>
                            {
                                this.LoadingForm.Close();
                                AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                            }));
                        });
                    }));
                }, (errcode, message, o) =>
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        this.LoadingForm.Close();
                        AlertErrorForm(ResourceCulture.GetString("qcDataListFormDeviceBusyTitle"));
                    }));
                });
                this.LoadingForm.ShowDialog();
            }
        }
        #endregion

        #region NotificationMethod
        /// <summary>
        /// Refreshes the device name when a PF280 connects.
        /// </summary>
        private void PF280DeviceConnected(PfmDevice device)
        {
            this.BeginInvoke(new Action(() =>
            {
                this.ReloadTitleLabel();
            }));
        }

        /// <summary>
        /// Reads the state from device.DeviceState when the queued action runs, not from the
        /// deviceState argument. Entering QCVol clears the current run and reaching ConstVol
        /// re-enables the test button; the device name is refreshed in every case.
        /// </summary>
        private void PF680DeviceStateChange(int deviceState, Pfm680Device device)
        {
            this.BeginInvoke(new Action(() =>
            {
                if (device.DeviceState == (int)PF680DeviceState.PF680DeviceStateQCVol)
                {
                    ClearCurrentDataAndCurve();
                }
                else
                {
                    if (device.DeviceState == (int)PF680DeviceState.PF680DeviceStateConstVol)
                    {
                        FormManager.GetInstance().SetDAButtonEnabled(btn_test);
                    }
                }
                this.ReloadTitleLabel();
            }));
        }

        /// <summary>
        /// Redraws the chart only while the device is in QCVol, splitting the listener's flow and
        /// volume buffers into one curve per stroke direction.
        /// </summary>
        private void IntimeCurveReceived(IntimeCurve intimeCurve, Pfm680Device device)
        {
            if (device.DeviceState == (int)PF680DeviceState.PF680DeviceStateQCVol)
            {
                this.BeginInvoke(new Action(() =>
                {
                    // A null curve clears the chart and skips the rebuild.
                    if (intimeCurve == null)
                    {
                        this._curveView.Curves = null;
                        return;
                    }
                    // The curve data come from the listener's fvInt and vvInt, not from
                    // intimeCurve. vvInt is read at every index of fvInt, so it must be at least
                    // as long.
                    var flows = Pfm680DeviceListenter.GetInstance().fvInt;
                    var volumns = Pfm680DeviceListenter.GetInstance().vvInt;
                    List<DefCurveChartView.Curve> realCurves = new List<DefCurveChartView.Curve>();
                    List<float> realFlows = new List<float>();
                    List<float> realVolumns = new List<float>();
                    List<int> dataPoints = new List<int>();
                    // dataPoints starts with 0 and gains an index each time the flow changes sign;
                    // a zero flow keeps the current direction. isPos starts true, so an opening
                    // positive run adds no extra point.
                    bool isPos = true;
                    int lastValue = 0;
                    dataPoints.Add(lastValue);
                    for (int i = 0; i < flows.Count; i++)
                    {
                        int flow = flows[i];
                        int volumn = volumns[i];
                        if (flow > 0)
                        {
                            if (!isPos)
                            {
                                lastValue = volumn;
                                dataPoints.Add(i);
                            }
                            isPos = true;
                        }
                        else if (flow < 0)
                        {
                            if (isPos)
                            {
                                lastValue = volumn;
                                dataPoints.Add(i);
                            }
                            isPos = false;
                        }
                        // realVolumns receives the flow and realFlows the absolute volume since
                        // the last sign change, both scaled by 0.01 and rounded to two decimals.
                        // At each change point that volume restarts at 0.
                        realVolumns.Add((float)Math.Round(flow * 0.01f, 2, MidpointRounding.AwayFromZero));
                        float temp = Math.Abs(volumn - lastValue);
                        realFlows.Add((float)Math.Round(temp * 0.01f, 2, MidpointRounding.AwayFromZero));
                    }
                    int count = realFlows.Count;
                    // Segments are cut from the end backwards, each running from its start index
                    // up to the start of the segment after it, so the newest stroke comes first in
                    // the array. For flows 5, 3, -2, -4, 6 the points are 0, 2 and 4, and the
                    // segments cover index 4, indices 2-3 and indices 0-1.
                    for (int i = dataPoints.Count - 1; i >= 0; i--)
                    {
                        int dataPoint = dataPoints[i];
                        DefCurveChartView.Curve curve = new DefCurveChartView.Curve();
                        curve.Color = CommonColor.CurveColorWithBreathBlue;
                        float[] xValues = new float[count - dataPoint];
                        float[] yValues = new float[count - dataPoint];
                        Array.Copy(realFlows.ToArray(), dataPoint, xValues, 0, count - dataPoint);
                        Array.Copy(realVolumns.ToArray(), dataPoint, yValues, 0, count - dataPoint);
                        // The x axis gets the volume values and the y axis the flow values.
                        curve.xValues = xValues;
                        curve.yValues = yValues;
                        realCurves.Add(curve);
                        count = dataPoint;
                    }
                    this._curveView.Curves = realCurves.ToArray();
                }));
            }
        }

        /// <summary>
        /// Any PF680 disconnect ends the screen through the disconnect alert.
        /// </summary>
        private void DeviceDisconnected(Pfm680Device device)
        {
            this.BeginInvoke(new Action(() =>
            {
                CloseFormWhenDeviceDisconnect();
            }));
        }

        //呼气测试的次数和吸气测试的次数。
        private void PushAndPullTimesReceived(PushAndPullTimes dataRecord, Pfm680Device device)
        {
            // Stroke counts are kept only while the device is in QCVol. They are stored for the
            // result panel and shown in the number view.
            if (device.DeviceState == (int)PF680DeviceState.PF680DeviceStateQCVol)
            {
                this.BeginInvoke(new Action(() =>
                {
                    _times = dataRecord;
                    this._numberView.Mi = dataRecord.Mi;
                    this._numberView.Mx = dataRecord.Mx;
                }));
            }
        }
        #endregion

        /// <summary>
        /// Chooses the device label only when the ExtremeSpeed mode is closed. A linked PF280 takes
        /// precedence over a PF680, each shown with its serial number; if neither yields a name,
        /// the fallback resource text is used.
        /// </summary>
        private void ReloadTitleLabel()
        {
            string deviceName = "";
            if (FormGlobalAttributes.ExtremeSpeedEnum == FormGlobalAttributes.ExtremeSpeed.ExtremeSpeedClosed)
            {
                if (BtDeviceClient.GetInstance().ExistLinkedDevice())
                {
                    BtDeviceClient.EquipmentModel equipment = BtDeviceClient.GetInstance().CurrentEquipment;
                    if (equipment != null && equipment.PfmDevice != null)
                    {
                        deviceName = "【PF280】" + equipment.PfmDevice.DeviceSN;
                    }
                }
                else if (Pfm680DeviceListenter.GetInstance().ExistLinkedDevice())
                {
                    if (Pfm680DeviceListenter.GetInstance().Device != null)
                    {
                        deviceName = "【PF680】" + Pfm680DeviceListenter.GetInstance().Device.DeviceSN;
                    }
                }
            }
            if (string.IsNullOrEmpty(deviceName))
            {
                deviceName = ResourceCulture.GetString("qcDataListFormNoHistoryReportTitle");
            }
            lbl_deviceName.Text = deviceName;
        }
    }
}
