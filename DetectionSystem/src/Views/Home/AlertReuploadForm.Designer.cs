namespace DetectionSystem.Views.Home
{
    partial class AlertReuploadForm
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

        private void InitializeComponent()
        {
            this.daLabel1 = new DetectionSystem.Control.DALabel();
            this.lbl_total_count = new DetectionSystem.Control.DALabel();
            this.lbl_success_count = new DetectionSystem.Control.DALabel();
            this.daLabel3 = new DetectionSystem.Control.DALabel();
            this.lbl_fail_count = new DetectionSystem.Control.DALabel();
            this.daLabel4 = new DetectionSystem.Control.DALabel();
            this.pb_loading = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.lbl_current_per = new DetectionSystem.Control.DALabel();
            this.lbl_note1 = new DetectionSystem.Control.DALabel();
            this.lbl_note2 = new DetectionSystem.Control.DALabel();
            this.btn_reupload = new OtherSystem.DAButton();
            this.btn_close = new OtherSystem.BorderButton();
            this.rtb_content = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // daLabel1
            // 
            this.daLabel1.AutoSize = true;
            this.daLabel1.Font = ResourceCulture.GetFont(9F);
            this.daLabel1.Location = new System.Drawing.Point(36, 20);
            this.daLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.daLabel1.Name = "daLabel1";
            this.daLabel1.Size = new System.Drawing.Size(77, 12);
            this.daLabel1.TabIndex = 0;
            this.daLabel1.Text = "需重传记录：";
            this.daLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_total_count
            // 
            this.lbl_total_count.AutoSize = true;
            this.lbl_total_count.Font = ResourceCulture.GetFont(9F);
            this.lbl_total_count.Location = new System.Drawing.Point(113, 20);
            this.lbl_total_count.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_total_count.Name = "lbl_total_count";
            this.lbl_total_count.Size = new System.Drawing.Size(11, 12);
            this.lbl_total_count.TabIndex = 1;
            this.lbl_total_count.Text = "0";
            this.lbl_total_count.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_success_count
            // 
            this.lbl_success_count.AutoSize = true;
            this.lbl_success_count.Font = ResourceCulture.GetFont(9F);
            this.lbl_success_count.Location = new System.Drawing.Point(228, 20);
            this.lbl_success_count.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_success_count.Name = "lbl_success_count";
            this.lbl_success_count.Size = new System.Drawing.Size(11, 12);
            this.lbl_success_count.TabIndex = 3;
            this.lbl_success_count.Text = "0";
            this.lbl_success_count.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // daLabel3
            // 
            this.daLabel3.AutoSize = true;
            this.daLabel3.Font = ResourceCulture.GetFont(9F);
            this.daLabel3.Location = new System.Drawing.Point(163, 20);
            this.daLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.daLabel3.Name = "daLabel3";
            this.daLabel3.Size = new System.Drawing.Size(65, 12);
            this.daLabel3.TabIndex = 2;
            this.daLabel3.Text = "重传成功：";
            this.daLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_fail_count
            // 
            this.lbl_fail_count.AutoSize = true;
            this.lbl_fail_count.Font = ResourceCulture.GetFont(9F);
            this.lbl_fail_count.Location = new System.Drawing.Point(358, 20);
            this.lbl_fail_count.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_fail_count.Name = "lbl_fail_count";
            this.lbl_fail_count.Size = new System.Drawing.Size(11, 12);
            this.lbl_fail_count.TabIndex = 5;
            this.lbl_fail_count.Text = "0";
            this.lbl_fail_count.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // daLabel4
            // 
            this.daLabel4.AutoSize = true;
            this.daLabel4.Font = ResourceCulture.GetFont(9F);
            this.daLabel4.Location = new System.Drawing.Point(293, 20);
            this.daLabel4.Margin = new System.Windows.Forms.Padding(0);
            this.daLabel4.Name = "daLabel4";
            this.daLabel4.Size = new System.Drawing.Size(65, 12);
            this.daLabel4.TabIndex = 4;
            this.daLabel4.Text = "重传失败：";
            this.daLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pb_loading
            // 
            this.pb_loading.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.pb_loading.Location = new System.Drawing.Point(46, 60);
            this.pb_loading.Margin = new System.Windows.Forms.Padding(0);
            this.pb_loading.Name = "pb_loading";
            this.pb_loading.Size = new System.Drawing.Size(302, 8);
            this.pb_loading.Style = default(DevComponents.DotNetBar.eDotNetBarStyle);
            this.pb_loading.TabIndex = 6;
            this.pb_loading.Text = "progressBarX1";
            // 
            // lbl_current_per
            // 
            this.lbl_current_per.AutoSize = true;
            this.lbl_current_per.Font = ResourceCulture.GetFont(9F);
            this.lbl_current_per.Location = new System.Drawing.Point(358, 57);
            this.lbl_current_per.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_current_per.Name = "lbl_current_per";
            this.lbl_current_per.Size = new System.Drawing.Size(17, 12);
            this.lbl_current_per.TabIndex = 7;
            this.lbl_current_per.Text = "0%";
            this.lbl_current_per.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_note1
            // 
            this.lbl_note1.AutoSize = true;
            this.lbl_note1.Font = ResourceCulture.GetFont(9F);
            this.lbl_note1.Location = new System.Drawing.Point(41, 93);
            this.lbl_note1.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_note1.Name = "lbl_note1";
            this.lbl_note1.Size = new System.Drawing.Size(341, 12);
            this.lbl_note1.TabIndex = 8;
            this.lbl_note1.Text = "注：1.只重传肺功能检查结果接口传输失败的已报告检查单记录";
            this.lbl_note1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_note2
            // 
            this.lbl_note2.AutoSize = true;
            this.lbl_note2.Font = ResourceCulture.GetFont(9F);
            this.lbl_note2.Location = new System.Drawing.Point(70, 115);
            this.lbl_note2.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_note2.Name = "lbl_note2";
            this.lbl_note2.Size = new System.Drawing.Size(329, 12);
            this.lbl_note2.TabIndex = 9;
            this.lbl_note2.Text = "2.重传过程中，您无法操作软件系统，请勿在此期间关闭电脑";
            this.lbl_note2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_reupload
            // 
            this.btn_reupload.BackColor = System.Drawing.Color.FromArgb(4, 143, 255);
            this.btn_reupload.FlatAppearance.BorderSize = 0;
            this.btn_reupload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_reupload.Font = ResourceCulture.GetFont(12F);
            this.btn_reupload.ForeColor = System.Drawing.Color.White;
            this.btn_reupload.Location = new System.Drawing.Point(230, 251);
            this.btn_reupload.Margin = new System.Windows.Forms.Padding(0);
            this.btn_reupload.Name = "btn_reupload";
            this.btn_reupload.Size = new System.Drawing.Size(100, 30);
            this.btn_reupload.TabIndex = 10;
            this.btn_reupload.Text = "重 传";
            this.btn_reupload.UseVisualStyleBackColor = false;
            this.btn_reupload.Click += new System.EventHandler(this.btn_reupload_Click);
            // 
            // btn_close
            // 
            this.btn_close.BackColor = System.Drawing.Color.White;
            this.btn_close.Checked = false;
            this.btn_close.DefaultColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_close.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_close.Font = ResourceCulture.GetFont(12F);
            this.btn_close.ForeColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_close.Location = new System.Drawing.Point(110, 251);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(100, 30);
            this.btn_close.TabIndex = 11;
            this.btn_close.Text = "关 闭";
            this.btn_close.UseVisualStyleBackColor = false;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // rtb_content
            // 
            this.rtb_content.Location = new System.Drawing.Point(46, 139);
            this.rtb_content.Name = "rtb_content";
            this.rtb_content.Size = new System.Drawing.Size(348, 96);
            this.rtb_content.TabIndex = 12;
            this.rtb_content.Text = "";
            this.rtb_content.TextChanged += new System.EventHandler(this.rtb_content_TextChanged);
            // 
            // AlertReuploadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 304);
            this.Controls.Add(this.rtb_content);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_reupload);
            this.Controls.Add(this.lbl_note2);
            this.Controls.Add(this.lbl_note1);
            this.Controls.Add(this.lbl_current_per);
            this.Controls.Add(this.pb_loading);
            this.Controls.Add(this.lbl_fail_count);
            this.Controls.Add(this.daLabel4);
            this.Controls.Add(this.lbl_success_count);
            this.Controls.Add(this.daLabel3);
            this.Controls.Add(this.lbl_total_count);
            this.Controls.Add(this.daLabel1);
            this.Name = "AlertReuploadForm";
            this.Text = "AlertReuploadForm";
            this.Title = "AlertReuploadForm";
            this.Load += new System.EventHandler(this.AlertReuploadForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private DetectionSystem.Control.DALabel daLabel1;
        private DetectionSystem.Control.DALabel lbl_total_count;
        private DetectionSystem.Control.DALabel lbl_success_count;
        private DetectionSystem.Control.DALabel daLabel3;
        private DetectionSystem.Control.DALabel lbl_fail_count;
        private DetectionSystem.Control.DALabel daLabel4;
        private DevComponents.DotNetBar.Controls.ProgressBarX pb_loading;
        private DetectionSystem.Control.DALabel lbl_current_per;
        private DetectionSystem.Control.DALabel lbl_note1;
        private DetectionSystem.Control.DALabel lbl_note2;
        private OtherSystem.DAButton btn_reupload;
        private OtherSystem.BorderButton btn_close;
        private System.Windows.Forms.RichTextBox rtb_content;
    }
}
