namespace DetectionSystem.Views.ExtremeSpeed
{
    partial class ExtremeSpeedItemControl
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pl_content = new DetectionSystem.Views.Vendor.Control.PanelEx(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tpl_title = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_deviceType = new DetectionSystem.Control.DALabel();
            this.lbl_deviceName = new DetectionSystem.Control.DALabel();
            this.pl_detail = new System.Windows.Forms.Panel();
            this.pl_content.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tpl_title.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pl_content
            // 
            this.pl_content.BackColor = System.Drawing.Color.White;
            this.pl_content.BorderColor = System.Drawing.Color.Black;
            this.pl_content.BorderSize = 1;
            this.pl_content.Controls.Add(this.tableLayoutPanel1);
            this.pl_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_content.Location = new System.Drawing.Point(0, 0);
            this.pl_content.Name = "pl_content";
            this.pl_content.Size = new System.Drawing.Size(346, 319);
            this.pl_content.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.tpl_title, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pl_detail, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(346, 319);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tpl_title
            // 
            this.tpl_title.ColumnCount = 3;
            this.tpl_title.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tpl_title.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tpl_title.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tpl_title.Controls.Add(this.panel1, 1, 0);
            this.tpl_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpl_title.Location = new System.Drawing.Point(0, 0);
            this.tpl_title.Margin = new System.Windows.Forms.Padding(0);
            this.tpl_title.Name = "tpl_title";
            this.tpl_title.RowCount = 1;
            this.tpl_title.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tpl_title.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tpl_title.Size = new System.Drawing.Size(346, 32);
            this.tpl_title.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbl_deviceType);
            this.panel1.Controls.Add(this.lbl_deviceName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(20, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(306, 32);
            this.panel1.TabIndex = 0;
            // 
            // lbl_deviceType
            // 
            this.lbl_deviceType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_deviceType.Font = ResourceCulture.GetFont(12F);
            this.lbl_deviceType.Location = new System.Drawing.Point(0, 0);
            this.lbl_deviceType.Name = "lbl_deviceType";
            this.lbl_deviceType.Size = new System.Drawing.Size(184, 32);
            this.lbl_deviceType.TabIndex = 1;
            this.lbl_deviceType.Text = "【PF280】测量中…";
            this.lbl_deviceType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_deviceName
            // 
            this.lbl_deviceName.Dock = System.Windows.Forms.DockStyle.Right;
            this.lbl_deviceName.Font = ResourceCulture.GetFont(12F);
            this.lbl_deviceName.Location = new System.Drawing.Point(184, 0);
            this.lbl_deviceName.Name = "lbl_deviceName";
            this.lbl_deviceName.Size = new System.Drawing.Size(122, 32);
            this.lbl_deviceName.TabIndex = 0;
            this.lbl_deviceName.Text = "2011100002B";
            this.lbl_deviceName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_deviceName.Click += new System.EventHandler(this.lbl_deviceName_Click);
            this.lbl_deviceName.MouseLeave += new System.EventHandler(this.lbl_deviceName_MouseLeave);
            this.lbl_deviceName.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl_deviceName_MouseMove);
            // 
            // pl_detail
            // 
            this.pl_detail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_detail.Location = new System.Drawing.Point(0, 32);
            this.pl_detail.Margin = new System.Windows.Forms.Padding(0);
            this.pl_detail.Name = "pl_detail";
            this.pl_detail.Size = new System.Drawing.Size(346, 287);
            this.pl_detail.TabIndex = 1;
            // 
            // ExtremeSpeedItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pl_content);
            this.Name = "ExtremeSpeedItemControl";
            this.Size = new System.Drawing.Size(346, 319);
            this.pl_content.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tpl_title.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DetectionSystem.Views.Vendor.Control.PanelEx pl_content;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tpl_title;
        private System.Windows.Forms.Panel panel1;
        private DetectionSystem.Control.DALabel lbl_deviceType;
        private DetectionSystem.Control.DALabel lbl_deviceName;
        private System.Windows.Forms.Panel pl_detail;
    }
}
