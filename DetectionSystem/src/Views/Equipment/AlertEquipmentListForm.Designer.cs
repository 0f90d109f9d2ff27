using DetectionSystem.Control;
using DetectionSystem.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Views.Equipment
{
    partial class AlertEquipmentListForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;


        private Panel panel1;
        private OtherSystem.DAButton flashButton;
        private Panel contentPanel;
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.flashButton = new OtherSystem.DAButton();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.flashButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 191);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(579, 50);
            this.panel1.TabIndex = 0;
            // 
            // flashButton
            // 
            this.flashButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.flashButton.FlatAppearance.BorderSize = 0;
            this.flashButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flashButton.Font = ResourceCulture.GetFont(12F);
            this.flashButton.ForeColor = System.Drawing.Color.White;
            this.flashButton.Location = new System.Drawing.Point(20, 10);
            this.flashButton.Margin = new System.Windows.Forms.Padding(0);
            this.flashButton.Name = "flashButton";
            this.flashButton.Size = new System.Drawing.Size(539, 30);
            this.flashButton.TabIndex = 0;
            this.flashButton.Text = ResourceCulture.GetString("envParameCaliFormReshTitle");
            this.flashButton.UseVisualStyleBackColor = false;
            this.flashButton.Click += new System.EventHandler(this.flashButton_Click);
            // 
            // contentPanel
            // 
            this.contentPanel.AutoScroll = true;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(579, 191);
            this.contentPanel.TabIndex = 1;
            // 
            // AlertEquipmentListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(579, 241);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.panel1);
            this.Name = "AlertEquipmentListForm";
            this.Load += new System.EventHandler(this.AlertEquipmentListForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
