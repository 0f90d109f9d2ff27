namespace DetectionSystem
{
    partial class AlertSystemSettingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pl_nav;
        private System.Windows.Forms.Panel pl_content;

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
            this.pl_nav = new System.Windows.Forms.Panel();
            this.pl_content = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pl_nav
            // 
            this.pl_nav.Dock = System.Windows.Forms.DockStyle.Left;
            this.pl_nav.Location = new System.Drawing.Point(0, 0);
            this.pl_nav.Name = "pl_nav";
            this.pl_nav.Size = new System.Drawing.Size(158, 550);
            this.pl_nav.TabIndex = 0;
            // 
            // pl_content
            // 
            this.pl_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_content.Location = new System.Drawing.Point(158, 0);
            this.pl_content.Name = "pl_content";
            this.pl_content.Size = new System.Drawing.Size(857, 550);
            this.pl_content.TabIndex = 1;
            // 
            // AlertSystemSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1015, 550);
            this.Controls.Add(this.pl_content);
            this.Controls.Add(this.pl_nav);
            this.Name = "AlertSystemSettingForm";
            this.Text = "系统设置";
            this.Title = "系统设置";
            this.Load += new System.EventHandler(this.AlertSystemSettingForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
