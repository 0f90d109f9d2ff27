using System;
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Control;
using BasicModule;
using DetectionSystem.Views.Vendor.Control;
using DetectionSystem.Views.Control;
using Tool;

namespace DetectionSystem.Views.Home
{
    partial class PatientHomeForm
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
            this.contentPanel = new System.Windows.Forms.Panel();
            this.navPanel = new System.Windows.Forms.Panel();
            this.pl_baseInfo = new System.Windows.Forms.Panel();
            this.lbl_SexAndBirth = new DetectionSystem.Control.DALabel();
            this.lbl_name = new DetectionSystem.Control.DALabel();
            this.linePanel3 = new DetectionSystem.Views.Control.LinePanel();
            this.btn_edit = new OtherSystem.BorderButton();
            this.navPanel.SuspendLayout();
            this.pl_baseInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.Color.White;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(120, 0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(965, 791);
            this.contentPanel.TabIndex = 16;
            // 
            // navPanel
            // 
            this.navPanel.Controls.Add(this.pl_baseInfo);
            this.navPanel.Controls.Add(this.linePanel3);
            this.navPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.navPanel.Location = new System.Drawing.Point(0, 0);
            this.navPanel.Name = "navPanel";
            this.navPanel.Size = new System.Drawing.Size(120, 791);
            this.navPanel.TabIndex = 15;
            // 
            // pl_baseInfo
            // 
            this.pl_baseInfo.Controls.Add(this.btn_edit);
            this.pl_baseInfo.Controls.Add(this.lbl_SexAndBirth);
            this.pl_baseInfo.Controls.Add(this.lbl_name);
            this.pl_baseInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pl_baseInfo.Location = new System.Drawing.Point(0, 0);
            this.pl_baseInfo.Name = "pl_baseInfo";
            this.pl_baseInfo.Size = new System.Drawing.Size(119, 101);
            this.pl_baseInfo.TabIndex = 15;
            // 
            // lbl_SexAndBirth
            // 
            this.lbl_SexAndBirth.AutoSize = true;
            this.lbl_SexAndBirth.Font = ResourceCulture.GetFont(9f);
            this.lbl_SexAndBirth.Location = new System.Drawing.Point(10, 45);
            this.lbl_SexAndBirth.Name = "lbl_SexAndBirth";
            this.lbl_SexAndBirth.Size = new System.Drawing.Size(83, 12);
            this.lbl_SexAndBirth.TabIndex = 1;
            this.lbl_SexAndBirth.Text = "男 1992-11-13";
            this.lbl_SexAndBirth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_name
            // 
            this.lbl_name.Font = ResourceCulture.GetFont(9f);
            this.lbl_name.Location = new System.Drawing.Point(10, 8);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Size = new System.Drawing.Size(100, 30);
            this.lbl_name.TabIndex = 0;
            this.lbl_name.Text = "admin";
            this.lbl_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linePanel3
            // 
            this.linePanel3.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
            this.linePanel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.linePanel3.Location = new System.Drawing.Point(119, 0);
            this.linePanel3.Name = "linePanel3";
            this.linePanel3.Size = new System.Drawing.Size(1, 791);
            this.linePanel3.TabIndex = 14;
            // 
            // btn_edit
            // 
            this.btn_edit.BackColor = System.Drawing.Color.White;
            this.btn_edit.Checked = false;
            this.btn_edit.DefaultColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_edit.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_edit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_edit.Font = ResourceCulture.GetFont(10.5f);
            this.btn_edit.ForeColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_edit.Location = new System.Drawing.Point(10, 71);
            this.btn_edit.Name = "btn_edit";
            this.btn_edit.Size = new System.Drawing.Size(98, 24);
            this.btn_edit.TabIndex = 16;
            this.btn_edit.Text = ResourceCulture.GetString("patientHomeFormEditTitle");
            this.btn_edit.UseVisualStyleBackColor = false;
            this.btn_edit.Click += new System.EventHandler(this.btn_edit_Click);
            // 
            // PatientHomeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1085, 791);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.navPanel);
            this.Name = "PatientHomeForm";
            this.Text = "PatientHomeForm";
            this.Load += new System.EventHandler(this.PatientHomeForm_Load);
            this.navPanel.ResumeLayout(false);
            this.pl_baseInfo.ResumeLayout(false);
            this.pl_baseInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel contentPanel;
        private System.Windows.Forms.Panel navPanel;
        private System.Windows.Forms.Panel pl_baseInfo;
        private DetectionSystem.Control.DALabel lbl_SexAndBirth;
        private DetectionSystem.Control.DALabel lbl_name;
        private DetectionSystem.Views.Control.LinePanel linePanel3;
        private OtherSystem.BorderButton btn_edit;
    }
}
