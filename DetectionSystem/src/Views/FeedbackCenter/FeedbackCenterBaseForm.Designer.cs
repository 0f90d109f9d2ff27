namespace DetectionSystem.Views.FeedbackCenter
{
    partial class FeedbackCenterBaseForm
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
            this.pl_content = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pl_content
            // 
            this.pl_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_content.Location = new System.Drawing.Point(0, 0);
            this.pl_content.Name = "pl_content";
            this.pl_content.Size = new System.Drawing.Size(1066, 712);
            this.pl_content.TabIndex = 15;
            // 
            // MonitorHtmlBaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1066, 712);
            this.Controls.Add(this.pl_content);
            this.Name = "MonitorHtmlBaseForm";
            this.Text = "MonitorHtmlBaseForm";
            this.Load += new System.EventHandler(this.MonitorHtmlBaseForm_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pl_content;
    }
}
