namespace DetectionSystem.Views.Home
{
    partial class AlertEnvParameCaliForm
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pl_time = new System.Windows.Forms.Panel();
            this.lbl_caliTime = new DetectionSystem.Control.DALabel();
            this.lastTitleLabel = new DetectionSystem.Control.DALabel();
            this.pl_parame = new System.Windows.Forms.Panel();
            this.lbl_airPressure = new DetectionSystem.Control.DALabel();
            this.airTitleLabel = new DetectionSystem.Control.DALabel();
            this.lbl_humidity = new DetectionSystem.Control.DALabel();
            this.humTitleLabel = new DetectionSystem.Control.DALabel();
            this.lbl_temperature = new DetectionSystem.Control.DALabel();
            this.tempTitleLabel = new DetectionSystem.Control.DALabel();
            this.pl_device = new System.Windows.Forms.Panel();
            this.lbl_device = new DetectionSystem.Control.DALabel();
            this.currentDeviceTitleLabel = new DetectionSystem.Control.DALabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.title2Label = new DetectionSystem.Control.DALabel();
            this.title1Label = new DetectionSystem.Control.DALabel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lbl_alert_airPressure = new DetectionSystem.Control.DALabel();
            this.lbl_airPressure_unit = new DetectionSystem.Control.DALabel();
            this.tb_airPressure = new DetectionSystem.Control.DATextBox();
            this.cb_airPressure = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.air1TitleLabel = new DetectionSystem.Control.DALabel();
            this.lbl_alert_humidity = new DetectionSystem.Control.DALabel();
            this.lbl_humidity_unit = new DetectionSystem.Control.DALabel();
            this.tb_humidity = new DetectionSystem.Control.DATextBox();
            this.cb_humidity = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.hum1TitleLabel = new DetectionSystem.Control.DALabel();
            this.lbl_alert_temperature = new DetectionSystem.Control.DALabel();
            this.lbl_temperature_unit = new DetectionSystem.Control.DALabel();
            this.tb_temperature = new DetectionSystem.Control.DATextBox();
            this.cb_temperature = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.temp1TitleLabel = new DetectionSystem.Control.DALabel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lbl_note = new DetectionSystem.Control.DALabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pl_bottom = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.pl_time.SuspendLayout();
            this.pl_parame.SuspendLayout();
            this.pl_device.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.pl_time, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pl_parame, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.pl_device, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.panel6, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.pl_bottom, 1, 7);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(449, 540);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // pl_time
            // 
            this.pl_time.Controls.Add(this.lbl_caliTime);
            this.pl_time.Controls.Add(this.lastTitleLabel);
            this.pl_time.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_time.Location = new System.Drawing.Point(20, 20);
            this.pl_time.Margin = new System.Windows.Forms.Padding(0);
            this.pl_time.Name = "pl_time";
            this.pl_time.Size = new System.Drawing.Size(409, 40);
            this.pl_time.TabIndex = 0;
            // 
            // lbl_caliTime
            // 
            this.lbl_caliTime.AutoSize = true;
            this.lbl_caliTime.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_caliTime.Location = new System.Drawing.Point(87, 12);
            this.lbl_caliTime.Name = "lbl_caliTime";
            this.lbl_caliTime.Size = new System.Drawing.Size(160, 16);
            this.lbl_caliTime.TabIndex = 1;
            this.lbl_caliTime.Text = "2019-06-15 17:23:11";
            this.lbl_caliTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lastTitleLabel
            // 
            this.lastTitleLabel.AutoSize = true;
            this.lastTitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lastTitleLabel.Location = new System.Drawing.Point(12, 12);
            this.lastTitleLabel.Name = "lastTitleLabel";
            this.lastTitleLabel.Size = new System.Drawing.Size(88, 16);
            this.lastTitleLabel.TabIndex = 0;
            this.lastTitleLabel.Text = "最近校准：";
            this.lastTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pl_parame
            // 
            this.pl_parame.Controls.Add(this.lbl_airPressure);
            this.pl_parame.Controls.Add(this.airTitleLabel);
            this.pl_parame.Controls.Add(this.lbl_humidity);
            this.pl_parame.Controls.Add(this.humTitleLabel);
            this.pl_parame.Controls.Add(this.lbl_temperature);
            this.pl_parame.Controls.Add(this.tempTitleLabel);
            this.pl_parame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_parame.Location = new System.Drawing.Point(20, 60);
            this.pl_parame.Margin = new System.Windows.Forms.Padding(0);
            this.pl_parame.Name = "pl_parame";
            this.pl_parame.Size = new System.Drawing.Size(409, 40);
            this.pl_parame.TabIndex = 1;
            // 
            // lbl_airPressure
            // 
            this.lbl_airPressure.AutoSize = true;
            this.lbl_airPressure.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_airPressure.Location = new System.Drawing.Point(328, 12);
            this.lbl_airPressure.Name = "lbl_airPressure";
            this.lbl_airPressure.Size = new System.Drawing.Size(64, 16);
            this.lbl_airPressure.TabIndex = 6;
            this.lbl_airPressure.Text = "432mmHg";
            this.lbl_airPressure.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // airTitleLabel
            // 
            this.airTitleLabel.AutoSize = true;
            this.airTitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.airTitleLabel.Location = new System.Drawing.Point(267, 12);
            this.airTitleLabel.Name = "airTitleLabel";
            this.airTitleLabel.Size = new System.Drawing.Size(64, 16);
            this.airTitleLabel.TabIndex = 5;
            this.airTitleLabel.Text = "大气压:";
            this.airTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_humidity
            // 
            this.lbl_humidity.AutoSize = true;
            this.lbl_humidity.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_humidity.Location = new System.Drawing.Point(190, 12);
            this.lbl_humidity.Name = "lbl_humidity";
            this.lbl_humidity.Size = new System.Drawing.Size(32, 16);
            this.lbl_humidity.TabIndex = 4;
            this.lbl_humidity.Text = "60%";
            this.lbl_humidity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // humTitleLabel
            // 
            this.humTitleLabel.AutoSize = true;
            this.humTitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.humTitleLabel.Location = new System.Drawing.Point(147, 12);
            this.humTitleLabel.Name = "humTitleLabel";
            this.humTitleLabel.Size = new System.Drawing.Size(48, 16);
            this.humTitleLabel.TabIndex = 3;
            this.humTitleLabel.Text = "湿度:";
            this.humTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_temperature
            // 
            this.lbl_temperature.AutoSize = true;
            this.lbl_temperature.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_temperature.Location = new System.Drawing.Point(55, 12);
            this.lbl_temperature.Name = "lbl_temperature";
            this.lbl_temperature.Size = new System.Drawing.Size(64, 16);
            this.lbl_temperature.TabIndex = 2;
            this.lbl_temperature.Text = "23.0℃ ";
            this.lbl_temperature.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tempTitleLabel
            // 
            this.tempTitleLabel.AutoSize = true;
            this.tempTitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tempTitleLabel.Location = new System.Drawing.Point(12, 12);
            this.tempTitleLabel.Name = "tempTitleLabel";
            this.tempTitleLabel.Size = new System.Drawing.Size(48, 16);
            this.tempTitleLabel.TabIndex = 1;
            this.tempTitleLabel.Text = "温度:";
            this.tempTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pl_device
            // 
            this.pl_device.Controls.Add(this.lbl_device);
            this.pl_device.Controls.Add(this.currentDeviceTitleLabel);
            this.pl_device.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_device.Location = new System.Drawing.Point(20, 140);
            this.pl_device.Margin = new System.Windows.Forms.Padding(0);
            this.pl_device.Name = "pl_device";
            this.pl_device.Size = new System.Drawing.Size(409, 40);
            this.pl_device.TabIndex = 2;
            // 
            // lbl_device
            // 
            this.lbl_device.AutoSize = true;
            this.lbl_device.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_device.Location = new System.Drawing.Point(88, 13);
            this.lbl_device.Name = "lbl_device";
            this.lbl_device.Size = new System.Drawing.Size(208, 16);
            this.lbl_device.TabIndex = 3;
            this.lbl_device.Text = "PF280 【SN：20111010210】";
            this.lbl_device.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // currentDeviceTitleLabel
            // 
            this.currentDeviceTitleLabel.AutoSize = true;
            this.currentDeviceTitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.currentDeviceTitleLabel.Location = new System.Drawing.Point(12, 13);
            this.currentDeviceTitleLabel.Name = "currentDeviceTitleLabel";
            this.currentDeviceTitleLabel.Size = new System.Drawing.Size(88, 16);
            this.currentDeviceTitleLabel.TabIndex = 2;
            this.currentDeviceTitleLabel.Text = "当前仪器：";
            this.currentDeviceTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.title2Label);
            this.panel4.Controls.Add(this.title1Label);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(20, 180);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(409, 80);
            this.panel4.TabIndex = 3;
            // 
            // title2Label
            // 
            this.title2Label.AutoSize = true;
            this.title2Label.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.title2Label.Location = new System.Drawing.Point(99, 47);
            this.title2Label.Name = "title2Label";
            this.title2Label.Size = new System.Drawing.Size(217, 14);
            this.title2Label.TabIndex = 3;
            this.title2Label.Text = "环境参数会影响测量数据的准确性";
            this.title2Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // title1Label
            // 
            this.title1Label.AutoSize = true;
            this.title1Label.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.title1Label.Location = new System.Drawing.Point(116, 20);
            this.title1Label.Name = "title1Label";
            this.title1Label.Size = new System.Drawing.Size(152, 16);
            this.title1Label.TabIndex = 2;
            this.title1Label.Text = "请设置当前环境参数";
            this.title1Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lbl_alert_airPressure);
            this.panel5.Controls.Add(this.lbl_airPressure_unit);
            this.panel5.Controls.Add(this.tb_airPressure);
            this.panel5.Controls.Add(this.cb_airPressure);
            this.panel5.Controls.Add(this.air1TitleLabel);
            this.panel5.Controls.Add(this.lbl_alert_humidity);
            this.panel5.Controls.Add(this.lbl_humidity_unit);
            this.panel5.Controls.Add(this.tb_humidity);
            this.panel5.Controls.Add(this.cb_humidity);
            this.panel5.Controls.Add(this.hum1TitleLabel);
            this.panel5.Controls.Add(this.lbl_alert_temperature);
            this.panel5.Controls.Add(this.lbl_temperature_unit);
            this.panel5.Controls.Add(this.tb_temperature);
            this.panel5.Controls.Add(this.cb_temperature);
            this.panel5.Controls.Add(this.temp1TitleLabel);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(20, 260);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(409, 160);
            this.panel5.TabIndex = 4;
            // 
            // lbl_alert_airPressure
            // 
            this.lbl_alert_airPressure.AutoSize = true;
            this.lbl_alert_airPressure.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_alert_airPressure.Location = new System.Drawing.Point(180, 112);
            this.lbl_alert_airPressure.Name = "lbl_alert_airPressure";
            this.lbl_alert_airPressure.Size = new System.Drawing.Size(125, 12);
            this.lbl_alert_airPressure.TabIndex = 18;
            this.lbl_alert_airPressure.Text = "请输入合理的大气压！";
            this.lbl_alert_airPressure.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_airPressure_unit
            // 
            this.lbl_airPressure_unit.AutoSize = true;
            this.lbl_airPressure_unit.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_airPressure_unit.Location = new System.Drawing.Point(292, 89);
            this.lbl_airPressure_unit.Name = "lbl_airPressure_unit";
            this.lbl_airPressure_unit.Size = new System.Drawing.Size(105, 14);
            this.lbl_airPressure_unit.TabIndex = 17;
            this.lbl_airPressure_unit.Text = "范围：500-1200";
            this.lbl_airPressure_unit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tb_airPressure
            // 
            this.tb_airPressure.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_airPressure.Location = new System.Drawing.Point(182, 87);
            this.tb_airPressure.MaxLength = 4;
            this.tb_airPressure.Multiline = true;
            this.tb_airPressure.Name = "tb_airPressure";
            this.tb_airPressure.Placeholder = null;
            this.tb_airPressure.SecureTextEntry = false;
            this.tb_airPressure.Size = new System.Drawing.Size(100, 21);
            this.tb_airPressure.TabIndex = 6;
            // 
            // cb_airPressure
            // 
            this.cb_airPressure.DisplayMember = "Text";
            this.cb_airPressure.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_airPressure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_airPressure.ForeColor = System.Drawing.Color.Black;
            this.cb_airPressure.FormattingEnabled = true;
            this.cb_airPressure.ItemHeight = 15;
            this.cb_airPressure.Location = new System.Drawing.Point(91, 87);
            this.cb_airPressure.Name = "cb_airPressure";
            this.cb_airPressure.Size = new System.Drawing.Size(78, 21);
            this.cb_airPressure.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.cb_airPressure.TabIndex = 15;
            this.cb_airPressure.SelectedIndexChanged += new System.EventHandler(this.cb_airPressure_SelectedIndexChanged);
            // 
            // air1TitleLabel
            // 
            this.air1TitleLabel.AutoSize = true;
            this.air1TitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.air1TitleLabel.Location = new System.Drawing.Point(20, 89);
            this.air1TitleLabel.Name = "air1TitleLabel";
            this.air1TitleLabel.Size = new System.Drawing.Size(64, 16);
            this.air1TitleLabel.TabIndex = 14;
            this.air1TitleLabel.Text = "大气压:";
            this.air1TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_alert_humidity
            // 
            this.lbl_alert_humidity.AutoSize = true;
            this.lbl_alert_humidity.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_alert_humidity.Location = new System.Drawing.Point(180, 72);
            this.lbl_alert_humidity.Name = "lbl_alert_humidity";
            this.lbl_alert_humidity.Size = new System.Drawing.Size(113, 12);
            this.lbl_alert_humidity.TabIndex = 13;
            this.lbl_alert_humidity.Text = "请输入合理的湿度！";
            this.lbl_alert_humidity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_humidity_unit
            // 
            this.lbl_humidity_unit.AutoSize = true;
            this.lbl_humidity_unit.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_humidity_unit.Location = new System.Drawing.Point(292, 49);
            this.lbl_humidity_unit.Name = "lbl_humidity_unit";
            this.lbl_humidity_unit.Size = new System.Drawing.Size(84, 14);
            this.lbl_humidity_unit.TabIndex = 12;
            this.lbl_humidity_unit.Text = "范围：1-100";
            this.lbl_humidity_unit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tb_humidity
            // 
            this.tb_humidity.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_humidity.Location = new System.Drawing.Point(182, 47);
            this.tb_humidity.MaxLength = 3;
            this.tb_humidity.Multiline = true;
            this.tb_humidity.Name = "tb_humidity";
            this.tb_humidity.Placeholder = null;
            this.tb_humidity.SecureTextEntry = false;
            this.tb_humidity.Size = new System.Drawing.Size(100, 21);
            this.tb_humidity.TabIndex = 5;
            // 
            // cb_humidity
            // 
            this.cb_humidity.DisplayMember = "Text";
            this.cb_humidity.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_humidity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_humidity.ForeColor = System.Drawing.Color.Black;
            this.cb_humidity.FormattingEnabled = true;
            this.cb_humidity.ItemHeight = 15;
            this.cb_humidity.Location = new System.Drawing.Point(91, 47);
            this.cb_humidity.Name = "cb_humidity";
            this.cb_humidity.Size = new System.Drawing.Size(78, 21);
            this.cb_humidity.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.cb_humidity.TabIndex = 10;
            // 
            // hum1TitleLabel
            // 
            this.hum1TitleLabel.AutoSize = true;
            this.hum1TitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.hum1TitleLabel.Location = new System.Drawing.Point(20, 49);
            this.hum1TitleLabel.Name = "hum1TitleLabel";
            this.hum1TitleLabel.Size = new System.Drawing.Size(48, 16);
            this.hum1TitleLabel.TabIndex = 9;
            this.hum1TitleLabel.Text = "湿度:";
            this.hum1TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_alert_temperature
            // 
            this.lbl_alert_temperature.AutoSize = true;
            this.lbl_alert_temperature.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_alert_temperature.Location = new System.Drawing.Point(180, 32);
            this.lbl_alert_temperature.Name = "lbl_alert_temperature";
            this.lbl_alert_temperature.Size = new System.Drawing.Size(113, 12);
            this.lbl_alert_temperature.TabIndex = 8;
            this.lbl_alert_temperature.Text = "请输入合理的温度！";
            this.lbl_alert_temperature.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_temperature_unit
            // 
            this.lbl_temperature_unit.AutoSize = true;
            this.lbl_temperature_unit.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_temperature_unit.Location = new System.Drawing.Point(292, 9);
            this.lbl_temperature_unit.Name = "lbl_temperature_unit";
            this.lbl_temperature_unit.Size = new System.Drawing.Size(105, 14);
            this.lbl_temperature_unit.TabIndex = 5;
            this.lbl_temperature_unit.Text = "范围：0.0-50.0";
            this.lbl_temperature_unit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tb_temperature
            // 
            this.tb_temperature.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_temperature.Location = new System.Drawing.Point(182, 7);
            this.tb_temperature.MaxLength = 4;
            this.tb_temperature.Multiline = true;
            this.tb_temperature.Name = "tb_temperature";
            this.tb_temperature.Placeholder = null;
            this.tb_temperature.SecureTextEntry = false;
            this.tb_temperature.Size = new System.Drawing.Size(100, 21);
            this.tb_temperature.TabIndex = 4;
            // 
            // cb_temperature
            // 
            this.cb_temperature.DisplayMember = "Text";
            this.cb_temperature.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_temperature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_temperature.ForeColor = System.Drawing.Color.Black;
            this.cb_temperature.FormattingEnabled = true;
            this.cb_temperature.ItemHeight = 15;
            this.cb_temperature.Location = new System.Drawing.Point(91, 7);
            this.cb_temperature.Name = "cb_temperature";
            this.cb_temperature.Size = new System.Drawing.Size(78, 21);
            this.cb_temperature.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.cb_temperature.TabIndex = 3;
            // 
            // temp1TitleLabel
            // 
            this.temp1TitleLabel.AutoSize = true;
            this.temp1TitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.temp1TitleLabel.Location = new System.Drawing.Point(20, 9);
            this.temp1TitleLabel.Name = "temp1TitleLabel";
            this.temp1TitleLabel.Size = new System.Drawing.Size(48, 16);
            this.temp1TitleLabel.TabIndex = 2;
            this.temp1TitleLabel.Text = "温度:";
            this.temp1TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.lbl_note);
            this.panel6.Controls.Add(this.pictureBox1);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(20, 460);
            this.panel6.Margin = new System.Windows.Forms.Padding(0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(409, 80);
            this.panel6.TabIndex = 5;
            // 
            // lbl_note
            // 
            this.lbl_note.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_note.Location = new System.Drawing.Point(44, 18);
            this.lbl_note.Name = "lbl_note";
            this.lbl_note.Size = new System.Drawing.Size(350, 39);
            this.lbl_note.TabIndex = 3;
            this.lbl_note.Text = "请设置软件当前环境参数";
            this.lbl_note.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::DetectionSystem.Properties.Resources.question;
            this.pictureBox1.Location = new System.Drawing.Point(20, 18);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(14, 14);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // pl_bottom
            // 
            this.pl_bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_bottom.Location = new System.Drawing.Point(20, 420);
            this.pl_bottom.Margin = new System.Windows.Forms.Padding(0);
            this.pl_bottom.Name = "pl_bottom";
            this.pl_bottom.Size = new System.Drawing.Size(409, 30);
            this.pl_bottom.TabIndex = 6;
            // 
            // AlertEnvParameCaliForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(449, 540);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AlertEnvParameCaliForm";
            this.Text = "AlertEnvParameCaliForm";
            this.Title = "AlertEnvParameCaliForm";
            this.Load += new System.EventHandler(this.AlertEnvParameCaliForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pl_time.ResumeLayout(false);
            this.pl_time.PerformLayout();
            this.pl_parame.ResumeLayout(false);
            this.pl_parame.PerformLayout();
            this.pl_device.ResumeLayout(false);
            this.pl_device.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pl_time;
        private DetectionSystem.Control.DALabel lastTitleLabel;
        private System.Windows.Forms.Panel pl_parame;
        private System.Windows.Forms.Panel pl_device;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private DetectionSystem.Control.DALabel tempTitleLabel;
        private DetectionSystem.Control.DALabel lbl_temperature;
        private DetectionSystem.Control.DALabel lbl_airPressure;
        private DetectionSystem.Control.DALabel airTitleLabel;
        private DetectionSystem.Control.DALabel lbl_humidity;
        private DetectionSystem.Control.DALabel humTitleLabel;
        private DetectionSystem.Control.DALabel lbl_caliTime;
        private DetectionSystem.Control.DALabel lbl_device;
        private DetectionSystem.Control.DALabel currentDeviceTitleLabel;
        private DetectionSystem.Control.DALabel title1Label;
        private DetectionSystem.Control.DALabel title2Label;
        private DetectionSystem.Control.DALabel temp1TitleLabel;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_temperature;
        private DetectionSystem.Control.DATextBox tb_temperature;
        private DetectionSystem.Control.DALabel lbl_temperature_unit;
        private DetectionSystem.Control.DALabel lbl_alert_temperature;
        private DetectionSystem.Control.DALabel lbl_alert_airPressure;
        private DetectionSystem.Control.DALabel lbl_airPressure_unit;
        private DetectionSystem.Control.DATextBox tb_airPressure;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_airPressure;
        private DetectionSystem.Control.DALabel air1TitleLabel;
        private DetectionSystem.Control.DALabel lbl_alert_humidity;
        private DetectionSystem.Control.DALabel lbl_humidity_unit;
        private DetectionSystem.Control.DATextBox tb_humidity;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_humidity;
        private DetectionSystem.Control.DALabel hum1TitleLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DetectionSystem.Control.DALabel lbl_note;
        private System.Windows.Forms.Panel pl_bottom;
    }
}
