namespace DetectionSystem.Views.Home
{
    partial class AlertPreviewForm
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pb_content = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pb_content)).BeginInit();
            this.SuspendLayout();
            // 
            // pb_content
            // 
            this.pb_content.Dock = System.Windows.Forms.DockStyle.Top;
            this.pb_content.Image = global::DetectionSystem.Properties.Resources.Custorm1_Bro;
            this.pb_content.Location = new System.Drawing.Point(0, 0);
            this.pb_content.Margin = new System.Windows.Forms.Padding(0);
            this.pb_content.Name = "pb_content";
            this.pb_content.Size = new System.Drawing.Size(783, 1050);
            this.pb_content.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_content.TabIndex = 0;
            this.pb_content.TabStop = false;
            // 
            // AlertPreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(800, 730);
            this.Controls.Add(this.pb_content);
            this.Name = "AlertPreviewForm";
            this.Text = "AlertPreviewForm";
            this.Title = "AlertPreviewForm";
            ((System.ComponentModel.ISupportInitialize)(this.pb_content)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pb_content;
    }
}
