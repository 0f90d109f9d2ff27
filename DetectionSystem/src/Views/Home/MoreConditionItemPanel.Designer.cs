namespace DetectionSystem.Views.Home
{
    partial class MoreConditionItemPanel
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
            this.cb_name = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.cb_Condition = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.tb_Content = new DetectionSystem.Control.DATextBox();
            this.pb_delete = new System.Windows.Forms.PictureBox();
            this.cb_or = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cb_and = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lbl_alert = new DetectionSystem.Control.DALabel();
            this.lbl_unit = new DetectionSystem.Control.DALabel();
            ((System.ComponentModel.ISupportInitialize)(this.pb_delete)).BeginInit();
            this.SuspendLayout();
            // 
            // cb_name
            // 
            this.cb_name.DisplayMember = "Text";
            this.cb_name.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_name.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_name.FormattingEnabled = true;
            this.cb_name.ItemHeight = 15;
            this.cb_name.Location = new System.Drawing.Point(10, 10);
            this.cb_name.Name = "cb_name";
            this.cb_name.Size = new System.Drawing.Size(130, 21);
            this.cb_name.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_name.TabIndex = 9;
            this.cb_name.SelectedIndexChanged += new System.EventHandler(this.cb_name_SelectedIndexChanged);
            // 
            // cb_Condition
            // 
            this.cb_Condition.DisplayMember = "Text";
            this.cb_Condition.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_Condition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Condition.FormattingEnabled = true;
            this.cb_Condition.ItemHeight = 15;
            this.cb_Condition.Location = new System.Drawing.Point(147, 10);
            this.cb_Condition.Name = "cb_Condition";
            this.cb_Condition.Size = new System.Drawing.Size(95, 21);
            this.cb_Condition.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_Condition.TabIndex = 10;
            // 
            // tb_Content
            // 
            this.tb_Content.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_Content.Location = new System.Drawing.Point(248, 10);
            this.tb_Content.Multiline = true;
            this.tb_Content.Name = "tb_Content";
            this.tb_Content.Placeholder = null;
            this.tb_Content.SecureTextEntry = false;
            this.tb_Content.Size = new System.Drawing.Size(140, 21);
            this.tb_Content.TabIndex = 11;
            // 
            // pb_delete
            // 
            this.pb_delete.Image = global::DetectionSystem.Properties.Resources.Delete_Minus;
            this.pb_delete.Location = new System.Drawing.Point(411, 11);
            this.pb_delete.Margin = new System.Windows.Forms.Padding(0);
            this.pb_delete.Name = "pb_delete";
            this.pb_delete.Size = new System.Drawing.Size(15, 16);
            this.pb_delete.TabIndex = 12;
            this.pb_delete.TabStop = false;
            this.pb_delete.Click += new System.EventHandler(this.pb_delete_Click);
            // 
            // cb_or
            // 
            this.cb_or.AutoSize = true;
            this.cb_or.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_or.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.cb_or.Location = new System.Drawing.Point(10, 38);
            this.cb_or.Name = "cb_or";
            this.cb_or.Text = "或";
            this.cb_or.Size = new System.Drawing.Size(0, 0);
            this.cb_or.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_or.TabIndex = 13;
            // 
            // cb_and
            // 
            this.cb_and.AutoSize = true;
            this.cb_and.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_and.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.cb_and.Location = new System.Drawing.Point(65, 38);
            this.cb_and.Name = "cb_and";
            this.cb_and.Text = "且";
            this.cb_and.Size = new System.Drawing.Size(0, 0);
            this.cb_and.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_and.TabIndex = 14;
            // 
            // lbl_alert
            // 
            this.lbl_alert.AutoSize = true;
            this.lbl_alert.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_alert.ForeColor = System.Drawing.Color.Red;
            this.lbl_alert.Location = new System.Drawing.Point(246, 40);
            this.lbl_alert.Name = "lbl_alert";
            this.lbl_alert.Size = new System.Drawing.Size(77, 12);
            this.lbl_alert.TabIndex = 15;
            this.lbl_alert.Text = "内容格式错误";
            this.lbl_alert.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_alert.Visible = false;
            // 
            // lbl_unit
            // 
            this.lbl_unit.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_unit.Location = new System.Drawing.Point(394, 12);
            this.lbl_unit.Name = "lbl_unit";
            this.lbl_unit.Size = new System.Drawing.Size(14, 17);
            this.lbl_unit.TabIndex = 16;
            this.lbl_unit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MoreConditionItemPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_unit);
            this.Controls.Add(this.lbl_alert);
            this.Controls.Add(this.cb_and);
            this.Controls.Add(this.cb_or);
            this.Controls.Add(this.pb_delete);
            this.Controls.Add(this.tb_Content);
            this.Controls.Add(this.cb_Condition);
            this.Controls.Add(this.cb_name);
            this.Name = "MoreConditionItemPanel";
            this.Size = new System.Drawing.Size(433, 65);
            ((System.ComponentModel.ISupportInitialize)(this.pb_delete)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_name;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_Condition;
        private DetectionSystem.Control.DATextBox tb_Content;
        private System.Windows.Forms.PictureBox pb_delete;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_or;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_and;
        private DetectionSystem.Control.DALabel lbl_alert;
        private DetectionSystem.Control.DALabel lbl_unit;
    }
}
