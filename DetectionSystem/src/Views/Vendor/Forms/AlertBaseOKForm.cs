/*
 * A notice dialog with one button. Each setter-only property fills in the title, message and icon,
 * and the NoBtn, ResponseFail and ResponseError variants also hide the OK button. The constructor
 * narrows the button and the Load handler centres it; Enter and Escape both close the form. A
 * static flag, set by ShowDialog and cleared on FormClosed, lets other code ask through isShow
 * whether such a dialog is open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Control;
using BasicModule;
using DataSync;

namespace DetectionSystem.Views.Vendor.Forms
{
    public partial class AlertBaseOKForm : AlertBaseForm
    {
        /// <summary>
        /// Acts only on true; setting false leaves the form as it was.
        /// </summary>
        public bool ResponseFail
        {
            set
            {
                if (value)
                {
                    this.Title = ResourceCulture.GetString("mainFormNoteTitle");
                    this.contentLabel.Text = "网络错误，请稍后重试！";
                    this.iconPicture.Image = global::DetectionSystem.Properties.Resources.caveat_red;
                    this.OKButton.Visible = false;
                }
            }
        }
        /// <summary>
        /// Shared by every instance: ShowDialog on any of them sets it, and closing any of them
        /// clears it.
        /// </summary>
        public static bool isShow
        {
            get { return show; }
        }
        /// <summary>
        /// Unknown codes take the default branch, so "99999" shows the same text as "10000"; this
        /// setter always hides the OK button.
        /// </summary>
        public string ResponseError
        {
            set
            {
                //value 10000-系统错误。

                this.Title = ResourceCulture.GetString("mainFormNoteTitle");
                this.OKButton.Visible = false;

                string temp = "";
                switch (value)
                {
                    case "10000":
                        temp = ResourceCulture.GetString("loginFormLoginErrorTypeSystemError");
                        break;

                    case "10012":
                        temp = ResourceCulture.GetString("paramesError");
                        break;

                    case "10035":
                        temp = ResourceCulture.GetString("templateIsExist");
                        break;

                    case "20000":
                        temp = ResourceCulture.GetString("sheetHasReference");
                        break;

                    case "20014":
                        temp = ResourceCulture.GetString("idCardHasExist");
                        break;

                    default:
                        temp = ResourceCulture.GetString("loginFormLoginErrorTypeSystemError");
                        break;
                }


                this.contentLabel.Text = temp;
                this.iconPicture.Image = global::DetectionSystem.Properties.Resources.caveat_red;
            }
        }

        public string NormalNoBtnError
        {
            set
            {
                this.Title = ResourceCulture.GetString("mainFormNoteTitle");
                this.contentLabel.Text = value;
                this.iconPicture.Image = global::DetectionSystem.Properties.Resources.caveat_red;
                this.OKButton.Visible = false;
            }
        }

        /// <summary>
        /// Same as NormalNoBtnError except that the OK button stays visible.
        /// </summary>
        public string NormalError
        {
            set
            {
                this.Title = ResourceCulture.GetString("mainFormNoteTitle");

                this.contentLabel.Text = value;
                this.iconPicture.Image = global::DetectionSystem.Properties.Resources.caveat_red;
            }
        }

        /// <summary>
        /// Same as NormalError but with the finish icon instead of the warning icon.
        /// </summary>
        public string NormalSuccess
        {
            set
            {
                this.Title = ResourceCulture.GetString("mainFormNoteTitle");
                this.contentLabel.Text = value;
                this.iconPicture.Image = global::DetectionSystem.Properties.Resources.finish_blue;
            }
        }

        public string NormalNoBtnSuccess
        {
            set
            {
                this.Title = ResourceCulture.GetString("mainFormNoteTitle");
                this.contentLabel.Text = value;
                this.iconPicture.Image = global::DetectionSystem.Properties.Resources.finish_blue;
                this.OKButton.Visible = false;
            }
        }

        public AlertBaseOKForm()
        {
            InitializeComponent();
            // KeyPreview lets the form's KeyDown see Enter and Escape even while a child control
            // has focus.
            this.KeyPreview = true;
            // Replaces the designer width of 294. Load then centres the button: a 334-wide panel1
            // gives x = (334 - 150) * 0.5 = 92.
            this.OKButton.Width = (int)(150); ;
            this.contentLabel.Font = (ResourceCulture.GetFont(10.5F));
            this.OKButton.Font = (ResourceCulture.GetFont(10.5F));
            this.FormClosed += AlertBaseOKForm_FormClosed;
        }

        private void AlertBaseOKForm_Load(object sender, EventArgs e)
        {
            OKButton.Location = new Point((int)((panel1.Width - OKButton.Width) * 0.5), 10);

        }

        private static bool show = false;
        /// <summary>
        /// This hides Form.ShowDialog rather than overriding it, so the flag is set only when the
        /// call is made through an AlertBaseOKForm reference.
        /// </summary>
        public DialogResult ShowDialog()
        {
            show = true;
            return base.ShowDialog();
        }

        private void AlertBaseOKForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            show = false;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void AlertBaseOKForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter goes through the button's click handler even when the button is hidden, so
                // it always closes the form.
                this.OKButton_Click(this.OKButton, null);
            }

            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
    }
}
