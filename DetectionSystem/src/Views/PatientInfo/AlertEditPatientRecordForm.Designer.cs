namespace DetectionSystem.Views.PatientInfo
{
    partial class AlertEditPatientRecordForm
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
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tplBaseInfo = new System.Windows.Forms.TableLayoutPanel();
            this.pl_title = new System.Windows.Forms.Panel();
            this.lbl_title_alert = new DetectionSystem.Control.DALabel();
            this.phoneTitleLbl = new DetectionSystem.Control.DALabel();
            this.phoneText = new DetectionSystem.Control.DATextBox();
            this.postionTitleLbl = new DetectionSystem.Control.DALabel();
            this.postionTextBox = new DetectionSystem.Control.DATextBox();
            this.workTimeTitleLbl = new DetectionSystem.Control.DALabel();
            this.workTimeTextBox = new DetectionSystem.Control.DATextBox();
            this.heightTitleLbl = new DetectionSystem.Control.DALabel();
            this.daLabel4 = new DetectionSystem.Control.DALabel();
            this.heightTextBox = new DetectionSystem.Control.DATextBox();
            this.daLabel5 = new DetectionSystem.Control.DALabel();
            this.weidthTitleLbl = new DetectionSystem.Control.DALabel();
            this.weidthTextBox = new DetectionSystem.Control.DATextBox();
            this.lbl_mustNation = new DetectionSystem.Control.DALabel();
            this.ethnicityTitleLabel = new DetectionSystem.Control.DALabel();
            this.cb_nations = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.sexTitleLbl = new DetectionSystem.Control.DALabel();
            this.daLabel2 = new DetectionSystem.Control.DALabel();
            this.rbSex = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.daLabel3 = new DetectionSystem.Control.DALabel();
            this.birthTitleLbl = new DetectionSystem.Control.DALabel();
            this.firstnameTitleLbl = new DetectionSystem.Control.DALabel();
            this.tb_firstname = new DetectionSystem.Control.DATextBox();
            this.lbl_mustIdCard = new DetectionSystem.Control.DALabel();
            this.idcardTitleLbl = new DetectionSystem.Control.DALabel();
            this.idCardTextBox = new DetectionSystem.Control.DATextBox();
            this.secorndnameTitleLbl = new DetectionSystem.Control.DALabel();
            this.tb_secondname = new DetectionSystem.Control.DATextBox();
            this.pb = new System.Windows.Forms.PictureBox();
            this.birthDateTimeInput = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.alertWeidthLabel = new DetectionSystem.Control.DALabel();
            this.alertHeightLabel = new DetectionSystem.Control.DALabel();
            this.alertNationLabel = new DetectionSystem.Control.DALabel();
            this.alertAgeLabel = new DetectionSystem.Control.DALabel();
            this.alertSexLabel = new DetectionSystem.Control.DALabel();
            this.alertNameLabel = new DetectionSystem.Control.DALabel();
            this.alertIdCardLabel = new DetectionSystem.Control.DALabel();
            this.linePanel1 = new DetectionSystem.Views.Control.LinePanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_delete = new DetectionSystem.Views.Control.AlertButton();
            this.saveButton = new OtherSystem.DAButton();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tplBaseInfo.SuspendLayout();
            this.pl_title.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.birthDateTimeInput)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.tableLayoutPanel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(913, 327);
            this.panel2.TabIndex = 1;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(913, 327);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.tplBaseInfo);
            this.panel3.Controls.Add(this.linePanel1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(913, 327);
            this.panel3.TabIndex = 0;
            // 
            // tplBaseInfo
            // 
            this.tplBaseInfo.ColumnCount = 10;
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tplBaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tplBaseInfo.Controls.Add(this.pl_title, 1, 0);
            this.tplBaseInfo.Controls.Add(this.phoneTitleLbl, 1, 9);
            this.tplBaseInfo.Controls.Add(this.phoneText, 2, 9);
            this.tplBaseInfo.Controls.Add(this.postionTitleLbl, 4, 9);
            this.tplBaseInfo.Controls.Add(this.postionTextBox, 5, 9);
            this.tplBaseInfo.Controls.Add(this.workTimeTitleLbl, 7, 9);
            this.tplBaseInfo.Controls.Add(this.workTimeTextBox, 8, 9);
            this.tplBaseInfo.Controls.Add(this.heightTitleLbl, 1, 7);
            this.tplBaseInfo.Controls.Add(this.daLabel4, 0, 7);
            this.tplBaseInfo.Controls.Add(this.heightTextBox, 2, 7);
            this.tplBaseInfo.Controls.Add(this.daLabel5, 3, 7);
            this.tplBaseInfo.Controls.Add(this.weidthTitleLbl, 4, 7);
            this.tplBaseInfo.Controls.Add(this.weidthTextBox, 5, 7);
            this.tplBaseInfo.Controls.Add(this.lbl_mustNation, 6, 7);
            this.tplBaseInfo.Controls.Add(this.ethnicityTitleLabel, 7, 7);
            this.tplBaseInfo.Controls.Add(this.cb_nations, 8, 7);
            this.tplBaseInfo.Controls.Add(this.sexTitleLbl, 1, 5);
            this.tplBaseInfo.Controls.Add(this.daLabel2, 0, 5);
            this.tplBaseInfo.Controls.Add(this.rbSex, 2, 5);
            this.tplBaseInfo.Controls.Add(this.daLabel3, 3, 5);
            this.tplBaseInfo.Controls.Add(this.birthTitleLbl, 4, 5);
            this.tplBaseInfo.Controls.Add(this.firstnameTitleLbl, 1, 3);
            this.tplBaseInfo.Controls.Add(this.tb_firstname, 2, 3);
            this.tplBaseInfo.Controls.Add(this.lbl_mustIdCard, 0, 1);
            this.tplBaseInfo.Controls.Add(this.idcardTitleLbl, 1, 1);
            this.tplBaseInfo.Controls.Add(this.idCardTextBox, 2, 1);
            this.tplBaseInfo.Controls.Add(this.secorndnameTitleLbl, 4, 3);
            this.tplBaseInfo.Controls.Add(this.tb_secondname, 5, 3);
            this.tplBaseInfo.Controls.Add(this.pb, 9, 7);
            this.tplBaseInfo.Controls.Add(this.birthDateTimeInput, 5, 5);
            this.tplBaseInfo.Controls.Add(this.alertWeidthLabel, 4, 8);
            this.tplBaseInfo.Controls.Add(this.alertHeightLabel, 1, 8);
            this.tplBaseInfo.Controls.Add(this.alertNationLabel, 7, 8);
            this.tplBaseInfo.Controls.Add(this.alertAgeLabel, 4, 6);
            this.tplBaseInfo.Controls.Add(this.alertSexLabel, 1, 6);
            this.tplBaseInfo.Controls.Add(this.alertNameLabel, 1, 4);
            this.tplBaseInfo.Controls.Add(this.alertIdCardLabel, 1, 2);
            this.tplBaseInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.tplBaseInfo.Location = new System.Drawing.Point(0, 1);
            this.tplBaseInfo.Margin = new System.Windows.Forms.Padding(0);
            this.tplBaseInfo.Name = "tplBaseInfo";
            this.tplBaseInfo.RowCount = 14;
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBaseInfo.Size = new System.Drawing.Size(913, 323);
            this.tplBaseInfo.TabIndex = 8;
            // 
            // pl_title
            // 
            this.tplBaseInfo.SetColumnSpan(this.pl_title, 8);
            this.pl_title.Controls.Add(this.lbl_title_alert);
            this.pl_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_title.Location = new System.Drawing.Point(20, 0);
            this.pl_title.Margin = new System.Windows.Forms.Padding(0);
            this.pl_title.Name = "pl_title";
            this.pl_title.Size = new System.Drawing.Size(871, 50);
            this.pl_title.TabIndex = 1;
            // 
            // lbl_title_alert
            // 
            this.lbl_title_alert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_title_alert.Font = new System.Drawing.Font("宋体", 12F);
            this.lbl_title_alert.Location = new System.Drawing.Point(0, 0);
            this.lbl_title_alert.Name = "lbl_title_alert";
            this.lbl_title_alert.Size = new System.Drawing.Size(871, 50);
            this.lbl_title_alert.TabIndex = 44;
            this.lbl_title_alert.Text = "患者基本信息变更后，检查单信息将同步更新（已报告的内容不变）";
            this.lbl_title_alert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // phoneTitleLbl
            // 
            this.phoneTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.phoneTitleLbl.Font = new System.Drawing.Font("宋体", 12F);
            this.phoneTitleLbl.Location = new System.Drawing.Point(23, 218);
            this.phoneTitleLbl.Name = "phoneTitleLbl";
            this.phoneTitleLbl.Size = new System.Drawing.Size(74, 22);
            this.phoneTitleLbl.TabIndex = 1;
            this.phoneTitleLbl.Text = "联系电话";
            this.phoneTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // phoneText
            // 
            this.phoneText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.phoneText.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.phoneText.Location = new System.Drawing.Point(100, 218);
            this.phoneText.Margin = new System.Windows.Forms.Padding(0);
            this.phoneText.MaxLength = 20;
            this.phoneText.Multiline = true;
            this.phoneText.Name = "phoneText";
            this.phoneText.Placeholder = null;
            this.phoneText.SecureTextEntry = false;
            this.phoneText.Size = new System.Drawing.Size(197, 22);
            this.phoneText.TabIndex = 10;
            this.phoneText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.phoneTextBox_KeyPress);
            // 
            // postionTitleLbl
            // 
            this.postionTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.postionTitleLbl.Font = new System.Drawing.Font("宋体", 12F);
            this.postionTitleLbl.Location = new System.Drawing.Point(320, 218);
            this.postionTitleLbl.Name = "postionTitleLbl";
            this.postionTitleLbl.Size = new System.Drawing.Size(74, 22);
            this.postionTitleLbl.TabIndex = 0;
            this.postionTitleLbl.Text = "职    业";
            this.postionTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // postionTextBox
            // 
            this.postionTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.postionTextBox.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.postionTextBox.Location = new System.Drawing.Point(397, 218);
            this.postionTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.postionTextBox.MaxLength = 15;
            this.postionTextBox.Multiline = true;
            this.postionTextBox.Name = "postionTextBox";
            this.postionTextBox.Placeholder = null;
            this.postionTextBox.SecureTextEntry = false;
            this.postionTextBox.Size = new System.Drawing.Size(197, 22);
            this.postionTextBox.TabIndex = 11;
            // 
            // workTimeTitleLbl
            // 
            this.workTimeTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workTimeTitleLbl.Font = new System.Drawing.Font("宋体", 12F);
            this.workTimeTitleLbl.Location = new System.Drawing.Point(617, 218);
            this.workTimeTitleLbl.Name = "workTimeTitleLbl";
            this.workTimeTitleLbl.Size = new System.Drawing.Size(74, 22);
            this.workTimeTitleLbl.TabIndex = 29;
            this.workTimeTitleLbl.Text = "工作年限";
            this.workTimeTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // workTimeTextBox
            // 
            this.workTimeTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workTimeTextBox.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.workTimeTextBox.Location = new System.Drawing.Point(694, 218);
            this.workTimeTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.workTimeTextBox.MaxLength = 2;
            this.workTimeTextBox.Multiline = true;
            this.workTimeTextBox.Name = "workTimeTextBox";
            this.workTimeTextBox.Placeholder = null;
            this.workTimeTextBox.SecureTextEntry = false;
            this.workTimeTextBox.Size = new System.Drawing.Size(197, 22);
            this.workTimeTextBox.TabIndex = 12;
            this.workTimeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.phoneTextBox_KeyPress);
            // 
            // heightTitleLbl
            // 
            this.heightTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.heightTitleLbl.Font = new System.Drawing.Font("宋体", 12F);
            this.heightTitleLbl.Location = new System.Drawing.Point(23, 176);
            this.heightTitleLbl.Name = "heightTitleLbl";
            this.heightTitleLbl.Size = new System.Drawing.Size(74, 22);
            this.heightTitleLbl.TabIndex = 4;
            this.heightTitleLbl.Text = "身高(cm)";
            this.heightTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // daLabel4
            // 
            this.daLabel4.AutoSize = true;
            this.daLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.daLabel4.Font = new System.Drawing.Font("宋体", 12F);
            this.daLabel4.ForeColor = System.Drawing.Color.Red;
            this.daLabel4.Location = new System.Drawing.Point(0, 176);
            this.daLabel4.Margin = new System.Windows.Forms.Padding(0);
            this.daLabel4.Name = "daLabel4";
            this.daLabel4.Size = new System.Drawing.Size(20, 22);
            this.daLabel4.TabIndex = 39;
            this.daLabel4.Text = "*";
            this.daLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // heightTextBox
            // 
            this.heightTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.heightTextBox.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.heightTextBox.Location = new System.Drawing.Point(100, 176);
            this.heightTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.heightTextBox.MaxLength = 5;
            this.heightTextBox.Multiline = true;
            this.heightTextBox.Name = "heightTextBox";
            this.heightTextBox.Placeholder = null;
            this.heightTextBox.SecureTextEntry = false;
            this.heightTextBox.Size = new System.Drawing.Size(197, 22);
            this.heightTextBox.TabIndex = 7;
            this.heightTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ageTextBox_KeyPress);
            // 
            // daLabel5
            // 
            this.daLabel5.AutoSize = true;
            this.daLabel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.daLabel5.Font = new System.Drawing.Font("宋体", 12F);
            this.daLabel5.ForeColor = System.Drawing.Color.Red;
            this.daLabel5.Location = new System.Drawing.Point(297, 176);
            this.daLabel5.Margin = new System.Windows.Forms.Padding(0);
            this.daLabel5.Name = "daLabel5";
            this.daLabel5.Size = new System.Drawing.Size(20, 22);
            this.daLabel5.TabIndex = 40;
            this.daLabel5.Text = "*";
            this.daLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // weidthTitleLbl
            // 
            this.weidthTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weidthTitleLbl.Font = new System.Drawing.Font("宋体", 12F);
            this.weidthTitleLbl.Location = new System.Drawing.Point(320, 176);
            this.weidthTitleLbl.Name = "weidthTitleLbl";
            this.weidthTitleLbl.Size = new System.Drawing.Size(74, 22);
            this.weidthTitleLbl.TabIndex = 5;
            this.weidthTitleLbl.Text = "体重(kg)";
            this.weidthTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // weidthTextBox
            // 
            this.weidthTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weidthTextBox.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.weidthTextBox.Location = new System.Drawing.Point(397, 176);
            this.weidthTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.weidthTextBox.MaxLength = 5;
            this.weidthTextBox.Multiline = true;
            this.weidthTextBox.Name = "weidthTextBox";
            this.weidthTextBox.Placeholder = null;
            this.weidthTextBox.SecureTextEntry = false;
            this.weidthTextBox.Size = new System.Drawing.Size(197, 22);
            this.weidthTextBox.TabIndex = 8;
            this.weidthTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ageTextBox_KeyPress);
            // 
            // lbl_mustNation
            // 
            this.lbl_mustNation.AutoSize = true;
            this.lbl_mustNation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_mustNation.Font = new System.Drawing.Font("宋体", 12F);
            this.lbl_mustNation.ForeColor = System.Drawing.Color.Red;
            this.lbl_mustNation.Location = new System.Drawing.Point(594, 176);
            this.lbl_mustNation.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_mustNation.Name = "lbl_mustNation";
            this.lbl_mustNation.Size = new System.Drawing.Size(20, 22);
            this.lbl_mustNation.TabIndex = 50;
            this.lbl_mustNation.Text = "*";
            this.lbl_mustNation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ethnicityTitleLabel
            // 
            this.ethnicityTitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ethnicityTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.ethnicityTitleLabel.Location = new System.Drawing.Point(617, 176);
            this.ethnicityTitleLabel.Name = "ethnicityTitleLabel";
            this.ethnicityTitleLabel.Size = new System.Drawing.Size(74, 22);
            this.ethnicityTitleLabel.TabIndex = 41;
            this.ethnicityTitleLabel.Text = "Ethnicity";
            this.ethnicityTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cb_nations
            // 
            this.cb_nations.DisplayMember = "Text";
            this.cb_nations.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_nations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_nations.ForeColor = System.Drawing.Color.Black;
            this.cb_nations.FormattingEnabled = true;
            this.cb_nations.ItemHeight = 15;
            this.cb_nations.Location = new System.Drawing.Point(694, 176);
            this.cb_nations.Margin = new System.Windows.Forms.Padding(0);
            this.cb_nations.Name = "cb_nations";
            this.cb_nations.Size = new System.Drawing.Size(197, 21);
            this.cb_nations.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_nations.TabIndex = 9;
            // 
            // sexTitleLbl
            // 
            this.sexTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sexTitleLbl.Font = new System.Drawing.Font("宋体", 12F);
            this.sexTitleLbl.Location = new System.Drawing.Point(23, 134);
            this.sexTitleLbl.Name = "sexTitleLbl";
            this.sexTitleLbl.Size = new System.Drawing.Size(74, 22);
            this.sexTitleLbl.TabIndex = 2;
            this.sexTitleLbl.Text = "性    别";
            this.sexTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // daLabel2
            // 
            this.daLabel2.AutoSize = true;
            this.daLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.daLabel2.Font = new System.Drawing.Font("宋体", 12F);
            this.daLabel2.ForeColor = System.Drawing.Color.Red;
            this.daLabel2.Location = new System.Drawing.Point(0, 134);
            this.daLabel2.Margin = new System.Windows.Forms.Padding(0);
            this.daLabel2.Name = "daLabel2";
            this.daLabel2.Size = new System.Drawing.Size(20, 22);
            this.daLabel2.TabIndex = 37;
            this.daLabel2.Text = "*";
            this.daLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rbSex
            // 
            this.rbSex.DisplayMember = "Text";
            this.rbSex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbSex.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.rbSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rbSex.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbSex.ForeColor = System.Drawing.Color.Black;
            this.rbSex.FormattingEnabled = true;
            this.rbSex.ItemHeight = 16;
            this.rbSex.Location = new System.Drawing.Point(100, 134);
            this.rbSex.Margin = new System.Windows.Forms.Padding(0);
            this.rbSex.Name = "rbSex";
            this.rbSex.Size = new System.Drawing.Size(197, 22);
            this.rbSex.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbSex.TabIndex = 4;
            // 
            // daLabel3
            // 
            this.daLabel3.AutoSize = true;
            this.daLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.daLabel3.Font = new System.Drawing.Font("宋体", 12F);
            this.daLabel3.ForeColor = System.Drawing.Color.Red;
            this.daLabel3.Location = new System.Drawing.Point(297, 134);
            this.daLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.daLabel3.Name = "daLabel3";
            this.daLabel3.Size = new System.Drawing.Size(20, 22);
            this.daLabel3.TabIndex = 38;
            this.daLabel3.Text = "*";
            this.daLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // birthTitleLbl
            // 
            this.birthTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.birthTitleLbl.Font = new System.Drawing.Font("宋体", 12F);
            this.birthTitleLbl.Location = new System.Drawing.Point(320, 134);
            this.birthTitleLbl.Name = "birthTitleLbl";
            this.birthTitleLbl.Size = new System.Drawing.Size(74, 22);
            this.birthTitleLbl.TabIndex = 3;
            this.birthTitleLbl.Text = "出生日期";
            this.birthTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // firstnameTitleLbl
            // 
            this.firstnameTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.firstnameTitleLbl.Font = new System.Drawing.Font("宋体", 12F);
            this.firstnameTitleLbl.Location = new System.Drawing.Point(23, 92);
            this.firstnameTitleLbl.Name = "firstnameTitleLbl";
            this.firstnameTitleLbl.Size = new System.Drawing.Size(74, 22);
            this.firstnameTitleLbl.TabIndex = 0;
            this.firstnameTitleLbl.Text = "姓    名";
            this.firstnameTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tb_firstname
            // 
            this.tb_firstname.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_firstname.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_firstname.Location = new System.Drawing.Point(100, 92);
            this.tb_firstname.Margin = new System.Windows.Forms.Padding(0);
            this.tb_firstname.MaxLength = 20;
            this.tb_firstname.Multiline = true;
            this.tb_firstname.Name = "tb_firstname";
            this.tb_firstname.Placeholder = null;
            this.tb_firstname.SecureTextEntry = false;
            this.tb_firstname.Size = new System.Drawing.Size(197, 22);
            this.tb_firstname.TabIndex = 2;
            // 
            // lbl_mustIdCard
            // 
            this.lbl_mustIdCard.AutoSize = true;
            this.lbl_mustIdCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_mustIdCard.Font = new System.Drawing.Font("宋体", 12F);
            this.lbl_mustIdCard.ForeColor = System.Drawing.Color.Red;
            this.lbl_mustIdCard.Location = new System.Drawing.Point(0, 50);
            this.lbl_mustIdCard.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_mustIdCard.Name = "lbl_mustIdCard";
            this.lbl_mustIdCard.Size = new System.Drawing.Size(20, 21);
            this.lbl_mustIdCard.TabIndex = 52;
            this.lbl_mustIdCard.Text = "*";
            this.lbl_mustIdCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // idcardTitleLbl
            // 
            this.idcardTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.idcardTitleLbl.Font = new System.Drawing.Font("宋体", 12F);
            this.idcardTitleLbl.Location = new System.Drawing.Point(23, 50);
            this.idcardTitleLbl.Name = "idcardTitleLbl";
            this.idcardTitleLbl.Size = new System.Drawing.Size(74, 21);
            this.idcardTitleLbl.TabIndex = 1;
            this.idcardTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // idCardTextBox
            // 
            this.tplBaseInfo.SetColumnSpan(this.idCardTextBox, 3);
            this.idCardTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.idCardTextBox.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.idCardTextBox.Location = new System.Drawing.Point(100, 50);
            this.idCardTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.idCardTextBox.MaxLength = 20;
            this.idCardTextBox.Multiline = true;
            this.idCardTextBox.Name = "idCardTextBox";
            this.idCardTextBox.Placeholder = null;
            this.idCardTextBox.SecureTextEntry = false;
            this.idCardTextBox.Size = new System.Drawing.Size(297, 21);
            this.idCardTextBox.TabIndex = 1;
            // 
            // secorndnameTitleLbl
            // 
            this.secorndnameTitleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.secorndnameTitleLbl.Font = new System.Drawing.Font("宋体", 12F);
            this.secorndnameTitleLbl.Location = new System.Drawing.Point(320, 92);
            this.secorndnameTitleLbl.Name = "secorndnameTitleLbl";
            this.secorndnameTitleLbl.Size = new System.Drawing.Size(74, 22);
            this.secorndnameTitleLbl.TabIndex = 53;
            this.secorndnameTitleLbl.Text = "姓    名";
            this.secorndnameTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tb_secondname
            // 
            this.tb_secondname.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_secondname.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_secondname.Location = new System.Drawing.Point(397, 92);
            this.tb_secondname.Margin = new System.Windows.Forms.Padding(0);
            this.tb_secondname.MaxLength = 20;
            this.tb_secondname.Multiline = true;
            this.tb_secondname.Name = "tb_secondname";
            this.tb_secondname.Placeholder = null;
            this.tb_secondname.SecureTextEntry = false;
            this.tb_secondname.Size = new System.Drawing.Size(197, 22);
            this.tb_secondname.TabIndex = 3;
            // 
            // pb
            // 
            this.pb.BackColor = System.Drawing.Color.White;
            this.pb.Image = global::DetectionSystem.Properties.Resources.Explanation;
            this.pb.Location = new System.Drawing.Point(891, 176);
            this.pb.Margin = new System.Windows.Forms.Padding(0);
            this.pb.Name = "pb";
            this.pb.Size = new System.Drawing.Size(20, 20);
            this.pb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pb.TabIndex = 56;
            this.pb.TabStop = false;
            this.pb.Click += new System.EventHandler(this.pb_Click);
            // 
            // birthDateTimeInput
            // 
            // 
            // 
            // 
            this.birthDateTimeInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.birthDateTimeInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.birthDateTimeInput.ButtonDropDown.Shortcut = ((DevComponents.DotNetBar.eShortcut)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Down)));
            this.birthDateTimeInput.ButtonDropDown.Visible = true;
            this.birthDateTimeInput.CustomFormat = "yyyy/MM/dd";
            this.birthDateTimeInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.birthDateTimeInput.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.birthDateTimeInput.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.birthDateTimeInput.IsPopupCalendarOpen = false;
            this.birthDateTimeInput.Location = new System.Drawing.Point(397, 134);
            this.birthDateTimeInput.Margin = new System.Windows.Forms.Padding(0);
            // 
            // 
            // 
            this.birthDateTimeInput.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.birthDateTimeInput.MonthCalendar.CalendarDimensions = new System.Drawing.Size(1, 1);
            this.birthDateTimeInput.MonthCalendar.ClearButtonVisible = true;
            // 
            // 
            // 
            this.birthDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.birthDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.birthDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.birthDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.birthDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.birthDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.birthDateTimeInput.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.birthDateTimeInput.MonthCalendar.DisplayMonth = new System.DateTime(2018, 9, 1, 0, 0, 0, 0);
            // 
            // 
            // 
            this.birthDateTimeInput.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.birthDateTimeInput.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.birthDateTimeInput.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.birthDateTimeInput.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.birthDateTimeInput.MonthCalendar.TodayButtonVisible = true;
            this.birthDateTimeInput.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.birthDateTimeInput.Name = "birthDateTimeInput";
            this.birthDateTimeInput.Size = new System.Drawing.Size(197, 21);
            this.birthDateTimeInput.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.birthDateTimeInput.TabIndex = 62;
            // 
            // alertWeidthLabel
            // 
            this.alertWeidthLabel.AutoSize = true;
            this.tplBaseInfo.SetColumnSpan(this.alertWeidthLabel, 3);
            this.alertWeidthLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertWeidthLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.alertWeidthLabel.ForeColor = System.Drawing.Color.Red;
            this.alertWeidthLabel.Location = new System.Drawing.Point(317, 198);
            this.alertWeidthLabel.Margin = new System.Windows.Forms.Padding(0);
            this.alertWeidthLabel.Name = "alertWeidthLabel";
            this.alertWeidthLabel.Size = new System.Drawing.Size(297, 20);
            this.alertWeidthLabel.TabIndex = 19;
            this.alertWeidthLabel.Text = "*请填写体重";
            this.alertWeidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.alertWeidthLabel.Visible = false;
            // 
            // alertHeightLabel
            // 
            this.alertHeightLabel.AutoSize = true;
            this.tplBaseInfo.SetColumnSpan(this.alertHeightLabel, 3);
            this.alertHeightLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertHeightLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.alertHeightLabel.ForeColor = System.Drawing.Color.Red;
            this.alertHeightLabel.Location = new System.Drawing.Point(20, 198);
            this.alertHeightLabel.Margin = new System.Windows.Forms.Padding(0);
            this.alertHeightLabel.Name = "alertHeightLabel";
            this.alertHeightLabel.Size = new System.Drawing.Size(297, 20);
            this.alertHeightLabel.TabIndex = 18;
            this.alertHeightLabel.Text = "*请填写身高";
            this.alertHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.alertHeightLabel.Visible = false;
            // 
            // alertNationLabel
            // 
            this.alertNationLabel.AutoSize = true;
            this.tplBaseInfo.SetColumnSpan(this.alertNationLabel, 3);
            this.alertNationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertNationLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.alertNationLabel.ForeColor = System.Drawing.Color.Red;
            this.alertNationLabel.Location = new System.Drawing.Point(614, 198);
            this.alertNationLabel.Margin = new System.Windows.Forms.Padding(0);
            this.alertNationLabel.Name = "alertNationLabel";
            this.alertNationLabel.Size = new System.Drawing.Size(299, 20);
            this.alertNationLabel.TabIndex = 45;
            this.alertNationLabel.Text = "*请填写种族";
            this.alertNationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.alertNationLabel.Visible = false;
            // 
            // alertAgeLabel
            // 
            this.tplBaseInfo.SetColumnSpan(this.alertAgeLabel, 3);
            this.alertAgeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertAgeLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.alertAgeLabel.ForeColor = System.Drawing.Color.Red;
            this.alertAgeLabel.Location = new System.Drawing.Point(317, 156);
            this.alertAgeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.alertAgeLabel.Name = "alertAgeLabel";
            this.alertAgeLabel.Size = new System.Drawing.Size(297, 20);
            this.alertAgeLabel.TabIndex = 16;
            this.alertAgeLabel.Text = "*请填写出生日期";
            this.alertAgeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertAgeLabel.Visible = false;
            // 
            // alertSexLabel
            // 
            this.tplBaseInfo.SetColumnSpan(this.alertSexLabel, 3);
            this.alertSexLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertSexLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.alertSexLabel.ForeColor = System.Drawing.Color.Red;
            this.alertSexLabel.Location = new System.Drawing.Point(20, 156);
            this.alertSexLabel.Margin = new System.Windows.Forms.Padding(0);
            this.alertSexLabel.Name = "alertSexLabel";
            this.alertSexLabel.Size = new System.Drawing.Size(297, 20);
            this.alertSexLabel.TabIndex = 35;
            this.alertSexLabel.Text = "*请填写性别";
            this.alertSexLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertSexLabel.Visible = false;
            // 
            // alertNameLabel
            // 
            this.alertNameLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.alertNameLabel.ForeColor = System.Drawing.Color.Red;
            this.alertNameLabel.Location = new System.Drawing.Point(20, 114);
            this.alertNameLabel.Margin = new System.Windows.Forms.Padding(0);
            this.alertNameLabel.Name = "alertNameLabel";
            this.alertNameLabel.Size = new System.Drawing.Size(80, 20);
            this.alertNameLabel.TabIndex = 55;
            this.alertNameLabel.Text = "*请填写出生日期";
            this.alertNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertNameLabel.Visible = false;
            // 
            // alertIdCardLabel
            // 
            this.alertIdCardLabel.AutoSize = true;
            this.tplBaseInfo.SetColumnSpan(this.alertIdCardLabel, 4);
            this.alertIdCardLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertIdCardLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.alertIdCardLabel.ForeColor = System.Drawing.Color.Red;
            this.alertIdCardLabel.Location = new System.Drawing.Point(20, 71);
            this.alertIdCardLabel.Margin = new System.Windows.Forms.Padding(0);
            this.alertIdCardLabel.Name = "alertIdCardLabel";
            this.alertIdCardLabel.Size = new System.Drawing.Size(377, 21);
            this.alertIdCardLabel.TabIndex = 14;
            this.alertIdCardLabel.Text = "*请填写身份证号";
            this.alertIdCardLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.alertIdCardLabel.Visible = false;
            // 
            // linePanel1
            // 
            this.linePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.linePanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel1.Location = new System.Drawing.Point(0, 0);
            this.linePanel1.Name = "linePanel1";
            this.linePanel1.Size = new System.Drawing.Size(913, 1);
            this.linePanel1.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.btn_delete);
            this.panel1.Controls.Add(this.saveButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 327);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(913, 58);
            this.panel1.TabIndex = 19;
            // 
            // btn_delete
            // 
            this.btn_delete.BackColor = System.Drawing.SystemColors.Control;
            this.btn_delete.FlatAppearance.BorderSize = 0;
            this.btn_delete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_delete.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_delete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_delete.Image = global::DetectionSystem.Properties.Resources.Delete_Red;
            this.btn_delete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_delete.Location = new System.Drawing.Point(773, 24);
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Size = new System.Drawing.Size(86, 23);
            this.btn_delete.TabIndex = 19;
            this.btn_delete.Text = "删除患者";
            this.btn_delete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_delete.UseVisualStyleBackColor = false;
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            // 
            // saveButton
            // 
            this.saveButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.saveButton.FlatAppearance.BorderSize = 0;
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveButton.Font = new System.Drawing.Font("宋体", 12F);
            this.saveButton.ForeColor = System.Drawing.Color.White;
            this.saveButton.Location = new System.Drawing.Point(352, 10);
            this.saveButton.Margin = new System.Windows.Forms.Padding(0);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(120, 30);
            this.saveButton.TabIndex = 18;
            this.saveButton.UseVisualStyleBackColor = false;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // AlertEditPatientRecordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(913, 385);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "AlertEditPatientRecordForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AddPatientInfoForm";
            this.Title = "AddPatientInfoForm";
            this.Load += new System.EventHandler(this.AlertAddPatientInfoForm_Load);
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tplBaseInfo.ResumeLayout(false);
            this.tplBaseInfo.PerformLayout();
            this.pl_title.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.birthDateTimeInput)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TableLayoutPanel tplBaseInfo;
        private DetectionSystem.Control.DATextBox postionTextBox;
        private DetectionSystem.Control.DALabel firstnameTitleLbl;
        private DetectionSystem.Control.DATextBox tb_firstname;
        private DetectionSystem.Control.DATextBox phoneText;
        private DetectionSystem.Control.DALabel weidthTitleLbl;
        private DetectionSystem.Control.DATextBox weidthTextBox;
        private DetectionSystem.Control.DALabel alertWeidthLabel;
        private DetectionSystem.Control.DALabel birthTitleLbl;
        private DetectionSystem.Control.DALabel alertAgeLabel;
        private DetectionSystem.Control.DALabel idcardTitleLbl;
        private DetectionSystem.Control.DALabel alertIdCardLabel;
        private DetectionSystem.Control.DALabel heightTitleLbl;
        private DetectionSystem.Control.DATextBox heightTextBox;
        private DetectionSystem.Control.DALabel alertHeightLabel;
        private DetectionSystem.Control.DALabel sexTitleLbl;
        private DetectionSystem.Control.DATextBox idCardTextBox;
        private DetectionSystem.Control.DALabel phoneTitleLbl;
        private DetectionSystem.Control.DALabel postionTitleLbl;
        private DetectionSystem.Control.DALabel workTimeTitleLbl;
        private DetectionSystem.Control.DATextBox workTimeTextBox;
        private DevComponents.DotNetBar.Controls.ComboBoxEx rbSex;
        private DetectionSystem.Control.DALabel alertSexLabel;
        private Views.Control.LinePanel linePanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private OtherSystem.DAButton saveButton;
        private DetectionSystem.Control.DALabel daLabel2;
        private DetectionSystem.Control.DALabel daLabel3;
        private DetectionSystem.Control.DALabel daLabel4;
        private DetectionSystem.Control.DALabel daLabel5;
        private Views.Control.AlertButton btn_delete;
        private System.Windows.Forms.Panel pl_title;
        private DetectionSystem.Control.DALabel lbl_title_alert;
        private DetectionSystem.Control.DALabel lbl_mustIdCard;
        private DetectionSystem.Control.DALabel ethnicityTitleLabel;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_nations;
        private DetectionSystem.Control.DALabel alertNationLabel;
        private DetectionSystem.Control.DALabel lbl_mustNation;
        private DetectionSystem.Control.DALabel secorndnameTitleLbl;
        private DetectionSystem.Control.DATextBox tb_secondname;
        private DetectionSystem.Control.DALabel alertNameLabel;
        private System.Windows.Forms.PictureBox pb;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput birthDateTimeInput;
    }
}
