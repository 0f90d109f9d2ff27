using BasicModule;
using DetectionSystem.Views;
using DetectionSystem.Views.Vendor.Forms;
using Model;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Views.QC
{
    partial class AlertCapacityCalibrationForm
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.linePanel1 = new DetectionSystem.Views.Control.LinePanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pl_device = new System.Windows.Forms.Panel();
            this.lbl_volumn = new DetectionSystem.Control.DALabel();
            this.lbl_deviceName = new DetectionSystem.Control.DALabel();
            this.currentDeviceTitleLabel = new DetectionSystem.Control.DALabel();
            this.rcp_last = new CCCalibratedPanel();
            this.rcp_current = new CCCalibratedPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btn_test = new OtherSystem.DAButton();
            this.btn_calibration = new OtherSystem.DAButton();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.pl_curve_title = new System.Windows.Forms.Panel();
            this.lbl_curve_title = new DetectionSystem.Control.DALabel();
            this.pl_curve = new System.Windows.Forms.Panel();
            this.pl_number = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_quit = new DetectionSystem.Views.Control.AlertButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.pl_device.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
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
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // linePanel1
            // 
            this.linePanel1.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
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
            this.tableLayoutPanel2.Controls.Add(this.rcp_last, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.rcp_current, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 5);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(20, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 180F));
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
            this.lbl_volumn.Font = ResourceCulture.GetFont(12F);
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
            this.lbl_deviceName.Font = ResourceCulture.GetFont(12F);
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
            this.currentDeviceTitleLabel.Font = ResourceCulture.GetFont(12F);
            this.currentDeviceTitleLabel.Location = new System.Drawing.Point(0, 10);
            this.currentDeviceTitleLabel.Name = "currentDeviceTitleLabel";
            this.currentDeviceTitleLabel.Size = new System.Drawing.Size(80, 16);
            this.currentDeviceTitleLabel.TabIndex = 4;
            this.currentDeviceTitleLabel.Text = "当前设备:";
            this.currentDeviceTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rcp_last
            // 
            this.rcp_last.BackColor = System.Drawing.Color.White;
            this.rcp_last.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rcp_last.Location = new System.Drawing.Point(3, 93);
            this.rcp_last.Name = "rcp_last";
            this.rcp_last.Size = new System.Drawing.Size(484, 174);
            this.rcp_last.TabIndex = 1;
            // 
            // rcp_current
            // 
            this.rcp_current.BackColor = System.Drawing.Color.White;
            this.rcp_current.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rcp_current.Location = new System.Drawing.Point(3, 273);
            this.rcp_current.Name = "rcp_current";
            this.rcp_current.Size = new System.Drawing.Size(484, 174);
            this.rcp_current.TabIndex = 2;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 5;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.btn_test, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.btn_calibration, 3, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 450);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 3;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(490, 210);
            this.tableLayoutPanel4.TabIndex = 3;
            // 
            // btn_test
            // 
            this.btn_test.BackColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_test.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_test.FlatAppearance.BorderSize = 0;
            this.btn_test.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_test.Font = ResourceCulture.GetFont(12F);
            this.btn_test.ForeColor = System.Drawing.Color.White;
            this.btn_test.Location = new System.Drawing.Point(130, 10);
            this.btn_test.Margin = new System.Windows.Forms.Padding(0);
            this.btn_test.Name = "btn_test";
            this.btn_test.Size = new System.Drawing.Size(100, 30);
            this.btn_test.TabIndex = 0;
            this.btn_test.Text = "定标测试";
            this.btn_test.UseVisualStyleBackColor = false;
            this.btn_test.Click += new System.EventHandler(this.daButton1_Click);
            // 
            // btn_calibration
            // 
            this.btn_calibration.BackColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_calibration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_calibration.FlatAppearance.BorderSize = 0;
            this.btn_calibration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_calibration.Font = ResourceCulture.GetFont(12F);
            this.btn_calibration.ForeColor = System.Drawing.Color.White;
            this.btn_calibration.Location = new System.Drawing.Point(260, 10);
            this.btn_calibration.Margin = new System.Windows.Forms.Padding(0);
            this.btn_calibration.Name = "btn_calibration";
            this.btn_calibration.Size = new System.Drawing.Size(100, 30);
            this.btn_calibration.TabIndex = 1;
            this.btn_calibration.Text = "校准";
            this.btn_calibration.UseVisualStyleBackColor = false;
            this.btn_calibration.Click += new System.EventHandler(this.btn_calibration_Click);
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
            this.pl_curve_title.Controls.Add(this.lbl_curve_title);
            this.pl_curve_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_curve_title.Location = new System.Drawing.Point(0, 0);
            this.pl_curve_title.Margin = new System.Windows.Forms.Padding(0);
            this.pl_curve_title.Name = "pl_curve_title";
            this.pl_curve_title.Size = new System.Drawing.Size(672, 130);
            this.pl_curve_title.TabIndex = 3;
            // 
            // lbl_curve_title
            // 
            this.lbl_curve_title.AutoSize = true;
            this.lbl_curve_title.Font = ResourceCulture.GetFont(12F);
            this.lbl_curve_title.Location = new System.Drawing.Point(209, 43);
            this.lbl_curve_title.Name = "lbl_curve_title";
            this.lbl_curve_title.Size = new System.Drawing.Size(328, 16);
            this.lbl_curve_title.TabIndex = 0;
            this.lbl_curve_title.Text = "请用中流量（1.5 — 5L/s）匀速推定标筒3次";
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
            this.btn_quit.Font = ResourceCulture.GetFont(10.5F);
            this.btn_quit.ForeColor = System.Drawing.Color.Black;
            this.btn_quit.Image = DetectionSystem.Properties.Resources.Drop_Out;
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
            // AlertCapacityCalibrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1300, 660);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AlertCapacityCalibrationForm";
            this.Text = "AlertCapacityCalibrationForm";
            this.Title = "AlertCapacityCalibrationForm";
            this.Load += new System.EventHandler(this.AlertCapacityCalibrationForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.pl_device.ResumeLayout(false);
            this.pl_device.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.pl_curve_title.ResumeLayout(false);
            this.pl_curve_title.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DetectionSystem.Views.Control.LinePanel linePanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel pl_device;
        private CCCalibratedPanel rcp_last;
        private CCCalibratedPanel rcp_current;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Panel pl_curve;
        private System.Windows.Forms.Panel pl_number;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pl_curve_title;
        private DetectionSystem.Views.Control.AlertButton btn_quit;
        private DetectionSystem.Control.DALabel lbl_curve_title;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private OtherSystem.DAButton btn_test;
        private OtherSystem.DAButton btn_calibration;
        private DetectionSystem.Control.DALabel lbl_deviceName;
        private DetectionSystem.Control.DALabel currentDeviceTitleLabel;
        private DetectionSystem.Control.DALabel lbl_volumn;
    }
}
