/*
 * Dialog for adding or editing a patient record. The constructor localizes the labels and sizes
 * the label columns. The Load handler fills the controls from Patient according to State, and Save
 * validates every field before copying the controls back into Patient. Add, edit and delete
 * requests go through DetectionClient with a ResponseLister, and the form then blocks on a modal
 * LoadingForm. Each response handler posts back through the captured SynchronizationContext,
 * closes the loading dialog, and then either calls the matching public callback and closes the
 * form or shows an error box. Sex and ethnicity are stored as list positions: Sex is the sex combo
 * index as a string, and Ethnicity is the ethnicity combo index plus one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DetectionSystem.Control;
using DetectionSystem.Views.Vendor.Forms;
using DetectionSystem.Views.Control;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using Tool;
using BasicModule;
using BasicModule.Patient.Model;
using DetectionSystem.Views.Account;
using DetectionSystem.Vendor.Model;

namespace DetectionSystem.Views.PatientInfo
{
    public partial class AlertEditPatientRecordForm : AlertBaseForm
    {
        /// <summary>
        /// Record being shown and edited. The caller sets it before Load for an edit or a prefilled
        /// add. AddOrUpdatePatientInfo creates it when it is still null and then updates it in
        /// place before the request is sent, so the caller's object already holds the edited values
        /// even if the server rejects them.
        /// </summary>
        public PatientAPIModel Patient;

        /// <summary>
        /// Read by the Load handler. 0 edits Patient if it is set, otherwise starts an empty add. 1
        /// adds a new record prefilled from Patient with delete hidden. 2 edits Patient. With
        /// Patient null and State not 0, nothing is filled and _isAdd stays false, so Save sends an
        /// edit request.
        /// </summary>
        public int State;

        internal delegate void AddPatientSuccessHandler(PatientAPIModel patient);

        public delegate void DeletePatientSuccessHandler();

        /// <summary>
        /// Receives the saved record and the PatientConfirmFlag it had when DataToForm loaded it.
        /// </summary>
        public delegate void EditPatientSuccessHandler(PatientAPIModel patient, int oldPatientConfirmFlag);

        public DeletePatientSuccessHandler DeletePatientSuccessCallback;

        internal AddPatientSuccessHandler AddPatientSuccessCallback;

        public EditPatientSuccessHandler EditPatientCallback;

        /// <summary>
        /// Captured after InitializeComponent has created controls, so the response handlers can
        /// Post their UI work back to the thread that built the form.
        /// </summary>
        private SynchronizationContext mSycContext;

        /// <summary>
        /// True makes Save send AddPatientRecord, false sends EditPatientRecord; only the Load
        /// handler assigns it.
        /// </summary>
        private bool _isAdd;

        /// <summary>
        /// Snapshot of the record's confirm flag, taken in DataToForm before any edits; it stays 0
        /// when no record was loaded.
        /// </summary>
        private int _oldPatientConfirmFlag = 0;

        private LoadingForm loadingForm;

        private PatientInfoSetting _patientInfoSetting = LocalFileManagerTool.ReadPatientInfoSetting();

        internal class AddressItem
        {
            internal int Id { get; set; }
            internal string Value { get; set; }
        }


        /// <summary>
        /// Creates a new loading dialog when none exists yet or the previous one has been disposed,
        /// and clears Timer on every access. Each ShowDialog and Close pair therefore works on a
        /// live instance.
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
                loadingForm.Timer = false;
                return loadingForm;
            }
        }

        internal List<AddressItem> ProvinceList = new List<AddressItem>();
        internal List<AddressItem> CitiesList = new List<AddressItem>();
        internal List<AddressItem> DistrictsList = new List<AddressItem>();
        /// <summary>
        /// Item order fixes the stored codes: the entry at index i is saved as Ethnicity i + 1.
        /// </summary>
        private string[] _ethnicitys = new string[] { ResourceCulture.GetString("caucasiansTsm"), ResourceCulture.GetString("afrAmTsm"),
        ResourceCulture.GetString("nEastAsiaTsm"),ResourceCulture.GetString("sEastAsiaTsm"),
        ResourceCulture.GetString("othermixedTsm")};
        /// <summary>
        /// Index 0 is male and 1 is female; the selected index is what ends up in Patient.Sex.
        /// </summary>
        private string[] _sexs = new string[] { ResourceCulture.GetString("editPatientFormMaleTitle"), ResourceCulture.GetString("editPatientFormFemaleTitle")};
        private CultureType _cultureType = CultureType.CultureTypeChinese;

        public AlertEditPatientRecordForm()
        {
            InitializeComponent();
            this.mSycContext = SynchronizationContext.Current;
            InitForm();
            // The upper bound is today at 23:59:59, so any time today can be picked but a future
            // birth date cannot.
            birthDateTimeInput.MaxDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            // Only the first-name box is checked on focus loss; the second name is checked only on
            // save.
            tb_firstname.LostFocus += new EventHandler(nameTextBox_LostFocus);
            idCardTextBox.LostFocus += new EventHandler(idCardTextBox_LostFocus);
            heightTextBox.LostFocus += new EventHandler(heightTextBox_LostFocus);
            // Weight shares the height handler; JudgmentHeightAndWeight tells the two boxes apart
            // by control Name.
            weidthTextBox.LostFocus += new EventHandler(heightTextBox_LostFocus);
            workTimeTextBox.LostFocus += new EventHandler(numberTextBox_LostFocus);
        }

        private void InitForm()
        {
            // Replaces the fixed designer texts with localized strings; the alert texts get a
            // leading asterisk to match the red required markers.
            lbl_title_alert.Text = ResourceCulture.GetString("editPatientEditPatientAlertFormTitle");
            idcardTitleLbl.Text = ResourceCulture.GetString("mainFormPatientIdTitle");
            firstnameTitleLbl.Text = ResourceCulture.GetString("editPatientFirstNameFormTitle");
            secorndnameTitleLbl.Text = ResourceCulture.GetString("editPatientSecondNameFormTitle");
            sexTitleLbl.Text = ResourceCulture.GetString("editPatientSexFormTitle");
            birthTitleLbl.Text = ResourceCulture.GetString("editPatientBirthFormTitle");
            heightTitleLbl.Text = ResourceCulture.GetString("editPatientHeightFormTitle") + "(cm)";
            weidthTitleLbl.Text = ResourceCulture.GetString("editPatientWeightFormTitle") + "(kg)";
            ethnicityTitleLabel.Text = ResourceCulture.GetString("editPatientEthnicityFormTitle");
            phoneTitleLbl.Text = ResourceCulture.GetString("editPatientFormPhoneTitle");
            postionTitleLbl.Text = ResourceCulture.GetString("editPatientFormPostionTitle");
            workTimeTitleLbl.Text = ResourceCulture.GetString("editPatientFormWorkTimeTitle");
            saveButton.Text = ResourceCulture.GetString("editPatientFormSaveTitle");
            btn_delete.Text = ResourceCulture.GetString("editPatientFormDeletePatientTitle");
            alertSexLabel.Text = "*" + ResourceCulture.GetString("editPatientFormSexEmptyTitle");
            alertAgeLabel.Text = "*" + ResourceCulture.GetString("editPatientFormBirthEmptyTitle");
            alertHeightLabel.Text = "*" + ResourceCulture.GetString("editPatientFormHeightEmptyTitle");
            alertWeidthLabel.Text = "*" + ResourceCulture.GetString("editPatientFormWeightEmptyTitle");
            alertNationLabel.Text = "*" + ResourceCulture.GetString("editPatientFormEthnicityEmptyTitle");
            alertIdCardLabel.Text = "*" + ResourceCulture.GetString("editPatientFormPatientIdEmptyTitle");

            lbl_title_alert.Font = ResourceCulture.GetFont(10.5f);
            idcardTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            firstnameTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            secorndnameTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            sexTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            birthTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            heightTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            weidthTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            ethnicityTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            phoneTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            postionTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            workTimeTitleLbl.Font = ResourceCulture.GetFont(10.5f);
            saveButton.Font = ResourceCulture.GetFont(10.5f);
            btn_delete.Font = ResourceCulture.GetFont(10.5f);
            alertIdCardLabel.Font = ResourceCulture.GetFont(9f);
            alertNameLabel.Font = ResourceCulture.GetFont(9f);
            alertSexLabel.Font = ResourceCulture.GetFont(9f);
            alertAgeLabel.Font = ResourceCulture.GetFont(9f);
            alertHeightLabel.Font = ResourceCulture.GetFont(9f);
            alertWeidthLabel.Font = ResourceCulture.GetFont(9f);
            alertNationLabel.Font = ResourceCulture.GetFont(9f);

            alertNationLabel.TextAlign = alertIdCardLabel.TextAlign = alertSexLabel.TextAlign = alertAgeLabel.TextAlign = alertHeightLabel.TextAlign
                = alertWeidthLabel.TextAlign = ContentAlignment.MiddleLeft;

            // The delete button is sized to its measured text plus 30 pixels, leaving space beside
            // the text for the left-aligned image.
            float btn_width = FormManager.GetInstance().GetStringWidth(btn_delete.Text, this.CreateGraphics(), btn_delete.Font, int.MaxValue);
            btn_delete.Size = new System.Drawing.Size((int)btn_width + 30, btn_delete.Height);

            List<float> widthLbl1s = new List<float>(), widthLbl2s = new List<float>(), widthLbl3s = new List<float>();
            // Scans every cell from column 1 on. Each DALabel found is left-aligned, and those in
            // columns 1, 4 and 7 have their text width recorded. The red alert labels that start
            // in those columns and span into the next ones are measured too, so a long localized
            // warning can widen a title column.
            for (int i = 0; i < tplBaseInfo.RowCount; i++)
            {
                for (int j = 1; j < tplBaseInfo.ColumnCount; j++)
                {
                    System.Windows.Forms.Control c = tplBaseInfo.GetControlFromPosition(j, i);
                    if (c is DALabel)
                    {
                        var lbl = (c as DALabel);
                        if (j == 1)
                            widthLbl1s.Add(FormManager.GetInstance().GetStringWidth(lbl.Text, this.CreateGraphics(), lbl.Font, int.MaxValue));
                        else if (j == 4)
                            widthLbl2s.Add(FormManager.GetInstance().GetStringWidth(lbl.Text, this.CreateGraphics(), lbl.Font, int.MaxValue));
                        else if (j == 7)
                            widthLbl3s.Add(FormManager.GetInstance().GetStringWidth(lbl.Text, this.CreateGraphics(), lbl.Font, int.MaxValue));
                        lbl.TextAlign = ContentAlignment.MiddleLeft;
                    }
                }
            }
            // Each title column becomes its widest measured label plus 10 pixels, e.g. a widest
            // label of 64.3 gives 74.3. Max needs at least one DALabel per column, which the
            // phone, position and work-time titles in row 9 supply.
            tplBaseInfo.ColumnStyles[1].Width = widthLbl1s.Max() + 10;
            tplBaseInfo.ColumnStyles[4].Width = widthLbl2s.Max() + 10;
            tplBaseInfo.ColumnStyles[7].Width = widthLbl3s.Max() + 10;


            for (var i = 0; i < this._ethnicitys.Length; i++)
            {
                ComboItem item = new ComboItem(this._ethnicitys[i]);
                cb_nations.Items.Add(item);
            }

            for (var i = 0; i < this._sexs.Length; i++)
            {
                ComboItem item = new ComboItem(this._sexs[i]);
                rbSex.Items.Add(item);
            }

            btn_delete.BackColor = this.BackColor;
            btn_delete.ForeColor = CommonColor.AdjuvantColorWithBreathRed;

        }

        private void AlertAddPatientInfoForm_Load(object sender, EventArgs e)
        {
            this._cultureType = FormManager.GetInstance().GetCultureType();

            // State 0 decides between edit and add purely by whether the caller supplied a record.
            if (State == 0)
            {
                if (this.Patient != null)
                {
                    DataToForm();
                    this._isAdd = false;
                }
                else
                {
                    AddPatientToForm();
                    this._isAdd = true;
                }
            }
            else
            {
                if (this.Patient != null)
                {
                    if (State == 1)
                    {
                        // AddPatientToForm runs first so that DataToForm can overwrite its default
                        // birth date with the source record. The title and delete button are reset
                        // afterwards because DataToForm sets the edit title and shows the delete
                        // button. The change notice hidden by AddPatientToForm stays hidden.
                        AddPatientToForm();
                        this._isAdd = true;

                        DataToForm();
                        this.Title = ResourceCulture.GetString("mainFormAddPatientTitle");
                        btn_delete.Visible = false;
                    }
                    else if (State == 2)
                    {
                        this._isAdd = false;
                        DataToForm();
                    }
                }
            }
        }

        private void DataToForm()
        {
            DateTime minDate = new DateTime(1970, 1, 1, 0, 0, 0);

            // Captured before the user can edit anything, so EditPatientSuccess reports the flag
            // the record had when it was loaded.
            this._oldPatientConfirmFlag = Patient.PatientConfirmFlag;

            Title = ResourceCulture.GetString("mainFormUpdatePatientTitle");
            DateTime birthDate = Tool.ToolManager.ConvertToDateTime(Patient.Birth);
            tb_firstname.Text = Patient.FirstName;
            tb_secondname.Text = Patient.SecondName;
            idCardTextBox.Text = Patient.IdCard;
            // Only dates from MinDate (1900-01-01 in the designer) up to, but not including,
            // MaxDate are shown. Anything else, including an unparsable value returned by
            // ConvertToDateTime, falls back to 1970-01-01 so that setting Value stays inside the
            // allowed range.
            if (birthDate.CompareTo(birthDateTimeInput.MaxDate) < 0 && birthDate.CompareTo(birthDateTimeInput.MinDate) >= 0)
            {
                birthDateTimeInput.Value = birthDate;
            }
            else
            {
                birthDateTimeInput.Value = minDate;
            }

            heightTextBox.Text = Patient.Height;
            weidthTextBox.Text = Patient.Weight;
            // Patient.Sex must hold the numeric index string that AddOrUpdatePatientInfo writes,
            // because int.Parse throws on anything else.
            rbSex.SelectedIndex = int.Parse(Patient.Sex);
            postionTextBox.Text = Patient.Position;
            phoneText.Text = Patient.Phone;

            // A WorkAge of 0 is shown as an empty box, mirroring save, which turns empty or
            // unparsable text into 0.
            workTimeTextBox.Text = Patient.WorkAge == 0 ? "" : Patient.WorkAge.ToString();
            var index = Patient.Ethnicity;
            // Ethnicity is 1-based: 1 selects the first item, while 0 gives index -1, leaving
            // nothing selected, so Save then shows the ethnicity alert.
            cb_nations.SelectedIndex = index - 1;

            btn_delete.Visible = true;
        }

        private void AddPatientToForm()
        {
            DateTime minDate = new DateTime(1970, 1, 1, 0, 0, 0);

            this.Title = ResourceCulture.GetString("mainFormAddPatientTitle");
            // The notice about updating existing check sheets only applies to edits, so it is
            // hidden for a new record.
            this.lbl_title_alert.Visible = false;
            this.btn_delete.Visible = false;

            // The default birth date is 1970-01-01.
            this.birthDateTimeInput.Value = minDate;
        }

        private void nameTextBox_LostFocus(object sender, EventArgs e)
        {
            var tb = (sender as TextBox);
            JudgmentName(tb, false);
        }
        /// <summary>
        /// Normalizes whole numbers, e.g. "07" becomes "7". Text that int.TryParse rejects, such as
        /// "(5)", is left as typed and later saved as WorkAge 0.
        /// </summary>
        private void numberTextBox_LostFocus(object sender, EventArgs e)
        {
            var tb = (sender as DATextBox);
            int result;
            if (int.TryParse(tb.Text, out result))
            {
                tb.Text = int.Parse(tb.Text).ToString();
            }

        }
        private void idCardTextBox_LostFocus(object sender, EventArgs e)
        {
            JudgmentIdcard(idCardTextBox, false);
        }


        private void heightTextBox_LostFocus(object sender, EventArgs e)
        {
            var tb = (sender as TextBox);
            JudgmentHeightAndWeight(tb, false);
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            // The confirmation box's OK button is wired to OKButton_Click, which is what actually
            // sends the delete request.
            AlertBaseOKForm _alertBaseOKForm = new AlertBaseOKForm();
            _alertBaseOKForm.NormalError = ResourceCulture.GetString("editPatientFormDeletePatientAlertTitle");
            _alertBaseOKForm.OKButton.ForeColor = Color.White;
            _alertBaseOKForm.OKButton.BackColor = CommonColor.AdjuvantColorWithBreathRed;
            _alertBaseOKForm.OKButton.Click += new EventHandler(OKButton_Click);
            _alertBaseOKForm.OKButton.Text = ResourceCulture.GetString("editPatientFormDeletePatientTitle");
            _alertBaseOKForm.ShowDialog();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            ResponseLister responseLister = new ResponseLister();
            responseLister.ResponseSuccess = DeletePatientSuccess;
            // Delete reuses the add handlers for errors and failures, so all three operations
            // report problems the same way.
            responseLister.ResponseError = AddPatientError;
            responseLister.ResponseFail = AddPatientFail;
            DetectionClient.GetInstance().DeletePatientRecord(this.Patient, responseLister);
            // Blocks until DeletePatientSuccess or AddPatientError closes the loading dialog.
            LoadingForm.ShowDialog();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // All eight checks run with no short-circuit, so every alert label is refreshed in one
            // click. Height and weight are negated because JudgmentHeightAndWeight returns true
            // when the value is valid, while the other checks return true when it is invalid.
            bool firstNameInvalid = JudgmentName(tb_firstname, true);
            bool secondNameInvalid = JudgmentName(tb_secondname, true);
            bool idcardInvalid = JudgmentIdcard(idCardTextBox, true);
            bool heightInvalid = !JudgmentHeightAndWeight(heightTextBox, true);
            bool weightInvalid = !JudgmentHeightAndWeight(weidthTextBox, true);
            bool sexInvalid = JudgmentBaseInfoNull(rbSex, alertSexLabel, true);
            // birthDateTimeInput is neither a DATextBox, a ComboBoxEx nor a string, so
            // JudgmentBaseInfoNull takes its else branch, hides the age alert and reports it as
            // filled.
            bool birthInvalid = JudgmentBaseInfoNull(birthDateTimeInput, alertAgeLabel, true);
            bool nationInvalid = JudgmentBaseInfoNull(cb_nations, alertNationLabel, true);

            if (!firstNameInvalid && !secondNameInvalid && !idcardInvalid && !heightInvalid && !weightInvalid && !sexInvalid && !nationInvalid && !birthInvalid)
            {
                AddOrUpdatePatientInfo();
            }
        }

        /// <summary>
        /// Used by the height and weight boxes. Digits, '.' and backspace pass; a space is turned
        /// into char 0 and then dropped like any other key. Several dots can still be typed, e.g.
        /// "1.2.3", which save rejects through Double.TryParse.
        /// </summary>
        private void ageTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            //不能输入空格
            if (e.KeyChar == (char)Keys.Space)
            {
                e.KeyChar = (char)0;
            }
            //退格键不限制
            if (e.KeyChar != (char)8)
            {
                if ((e.KeyChar >= '0' && e.KeyChar <= '9') == false)
                {
                    if (e.KeyChar == '.')
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        private void phoneTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Used by the phone and work-time boxes. Besides digits it passes backspace (8), space
            // (32), '-' (45), '(' (40) and ')' (41).
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                if (e.KeyChar != 8 && e.KeyChar != 32 && e.KeyChar != 45 && e.KeyChar != 40 && e.KeyChar != 41)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 判断姓名合法内容
        /// </summary>
        /// <param name="tb"></param>
        /// <returns>true 非法  false 合法</returns>
        private bool JudgmentName(TextBox tb, bool empty)
        {
            // The trimmed name is invalid if it contains any of the nine listed characters, the
            // same ones Windows disallows in file names; an empty name counts as valid. Both name
            // boxes share alertNameLabel, so after Save the label shows the result for the second
            // name.
            var nameText = tb.Text.Trim();
            //首先设置姓名需要特殊判断的字符介绍 
            string[] errorStrList = new string[] { "/", "?", "*", "<", ">", "\\", ":", "\"", "|" };
            bool isErrorNameText = false;
            //循环整个字符集 然后每次判断
            for (int i = 0; i < errorStrList.Length; i++)
            {
                if (nameText.Contains(errorStrList[i]))
                {
                    isErrorNameText = true;
                    break;
                }
            }
            //异常
            if (isErrorNameText)
            {
                alertNameLabel.Visible = true;
                // The message lists the forbidden characters so the user can see which ones to
                // remove.
                alertNameLabel.Text = "*" + ResourceCulture.GetString("editPatientFormNameErrorTitle") + ":\\ / : * ? \" < > |";
                return true;
            }
            else
            {
                alertNameLabel.Visible = false;
                return false;
            }
        }

        /// <summary>
        /// 判断身份证号是否为空
        /// </summary>
        /// <returns>为空返回true 否则返回false</returns>
        private bool JudgmentIdcard(DATextBox tb, bool empty)
        {
            // The alert label is only updated when empty is true. The return value is always
            // IsEmpty, where true means the field is invalid.
            if (empty)
            {
                if (tb.IsEmpty)
                {
                    alertIdCardLabel.Visible = true;
                }
                else
                {
                    alertIdCardLabel.Visible = false;
                }
            }
            return tb.IsEmpty;
        }

        /// <summary>
        /// 判断身高和体重为浮点数的情况
        /// </summary>
        /// <param name="tb"></param>
        /// <returns>不满足条件时返回false 满足条件时返回true</returns>
        private bool JudgmentHeightAndWeight(TextBox tb, bool empty)
        {
            // Shows the message in the height label when the box is named heightTextBox, otherwise
            // in the weight label. The int result only exists to fit Func and is ignored.
            Func<string, string, int> LabelVisable = (alert, name) =>
            {
                if (name == "heightTextBox")
                {
                    alertHeightLabel.Visible = true;
                    alertHeightLabel.Text = alert;
                }
                else
                {
                    alertWeidthLabel.Visible = true;
                    alertWeidthLabel.Text = alert;
                }
                return 1;
            };

            string text = tb.Text.Trim();
            if (string.IsNullOrEmpty(text))
            {
                // An empty box is reported only on save; on focus loss the method returns false
                // without touching the label.
                if (empty)
                {
                    string tempstr = "";
                    if (tb.Name == "heightTextBox")
                    {
                        tempstr = "*" + ResourceCulture.GetString("editPatientFormPleaseWirteTitle") + " " + ResourceCulture.GetString("editPatientHeightFormTitle").ToLower();
                    }
                    else
                    {
                        tempstr = "*" + ResourceCulture.GetString("editPatientFormPleaseWirteTitle") + " " + ResourceCulture.GetString("editPatientWeightFormTitle").ToLower();
                    }
                    LabelVisable(tempstr, tb.Name);
                }
                return false;
            }

            double result;
            if (!Double.TryParse(text, out result))
            {
                string tempstr = "*" + ResourceCulture.GetString("editPatientFormCorrectDataFormatTitle");
                LabelVisable(tempstr, tb.Name);
                return false;
            }

            // At most one digit may follow the point: "172.5" passes, "172.55" fails with the
            // one-decimal message, and ".5" splits into "" and "5" and passes.
            if (text.Contains("."))
            {
                string[] texts = text.Split('.');
                if (texts.Length == 2)
                {
                    if (texts[1].Length >= 2)
                    {
                        string tempstr = "*" + ResourceCulture.GetString("editPatientFormOnlyoneTitle");
                        LabelVisable(tempstr, tb.Name);
                        return false;
                    }
                }
            }
            // The label is hidden only when every check has passed.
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
        /// 判断非空项是否为空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="alertLabel"></param>
        /// <returns>非空返回false 空返回true</returns>
        private bool JudgmentBaseInfoNull(object sender, Label alertLabel, bool must)
        {
            // When the field is not required, the label is hidden and the field reported as
            // filled.
            if (!must)
            {
                alertLabel.Visible = false;
                return false;
            }
            if (sender is DATextBox)
            {
                var tempsender = sender as DATextBox;
                if (tempsender.IsEmpty)
                {
                    alertLabel.Visible = true;
                    return true;
                }
                else
                {
                    alertLabel.Visible = false;
                    return false;
                }
            }
            else if (sender is ComboBoxEx && (sender == null || (sender as ComboBoxEx).SelectedIndex < 0)
                || sender is string && sender.ToString().Length == 0)
            {
                alertLabel.Visible = true;
                return true;
            }
            else
            {
                alertLabel.Visible = false;
                return false;
            }
        }

        /// <summary>
        /// 判断Tpl是否为空
        /// </summary>
        /// <param name="tpl"></param>
        /// <returns>不为空返回false 为空返回true</returns>
        private bool JudgementTplNull(TableLayoutPanel tpl)
        {
            // Walks columns, then rows. A Panel cell counts as filled if one of its direct
            // children is a checked RadioButton or a non-empty DATextBox. The method returns true
            // only when no such child is found, including when the table has no Panel cells at
            // all.
            for (int j = 0; j < tpl.ColumnCount; j++)
            {
                for (int i = 0; i < tpl.RowCount; i++)
                {
                    System.Windows.Forms.Control c = tpl.GetControlFromPosition(j, i);
                    if (c != null && c is Panel)
                    {
                        var temptpl = (c as Panel);
                        foreach (var con in temptpl.Controls)
                        {
                            if (con is RadioButton)
                            {
                                var radioBtn = (con as RadioButton);
                                if (radioBtn.Checked)
                                {
                                    return false;
                                }
                            }
                            else if (con is DATextBox)
                            {
                                var dataTextBox = (con as DATextBox);
                                if (!dataTextBox.IsEmpty)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        private void AddOrUpdatePatientInfo()
        {
            string idCardText = idCardTextBox.Text.Trim();
            string heightText = heightTextBox.Text.Trim();
            string weidthText = weidthTextBox.Text.Trim();
            DateTime birthdayText = birthDateTimeInput.Value;

            // A fresh model is created for an empty add, where Load left Patient null.
            if (Patient == null)
            {
                Patient = new PatientAPIModel();
            }
            Patient.FirstName = tb_firstname.Text.Trim();
            Patient.SecondName = tb_secondname.Text.Trim();
            // All spaces are removed from the ID, not just the leading and trailing ones.
            Patient.IdCard = idCardText.Replace(" ", "");
            Patient.Sex = rbSex.SelectedIndex.ToString();
            Patient.Height = heightText;
            Patient.Weight = weidthText;
            // Adding 1 mirrors the minus 1 in DataToForm, e.g. the third item is stored as 3.
            Patient.Ethnicity = this.cb_nations.SelectedIndex + 1;
            // Birth is stored as a timestamp string, which DataToForm reads back through
            // ToolManager.ConvertToDateTime.
            Patient.Birth = ToolManager.ConvertToTimeStamp(birthdayText).ToString();
            Patient.Position = postionTextBox.Text.Trim();
            Patient.Phone = phoneText.Text.Trim();
            int workAge;
            // Empty or non-numeric work time is stored as 0, which DataToForm shows as an empty
            // box.
            Patient.WorkAge = int.TryParse(workTimeTextBox.Text.Trim(), out workAge) ? workAge : 0;


            if (_isAdd)
            {
                ResponseLister responseLister = new ResponseLister();
                responseLister.ResponseSuccess = AddPatientSuccess;
                responseLister.ResponseError = AddPatientError;
                responseLister.ResponseFail = AddPatientFail;
                DetectionClient.GetInstance().AddPatientRecord(Patient, responseLister);
            }
            else
            {
                ResponseLister responseLister = new ResponseLister();
                responseLister.ResponseSuccess = EditPatientSuccess;
                responseLister.ResponseError = AddPatientError;
                responseLister.ResponseFail = AddPatientFail;
                DetectionClient.GetInstance().EditPatientRecord(Patient, responseLister);
            }

            // Blocks until a success or error handler, posted through mSycContext, closes the
            // loading dialog.
            LoadingForm.ShowDialog();
        }

        /// <summary>
        /// With no state it shows the generic failure box; otherwise the state's text, the error
        /// code posted by AddPatientError, becomes the error message.
        /// </summary>
        private void AlertErrorForm(object state=null)
        {
            if (state == null)
            {
                AlertBaseOKForm _AlertBaseOKForm = new AlertBaseOKForm();
                _AlertBaseOKForm.ResponseFail = true;
                _AlertBaseOKForm.ShowDialog();
            }
            else
            {
                AlertBaseOKForm _AlertBaseOKForm = new AlertBaseOKForm();
                _AlertBaseOKForm.ResponseError = state.ToString();
                _AlertBaseOKForm.ShowDialog();
            }
        }

        /// <summary>
        /// ResponseLister callback. The one-argument overload matches SendOrPostCallback, so the
        /// method group passed to Post resolves to it.
        /// </summary>
        private void DeletePatientSuccess(object response, Dictionary<string, object> parames)
        {
            this.mSycContext.Post(DeletePatientSuccess, null);
        }

        private void DeletePatientSuccess(object state)
        {
            // Closing the loading dialog first ends the modal wait in OKButton_Click; only then
            // are the caller notified and the form closed.
            LoadingForm.Close();

            if (this.DeletePatientSuccessCallback != null)
            {
                DeletePatientSuccessCallback();
            }

            this.Close();
        }

        private void EditPatientSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(EditPatientSuccess, null);
        }

        private void EditPatientSuccess(object state)
        {
            // The caller gets the saved record together with the confirm flag captured before
            // editing.
            LoadingForm.Close();

            if (this.EditPatientCallback != null)
            {
                this.EditPatientCallback(this.Patient, this._oldPatientConfirmFlag);
            }

            this.Close();
        }

        private void AddPatientSuccess(object response, Dictionary<string, object> parames)
        {

            this.mSycContext.Post(this.AddPatientSuccess, null);
        }

        private void AddPatientSuccess(object state)
        {
            // Same order as the other success paths: end the wait, notify the caller, close the
            // form.
            LoadingForm.Close();

            if (this.AddPatientSuccessCallback != null)
            {
                this.AddPatientSuccessCallback(this.Patient);
            }

            this.Close();
        }

        private void AddPatientFail(Dictionary<string, object> parames)
        {
            // A failure carries no details, so it posts null and AlertErrorForm shows the generic
            // failure box.
            mSycContext.Post(AddPatientError, null);
        }

        private void AddPatientError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // Only the error code is posted; the error message text is not passed on.
            mSycContext.Post(AddPatientError, errorCode);
        }

        /// <summary>
        /// Shared error path for add, edit and delete: it ends the modal wait, then shows the error
        /// box.
        /// </summary>
        private void AddPatientError(object state)
        {
            LoadingForm.Close();
            AlertErrorForm(state);
        }

        private void pb_Click(object sender, EventArgs e)
        {
            // Clicking the icon beside the ethnicity combo opens a separate explanation dialog.
            AlertAbountEthnicityForm alertAbout = new AlertAbountEthnicityForm();
            alertAbout.ShowDialog();
        }
    }
}
