namespace DetectionSystem.TestForm
{
    partial class PredictedValueTestForm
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
            this.components = new System.ComponentModel.Container();
            this.tb_data = new System.Windows.Forms.RichTextBox();
            this.panelEx1 = new DetectionSystem.Views.Vendor.Control.PanelEx(this.components);
            this.btn_generate = new OtherSystem.DAButton();
            this.dt_brith = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.daLabel6 = new DetectionSystem.Control.DALabel();
            this.tb_weight = new DetectionSystem.Control.DATextBox();
            this.tb_ethnicity = new DetectionSystem.Control.DATextBox();
            this.tb_height = new DetectionSystem.Control.DATextBox();
            this.tb_sex = new DetectionSystem.Control.DATextBox();
            this.daLabel5 = new DetectionSystem.Control.DALabel();
            this.daLabel4 = new DetectionSystem.Control.DALabel();
            this.daLabel3 = new DetectionSystem.Control.DALabel();
            this.daLabel2 = new DetectionSystem.Control.DALabel();
            this.daLabel1 = new DetectionSystem.Control.DALabel();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dt_brith)).BeginInit();
            this.SuspendLayout();
            // 
            // tb_data
            // 
            this.tb_data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_data.Location = new System.Drawing.Point(0, 222);
            this.tb_data.Name = "tb_data";
            this.tb_data.Size = new System.Drawing.Size(622, 442);
            this.tb_data.TabIndex = 11;
            this.tb_data.Text = "";
            // 
            // panelEx1
            // 
            this.panelEx1.BorderColor = System.Drawing.Color.Black;
            this.panelEx1.BorderSize = 1;
            this.panelEx1.Controls.Add(this.btn_generate);
            this.panelEx1.Controls.Add(this.dt_brith);
            this.panelEx1.Controls.Add(this.daLabel6);
            this.panelEx1.Controls.Add(this.tb_weight);
            this.panelEx1.Controls.Add(this.tb_ethnicity);
            this.panelEx1.Controls.Add(this.tb_height);
            this.panelEx1.Controls.Add(this.tb_sex);
            this.panelEx1.Controls.Add(this.daLabel5);
            this.panelEx1.Controls.Add(this.daLabel4);
            this.panelEx1.Controls.Add(this.daLabel3);
            this.panelEx1.Controls.Add(this.daLabel2);
            this.panelEx1.Controls.Add(this.daLabel1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(622, 222);
            this.panelEx1.TabIndex = 13;
            // 
            // btn_generate
            // 
            this.btn_generate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(143)))), ((int)(((byte)(255)))));
            this.btn_generate.FlatAppearance.BorderSize = 0;
            this.btn_generate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_generate.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_generate.ForeColor = System.Drawing.Color.White;
            this.btn_generate.Location = new System.Drawing.Point(469, 141);
            this.btn_generate.Name = "btn_generate";
            this.btn_generate.Size = new System.Drawing.Size(88, 30);
            this.btn_generate.TabIndex = 24;
            this.btn_generate.Text = "生成";
            this.btn_generate.UseVisualStyleBackColor = false;
            this.btn_generate.Click += new System.EventHandler(this.btn_generate_Click);
            // 
            // dt_brith
            // 
            this.dt_brith.BackgroundStyle.Class = "DateTimeInputBackground";
            this.dt_brith.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_brith.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.dt_brith.ButtonDropDown.Visible = true;
            this.dt_brith.IsPopupCalendarOpen = false;
            this.dt_brith.Location = new System.Drawing.Point(165, 55);
            this.dt_brith.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_brith.MonthCalendar.CalendarDimensions = new System.Drawing.Size(1, 1);
            this.dt_brith.MonthCalendar.ClearButtonVisible = true;
            this.dt_brith.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.dt_brith.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.dt_brith.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.dt_brith.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.dt_brith.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.dt_brith.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.dt_brith.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_brith.MonthCalendar.DisplayMonth = new System.DateTime(2020, 4, 1, 0, 0, 0, 0);
            this.dt_brith.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.dt_brith.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.dt_brith.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.dt_brith.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dt_brith.MonthCalendar.TodayButtonVisible = true;
            this.dt_brith.Name = "dt_brith";
            this.dt_brith.Size = new System.Drawing.Size(200, 21);
            this.dt_brith.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.dt_brith.TabIndex = 2;
            // 
            // daLabel6
            // 
            this.daLabel6.AutoSize = true;
            this.daLabel6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel6.Location = new System.Drawing.Point(40, 176);
            this.daLabel6.Name = "daLabel6";
            this.daLabel6.Size = new System.Drawing.Size(490, 14);
            this.daLabel6.TabIndex = 22;
            this.daLabel6.Text = "1 Caucasians; 2 Afr.Am.; 3 N East Asia; 4 S East Asia; 5 Other/mixed;";
            this.daLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tb_weight
            // 
            this.tb_weight.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_weight.Location = new System.Drawing.Point(165, 123);
            this.tb_weight.Multiline = true;
            this.tb_weight.Name = "tb_weight";
            this.tb_weight.Placeholder = null;
            this.tb_weight.SecureTextEntry = false;
            this.tb_weight.Size = new System.Drawing.Size(100, 21);
            this.tb_weight.TabIndex = 4;
            // 
            // tb_ethnicity
            // 
            this.tb_ethnicity.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_ethnicity.Location = new System.Drawing.Point(165, 152);
            this.tb_ethnicity.Multiline = true;
            this.tb_ethnicity.Name = "tb_ethnicity";
            this.tb_ethnicity.Placeholder = null;
            this.tb_ethnicity.SecureTextEntry = false;
            this.tb_ethnicity.Size = new System.Drawing.Size(100, 21);
            this.tb_ethnicity.TabIndex = 5;
            // 
            // tb_height
            // 
            this.tb_height.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_height.Location = new System.Drawing.Point(165, 89);
            this.tb_height.Multiline = true;
            this.tb_height.Name = "tb_height";
            this.tb_height.Placeholder = null;
            this.tb_height.SecureTextEntry = false;
            this.tb_height.Size = new System.Drawing.Size(100, 21);
            this.tb_height.TabIndex = 3;
            // 
            // tb_sex
            // 
            this.tb_sex.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_sex.Location = new System.Drawing.Point(165, 15);
            this.tb_sex.Multiline = true;
            this.tb_sex.Name = "tb_sex";
            this.tb_sex.Placeholder = null;
            this.tb_sex.SecureTextEntry = false;
            this.tb_sex.Size = new System.Drawing.Size(100, 21);
            this.tb_sex.TabIndex = 1;
            // 
            // daLabel5
            // 
            this.daLabel5.AutoSize = true;
            this.daLabel5.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel5.Location = new System.Drawing.Point(40, 157);
            this.daLabel5.Name = "daLabel5";
            this.daLabel5.Size = new System.Drawing.Size(49, 14);
            this.daLabel5.TabIndex = 17;
            this.daLabel5.Text = "种族：";
            this.daLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // daLabel4
            // 
            this.daLabel4.AutoSize = true;
            this.daLabel4.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel4.Location = new System.Drawing.Point(40, 123);
            this.daLabel4.Name = "daLabel4";
            this.daLabel4.Size = new System.Drawing.Size(49, 14);
            this.daLabel4.TabIndex = 16;
            this.daLabel4.Text = "体重：";
            this.daLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // daLabel3
            // 
            this.daLabel3.AutoSize = true;
            this.daLabel3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel3.Location = new System.Drawing.Point(40, 89);
            this.daLabel3.Name = "daLabel3";
            this.daLabel3.Size = new System.Drawing.Size(49, 14);
            this.daLabel3.TabIndex = 15;
            this.daLabel3.Text = "身高：";
            this.daLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // daLabel2
            // 
            this.daLabel2.AutoSize = true;
            this.daLabel2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel2.Location = new System.Drawing.Point(40, 55);
            this.daLabel2.Name = "daLabel2";
            this.daLabel2.Size = new System.Drawing.Size(49, 14);
            this.daLabel2.TabIndex = 14;
            this.daLabel2.Text = "生日：";
            this.daLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // daLabel1
            // 
            this.daLabel1.AutoSize = true;
            this.daLabel1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel1.Location = new System.Drawing.Point(40, 20);
            this.daLabel1.Name = "daLabel1";
            this.daLabel1.Size = new System.Drawing.Size(119, 14);
            this.daLabel1.TabIndex = 13;
            this.daLabel1.Text = "性别(0男；1女)：";
            this.daLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PredictedValueTestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(622, 664);
            this.Controls.Add(this.tb_data);
            this.Controls.Add(this.panelEx1);
            this.Name = "PredictedValueTestForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form7";
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dt_brith)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RichTextBox tb_data;
        private DetectionSystem.Views.Vendor.Control.PanelEx panelEx1;
        private OtherSystem.DAButton btn_generate;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dt_brith;
        private DetectionSystem.Control.DALabel daLabel6;
        private DetectionSystem.Control.DATextBox tb_weight;
        private DetectionSystem.Control.DATextBox tb_ethnicity;
        private DetectionSystem.Control.DATextBox tb_height;
        private DetectionSystem.Control.DATextBox tb_sex;
        private DetectionSystem.Control.DALabel daLabel5;
        private DetectionSystem.Control.DALabel daLabel4;
        private DetectionSystem.Control.DALabel daLabel3;
        private DetectionSystem.Control.DALabel daLabel2;
        private DetectionSystem.Control.DALabel daLabel1;
    }
}
