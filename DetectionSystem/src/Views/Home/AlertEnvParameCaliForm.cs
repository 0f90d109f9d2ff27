/*
 * Shows a modal dialog for setting the temperature, humidity and air pressure that measurements
 * use. Stored values come from a local file, and when a PF680 is connected, current values are
 * also read from the device. InitForm builds the unit combos, the buttons and the label layout
 * once in the constructor. On Load, DataToForm fills the read-only summary and picks the button
 * layout, and a device query may then fill the text boxes through DeviceEnvParams. Each text box
 * validates on LostFocus and writes accepted text into the shared _envParames object, and Save
 * reruns all three checks before pushing values to connected devices. Every result is shown
 * through AlertErrorForm, whose OK handler decides what to persist locally, notifies the listener
 * and closes the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DetectionSystem.Vendor.Model;
using DetectionSystem.Control;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using DetectionSystem;
using DetectionSystem.Views.Vendor.Forms;
using DetectionSystem.Views.Home;
using BasicModule;
using System.Threading;
using Pfm680Driver;
using Pfm680Driver.ActiveTasks;
using System.Threading.Tasks;
using DetectionSystem.Views.Vendor.Control;
using Pfm680Driver.Data;

namespace DetectionSystem.Views.Home
{
    public partial class AlertEnvParameCaliForm : AlertBaseForm
    {
        /// <summary>
        /// 定义 温度/湿度/大气压修改后主界面更新 委托
        /// </summary>
        /// <param name="temperature">文件温度</param>
        /// <param name="hpa">文件大气压Hpa</param>
        /// <param name="mmHg">文件大气压mmHg</param>
        /// <param name="humidity">文件湿度</param>
        public delegate void UpdateEnvirParamesSettingListerHandler(string temperature,string hpa,string mmHg,string humidity);

        /// <summary>
        /// Called from OKButton_Click, just before this form closes, with the values the main
        /// window should display; when left null, nothing is notified.
        /// </summary>
        public UpdateEnvirParamesSettingListerHandler UpdateEnvirParamesSettingLister = null;

        /// <summary>
        /// Working copy of the software parameters. DataToForm loads it, or creates an empty one
        /// when no file exists, and the LostFocus checks update it only when input passes. It must
        /// therefore exist before any text box loses focus.
        /// </summary>
        private EnvironmentalParameters _envParames = null;
        /// <summary>
        /// True only after the PF680 accepts SetEnvParams, and every failure path resets it.
        /// OKButton_Click uses it to decide whether to write the edited values to the local file.
        /// </summary>
        private bool _complate = false;
        private OtherSystem.DAButton btn_save;
        private OtherSystem.BorderButton btn_frash;
        private LoadingForm loadingForm;

        /// <summary>
        /// 获取测量LoadingForm
        /// </summary>
        private LoadingForm LoadingForm
        {
            // Recreates the loading dialog when it has never been built or was disposed after an
            // earlier Close, so each device request gets a usable modal form. Timer is switched
            // off on every access.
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
                loadingForm.Timer = false;
                return loadingForm;
            }
        }

        /// <summary>
        /// Last parameters read from the PF680. It stays null until a GetEnvParams callback runs
        /// the setter, and OKButton_Click treats non-null as having read the device.
        /// </summary>
        private EnvParams _deviceEnvParams = null;

        public EnvParams DeviceEnvParams
        {
            // Copies device values into the text boxes. The unit index is applied before the
            // pressure text is written, so the conversion in cb_airPressure_SelectedIndexChanged
            // acts on the old text, which is then overwritten. Temperature arrives in tenths, so
            // 235 shows as 23.5. Atmosphere is treated as hPa, so with mmHg selected, 1013 becomes
            // (int)(1013 * 0.75) = 759.
            set
            {
                _deviceEnvParams = value;
                int index = LocalFileManagerTool.ReadEnvPressureUnit();
                cb_airPressure.SelectedIndex = index;
                tb_humidity.Text = value.Humidity.ToString();
                tb_temperature.Text =( (double)value.Temperature * 0.1).ToString();
                if (index == 0)
                {
                    int num = (int)(value.Atmosphere * 0.75);
                    tb_airPressure.Text = num.ToString();
                }else{
                    tb_airPressure.Text = value.Atmosphere.ToString();
                }
                
                
            }
        }
        

        private Color _titleColor = Color.FromArgb(229, 243, 255);
        private Color _subTitleColor = Color.FromArgb(247, 251, 255);

        /// <summary>
        /// Unit lists for the combos. The air list order fixes index 0 as mmHg and index 1 as hpa,
        /// matching PressureUnit 0 and 1 used elsewhere; temperature and humidity each have a
        /// single fixed unit.
        /// </summary>
        private String[] _tunitList = new String[]{"℃ "};
        private String[] _hunitList = new String[]{"%"};
        private String[] _aunitList = new String[] { "mmHg", "hpa" };

        /// <summary>
        /// InitForm must follow InitializeComponent because it restyles and repositions the
        /// designer-created controls.
        /// </summary>
        public AlertEnvParameCaliForm()
        {
            InitializeComponent();
            InitForm();
        }

        private void AlertEnvParameCaliForm_Load(object sender, EventArgs e)
        {
            // DataToForm runs first so that _envParames exists and the summary labels are filled
            // before any device callback can change the text boxes.
            DataToForm();
            if (_deviceEnvParams == null)
            {
                // The task only posts back to the UI thread with BeginInvoke, so the device query
                // and the modal loading dialog start after Load has returned. Nothing happens when
                // no PF680 is connected.
                new Task(delegate () 
                {
                    this.BeginInvoke(new Action(delegate() 
                    {
                        Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
                        if (device != null && device.IsConnected())
                        {
                            // Both the success and the error callback marshal to the UI thread and
                            // close the loading dialog. That dialog is kept open by the ShowDialog
                            // call below until one of them runs.
                            device.GetEnvParams(delegate(EnvParams envParame)
                            {
                                this.BeginInvoke(new Action(delegate ()
                                {
                                    LoadingForm.Close();

                                    DeviceEnvParams = envParame;
                                }));

                            }, delegate(Pfm680Driver.ActiveTasks.ActiveTaskErrorCode errcode, string msg, object o)
                            {
                                this.BeginInvoke(new Action(delegate ()
                                {
                                    LoadingForm.Close();
                                    _complate = false;
                                    AlertErrorForm(Pfm680DeviceListenter.GetInstance().GetTaskError(errcode));
                       
                                }));
                            });

                            // Blocks this delegate until one of the callbacks above closes the
                            // dialog.
                            LoadingForm.ShowDialog();
                        }
                    }));
                }).Start();
            }   
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitForm()
        {
            this.ControlBox = false;
            this.Title = ResourceCulture.GetString("envParameCaliFormEnvTitle");

            pl_device.BackColor = pl_time.BackColor = _titleColor;
            pl_parame.BackColor = _subTitleColor;

            lbl_alert_airPressure.ForeColor = lbl_alert_humidity.ForeColor =
                lbl_alert_temperature.ForeColor = CommonColor.AdjuvantColorWithBreathRed;

            lbl_alert_airPressure.Visible = lbl_alert_humidity.Visible =
            lbl_alert_temperature.Visible = false;

            lbl_note.TextAlign = ContentAlignment.TopLeft;

            SetCombox(cb_temperature, _tunitList);
            SetCombox(cb_airPressure, _aunitList);
            SetCombox(cb_humidity, _hunitList);

            // The saved pressure unit is applied only when it is a valid index into the two-item
            // list; otherwise the mmHg selection made by SetCombox stays.
            int pressUnitIndex = LocalFileManagerTool.ReadEnvPressureUnit();
            if(cb_airPressure.Items.Count > 0 && cb_airPressure.Items.Count > pressUnitIndex)
            {
                cb_airPressure.SelectedIndex = pressUnitIndex;
            }
            

            // Validation runs on focus loss rather than on each keystroke. btn_save_Click calls
            // the same handlers directly, so edits in a still-focused box are checked too.
            tb_airPressure.LostFocus += new EventHandler(tb_airPressure_LostFocus);
            tb_humidity.LostFocus += new EventHandler(tb_humidity_LostFocus);
            tb_temperature.LostFocus += new EventHandler(tb_temperature_LostFocus);

            // The save and refresh buttons are created in code, added to pl_bottom, and later
            // positioned by CanEditEnv or CannotEditEnv.
            btn_save = new OtherSystem.DAButton();
            btn_save.Text = ResourceCulture.GetString("mainFormSureTitle");
            btn_save.Click += new EventHandler(btn_save_Click);
            btn_save.Size = new Size(100, 30);
            btn_save.Margin = new Padding(0, 0, 0, 0);
            this.pl_bottom.Controls.Add(btn_save);

            btn_frash = new OtherSystem.BorderButton();
            btn_frash.Text = ResourceCulture.GetString("envParameCaliFormReshTitle");
            btn_frash.Click += new System.EventHandler(btn_frash_Click);
            btn_frash.Size = new Size(100, 30);
            btn_frash.Margin = new Padding(0, 0, 0, 0);
            this.pl_bottom.Controls.Add(btn_frash);

            lastTitleLabel.Text = ResourceCulture.GetString("envParameCaliFormLastCaliTitle");
            tempTitleLabel.Text = ResourceCulture.GetString("mainFormTemperatureTitle")+":";
            humTitleLabel.Text = ResourceCulture.GetString("mainFormHumidityTitle")+":";
            airTitleLabel.Text = ResourceCulture.GetString("mainFormAirPressureTitle")+":";
            currentDeviceTitleLabel.Text = ResourceCulture.GetString("envParameCaliFormCurrentDeviceTitle")+":";
            title1Label.Text = ResourceCulture.GetString("envParameCaliFormTitle1Title");
            title2Label.Text = ResourceCulture.GetString("envParameCaliFormTitle2Title");
            temp1TitleLabel.Text = ResourceCulture.GetString("mainFormTemperatureTitle")+":";
            hum1TitleLabel.Text = ResourceCulture.GetString("mainFormHumidityTitle")+":";
            air1TitleLabel.Text = ResourceCulture.GetString("mainFormAirPressureTitle")+":";
            lbl_alert_temperature.Text = ResourceCulture.GetString("envParameCaliFormAlert1Title");
            lbl_alert_humidity.Text = ResourceCulture.GetString("envParameCaliFormAlert2Title");
            lbl_alert_airPressure.Text = ResourceCulture.GetString("envParameCaliFormAlert3Title");
            lbl_note.Text = ResourceCulture.GetString("envParameCaliFormNoteTitle");
            // Range hints are a localized prefix plus fixed bounds. The temperature and humidity
            // bounds match their LostFocus checks. The pressure bounds set here match the hPa
            // branch, and cb_airPressure_SelectedIndexChanged rewrites that hint when the unit
            // changes.
            lbl_temperature_unit.Text = ResourceCulture.GetString("envParameCaliFormRangeTitle") + ":0.0-50.0";
            lbl_humidity_unit.Text = ResourceCulture.GetString("envParameCaliFormRangeTitle") + ":1-100";
            lbl_airPressure_unit.Text = ResourceCulture.GetString("envParameCaliFormRangeTitle") + ":500-1200";

            // Fonts come from ResourceCulture, and the text widths measured below depend on them,
            // so these assignments must come first.
            lastTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            tempTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            humTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            airTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            currentDeviceTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            title1Label.Font = ResourceCulture.GetFont(10.5f);
            title2Label.Font = ResourceCulture.GetFont(10.5f);
            temp1TitleLabel.Font = ResourceCulture.GetFont(10.5f);
            hum1TitleLabel.Font = ResourceCulture.GetFont(10.5f);
            air1TitleLabel.Font = ResourceCulture.GetFont(10.5f);
            lbl_alert_temperature.Font = ResourceCulture.GetFont(9.0f);
            lbl_alert_humidity.Font = ResourceCulture.GetFont(9.0f);
            lbl_alert_airPressure.Font = ResourceCulture.GetFont(9.0f);
            lbl_note.Font = ResourceCulture.GetFont(10.5f);
            lbl_caliTime.Font = ResourceCulture.GetFont(10.5f);
            lbl_temperature.Font = ResourceCulture.GetFont(10.5f);
            lbl_humidity.Font = ResourceCulture.GetFont(10.5f);
            lbl_airPressure.Font = ResourceCulture.GetFont(10.5f);
            lbl_device.Font = ResourceCulture.GetFont(10.5f);
            lbl_temperature_unit.Font = ResourceCulture.GetFont(10.5f);
            lbl_humidity_unit.Font = ResourceCulture.GetFont(10.5f);
            lbl_airPressure_unit.Font = ResourceCulture.GetFont(10.5f);

            // Each value label is placed right after its measured title: a title at X=12 measuring
            // 88 pixels puts its value at X=100. Groups on the parameter row get an extra 10-pixel
            // gap. Widths depend on the localized text and font, so this must follow the Text and
            // Font assignments above.
            float w = 0;

            w = FormManager.GetInstance().GetStringWidth(lastTitleLabel.Text, CreateGraphics(), lastTitleLabel.Font, Int32.MaxValue);
            lbl_caliTime.Location = new Point((int)(lastTitleLabel.Location.X + w + 0f),
                lastTitleLabel.Location.Y);

            w = FormManager.GetInstance().GetStringWidth(tempTitleLabel.Text, CreateGraphics(), tempTitleLabel.Font, Int32.MaxValue);
           lbl_temperature.Location = new Point((int)(tempTitleLabel.Location.X + w + 0f),
                tempTitleLabel.Location.Y);

            w = FormManager.GetInstance().GetStringWidth(lbl_temperature.Text, CreateGraphics(), lbl_temperature.Font, Int32.MaxValue);
            humTitleLabel.Location = new Point((int)(lbl_temperature.Location.X + w + 10f),
                tempTitleLabel.Location.Y);

            w = FormManager.GetInstance().GetStringWidth(humTitleLabel.Text, CreateGraphics(), humTitleLabel.Font, Int32.MaxValue);
            lbl_humidity.Location = new Point((int)(humTitleLabel.Location.X + w + 0f),
                tempTitleLabel.Location.Y);

            w = FormManager.GetInstance().GetStringWidth(lbl_humidity.Text, CreateGraphics(), lbl_humidity.Font, Int32.MaxValue);
            airTitleLabel.Location = new Point((int)(lbl_humidity.Location.X + w + 10f),
                tempTitleLabel.Location.Y);

            w = FormManager.GetInstance().GetStringWidth(airTitleLabel.Text, CreateGraphics(), airTitleLabel.Font, Int32.MaxValue);
            lbl_airPressure.Location = new Point((int)(airTitleLabel.Location.X + w + 0f),
                tempTitleLabel.Location.Y);

            w = FormManager.GetInstance().GetStringWidth(currentDeviceTitleLabel.Text, CreateGraphics(), currentDeviceTitleLabel.Font, Int32.MaxValue);
            lbl_device.Location = new Point((int)(currentDeviceTitleLabel.Location.X + w + 0f),
                currentDeviceTitleLabel.Location.Y);

            // Centers the two title lines in panel4 using their auto-sized widths.
            title1Label.Location = new Point((int)((panel4.Width-title1Label.Width) * 0.5), 20);
            title2Label.Location = new Point((int)((panel4.Width - title2Label.Width) * 0.5), 47);
            title2Label.ForeColor = CommonColor.TextColorWithBreathDarkGray;

            // The input-row titles are right-aligned so that each ends 5 pixels left of its combo
            // box, whatever the width of the translated text.
            w = FormManager.GetInstance().GetStringWidth(temp1TitleLabel.Text, CreateGraphics(), temp1TitleLabel.Font, Int32.MaxValue);
            temp1TitleLabel.Location = new Point((int)(cb_temperature.Location.X-w - 5f),
                temp1TitleLabel.Location.Y);

            w = FormManager.GetInstance().GetStringWidth(hum1TitleLabel.Text, CreateGraphics(), hum1TitleLabel.Font, Int32.MaxValue);
            hum1TitleLabel.Location = new Point((int)(cb_humidity.Location.X - w - 5f),
                hum1TitleLabel.Location.Y);

            w = FormManager.GetInstance().GetStringWidth(air1TitleLabel.Text, CreateGraphics(), air1TitleLabel.Font, Int32.MaxValue);
            air1TitleLabel.Location = new Point((int)(cb_airPressure.Location.X - w - 5f),
                air1TitleLabel.Location.Y);
        }

        /// <summary>
        /// 允许校准
        /// </summary>
        private void CanEditEnv()
        {
            // Centers the two 100-pixel buttons with a 20-pixel gap. At the designer width of 409,
            // oX = (int)((409 - 220) * 0.5) = 94, so Save sits at 94 and Refresh at 214.
            btn_frash.Visible = true;
            int oX = (int)((pl_bottom.Width - (btn_save.Width + btn_save.Width+20)) * 0.5);
            btn_save.Location = new Point(oX, 0);
            btn_frash.Location = new Point(oX + btn_save.Width+20,0);
            lbl_note.Text = ResourceCulture.GetString("envParameCaliFormNoteTitle");
        }

        /// <summary>
        /// 禁止校准
        /// </summary>
        private void CannotEditEnv()
        {
            // Places a single centered Save button, at (int)((409 - 100) * 0.5) = 154 for the
            // designer width. Refresh is hidden and the note switches to a different localized
            // message.
            btn_save.Location = new Point((int)((pl_bottom.Width - btn_save.Width) * 0.5), 0);
            btn_frash.Visible = false;
            lbl_note.Text = ResourceCulture.GetString("envParameCaliFormAlert2Title");
        }

        /// <summary>
        /// 数据绑定到界面
        /// </summary>
        private void DataToForm()
        {
            //读取设备配置
            BtDeviceClient.EquipmentModel equipment = BtDeviceClient.GetInstance().CurrentEquipment;
            // A connected PF280 always gets the save-only layout; otherwise CanEditEnvParames on
            // the PF680 listener chooses between the two layouts.
            if (equipment != null && equipment.PfmDevice != null && equipment.PfmDevice.IsConnected())
            {
                CannotEditEnv();
            }
            else
            {
                if (!Pfm680DeviceListenter.GetInstance().CanEditEnvParames())
                {
                    CannotEditEnv();
                }
                else
                {
                    CanEditEnv();
                }
            }

            //获取软件当前环境参数
            _envParames = LocalFileManagerTool.ReadEnvParames();
            //1、环境参数当前是空
            if (_envParames == null)
            {
                // With no stored file, an empty object is created so the LostFocus handlers have
                // somewhere to write, and the summary shows placeholders.
                _envParames = new EnvironmentalParameters();
                lbl_humidity.Text = "--%";
                lbl_temperature.Text = "--℃ ";
                lbl_airPressure.Text = "--mmHg";
            }
            else
            {
                lbl_humidity.Text = _envParames.Humidity + "%";
                lbl_temperature.Text = _envParames.Temperature + "℃ ";
                // The summary shows whichever unit was last saved, with PressureUnit 0 meaning
                // mmHg.
                if (_envParames.PressureUnit == 0) {
                    lbl_airPressure.Text = _envParames.MmHg + "mmHg";
                } else {
                    lbl_airPressure.Text = _envParames.Hpa + "hpa";
                }
                
            }

            // A PF280 text is set first and a connected PF680 overwrites it. The label reads the
            // localized none text only when no PF680 is connected and no device is linked.
            if (equipment != null && equipment.PfmDevice != null && equipment.PfmDevice.IsConnected())
            {
                // When ExtremeSpeedEnum is 0, the serial number is left out of the PF280 text.
                if(FormGlobalAttributes.ExtremeSpeedEnum == 0)
                {
                    this.lbl_device.Text = "PF280";
                }
                else
                {
                    lbl_device.Text = "PF280 【SN：" + equipment.PfmDevice.DeviceSN + "】";
                }
                    
            }

            //获取设备当前环境参数
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            if (device != null && device.IsConnected())
            {
                lbl_device.Text = "PF680 【SN：" + ((Pfm680Context)device).DeviceSN + "】";
            }


            if (device == null || !device.IsConnected())
            {
                if (!BtDeviceClient.GetInstance().ExistLinkedDevice())
                {
                    lbl_device.Text = ResourceCulture.GetString("mainFormNoneTitle");
                }
            }

            //记录校准时间
            DateTime? lastTime = LocalFileManagerTool.ReadEnvParameTime();
            // A missing calibration time shows the localized none text; otherwise the time is
            // formatted down to seconds.
            if (lastTime == null)
            {
                lbl_caliTime.Text = ResourceCulture.GetString("mainFormNoneTitle");
            }
            else
            {
                lbl_caliTime.Text = lastTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        /// <summary>
        /// 温度输入检查
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_temperature_LostFocus(object sender, EventArgs e)
        {
            // Accepts a value from 0 to 50 with at most one digit after the point. "23.5" passes,
            // "23.45" fails the decimal check, "51" fails the range and "abc" fails parsing. Only
            // passing text is stored, trimmed, in _envParames. The alert label's visibility
            // records the result, which btn_save_Click later reads.
            TextBox tb = sender as TextBox;
            bool b = false;
            double num = 0;
            if(Double.TryParse(tb.Text.Trim(),out num))
            {
                if(num >= 0 && num <= 50)
                {
                    // The split yields two parts only when a decimal point is present; a second
                    // part longer than one character means more than one decimal place.
                    String[] texts = tb.Text.Trim().Split('.');
                    if(texts.Length == 2 && texts[1].Length > 1)
                    {
                        b = false;
                    }
                    else
                    {
                        b = true;
                    }
                    
                }
                else
                {
                    b = false;
                }
            }
            else
            {
                b = false;
            }

            if (b)
            {
                _envParames.Temperature = tb.Text.Trim();
            }
            lbl_alert_temperature.Visible = !b;
        }

        /// <summary>
        /// 湿度输入检查
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_humidity_LostFocus(object sender, EventArgs e)
        {
            // Only whole numbers from 1 to 100 pass. "0", "101" and "55.5" all fail and leave the
            // stored humidity unchanged.
            TextBox tb = sender as TextBox;
            bool b = false;
            int num = 0;
            if (int.TryParse(tb.Text.Trim(), out num))
            {
                if (num >= 1 && num <= 100)
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
            }
            else
            {
                b = false;
            }

            if (b)
            {
                _envParames.Humidity = tb.Text.Trim();
            }
            lbl_alert_humidity.Visible = !b;
        }

        /// <summary>
        /// 大气压输入检查
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_airPressure_LostFocus(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            bool b = false;
            int num = 0;
            // The accepted range follows the selected unit: 375 to 900 for mmHg (index 0) and 500
            // to 1200 for hPa.
            if (int.TryParse(tb.Text.Trim(), out num))
            {
                if (cb_airPressure.SelectedIndex == 0)
                {
                    if (num >= 375 && num <= 900)
                    {
                        b = true;
                    }
                    else
                    {
                        b = false;
                    }
                }
                else
                {
                    if (num >= 500 && num <= 1200)
                    {
                        b = true;
                    }
                    else
                    {
                        b = false;
                    }
                }

                
            }
            else
            {
                b = false;
            }

            if (b)
            {
                // Both units are stored whichever one was typed, using integer arithmetic. 750
                // mmHg gives Hpa 750 * 4 / 3 = 1000, and 1013 hPa gives MmHg (int)(1013 * 0.75) =
                // 759. PressureUnit remembers which unit was entered.
                int number = int.Parse(tb.Text.Trim());
                if (cb_airPressure.SelectedIndex == 0)
                {
                    _envParames.PressureUnit = 0;
                    _envParames.MmHg = number.ToString();
                    _envParames.Hpa = (number * 4 / 3).ToString();
                }
                else
                {
                    _envParames.PressureUnit = 1;
                    _envParames.MmHg = ((int)(number * 0.75)).ToString();
                    _envParames.Hpa = number.ToString();
                }
            }
            lbl_alert_airPressure.Visible = !b;
        }

        /// <summary>
        /// 初始化ComBox数据
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="items"></param>
        private void SetCombox(ComboBoxEx cb,String[]items)
        {
            // Adds one ComboItem per string and selects the first, which for cb_airPressure raises
            // its SelectedIndexChanged handler. An empty list leaves the combo without a
            // selection.
            ComboItem item = null;
            foreach (String s in items)
            {
                item = new ComboItem(s);
                cb.Items.Add(item);
            }
            if(cb.Items.Count > 0)
            {
                cb.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 刷新设备环境参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_frash_Click(object sender, EventArgs e)
        {
            // Without a connected PF680, an alert is shown and nothing is requested. That alert's
            // OK button still runs OKButton_Click and closes the form.
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            if(device==null || !device.IsConnected())
            {
                AlertErrorForm(ResourceCulture.GetString("envParameCaliForm680DisconnectTitle"));
                return;
            }
            // Same request as in the Load handler. Results are marshaled back with BeginInvoke,
            // which also closes the loading dialog shown below.
            device.GetEnvParams(delegate(EnvParams envParame)
            {
                this.BeginInvoke(new Action(delegate ()
                {
                    LoadingForm.Close();

                    DeviceEnvParams = envParame;
                }));

            }, delegate(Pfm680Driver.ActiveTasks.ActiveTaskErrorCode errcode, string msg, object o)
            {
                this.BeginInvoke(new Action(delegate ()
                {
                    LoadingForm.Close();
                    _complate = false;
                    AlertErrorForm(Pfm680DeviceListenter.GetInstance().GetTaskError(errcode));
                }));
            });

            LoadingForm.ShowDialog();
        }

        /// <summary>
        /// 保存操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_save_Click(object sender, EventArgs e)
        {
            // Runs all three checks directly, so text in a box that still has focus is validated
            // and copied into _envParames before the alert labels are read.
            tb_temperature_LostFocus(tb_temperature,null);
            tb_humidity_LostFocus(tb_humidity, null);
            tb_airPressure_LostFocus(tb_airPressure, null);

            // The alert labels serve as the validation result; if any is visible, nothing is saved
            // and only the red hints show.
            if (!lbl_alert_airPressure.Visible && !lbl_alert_humidity.Visible && !lbl_alert_temperature.Visible)
            {
                BtDeviceClient.EquipmentModel equipment = BtDeviceClient.GetInstance().CurrentEquipment;
                Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
                // connectCount only records that at least one device was handled; with neither
                // device connected, the please-connect message is shown instead.
                int connectCount = 0;
                //连接上PFM280并已经激活环境参数设置
                if (equipment != null && equipment.PfmDevice != null && equipment.PfmDevice.IsConnected())
                {
                    // For a PF280 no values are sent; the success message is shown directly and
                    // _complate is left unchanged.
                    connectCount = 1;
                    AlertErrorForm(ResourceCulture.GetString("envParameCaliFormCaliSuccessTitle"));
                }

                //连接上PFM680 并设置好环境参数
                if (device != null && device.IsConnected())
                {
                    connectCount = 1;
                    // Values go to the PF680 in its own units: pressure in hPa and temperature in
                    // tenths, so "23.5" becomes 235.
                    EnvParams ep = new EnvParams();
                    ep.Atmosphere = int.Parse(this._envParames.Hpa);
                    ep.Humidity =int.Parse(this._envParames.Humidity);
                    ep.Temperature =(int)(double.Parse(this._envParames.Temperature) *10);
                    device.SetEnvParams(ep, delegate(Object success)
                    {
                        this.BeginInvoke(new Action(delegate ()
                        {
                            LoadingForm.Close();
                            _complate = true;
                            AlertErrorForm(ResourceCulture.GetString("envParameCaliFormCaliSuccessTitle"));
                        }));

                    }, delegate(Pfm680Driver.ActiveTasks.ActiveTaskErrorCode errcode, string msg, object o)
                    {
                        this.BeginInvoke(new Action(delegate ()
                        {
                            LoadingForm.Close();
                            _complate = false;
                            AlertErrorForm(Pfm680DeviceListenter.GetInstance().GetTaskError(errcode));
                        }));
                    });
                    // Stays modal until the success or error callback closes it. If both devices
                    // are connected, the PF280 alert above is shown first.
                    LoadingForm.ShowDialog();
                }

                if (connectCount == 0)
                {
                    _complate = false;
                    AlertErrorForm(ResourceCulture.GetString("mainFormPleaseConnectDeviceTitle"));
                }
            }
        }

        /// <summary>
        /// 弹框提示
        /// </summary>
        /// <param name="content">提示内容</param>
        private void AlertErrorForm(string content)
        {
            // Every message, success or error, is shown through this modal box, and its OK button
            // is wired to OKButton_Click. Dismissing any of them therefore runs the
            // persist-and-close logic.
            AlertBaseOKForm abf = new AlertBaseOKForm();
            abf.OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
            abf.OKButton.Click += new EventHandler(OKButton_Click);
            abf.NormalError = content;
            abf.ShowDialog();
        }

        /// <summary>
        /// 提示确认按钮操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(object sender, EventArgs e)
        {

            // These default to the edited values; only the branch that finds an existing stored
            // file replaces them with the stored ones before notifying.
            String temp = _envParames.Temperature;
            String hpa = _envParames.Hpa;
            String mmHg = _envParames.MmHg;
            String hum = _envParames.Humidity;

            // When CanEditEnvParames is true, the local file is written after a confirmed PF680
            // save, or after a device read only if no file existed yet. With no device read and no
            // confirmed save, nothing is written. When it is false, the edited values are always
            // written with the current time.
            if (Pfm680DeviceListenter.GetInstance().CanEditEnvParames())
            {
                //有机会设备环境参数
                //1、校准成功 保存软件当前环境参数
                if (_complate)
                {
                    LocalFileManagerTool.WriteEnvParame(_envParames);
                    LocalFileManagerTool.WriteEnvParameTime(DateTime.Now);
                }
                else
                {
                    if (_deviceEnvParams != null)
                    {

                        EnvironmentalParameters pm = LocalFileManagerTool.ReadEnvParames();
                        if (pm == null)
                        {
                            //记录到本地
                            LocalFileManagerTool.WriteEnvParame(_envParames);
                            LocalFileManagerTool.WriteEnvParameTime(DateTime.Now);
                        }
                        else
                        {
                            temp = pm.Temperature;
                            hpa = pm.Hpa;
                            mmHg = pm.MmHg;
                            hum = pm.Humidity;
                        }
                    }
                }

            }
            else
            {
                //记录到本地
                LocalFileManagerTool.WriteEnvParame(_envParames);
                LocalFileManagerTool.WriteEnvParameTime(DateTime.Now);
            }




            //通知主界面更新环境参数
            if (UpdateEnvirParamesSettingLister != null)
            {
                // The listener receives strings in the order temperature, hPa, mmHg, humidity,
                // matching the delegate signature.
                UpdateEnvirParamesSettingLister(temp,hpa,mmHg,hum);
            }
            // Because this handler is attached to every alert, the form closes as soon as the
            // first alert is acknowledged.
            this.Close();
        }

        /// <summary>
        /// Converts the number already typed when the unit changes and updates the range hint. For
        /// example, 1000 hPa becomes 750 mmHg, and 750 mmHg becomes 750 * 4 / 3 = 1000 hPa. Empty,
        /// non-numeric or zero text parses as 0 and is left as it is.
        /// </summary>
        private void cb_airPressure_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxEx cb = sender as ComboBoxEx;
            int num;
            int.TryParse(tb_airPressure.Text.Trim(), out num);
            if(cb.SelectedIndex == 0)
            {
                lbl_airPressure_unit.Text = ResourceCulture.GetString("envParameCaliFormRangeTitle") + ":375-900";
                if (num != 0)
                {
                    tb_airPressure.Text = ((int)(num * 0.75)).ToString();
                    
                }
            }
            else
            {
                lbl_airPressure_unit.Text = ResourceCulture.GetString("envParameCaliFormRangeTitle") + ":500-1200";
                if (num != 0)
                {
                    tb_airPressure.Text = (num * 4 / 3).ToString();
                }
            }
        }

    }
}
