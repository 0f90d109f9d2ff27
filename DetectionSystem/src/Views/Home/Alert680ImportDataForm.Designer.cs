namespace DetectionSystem.Views.Home
{
    partial class Alert680ImportDataForm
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
            this.lbl_title = new DetectionSystem.Control.DALabel();
            this.lbl_detail1 = new DetectionSystem.Control.DALabel();
            this.lbl_detail2 = new DetectionSystem.Control.DALabel();
            this.lbl_detail3 = new DetectionSystem.Control.DALabel();
            this.pb_icon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pb_icon)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_title
            // 
            this.lbl_title.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_title.Location = new System.Drawing.Point(0, 330);
            this.lbl_title.Name = "lbl_title";
            this.lbl_title.Size = new System.Drawing.Size(375, 23);
            this.lbl_title.TabIndex = 1;
            this.lbl_title.Text = "daLabel1";
            this.lbl_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_detail1
            // 
            this.lbl_detail1.Font = ResourceCulture.GetFont(12F);
            this.lbl_detail1.Location = new System.Drawing.Point(13, 384);
            this.lbl_detail1.Name = "lbl_detail1";
            this.lbl_detail1.Size = new System.Drawing.Size(100, 23);
            this.lbl_detail1.TabIndex = 2;
            this.lbl_detail1.Text = "daLabel1";
            this.lbl_detail1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_detail2
            // 
            this.lbl_detail2.Font = ResourceCulture.GetFont(12F);
            this.lbl_detail2.Location = new System.Drawing.Point(0, 427);
            this.lbl_detail2.Name = "lbl_detail2";
            this.lbl_detail2.Size = new System.Drawing.Size(375, 23);
            this.lbl_detail2.TabIndex = 3;
            this.lbl_detail2.Text = "daLabel2";
            this.lbl_detail2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_detail3
            // 
            this.lbl_detail3.Font = ResourceCulture.GetFont(12F);
            this.lbl_detail3.Location = new System.Drawing.Point(13, 461);
            this.lbl_detail3.Name = "lbl_detail3";
            this.lbl_detail3.Size = new System.Drawing.Size(100, 23);
            this.lbl_detail3.TabIndex = 4;
            this.lbl_detail3.Text = "daLabel3";
            this.lbl_detail3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pb_icon
            // 
            this.pb_icon.Image = global::DetectionSystem.Properties.Resources.import680Data;
            this.pb_icon.Location = new System.Drawing.Point(52, 40);
            this.pb_icon.Name = "pb_icon";
            this.pb_icon.Size = new System.Drawing.Size(264, 264);
            this.pb_icon.TabIndex = 0;
            this.pb_icon.TabStop = false;
            // 
            // Alert680ImportDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(374, 512);
            this.Controls.Add(this.lbl_detail3);
            this.Controls.Add(this.lbl_detail2);
            this.Controls.Add(this.lbl_detail1);
            this.Controls.Add(this.lbl_title);
            this.Controls.Add(this.pb_icon);
            this.Name = "Alert680ImportDataForm";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.pb_icon)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pb_icon;
        private DetectionSystem.Control.DALabel lbl_title;
        private DetectionSystem.Control.DALabel lbl_detail1;
        private DetectionSystem.Control.DALabel lbl_detail2;
        private DetectionSystem.Control.DALabel lbl_detail3;
    }
}
