namespace DetectionSystem.Views.LungFuncation
{
    partial class AlertInTimeCurveForm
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

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertInTimeCurveForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pl_content = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.dgv_dataList = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.linePanel3 = new DetectionSystem.Views.Control.LinePanel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.btn_intime = new OtherSystem.BorderButton();
            this.panel9 = new System.Windows.Forms.Panel();
            this.tpl_right = new System.Windows.Forms.TableLayoutPanel();
            this.pl_unaccept = new System.Windows.Forms.Panel();
            this.pl_data = new System.Windows.Forms.Panel();
            this.dgv_data = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel10 = new System.Windows.Forms.Panel();
            this.lbl_baseInfo = new DetectionSystem.Control.DALabel();
            this.lbl_name = new DetectionSystem.Control.DALabel();
            this.pl_device = new System.Windows.Forms.Panel();
            this.lbl_alert = new DetectionSystem.Control.DALabel();
            this.btn_right = new OtherSystem.DAButton();
            this.btn_left = new OtherSystem.BorderButton();
            this.lbl_devicestate = new DetectionSystem.Control.DALabel();
            this.stateTitleLabel = new DetectionSystem.Control.DALabel();
            this.linePanel4 = new DetectionSystem.Views.Control.LinePanel();
            this.lbl_devicename = new DetectionSystem.Control.DALabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_dataList)).BeginInit();
            this.panel7.SuspendLayout();
            this.panel9.SuspendLayout();
            this.tpl_right.SuspendLayout();
            this.pl_data.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_data)).BeginInit();
            this.panel10.SuspendLayout();
            this.pl_device.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 303F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Controls.Add(this.pl_content, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel6, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel9, 5, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1053, 712);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pl_content
            // 
            this.pl_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_content.Location = new System.Drawing.Point(86, 10);
            this.pl_content.Margin = new System.Windows.Forms.Padding(0);
            this.pl_content.Name = "pl_content";
            this.pl_content.Size = new System.Drawing.Size(644, 702);
            this.pl_content.TabIndex = 0;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.dgv_dataList);
            this.panel6.Controls.Add(this.linePanel3);
            this.panel6.Controls.Add(this.panel7);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(10, 10);
            this.panel6.Margin = new System.Windows.Forms.Padding(0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(66, 702);
            this.panel6.TabIndex = 1;
            // 
            // dgv_dataList
            // 
            this.dgv_dataList.AllowUserToAddRows = false;
            this.dgv_dataList.AllowUserToDeleteRows = false;
            this.dgv_dataList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_dataList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_dataList.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_dataList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_dataList.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dgv_dataList.Location = new System.Drawing.Point(0, 115);
            this.dgv_dataList.Name = "dgv_dataList";
            this.dgv_dataList.ReadOnly = true;
            this.dgv_dataList.RowTemplate.Height = 23;
            this.dgv_dataList.Size = new System.Drawing.Size(66, 587);
            this.dgv_dataList.TabIndex = 2;
            this.dgv_dataList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_dataList_CellClick);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // linePanel3
            // 
            this.linePanel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.linePanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel3.Location = new System.Drawing.Point(0, 114);
            this.linePanel3.Name = "linePanel3";
            this.linePanel3.Size = new System.Drawing.Size(66, 1);
            this.linePanel3.TabIndex = 1;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.btn_intime);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Margin = new System.Windows.Forms.Padding(0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(66, 114);
            this.panel7.TabIndex = 0;
            // 
            // btn_intime
            // 
            this.btn_intime.BackColor = System.Drawing.Color.White;
            this.btn_intime.Checked = false;
            this.btn_intime.DefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_intime.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_intime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_intime.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_intime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_intime.Location = new System.Drawing.Point(0, 30);
            this.btn_intime.Name = "btn_intime";
            this.btn_intime.Size = new System.Drawing.Size(66, 54);
            this.btn_intime.TabIndex = 0;
            this.btn_intime.Text = "实时";
            this.btn_intime.UseVisualStyleBackColor = false;
            this.btn_intime.Click += new System.EventHandler(this.btn_intime_Click);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.tpl_right);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(740, 10);
            this.panel9.Margin = new System.Windows.Forms.Padding(0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(303, 702);
            this.panel9.TabIndex = 2;
            // 
            // tpl_right
            // 
            this.tpl_right.ColumnCount = 1;
            this.tpl_right.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tpl_right.Controls.Add(this.pl_unaccept, 0, 5);
            this.tpl_right.Controls.Add(this.pl_data, 0, 4);
            this.tpl_right.Controls.Add(this.panel10, 0, 2);
            this.tpl_right.Controls.Add(this.pl_device, 0, 0);
            this.tpl_right.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpl_right.Location = new System.Drawing.Point(0, 0);
            this.tpl_right.Margin = new System.Windows.Forms.Padding(0);
            this.tpl_right.Name = "tpl_right";
            this.tpl_right.RowCount = 6;
            this.tpl_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tpl_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tpl_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 74F));
            this.tpl_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tpl_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tpl_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 101F));
            this.tpl_right.Size = new System.Drawing.Size(303, 702);
            this.tpl_right.TabIndex = 0;
            // 
            // pl_unaccept
            // 
            this.pl_unaccept.BackColor = System.Drawing.Color.White;
            this.pl_unaccept.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_unaccept.Location = new System.Drawing.Point(0, 601);
            this.pl_unaccept.Margin = new System.Windows.Forms.Padding(0);
            this.pl_unaccept.Name = "pl_unaccept";
            this.pl_unaccept.Size = new System.Drawing.Size(303, 101);
            this.pl_unaccept.TabIndex = 3;
            // 
            // pl_data
            // 
            this.pl_data.BackColor = System.Drawing.Color.White;
            this.pl_data.Controls.Add(this.dgv_data);
            this.pl_data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_data.Location = new System.Drawing.Point(0, 264);
            this.pl_data.Margin = new System.Windows.Forms.Padding(0);
            this.pl_data.Name = "pl_data";
            this.pl_data.Size = new System.Drawing.Size(303, 337);
            this.pl_data.TabIndex = 1;
            // 
            // dgv_data
            // 
            this.dgv_data.AllowUserToAddRows = false;
            this.dgv_data.AllowUserToDeleteRows = false;
            this.dgv_data.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_data.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2,
            this.Column6,
            this.Column3,
            this.Column4,
            this.Column5});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_data.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_data.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dgv_data.Location = new System.Drawing.Point(0, 0);
            this.dgv_data.Name = "dgv_data";
            this.dgv_data.ReadOnly = true;
            this.dgv_data.RowTemplate.Height = 23;
            this.dgv_data.Size = new System.Drawing.Size(303, 337);
            this.dgv_data.TabIndex = 0;
            // 
            // Column2
            // 
            this.Column2.FillWeight = 125F;
            this.Column2.HeaderText = ResourceCulture.GetString("systemSettingFormTargetTitle");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column6
            // 
            this.Column6.FillWeight = 95F;
            this.Column6.HeaderText = "";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.HeaderText = ResourceCulture.GetString("workLedgerFormPredTitle");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column5
            // 
            this.Column5.HeaderText = ResourceCulture.GetString("pulmonaryScreeningFormRealPPredTitle");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.White;
            this.panel10.Controls.Add(this.lbl_baseInfo);
            this.panel10.Controls.Add(this.lbl_name);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(0, 180);
            this.panel10.Margin = new System.Windows.Forms.Padding(0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(303, 74);
            this.panel10.TabIndex = 0;
            // 
            // lbl_baseInfo
            // 
            this.lbl_baseInfo.AutoSize = true;
            this.lbl_baseInfo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_baseInfo.Location = new System.Drawing.Point(10, 42);
            this.lbl_baseInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_baseInfo.Name = "lbl_baseInfo";
            this.lbl_baseInfo.Size = new System.Drawing.Size(272, 16);
            this.lbl_baseInfo.TabIndex = 1;
            this.lbl_baseInfo.Text = "男 ， 11 岁 ， 176.4cm ， 100.4kg";
            this.lbl_baseInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_name
            // 
            this.lbl_name.AutoSize = true;
            this.lbl_name.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_name.Location = new System.Drawing.Point(10, 10);
            this.lbl_name.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Size = new System.Drawing.Size(56, 16);
            this.lbl_name.TabIndex = 0;
            this.lbl_name.Text = "姓名：";
            this.lbl_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pl_device
            // 
            this.pl_device.BackColor = System.Drawing.Color.White;
            this.pl_device.Controls.Add(this.lbl_alert);
            this.pl_device.Controls.Add(this.btn_right);
            this.pl_device.Controls.Add(this.btn_left);
            this.pl_device.Controls.Add(this.lbl_devicestate);
            this.pl_device.Controls.Add(this.stateTitleLabel);
            this.pl_device.Controls.Add(this.linePanel4);
            this.pl_device.Controls.Add(this.lbl_devicename);
            this.pl_device.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_device.Location = new System.Drawing.Point(0, 0);
            this.pl_device.Margin = new System.Windows.Forms.Padding(0);
            this.pl_device.Name = "pl_device";
            this.pl_device.Size = new System.Drawing.Size(303, 170);
            this.pl_device.TabIndex = 2;
            // 
            // lbl_alert
            // 
            this.lbl_alert.AutoSize = true;
            this.lbl_alert.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_alert.Location = new System.Drawing.Point(10, 85);
            this.lbl_alert.Name = "lbl_alert";
            this.lbl_alert.Size = new System.Drawing.Size(120, 16);
            this.lbl_alert.TabIndex = 6;
            this.lbl_alert.Text = "请从仪器端操作";
            this.lbl_alert.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_right
            // 
            this.btn_right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(143)))), ((int)(((byte)(255)))));
            this.btn_right.FlatAppearance.BorderSize = 0;
            this.btn_right.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_right.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_right.ForeColor = System.Drawing.Color.White;
            this.btn_right.Location = new System.Drawing.Point(183, 120);
            this.btn_right.Name = "btn_right";
            this.btn_right.Size = new System.Drawing.Size(100, 30);
            this.btn_right.TabIndex = 5;
            this.btn_right.Text = "开始";
            this.btn_right.UseVisualStyleBackColor = false;
            this.btn_right.Click += new System.EventHandler(this.btn_right_Click);
            // 
            // btn_left
            // 
            this.btn_left.BackColor = System.Drawing.Color.White;
            this.btn_left.Checked = false;
            this.btn_left.DefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_left.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_left.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_left.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_left.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_left.Location = new System.Drawing.Point(20, 120);
            this.btn_left.Name = "btn_left";
            this.btn_left.Size = new System.Drawing.Size(100, 30);
            this.btn_left.TabIndex = 4;
            this.btn_left.UseVisualStyleBackColor = false;
            this.btn_left.Click += new System.EventHandler(this.btn_left_Click);
            // 
            // lbl_devicestate
            // 
            this.lbl_devicestate.AutoSize = true;
            this.lbl_devicestate.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_devicestate.Location = new System.Drawing.Point(54, 54);
            this.lbl_devicestate.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_devicestate.Name = "lbl_devicestate";
            this.lbl_devicestate.Size = new System.Drawing.Size(80, 16);
            this.lbl_devicestate.TabIndex = 3;
            this.lbl_devicestate.Text = "测量中...";
            this.lbl_devicestate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stateTitleLabel
            // 
            this.stateTitleLabel.AutoSize = true;
            this.stateTitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.stateTitleLabel.Location = new System.Drawing.Point(10, 54);
            this.stateTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.stateTitleLabel.Name = "stateTitleLabel";
            this.stateTitleLabel.Size = new System.Drawing.Size(48, 16);
            this.stateTitleLabel.TabIndex = 2;
            this.stateTitleLabel.Text = "状态:";
            this.stateTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linePanel4
            // 
            this.linePanel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.linePanel4.Location = new System.Drawing.Point(0, 40);
            this.linePanel4.Name = "linePanel4";
            this.linePanel4.Size = new System.Drawing.Size(303, 1);
            this.linePanel4.TabIndex = 1;
            // 
            // lbl_devicename
            // 
            this.lbl_devicename.AutoSize = true;
            this.lbl_devicename.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_devicename.Location = new System.Drawing.Point(10, 10);
            this.lbl_devicename.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_devicename.Name = "lbl_devicename";
            this.lbl_devicename.Size = new System.Drawing.Size(16, 16);
            this.lbl_devicename.TabIndex = 0;
            this.lbl_devicename.Text = ":";
            this.lbl_devicename.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AlertInTimeCurveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1053, 712);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(870, 750);
            this.Name = "AlertInTimeCurveForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AlertInTimeCurveForm";
            this.Load += new System.EventHandler(this.AlertInTimeCurveForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_dataList)).EndInit();
            this.panel7.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.tpl_right.ResumeLayout(false);
            this.pl_data.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_data)).EndInit();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.pl_device.ResumeLayout(false);
            this.pl_device.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pl_content;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private Control.LinePanel linePanel3;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgv_dataList;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private OtherSystem.BorderButton btn_intime;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.TableLayoutPanel tpl_right;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel pl_data;
        private DetectionSystem.Control.DALabel lbl_name;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgv_data;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.Panel pl_device;
        private DetectionSystem.Control.DALabel lbl_devicestate;
        private DetectionSystem.Control.DALabel stateTitleLabel;
        private Control.LinePanel linePanel4;
        private DetectionSystem.Control.DALabel lbl_devicename;
        private DetectionSystem.Control.DALabel lbl_baseInfo;
        private System.Windows.Forms.Panel pl_unaccept;
        private OtherSystem.BorderButton btn_left;
        private OtherSystem.DAButton btn_right;
        private DetectionSystem.Control.DALabel lbl_alert;
    }
}
