using BasicModule;
using Tool;
using DetectionSystem.Control;

namespace DetectionSystem.Views.Account
{
    partial class AlertEditPwdForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.sureButton = new OtherSystem.DAButton();
            this.alertLabel = new DetectionSystem.Control.DALabel();
            this.newRepeatPwdTextBox = new DetectionSystem.Control.DATextBox();
            this.newRepeatPwdTitleLbl = new DetectionSystem.Control.DALabel();
            this.newPwdTextBox = new DetectionSystem.Control.DATextBox();
            this.newPwdTitleLbl = new DetectionSystem.Control.DALabel();
            this.oldPwdTextBox = new DetectionSystem.Control.DATextBox();
            this.oldPwdTitleLbl = new DetectionSystem.Control.DALabel();
            this.SuspendLayout();
            // 
            // sureButton
            // 
            this.sureButton.BackColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.sureButton.FlatAppearance.BorderSize = 0;
            this.sureButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sureButton.Font = ResourceCulture.GetFont(12F);
            this.sureButton.ForeColor = System.Drawing.Color.White;
            this.sureButton.Location = new System.Drawing.Point(20, 198);
            this.sureButton.Name = "sureButton";
            this.sureButton.Size = new System.Drawing.Size(340, 30);
            this.sureButton.TabIndex = 7;
            this.sureButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
            this.sureButton.UseVisualStyleBackColor = false;
            this.sureButton.Click += new System.EventHandler(this.sureButton_Click);
            // 
            // alertLabel
            // 
            this.alertLabel.AutoSize = true;
            this.alertLabel.BackColor = System.Drawing.Color.White;
            this.alertLabel.Font = ResourceCulture.GetFont(12F);
            this.alertLabel.ForeColor = System.Drawing.Color.Red;
            this.alertLabel.Location = new System.Drawing.Point(20, 156);
            this.alertLabel.Name = "alertLabel";
            this.alertLabel.Size = new System.Drawing.Size(72, 16);
            this.alertLabel.TabIndex = 6;
            this.alertLabel.Text = "daLabel3";
            this.alertLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.alertLabel.Visible = false;
            // 
            // newRepeatPwdTextBox
            // 
            this.newRepeatPwdTextBox.Font = ResourceCulture.GetFont(9F);
            this.newRepeatPwdTextBox.Location = new System.Drawing.Point(90, 113);
            this.newRepeatPwdTextBox.MaxLength = 20;
            this.newRepeatPwdTextBox.Multiline = false;
            this.newRepeatPwdTextBox.Name = "newRepeatPwdTextBox";
            this.newRepeatPwdTextBox.Placeholder = null;
            this.newRepeatPwdTextBox.SecureTextEntry = false;
            this.newRepeatPwdTextBox.Size = new System.Drawing.Size(269, 21);
            this.newRepeatPwdTextBox.TabIndex = 5;
            // 
            // newRepeatPwdTitleLbl
            // 
            this.newRepeatPwdTitleLbl.AutoSize = true;
            this.newRepeatPwdTitleLbl.Font = ResourceCulture.GetFont(12F);
            this.newRepeatPwdTitleLbl.Location = new System.Drawing.Point(20, 114);
            this.newRepeatPwdTitleLbl.Name = "newRepeatPwdTitleLbl";
            this.newRepeatPwdTitleLbl.Size = new System.Drawing.Size(72, 16);
            this.newRepeatPwdTitleLbl.TabIndex = 4;
            this.newRepeatPwdTitleLbl.Text = "确认密码";
            this.newRepeatPwdTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // newPwdTextBox
            // 
            this.newPwdTextBox.Font = ResourceCulture.GetFont(9F);
            this.newPwdTextBox.Location = new System.Drawing.Point(90, 71);
            this.newPwdTextBox.MaxLength = 20;
            this.newPwdTextBox.Multiline = false;
            this.newPwdTextBox.Name = "newPwdTextBox";
            this.newPwdTextBox.Placeholder = null;
            this.newPwdTextBox.SecureTextEntry = false;
            this.newPwdTextBox.Size = new System.Drawing.Size(269, 21);
            this.newPwdTextBox.TabIndex = 3;
            // 
            // newPwdTitleLbl
            // 
            this.newPwdTitleLbl.AutoSize = true;
            this.newPwdTitleLbl.Font = ResourceCulture.GetFont(12F);
            this.newPwdTitleLbl.Location = new System.Drawing.Point(20, 72);
            this.newPwdTitleLbl.Name = "newPwdTitleLbl";
            this.newPwdTitleLbl.Size = new System.Drawing.Size(56, 16);
            this.newPwdTitleLbl.TabIndex = 2;
            this.newPwdTitleLbl.Text = "新密码";
            this.newPwdTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // oldPwdTextBox
            // 
            this.oldPwdTextBox.Font = ResourceCulture.GetFont(12F);
            this.oldPwdTextBox.Location = new System.Drawing.Point(90, 28);
            this.oldPwdTextBox.MaxLength = 20;
            this.oldPwdTextBox.Multiline = false;
            this.oldPwdTextBox.Name = "oldPwdTextBox";
            this.oldPwdTextBox.Placeholder = null;
            this.oldPwdTextBox.SecureTextEntry = false;
            this.oldPwdTextBox.Size = new System.Drawing.Size(269, 21);
            this.oldPwdTextBox.TabIndex = 1;
            // 
            // oldPwdTitleLbl
            // 
            this.oldPwdTitleLbl.AutoSize = true;
            this.oldPwdTitleLbl.Font = ResourceCulture.GetFont(12F);
            this.oldPwdTitleLbl.Location = new System.Drawing.Point(20, 30);
            this.oldPwdTitleLbl.Name = "oldPwdTitleLbl";
            this.oldPwdTitleLbl.Size = new System.Drawing.Size(56, 16);
            this.oldPwdTitleLbl.TabIndex = 0;
            this.oldPwdTitleLbl.Text = "原密码";
            this.oldPwdTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AlertEditPwdForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 241);
            this.Controls.Add(this.sureButton);
            this.Controls.Add(this.alertLabel);
            this.Controls.Add(this.newRepeatPwdTextBox);
            this.Controls.Add(this.newRepeatPwdTitleLbl);
            this.Controls.Add(this.newPwdTextBox);
            this.Controls.Add(this.newPwdTitleLbl);
            this.Controls.Add(this.oldPwdTextBox);
            this.Controls.Add(this.oldPwdTitleLbl);
            this.Name = "AlertEditPwdForm";
            this.Text = "AlertEditPwdForm";
            this.Title = "AlertEditPwdForm";
            this.Load += new System.EventHandler(this.AlertEditPwdForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DetectionSystem.Control.DALabel oldPwdTitleLbl;
        private DetectionSystem.Control.DATextBox oldPwdTextBox;
        private DetectionSystem.Control.DATextBox newPwdTextBox;
        private DetectionSystem.Control.DALabel newPwdTitleLbl;
        private DetectionSystem.Control.DATextBox newRepeatPwdTextBox;
        private DetectionSystem.Control.DALabel newRepeatPwdTitleLbl;
        private DetectionSystem.Control.DALabel alertLabel;
        private OtherSystem.DAButton sureButton;
    }
}
