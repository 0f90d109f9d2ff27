/*
 * Shows an editable account form with first name, second name, organization, address and phone,
 * pre-filled from the locally stored account info. The constructor creates the controls, then
 * InitForm sets localized texts and fonts and positions the heading rules and field labels, and
 * only then loads the stored values. Field labels are right-aligned against their text boxes by
 * measuring each label's text width, and this is redone on every size change. Save builds a fresh
 * model, copies two of its values into BasicModule.GlobalAttributes, writes the model locally and
 * passes it to SaveAccountInfoLister. Cancel only raises CloseFormLister, so the host decides what
 * closing does.
 */
using System;
using System.Windows.Forms;
using BasicModule.Account.Model;
using DetectionSystem.Control;
using DetectionSystem.Views.Vendor.Control;
using DetectionSystem.Views.Vendor.Forms;

namespace DetectionSystem.Views.Home
{
    public partial class AlertSystemSettingBaseInfoForm : AlertBaseForm
    {
        public delegate void CloseFormListerHandler();
        public delegate void SaveAccountInfoListerHandler(AccountInfoModel model);

        /// <summary>
        /// Callbacks for the hosting code; both are null-checked before use, so leaving them unset
        /// makes Cancel do nothing and Save only persist.
        /// </summary>
        public CloseFormListerHandler CloseFormLister;
        public SaveAccountInfoListerHandler SaveAccountInfoLister;

        public AlertSystemSettingBaseInfoForm()
        {

            // Controls must exist before InitForm touches their text, fonts and locations.
            InitializeComponent();
            SizeChanged += AlertSystemSettingBaseInfoForm_SizeChanged;
            InitForm();

            // When no stored info is returned, the text boxes keep their empty designer state.
            AccountInfoModel model = LocalFileManagerTool.GetAccountInfo();

            if (model != null)
            {
                firstNameTextBox.Text = model.FirstName;
                secondNameTextBox.Text = model.SecondName;
                orgNameTextbox.Text = model.Organization;
                adressTextbox.Text = model.Address;
                phoneTextbox.Text = model.Phone;



            }

        }

        void AlertSystemSettingBaseInfoForm_SizeChanged(object sender, EventArgs e)
        {
            ReloadLabelLocation();
        }

        private void InitForm()
        {
            userTitleLabel.Text = ResourceCulture.GetString("accountInfoFormUserTitle");
            firstNameTitleLabel.Text = ResourceCulture.GetString("editPatientFirstNameFormTitle");
            secondNameTitleLabel.Text = ResourceCulture.GetString("editPatientSecondNameFormTitle");
            orgTitleLabel.Text = ResourceCulture.GetString("accountInfoFormOrgTitle");
            orgNameTitleLabel.Text = ResourceCulture.GetString("accountInfoFormOrgNameTitle");
            adressTitleLabel.Text = ResourceCulture.GetString("accountInfoFormAdressTitle");
            phoneTitleLabel.Text = ResourceCulture.GetString("accountInfoFormPhoneTitle");
            logoTitleLabel.Text = ResourceCulture.GetString("accountInfoFormLogoTitle");
            ptAlertLabel.Text = ResourceCulture.GetString("accountInfoFormAlertTitle") + " 260*80";
            deleteButton.Text = ResourceCulture.GetString("accountInfoFormDeleteTitle");
            readButton.Text = ResourceCulture.GetString("accountInfoFormReadTitle");
            cancelButton.Text = ResourceCulture.GetString("systemSettingFormCancelTitle");
            saveButton.Text = ResourceCulture.GetString("editPatientFormSaveTitle");

            userTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            firstNameTextBox.Font = ResourceCulture.GetFont(10.5f);
            firstNameTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            secondNameTextBox.Font = ResourceCulture.GetFont(10.5f);
            secondNameTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            orgNameTextbox.Font = ResourceCulture.GetFont(10.5f);
            orgNameTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            orgTitleLabel.Font = ResourceCulture.GetFont(10.5f);

            adressTextbox.Font = ResourceCulture.GetFont(10.5f);
            adressTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            phoneTextbox.Font = ResourceCulture.GetFont(10.5f);
            phoneTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            deleteButton.Font = ResourceCulture.GetFont(9);
            readButton.Font = ResourceCulture.GetFont(9);
            cancelButton.Font = ResourceCulture.GetFont(10.5f);
            saveButton.Font = ResourceCulture.GetFont(10.5f);

            // Measures the heading text with the newly assigned font, so this must run after the
            // font assignments above.
            float w = FormManager.GetInstance().GetStringWidth(userTitleLabel.Text, CreateGraphics(), userTitleLabel.Font, Int32.MaxValue);
            float h = FormManager.GetInstance().GetStringHeight(userTitleLabel.Text, CreateGraphics(), userTitleLabel.Font, Int32.MaxValue);
            // A height of 1 turns each LinePanel into a thin horizontal rule.
            lpPanel1.Height = lpPanel2.Height = 1;
            // The rule starts 10 pixels past the heading text and sits at half the text height;
            // e.g. a label at (32, 28) with w = 72 and h = 16 puts the rule at (114, 36).
            lpPanel1.Location = new System.Drawing.Point((int)(userTitleLabel.Location.X + w + 10), (int)(userTitleLabel.Location.Y + h * 0.5));

            w = FormManager.GetInstance().GetStringWidth(orgTitleLabel.Text, CreateGraphics(), orgTitleLabel.Font, Int32.MaxValue);
            h = FormManager.GetInstance().GetStringHeight(orgTitleLabel.Text, CreateGraphics(), orgTitleLabel.Font, Int32.MaxValue);
            lpPanel2.Location = new System.Drawing.Point((int)(orgTitleLabel.Location.X + w + 10), (int)(orgTitleLabel.Location.Y + h * 0.5));
            // Runs once here because the localized label texts differ in width from the designer
            // placeholders.
            ReloadLabelLocation();

        }

        /// <summary>
        /// Keeps each label's Y and sets X so its text ends 5 pixels left of its text box; e.g. a
        /// box at X 195 and a label text width of 60 give X = 195 - 60 - 5 = 130.
        /// </summary>
        private void ReloadLabelLocation()
        {
            float padding = 5;
            float w = FormManager.GetInstance().GetStringWidth(firstNameTitleLabel.Text, CreateGraphics(), firstNameTitleLabel.Font, Int32.MaxValue);
            firstNameTitleLabel.Location = new System.Drawing.Point((int)(firstNameTextBox.Location.X - w - padding), firstNameTitleLabel.Location.Y);

            w = FormManager.GetInstance().GetStringWidth(secondNameTitleLabel.Text, CreateGraphics(), secondNameTitleLabel.Font, Int32.MaxValue);
            secondNameTitleLabel.Location = new System.Drawing.Point((int)(secondNameTextBox.Location.X - w - padding), secondNameTitleLabel.Location.Y);

            w = FormManager.GetInstance().GetStringWidth(orgNameTitleLabel.Text, CreateGraphics(), orgNameTitleLabel.Font, Int32.MaxValue);
            orgNameTitleLabel.Location = new System.Drawing.Point((int)(orgNameTextbox.Location.X - w - padding), orgNameTitleLabel.Location.Y);

            w = FormManager.GetInstance().GetStringWidth(adressTitleLabel.Text, CreateGraphics(), adressTitleLabel.Font, Int32.MaxValue);
            adressTitleLabel.Location = new System.Drawing.Point((int)(adressTextbox.Location.X - w - padding), adressTitleLabel.Location.Y);

            w = FormManager.GetInstance().GetStringWidth(phoneTitleLabel.Text, CreateGraphics(), phoneTitleLabel.Font, Int32.MaxValue);
            phoneTitleLabel.Location = new System.Drawing.Point((int)(phoneTextbox.Location.X - w - padding), phoneTitleLabel.Location.Y);
        }

        private void logoPx_Click(object sender, EventArgs e)
        {

        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (CloseFormLister != null)
            {
                CloseFormLister();
            }
        }

        /// <summary>
        /// A new model is built from the boxes on each save rather than by editing the loaded one.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {

            AccountInfoModel accountInfoModel = new AccountInfoModel();
            accountInfoModel.FirstName = firstNameTextBox.Text.Trim();
            // Unlike the other fields, the second name is stored without trimming.
            accountInfoModel.SecondName = secondNameTextBox.Text;
            accountInfoModel.Organization = orgNameTextbox.Text.Trim();
            accountInfoModel.Phone = phoneTextbox.Text.Trim();
            accountInfoModel.Address = adressTextbox.Text.Trim();

            // The globals are updated from the model before it is written and before the listener
            // gets it.
            BasicModule.GlobalAttributes.OperatorName = accountInfoModel.Name;
            BasicModule.GlobalAttributes.Institution = accountInfoModel.Organization;

            // Writes the account info locally; the constructor reads it back through
            // GetAccountInfo the next time this form is built.
            LocalFileManagerTool.WriteAccountInfo(accountInfoModel);
            if (SaveAccountInfoLister != null)
            {
                SaveAccountInfoLister(accountInfoModel);
            }
        }

        /// <summary>
        /// Filters typed characters only: backspace, space, '-', '(' and ')' pass first, and
        /// everything else must fall within the digit range.
        /// </summary>
        private void phoneTextbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 8//退格
                && e.KeyChar != ' '//空格
                && e.KeyChar != '-'//减号-
                && e.KeyChar != '(' //左括号(
                && e.KeyChar != ')')//右括号)
            {

                // Keys.D0 to Keys.D9 have the same codes as the characters '0' to '9', so this
                // range test lets only digits through; e.g. 'a' is above '9' and is dropped.
                if (e.KeyChar<(char)Keys.D0 || e.KeyChar > (char)Keys.D9)
                {
                    // Setting Handled stops the control from inserting the character.
                    e.Handled = true;
                }
             
            }
        }
    }
}
