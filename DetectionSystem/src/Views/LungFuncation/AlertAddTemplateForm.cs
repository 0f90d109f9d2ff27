/*
 * Dialog for entering one template text. On save it trims the text, then sends either AddTemplate
 * (when Template is null) or EditTemplate built from Template.Clone(). The server reply is posted
 * back through the SynchronizationContext captured at construction. Success calls
 * SaveTemplateAction with Id and closes the form. Failure shows the error code in an OK dialog and
 * leaves the form open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BasicModule;
using BasicModule.Investigation.Model;
using DetectionSystem.Views.Vendor.Forms;

namespace DetectionSystem.Views.LungFuncation
{
    /// <summary>
    /// 新增/编辑一条模板。Id 为 -1 时新增，否则编辑 Template。保存成功后回调 SaveTemplateAction 并关闭。
    /// </summary>
    public class AlertAddTemplateForm : AlertBaseForm
    {
        public delegate void SaveTemplateActionHandler(int id);
        public SaveTemplateActionHandler SaveTemplateAction;
        public TemplateAPIModel Template;
        /// <summary>
        /// Id is only passed through to SaveTemplateAction. Whether the form adds or edits depends
        /// on Template being null, not on this value.
        /// </summary>
        public int Id = -1;

        private int _state;
        private SynchronizationContext mSycContext;
        private RichTextBox rtb_content;
        private OtherSystem.DAButton btn_save;

        public AlertAddTemplateForm(int state)
        {
            InitializeComponent();
            // _state becomes the Type of a newly added template. An edit keeps the Type already on
            // Template.
            _state = state;
            // Captured on the thread that builds the form, so SaveSuccess and SaveError run there
            // through Post rather than on whatever thread invokes the callbacks.
            mSycContext = SynchronizationContext.Current;
            this.Load += (sender, e) => { this.Title = this.Text; rtb_content.Text = Template != null ? Template.Content : ""; };
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            string content = rtb_content.Text.Trim();
            // Empty or whitespace-only text sends nothing and leaves the dialog open.
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            ResponseLister lister = new ResponseLister();
            lister.ResponseSuccess = (response, parames) => mSycContext.Post(SaveSuccess, null);
            lister.ResponseError = (code, msg, parames) => mSycContext.Post(SaveError, code);
            if (Template == null)
            {
                TemplateAPIModel model = new TemplateAPIModel() { Type = _state, Content = content, Remark = "", IsModify = 0 };
                DetectionClient.GetInstance().AddTemplate(model, lister);
            }
            else
            {
                // Only Content is replaced on the clone. Template itself is not reassigned here.
                TemplateAPIModel model = Template.Clone();
                model.Content = content;
                DetectionClient.GetInstance().EditTemplate(model, lister);
            }
        }

        private void SaveSuccess(object state)
        {
            if (SaveTemplateAction != null)
            {
                SaveTemplateAction(Id);
            }
            Close();
        }

        private void SaveError(object state)
        {
            new AlertBaseOKForm() { ResponseError = state == null ? "" : state.ToString() }.ShowDialog();
        }

        private void InitializeComponent()
        {
            this.rtb_content = new RichTextBox();
            this.btn_save = new OtherSystem.DAButton();
            Panel bottomPanel = new Panel();
            Panel contentPanel = new Panel();
            this.SuspendLayout();

            this.rtb_content.Dock = DockStyle.Fill;
            this.rtb_content.BorderStyle = BorderStyle.FixedSingle;
            this.rtb_content.Font = ResourceCulture.GetFont(10.5f);
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.Padding = new Padding(20, 10, 20, 0);
            contentPanel.Controls.Add(this.rtb_content);

            this.btn_save.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
            this.btn_save.Font = ResourceCulture.GetFont(10.5f);
            this.btn_save.Size = new Size(120, 34);
            this.btn_save.Location = new Point(170, 8);
            this.btn_save.Click += new EventHandler(this.btn_save_Click);
            bottomPanel.Dock = DockStyle.Bottom;
            bottomPanel.Height = 50;
            bottomPanel.Controls.Add(this.btn_save);

            this.ClientSize = new Size(460, 260);
            this.Controls.Add(contentPanel);
            this.Controls.Add(bottomPanel);
            this.Name = "AlertAddTemplateForm";
            this.ResumeLayout(false);
        }
    }
}
