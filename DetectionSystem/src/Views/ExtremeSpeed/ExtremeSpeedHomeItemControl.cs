/*
 * Runs the quick-test panel, which pairs a patient with one of six device tiles and then creates
 * or resumes an inspection sheet for that pair. Pressing Enter in the code box fetches a patient
 * through DetectionClient, either from a local patient search or from apply records held by a
 * hospital interface, chosen by the local config and the ExtremeSpeed role. A hospital patient who
 * is not yet stored locally is added first. The start button checks height, weight, patient and
 * device, then loads or creates a sheet and binds it to the device's slot through the
 * ExtremeSpeedClient singleton, whose bind and unbind events keep each tile's button state
 * current. Each request shows the shared modal LoadingForm, and its response handler closes it
 * after re-posting UI work through the SynchronizationContext captured in the constructor.
 */
using BasicModule;
using BasicModule.Account.Model;
using BasicModule.Investigation.Model;
using BasicModule.Patient.Model;
using BasicModule.SqlData.Model;
using DetectionSystem.Control;
using DetectionSystem.Views.Control;
using DetectionSystem.Views.Home;
using DetectionSystem.Views.PatientInfo;
using DetectionSystem.Views.Vendor.Forms;
using Model;
using PfmDevicesPool;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Tool;

namespace DetectionSystem.Views.ExtremeSpeed
{
    public class ExtremeSpeedHomeItemControl : UserControl
    {
        /// <summary>
        /// Captured in the constructor. The response handlers post their UI work through it, and
        /// because Post takes a single-object SendOrPostCallback, each method group resolves to the
        /// one-argument overload of the same name.
        /// </summary>
        private SynchronizationContext mSycContext;

        /// <summary>
        /// Loaded once in InitForm and null when the config can't be read. In that case the
        /// captions, ReloadPatient and the Enter search all fall back to the plain patient-number
        /// mode.
        /// </summary>
        private Config _localConfig;

        private LoadingForm loadingForm;

        /// <summary>
        /// Returns the one cached dialog, and makes a new one when none exists or the cached one is
        /// disposed. This lets ShowDialog and the later Close calls from callbacks act on the same
        /// instance. Timer is set to false on every read, including reads made only to call Close.
        /// </summary>
        private LoadingForm LoadingForm
        {
            get
            {
                if (loadingForm == null)
                {
                    loadingForm = new LoadingForm();
                }

                if(loadingForm.IsDisposed)
                {
                    loadingForm = new LoadingForm();
                }

                loadingForm.Timer = false;
                return loadingForm;
            }
        }

        private PatientAPIModel _patient;
        /// <summary>
        /// Write-only. Assigning a value runs ReloadPatient, so setting null clears the form's
        /// patient fields and setting a patient fills height and weight.
        /// </summary>
        public PatientAPIModel Patient
        {
            set
            {
                _patient = value;
                ReloadPatient(_patient);
            }
        }

        /// <summary>
        /// The continue-or-new prompt opened by LoadInspectionSheetSuccess. It is kept in a field
        /// so OKButton_Click and NoButton_Click can close it.
        /// </summary>
        private AlertBaseOKCanelForm _okForm;
        /// <summary>
        /// The sheet from the last load response. OKButton_Click binds it when an apply record is
        /// cached.
        /// </summary>
        private InspectionSheetAPIModel _inspectionSheetAPIModel;
        /// <summary>
        /// The device slot resolved by the last start click, or -1 when the serial isn't among the
        /// connected devices. AddInspectionSheetSuccess reads it later, after the asynchronous
        /// request.
        /// </summary>
        private int _bindingDeviceIndex = -1;

        public ExtremeSpeedHomeItemControl()
        {
            // InitForm walks the panels that InitializeComponent creates, so it must come after
            // it.
            InitializeComponent();
            pictureBox1.Visible = btn_player.Visible = false;
            mSycContext = SynchronizationContext.Current;
            lbl_alertDevice.ForeColor = lbl_alertPatient.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
            btn_player.BackColor = System.Drawing.SystemColors.Control;
            InitForm();
            // The subscriptions to the singleton's events keep the tiles in step with every bind
            // and unbind made through it, including this control's own BindingInspection call.
            ExtremeSpeedClient client = ExtremeSpeedClient.GetInstance();
            client.BindingDeviceLister += BindingDeviceLister;
            // Only the index is needed to find the tile, so the device argument is dropped.
            client.UnBindingDeviceLister += (index, device) => UnBindingDeviceLister(index);
            client.BindingInspectionSheetLister += BindingInspectionSheetLister;
            client.UnBindingInspectionSheetLister += UnBindingInspectionSheetLister;
        }

        #region 患者信息表单处理

        /// <summary>
        /// 暂时设置（修改）病人列表选中的病人
        /// </summary>
        /// <param name="patient"></param>
        private void ReloadPatient(PatientAPIModel patient)
        {
            // Stored so that btn_start_Click can validate the patient, write height and weight
            // back to it and send it on.
            _patient = patient;
            // Null resets the number and name labels to their bare captions and empties height and
            // weight. The number caption reads as the exam-number form only with the ExtremeSpeed
            // role and an api or webservice interface.
            if (patient == null)
            {
                if(ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.ExtremeSpeed) && _localConfig != null)
                {
                    if (_localConfig.InterfaceName == InterfaceName.InterfaceNameApi || _localConfig.InterfaceName == InterfaceName.InterfaceNameWebservice)
                    {
                        lbl_number.Text = "体检编号：";
                    }
                    else
                    {
                        lbl_number.Text = "编号：";
                    }
                }
                else
                {
                    lbl_number.Text = "编号：";
                }
                lbl_name.Text = "姓名：";
                tb_height.Text = tb_weight.Text = "";
                return;
            }

            // A patient fills only height and weight. The number and name labels are left as they
            // are, and any earlier patient alert is hidden.
            tb_height.Text = patient.Height;
            tb_weight.Text = patient.Weight;

            lbl_alertPatient.Visible = false;
        }

        #endregion

        #region 表单内容处理

        /// <summary>
        /// 初始化表单
        /// </summary>
        private void InitForm()
        {
            // Tiles are numbered in row-major order over tpl_device's cells. The panels sit at
            // columns 1, 3 and 5 of rows 1 and 3, so panel5, panel6 and panel7 get tags 1001 to
            // 1003 and panel8, panel9 and panel10 get 1004 to 1006, with matching titles numbered
            // 1 to 6. The tag minus 1000 is the device index that ExtremeSpeedClient, UseAction
            // and GetExtremeSpeedDeviceItemControl all use.
            int initTag = 1;
            for (int k = 0; k < tpl_device.RowCount; k++)
            {
                for (int i = 0; i < tpl_device.ColumnCount; i++)
                {
                    var control = tpl_device.GetControlFromPosition(i, k);
                    if (control is Panel)
                    {
                        ExtremeSpeedDeviceItemControl deviceControl = new ExtremeSpeedDeviceItemControl();
                        deviceControl.Tag = 1000 + initTag;
                        deviceControl.Title = "仪器" + (initTag++);
                        // Buttons start disabled. BindingDeviceLister enables a tile once a device
                        // is bound to its index and no sheet holds that slot.
                        deviceControl.BtnEnabled = false;
                        deviceControl.UseAction = new ExtremeSpeedDeviceItemControl.UseActionHandler(UseAction);
                        control.Controls.Add(deviceControl);
                    }
                }
            }

            lbl_title.BackColor = daLabel13.BackColor = CommonColor.TextColorWithBreathLightGray;
            daLabel10.ForeColor = CommonColor.TextColorWithBreathDarkGray;


            string msg;
            // The error text is ignored. A null config leaves the designer captions and the plain
            // number label in place.
            _localConfig = ConfigManager.Getstance().GetLocalConfigs(out msg);
            if (_localConfig != null)
            {
                // With the ExtremeSpeed role and an api or webservice interface, the header
                // switches to apply-sheet search. The code box's caption then comes from the input
                // interface's apply_sheet_id parameter.
                if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.ExtremeSpeed))
                {
                    if (_localConfig.InterfaceName == InterfaceName.InterfaceNameApi || _localConfig.InterfaceName == InterfaceName.InterfaceNameWebservice)
                    {
                        this.lbl_title.Text = "搜索检查申请单";
                        this.lbl_number.Text = "体检编号：";
                        if (_localConfig.InputInterface != null && _localConfig.InputInterface.InterfaceParams != null && _localConfig.InputInterface.InterfaceParams.Count > 0)
                        {
                            var appList = _localConfig.InputInterface.InterfaceParams.Where(item => item.SourceName == "apply_sheet_id");
                            if (appList != null && appList.Count() > 0)
                            {
                                // Only the first matching apply_sheet_id parameter is used.
                                var model = appList.ElementAt(0);
                                // A blank Name gives the default caption with no colon, and any
                                // other Name is shown followed by ':'.
                                this.lbl_titleName.Text = string.IsNullOrEmpty(model.Name) ? "申请单号" : model.Name + ":";

                                // The code box is moved and resized to fill the title width after
                                // the measured caption. For example, a title width of 286, a
                                // caption 70 px wide and a caption X of 10 give a box width of 286
                                // - 70 - 10 - 10 = 196 and a left edge at 80.
                                float lble_XX_Length = FormManager.GetInstance().GetStringWidth(lbl_titleName.Text, this.CreateGraphics(), lbl_titleName.Font, System.Int32.MaxValue);
                                tb_patientCode.Size = new Size((int)(this.lbl_title.Width - lble_XX_Length - lbl_titleName.Location.X - 10), tb_patientCode.Height);
                                tb_patientCode.Location = new Point((int)(lble_XX_Length + lbl_titleName.Location.X), tb_patientCode.Location.Y);
                            }
                        }
                    }
                    else
                    {
                        this.lbl_number.Text = "编号：";
                    }
                }
                else
                {
                    this.lbl_number.Text = "编号：";
                }
            }
        }

        /// <summary>
        /// 设备点击连接或断开后执行
        /// </summary>
        /// <param name="tag"></param>
        private void UseAction(int tag)
        {
            // Tags are 1000 plus the device index, so tag 1003 looks up index 3. When that slot
            // has a device, its serial goes into the device box, and the start click resolves it
            // back to the same index through GetIndexByDeviceSn.
            int index = tag - 1000;
            PfmDevicesPool.PfmDevice device = ExtremeSpeedClient.GetInstance().GetDeviceByIndex(index);
            if (device != null)
            {
                tb_deviceCode.Text = device.DeviceSN;
                lbl_alertDevice.Visible = false;
            }
        }

        /// <summary>
        /// 解除仪器绑定
        /// 
        /// index 仪器索引
        /// </summary>
        public void UnBindingDeviceLister(int index)
        {
            // A device leaving a slot disables that tile's button. An index with no tile, outside
            // 1 to 6, is ignored.
            ExtremeSpeedDeviceItemControl deviceItemControl = GetExtremeSpeedDeviceItemControl(index);
            if (deviceItemControl != null)
            {
                deviceItemControl.BtnEnabled = false;
            }
        }

        /// <summary>
        /// 检查单解除绑定
        /// </summary>
        /// <param name="index"></param>
        public void UnBindingInspectionSheetLister(int index)
        {
            // When a sheet is released, the tile is enabled only if a device is still in that
            // slot, and it is disabled otherwise.
            ExtremeSpeedDeviceItemControl deviceItemControl = GetExtremeSpeedDeviceItemControl(index);
            var device = ExtremeSpeedClient.GetInstance().GetDeviceByIndex(index);
            if (deviceItemControl != null && device != null)
            {
                deviceItemControl.BtnEnabled = true;
            }
            else if (deviceItemControl != null)
            {
                deviceItemControl.BtnEnabled = false;
            }
        }


        public void BindingDeviceLister(int index, PfmDevice device)
        {
            // A newly bound device enables its tile only while no sheet is bound to the same
            // index. A slot already holding a sheet stays disabled.
            ExtremeSpeedDeviceItemControl deviceItemControl = GetExtremeSpeedDeviceItemControl(index);
            var inspectionSheet = ExtremeSpeedClient.GetInstance().GetInspectionSheetByIndex(index);
            if (deviceItemControl != null)
            {
                if (inspectionSheet == null)
                {
                    deviceItemControl.BtnEnabled = true;
                }
                else
                {
                    deviceItemControl.BtnEnabled = false;
                }
            }
        }

        /// <summary>
        /// 绑定检查单
        /// 
        /// index 仪器索引
        /// inspectionSheet 绑定的测试检查单
        /// </summary>
        public void BindingInspectionSheetLister(int index, InspectionSheetAPIModel inspectionSheet)
        {
            // Each sheet binding, from this control or from any other caller of BindingInspection,
            // clears the code and device boxes and resets the patient captions and fields. It then
            // disables the tile of the slot that now holds the sheet.
            tb_patientCode.Text = "";
            tb_deviceCode.Text = "";
            if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.ExtremeSpeed) && _localConfig != null)
            {
                if (_localConfig.InterfaceName == InterfaceName.InterfaceNameApi || _localConfig.InterfaceName == InterfaceName.InterfaceNameWebservice)
                {
                    this.lbl_number.Text = "体检编号：";
                }
                else
                {
                    this.lbl_number.Text = "编号：";
                }
            }
            else
            {
                this.lbl_number.Text = "编号：";
            }
            this.lbl_name.Text = "姓名：";
            this.tb_height.Text = this.tb_weight.Text = "";
            lbl_alertDevice.Visible = lbl_alertPatient.Visible = false;
            ExtremeSpeedDeviceItemControl deviceItemControl = GetExtremeSpeedDeviceItemControl(index);
            if (deviceItemControl != null)
            {
                deviceItemControl.BtnEnabled = false;
            }
        }

        /// <summary>
        /// 获取对应索引的仪器设备界面控件
        /// </summary>
        /// <param name="index"></param>
        private ExtremeSpeedDeviceItemControl GetExtremeSpeedDeviceItemControl(int index)
        {
            // Finds a tile by comparing its Tag text with 1000 + index, and returns null when no
            // tile matches.
            ExtremeSpeedDeviceItemControl deviceControl = null;
            for (int k = 0; k < tpl_device.RowCount; k++)
            {
                for (int i = 0; i < tpl_device.ColumnCount; i++)
                {
                    var control = tpl_device.GetControlFromPosition(i, k);
                    if (control is Panel)
                    {
                        foreach (System.Windows.Forms.Control childControl in control.Controls)
                        {
                            if (childControl is ExtremeSpeedDeviceItemControl)
                            {
                                if (childControl.Tag.ToString() == (1000 + index).ToString())
                                {
                                    deviceControl = (ExtremeSpeedDeviceItemControl)childControl;
                                    // Break leaves only the inner foreach, but InitForm gives each
                                    // tag once, so at most one tile can match.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return deviceControl;
        }

        /// <summary>
        /// 开始检测
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_start_Click(object sender, EventArgs e)
        {
            // Every check runs even after one fails, so all the relevant alerts appear together.
            // isPost collects the outcome, and only a true value starts a request.
            bool isPost = true;

            #region 1.校验患者是否正确
            string height = this.tb_height.Text.Trim();
            string weight = this.tb_weight.Text.Trim();

            double number;
            // Both boxes must parse as doubles. For example, '170' and '65.5' pass, while a blank
            // box or '170cm' fails. The parsed number is thrown away, and the trimmed strings are
            // what is saved later.
            if (!double.TryParse(height, out number)
                || !double.TryParse(weight, out number))
            {
                isPost = false;
                lbl_alertPatient.Visible = true;
                lbl_alertPatient.Text = "请输入正确的身高体重";
            }

            // lbl_alertPatient is shared, so a missing patient replaces the height and weight
            // message.
            if (_patient == null)
            {
                lbl_alertPatient.Visible = true;
                lbl_alertPatient.Text = "请选择一个患者";
                isPost = false;
            }

            if (isPost)
            {
                lbl_alertPatient.Visible = false;
            }


            #endregion

            #region 2.校验仪器

            string deviceCode = this.tb_deviceCode.Text.Trim();
            // The index is resolved and stored before the emptiness check and is kept even when a
            // later check fails. AddInspectionSheetSuccess binds to whatever value is left here.
            _bindingDeviceIndex = ExtremeSpeedClient.GetInstance().GetIndexByDeviceSn(deviceCode);
            if (string.IsNullOrEmpty(deviceCode))
            {
                isPost = false;
                lbl_alertDevice.Visible = true;
                lbl_alertDevice.Text = "请填写仪器编号";
            }
            else if (_bindingDeviceIndex == -1)
            {
                isPost = false;
                lbl_alertDevice.Visible = true;
                lbl_alertDevice.Text = "该仪器不在已连接列表中";
            }
            else
            {
                // A slot that already holds a sheet is treated as in use.
                var boundSheet = ExtremeSpeedClient.GetInstance().GetInspectionSheetByIndex(_bindingDeviceIndex);
                if (boundSheet != null)
                {
                    isPost = false;
                    lbl_alertDevice.Visible = true;
                    lbl_alertDevice.Text = "当前仪器正在使用中";
                }
                else
                {
                    lbl_alertDevice.Visible = false;
                }
            }

            #endregion

            // A patient already under test on any device blocks the start. The alert names that
            // device's serial, or a localized fallback when no device is found for the patient.
            if (_patient != null)
            {
                if (ExtremeSpeedClient.GetInstance().ExistPatient(_patient.Id))
                {
                    var device = ExtremeSpeedClient.GetInstance().ExistPatientDevice(_patient.Id);
                    isPost = false;
                    string deviceText = "";
                    if (device == null)
                    {
                        deviceText = ResourceCulture.GetString("qcDataListFormNoHistoryReportTitle");
                    }
                    else
                    {
                        deviceText = device.DeviceSN;
                    }

                    lbl_alertPatient.Text = "当前患者正在检查，使用仪器：" + deviceText;
                    lbl_alertPatient.Visible = true;
                }
            }

            if (isPost)
            {
                // Only at this point are the entered height and weight written to the patient and
                // saved. The save's listener has no handlers, so its result is not acted on here.
                _patient.Height = height;
                _patient.Weight = weight;

                lbl_alertDevice.Visible = false;
                DetectionClient.GetInstance().EditPatientRecord(_patient, new ResponseLister());
                //检查检查申请单
                ViewPftestApplyRecord record = DataCacheManager.GetInstance().GetApiApplyRecord();

                // Both request branches below share this listener. A loaded sheet goes to
                // LoadInspectionSheetSuccess and an error goes to AddInspectionSheetError.
                ResponseLister responseLister = new ResponseLister();
                responseLister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(LoadInspectionSheetSuccess);

                responseLister.ResponseError = new ResponseLister.ResponseErrorHandler(AddInspectionSheetError);
                // With no cached apply record, as after a local patient search, today's unfinished
                // sheet for the patient is looked up first.
                if (record == null)
                {
                    DetectionClient.GetInstance().LoadTodayUnFinish280FvcInspectionSheet(_patient.Id, responseLister);
                    // ShowDialog is modal and returns only when a callback closes the form, so the
                    // request is sent before the dialog opens.
                    this.LoadingForm.ShowDialog();
                }
                else
                {
                    // The cached record's State picks the path. State 1 creates a sheet from the
                    // record's basic info, 2 loads the existing sheet by item code, reg type,
                    // apply sheet id and reg code, 3 means a report already exists, and any other
                    // value is refused.
                    if (record.State == 1)
                    {
                        InspectionSheetAPIModel.SheetBasicInfoAPIModel baseInfo = new InspectionSheetAPIModel.SheetBasicInfoAPIModel(record);
                        AddInspectionSheet(baseInfo);
                        this.LoadingForm.ShowDialog();
                    }
                    else if (record.State == 2)
                    {
                        Dictionary<string, object> parames = new Dictionary<string, object>();
                        parames["TestItemCode"] = record.InspectionItemCode.Value;
                        parames["RegType"] = record.RegType;
                        parames["ApplySheetId"] = record.ApplySheetId;
                        parames["RegCode"] = record.RegCode;
                        parames["all"] = true;
                        DetectionClient.GetInstance().LoadInspectionSheet(parames, responseLister);
                        this.LoadingForm.ShowDialog();
                    }
                    else if (record.State == 3)
                    {
                        AlertErrorForm("已生成检查报告，请勿重复检查");
                    }
                    else
                    {
                        AlertErrorForm("该患者不存在！");
                    }
                }
            }

        }

        #region 检查单处理

        private void AlertErrorForm(string data)
        {
            // A modal alert with a single OK button, used for refusals on the start path.
            AlertBaseOKForm alert = new AlertBaseOKForm();
            alert.NormalError = data;
            alert.OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
            alert.ShowDialog();
        }

        /// <summary>
        /// 请求接口报告信息成功
        /// </summary>
        private void LoadInspectionSheetSuccess(object response, Dictionary<string, object> parames)
        {
            // Hands the raw response to the UI-thread overload, which reads it as an
            // InspectionSheetAPIModel.
            mSycContext.Post(LoadInspectionSheetSuccess, response);
        }

        private void AddInspectionSheet(InspectionSheetAPIModel.SheetBasicInfoAPIModel baseInfo = null)
        {
            // Needs _patient's Sex, Height and Weight to be numeric, because they pass through
            // int.Parse and double.Parse to compute the predicted values. The predicted-value type
            // is read from a local file.
            int tempPfmType = LocalFileManagerTool.ReadFvcPredicatePfmType();
            PredictedPfm predPfm = PredictedPfmManager.GetInstance().GetModelPredictedPfm(int.Parse(_patient.Sex), ToolManager.GetMoreAccurateAge(_patient.Birth), double.Parse(_patient.Height), double.Parse(_patient.Weight), _patient.Id, tempPfmType, _patient.Ethnicity);

            //添加到检查申请单
            Dictionary<string, object> parames = new Dictionary<string, object>();
            // The patient id, sheet type "1" and computed predPfm are sent with every new sheet.
            parames["patientId"] = _patient.Id;
            parames["sheetType"] = "1";
            parames["predPfm"] = predPfm;
            if (baseInfo != null)
            {
                parames["sheetBasicInfo"] = baseInfo;
                // The source code is set only when basic info from an apply record is passed:
                // lis 3, api 4, webservice 5, tijian 1, the sources that the report upload, the
                // re-upload list and the tables and apply-record branches of the save then read. Any
                // other interface leaves "source" out.
                Config config = ConfigManager.Getstance().GetLocalConfigs(out string meg);
                if (config != null)
                {
                    if (config.InterfaceName == InterfaceName.InterfaceNameLis)
                    {
                        parames["source"] = 3;
                    }
                    else if (config.InterfaceName == InterfaceName.InterfaceNameApi)
                    {
                        parames["source"] = 4;
                    }
                    else if (config.InterfaceName == InterfaceName.InterfaceNameWebservice)
                    {
                        parames["source"] = 5;
                    }
                    else if (config.InterfaceName == InterfaceName.InterfaceNameTijian)
                    {
                        parames["source"] = 1;
                    }
                }
            }
            // Height and weight are sent as the strings entered on the form.
            parames["Height"] = _patient.Height;
            parames["Weight"] = _patient.Weight;
            var envModel = LocalFileManagerTool.ReadEnvParames();

            // Without saved environment values, temperature and atmos are empty and the pressure
            // unit is -1. With them, unit 0 sends the MmHg reading and any other unit sends the
            // Hpa reading.
            parames["temperature"] = envModel == null ? "" : envModel.Temperature;
            parames["atomsUnit"] = envModel == null ? -1 : envModel.PressureUnit;

            string atmos = "";
            if (envModel != null)
            {
                if (envModel.PressureUnit == 0)
                {
                    atmos = envModel.MmHg;
                }
                else
                {
                    atmos = envModel.Hpa;
                }
            }

            parames["atmos"] = atmos;

            // The institution is the current user's FVC report head title. It falls back to
            // GlobalAttributes.Institution when there is no user record or the title is empty.
            UserInfoAPIModel currentUser = LocalFileManagerTool.GetCurrentUserRecord();
            string reportHeadInstitution = "";
            if (currentUser == null)
            {
                reportHeadInstitution = GlobalAttributes.Institution;
            }
            else
            {
                reportHeadInstitution = PfmRecordTool.GetReportTitle(currentUser.ReportTitle, PfmRecordTool.ReportType.ReportTypeFvc, PfmRecordTool.TitleType.TitleTypeHead);
                if (string.IsNullOrEmpty(reportHeadInstitution))
                {
                    reportHeadInstitution = GlobalAttributes.Institution;
                }
            }
            parames["institution"] = reportHeadInstitution;

            // On success, the created sheet is read from DetectionClient. Errors go to the same
            // handler as the start path's load request.
            ResponseLister responseLister = new ResponseLister();
            responseLister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(AddInspectionSheetSuccess);
            responseLister.ResponseError = new ResponseLister.ResponseErrorHandler(AddInspectionSheetError);
            DetectionClient.GetInstance().AddInspectionSheet(parames, responseLister);
        }

        /// <summary>
        /// 请求接口报告信息成功(UI处理)
        /// 
        /// state 返回的结果
        /// </summary>
        /// <param name="state"></param>
        private void LoadInspectionSheetSuccess(object state)
        {
            // A null response means there is no sheet to resume, so a new sheet is created without
            // apply-record info, and the loading dialog stays open until that request returns.
            _inspectionSheetAPIModel = state as InspectionSheetAPIModel;

            if (state == null)
            {
                AddInspectionSheet(null);
                return;
            }

            // Only the first item's DeviceType is read. An empty item list leaves it at 0, so the
            // sheet passes this check.
            int deviceType = 0;
            foreach (var item in _inspectionSheetAPIModel.InspectionItemList)
            {
                deviceType = item.DeviceType;
                break;
            }
            // Sheets whose first item reports device type 2 are refused here with the
            // model-mismatch message, after the loading dialog is closed.
            if (deviceType == 2)
            {
                LoadingForm.Close();
                AlertErrorForm("检查单使用仪器型号与当前仪器不一致，无法继续检查。");
                return;
            }

            // No cached apply record means the sheet came from the today-unfinished lookup, so the
            // user is asked to resume it or start a new one. With a record, the loaded sheet is
            // bound at once.
            ViewPftestApplyRecord record = DataCacheManager.GetInstance().GetApiApplyRecord();

            if (record == null)
            {
                _okForm = new AlertBaseOKCanelForm();
                _okForm.NormalError = "今天存在未完成的检查单。";

                _okForm.LeftButton.Text = "继续上次";
                _okForm.LeftButton.Click += OKButton_Click;

                _okForm.RightButton.Text = ResourceCulture.GetString("pulmonaryScreeningFormNewTestTitle");
                _okForm.RightButton.Click += NoButton_Click;

                // However the prompt closes, the loading dialog opened by btn_start_Click is
                // closed with it.
                _okForm.FormClosed += _okForm_FormClosed;

                _okForm.ShowDialog();
            }
            else
            {
                OKButton_Click(null, null);
            }
        }

        private void _okForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            LoadingForm.Close();
        }

        private void NoButton_Click(object sender, EventArgs e)
        {
            // Closing the prompt also closes the loading dialog through FormClosed. The new sheet
            // is then requested with no loading dialog on screen.
            _okForm.Close();
            AddInspectionSheet(null);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Called both from the prompt's button and directly with null arguments, so the prompt
            // is closed only when it is showing. A stale _okForm from an earlier run is skipped
            // the same way.
            if (_okForm != null && _okForm.Visible)
            {
                _okForm.Close();
            }

            // Without a record, the sheet to bind is DetectionClient's cached today-unfinished
            // result, not _inspectionSheetAPIModel.
            ViewPftestApplyRecord record = DataCacheManager.GetInstance().GetApiApplyRecord();
            InspectionSheetAPIModel inspectionSheet = null;
            if (record == null)
            {
                inspectionSheet = DetectionClient.GetInstance().GetTodatUnFinishInspectionSheet();
            }
            else
            {
                inspectionSheet = _inspectionSheetAPIModel;
            }

            // This already runs on the UI thread, so the UI overload is called directly instead of
            // being posted.
            AddInspectionSheetSuccess(inspectionSheet);
        }

        /// <summary>
        /// 请求接口报告信息错误
        /// </summary>
        /// <param name="errorCode">错误代码</param>
        /// <param name="errorMg">错误信息</param>
        /// <param name="parames">请求参数</param>
        private void AddInspectionSheetError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // Only the error code is passed on. The message text is dropped, and the alert shows
            // the code.
            mSycContext.Post(AddInspectionSheetError, errorCode);
        }

        /// <summary>
        /// 请求接口报告信息失败(UI处理)
        /// </summary>
        /// <param name="state"></param>
        private void AddInspectionSheetError(object state)
        {
            // The loading dialog is closed before the error alert is shown modally.
            this.LoadingForm.Close();
            AlertBaseOKForm alert = new AlertBaseOKForm();
            alert.ResponseError = state.ToString();
            alert.ShowDialog();
        }
        private void AddInspectionSheetSuccess(object response, Dictionary<string, object> parames)
        {
            // The created sheet is read from DetectionClient rather than from the response, and is
            // then posted to the UI thread.
            InspectionSheetAPIModel sheetModel = DetectionClient.GetInstance().GetInspectionSheetAPIModel();
            mSycContext.Post(AddInspectionSheetSuccess, sheetModel);
        }
        /// <summary>
        /// 添加子项成功处理
        /// </summary>
        /// <param name="state">返回数据</param>
        private void AddInspectionSheetSuccess(object state)
        {
            // Clearing Patient and the cached apply record leaves the form ready for the next
            // patient before the sheet is bound.
            this.LoadingForm.Close();

            InspectionSheetAPIModel inspectionSheet = state as InspectionSheetAPIModel;
            Patient = null;
            DataCacheManager.GetInstance().RemoveApiApplyRecord();
            // _bindingDeviceIndex is the value set by the last btn_start_Click. The sheet is bound to
            // whichever device that click resolved.
            ExtremeSpeedClient.GetInstance().BindingInspection(_bindingDeviceIndex, inspectionSheet);

            // If a device is in that slot, a patient rebuilt from the sheet's height, birth,
            // weight, sex and patient id is passed with the device to
            // PfmRecordTool.SetPf280HealthInfo.
            var device = ExtremeSpeedClient.GetInstance().GetDeviceByIndex(_bindingDeviceIndex);
            if (device != null)
            {
                PatientAPIModel patient = new PatientAPIModel();
                patient.Height = inspectionSheet.Height;
                patient.Birth = inspectionSheet.Birth;
                patient.Weight = inspectionSheet.Weight;
                patient.Sex = inspectionSheet.Sex;
                patient.Id = inspectionSheet.PatientId;
                PfmRecordTool.SetPf280HealthInfo(patient, device);
            }
        }
        #endregion

        #endregion

        #region 用户信息处理

        /// <summary>
        /// tijian and lis look an apply sheet number up in the hospital's apply view; the other
        /// hospital interfaces ask the hospital system.
        /// </summary>
        private bool SearchesApplyView
        {
            // Returns false when there is no config.
            get { return _localConfig != null && (_localConfig.InterfaceName == InterfaceName.InterfaceNameTijian || _localConfig.InterfaceName == InterfaceName.InterfaceNameLis); }
        }

        private void tb_patientCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter triggers a search. Other keys reach the box unchanged.
            if (e.KeyChar == '\r')
            {
                // With the ExtremeSpeed role and a hospital interface, the box holds an apply sheet
                // number and is sent even when empty: api, webservice and obneza ask the hospital
                // system, tijian and lis search the apply view. Otherwise, it is a patient number,
                // and it is searched only when not empty.
                if (_localConfig != null && ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.ExtremeSpeed) && (_localConfig.InterfaceName == InterfaceName.InterfaceNameApi || _localConfig.InterfaceName == InterfaceName.InterfaceNameWebservice
                    || _localConfig.InterfaceName == InterfaceName.InterfaceNameObneza || SearchesApplyView))
                {
                    ResponseLister responseLister = new ResponseLister();
                    responseLister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(LoadViewPftestApplyRecordsSuccess);
                    responseLister.ResponseError = new ResponseLister.ResponseErrorHandler(LoadViewPftestApplyRecordsError);
                    responseLister.ResponseFail = new ResponseLister.ResponseFailHandler(LoadViewPftestApplyRecordsFail);

                    Dictionary<string, object> parames = new Dictionary<string, object>();
                    // The trimmed box text is sent as applySheetId. The apply-view search also
                    // sends it as condition, asking for page 1 with a page size of 10.
                    parames["applySheetId"] = this.tb_patientCode.Text.Trim();

                    if (SearchesApplyView)
                    {
                        parames["condition"] = parames["applySheetId"];
                        parames["pageNum"] = 1;
                        parames["pageSize"] = 10;
                        DetectionClient.GetInstance().LoadViewPftestApplyRecords(parames, responseLister);
                    }
                    else
                    {
                        // Third-party results are read back in LoadViewPftestApplyRecordsSuccess,
                        // which branches on the interface again.
                        DetectionClient.GetInstance().LoadThirdPatientInfos(parames, responseLister);
                    }
                }
                else
                {
                    string number = this.tb_patientCode.Text.Trim();
                    if (!string.IsNullOrEmpty(number))
                    {
                        ResponseLister responseLister = new ResponseLister();
                        responseLister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(SearchPatientRecordSuccess);
                        responseLister.ResponseError = new ResponseLister.ResponseErrorHandler(SearchPatientRecordError);

                        Dictionary<string, object> parames = new Dictionary<string, object>();
                        // The local search asks for page 1, size 10 and state "1", all sent as
                        // strings.
                        parames["number"] = number;
                        parames["pageNum"] = "1";
                        parames["pageSize"] = "10";
                        parames["state"] = "1";
                        DetectionClient.GetInstance().SearchPatientRecords(parames, responseLister);

                        // Modal until SearchPatientRecordSuccess or SearchPatientRecordError
                        // closes it, so the focus change below waits for the result.
                        this.LoadingForm.ShowDialog();
                    }
                }
                // Focus moves to the height box whichever branch ran, including an empty patient
                // number that sent nothing.
                this.tb_height.Focus();
            }
        }

        /// <summary>
        /// 提示错误界面
        /// 
        /// content 显示具体错误
        /// </summary>
        /// <param name="content"></param>
        private void AddErrorForm(string content)
        {
            // The same OK-only alert as AlertErrorForm, used on the search and registration paths.
            AlertBaseOKForm alert = new AlertBaseOKForm();
            alert.NormalError = content;
            alert.OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
            alert.ShowDialog();
        }

        /// <summary>
        /// 请求接口报告信息失败
        /// </summary>
        /// <param name="parames">请求参数</param>
        private void LoadViewPftestApplyRecordsFail(Dictionary<string, object> parames)
        {
            // A failure with no error code posts null, which the UI overload shows as the fixed
            // network-error message.
            mSycContext.Post(LoadViewPftestApplyRecordsError, null);
        }

        /// <summary>
        /// 请求接口报告信息失败
        /// </summary>
        /// <param name="errorCode">错误代码</param>
        /// <param name="errorMg">错误信息</param>
        /// <param name="parames">请求参数</param>
        private void LoadViewPftestApplyRecordsError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // The code is posted only as a non-null marker. The UI overload takes the text from
            // DetectionClient, not from errorMg.
            mSycContext.Post(LoadViewPftestApplyRecordsError, errorCode);
        }

        /// <summary>
        /// 请求接口报告信息失败(UI处理)
        /// </summary>
        /// <param name="state"></param>
        private void LoadViewPftestApplyRecordsError(object state)
        {
            this.LoadingForm.Close();
            string errorMsg = "";
            // A null state, from the fail path or a null error code, gives the fixed network
            // message. Otherwise the message is DetectionClient's last query error.
            if (state == null)
            {
                errorMsg = "网络错误，请稍后重试";
            }
            else
            {
                errorMsg = DetectionClient.GetInstance().GetQueryErrorMg();
            }

            AddErrorForm(errorMsg);
        }

        /// <summary>
        /// 请求接口报告信息成功
        /// </summary>
        private void LoadViewPftestApplyRecordsSuccess(object response, Dictionary<string, object> parames)
        {
            //关闭窗口
            this.BeginInvoke(new Action(() =>
            {
                // The dialog close and the result both queue to the control's thread, the first
                // through BeginInvoke and the second through the captured context.
                this.LoadingForm.Close();
            }));
            mSycContext.Post(LoadViewPftestApplyRecordsSuccess, null);
        }

        /// <summary>
        /// 请求接口报告信息成功(UI处理)
        /// </summary>
        /// <param name="state"></param>
        private void LoadViewPftestApplyRecordsSuccess(object state)
        {
            // The code box is cleared first. An obneza config goes to UseObnezaPatient. The other
            // configs read the list their search filled: the apply view for tijian and lis, and
            // third-party patient data otherwise.
            tb_patientCode.Text = "";
            if (_localConfig.InterfaceName == InterfaceName.InterfaceNameObneza)
            {
                UseObnezaPatient();
                return;
            }
            List<ViewPftestApplyRecord> recordList = SearchesApplyView
                ? DetectionClient.GetInstance().GetViewPftestApplyRecordsList() : DetectionClient.GetInstance().GetThirdApiPatientDataInfos();

            if (recordList == null || recordList.Count == 0)
            {
                AddErrorForm("找不到检查申请记录，请核对申请单号");
            }
            else if (recordList.Count == 1)
            {
                // A single record is checked in order. State 3 is refused, then missing required
                // fields are refused with a dialog listing them, then the item code is checked.
                ViewPftestApplyRecord record = recordList[0];

                if (record.State == 3)
                {
                    AddErrorForm("已生成检查报告，请勿重复检查！");
                    return;
                }

                if (string.IsNullOrEmpty(record.RegType) || string.IsNullOrEmpty(record.RegCode)
                   || string.IsNullOrEmpty(record.Sex) || string.IsNullOrEmpty(record.PatientName)
                   || record.Birthday == null || record.InspectionItemCode == null
                   || string.IsNullOrEmpty(record.InspectionItemName) || string.IsNullOrEmpty(record.ApplySheetId))
                {
                    string msg = "存在不合法数据，请确认以下原始数据不为空：姓名、性别、出生日期、就诊类型、门诊/住院/体检号、检查项目名称和代码、申请单号";
                    AlertBaseOKForm alert = new AlertBaseOKForm();
                    alert.NormalNoBtnError = msg;
                    alert.ShowDialog();
                    return;
                }

                // Only item code 10000 is accepted. The record is cached for btn_start_Click,
                // after which State 0 registers the patient locally and any other state loads the
                // patient straight into the form.
                if (record.InspectionItemCode == 10000 && record.InspectionItemCode != null)
                {
                    DataCacheManager.GetInstance().SetApiApplyRecordCache(record);

                    if (record.State == 0)
                    {
                        AddApplyPatient(new PatientAPIModel(record));
                    }
                    else
                    {
                        PatientAPIModel patient = new PatientAPIModel(record);
                        this.Patient = patient;
                    }
                }
                else
                {
                    AddErrorForm("极速模式开启时，只支持FVC检查！");
                }
            }
            else
            {
                // Several records open a chooser, and both of its callbacks cache the chosen
                // record and load its patient.
                AlertApplyInspectionSheetForm alert = new AlertApplyInspectionSheetForm(recordList);
                alert.GoOnExaminationLister = new AlertApplyInspectionSheetForm.GoOnExaminationListerHandler(GoOnExaminationLister);
                alert.ReadyAddInspectionSheetLister = new AlertApplyInspectionSheetForm.ReadyAddInspectionSheetListerHandler(ReadyAddInspectionSheetLister);
                alert.ShowDialog();
            }
        }

        /// <summary>
        /// 继续检查
        /// </summary>
        /// <param name="patient"></param>
        /// <param name="testItemCode"></param>
        /// <param name="record"></param>
        void GoOnExaminationLister(PatientAPIModel patient, int testItemCode, ViewPftestApplyRecord record)
        {
            // Caching the record makes btn_start_Click follow the apply-record paths chosen by its
            // State.
            DataCacheManager.GetInstance().SetApiApplyRecordCache(record);
            this.Patient = patient;
        }

        /// <summary>
        /// 准备建立检查单
        /// </summary>
        /// <param name="record"></param>
        /// <param name="patient"></param>
        void ReadyAddInspectionSheetLister(ViewPftestApplyRecord record, PatientAPIModel patient)
        {
            DataCacheManager.GetInstance().SetApiApplyRecordCache(record);
            this.Patient = patient;
        }

        /// <summary>
        /// 请求接口报告信息成功
        /// </summary>
        private void AddPatientRecordSuccess(object response, Dictionary<string, object> parames)
        {
            // The dialog close and the result both queue to the control's thread.
            this.BeginInvoke(new Action(() =>
            {
                this.LoadingForm.Close();
            }));
            mSycContext.Post(AddPatientRecordSuccess, response);
        }

        /// <summary>
        /// 请求接口报告信息成功(UI处理)
        /// 
        /// state 返回的结果
        /// </summary>
        /// <param name="state"></param>
        private void AddPatientRecordSuccess(object state)
        {
            // The stored patient is read back from DetectionClient, and its Id becomes the
            // record's local patient id below.
            PatientAPIModel patient = DetectionClient.GetInstance().GetPatientAPIModel();
            this.Patient = patient;

            ViewPftestApplyRecord record = DataCacheManager.GetInstance().GetApiApplyRecord();
            // A patient from obneza comes without an apply record.
            if (record == null)
            {
                return;
            }
            // Marking the record State 1 makes the next start click create a sheet from it instead
            // of registering the patient again.
            record.State = 1;
            record.LocalPatientId = patient.Id;
            DataCacheManager.GetInstance().SetApiApplyRecordCache(record);
        }

        /// <summary>
        /// Obneza answers the number with the hospital's patient (GetPatientInfo). The first one is
        /// used: the local patient it matched (State 1), or a new local patient made from it.
        /// </summary>
        private void UseObnezaPatient()
        {
            // Only the first result is used, and an empty or null list gives the no-results alert.
            List<BasicModule.Client.Third.Model.ObnezaPatientData> patients = DetectionClient.GetInstance().GetObnezaPatientDataInfos();
            if (patients == null || patients.Count == 0)
            {
                AddErrorForm("暂无搜索结果，请重新搜索！");
                return;
            }
            var data = patients[0];
            // Clearing any cached apply record makes the start click take the today-unfinished
            // path.
            DataCacheManager.GetInstance().RemoveApiApplyRecord();
            // SexId 1 maps to Sex "0" and any other value maps to "1". A blank IdCard becomes
            // null, a missing phone or address becomes empty, and the birthday becomes a timestamp
            // string.
            PatientAPIModel patient = new PatientAPIModel
            {
                Id = data.MyPatientId?.ToString(), FirstName = data.Name, IdCard = string.IsNullOrEmpty(data.IdCard) ? null : data.IdCard, Sex = data.SexId == 1 ? "0" : "1",
                Birth = ToolManager.ConvertToTimeStamp(data.Birthday).ToString(), Height = data.Height, Weight = data.Weight,
                Phone = data.Phone ?? "", Address = data.Address ?? "", AddressType = -1,
            };
            if (data.State == 1)
            {
                this.Patient = patient;
                return;
            }
            AddApplyPatient(patient);
        }

        /// <summary>
        /// Stores the hospital's patient as a local one; AddPatientRecordSuccess then uses it.
        /// </summary>
        private void AddApplyPatient(PatientAPIModel patient)
        {
            // Success goes to AddPatientRecordSuccess, and both error and fail go to
            // AddPatientRecordError. Each of these closes the modal loading dialog opened below.
            ResponseLister responseLister = new ResponseLister();
            responseLister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(AddPatientRecordSuccess);
            responseLister.ResponseError = new ResponseLister.ResponseErrorHandler(AddPatientRecordError);
            responseLister.ResponseFail = new ResponseLister.ResponseFailHandler(AddPatientRecordFail);

            DetectionClient.GetInstance().AddPatientRecord(patient, responseLister);
            this.LoadingForm.ShowDialog();
        }

        /// <summary>
        /// 请求接口报告信息失败
        /// </summary>
        /// <param name="parames">请求参数</param>
        private void AddPatientRecordFail(Dictionary<string, object> parames)
        {
            // No error code: the error path closes the loading form and shows the generic failure.
            AddPatientRecordError(null, null, parames);
        }

        /// <summary>
        /// 请求接口报告信息错误
        /// </summary>
        /// <param name="errorCode">错误代码</param>
        /// <param name="errorMg">错误信息</param>
        /// <param name="parames">请求参数</param>
        private void AddPatientRecordError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // The dialog close and the alert both queue to the control's thread. A null code,
            // which the fail path passes, shows the generic failure alert.
            this.BeginInvoke(new Action(() =>
            {
                this.LoadingForm.Close();
            }));
            mSycContext.Post(AddPatientRecordError, errorCode);
        }

        /// <summary>
        /// 请求接口报告信息失败(UI处理)
        /// </summary>
        /// <param name="state"></param>
        private void AddPatientRecordError(object state)
        {
            AlertBaseOKForm alert = new AlertBaseOKForm();
            if (state == null)
            {
                alert.ResponseFail = true;
            }
            else
            {
                alert.ResponseError = state.ToString();
            }
            alert.ShowDialog();
        }

        /// <summary>
        /// 请求接口报告信息错误
        /// </summary>
        /// <param name="errorCode">错误代码</param>
        /// <param name="errorMg">错误信息</param>
        /// <param name="parames">请求参数</param>
        private void SearchPatientRecordError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // Only the error code is posted, and the UI overload shows it as the response error.
            mSycContext.Post(SearchPatientRecordError, errorCode);
        }

        /// <summary>
        /// 请求接口报告信息失败(UI处理)
        /// </summary>
        /// <param name="state"></param>
        private void SearchPatientRecordError(object state)
        {
            this.LoadingForm.Close();
            AlertBaseOKForm alert = new AlertBaseOKForm();
            alert.ResponseError = state.ToString();
            alert.ShowDialog();
        }

        /// <summary>
        /// 请求接口报告信息成功
        /// </summary>
        private void SearchPatientRecordSuccess(object response, Dictionary<string, object> parames)
        {
            // The response itself is not passed. The UI overload reads the results from
            // DetectionClient.
            mSycContext.Post(SearchPatientRecordSuccess, null);
        }

        /// <summary>
        /// 请求接口报告信息成功(UI处理)
        /// 
        /// state 返回的结果
        /// </summary>
        /// <param name="state"></param>
        private void SearchPatientRecordSuccess(object state)
        {
            // One match loads directly and clears any cached apply record. Several open a chooser
            // whose pick does the same through SelectedPatient, and none shows a no-results alert.
            this.LoadingForm.Close();
            List<PatientAPIModel> patientList = DetectionClient.GetInstance().GetSearchResults();
            if (patientList.Count > 0)
            {
                if (patientList.Count == 1)
                {
                    DataCacheManager.GetInstance().RemoveApiApplyRecord();
                    ReloadPatient(patientList[0]);
                }
                else
                {
                    AlertSearchResultForm alert = new AlertSearchResultForm();
                    alert.SelectedPatientCallback = new AlertSearchResultForm.PatientSelectedHandler(SelectedPatient);
                    alert.SearchResults = patientList;
                    alert.ShowDialog();
                }
            }
            else
            {
                AlertBaseOKForm alert = new AlertBaseOKForm();
                alert.NormalNoBtnError = "暂无搜索结果，请重新搜索！";
                alert.Title = ResourceCulture.GetString("mainFormSearchResultTitle");
                alert.ShowDialog();
            }
        }

        /// <summary>
        /// 选择了的病人
        /// 
        /// patient 选择了的病人
        /// </summary>
        /// <param name="patient"></param>
        void SelectedPatient(PatientAPIModel patient)
        {
            // With the cached apply record cleared, the start click checks today's unfinished
            // sheet for this patient.
            DataCacheManager.GetInstance().RemoveApiApplyRecord();
            ReloadPatient(patient);
        }

        #endregion

        private void tb_deviceCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the device box runs the same checks as clicking start, with the focus moved
            // to the button first.
            if (e.KeyChar == '\r')
            {
                this.btn_start.Focus();
                btn_start_Click(null, null);
            }
        }

        private void btn_player_Click(object sender, EventArgs e)
        {
            // Queued for speech by PlayerManager. The constructor hides this button and its horn
            // icon.
            string playMsg = "请按仪器上开始按钮。听到提示音后，捏鼻用力吹气6秒以上";
            PlayerManager.GetInstance().AddPlayQueue(playMsg);
        }

        #region 组件设计器生成的代码

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private DALabel lbl_title;
        private Panel panel1;
        private Panel panel2;
        private DALabel lbl_titleName;
        private DALabel lbl_number;
        private DALabel lbl_name;
        private DALabel daLabel6;
        private DALabel daLabel5;
        private DALabel daLabel4;
        private DALabel daLabel7;
        private DATextBox tb_height;
        private DATextBox tb_weight;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panel3;
        private DALabel daLabel13;
        private Panel panel4;
        private DALabel daLabel14;
        private LinePanel linePanel1;
        private LinePanel linePanel2;
        private LinePanel linePanel3;
        private TableLayoutPanel tpl_device;
        private Panel panel5;
        private Panel panel10;
        private Panel panel9;
        private Panel panel8;
        private Panel panel7;
        private Panel panel6;
        private Panel panel11;
        private OtherSystem.DAButton btn_start;
        private Panel panel12;
        private DALabel daLabel3;
        private DALabel daLabel8;
        private Panel panel13;
        private DALabel daLabel11;
        private DALabel daLabel9;
        private DALabel daLabel10;
        public DATextBox tb_patientCode;
        public DATextBox tb_deviceCode;
        private DALabel lbl_alertPatient;
        private DALabel lbl_alertDevice;
        private PictureBox pictureBox1;
        private AlertButton btn_player;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. tpl_device has seven columns, with 10 px gutters around three equal
        /// percentage columns, and its six tile panels sit at columns 1, 3 and 5 of rows 1 and 3.
        /// InitForm and GetExtremeSpeedDeviceItemControl find the tiles through these cells.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.panel3 = new Panel();
            this.tpl_device = new TableLayoutPanel();
            this.panel10 = new Panel();
            this.panel9 = new Panel();
            this.panel8 = new Panel();
            this.panel7 = new Panel();
            this.panel5 = new Panel();
            this.panel6 = new Panel();
            this.daLabel13 = new DALabel();
            this.panel4 = new Panel();
            this.lbl_alertDevice = new DALabel();
            this.tb_deviceCode = new DATextBox();
            this.daLabel14 = new DALabel();
            this.linePanel2 = new LinePanel();
            this.panel11 = new Panel();
            this.btn_start = new OtherSystem.DAButton();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.panel2 = new Panel();
            this.lbl_alertPatient = new DALabel();
            this.tb_weight = new DATextBox();
            this.tb_height = new DATextBox();
            this.daLabel7 = new DALabel();
            this.daLabel6 = new DALabel();
            this.daLabel5 = new DALabel();
            this.daLabel4 = new DALabel();
            this.lbl_name = new DALabel();
            this.lbl_number = new DALabel();
            this.lbl_title = new DALabel();
            this.panel1 = new Panel();
            this.tb_patientCode = new DATextBox();
            this.lbl_titleName = new DALabel();
            this.linePanel1 = new LinePanel();
            this.linePanel3 = new LinePanel();
            this.panel12 = new Panel();
            this.panel13 = new Panel();
            this.btn_player = new AlertButton();
            this.pictureBox1 = new PictureBox();
            this.daLabel11 = new DALabel();
            this.daLabel9 = new DALabel();
            this.daLabel10 = new DALabel();
            this.daLabel8 = new DALabel();
            this.daLabel3 = new DALabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tpl_device.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel11.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel13.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.linePanel3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel12, 0, 3);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 43.4F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 56.6F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 92F));
            this.tableLayoutPanel1.Size = new Size(286, 670);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.panel3, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.daLabel13, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.panel4, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.linePanel2, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.panel11, 0, 5);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new Point(0, 250);
            this.tableLayoutPanel3.Margin = new Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 6;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 66F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 138F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel3.Size = new Size(286, 326);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tpl_device);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 97);
            this.panel3.Margin = new Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(286, 138);
            this.panel3.TabIndex = 2;
            // 
            // tpl_device
            // 
            this.tpl_device.ColumnCount = 7;
            this.tpl_device.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tpl_device.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tpl_device.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tpl_device.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tpl_device.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tpl_device.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tpl_device.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tpl_device.Controls.Add(this.panel10, 5, 3);
            this.tpl_device.Controls.Add(this.panel9, 3, 3);
            this.tpl_device.Controls.Add(this.panel8, 1, 3);
            this.tpl_device.Controls.Add(this.panel7, 5, 1);
            this.tpl_device.Controls.Add(this.panel5, 1, 1);
            this.tpl_device.Controls.Add(this.panel6, 3, 1);
            this.tpl_device.Dock = DockStyle.Fill;
            this.tpl_device.Location = new Point(0, 0);
            this.tpl_device.Margin = new Padding(0);
            this.tpl_device.Name = "tpl_device";
            this.tpl_device.RowCount = 4;
            this.tpl_device.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tpl_device.RowStyles.Add(new RowStyle(SizeType.Absolute, 54F));
            this.tpl_device.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tpl_device.RowStyles.Add(new RowStyle(SizeType.Absolute, 54F));
            this.tpl_device.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tpl_device.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tpl_device.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tpl_device.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tpl_device.Size = new Size(286, 138);
            this.tpl_device.TabIndex = 0;
            // 
            // panel10
            // 
            this.panel10.Dock = DockStyle.Fill;
            this.panel10.Location = new Point(194, 84);
            this.panel10.Margin = new Padding(0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new Size(82, 54);
            this.panel10.TabIndex = 10;
            // 
            // panel9
            // 
            this.panel9.Dock = DockStyle.Fill;
            this.panel9.Location = new Point(102, 84);
            this.panel9.Margin = new Padding(0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new Size(82, 54);
            this.panel9.TabIndex = 9;
            // 
            // panel8
            // 
            this.panel8.Dock = DockStyle.Fill;
            this.panel8.Location = new Point(10, 84);
            this.panel8.Margin = new Padding(0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new Size(82, 54);
            this.panel8.TabIndex = 8;
            // 
            // panel7
            // 
            this.panel7.Dock = DockStyle.Fill;
            this.panel7.Location = new Point(194, 20);
            this.panel7.Margin = new Padding(0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new Size(82, 54);
            this.panel7.TabIndex = 7;
            // 
            // panel5
            // 
            this.panel5.Dock = DockStyle.Fill;
            this.panel5.Location = new Point(10, 20);
            this.panel5.Margin = new Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(82, 54);
            this.panel5.TabIndex = 5;
            // 
            // panel6
            // 
            this.panel6.Dock = DockStyle.Fill;
            this.panel6.Location = new Point(102, 20);
            this.panel6.Margin = new Padding(0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new Size(82, 54);
            this.panel6.TabIndex = 6;
            // 
            // daLabel13
            // 
            this.daLabel13.BackColor = Color.FromArgb(224, 224, 224);
            this.daLabel13.Dock = DockStyle.Fill;
            this.daLabel13.Font = ResourceCulture.GetFont(10.5F);
            this.daLabel13.Location = new Point(0, 0);
            this.daLabel13.Margin = new Padding(0);
            this.daLabel13.Name = "daLabel13";
            this.daLabel13.Size = new Size(286, 30);
            this.daLabel13.TabIndex = 0;
            this.daLabel13.Text = "检测仪器";
            this.daLabel13.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lbl_alertDevice);
            this.panel4.Controls.Add(this.tb_deviceCode);
            this.panel4.Controls.Add(this.daLabel14);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(0, 30);
            this.panel4.Margin = new Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(286, 66);
            this.panel4.TabIndex = 1;
            // 
            // lbl_alertDevice
            // 
            this.lbl_alertDevice.AutoSize = true;
            this.lbl_alertDevice.Font = ResourceCulture.GetFont(9F);
            this.lbl_alertDevice.Location = new Point(12, 48);
            this.lbl_alertDevice.Name = "lbl_alertDevice";
            this.lbl_alertDevice.Size = new Size(59, 12);
            this.lbl_alertDevice.TabIndex = 7;
            this.lbl_alertDevice.Text = "daLabel15";
            this.lbl_alertDevice.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_alertDevice.Visible = false;
            // 
            // tb_deviceCode
            // 
            this.tb_deviceCode.Font = ResourceCulture.GetFont(12F);
            this.tb_deviceCode.Location = new Point(86, 22);
            this.tb_deviceCode.MaxLength = 20;
            this.tb_deviceCode.Multiline = true;
            this.tb_deviceCode.Name = "tb_deviceCode";
            this.tb_deviceCode.Placeholder = null;
            this.tb_deviceCode.SecureTextEntry = false;
            this.tb_deviceCode.Size = new Size(185, 21);
            this.tb_deviceCode.TabIndex = 4;
            this.tb_deviceCode.KeyPress += new KeyPressEventHandler(this.tb_deviceCode_KeyPress);
            // 
            // daLabel14
            // 
            this.daLabel14.AutoSize = true;
            this.daLabel14.Font = ResourceCulture.GetFont(10.5F);
            this.daLabel14.Location = new Point(11, 27);
            this.daLabel14.Name = "daLabel14";
            this.daLabel14.Size = new Size(70, 14);
            this.daLabel14.TabIndex = 0;
            this.daLabel14.Text = "仪器编号:";
            this.daLabel14.TextAlign = ContentAlignment.MiddleRight;
            // 
            // linePanel2
            // 
            this.linePanel2.BackColor = Color.FromArgb(199, 199, 204);
            this.linePanel2.Dock = DockStyle.Fill;
            this.linePanel2.Location = new Point(0, 96);
            this.linePanel2.Margin = new Padding(0);
            this.linePanel2.Name = "linePanel2";
            this.linePanel2.Size = new Size(286, 1);
            this.linePanel2.TabIndex = 3;
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.btn_start);
            this.panel11.Dock = DockStyle.Fill;
            this.panel11.Location = new Point(0, 266);
            this.panel11.Margin = new Padding(0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new Size(286, 60);
            this.panel11.TabIndex = 4;
            // 
            // btn_start
            // 
            this.btn_start.BackColor = Color.FromArgb(0, 141, 255);
            this.btn_start.FlatAppearance.BorderSize = 0;
            this.btn_start.FlatStyle = FlatStyle.Flat;
            this.btn_start.Font = ResourceCulture.GetFont(12F);
            this.btn_start.ForeColor = Color.White;
            this.btn_start.Location = new Point(10, 10);
            this.btn_start.Name = "btn_start";
            this.btn_start.Size = new Size(266, 40);
            this.btn_start.TabIndex = 11;
            this.btn_start.Text = "开始检测";
            this.btn_start.UseVisualStyleBackColor = false;
            this.btn_start.Click += new EventHandler(this.btn_start_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.lbl_title, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.linePanel1, 0, 2);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Margin = new Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 66F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 122F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(286, 250);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lbl_alertPatient);
            this.panel2.Controls.Add(this.tb_weight);
            this.panel2.Controls.Add(this.tb_height);
            this.panel2.Controls.Add(this.daLabel7);
            this.panel2.Controls.Add(this.daLabel6);
            this.panel2.Controls.Add(this.daLabel5);
            this.panel2.Controls.Add(this.daLabel4);
            this.panel2.Controls.Add(this.lbl_name);
            this.panel2.Controls.Add(this.lbl_number);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 97);
            this.panel2.Margin = new Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(286, 122);
            this.panel2.TabIndex = 2;
            // 
            // lbl_alertPatient
            // 
            this.lbl_alertPatient.AutoSize = true;
            this.lbl_alertPatient.Font = ResourceCulture.GetFont(9F);
            this.lbl_alertPatient.Location = new Point(19, 104);
            this.lbl_alertPatient.Name = "lbl_alertPatient";
            this.lbl_alertPatient.Size = new Size(59, 12);
            this.lbl_alertPatient.TabIndex = 6;
            this.lbl_alertPatient.Text = "daLabel12";
            this.lbl_alertPatient.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_alertPatient.Visible = false;
            // 
            // tb_weight
            // 
            this.tb_weight.Font = ResourceCulture.GetFont(12F);
            this.tb_weight.Location = new Point(201, 78);
            this.tb_weight.MaxLength = 5;
            this.tb_weight.Multiline = true;
            this.tb_weight.Name = "tb_weight";
            this.tb_weight.Placeholder = null;
            this.tb_weight.SecureTextEntry = false;
            this.tb_weight.Size = new Size(50, 21);
            this.tb_weight.TabIndex = 3;
            // 
            // tb_height
            // 
            this.tb_height.Font = ResourceCulture.GetFont(12F);
            this.tb_height.Location = new Point(67, 78);
            this.tb_height.MaxLength = 5;
            this.tb_height.Multiline = true;
            this.tb_height.Name = "tb_height";
            this.tb_height.Placeholder = null;
            this.tb_height.SecureTextEntry = false;
            this.tb_height.Size = new Size(50, 21);
            this.tb_height.TabIndex = 2;
            // 
            // daLabel7
            // 
            this.daLabel7.AutoSize = true;
            this.daLabel7.Font = ResourceCulture.GetFont(10.5F);
            this.daLabel7.Location = new Point(255, 83);
            this.daLabel7.Name = "daLabel7";
            this.daLabel7.Size = new Size(21, 14);
            this.daLabel7.TabIndex = 5;
            this.daLabel7.Text = "kg";
            this.daLabel7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // daLabel6
            // 
            this.daLabel6.AutoSize = true;
            this.daLabel6.Font = ResourceCulture.GetFont(10.5F);
            this.daLabel6.Location = new Point(155, 83);
            this.daLabel6.Name = "daLabel6";
            this.daLabel6.Size = new Size(49, 14);
            this.daLabel6.TabIndex = 4;
            this.daLabel6.Text = "体重：";
            this.daLabel6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // daLabel5
            // 
            this.daLabel5.AutoSize = true;
            this.daLabel5.Font = ResourceCulture.GetFont(10.5F);
            this.daLabel5.Location = new Point(120, 83);
            this.daLabel5.Name = "daLabel5";
            this.daLabel5.Size = new Size(21, 14);
            this.daLabel5.TabIndex = 3;
            this.daLabel5.Text = "cm";
            this.daLabel5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // daLabel4
            // 
            this.daLabel4.AutoSize = true;
            this.daLabel4.Font = ResourceCulture.GetFont(10.5F);
            this.daLabel4.Location = new Point(20, 83);
            this.daLabel4.Name = "daLabel4";
            this.daLabel4.Size = new Size(49, 14);
            this.daLabel4.TabIndex = 2;
            this.daLabel4.Text = "身高：";
            this.daLabel4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_name
            // 
            this.lbl_name.AutoSize = true;
            this.lbl_name.Font = ResourceCulture.GetFont(10.5F);
            this.lbl_name.Location = new Point(20, 52);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Size = new Size(49, 14);
            this.lbl_name.TabIndex = 1;
            this.lbl_name.Text = "姓名：";
            this.lbl_name.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_number
            // 
            this.lbl_number.AutoSize = true;
            this.lbl_number.Font = ResourceCulture.GetFont(10.5F);
            this.lbl_number.Location = new Point(20, 20);
            this.lbl_number.Name = "lbl_number";
            this.lbl_number.Size = new Size(49, 14);
            this.lbl_number.TabIndex = 0;
            this.lbl_number.Text = "编号：";
            this.lbl_number.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_title
            // 
            this.lbl_title.BackColor = Color.FromArgb(224, 224, 224);
            this.lbl_title.Dock = DockStyle.Fill;
            this.lbl_title.Font = ResourceCulture.GetFont(10.5F);
            this.lbl_title.Location = new Point(0, 0);
            this.lbl_title.Margin = new Padding(0);
            this.lbl_title.Name = "lbl_title";
            this.lbl_title.Size = new Size(286, 30);
            this.lbl_title.TabIndex = 0;
            this.lbl_title.Text = "患者信息";
            this.lbl_title.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tb_patientCode);
            this.panel1.Controls.Add(this.lbl_titleName);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 30);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(286, 66);
            this.panel1.TabIndex = 1;
            // 
            // tb_patientCode
            // 
            this.tb_patientCode.Font = ResourceCulture.GetFont(12F);
            this.tb_patientCode.Location = new Point(86, 22);
            this.tb_patientCode.MaxLength = 20;
            this.tb_patientCode.Multiline = true;
            this.tb_patientCode.Name = "tb_patientCode";
            this.tb_patientCode.Placeholder = null;
            this.tb_patientCode.SecureTextEntry = false;
            this.tb_patientCode.Size = new Size(185, 21);
            this.tb_patientCode.TabIndex = 1;
            this.tb_patientCode.KeyPress += new KeyPressEventHandler(this.tb_patientCode_KeyPress);
            // 
            // lbl_titleName
            // 
            this.lbl_titleName.AutoSize = true;
            this.lbl_titleName.Font = ResourceCulture.GetFont(10.5F);
            this.lbl_titleName.Location = new Point(10, 25);
            this.lbl_titleName.Name = "lbl_titleName";
            this.lbl_titleName.Size = new Size(70, 14);
            this.lbl_titleName.TabIndex = 0;
            this.lbl_titleName.Text = "患者条码:";
            this.lbl_titleName.TextAlign = ContentAlignment.MiddleRight;
            // 
            // linePanel1
            // 
            this.linePanel1.BackColor = Color.FromArgb(199, 199, 204);
            this.linePanel1.Dock = DockStyle.Fill;
            this.linePanel1.Location = new Point(0, 96);
            this.linePanel1.Margin = new Padding(0);
            this.linePanel1.Name = "linePanel1";
            this.linePanel1.Size = new Size(286, 1);
            this.linePanel1.TabIndex = 3;
            // 
            // linePanel3
            // 
            this.linePanel3.BackColor = Color.FromArgb(199, 199, 204);
            this.linePanel3.Dock = DockStyle.Fill;
            this.linePanel3.Location = new Point(0, 576);
            this.linePanel3.Margin = new Padding(0);
            this.linePanel3.Name = "linePanel3";
            this.linePanel3.Size = new Size(286, 1);
            this.linePanel3.TabIndex = 2;
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.panel13);
            this.panel12.Controls.Add(this.daLabel8);
            this.panel12.Controls.Add(this.daLabel3);
            this.panel12.Dock = DockStyle.Fill;
            this.panel12.Location = new Point(0, 577);
            this.panel12.Margin = new Padding(0);
            this.panel12.Name = "panel12";
            this.panel12.Size = new Size(286, 93);
            this.panel12.TabIndex = 3;
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.btn_player);
            this.panel13.Controls.Add(this.pictureBox1);
            this.panel13.Controls.Add(this.daLabel11);
            this.panel13.Controls.Add(this.daLabel9);
            this.panel13.Controls.Add(this.daLabel10);
            this.panel13.Dock = DockStyle.Fill;
            this.panel13.Location = new Point(0, 0);
            this.panel13.Margin = new Padding(0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new Size(286, 93);
            this.panel13.TabIndex = 4;
            // 
            // btn_player
            // 
            this.btn_player.AutoSize = true;
            this.btn_player.BackColor = SystemColors.Control;
            this.btn_player.FlatAppearance.BorderSize = 0;
            this.btn_player.FlatStyle = FlatStyle.Flat;
            this.btn_player.Font = ResourceCulture.GetFont(10.5F);
            this.btn_player.ForeColor = Color.FromArgb(0, 141, 255);
            this.btn_player.Location = new Point(203, 17);
            this.btn_player.Name = "btn_player";
            this.btn_player.Size = new Size(73, 24);
            this.btn_player.TabIndex = 4;
            this.btn_player.Text = "语音提醒";
            this.btn_player.TextAlign = ContentAlignment.MiddleRight;
            this.btn_player.UseVisualStyleBackColor = false;
            this.btn_player.Click += new EventHandler(this.btn_player_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::DetectionSystem.Properties.Resources.horn;
            this.pictureBox1.Location = new Point(181, 20);
            this.pictureBox1.Margin = new Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(19, 16);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // daLabel11
            // 
            this.daLabel11.AutoSize = true;
            this.daLabel11.Font = ResourceCulture.GetFont(10.5F);
            this.daLabel11.Location = new Point(178, 47);
            this.daLabel11.Name = "daLabel11";
            this.daLabel11.Size = new Size(91, 14);
            this.daLabel11.TabIndex = 2;
            this.daLabel11.Text = "扫描仪器：F3";
            this.daLabel11.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // daLabel9
            // 
            this.daLabel9.AutoSize = true;
            this.daLabel9.Font = ResourceCulture.GetFont(10.5F);
            this.daLabel9.Location = new Point(20, 47);
            this.daLabel9.Name = "daLabel9";
            this.daLabel9.Size = new Size(91, 14);
            this.daLabel9.TabIndex = 1;
            this.daLabel9.Text = "扫描患者：F2";
            this.daLabel9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // daLabel10
            // 
            this.daLabel10.AutoSize = true;
            this.daLabel10.Font = ResourceCulture.GetFont(10.5F);
            this.daLabel10.Location = new Point(20, 20);
            this.daLabel10.Name = "daLabel10";
            this.daLabel10.Size = new Size(77, 14);
            this.daLabel10.TabIndex = 0;
            this.daLabel10.Text = "快捷操作：";
            this.daLabel10.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // daLabel8
            // 
            this.daLabel8.AutoSize = true;
            this.daLabel8.Font = ResourceCulture.GetFont(10.5F);
            this.daLabel8.Location = new Point(20, 47);
            this.daLabel8.Name = "daLabel8";
            this.daLabel8.Size = new Size(77, 14);
            this.daLabel8.TabIndex = 1;
            this.daLabel8.Text = "快捷操作：";
            this.daLabel8.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // daLabel3
            // 
            this.daLabel3.AutoSize = true;
            this.daLabel3.Font = ResourceCulture.GetFont(10.5F);
            this.daLabel3.Location = new Point(20, 20);
            this.daLabel3.Name = "daLabel3";
            this.daLabel3.Size = new Size(77, 14);
            this.daLabel3.TabIndex = 0;
            this.daLabel3.Text = "快捷操作：";
            this.daLabel3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ExtremeSpeedHomeItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ExtremeSpeedHomeItemControl";
            this.Size = new Size(286, 670);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tpl_device.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
