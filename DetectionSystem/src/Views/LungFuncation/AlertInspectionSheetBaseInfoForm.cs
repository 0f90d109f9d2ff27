/*
 * Collects and checks the basic details of an inspection sheet (height, weight, SpO2, ID type and
 * number, histories, applying department and doctor) and hands them to the caller through one of
 * two delegates. The constructor fills the controls from a SheetBasicInfoAPIModel and from locally
 * stored defaults; _state chooses between the add and edit callbacks, and _canChange chooses
 * between an editable and a view-only form. Save validates the input and copies it into the model.
 * When the model has no ApplySheetNumber it calls back at once. Otherwise it asks DetectionClient
 * whether the sheet exists and shows a modal loading form. The network callbacks are posted to the
 * captured UI SynchronizationContext, and there they close the loading form and either show an
 * error or call back.
 */
using BasicModule;
using static BasicModule.Investigation.Model.InspectionSheetAPIModel;
using DetectionSystem.Views.Home;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DetectionSystem.Control;
using DetectionSystem.Views.Control;
using DetectionSystem.Views.Vendor.Forms;

namespace DetectionSystem.Views.LungFuncation
{
    public partial class AlertInspectionSheetBaseInfoForm : AlertBaseForm
    {
        /// <summary>
        /// Called by CallbackSheetBaseInfo when _state is 0. It receives the parsed height and
        /// weight, the filled model, the Tag codes of the checked test boxes, and the Source and
        /// ThirdPatientId fields exactly as the caller set them.
        /// </summary>
        public delegate void AddInspectionSheetBaseInfoHandler(double height, double weidth, SheetBasicInfoAPIModel model,List<int> typeList, int? source, string thirdPaientId);
        public AddInspectionSheetBaseInfoHandler AddInspectionSheetBaseInfo;

        /// <summary>
        /// Called instead of the add delegate when _state is not 0. It receives no type list
        /// because the test boxes are disabled in edit mode.
        /// </summary>
        public delegate void EditInspectionSheetBaseInfoHandler(double height, double weidth,SheetBasicInfoAPIModel model);
        public EditInspectionSheetBaseInfoHandler EditInspectionSheetBaseInfo;

        /// <summary>
        /// Captured in the constructor, so the form must be built on the UI thread. The network
        /// handlers post through it so that dialogs and controls are only touched on that thread.
        /// </summary>
        private SynchronizationContext mSycContext;
        /// <summary>
        /// Holds the constructor's baseInfo, or a new model made on save. Save overwrites its
        /// fields from the text boxes and passes this same instance to the delegate.
        /// </summary>
        private SheetBasicInfoAPIModel _sheetBasicInfo;
        /// <summary>
        /// Only 0 selects add behaviour; every other value takes the edit branches. Only 1 also
        /// replaces a null baseInfo with an empty model.
        /// </summary>
        private int _state;      //0为添加,1为修改
        /// <summary>
        /// Only 2 hides the test content row, and only 1 requires at least one checked test box.
        /// The value is also sent as "type" in the existence query.
        /// </summary>
        private int _sheetType;  //1为肺功能 2为O2试验
        /// <summary>
        /// When false the text boxes and the ID type combo are disabled, and Save only closes the
        /// form.
        /// </summary>
        private bool _canChange;
        List<int> _typeList;
        /// <summary>
        /// Write-only property that can only check boxes and never unchecks them, so it adds to
        /// whatever state the constructor set. Codes 1, 3 and 4 match the Tag values of the FVC,
        /// MVV and VC boxes; any other code is ignored, and null changes nothing.
        /// </summary>
        public List<int> TypeList {
            set
            {
                _typeList = value;
                if (_typeList != null)
                {
                    foreach (int type in _typeList)
                    {
                        switch (type)
                        {
                            case 1:     //FVC
                                cb_fvc.Checked = true;
                                break;
                            case 3:     //MVV
                                cb_mvv.Checked = true;
                                break;
                            case 4:     //VC
                                cb_vc.Checked = true;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When this is non-null and not 0x4e20, the Load handler overrides the test boxes from it
        /// and locks them.
        /// </summary>
        public int? InspectionItemCode;
        /// <summary>
        /// Passed unchanged to AddInspectionSheetBaseInfo, together with ThirdPatientId.
        /// </summary>
        public int? Source;

        public string ThirdPatientId;

        private DetectionSystem.Views.Vendor.Forms.LoadingForm loadingForm;
        /// <summary>
        /// Creates the loading dialog lazily and replaces it if it has been disposed, so every save
        /// can show a usable dialog. Timer is reset to false on every access.
        /// </summary>
        private DetectionSystem.Views.Vendor.Forms.LoadingForm LoadingForm
        {
            get
            {
                if (loadingForm == null)
                {
                    loadingForm = new DetectionSystem.Views.Vendor.Forms.LoadingForm();
                }
                if (loadingForm.IsDisposed)
                {
                    loadingForm = new DetectionSystem.Views.Vendor.Forms.LoadingForm();
                }
                loadingForm.Timer = false;
                return loadingForm;
            }
        }

        /// <summary>
        /// InitializeComponent must run before InitForm because InitForm sets texts, fonts and
        /// positions on the controls it creates. A height or weight of "0" is shown as an empty
        /// box, and baseInfo may be null in add mode.
        /// </summary>
        public AlertInspectionSheetBaseInfoForm(string name, int age, string height, string weidth, int sheetType, SheetBasicInfoAPIModel baseInfo, bool canChange,int state)
        {
            InitializeComponent();
            InitForm();
            _state = state;
            _sheetType = sheetType;
            this._canChange = canChange;
            btn_defult.BackColor = textTitleLabel.BackColor = pl_content.BackColor = CommonColor.AdjuvantColorWithLightBlue;
            lbl_alert_unchange.ForeColor = CommonColor.TextColorWithBreathDarkGray;
            if (canChange)
            {
                Title = ResourceCulture.GetString("pulmonaryScreeningFormWriteSheetInfoTitle");
                saveButton.Text = ResourceCulture.GetString("editPatientFormSaveTitle");
            }
            else
            {
                Title = ResourceCulture.GetString("pulmonaryScreeningFormBaseInfoTitle");
                saveButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
            }
            // In add mode the test boxes start from the defaults that btn_defult_Click saved with
            // LocalFileManagerTool.
            if (_state == 0)//添加
            {
                SheetItems sheets = LocalFileManagerTool.ReadSheetItems();
                cb_fvc.Checked = sheets.Fvc;
                cb_mvv.Checked = sheets.Mvv;
                cb_vc.Checked = sheets.Vc;
            }
            else  //修改状态下不可更改检查内容项
            {
                cb_fvc.Enabled = cb_mvv.Enabled = cb_vc.Enabled = false;
                lbl_alert.Visible = false;
                btn_defult.Visible = pb_icon.Visible = this.lbl_alert_unchange.Visible = false;
            }

            // Sheet type 2 has no test content choice, so the whole row is hidden.
            if (sheetType == 2)      //O2试验
            {
                textTitleLabel.Visible = pl_content.Visible = false;
            }
            mSycContext = SynchronizationContext.Current;
            // The combo is filled with the names of _uiTypes in array order, so combo index i is
            // _uiTypes[i]; GetUidTypeIndex depends on that.
            List<string> numberTypes = new List<string>();
            foreach (UidType uidType in _uiTypes)
            {
                numberTypes.Add(uidType.Name);
            }

            // Each name is measured so the drop-down fits the widest one plus 50 px. For example,
            // a widest width of 80.4 gives (int)80.4 + 50 = 130.
            List<double> widthArray = new List<double>();
            for (int i = 0; i < numberTypes.Count; i++)
            {
                DevComponents.Editors.ComboItem item = new DevComponents.Editors.ComboItem(numberTypes[i]);
                rb_idtype.Items.Add(item);
                Font tfont = new Font(numberTypes[i], rb_idtype.Font.Size);
                Graphics g = this.CreateGraphics();
                SizeF size = g.MeasureString(numberTypes[i], tfont);
                widthArray.Add(size.Width);
                rb_idtype.AutoCompleteCustomSource.Add(numberTypes[i]);
            }
            // The guard keeps Max() from being called on an empty list.
            if (rb_idtype.Items.Count > 0)
            {
                rb_idtype.DropDownWidth = (int)widthArray.Max()+50;
                rb_idtype.DropDownHeight = 100;
            }
            // Setting SelectedIndex raises SelectedIndexChanged, which already writes the selected
            // name to local storage during construction.
            this.rb_idtype.SelectedIndex = this.GetUidTypeIndex(baseInfo);

            // Centres the Save button in the bottom panel. With a 925x58 panel and a 120x30 button
            // this gives (402, 14).
            saveButton.Location = new Point((int)((this.panel1.Width - saveButton.Width) * 0.5), (int)((this.panel1.Height - saveButton.Height) * 0.5));

            heightTextBox.LostFocus += heightTextBox_LostFocus;
            weidthTextBox.LostFocus += weidthTextBox_LostFocus;
            this.lbl_alertsp02.Visible = false;
            this.lbl_name.Text = name;
            heightTextBox.Text = height == "0" ? "" : height;
            weidthTextBox.Text = weidth == "0" ? "" : weidth;

            this.tb_id.Text = "";
            // In edit mode a missing model becomes an empty one so the fields below are filled. In
            // add mode a null baseInfo leaves _sheetBasicInfo null until save creates it.
            if (_state == 1 && baseInfo == null)
            {
                baseInfo = new SheetBasicInfoAPIModel();
            }
            if (baseInfo != null)
            {
                _sheetBasicInfo = baseInfo;
                tb_id.Text = baseInfo.HospitalNumber;
                tb_spo2.Text = baseInfo.Spo2;
                tb_smoking.Text = baseInfo.SmokingHistory;
                tb_medication.Text = baseInfo.MedicationHistory;
                tb_reason.Text = baseInfo.ApplyReason;
                tb_doctor.Text = baseInfo.ApplyDoctor;
                tb_department.Text = baseInfo.ApplyDepartment;
            }
            // View-only mode locks the ID type and every text box in the layout, including those
            // inside panels.
            if (!canChange)
            {
                this.rb_idtype.Enabled = false;
                SetAllTextBoxReadOnly();
            }
            tb_id.Placeholder = ResourceCulture.GetString("pulmonaryScreeningFormAlert8Title");
        }
        /// <summary>
        /// Localizes texts and fonts, then positions the department and doctor pair inside panel2
        /// by measured text width. Each text box starts 5 px after its label text, and the doctor
        /// label starts 20 px after the department box. For example, label X 3 and text width 72
        /// give a box at 80; that box is 191 wide, so the doctor label goes at 291.
        /// </summary>
        private void InitForm()
        {
            lbl_alert_unchange.TextAlign = ContentAlignment.MiddleLeft;
            nameTitleLbl.Text = ResourceCulture.GetString("mainFormNameTitle") + ":";                                     //姓名
            textTitleLabel.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestContentTitle") + ":";             //检测内容
            lbl_alert_unchange.Text = ResourceCulture.GetString("pulmonaryScreeningFormAlert6Title");
            btn_defult.Text = ResourceCulture.GetString("pulmonaryScreeningFormSetDefultTitle");                         //设为默认
            lbl_alert.Text = ResourceCulture.GetString("pulmonaryScreeningFormLessoneTitle");                            //请至少勾选一项检测内容
            heightTitleLbl.Text = ResourceCulture.GetString("editPatientHeightFormTitle") + "(cm):";                     //身高(cm)
            weidthTitleLbl.Text = ResourceCulture.GetString("editPatientWeightFormTitle") + "(kg):";                     //体重(kg)
            smokingTitleLbl.Text = ResourceCulture.GetString("pulmonaryScreeningFormSmokingTitle") + ":";                //吸烟史
            postionTitleLbl.Text = ResourceCulture.GetString("pulmonaryScreeningFormMediHistoryTitle") + ":";            //近期支气管舒张剂用药史
            applyTitleLbl.Text = ResourceCulture.GetString("pulmonaryScreeningFormApplyTitle") + ":";                    //申请原因
            applydeptTitleLbl.Text = ResourceCulture.GetString("pulmonaryScreeningFormApplyDeptTitle") + ":";            //申请科室
            applydocTitleLabel.Text = ResourceCulture.GetString("pulmonaryScreeningFormApplyDoctorTitle") + ":";         //申请医师

            alertHeightLabel.Text = "*" + ResourceCulture.GetString("editPatientFormHeightEmptyTitle");                  //请填写身高
            alertWeidthLabel.Text = "*" + ResourceCulture.GetString("editPatientFormWeightEmptyTitle");                  //请填写体重
            lbl_alertsp02.Text = "*" + ResourceCulture.GetString("pulmonaryScreeningFormAlert7Title");                   //请输入0-100的数据

            // This replaces the text set at the top of the method, so the name label ends up
            // without the trailing colon.
            nameTitleLbl.Text = ResourceCulture.GetString("mainFormNameTitle");

            nameTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            textTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            lbl_alert_unchange.Font = ResourceCulture.GetFont(10.5f);
            btn_defult.Font = ResourceCulture.GetFont(10.5f);
            lbl_alert.Font = ResourceCulture.GetFont(9);
            heightTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            weidthTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            smokingTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            postionTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            applyTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            applydeptTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            applydocTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            alertHeightLabel.Font = ResourceCulture.GetFont(9);
            alertWeidthLabel.Font = ResourceCulture.GetFont(9);
            lbl_alertsp02.Font = ResourceCulture.GetFont(9);
            nameTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            this.cb_fvc.Font = ResourceCulture.GetFont(10.5f);
            this.cb_vc.Font = ResourceCulture.GetFont(10.5f);
            this.cb_mvv.Font = ResourceCulture.GetFont(10.5f);
            this.daLabel6.Font = ResourceCulture.GetFont(10.5f);

            
            float strWidth = FormManager.GetInstance().GetStringWidth(
                this.applydeptTitleLbl.Text,
                this.CreateGraphics(), this.applydeptTitleLbl.Font,
                int.MaxValue);
           this.tb_department.Location = new Point((int)(strWidth + this.applydeptTitleLbl.Location.X + 5), 0);
           this.applydocTitleLabel.Location = new Point(this.tb_department.Location.X + this.tb_department.Width + 20, 0);
           strWidth = FormManager.GetInstance().GetStringWidth(
                this.applydocTitleLabel.Text,
                this.CreateGraphics(), this.applydocTitleLabel.Font,
                int.MaxValue);
           this.tb_doctor.Location = new Point((int)(strWidth + this.applydocTitleLabel.Location.X + 5), 0);
        }
        /// <summary>
        /// Load runs when the form is shown, after the caller has set TypeList and
        /// InspectionItemCode, so a usable code here wins over both the local defaults and
        /// TypeList. Enum.Parse turns the numeric string into an InspectionItemEnum value, and
        /// HasFlag then tests the FVC, MVV and VC bits separately.
        /// </summary>
        void AlertInspectionSheetBaseInfoForm_Load(object sender, EventArgs e)
        {
            if (this.InspectionItemCode != null)
            {
                int inspectionItemCode = this.InspectionItemCode.Value;
                if (inspectionItemCode != 0x4e20)
                {
                    InspectionItemEnum names = (InspectionItemEnum)Enum.Parse(typeof(InspectionItemEnum),inspectionItemCode .ToString());
                    cb_fvc.Checked = ((InspectionItemEnum) names).HasFlag(InspectionItemEnum.FVC);
                    cb_mvv.Checked = ((InspectionItemEnum)names).HasFlag(InspectionItemEnum.MVV);
                    cb_vc.Checked = ((InspectionItemEnum)names).HasFlag(InspectionItemEnum.VC);
                    cb_fvc.Enabled = cb_mvv.Enabled = cb_vc.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Pairs a numeric ID type code with its localized display name.
        /// </summary>
        internal class UidType
        {
            internal UidType(int id, string name)
            {
                Id = id;
                Name = name;
            }
            internal int Id { get; set; }
            internal string Name { get; set; }
        }
        /// <summary>
        /// The array order fixes the combo indexes, and entry 0 is the fallback index. The names
        /// are resolved when the field initializer runs, before the constructor body fills the
        /// combo.
        /// </summary>
        readonly UidType[] _uiTypes = new[]
        {
            new UidType(2,ResourceCulture.GetString("workLedgerFormNumberType2Title")),
            new UidType(1,ResourceCulture.GetString("workLedgerFormNumberType1Title")),
            new UidType(3,ResourceCulture.GetString("workLedgerFormNumberType3Title")),
            new UidType(4,ResourceCulture.GetString("workLedgerFormNumberType4Title")),
            new UidType(5,ResourceCulture.GetString("workLedgerFormNumberType5Title")),
            new UidType(255,ResourceCulture.GetString("workLedgerFormNumberType6Title"))
        };

        /// <summary>
        /// Chooses the starting combo index in one of three ways. A null baseInfo uses the name
        /// last saved locally. A non-zero HospitalNumberType is matched by Id; for example, 255
        /// gives index 5, and no match stays at 0. Otherwise the NumberType text is matched by
        /// name. An unmatched name falls back to 0.
        /// </summary>
        int GetUidTypeIndex(SheetBasicInfoAPIModel baseInfo)
        {
            List<string> numberTypes = new List<string>();
            foreach (UidType uidType in _uiTypes)
            {
                numberTypes.Add(uidType.Name);
            }

            int index = 0;
            if (baseInfo == null)
            {
                string number = LocalFileManagerTool.ReadNumberType();
                index = numberTypes.ToList().IndexOf(number);
                if (index < 0)           //没找到默认为病历号
                {
                    index = 0;
                }
            }
            else if (baseInfo.HospitalNumberType != 0)
            {
                for (int i = 0; i < _uiTypes.Count(); i++)
                {
                    UidType uidType = _uiTypes[i];
                    if (uidType.Id == baseInfo.HospitalNumberType)
                    {
                        index = i;
                        break;
                    }
                }
            }
            else
            {
                index = numberTypes.ToList().IndexOf(baseInfo.NumberType);
                if (index < 0)           //没找到默认为病历号
                {
                    index = 0;
                }
            }
            return index;
        }
        /// <summary>
        /// On focus loss the value is checked with empty=false, so a blank box shows no message
        /// until Save.
        /// </summary>
        void weidthTextBox_LostFocus(object sender, EventArgs e)
        {
            JudgmentHeightAndWeight(weidthTextBox, false);
        }

        void heightTextBox_LostFocus(object sender, EventArgs e)
        {
            JudgmentHeightAndWeight(heightTextBox, false);
        }
        /// <summary>
        /// Every change is saved locally, including the one made in the constructor, so the next
        /// form that has no model starts with this ID type.
        /// </summary>
        private void rb_idtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            LocalFileManagerTool.WriteNumberType(rb_idtype.Text);
        }

        /// <summary>
        /// Shared by the height, weight and SpO2 boxes. Backspace (8), digits 48-57 and '.' pass;
        /// everything else is marked handled. A space is first turned into '\0', which then fails
        /// the digit test and is suppressed.
        /// </summary>
        private void heightTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 32)
            {
                e.KeyChar = '\0';
            }
            if (e.KeyChar != 8)
            {
                if ((e.KeyChar < 48 || e.KeyChar > 57))
                {
                    e.Handled = (e.KeyChar == '.') ? false : true;
                }
            }

        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            if (this._canChange)
            {
                // Both calls only show or hide the alert labels and their results are not used
                // here. CallbackSheetBaseInfo only requires both values to parse.
                this.JudgmentHeightAndWeight(this.heightTextBox, true);
                this.JudgmentHeightAndWeight(this.weidthTextBox, true);
                // SpO2 is optional, but when it is present it must be an integer from 0 to 100.
                // "98" passes, while "101" or "98.5" shows the alert and stops the save.
                string str = this.tb_spo2.Text.Trim();
                if(!string.IsNullOrEmpty(str))
                {
                    int num;
                    if(int.TryParse(str, out num))
                    {
                        int num2 = int.Parse(str);
                        if(num2 < 0 || num2 > 100)
                        {
                            this.lbl_alertsp02.Visible = true;
                            return;
                        }
                    }
                    else
                    {
                        this.lbl_alertsp02.Visible = true;
                        return;
                    }
                }
                this.lbl_alertsp02.Visible = false;
                if( this._sheetBasicInfo == null)
                {
                    this._sheetBasicInfo = new SheetBasicInfoAPIModel();
                }
                // The stored NumberType is the display name, not the numeric Id.
                this._sheetBasicInfo.NumberType = this.rb_idtype.Text;
                this._sheetBasicInfo.HospitalNumber = this.tb_id.IsEmpty ? "" : this.tb_id.Text.Trim();
                this._sheetBasicInfo.Spo2 = this.tb_spo2.Text.Trim();
                this._sheetBasicInfo.SmokingHistory = this.tb_smoking.Text.Trim();
                this._sheetBasicInfo.MedicationHistory = this.tb_medication.Text.Trim();
                this._sheetBasicInfo.ApplyReason = this.tb_reason.Text.Trim();
                this._sheetBasicInfo.ApplyDoctor = this.tb_doctor.Text.Trim();
                this._sheetBasicInfo.ApplyDepartment = this.tb_department.Text.Trim();

                // With no ApplySheetNumber the data goes straight to the callback. Otherwise the
                // server is asked about this sheet with the type, the ID type name, the sheet
                // number, the ID number and the model Id.
                if (string.IsNullOrEmpty(this._sheetBasicInfo.ApplySheetNumber))
                {
                    this.CallbackSheetBaseInfo();
                }
                else
                {
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    dictionary["type"] = this._sheetType;
                    dictionary["RegType"] = this._sheetBasicInfo.NumberType;
                    dictionary["ApplySheetId"] = this._sheetBasicInfo.ApplySheetNumber;
                    dictionary["RegCode"] = this._sheetBasicInfo.HospitalNumber;
                    dictionary["id"] = this._sheetBasicInfo.Id;
                    ResponseLister responseLister = new ResponseLister();
                    responseLister.ResponseSuccess = new ResponseLister.ResponseSuccessHandler(this.ExistInspectionSheetBaseInfoSuccess);
                    responseLister.ResponseError = new ResponseLister.ResponseErrorHandler(this.ExistInspectionSheetBaseInfoError);
                    DetectionClient.GetInstance().ExistInspectionSheetBaseInfo(dictionary, responseLister);
                    // ShowDialog blocks here until a posted response handler closes the loading
                    // form. The posted callbacks run inside this modal loop.
                    this.LoadingForm.ShowDialog();
                }
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Network error callback. Only errorCode is passed on to the UI thread; errorMg and
        /// parames are not forwarded.
        /// </summary>
        void ExistInspectionSheetBaseInfoError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            mSycContext.Post(ExistInspectionSheetBaseInfoError, errorCode);
        }

        /// <summary>
        /// Runs on the UI thread: closes the loading dialog, then shows the code.
        /// </summary>
        void ExistInspectionSheetBaseInfoError(object state)
        {
            LoadingForm.Close();
            AlertErrorForm(state.ToString());
        }

        /// <summary>
        /// Text that parses as an integer is treated as a server error code and set as
        /// ResponseError; any other text is shown as a plain message. Nothing is shown while
        /// another AlertBaseOKForm reports isShow.
        /// </summary>
        private void AlertErrorForm(string content)
        {
            AlertBaseOKForm alertBaseOkForm = new AlertBaseOKForm();
            int code;
            if (int.TryParse(content, out code))
            {
                alertBaseOkForm.ResponseError = content;
            }
            else
            {
                alertBaseOkForm.NormalNoBtnError = content;
            }
            if (!AlertBaseOKForm.isShow)
            {
                alertBaseOkForm.ShowDialog();
            }
        }

        /// <summary>
        /// The response object is ignored; the UI-side handler reads the result from
        /// DetectionClient instead.
        /// </summary>
        void ExistInspectionSheetBaseInfoSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(ExistInspectionSheetBaseInfoSuccess, null);
        }

        /// <summary>
        /// A true result shows a localized alert and keeps the form open for changes. False goes on
        /// to the callback and closes the form.
        /// </summary>
        void ExistInspectionSheetBaseInfoSuccess(object state)
        {
            LoadingForm.Close();
            bool result = DetectionClient.GetInstance().GetExistInspectionSheetBaseInfo();
            if (result)
            {
                AlertErrorForm(ResourceCulture.GetString("pulmonaryScreeningFormAlert9Title"));
            }
            else
            {
                CallbackSheetBaseInfo();
            }
        }
        /// <summary>
        /// 调用创建受检者接口
        /// </summary>
        void CallbackSheetBaseInfo()
        {
            // Test codes are read from the Tag of each checked CheckBoxX in pl_content's control
            // order, which is MVV, VC, FVC. With FVC and VC checked the list is therefore [4, 1].
            string heightStr = heightTextBox.Text.Trim();
            string weidthStr = weidthTextBox.Text.Trim();
            bool isEmpyHeight = string.IsNullOrEmpty(heightStr);
            bool isWeightEmpty = string.IsNullOrEmpty(weidthStr);
            bool isCheckeds = false;
            List<int> TypeList = new List<int>();
            foreach (object control in pl_content.Controls)
            {
                if (control is CheckBoxX)
                {
                    CheckBoxX checkBox = control as CheckBoxX;
                    if (checkBox.Checked)
                    {
                        TypeList.Add(int.Parse(checkBox.Tag.ToString()));
                    }
                }
            }
            // Only sheet type 1 needs a test item. Other types pass with an empty list.
            if (TypeList.Count == 0 && _sheetType == 1)
            {
                lbl_alert.Visible = true;
            }
            else
            {
                isCheckeds = true;
                lbl_alert.Visible = false;
            }
            double heightValue;
            double weidthValue;
            // The delegate is called and the form closed only when both values parse and the test
            // check passed. Otherwise the form stays open, showing only whatever alert labels are
            // already set.
            if (!isEmpyHeight && !isWeightEmpty && double.TryParse(heightStr, out heightValue) && double.TryParse(weidthStr, out weidthValue))
            {
                if (isCheckeds)
                {
                    if (this._state == 0)
                    {
                        if (AddInspectionSheetBaseInfo != null)
                        {

                            AddInspectionSheetBaseInfo(heightValue, weidthValue, _sheetBasicInfo, TypeList, Source, ThirdPatientId);
                        }
                    }
                    else
                    {
                        if (EditInspectionSheetBaseInfo != null)
                        {
                            EditInspectionSheetBaseInfo(heightValue, weidthValue, _sheetBasicInfo);
                        }
                    }
                    this.Close();
                }
            }
        }

        /// <summary>
        /// 设置所游标签文本框为读状态
        /// </summary>
        void SetAllTextBoxReadOnly()
        {
            // Walks every table cell and disables each TextBox it finds, either directly in the
            // cell or as a direct child of a Panel in the cell; that is how panel2's department
            // and doctor boxes are reached. A control spanning several cells is found once per
            // cell, so it is disabled more than once.
            for (int j = 0; j < this.tplBaseInfo.ColumnCount; j++)
            {
                for (int i = 0; i < this.tplBaseInfo.RowCount; i++)
                {
                    System.Windows.Forms.Control control = this.tplBaseInfo.GetControlFromPosition(j, i);
                    if (control != null)
                    {
                        if (control is Panel)
                        {
                            Panel panel = control as Panel;
                            foreach (object itemControl in panel.Controls)
                            {
                                if (itemControl is TextBox)
                                {
                                    TextBox textBox = itemControl as TextBox;
                                    textBox.Enabled = false;
                                }
                            }
                        }
                        else if (control is TextBox)
                        {
                            TextBox textBox = control as TextBox;
                            textBox.Enabled = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 判断高度体重信息
        /// </summary>
        /// <param name="tb"></param>
        /// <param name="empty"></param>
        /// <returns></returns>
        bool JudgmentHeightAndWeight(TextBox tb,  bool empty)
        {
            // Chooses the label by the box's Name, so only "heightTextBox" goes to the height
            // alert and any other box goes to the weight alert. The returned int has no use beyond
            // letting this be a Func.
            Func<string, string, int> setAlert = new Func<string, string, int>((alert, name) =>
            {
                if (name == "heightTextBox")
                {
                    alertHeightLabel.Visible = true;
                    alertHeightLabel.Text = alert + ResourceCulture.GetString("editPatientHeightFormTitle");
                }
                else
                {
                    alertWeidthLabel.Visible = true;
                    alertWeidthLabel.Text = alert + ResourceCulture.GetString("editPatientWeightFormTitle");
                }
                return 1;
            });
            // A blank value returns false, but it raises the alert only when empty is true, as on
            // Save.
            string text = tb.Text.Trim();
            if (string.IsNullOrEmpty(text))
            {
                if (empty)
                {
                    setAlert.Invoke("*" + ResourceCulture.GetString("editPatientFormPleaseWirteTitle"), tb.Name);
                }
                return false;
            }
            double test;
            if (!double.TryParse(text, out test))
            {
                setAlert.Invoke("*" + ResourceCulture.GetString("editPatientFormCorrectDataFormatTitle"), tb.Name);
                return false;
            }
            // Allows at most one decimal place. "170.5" passes, while "170.55" splits into a
            // two-character fraction and is rejected.
            if (text.Contains("."))
            {
                string[] tests = text.Split('.');
                if (tests.Length == 2 && tests[1].Length >= 2)
                {
                    setAlert.Invoke("*" + ResourceCulture.GetString("editPatientFormOnlyoneTitle"), tb.Name);
                    return false;
                }
            }
            // Valid input hides only the alert that belongs to this box.
            if (tb.Name == "heightTextBox")
            {
                alertHeightLabel.Visible = false;
            }
            else
            {
                alertWeidthLabel.Visible = false;
            }
            return true;
        }

        /// <summary>
        /// Needs at least one checked box. The message lists the checked items between brackets.
        /// For FVC and VC it builds "…【FVC、VC、", the last 、 is removed, and "】" plus the suffix
        /// text is appended.
        /// </summary>
        private void btn_defult_Click(object sender, EventArgs e)
        {
            if (!cb_fvc.Checked && !cb_mvv.Checked && !cb_vc.Checked)
            {
                lbl_alert.Visible = true;
                return;
            }
            lbl_alert.Visible = false;
            string alert = ResourceCulture.GetString("pulmonaryScreeningFormHasTitle") + "【";
            if (cb_fvc.Checked)
            {
                alert += "FVC、";
            }
            if (cb_mvv.Checked)
            {
                alert += "MVV、";
            }
            if (cb_vc.Checked)
            {
                alert += "VC、";
            }
            alert = alert.Remove(alert.Length - 1) + "】" + ResourceCulture.GetString("pulmonaryScreeningFormSetTestDefultTitle");
            new AlertBaseOKForm()
            {
                Size = new Size(460, 264),
                OKButton = { Text = ResourceCulture.GetString("qcDataListFormSureTitle"), Size = new Size(100, 30) },
                NormalError = alert
            }.ShowDialog();
            // Written after the confirmation dialog closes. The constructor reads these defaults
            // back in add mode.
            LocalFileManagerTool.WriteSheetItems(new SheetItems { Fvc = cb_fvc.Checked, Mvv = cb_mvv.Checked, Vc = cb_vc.Checked });
        }
    }
}
