namespace DetectionSystem.Views.SystemSetting
{
    partial class AlertSystemSettingDataSyncForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rb_open = new System.Windows.Forms.RadioButton();
            this.rb_close = new System.Windows.Forms.RadioButton();
            this.pl_alert = new System.Windows.Forms.PictureBox();
            this.lbl_alert = new DetectionSystem.Control.DALabel();
            this.btn_save = new OtherSystem.DAButton();
            this.tb_password = new DetectionSystem.Control.DATextBox();
            this.lbl_password = new DetectionSystem.Control.DALabel();
            this.lbl_alert4 = new DetectionSystem.Control.DALabel();
            this.lbl_alert3 = new DetectionSystem.Control.DALabel();
            this.lbl_alert2 = new DetectionSystem.Control.DALabel();
            this.lbl_alert1 = new DetectionSystem.Control.DALabel();
            this.lbl_alert0 = new DetectionSystem.Control.DALabel();
            this.daLabel1 = new DetectionSystem.Control.DALabel();
            ((System.ComponentModel.ISupportInitialize)(this.pl_alert)).BeginInit();
            this.SuspendLayout();
            // 
            // rb_open
            // 
            this.rb_open.AutoSize = true;
            this.rb_open.Font = ResourceCulture.GetFont(10.5F);
            this.rb_open.Location = new System.Drawing.Point(178, 32);
            this.rb_open.Name = "rb_open";
            this.rb_open.Size = new System.Drawing.Size(53, 18);
            this.rb_open.TabIndex = 1;
            this.rb_open.TabStop = true;
            this.rb_open.Text = "开启";
            this.rb_open.UseVisualStyleBackColor = true;
            this.rb_open.CheckedChanged += new System.EventHandler(this.rb_open_CheckedChanged);
            // 
            // rb_close
            // 
            this.rb_close.AutoSize = true;
            this.rb_close.Font = ResourceCulture.GetFont(10.5F);
            this.rb_close.Location = new System.Drawing.Point(254, 33);
            this.rb_close.Name = "rb_close";
            this.rb_close.Size = new System.Drawing.Size(53, 18);
            this.rb_close.TabIndex = 2;
            this.rb_close.TabStop = true;
            this.rb_close.Text = ResourceCulture.GetString("mainFormCloseTitle") ;
            this.rb_close.UseVisualStyleBackColor = true;
            // 
            // pl_alert
            // 
            this.pl_alert.BackgroundImage = global::DetectionSystem.Properties.Resources.question;
            this.pl_alert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pl_alert.Location = new System.Drawing.Point(32, 80);
            this.pl_alert.Margin = new System.Windows.Forms.Padding(0);
            this.pl_alert.Name = "pl_alert";
            this.pl_alert.Size = new System.Drawing.Size(16, 16);
            this.pl_alert.TabIndex = 3;
            this.pl_alert.TabStop = false;
            // 
            // lbl_alert
            // 
            this.lbl_alert.AutoSize = true;
            this.lbl_alert.Font = ResourceCulture.GetFont(9F);
            this.lbl_alert.Location = new System.Drawing.Point(31, 277);
            this.lbl_alert.Name = "lbl_alert";
            this.lbl_alert.Size = new System.Drawing.Size(53, 12);
            this.lbl_alert.TabIndex = 12;
            this.lbl_alert.Text = "daLabel3";
            this.lbl_alert.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_save
            // 
            this.btn_save.BackColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_save.FlatAppearance.BorderSize = 0;
            this.btn_save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_save.Font = ResourceCulture.GetFont(12F);
            this.btn_save.ForeColor = System.Drawing.Color.White;
            this.btn_save.Location = new System.Drawing.Point(398, 474);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(100, 30);
            this.btn_save.TabIndex = 11;
            this.btn_save.Text = ResourceCulture.GetString("editPatientFormSaveTitle") ;
            this.btn_save.UseVisualStyleBackColor = false;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // tb_password
            // 
            this.tb_password.Font = ResourceCulture.GetFont(12F);
            this.tb_password.Location = new System.Drawing.Point(113, 238);
            this.tb_password.Multiline = false;
            this.tb_password.Name = "tb_password";
            this.tb_password.Placeholder = null;
            this.tb_password.SecureTextEntry = false;
            this.tb_password.Size = new System.Drawing.Size(385, 21);
            this.tb_password.TabIndex = 10;
            this.tb_password.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_password_KeyDown);
            // 
            // lbl_password
            // 
            this.lbl_password.AutoSize = true;
            this.lbl_password.Font = ResourceCulture.GetFont(12F);
            this.lbl_password.Location = new System.Drawing.Point(30, 240);
            this.lbl_password.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_password.Name = "lbl_password";
            this.lbl_password.Size = new System.Drawing.Size(80, 16);
            this.lbl_password.TabIndex = 9;
            this.lbl_password.Text = "登陆密码:";
            this.lbl_password.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_alert4
            // 
            this.lbl_alert4.AutoSize = true;
            this.lbl_alert4.Font = ResourceCulture.GetFont(10.5F);
            this.lbl_alert4.Location = new System.Drawing.Point(48, 188);
            this.lbl_alert4.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_alert4.Name = "lbl_alert4";
            this.lbl_alert4.Size = new System.Drawing.Size(168, 14);
            this.lbl_alert4.TabIndex = 8;
            this.lbl_alert4.Text = "（4）更换电脑绑定账号。";
            this.lbl_alert4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_alert3
            // 
            this.lbl_alert3.AutoSize = true;
            this.lbl_alert3.Font = ResourceCulture.GetFont(10.5F);
            this.lbl_alert3.Location = new System.Drawing.Point(48, 164);
            this.lbl_alert3.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_alert3.Name = "lbl_alert3";
            this.lbl_alert3.Size = new System.Drawing.Size(140, 14);
            this.lbl_alert3.TabIndex = 7;
            this.lbl_alert3.Text = "（3）本系统被卸载；";
            this.lbl_alert3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_alert2
            // 
            this.lbl_alert2.AutoSize = true;
            this.lbl_alert2.Font = ResourceCulture.GetFont(10.5F);
            this.lbl_alert2.Location = new System.Drawing.Point(48, 140);
            this.lbl_alert2.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_alert2.Name = "lbl_alert2";
            this.lbl_alert2.Size = new System.Drawing.Size(308, 14);
            this.lbl_alert2.TabIndex = 6;
            this.lbl_alert2.Text = "（2）本系统的安装目录或程序文件被意外删除；";
            this.lbl_alert2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_alert1
            // 
            this.lbl_alert1.AutoSize = true;
            this.lbl_alert1.Font = ResourceCulture.GetFont(10.5F);
            this.lbl_alert1.Location = new System.Drawing.Point(48, 116);
            this.lbl_alert1.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_alert1.Name = "lbl_alert1";
            this.lbl_alert1.Size = new System.Drawing.Size(210, 14);
            this.lbl_alert1.TabIndex = 5;
            this.lbl_alert1.Text = "（1）电脑硬盘或操作系统损坏；";
            this.lbl_alert1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_alert0
            // 
            this.lbl_alert0.AutoSize = true;
            this.lbl_alert0.Font = ResourceCulture.GetFont(10.5F);
            this.lbl_alert0.Location = new System.Drawing.Point(57, 80);
            this.lbl_alert0.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_alert0.Name = "lbl_alert0";
            this.lbl_alert0.Size = new System.Drawing.Size(427, 14);
            this.lbl_alert0.TabIndex = 4;
            this.lbl_alert0.Text = "如果关闭数据自动同步功能，当出现以下情况时，数据可能会丢失：";
            this.lbl_alert0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // daLabel1
            // 
            this.daLabel1.AutoSize = true;
            this.daLabel1.Font = ResourceCulture.GetFont(12F);
            this.daLabel1.Location = new System.Drawing.Point(30, 33);
            this.daLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.daLabel1.Name = "daLabel1";
            this.daLabel1.Size = new System.Drawing.Size(136, 16);
            this.daLabel1.TabIndex = 0;
            this.daLabel1.Text = "数据自动同步选择";
            this.daLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AlertSystemSettingDataSyncForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(906, 530);
            this.Controls.Add(this.lbl_alert);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.tb_password);
            this.Controls.Add(this.lbl_password);
            this.Controls.Add(this.lbl_alert4);
            this.Controls.Add(this.lbl_alert3);
            this.Controls.Add(this.lbl_alert2);
            this.Controls.Add(this.lbl_alert1);
            this.Controls.Add(this.lbl_alert0);
            this.Controls.Add(this.pl_alert);
            this.Controls.Add(this.rb_close);
            this.Controls.Add(this.rb_open);
            this.Controls.Add(this.daLabel1);
            this.Name = "AlertSystemSettingDataSyncForm";
            this.Text = "AlertSystemSettingDataSyncForm";
            this.Load += new System.EventHandler(this.AlertSystemSettingDataSyncForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pl_alert)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DetectionSystem.Control.DALabel daLabel1;
        private System.Windows.Forms.RadioButton rb_open;
        private System.Windows.Forms.RadioButton rb_close;
        private System.Windows.Forms.PictureBox pl_alert;
        private DetectionSystem.Control.DALabel lbl_alert0;
        private DetectionSystem.Control.DALabel lbl_alert1;
        private DetectionSystem.Control.DALabel lbl_alert2;
        private DetectionSystem.Control.DALabel lbl_alert3;
        private DetectionSystem.Control.DALabel lbl_alert4;
        private DetectionSystem.Control.DALabel lbl_password;
        private DetectionSystem.Control.DATextBox tb_password;
        private OtherSystem.DAButton btn_save;
        private DetectionSystem.Control.DALabel lbl_alert;
    }
}
