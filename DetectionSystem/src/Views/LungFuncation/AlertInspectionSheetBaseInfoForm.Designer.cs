namespace DetectionSystem.Views.LungFuncation
{
    partial class AlertInspectionSheetBaseInfoForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel1;
        private OtherSystem.DAButton saveButton;
        private System.Windows.Forms.TableLayoutPanel tplBaseInfo;
        private DetectionSystem.Control.DALabel nameTitleLbl;
        private DetectionSystem.Control.DALabel weidthTitleLbl;
        private DetectionSystem.Control.DATextBox weidthTextBox;
        private DetectionSystem.Control.DALabel alertWeidthLabel;
        private DetectionSystem.Control.DALabel heightTitleLbl;
        private DetectionSystem.Control.DATextBox heightTextBox;
        private DetectionSystem.Control.DALabel alertHeightLabel;
        private DetectionSystem.Control.DALabel smokingTitleLbl;
        private DetectionSystem.Control.DALabel postionTitleLbl;
        private DetectionSystem.Control.DALabel applyTitleLbl;
        private DetectionSystem.Control.DATextBox tb_spo2;
        private DetectionSystem.Control.DALabel daLabel4;
        private DetectionSystem.Control.DALabel lbl_alertsp02;
        private DetectionSystem.Control.DALabel daLabel6;
        private DevComponents.DotNetBar.Controls.ComboBoxEx rb_idtype;
        private DetectionSystem.Control.DATextBox tb_id;
        private DetectionSystem.Control.DATextBox tb_smoking;
        private DetectionSystem.Control.DATextBox tb_medication;
        private DetectionSystem.Control.DATextBox tb_reason;
        private DetectionSystem.Control.DALabel lbl_name;
        private DetectionSystem.Control.DALabel textTitleLabel;
        private System.Windows.Forms.Panel pl_content;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_mvv;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_vc;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_fvc;
        private DetectionSystem.Control.DALabel lbl_alert;
        private System.Windows.Forms.PictureBox pb_icon;
        private DetectionSystem.Control.DALabel lbl_alert_unchange;
        private DetectionSystem.Control.DALabel daLabel3;
        private Views.Control.AlertButton btn_defult;
        private System.Windows.Forms.Panel panel2;
        private DetectionSystem.Control.DALabel applydeptTitleLbl;
        private DetectionSystem.Control.DATextBox tb_department;
        private DetectionSystem.Control.DALabel applydocTitleLabel;
        private DetectionSystem.Control.DATextBox tb_doctor;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertInspectionSheetBaseInfoForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.saveButton = new OtherSystem.DAButton();
            this.tplBaseInfo = new System.Windows.Forms.TableLayoutPanel();
            this.nameTitleLbl = new DetectionSystem.Control.DALabel();
            this.rb_idtype = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.tb_id = new DetectionSystem.Control.DATextBox();
            this.daLabel4 = new DetectionSystem.Control.DALabel();
            this.heightTitleLbl = new DetectionSystem.Control.DALabel();
            this.heightTextBox = new DetectionSystem.Control.DATextBox();
            this.alertHeightLabel = new DetectionSystem.Control.DALabel();
            this.weidthTitleLbl = new DetectionSystem.Control.DALabel();
            this.weidthTextBox = new DetectionSystem.Control.DATextBox();
            this.alertWeidthLabel = new DetectionSystem.Control.DALabel();
            this.daLabel6 = new DetectionSystem.Control.DALabel();
            this.tb_spo2 = new DetectionSystem.Control.DATextBox();
            this.smokingTitleLbl = new DetectionSystem.Control.DALabel();
            this.tb_smoking = new DetectionSystem.Control.DATextBox();
            this.postionTitleLbl = new DetectionSystem.Control.DALabel();
            this.tb_medication = new DetectionSystem.Control.DATextBox();
            this.applyTitleLbl = new DetectionSystem.Control.DALabel();
            this.tb_reason = new DetectionSystem.Control.DATextBox();
            this.lbl_name = new DetectionSystem.Control.DALabel();
            this.lbl_alertsp02 = new DetectionSystem.Control.DALabel();
            this.textTitleLabel = new DetectionSystem.Control.DALabel();
            this.pl_content = new System.Windows.Forms.Panel();
            this.btn_defult = new DetectionSystem.Views.Control.AlertButton();
            this.lbl_alert_unchange = new DetectionSystem.Control.DALabel();
            this.pb_icon = new System.Windows.Forms.PictureBox();
            this.cb_mvv = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cb_vc = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cb_fvc = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lbl_alert = new DetectionSystem.Control.DALabel();
            this.daLabel3 = new DetectionSystem.Control.DALabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.applydeptTitleLbl = new DetectionSystem.Control.DALabel();
            this.tb_department = new DetectionSystem.Control.DATextBox();
            this.applydocTitleLabel = new DetectionSystem.Control.DALabel();
            this.tb_doctor = new DetectionSystem.Control.DATextBox();
            this.panel1.SuspendLayout();
            this.tplBaseInfo.SuspendLayout();
            this.pl_content.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_icon)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.saveButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 445);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(925, 58);
            this.panel1.TabIndex = 21;
            // 
            // saveButton
            // 
            this.saveButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.saveButton.FlatAppearance.BorderSize = 0;
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveButton.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.saveButton.ForeColor = System.Drawing.Color.White;
            this.saveButton.Location = new System.Drawing.Point(352, 10);
            this.saveButton.Margin = new System.Windows.Forms.Padding(0);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(120, 30);
            this.saveButton.TabIndex = 0;
            this.saveButton.UseVisualStyleBackColor = false;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // tplBaseInfo
            // 
            this.tplBaseInfo.ColumnCount = 10;
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tplBaseInfo.Controls.Add(this.nameTitleLbl, 1, 3);
            this.tplBaseInfo.Controls.Add(this.rb_idtype, 7, 3);
            this.tplBaseInfo.Controls.Add(this.tb_id, 8, 3);
            this.tplBaseInfo.Controls.Add(this.daLabel4, 0, 5);
            this.tplBaseInfo.Controls.Add(this.heightTitleLbl, 1, 5);
            this.tplBaseInfo.Controls.Add(this.heightTextBox, 2, 5);
            this.tplBaseInfo.Controls.Add(this.weidthTitleLbl, 4, 5);
            this.tplBaseInfo.Controls.Add(this.weidthTextBox, 5, 5);
            this.tplBaseInfo.Controls.Add(this.daLabel6, 7, 5);
            this.tplBaseInfo.Controls.Add(this.tb_spo2, 8, 5);
            this.tplBaseInfo.Controls.Add(this.smokingTitleLbl, 1, 7);
            this.tplBaseInfo.Controls.Add(this.tb_smoking, 1, 8);
            this.tplBaseInfo.Controls.Add(this.postionTitleLbl, 1, 10);
            this.tplBaseInfo.Controls.Add(this.tb_medication, 1, 11);
            this.tplBaseInfo.Controls.Add(this.applyTitleLbl, 1, 13);
            this.tplBaseInfo.Controls.Add(this.tb_reason, 1, 14);
            this.tplBaseInfo.Controls.Add(this.lbl_name, 2, 3);
            this.tplBaseInfo.Controls.Add(this.textTitleLabel, 1, 1);
            this.tplBaseInfo.Controls.Add(this.pl_content, 2, 1);
            this.tplBaseInfo.Controls.Add(this.lbl_alert, 1, 2);
            this.tplBaseInfo.Controls.Add(this.daLabel3, 3, 5);
            this.tplBaseInfo.Controls.Add(this.panel2, 1, 16);
            this.tplBaseInfo.Controls.Add(this.alertHeightLabel, 1, 6);
            this.tplBaseInfo.Controls.Add(this.alertWeidthLabel, 4, 6);
            this.tplBaseInfo.Controls.Add(this.lbl_alertsp02, 7, 6);
            this.tplBaseInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.tplBaseInfo.Location = new System.Drawing.Point(0, 0);
            this.tplBaseInfo.Margin = new System.Windows.Forms.Padding(0);
            this.tplBaseInfo.Name = "tplBaseInfo";
            this.tplBaseInfo.RowCount = 20;
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.Size = new System.Drawing.Size(925, 445);
            this.tplBaseInfo.TabIndex = 20;
            // 
            // nameTitleLbl
            // 
            this.nameTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nameTitleLbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nameTitleLbl.Location = new System.Drawing.Point(23, 100);
            this.nameTitleLbl.Name = "nameTitleLbl";
            this.nameTitleLbl.Size = new System.Drawing.Size(84, 21);
            this.nameTitleLbl.TabIndex = 0;
            this.nameTitleLbl.Text = "姓名:";
            this.nameTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rb_idtype
            // 
            this.rb_idtype.DisplayMember = "Text";
            this.rb_idtype.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rb_idtype.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.rb_idtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rb_idtype.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rb_idtype.ForeColor = System.Drawing.Color.Black;
            this.rb_idtype.FormattingEnabled = true;
            this.rb_idtype.ItemHeight = 16;
            this.rb_idtype.Location = new System.Drawing.Point(622, 100);
            this.rb_idtype.Margin = new System.Windows.Forms.Padding(0);
            this.rb_idtype.Name = "rb_idtype";
            this.rb_idtype.Size = new System.Drawing.Size(90, 22);
            this.rb_idtype.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rb_idtype.TabIndex = 3;
            this.rb_idtype.SelectedIndexChanged += new System.EventHandler(this.rb_idtype_SelectedIndexChanged);
            // 
            // tb_id
            // 
            this.tb_id.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_id.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_id.Location = new System.Drawing.Point(712, 100);
            this.tb_id.Margin = new System.Windows.Forms.Padding(0);
            this.tb_id.MaxLength = 20;
            this.tb_id.Multiline = true;
            this.tb_id.Name = "tb_id";
            this.tb_id.Placeholder = null;
            this.tb_id.SecureTextEntry = false;
            this.tb_id.Size = new System.Drawing.Size(191, 21);
            this.tb_id.TabIndex = 4;
            // 
            // daLabel4
            // 
            this.daLabel4.AutoSize = true;
            this.daLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.daLabel4.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel4.ForeColor = System.Drawing.Color.Red;
            this.daLabel4.Location = new System.Drawing.Point(0, 142);
            this.daLabel4.Margin = new System.Windows.Forms.Padding(0);
            this.daLabel4.Name = "daLabel4";
            this.daLabel4.Size = new System.Drawing.Size(20, 20);
            this.daLabel4.TabIndex = 39;
            this.daLabel4.Text = "*";
            this.daLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // heightTitleLbl
            // 
            this.heightTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.heightTitleLbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.heightTitleLbl.Location = new System.Drawing.Point(23, 142);
            this.heightTitleLbl.Name = "heightTitleLbl";
            this.heightTitleLbl.Size = new System.Drawing.Size(84, 20);
            this.heightTitleLbl.TabIndex = 4;
            this.heightTitleLbl.Text = "身高(cm):";
            this.heightTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // heightTextBox
            // 
            this.heightTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.heightTextBox.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.heightTextBox.Location = new System.Drawing.Point(110, 142);
            this.heightTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.heightTextBox.MaxLength = 5;
            this.heightTextBox.Multiline = true;
            this.heightTextBox.Name = "heightTextBox";
            this.heightTextBox.Placeholder = null;
            this.heightTextBox.SecureTextEntry = false;
            this.heightTextBox.Size = new System.Drawing.Size(191, 20);
            this.heightTextBox.TabIndex = 5;
            this.heightTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.heightTextBox_KeyPress);
            // 
            // alertHeightLabel
            // 
            this.alertHeightLabel.AutoSize = true;
            this.tplBaseInfo.SetColumnSpan(this.alertHeightLabel, 3);
            this.alertHeightLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertHeightLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.alertHeightLabel.ForeColor = System.Drawing.Color.Red;
            this.alertHeightLabel.Location = new System.Drawing.Point(20, 162);
            this.alertHeightLabel.Margin = new System.Windows.Forms.Padding(0);
            this.alertHeightLabel.Name = "alertHeightLabel";
            this.alertHeightLabel.Size = new System.Drawing.Size(301, 20);
            this.alertHeightLabel.TabIndex = 18;
            this.alertHeightLabel.Text = "*请填写身高";
            this.alertHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertHeightLabel.Visible = false;
            // 
            // weidthTitleLbl
            // 
            this.weidthTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weidthTitleLbl.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.weidthTitleLbl.Location = new System.Drawing.Point(324, 142);
            this.weidthTitleLbl.Name = "weidthTitleLbl";
            this.weidthTitleLbl.Size = new System.Drawing.Size(84, 20);
            this.weidthTitleLbl.TabIndex = 5;
            this.weidthTitleLbl.Text = "体重(kg):";
            this.weidthTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // weidthTextBox
            // 
            this.weidthTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weidthTextBox.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.weidthTextBox.Location = new System.Drawing.Point(411, 142);
            this.weidthTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.weidthTextBox.MaxLength = 5;
            this.weidthTextBox.Multiline = true;
            this.weidthTextBox.Name = "weidthTextBox";
            this.weidthTextBox.Placeholder = null;
            this.weidthTextBox.SecureTextEntry = false;
            this.weidthTextBox.Size = new System.Drawing.Size(191, 20);
            this.weidthTextBox.TabIndex = 6;
            this.weidthTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.heightTextBox_KeyPress);
            // 
            // alertWeidthLabel
            // 
            this.alertWeidthLabel.AutoSize = true;
            this.tplBaseInfo.SetColumnSpan(this.alertWeidthLabel, 3);
            this.alertWeidthLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertWeidthLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.alertWeidthLabel.ForeColor = System.Drawing.Color.Red;
            this.alertWeidthLabel.Location = new System.Drawing.Point(321, 162);
            this.alertWeidthLabel.Margin = new System.Windows.Forms.Padding(0);
            this.alertWeidthLabel.Name = "alertWeidthLabel";
            this.alertWeidthLabel.Size = new System.Drawing.Size(301, 20);
            this.alertWeidthLabel.TabIndex = 19;
            this.alertWeidthLabel.Text = "*请填写体重";
            this.alertWeidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertWeidthLabel.Visible = false;
            // 
            // daLabel6
            // 
            this.daLabel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.daLabel6.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel6.Location = new System.Drawing.Point(625, 142);
            this.daLabel6.Name = "daLabel6";
            this.daLabel6.Size = new System.Drawing.Size(84, 20);
            this.daLabel6.TabIndex = 41;
            this.daLabel6.Text = "SpO2(%):";
            this.daLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_spo2
            // 
            this.tb_spo2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_spo2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_spo2.Location = new System.Drawing.Point(712, 142);
            this.tb_spo2.Margin = new System.Windows.Forms.Padding(0);
            this.tb_spo2.MaxLength = 3;
            this.tb_spo2.Multiline = true;
            this.tb_spo2.Name = "tb_spo2";
            this.tb_spo2.Placeholder = null;
            this.tb_spo2.SecureTextEntry = false;
            this.tb_spo2.Size = new System.Drawing.Size(191, 20);
            this.tb_spo2.TabIndex = 9;
            this.tb_spo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.heightTextBox_KeyPress);
            // 
            // smokingTitleLbl
            // 
            this.tplBaseInfo.SetColumnSpan(this.smokingTitleLbl, 2);
            this.smokingTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smokingTitleLbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.smokingTitleLbl.Location = new System.Drawing.Point(23, 182);
            this.smokingTitleLbl.Name = "smokingTitleLbl";
            this.smokingTitleLbl.Size = new System.Drawing.Size(275, 20);
            this.smokingTitleLbl.TabIndex = 1;
            this.smokingTitleLbl.Text = "吸烟史:";
            this.smokingTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_smoking
            // 
            this.tplBaseInfo.SetColumnSpan(this.tb_smoking, 8);
            this.tb_smoking.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_smoking.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_smoking.Location = new System.Drawing.Point(20, 202);
            this.tb_smoking.Margin = new System.Windows.Forms.Padding(0);
            this.tb_smoking.MaxLength = 30;
            this.tb_smoking.Multiline = true;
            this.tb_smoking.Name = "tb_smoking";
            this.tb_smoking.Placeholder = null;
            this.tb_smoking.SecureTextEntry = false;
            this.tb_smoking.Size = new System.Drawing.Size(883, 20);
            this.tb_smoking.TabIndex = 44;
            // 
            // postionTitleLbl
            // 
            this.tplBaseInfo.SetColumnSpan(this.postionTitleLbl, 3);
            this.postionTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.postionTitleLbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.postionTitleLbl.Location = new System.Drawing.Point(23, 242);
            this.postionTitleLbl.Name = "postionTitleLbl";
            this.postionTitleLbl.Size = new System.Drawing.Size(295, 20);
            this.postionTitleLbl.TabIndex = 0;
            this.postionTitleLbl.Text = "近期支气管舒张剂用药史：";
            this.postionTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_medication
            // 
            this.tplBaseInfo.SetColumnSpan(this.tb_medication, 8);
            this.tb_medication.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_medication.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_medication.Location = new System.Drawing.Point(20, 262);
            this.tb_medication.Margin = new System.Windows.Forms.Padding(0);
            this.tb_medication.MaxLength = 20;
            this.tb_medication.Multiline = true;
            this.tb_medication.Name = "tb_medication";
            this.tb_medication.Placeholder = null;
            this.tb_medication.SecureTextEntry = false;
            this.tb_medication.Size = new System.Drawing.Size(883, 22);
            this.tb_medication.TabIndex = 45;
            // 
            // applyTitleLbl
            // 
            this.tplBaseInfo.SetColumnSpan(this.applyTitleLbl, 3);
            this.applyTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.applyTitleLbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.applyTitleLbl.Location = new System.Drawing.Point(23, 304);
            this.applyTitleLbl.Name = "applyTitleLbl";
            this.applyTitleLbl.Size = new System.Drawing.Size(295, 20);
            this.applyTitleLbl.TabIndex = 29;
            this.applyTitleLbl.Text = "申请原因：";
            this.applyTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_reason
            // 
            this.tplBaseInfo.SetColumnSpan(this.tb_reason, 8);
            this.tb_reason.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_reason.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_reason.Location = new System.Drawing.Point(20, 324);
            this.tb_reason.Margin = new System.Windows.Forms.Padding(0);
            this.tb_reason.MaxLength = 20;
            this.tb_reason.Multiline = true;
            this.tb_reason.Name = "tb_reason";
            this.tb_reason.Placeholder = null;
            this.tb_reason.SecureTextEntry = false;
            this.tb_reason.Size = new System.Drawing.Size(883, 20);
            this.tb_reason.TabIndex = 46;
            // 
            // lbl_name
            // 
            this.tplBaseInfo.SetColumnSpan(this.lbl_name, 4);
            this.lbl_name.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_name.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_name.Location = new System.Drawing.Point(113, 100);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Size = new System.Drawing.Size(486, 21);
            this.lbl_name.TabIndex = 49;
            this.lbl_name.Text = "test001";
            this.lbl_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_alertsp02
            // 
            this.lbl_alertsp02.AutoSize = true;
            this.tplBaseInfo.SetColumnSpan(this.lbl_alertsp02, 3);
            this.lbl_alertsp02.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_alertsp02.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_alertsp02.ForeColor = System.Drawing.Color.Red;
            this.lbl_alertsp02.Location = new System.Drawing.Point(622, 162);
            this.lbl_alertsp02.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_alertsp02.Name = "lbl_alertsp02";
            this.lbl_alertsp02.Size = new System.Drawing.Size(303, 20);
            this.lbl_alertsp02.TabIndex = 40;
            this.lbl_alertsp02.Text = "*请输入0-100的数据";
            this.lbl_alertsp02.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textTitleLabel
            // 
            this.textTitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textTitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textTitleLabel.Location = new System.Drawing.Point(20, 30);
            this.textTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.textTitleLabel.Name = "textTitleLabel";
            this.textTitleLabel.Size = new System.Drawing.Size(90, 40);
            this.textTitleLabel.TabIndex = 54;
            this.textTitleLabel.Text = "检查内容:";
            this.textTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pl_content
            // 
            this.tplBaseInfo.SetColumnSpan(this.pl_content, 7);
            this.pl_content.Controls.Add(this.btn_defult);
            this.pl_content.Controls.Add(this.lbl_alert_unchange);
            this.pl_content.Controls.Add(this.pb_icon);
            this.pl_content.Controls.Add(this.cb_mvv);
            this.pl_content.Controls.Add(this.cb_vc);
            this.pl_content.Controls.Add(this.cb_fvc);
            this.pl_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_content.Location = new System.Drawing.Point(110, 30);
            this.pl_content.Margin = new System.Windows.Forms.Padding(0);
            this.pl_content.Name = "pl_content";
            this.pl_content.Size = new System.Drawing.Size(793, 40);
            this.pl_content.TabIndex = 55;
            // 
            // btn_defult
            // 
            this.btn_defult.BackColor = System.Drawing.Color.White;
            this.btn_defult.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_defult.FlatAppearance.BorderSize = 0;
            this.btn_defult.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_defult.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_defult.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_defult.Location = new System.Drawing.Point(710, 0);
            this.btn_defult.Name = "btn_defult";
            this.btn_defult.Size = new System.Drawing.Size(83, 40);
            this.btn_defult.TabIndex = 5;
            this.btn_defult.Text = "设为默认";
            this.btn_defult.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_defult.UseVisualStyleBackColor = false;
            this.btn_defult.Click += new System.EventHandler(this.btn_defult_Click);
            // 
            // lbl_alert_unchange
            // 
            this.lbl_alert_unchange.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_alert_unchange.Location = new System.Drawing.Point(204, 0);
            this.lbl_alert_unchange.Name = "lbl_alert_unchange";
            this.lbl_alert_unchange.Size = new System.Drawing.Size(511, 40);
            this.lbl_alert_unchange.TabIndex = 4;
            this.lbl_alert_unchange.Text = "保存后无法修改检查内容项！(VC、MVV检查仅适用于PF680仪器)";
            this.lbl_alert_unchange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pb_icon
            // 
            this.pb_icon.Image = ((System.Drawing.Image)(resources.GetObject("pb_icon.Image")));
            this.pb_icon.Location = new System.Drawing.Point(189, 14);
            this.pb_icon.Margin = new System.Windows.Forms.Padding(0);
            this.pb_icon.Name = "pb_icon";
            this.pb_icon.Size = new System.Drawing.Size(12, 12);
            this.pb_icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_icon.TabIndex = 3;
            this.pb_icon.TabStop = false;
            // 
            // cb_mvv
            // 
            this.cb_mvv.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_mvv.Dock = System.Windows.Forms.DockStyle.Left;
            this.cb_mvv.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_mvv.Location = new System.Drawing.Point(120, 0);
            this.cb_mvv.Margin = new System.Windows.Forms.Padding(0);
            this.cb_mvv.Name = "cb_mvv";
            this.cb_mvv.Size = new System.Drawing.Size(60, 40);
            this.cb_mvv.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_mvv.TabIndex = 2;
            this.cb_mvv.Tag = "3";
            this.cb_mvv.Text = "MVV";
            // 
            // cb_vc
            // 
            this.cb_vc.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_vc.Dock = System.Windows.Forms.DockStyle.Left;
            this.cb_vc.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_vc.Location = new System.Drawing.Point(60, 0);
            this.cb_vc.Margin = new System.Windows.Forms.Padding(0);
            this.cb_vc.Name = "cb_vc";
            this.cb_vc.Size = new System.Drawing.Size(60, 40);
            this.cb_vc.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_vc.TabIndex = 1;
            this.cb_vc.Tag = "4";
            this.cb_vc.Text = "VC";
            // 
            // cb_fvc
            // 
            this.cb_fvc.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_fvc.Dock = System.Windows.Forms.DockStyle.Left;
            this.cb_fvc.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_fvc.Location = new System.Drawing.Point(0, 0);
            this.cb_fvc.Margin = new System.Windows.Forms.Padding(0);
            this.cb_fvc.Name = "cb_fvc";
            this.cb_fvc.Size = new System.Drawing.Size(60, 40);
            this.cb_fvc.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_fvc.TabIndex = 0;
            this.cb_fvc.Tag = "1";
            this.cb_fvc.Text = "FVC";
            // 
            // lbl_alert
            // 
            this.lbl_alert.AutoSize = true;
            this.tplBaseInfo.SetColumnSpan(this.lbl_alert, 2);
            this.lbl_alert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_alert.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_alert.ForeColor = System.Drawing.Color.Red;
            this.lbl_alert.Location = new System.Drawing.Point(23, 70);
            this.lbl_alert.Name = "lbl_alert";
            this.lbl_alert.Size = new System.Drawing.Size(275, 30);
            this.lbl_alert.TabIndex = 56;
            this.lbl_alert.Text = "请至少勾选一项检查内容！";
            this.lbl_alert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_alert.Visible = false;
            // 
            // daLabel3
            // 
            this.daLabel3.AutoSize = true;
            this.daLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.daLabel3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel3.ForeColor = System.Drawing.Color.Red;
            this.daLabel3.Location = new System.Drawing.Point(301, 142);
            this.daLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.daLabel3.Name = "daLabel3";
            this.daLabel3.Size = new System.Drawing.Size(20, 20);
            this.daLabel3.TabIndex = 57;
            this.daLabel3.Text = "*";
            this.daLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel2
            // 
            this.tplBaseInfo.SetColumnSpan(this.panel2, 8);
            this.panel2.Controls.Add(this.applydeptTitleLbl);
            this.panel2.Controls.Add(this.tb_department);
            this.panel2.Controls.Add(this.applydocTitleLabel);
            this.panel2.Controls.Add(this.tb_doctor);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(20, 364);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(883, 20);
            this.panel2.TabIndex = 58;
            // 
            // applydeptTitleLbl
            // 
            this.applydeptTitleLbl.AutoSize = true;
            this.applydeptTitleLbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.applydeptTitleLbl.Location = new System.Drawing.Point(3, 0);
            this.applydeptTitleLbl.Name = "applydeptTitleLbl";
            this.applydeptTitleLbl.Size = new System.Drawing.Size(80, 16);
            this.applydeptTitleLbl.TabIndex = 2;
            this.applydeptTitleLbl.Text = "申请科室:";
            this.applydeptTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_department
            // 
            this.tb_department.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_department.Location = new System.Drawing.Point(92, 0);
            this.tb_department.Margin = new System.Windows.Forms.Padding(0);
            this.tb_department.MaxLength = 20;
            this.tb_department.Multiline = true;
            this.tb_department.Name = "tb_department";
            this.tb_department.Placeholder = null;
            this.tb_department.SecureTextEntry = false;
            this.tb_department.Size = new System.Drawing.Size(191, 20);
            this.tb_department.TabIndex = 47;
            // 
            // applydocTitleLabel
            // 
            this.applydocTitleLabel.AutoSize = true;
            this.applydocTitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.applydocTitleLabel.Location = new System.Drawing.Point(304, 1);
            this.applydocTitleLabel.Name = "applydocTitleLabel";
            this.applydocTitleLabel.Size = new System.Drawing.Size(80, 16);
            this.applydocTitleLabel.TabIndex = 43;
            this.applydocTitleLabel.Text = "申请医师:";
            this.applydocTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_doctor
            // 
            this.tb_doctor.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_doctor.Location = new System.Drawing.Point(393, -1);
            this.tb_doctor.Margin = new System.Windows.Forms.Padding(0);
            this.tb_doctor.MaxLength = 20;
            this.tb_doctor.Multiline = true;
            this.tb_doctor.Name = "tb_doctor";
            this.tb_doctor.Placeholder = null;
            this.tb_doctor.SecureTextEntry = false;
            this.tb_doctor.Size = new System.Drawing.Size(191, 20);
            this.tb_doctor.TabIndex = 48;
            // 
            // AlertInspectionSheetBaseInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(925, 503);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tplBaseInfo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AlertInspectionSheetBaseInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.AlertInspectionSheetBaseInfoForm_Load);
            this.panel1.ResumeLayout(false);
            this.tplBaseInfo.ResumeLayout(false);
            this.tplBaseInfo.PerformLayout();
            this.pl_content.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_icon)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
