
namespace DetectionSystem.Views.Home
{
    partial class AlertSystemSettingBaseInfoForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.logoPx = new System.Windows.Forms.PictureBox();
            this.phoneTextbox = new DetectionSystem.Control.DATextBox();
            this.adressTextbox = new DetectionSystem.Control.DATextBox();
            this.orgNameTextbox = new DetectionSystem.Control.DATextBox();
            this.secondNameTextBox = new DetectionSystem.Control.DATextBox();
            this.firstNameTextBox = new DetectionSystem.Control.DATextBox();
            this.cancelButton = new OtherSystem.BorderButton();
            this.saveButton = new OtherSystem.DAButton();
            this.logoTitleLabel = new DetectionSystem.Control.DALabel();
            this.phoneTitleLabel = new DetectionSystem.Control.DALabel();
            this.adressTitleLabel = new DetectionSystem.Control.DALabel();
            this.orgNameTitleLabel = new DetectionSystem.Control.DALabel();
            this.secondNameTitleLabel = new DetectionSystem.Control.DALabel();
            this.firstNameTitleLabel = new DetectionSystem.Control.DALabel();
            this.orgTitleLabel = new DetectionSystem.Control.DALabel();
            this.userTitleLabel = new DetectionSystem.Control.DALabel();
            this.deleteButton = new System.Windows.Forms.Button();
            this.readButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ptAlertLabel = new System.Windows.Forms.Label();
            this.lpPanel1 = new DetectionSystem.Views.Control.LinePanel();
            this.lpPanel2 = new DetectionSystem.Views.Control.LinePanel();
            ((System.ComponentModel.ISupportInitialize)(this.logoPx)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // logoPx
            // 
            this.logoPx.BackColor = System.Drawing.SystemColors.Control;
            this.logoPx.Location = new System.Drawing.Point(3, 3);
            this.logoPx.Name = "logoPx";
            this.logoPx.Size = new System.Drawing.Size(67, 66);
            this.logoPx.TabIndex = 15;
            this.logoPx.TabStop = false;
            this.logoPx.Click += new System.EventHandler(this.logoPx_Click);
            // 
            // phoneTextbox
            // 
            this.phoneTextbox.Font = new System.Drawing.Font("宋体", 12F);
            this.phoneTextbox.Location = new System.Drawing.Point(195, 270);
            this.phoneTextbox.MaxLength = 20;
            this.phoneTextbox.Multiline = true;
            this.phoneTextbox.Name = "phoneTextbox";
            this.phoneTextbox.Placeholder = null;
            this.phoneTextbox.SecureTextEntry = false;
            this.phoneTextbox.Size = new System.Drawing.Size(500, 21);
            this.phoneTextbox.TabIndex = 14;
            this.phoneTextbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.phoneTextbox_KeyPress);
            // 
            // adressTextbox
            // 
            this.adressTextbox.Font = new System.Drawing.Font("宋体", 12F);
            this.adressTextbox.Location = new System.Drawing.Point(195, 231);
            this.adressTextbox.MaxLength = 50;
            this.adressTextbox.Multiline = true;
            this.adressTextbox.Name = "adressTextbox";
            this.adressTextbox.Placeholder = null;
            this.adressTextbox.SecureTextEntry = false;
            this.adressTextbox.Size = new System.Drawing.Size(500, 21);
            this.adressTextbox.TabIndex = 13;
            // 
            // orgNameTextbox
            // 
            this.orgNameTextbox.Font = new System.Drawing.Font("宋体", 12F);
            this.orgNameTextbox.Location = new System.Drawing.Point(195, 191);
            this.orgNameTextbox.MaxLength = 50;
            this.orgNameTextbox.Multiline = true;
            this.orgNameTextbox.Name = "orgNameTextbox";
            this.orgNameTextbox.Placeholder = null;
            this.orgNameTextbox.SecureTextEntry = false;
            this.orgNameTextbox.Size = new System.Drawing.Size(500, 21);
            this.orgNameTextbox.TabIndex = 12;
            // 
            // secondNameTextBox
            // 
            this.secondNameTextBox.Font = new System.Drawing.Font("宋体", 12F);
            this.secondNameTextBox.Location = new System.Drawing.Point(195, 110);
            this.secondNameTextBox.MaxLength = 10;
            this.secondNameTextBox.Multiline = true;
            this.secondNameTextBox.Name = "secondNameTextBox";
            this.secondNameTextBox.Placeholder = null;
            this.secondNameTextBox.SecureTextEntry = false;
            this.secondNameTextBox.Size = new System.Drawing.Size(191, 21);
            this.secondNameTextBox.TabIndex = 11;
            // 
            // firstNameTextBox
            // 
            this.firstNameTextBox.Font = new System.Drawing.Font("宋体", 12F);
            this.firstNameTextBox.Location = new System.Drawing.Point(195, 66);
            this.firstNameTextBox.MaxLength = 10;
            this.firstNameTextBox.Multiline = true;
            this.firstNameTextBox.Name = "firstNameTextBox";
            this.firstNameTextBox.Placeholder = null;
            this.firstNameTextBox.SecureTextEntry = false;
            this.firstNameTextBox.Size = new System.Drawing.Size(191, 21);
            this.firstNameTextBox.TabIndex = 10;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.BackColor = System.Drawing.Color.White;
            this.cancelButton.Checked = false;
            this.cancelButton.DefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.cancelButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Font = new System.Drawing.Font("宋体", 12F);
            this.cancelButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.cancelButton.Location = new System.Drawing.Point(240, 474);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 30);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "borderButton1";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.saveButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(143)))), ((int)(((byte)(255)))));
            this.saveButton.FlatAppearance.BorderSize = 0;
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveButton.Font = new System.Drawing.Font("宋体", 12F);
            this.saveButton.ForeColor = System.Drawing.Color.White;
            this.saveButton.Location = new System.Drawing.Point(452, 474);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 30);
            this.saveButton.TabIndex = 8;
            this.saveButton.Text = "daButton1";
            this.saveButton.UseVisualStyleBackColor = false;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // logoTitleLabel
            // 
            this.logoTitleLabel.AutoSize = true;
            this.logoTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.logoTitleLabel.Location = new System.Drawing.Point(88, 310);
            this.logoTitleLabel.Name = "logoTitleLabel";
            this.logoTitleLabel.Size = new System.Drawing.Size(72, 16);
            this.logoTitleLabel.TabIndex = 7;
            this.logoTitleLabel.Text = "daLabel8";
            this.logoTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.logoTitleLabel.Visible = false;
            // 
            // phoneTitleLabel
            // 
            this.phoneTitleLabel.AutoSize = true;
            this.phoneTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.phoneTitleLabel.Location = new System.Drawing.Point(88, 270);
            this.phoneTitleLabel.Name = "phoneTitleLabel";
            this.phoneTitleLabel.Size = new System.Drawing.Size(72, 16);
            this.phoneTitleLabel.TabIndex = 6;
            this.phoneTitleLabel.Text = "daLabel7";
            this.phoneTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // adressTitleLabel
            // 
            this.adressTitleLabel.AutoSize = true;
            this.adressTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.adressTitleLabel.Location = new System.Drawing.Point(88, 231);
            this.adressTitleLabel.Name = "adressTitleLabel";
            this.adressTitleLabel.Size = new System.Drawing.Size(72, 16);
            this.adressTitleLabel.TabIndex = 5;
            this.adressTitleLabel.Text = "daLabel6";
            this.adressTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // orgNameTitleLabel
            // 
            this.orgNameTitleLabel.AutoSize = true;
            this.orgNameTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.orgNameTitleLabel.Location = new System.Drawing.Point(88, 191);
            this.orgNameTitleLabel.Name = "orgNameTitleLabel";
            this.orgNameTitleLabel.Size = new System.Drawing.Size(72, 16);
            this.orgNameTitleLabel.TabIndex = 4;
            this.orgNameTitleLabel.Text = "daLabel5";
            this.orgNameTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // secondNameTitleLabel
            // 
            this.secondNameTitleLabel.AutoSize = true;
            this.secondNameTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.secondNameTitleLabel.Location = new System.Drawing.Point(88, 110);
            this.secondNameTitleLabel.Name = "secondNameTitleLabel";
            this.secondNameTitleLabel.Size = new System.Drawing.Size(72, 16);
            this.secondNameTitleLabel.TabIndex = 3;
            this.secondNameTitleLabel.Text = "daLabel4";
            this.secondNameTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // firstNameTitleLabel
            // 
            this.firstNameTitleLabel.AutoSize = true;
            this.firstNameTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.firstNameTitleLabel.Location = new System.Drawing.Point(88, 66);
            this.firstNameTitleLabel.Name = "firstNameTitleLabel";
            this.firstNameTitleLabel.Size = new System.Drawing.Size(72, 16);
            this.firstNameTitleLabel.TabIndex = 2;
            this.firstNameTitleLabel.Text = "daLabel3";
            this.firstNameTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // orgTitleLabel
            // 
            this.orgTitleLabel.AutoSize = true;
            this.orgTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.orgTitleLabel.Location = new System.Drawing.Point(32, 148);
            this.orgTitleLabel.Name = "orgTitleLabel";
            this.orgTitleLabel.Size = new System.Drawing.Size(72, 16);
            this.orgTitleLabel.TabIndex = 1;
            this.orgTitleLabel.Text = "daLabel2";
            this.orgTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // userTitleLabel
            // 
            this.userTitleLabel.AutoSize = true;
            this.userTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.userTitleLabel.Location = new System.Drawing.Point(32, 28);
            this.userTitleLabel.Name = "userTitleLabel";
            this.userTitleLabel.Size = new System.Drawing.Size(72, 16);
            this.userTitleLabel.TabIndex = 0;
            this.userTitleLabel.Text = "daLabel1";
            this.userTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // deleteButton
            // 
            this.deleteButton.BackColor = System.Drawing.SystemColors.Control;
            this.deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.deleteButton.Location = new System.Drawing.Point(194, 409);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(53, 23);
            this.deleteButton.TabIndex = 16;
            this.deleteButton.Text = ResourceCulture.GetString("accountInfoFormDeleteTitle");
            this.deleteButton.UseVisualStyleBackColor = false;
            this.deleteButton.Visible = false;
            // 
            // readButton
            // 
            this.readButton.BackColor = System.Drawing.SystemColors.Control;
            this.readButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.readButton.Location = new System.Drawing.Point(268, 409);
            this.readButton.Name = "readButton";
            this.readButton.Size = new System.Drawing.Size(53, 23);
            this.readButton.TabIndex = 17;
            this.readButton.Text = ResourceCulture.GetString("accountInfoFormDeleteTitle");
            this.readButton.UseVisualStyleBackColor = false;
            this.readButton.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panel1.Controls.Add(this.logoPx);
            this.panel1.Location = new System.Drawing.Point(194, 310);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(294, 77);
            this.panel1.TabIndex = 18;
            this.panel1.Visible = false;
            // 
            // ptAlertLabel
            // 
            this.ptAlertLabel.AutoSize = true;
            this.ptAlertLabel.Location = new System.Drawing.Point(423, 390);
            this.ptAlertLabel.Name = "ptAlertLabel";
            this.ptAlertLabel.Size = new System.Drawing.Size(65, 12);
            this.ptAlertLabel.TabIndex = 19;
            this.ptAlertLabel.Text = "最大260*80";
            this.ptAlertLabel.Visible = false;
            // 
            // lpPanel1
            // 
            this.lpPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.lpPanel1.Location = new System.Drawing.Point(128, 28);
            this.lpPanel1.Name = "lpPanel1";
            this.lpPanel1.Size = new System.Drawing.Size(607, 16);
            this.lpPanel1.TabIndex = 20;
            // 
            // lpPanel2
            // 
            this.lpPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.lpPanel2.Location = new System.Drawing.Point(128, 148);
            this.lpPanel2.Name = "lpPanel2";
            this.lpPanel2.Size = new System.Drawing.Size(607, 16);
            this.lpPanel2.TabIndex = 21;
            // 
            // AlertSystemSettingBaseInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(788, 537);
            this.Controls.Add(this.lpPanel2);
            this.Controls.Add(this.lpPanel1);
            this.Controls.Add(this.ptAlertLabel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.readButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.phoneTextbox);
            this.Controls.Add(this.adressTextbox);
            this.Controls.Add(this.orgNameTextbox);
            this.Controls.Add(this.secondNameTextBox);
            this.Controls.Add(this.firstNameTextBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.logoTitleLabel);
            this.Controls.Add(this.phoneTitleLabel);
            this.Controls.Add(this.adressTitleLabel);
            this.Controls.Add(this.orgNameTitleLabel);
            this.Controls.Add(this.secondNameTitleLabel);
            this.Controls.Add(this.firstNameTitleLabel);
            this.Controls.Add(this.orgTitleLabel);
            this.Controls.Add(this.userTitleLabel);
            this.Name = "AlertSystemSettingBaseInfoForm";
            this.Text = "AlertSystemSettingBaseInfoForm";
            this.Title = "AlertSystemSettingBaseInfoForm";
            ((System.ComponentModel.ISupportInitialize)(this.logoPx)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private DetectionSystem.Control.DALabel userTitleLabel;
        private DetectionSystem.Control.DALabel orgTitleLabel;
        private DetectionSystem.Control.DALabel firstNameTitleLabel;
        private DetectionSystem.Control.DALabel secondNameTitleLabel;
        private DetectionSystem.Control.DALabel orgNameTitleLabel;
        private DetectionSystem.Control.DALabel adressTitleLabel;
        private DetectionSystem.Control.DALabel phoneTitleLabel;
        private DetectionSystem.Control.DALabel logoTitleLabel;
        private OtherSystem.DAButton saveButton;
        private OtherSystem.BorderButton cancelButton;
        private DetectionSystem.Control.DATextBox firstNameTextBox;
        private DetectionSystem.Control.DATextBox secondNameTextBox;
        private DetectionSystem.Control.DATextBox orgNameTextbox;
        private DetectionSystem.Control.DATextBox adressTextbox;
        private DetectionSystem.Control.DATextBox phoneTextbox;
        private System.Windows.Forms.PictureBox logoPx;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button readButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label ptAlertLabel;
        private DetectionSystem.Views.Control.LinePanel lpPanel1;
        private DetectionSystem.Views.Control.LinePanel lpPanel2;
    }
}
