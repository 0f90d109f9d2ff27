namespace DetectionSystem.Views.Home
{
    partial class AlertImportSettingForm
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pl_listbox = new System.Windows.Forms.Panel();
            this.pb_down = new System.Windows.Forms.PictureBox();
            this.pb_up = new System.Windows.Forms.PictureBox();
            this.pb_left = new System.Windows.Forms.PictureBox();
            this.pb_right = new System.Windows.Forms.PictureBox();
            this.lb_already = new DevComponents.DotNetBar.ListBoxAdv();
            this.lb_optional = new DevComponents.DotNetBar.ListBoxAdv();
            this.hasChooseTitleLabel = new DetectionSystem.Control.DALabel();
            this.optionalTitleLabel = new DetectionSystem.Control.DALabel();
            this.cb_Rating = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cbe_Rating = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.btn_sure = new OtherSystem.DAButton();
            this.btn_reset = new DetectionSystem.Views.Control.AlertButton();
            this.pl_listbox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_down)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_left)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_right)).BeginInit();
            this.SuspendLayout();
            // 
            // pl_listbox
            // 
            this.pl_listbox.Controls.Add(this.pb_down);
            this.pl_listbox.Controls.Add(this.pb_up);
            this.pl_listbox.Controls.Add(this.pb_left);
            this.pl_listbox.Controls.Add(this.pb_right);
            this.pl_listbox.Controls.Add(this.lb_already);
            this.pl_listbox.Controls.Add(this.lb_optional);
            this.pl_listbox.Controls.Add(this.hasChooseTitleLabel);
            this.pl_listbox.Controls.Add(this.optionalTitleLabel);
            this.pl_listbox.Location = new System.Drawing.Point(20, 20);
            this.pl_listbox.Margin = new System.Windows.Forms.Padding(0);
            this.pl_listbox.Name = "pl_listbox";
            this.pl_listbox.Size = new System.Drawing.Size(390, 274);
            this.pl_listbox.TabIndex = 0;
            // 
            // pb_down
            // 
            this.pb_down.Image = global::DetectionSystem.Properties.Resources.Down;
            this.pb_down.Location = new System.Drawing.Point(340, 196);
            this.pb_down.Margin = new System.Windows.Forms.Padding(0);
            this.pb_down.Name = "pb_down";
            this.pb_down.Size = new System.Drawing.Size(26, 26);
            this.pb_down.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_down.TabIndex = 9;
            this.pb_down.TabStop = false;
            this.pb_down.Click += new System.EventHandler(this.pb_down_Click);
            // 
            // pb_up
            // 
            this.pb_up.Image = global::DetectionSystem.Properties.Resources.Up;
            this.pb_up.Location = new System.Drawing.Point(340, 66);
            this.pb_up.Margin = new System.Windows.Forms.Padding(0);
            this.pb_up.Name = "pb_up";
            this.pb_up.Size = new System.Drawing.Size(26, 26);
            this.pb_up.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_up.TabIndex = 8;
            this.pb_up.TabStop = false;
            this.pb_up.Click += new System.EventHandler(this.pb_up_Click);
            // 
            // pb_left
            // 
            this.pb_left.Image = global::DetectionSystem.Properties.Resources.Left;
            this.pb_left.Location = new System.Drawing.Point(161, 196);
            this.pb_left.Margin = new System.Windows.Forms.Padding(0);
            this.pb_left.Name = "pb_left";
            this.pb_left.Size = new System.Drawing.Size(26, 26);
            this.pb_left.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_left.TabIndex = 7;
            this.pb_left.TabStop = false;
            this.pb_left.Click += new System.EventHandler(this.pb_left_Click);
            // 
            // pb_right
            // 
            this.pb_right.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb_right.Image = global::DetectionSystem.Properties.Resources.Right;
            this.pb_right.Location = new System.Drawing.Point(161, 66);
            this.pb_right.Margin = new System.Windows.Forms.Padding(0);
            this.pb_right.Name = "pb_right";
            this.pb_right.Size = new System.Drawing.Size(26, 26);
            this.pb_right.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_right.TabIndex = 6;
            this.pb_right.TabStop = false;
            this.pb_right.Click += new System.EventHandler(this.pb_right_Click);
            // 
            // lb_already
            // 
            this.lb_already.AutoScroll = true;
            // 
            // 
            // 
            this.lb_already.BackgroundStyle.Class = "ListBoxAdv";
            this.lb_already.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lb_already.CheckStateMember = null;
            this.lb_already.ContainerControlProcessDialogKey = true;
            this.lb_already.DragDropSupport = true;
            this.lb_already.Location = new System.Drawing.Point(200, 34);
            this.lb_already.Name = "lb_already";
            this.lb_already.Size = new System.Drawing.Size(130, 220);
            this.lb_already.TabIndex = 5;
            this.lb_already.Text = "listBoxAdv1";
            // 
            // lb_optional
            // 
            this.lb_optional.AutoScroll = true;
            // 
            // 
            // 
            this.lb_optional.BackgroundStyle.Class = "ListBoxAdv";
            this.lb_optional.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lb_optional.ContainerControlProcessDialogKey = true;
            this.lb_optional.DragDropSupport = true;
            this.lb_optional.Location = new System.Drawing.Point(20, 34);
            this.lb_optional.Name = "lb_optional";
            this.lb_optional.Size = new System.Drawing.Size(130, 220);
            this.lb_optional.TabIndex = 4;
            this.lb_optional.Text = "listBoxAdv1";
            // 
            // hasChooseTitleLabel
            // 
            this.hasChooseTitleLabel.AutoSize = true;
            this.hasChooseTitleLabel.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.hasChooseTitleLabel.Location = new System.Drawing.Point(197, 10);
            this.hasChooseTitleLabel.Name = "hasChooseTitleLabel";
            this.hasChooseTitleLabel.Size = new System.Drawing.Size(63, 14);
            this.hasChooseTitleLabel.TabIndex = 3;
            this.hasChooseTitleLabel.Text = "已选指标";
            this.hasChooseTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // optionalTitleLabel
            // 
            this.optionalTitleLabel.AutoSize = true;
            this.optionalTitleLabel.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.optionalTitleLabel.Location = new System.Drawing.Point(20, 10);
            this.optionalTitleLabel.Name = "optionalTitleLabel";
            this.optionalTitleLabel.Size = new System.Drawing.Size(63, 14);
            this.optionalTitleLabel.TabIndex = 2;
            this.optionalTitleLabel.Text = "可选指标";
            this.optionalTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cb_Rating
            // 
            // 
            // 
            // 
            this.cb_Rating.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_Rating.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_Rating.Location = new System.Drawing.Point(20, 350);
            this.cb_Rating.Margin = new System.Windows.Forms.Padding(0);
            this.cb_Rating.Name = "cb_Rating";
            this.cb_Rating.Size = new System.Drawing.Size(83, 23);
            this.cb_Rating.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.cb_Rating.TabIndex = 2;
            this.cb_Rating.Text = "结果评级";
            // 
            // cbe_Rating
            // 
            this.cbe_Rating.DisplayMember = "Text";
            this.cbe_Rating.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbe_Rating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbe_Rating.FormattingEnabled = true;
            this.cbe_Rating.ItemHeight = 15;
            this.cbe_Rating.Location = new System.Drawing.Point(106, 351);
            this.cbe_Rating.Name = "cbe_Rating";
            this.cbe_Rating.Size = new System.Drawing.Size(130, 21);
            this.cbe_Rating.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.cbe_Rating.TabIndex = 3;
            // 
            // btn_sure
            // 
            this.btn_sure.BackColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_sure.FlatAppearance.BorderSize = 0;
            this.btn_sure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_sure.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_sure.ForeColor = System.Drawing.Color.White;
            this.btn_sure.Location = new System.Drawing.Point(165, 418);
            this.btn_sure.Name = "btn_sure";
            this.btn_sure.Size = new System.Drawing.Size(100, 30);
            this.btn_sure.TabIndex = 4;
            this.btn_sure.UseVisualStyleBackColor = false;
            this.btn_sure.Click += new System.EventHandler(this.btn_sure_Click);
            // 
            // btn_reset
            // 
            this.btn_reset.AutoSize = true;
            this.btn_reset.BackColor = System.Drawing.Color.White;
            this.btn_reset.FlatAppearance.BorderSize = 0;
            this.btn_reset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_reset.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_reset.ForeColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_reset.Location = new System.Drawing.Point(20, 419);
            this.btn_reset.Margin = new System.Windows.Forms.Padding(0);
            this.btn_reset.Name = "btn_reset";
            this.btn_reset.Size = new System.Drawing.Size(75, 24);
            this.btn_reset.TabIndex = 11;
            this.btn_reset.Text = "重置为默认";
            this.btn_reset.UseVisualStyleBackColor = false;
            this.btn_reset.Click += new System.EventHandler(this.btn_reset_Click);
            // 
            // AlertImportSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 462);
            this.Controls.Add(this.btn_reset);
            this.Controls.Add(this.btn_sure);
            this.Controls.Add(this.cbe_Rating);
            this.Controls.Add(this.cb_Rating);
            this.Controls.Add(this.pl_listbox);
            this.Name = "AlertImportSettingForm";
            this.Text = "AlertImportSettingForm";
            this.Title = "AlertImportSettingForm";
            this.Load += new System.EventHandler(this.AlertImportSettingForm_Load);
            this.pl_listbox.ResumeLayout(false);
            this.pl_listbox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_down)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_left)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_right)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Panel pl_listbox;
        private DetectionSystem.Control.DALabel optionalTitleLabel;
        private DetectionSystem.Control.DALabel hasChooseTitleLabel;
        private DevComponents.DotNetBar.ListBoxAdv lb_optional;
        private DevComponents.DotNetBar.ListBoxAdv lb_already;
        private System.Windows.Forms.PictureBox pb_right;
        private System.Windows.Forms.PictureBox pb_left;
        private System.Windows.Forms.PictureBox pb_down;
        private System.Windows.Forms.PictureBox pb_up;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_Rating;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbe_Rating;
        private OtherSystem.DAButton btn_sure;
        private Views.Control.AlertButton btn_reset;
    }
}
