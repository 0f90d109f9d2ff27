using DetectionSystem.Views.LungFuncation.Controls;

namespace DetectionSystem.Views.QC
{
    partial class AlertLinearVerificationForm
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.linePanel1 = new DetectionSystem.Views.Control.LinePanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pl_device = new System.Windows.Forms.Panel();
            this.lbl_volumn = new DetectionSystem.Control.DALabel();
            this.lbl_deviceName = new DetectionSystem.Control.DALabel();
            this.currentDeviceTitleLabel = new DetectionSystem.Control.DALabel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btn_test = new OtherSystem.DAButton();
            this.btn_report = new OtherSystem.DAButton();
            this.ldp_data = new LVDataPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.tip_title = new TitleItemPanel();
            this.lbl_result = new DetectionSystem.Control.DALabel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.pl_curve_title = new System.Windows.Forms.Panel();
            this.lbl_high = new DetectionSystem.Control.DALabel();
            this.lbl_mid = new DetectionSystem.Control.DALabel();
            this.lbl_low = new DetectionSystem.Control.DALabel();
            this.lbl_curve_title = new DetectionSystem.Control.DALabel();
            this.pl_curve = new System.Windows.Forms.Panel();
            this.pl_number = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_quit = new DetectionSystem.Views.Control.AlertButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.pl_device.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.pl_curve_title.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 490F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.linePanel1, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 4, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1300, 660);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // linePanel1
            // 
            this.linePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.linePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linePanel1.Location = new System.Drawing.Point(530, 0);
            this.linePanel1.Margin = new System.Windows.Forms.Padding(0);
            this.linePanel1.Name = "linePanel1";
            this.linePanel1.Size = new System.Drawing.Size(10, 660);
            this.linePanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.pl_device, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.ldp_data, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel5, 0, 4);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(20, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(490, 660);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // pl_device
            // 
            this.pl_device.Controls.Add(this.lbl_volumn);
            this.pl_device.Controls.Add(this.lbl_deviceName);
            this.pl_device.Controls.Add(this.currentDeviceTitleLabel);
            this.pl_device.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_device.Location = new System.Drawing.Point(0, 20);
            this.pl_device.Margin = new System.Windows.Forms.Padding(0);
            this.pl_device.Name = "pl_device";
            this.pl_device.Size = new System.Drawing.Size(490, 40);
            this.pl_device.TabIndex = 0;
            // 
            // lbl_volumn
            // 
            this.lbl_volumn.AutoSize = true;
            this.lbl_volumn.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_volumn.Location = new System.Drawing.Point(293, 10);
            this.lbl_volumn.Name = "lbl_volumn";
            this.lbl_volumn.Size = new System.Drawing.Size(136, 16);
            this.lbl_volumn.TabIndex = 6;
            this.lbl_volumn.Text = "校准仪：3L定标筒";
            this.lbl_volumn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_deviceName
            // 
            this.lbl_deviceName.AutoSize = true;
            this.lbl_deviceName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_deviceName.Location = new System.Drawing.Point(76, 10);
            this.lbl_deviceName.Name = "lbl_deviceName";
            this.lbl_deviceName.Size = new System.Drawing.Size(168, 16);
            this.lbl_deviceName.TabIndex = 5;
            this.lbl_deviceName.Text = "【PF680】22111000008";
            this.lbl_deviceName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // currentDeviceTitleLabel
            // 
            this.currentDeviceTitleLabel.AutoSize = true;
            this.currentDeviceTitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.currentDeviceTitleLabel.Location = new System.Drawing.Point(0, 10);
            this.currentDeviceTitleLabel.Name = "currentDeviceTitleLabel";
            this.currentDeviceTitleLabel.Size = new System.Drawing.Size(80, 16);
            this.currentDeviceTitleLabel.TabIndex = 4;
            this.currentDeviceTitleLabel.Text = "当前设备:";
            this.currentDeviceTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 5;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.btn_test, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.btn_report, 3, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 485);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 3;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(490, 175);
            this.tableLayoutPanel4.TabIndex = 3;
            // 
            // btn_test
            // 
            this.btn_test.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_test.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_test.FlatAppearance.BorderSize = 0;
            this.btn_test.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_test.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_test.ForeColor = System.Drawing.Color.White;
            this.btn_test.Location = new System.Drawing.Point(105, 10);
            this.btn_test.Margin = new System.Windows.Forms.Padding(0);
            this.btn_test.Name = "btn_test";
            this.btn_test.Size = new System.Drawing.Size(150, 30);
            this.btn_test.TabIndex = 0;
            this.btn_test.Text = "验证测试";
            this.btn_test.UseVisualStyleBackColor = false;
            this.btn_test.Click += new System.EventHandler(this.btn_test_Click);
            // 
            // btn_report
            // 
            this.btn_report.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_report.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_report.FlatAppearance.BorderSize = 0;
            this.btn_report.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_report.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_report.ForeColor = System.Drawing.Color.White;
            this.btn_report.Location = new System.Drawing.Point(285, 10);
            this.btn_report.Margin = new System.Windows.Forms.Padding(0);
            this.btn_report.Name = "btn_report";
            this.btn_report.Size = new System.Drawing.Size(100, 30);
            this.btn_report.TabIndex = 1;
            this.btn_report.UseVisualStyleBackColor = false;
            this.btn_report.Click += new System.EventHandler(this.btn_calibration_Click);
            // 
            // ldp_data
            // 
            this.ldp_data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ldp_data.Location = new System.Drawing.Point(3, 93);
            this.ldp_data.Name = "ldp_data";
            this.ldp_data.Size = new System.Drawing.Size(484, 294);
            this.ldp_data.TabIndex = 4;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 3;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.Controls.Add(this.tip_title, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.lbl_result, 1, 2);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 390);
            this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(490, 95);
            this.tableLayoutPanel5.TabIndex = 5;
            // 
            // tip_title
            // 
            this.tip_title.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel5.SetColumnSpan(this.tip_title, 3);
            this.tip_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tip_title.Location = new System.Drawing.Point(0, 0);
            this.tip_title.Margin = new System.Windows.Forms.Padding(0);
            this.tip_title.Name = "tip_title";
            this.tip_title.Size = new System.Drawing.Size(490, 20);
            this.tip_title.TabIndex = 5;
            // 
            // lbl_result
            // 
            this.lbl_result.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_result.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_result.Location = new System.Drawing.Point(23, 30);
            this.lbl_result.Name = "lbl_result";
            this.lbl_result.Size = new System.Drawing.Size(444, 65);
            this.lbl_result.TabIndex = 6;
            this.lbl_result.Text = "daLabel2";
            this.lbl_result.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 88F));
            this.tableLayoutPanel3.Controls.Add(this.pl_curve_title, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.pl_curve, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.pl_number, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(540, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(760, 660);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // pl_curve_title
            // 
            this.pl_curve_title.Controls.Add(this.lbl_high);
            this.pl_curve_title.Controls.Add(this.lbl_mid);
            this.pl_curve_title.Controls.Add(this.lbl_low);
            this.pl_curve_title.Controls.Add(this.lbl_curve_title);
            this.pl_curve_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_curve_title.Location = new System.Drawing.Point(0, 0);
            this.pl_curve_title.Margin = new System.Windows.Forms.Padding(0);
            this.pl_curve_title.Name = "pl_curve_title";
            this.pl_curve_title.Size = new System.Drawing.Size(672, 130);
            this.pl_curve_title.TabIndex = 3;
            // 
            // lbl_high
            // 
            this.lbl_high.AutoSize = true;
            this.lbl_high.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_high.Location = new System.Drawing.Point(446, 95);
            this.lbl_high.Name = "lbl_high";
            this.lbl_high.Size = new System.Drawing.Size(80, 16);
            this.lbl_high.TabIndex = 3;
            this.lbl_high.Text = "高：>5L/s";
            this.lbl_high.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_mid
            // 
            this.lbl_mid.AutoSize = true;
            this.lbl_mid.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_mid.Location = new System.Drawing.Point(333, 95);
            this.lbl_mid.Name = "lbl_mid";
            this.lbl_mid.Size = new System.Drawing.Size(104, 16);
            this.lbl_mid.TabIndex = 2;
            this.lbl_mid.Text = "中：1.5~5L/s";
            this.lbl_mid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_low
            // 
            this.lbl_low.AutoSize = true;
            this.lbl_low.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_low.Location = new System.Drawing.Point(229, 95);
            this.lbl_low.Name = "lbl_low";
            this.lbl_low.Size = new System.Drawing.Size(96, 16);
            this.lbl_low.TabIndex = 1;
            this.lbl_low.Text = "低：<1.5L/s";
            this.lbl_low.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_curve_title
            // 
            this.lbl_curve_title.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_curve_title.Location = new System.Drawing.Point(154, 20);
            this.lbl_curve_title.Name = "lbl_curve_title";
            this.lbl_curve_title.Size = new System.Drawing.Size(412, 60);
            this.lbl_curve_title.TabIndex = 0;
            this.lbl_curve_title.Text = "请分别以低、中、高3种不同的流量进行推拉，每种操作至少3\r\n次";
            this.lbl_curve_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pl_curve
            // 
            this.pl_curve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_curve.Location = new System.Drawing.Point(0, 130);
            this.pl_curve.Margin = new System.Windows.Forms.Padding(0);
            this.pl_curve.Name = "pl_curve";
            this.pl_curve.Size = new System.Drawing.Size(672, 530);
            this.pl_curve.TabIndex = 0;
            // 
            // pl_number
            // 
            this.pl_number.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_number.Location = new System.Drawing.Point(672, 130);
            this.pl_number.Margin = new System.Windows.Forms.Padding(0);
            this.pl_number.Name = "pl_number";
            this.pl_number.Size = new System.Drawing.Size(88, 530);
            this.pl_number.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_quit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(672, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(88, 130);
            this.panel1.TabIndex = 2;
            // 
            // btn_quit
            // 
            this.btn_quit.BackColor = System.Drawing.Color.White;
            this.btn_quit.FlatAppearance.BorderSize = 0;
            this.btn_quit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_quit.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_quit.ForeColor = System.Drawing.Color.Black;
            this.btn_quit.Image = global::DetectionSystem.Properties.Resources.Drop_Out;
            this.btn_quit.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btn_quit.Location = new System.Drawing.Point(1, 30);
            this.btn_quit.Margin = new System.Windows.Forms.Padding(0);
            this.btn_quit.Name = "btn_quit";
            this.btn_quit.Size = new System.Drawing.Size(72, 66);
            this.btn_quit.TabIndex = 0;
            this.btn_quit.Text = "退出测试";
            this.btn_quit.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn_quit.UseVisualStyleBackColor = false;
            this.btn_quit.Click += new System.EventHandler(this.btn_quit_Click);
            // 
            // AlertLinearVerificationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1300, 660);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AlertLinearVerificationForm";
            this.Text = "AlertLinearVerificationForm";
            this.Title = "AlertLinearVerificationForm";
            this.Load += new System.EventHandler(this.AlertLinearVerificationForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.pl_device.ResumeLayout(false);
            this.pl_device.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.pl_curve_title.ResumeLayout(false);
            this.pl_curve_title.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DetectionSystem.Views.Control.AlertButton btn_quit;
        private System.Windows.Forms.Panel pl_number;
        private DetectionSystem.Control.DALabel lbl_curve_title;
        private System.Windows.Forms.Panel pl_curve_title;
        private System.Windows.Forms.Panel pl_device;
        private DetectionSystem.Control.DALabel lbl_volumn;
        private DetectionSystem.Control.DALabel lbl_deviceName;
        private DetectionSystem.Control.DALabel currentDeviceTitleLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Panel pl_curve;
        private System.Windows.Forms.Panel panel1;
        private OtherSystem.DAButton btn_test;
        private OtherSystem.DAButton btn_report;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private DetectionSystem.Views.Control.LinePanel linePanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private LVDataPanel ldp_data;
        private DetectionSystem.Control.DALabel lbl_low;
        private DetectionSystem.Control.DALabel lbl_high;
        private DetectionSystem.Control.DALabel lbl_mid;
        private TitleItemPanel tip_title;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private DetectionSystem.Control.DALabel lbl_result;
    }
}
