namespace DetectionSystem.Views.Home
{
    partial class AlertAdvancedSearchForm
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
            this.sheetTimeTitleLabel = new DetectionSystem.Control.DALabel();
            this.dt_endTime = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.daLabel2 = new DetectionSystem.Control.DALabel();
            this.dt_startTime = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.sheetTypeTitleLabel = new DetectionSystem.Control.DALabel();
            this.cb_type = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.cb_status = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.sheetStateTitleLabel = new DetectionSystem.Control.DALabel();
            this.moreTitleLabel = new DetectionSystem.Control.DALabel();
            this.pl_more = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.noteTitleLabel = new DetectionSystem.Control.DALabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cb_LastValid = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.btn_reset = new DetectionSystem.Views.Control.AlertButton();
            this.btn_sure = new OtherSystem.DAButton();
            this.lbl_alert = new DetectionSystem.Control.DALabel();
            this.pb_add = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.dt_endTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dt_startTime)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_add)).BeginInit();
            this.SuspendLayout();
            // 
            // sheetTimeTitleLabel
            // 
            this.sheetTimeTitleLabel.AutoSize = true;
            this.sheetTimeTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.sheetTimeTitleLabel.Location = new System.Drawing.Point(30, 25);
            this.sheetTimeTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.sheetTimeTitleLabel.Name = "sheetTimeTitleLabel";
            this.sheetTimeTitleLabel.Size = new System.Drawing.Size(80, 16);
            this.sheetTimeTitleLabel.TabIndex = 0;
            this.sheetTimeTitleLabel.Text = "开单日期:";
            this.sheetTimeTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dt_endTime
            // 
            // 
            // 
            // 
            this.dt_endTime.BackgroundStyle.Class = "DateTimeInputBackground";
            this.dt_endTime.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_endTime.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDownArrow;
            this.dt_endTime.ButtonDropDown.Visible = true;
            this.dt_endTime.CustomFormat = "yyyy/MM/dd";
            this.dt_endTime.Format = DevComponents.Editors.eDateTimePickerFormat.ShortDate;
            this.dt_endTime.IsPopupCalendarOpen = false;
            this.dt_endTime.Location = new System.Drawing.Point(326, 23);
            // 
            // 
            // 
            // 
            // 
            // 
            this.dt_endTime.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_endTime.MonthCalendar.CalendarDimensions = new System.Drawing.Size(1, 1);
            this.dt_endTime.MonthCalendar.ClearButtonVisible = true;
            // 
            // 
            // 
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.dt_endTime.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_endTime.MonthCalendar.DisplayMonth = new System.DateTime(2018, 9, 1, 0, 0, 0, 0);
            // 
            // 
            // 
            this.dt_endTime.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.CalendarNavigationBackground2;
            this.dt_endTime.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.dt_endTime.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.CalendarNavigationBackground;
            this.dt_endTime.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_endTime.MonthCalendar.TodayButtonVisible = true;
            this.dt_endTime.Name = "dt_endTime";
            this.dt_endTime.Size = new System.Drawing.Size(140, 21);
            this.dt_endTime.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.dt_endTime.TabIndex = 6;
            // 
            // daLabel2
            // 
            this.daLabel2.AutoSize = true;
            this.daLabel2.Font = new System.Drawing.Font("宋体", 12F);
            this.daLabel2.Location = new System.Drawing.Point(285, 26);
            this.daLabel2.Name = "daLabel2";
            this.daLabel2.Size = new System.Drawing.Size(16, 16);
            this.daLabel2.TabIndex = 5;
            this.daLabel2.Text = "-";
            this.daLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dt_startTime
            // 
            // 
            // 
            // 
            this.dt_startTime.BackgroundStyle.Class = "DateTimeInputBackground";
            this.dt_startTime.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_startTime.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDownArrow;
            this.dt_startTime.ButtonDropDown.Visible = true;
            this.dt_startTime.CustomFormat = "yyyy/MM/dd";
            this.dt_startTime.Format = DevComponents.Editors.eDateTimePickerFormat.ShortDate;
            this.dt_startTime.IsPopupCalendarOpen = false;
            this.dt_startTime.Location = new System.Drawing.Point(131, 23);
            this.dt_startTime.MinDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            // 
            // 
            // 
            // 
            // 
            // 
            this.dt_startTime.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_startTime.MonthCalendar.CalendarDimensions = new System.Drawing.Size(1, 1);
            this.dt_startTime.MonthCalendar.ClearButtonVisible = true;
            // 
            // 
            // 
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.dt_startTime.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_startTime.MonthCalendar.DisplayMonth = new System.DateTime(2018, 9, 1, 0, 0, 0, 0);
            // 
            // 
            // 
            this.dt_startTime.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.CalendarNavigationBackground2;
            this.dt_startTime.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.dt_startTime.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.CalendarNavigationBackground;
            this.dt_startTime.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_startTime.MonthCalendar.TodayButtonVisible = true;
            this.dt_startTime.Name = "dt_startTime";
            this.dt_startTime.Size = new System.Drawing.Size(140, 21);
            this.dt_startTime.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.dt_startTime.TabIndex = 4;
            // 
            // sheetTypeTitleLabel
            // 
            this.sheetTypeTitleLabel.AutoSize = true;
            this.sheetTypeTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.sheetTypeTitleLabel.Location = new System.Drawing.Point(30, 70);
            this.sheetTypeTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.sheetTypeTitleLabel.Name = "sheetTypeTitleLabel";
            this.sheetTypeTitleLabel.Size = new System.Drawing.Size(96, 16);
            this.sheetTypeTitleLabel.TabIndex = 7;
            this.sheetTypeTitleLabel.Text = "检查单类型:";
            this.sheetTypeTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cb_type
            // 
            this.cb_type.DisplayMember = "Text";
            this.cb_type.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_type.FormattingEnabled = true;
            this.cb_type.ItemHeight = 15;
            this.cb_type.Location = new System.Drawing.Point(129, 68);
            this.cb_type.Name = "cb_type";
            this.cb_type.Size = new System.Drawing.Size(130, 21);
            this.cb_type.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.cb_type.TabIndex = 8;
            // 
            // cb_status
            // 
            this.cb_status.DisplayMember = "Text";
            this.cb_status.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_status.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_status.FormattingEnabled = true;
            this.cb_status.ItemHeight = 15;
            this.cb_status.Location = new System.Drawing.Point(367, 67);
            this.cb_status.Name = "cb_status";
            this.cb_status.Size = new System.Drawing.Size(99, 21);
            this.cb_status.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.cb_status.TabIndex = 10;
            // 
            // sheetStateTitleLabel
            // 
            this.sheetStateTitleLabel.AutoSize = true;
            this.sheetStateTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.sheetStateTitleLabel.Location = new System.Drawing.Point(268, 69);
            this.sheetStateTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.sheetStateTitleLabel.Name = "sheetStateTitleLabel";
            this.sheetStateTitleLabel.Size = new System.Drawing.Size(96, 16);
            this.sheetStateTitleLabel.TabIndex = 9;
            this.sheetStateTitleLabel.Text = "检查单状态:";
            this.sheetStateTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // moreTitleLabel
            // 
            this.moreTitleLabel.AutoSize = true;
            this.moreTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.moreTitleLabel.Location = new System.Drawing.Point(30, 120);
            this.moreTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.moreTitleLabel.Name = "moreTitleLabel";
            this.moreTitleLabel.Size = new System.Drawing.Size(48, 16);
            this.moreTitleLabel.TabIndex = 11;
            this.moreTitleLabel.Text = "更多:";
            this.moreTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pl_more
            // 
            this.pl_more.AutoSize = true;
            this.pl_more.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pl_more.Location = new System.Drawing.Point(33, 146);
            this.pl_more.Margin = new System.Windows.Forms.Padding(0);
            this.pl_more.Name = "pl_more";
            this.pl_more.Size = new System.Drawing.Size(433, 373);
            this.pl_more.TabIndex = 12;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panel1.Controls.Add(this.noteTitleLabel);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(33, 519);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(433, 30);
            this.panel1.TabIndex = 18;
            // 
            // noteTitleLabel
            // 
            this.noteTitleLabel.AutoSize = true;
            this.noteTitleLabel.Font = new System.Drawing.Font("宋体", 9F);
            this.noteTitleLabel.Location = new System.Drawing.Point(31, 9);
            this.noteTitleLabel.Name = "noteTitleLabel";
            this.noteTitleLabel.Size = new System.Drawing.Size(221, 12);
            this.noteTitleLabel.TabIndex = 1;
            this.noteTitleLabel.Text = "小提示：“且”的优先级高于“或”哦～";
            this.noteTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::DetectionSystem.Properties.Resources.Note_Icon;
            this.pictureBox1.Location = new System.Drawing.Point(10, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // cb_LastValid
            // 
            // 
            // 
            // 
            this.cb_LastValid.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_LastValid.Location = new System.Drawing.Point(33, 552);
            this.cb_LastValid.Name = "cb_LastValid";
            this.cb_LastValid.Size = new System.Drawing.Size(431, 42);
            this.cb_LastValid.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.cb_LastValid.TabIndex = 13;
            this.cb_LastValid.Text = "同一患者只查询最近一次有效检查（已生成报告且有数据）";
            // 
            // btn_reset
            // 
            this.btn_reset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_reset.AutoSize = true;
            this.btn_reset.BackColor = System.Drawing.Color.White;
            this.btn_reset.FlatAppearance.BorderSize = 0;
            this.btn_reset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_reset.Font = new System.Drawing.Font("宋体", 9F);
            this.btn_reset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_reset.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_reset.Location = new System.Drawing.Point(32, 622);
            this.btn_reset.Margin = new System.Windows.Forms.Padding(0);
            this.btn_reset.Name = "btn_reset";
            this.btn_reset.Size = new System.Drawing.Size(63, 22);
            this.btn_reset.TabIndex = 14;
            this.btn_reset.Text = "重置条件";
            this.btn_reset.UseVisualStyleBackColor = false;
            this.btn_reset.Click += new System.EventHandler(this.btn_reset_Click);
            // 
            // btn_sure
            // 
            this.btn_sure.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_sure.FlatAppearance.BorderSize = 0;
            this.btn_sure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_sure.Font = new System.Drawing.Font("宋体", 12F);
            this.btn_sure.ForeColor = System.Drawing.Color.White;
            this.btn_sure.Location = new System.Drawing.Point(197, 617);
            this.btn_sure.Name = "btn_sure";
            this.btn_sure.Size = new System.Drawing.Size(100, 30);
            this.btn_sure.TabIndex = 15;
            this.btn_sure.UseVisualStyleBackColor = false;
            this.btn_sure.Click += new System.EventHandler(this.btn_sure_Click);
            // 
            // lbl_alert
            // 
            this.lbl_alert.AutoSize = true;
            this.lbl_alert.Font = new System.Drawing.Font("宋体", 9F);
            this.lbl_alert.ForeColor = System.Drawing.Color.Red;
            this.lbl_alert.Location = new System.Drawing.Point(31, 47);
            this.lbl_alert.Name = "lbl_alert";
            this.lbl_alert.Size = new System.Drawing.Size(0, 12);
            this.lbl_alert.TabIndex = 17;
            this.lbl_alert.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pb_add
            // 
            this.pb_add.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_add.Image = global::DetectionSystem.Properties.Resources.AddCondition;
            this.pb_add.Location = new System.Drawing.Point(448, 124);
            this.pb_add.Margin = new System.Windows.Forms.Padding(0);
            this.pb_add.Name = "pb_add";
            this.pb_add.Size = new System.Drawing.Size(16, 16);
            this.pb_add.TabIndex = 16;
            this.pb_add.TabStop = false;
            this.pb_add.Click += new System.EventHandler(this.pb_add_Click);
            // 
            // AlertAdvancedSearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(503, 657);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbl_alert);
            this.Controls.Add(this.pb_add);
            this.Controls.Add(this.btn_sure);
            this.Controls.Add(this.btn_reset);
            this.Controls.Add(this.cb_LastValid);
            this.Controls.Add(this.pl_more);
            this.Controls.Add(this.moreTitleLabel);
            this.Controls.Add(this.cb_status);
            this.Controls.Add(this.sheetStateTitleLabel);
            this.Controls.Add(this.cb_type);
            this.Controls.Add(this.sheetTypeTitleLabel);
            this.Controls.Add(this.dt_endTime);
            this.Controls.Add(this.daLabel2);
            this.Controls.Add(this.dt_startTime);
            this.Controls.Add(this.sheetTimeTitleLabel);
            this.Name = "AlertAdvancedSearchForm";
            ((System.ComponentModel.ISupportInitialize)(this.dt_endTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dt_startTime)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_add)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DetectionSystem.Control.DALabel sheetTimeTitleLabel;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dt_endTime;
        private DetectionSystem.Control.DALabel daLabel2;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dt_startTime;
        private DetectionSystem.Control.DALabel sheetTypeTitleLabel;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_type;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_status;
        private DetectionSystem.Control.DALabel sheetStateTitleLabel;
        private DetectionSystem.Control.DALabel moreTitleLabel;
        private System.Windows.Forms.Panel pl_more;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_LastValid;
        private Control.AlertButton btn_reset;
        private OtherSystem.DAButton btn_sure;
        private System.Windows.Forms.PictureBox pb_add;
        private DetectionSystem.Control.DALabel lbl_alert;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DetectionSystem.Control.DALabel noteTitleLabel;
    }
}
