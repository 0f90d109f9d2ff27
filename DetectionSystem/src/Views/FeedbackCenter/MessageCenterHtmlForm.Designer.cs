namespace DetectionSystem.Views.FeedbackCenter
{
    partial class MessageCenterHtmlForm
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
            this.SuspendLayout();
            // 
            // MessageCenterHtmlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1066, 712);
            this.Name = "MessageCenterHtmlForm";
            this.Load += new System.EventHandler(this.MessageCenterHtmlForm_Load);
            this.ResumeLayout(false);
        }
    }
}
