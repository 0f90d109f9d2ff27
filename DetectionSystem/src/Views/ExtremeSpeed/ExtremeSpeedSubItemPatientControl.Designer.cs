using BasicModule;

namespace DetectionSystem.Views.ExtremeSpeed
{
    partial class ExtremeSpeedSubItemPatientControl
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tpl_content = new System.Windows.Forms.TableLayoutPanel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btn_detail = new DetectionSystem.Views.Control.AlertButton();
            this.btn_end = new OtherSystem.BorderButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbl_name = new DetectionSystem.Control.DALabel();
            this.lbl_number = new DetectionSystem.Control.DALabel();
            this.pb_icon = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.dgv_data = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tpl_item1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_title1 = new DetectionSystem.Control.DALabel();
            this.lbl_times = new DetectionSystem.Control.DALabel();
            this.tpl_item2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_fev1T = new DetectionSystem.Control.DALabel();
            this.lbl_fvcT = new DetectionSystem.Control.DALabel();
            this.lbl_fev1 = new DetectionSystem.Control.DALabel();
            this.lbl_fvc = new DetectionSystem.Control.DALabel();
            this.lbl_title2 = new DetectionSystem.Control.DALabel();
            this.tpl_item3 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_fev1per = new DetectionSystem.Control.DALabel();
            this.lbl_title3 = new DetectionSystem.Control.DALabel();
            this.tpl_content.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_icon)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_data)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.tpl_item1.SuspendLayout();
            this.tpl_item2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tpl_item3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpl_content
            // 
            this.tpl_content.ColumnCount = 3;
            this.tpl_content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tpl_content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tpl_content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tpl_content.Controls.Add(this.panel5, 1, 7);
            this.tpl_content.Controls.Add(this.panel2, 1, 1);
            this.tpl_content.Controls.Add(this.panel4, 1, 5);
            this.tpl_content.Controls.Add(this.tableLayoutPanel3, 1, 3);
            this.tpl_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpl_content.Location = new System.Drawing.Point(0, 0);
            this.tpl_content.Margin = new System.Windows.Forms.Padding(0);
            this.tpl_content.Name = "tpl_content";
            this.tpl_content.RowCount = 9;
            this.tpl_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.817636F));
            this.tpl_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tpl_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.817636F));
            this.tpl_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.73347F));
            this.tpl_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.819639F));
            this.tpl_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 116F));
            this.tpl_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.811623F));
            this.tpl_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tpl_content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tpl_content.Size = new System.Drawing.Size(359, 355);
            this.tpl_content.TabIndex = 3;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btn_detail);
            this.panel5.Controls.Add(this.btn_end);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(20, 325);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(319, 25);
            this.panel5.TabIndex = 1;
            // 
            // btn_detail
            // 
            this.btn_detail.BackColor = System.Drawing.Color.White;
            this.btn_detail.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_detail.FlatAppearance.BorderSize = 0;
            this.btn_detail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_detail.Font = ResourceCulture.GetFont(9F);
            this.btn_detail.ForeColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_detail.Location = new System.Drawing.Point(0, 0);
            this.btn_detail.Name = "btn_detail";
            this.btn_detail.Size = new System.Drawing.Size(51, 25);
            this.btn_detail.TabIndex = 1;
            this.btn_detail.Text = ResourceCulture.GetString("workLedgerFormDetailTitle");
            this.btn_detail.UseVisualStyleBackColor = false;
            this.btn_detail.Click += new System.EventHandler(this.btn_detail_Click);
            // 
            // btn_end
            // 
            this.btn_end.BackColor = System.Drawing.Color.White;
            this.btn_end.Checked = false;
            this.btn_end.DefaultColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_end.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_end.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_end.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_end.Font = ResourceCulture.GetFont(9F);
            this.btn_end.ForeColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_end.Location = new System.Drawing.Point(244, 0);
            this.btn_end.Margin = new System.Windows.Forms.Padding(0);
            this.btn_end.Name = "btn_end";
            this.btn_end.Size = new System.Drawing.Size(75, 25);
            this.btn_end.TabIndex = 0;
            this.btn_end.Text = "结束测量";
            this.btn_end.UseVisualStyleBackColor = false;
            this.btn_end.Click += new System.EventHandler(this.btn_end_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lbl_name);
            this.panel2.Controls.Add(this.lbl_number);
            this.panel2.Controls.Add(this.pb_icon);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(20, 15);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(319, 40);
            this.panel2.TabIndex = 0;
            // 
            // lbl_name
            // 
            this.lbl_name.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_name.Font = ResourceCulture.GetFont(10.5F);
            this.lbl_name.Location = new System.Drawing.Point(0, 20);
            this.lbl_name.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Size = new System.Drawing.Size(239, 20);
            this.lbl_name.TabIndex = 2;
            this.lbl_name.Text = "姓名：测试患者 男";
            this.lbl_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_number
            // 
            this.lbl_number.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_number.Font = ResourceCulture.GetFont(10.5F);
            this.lbl_number.Location = new System.Drawing.Point(0, 0);
            this.lbl_number.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_number.Name = "lbl_number";
            this.lbl_number.Size = new System.Drawing.Size(239, 20);
            this.lbl_number.TabIndex = 1;
            this.lbl_number.Text = "编号：0102012";
            this.lbl_number.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pb_icon
            // 
            this.pb_icon.Dock = System.Windows.Forms.DockStyle.Right;
            this.pb_icon.Image = DetectionSystem.Properties.Resources.MatchingCooperate;
            this.pb_icon.InitialImage = null;
            this.pb_icon.Location = new System.Drawing.Point(239, 0);
            this.pb_icon.Margin = new System.Windows.Forms.Padding(0);
            this.pb_icon.Name = "pb_icon";
            this.pb_icon.Size = new System.Drawing.Size(80, 40);
            this.pb_icon.TabIndex = 0;
            this.pb_icon.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dgv_data);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(20, 200);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(319, 116);
            this.panel4.TabIndex = 2;
            // 
            // dgv_data
            // 
            this.dgv_data.AllowUserToAddRows = false;
            this.dgv_data.AllowUserToDeleteRows = false;
            this.dgv_data.ColumnHeadersHeight = 24;
            this.dgv_data.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = ResourceCulture.GetFont(9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_data.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_data.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
            this.dgv_data.Location = new System.Drawing.Point(0, 0);
            this.dgv_data.Margin = new System.Windows.Forms.Padding(0);
            this.dgv_data.Name = "dgv_data";
            this.dgv_data.ReadOnly = true;
            this.dgv_data.RowTemplate.Height = 23;
            this.dgv_data.Size = new System.Drawing.Size(319, 116);
            this.dgv_data.TabIndex = 0;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "BEST";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "%Pred";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 5;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel3.Controls.Add(this.tpl_item1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tpl_item2, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.tpl_item3, 4, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(20, 70);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(319, 114);
            this.tableLayoutPanel3.TabIndex = 3;
            // 
            // tpl_item1
            // 
            this.tpl_item1.ColumnCount = 1;
            this.tpl_item1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tpl_item1.Controls.Add(this.lbl_title1, 0, 0);
            this.tpl_item1.Controls.Add(this.lbl_times, 0, 1);
            this.tpl_item1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpl_item1.Location = new System.Drawing.Point(0, 0);
            this.tpl_item1.Margin = new System.Windows.Forms.Padding(0);
            this.tpl_item1.Name = "tpl_item1";
            this.tpl_item1.RowCount = 2;
            this.tpl_item1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tpl_item1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tpl_item1.Size = new System.Drawing.Size(100, 114);
            this.tpl_item1.TabIndex = 12;
            // 
            // lbl_title1
            // 
            this.lbl_title1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_title1.Font = ResourceCulture.GetFont(9F);
            this.lbl_title1.Location = new System.Drawing.Point(0, 0);
            this.lbl_title1.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_title1.Name = "lbl_title1";
            this.lbl_title1.Size = new System.Drawing.Size(100, 20);
            this.lbl_title1.TabIndex = 15;
            this.lbl_title1.Text = "检测次数";
            this.lbl_title1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_times
            // 
            this.lbl_times.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_times.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_times.Location = new System.Drawing.Point(0, 20);
            this.lbl_times.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_times.Name = "lbl_times";
            this.lbl_times.Size = new System.Drawing.Size(100, 94);
            this.lbl_times.TabIndex = 16;
            this.lbl_times.Text = "0";
            this.lbl_times.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tpl_item2
            // 
            this.tpl_item2.ColumnCount = 1;
            this.tpl_item2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tpl_item2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tpl_item2.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.tpl_item2.Controls.Add(this.lbl_title2, 0, 0);
            this.tpl_item2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpl_item2.Location = new System.Drawing.Point(109, 0);
            this.tpl_item2.Margin = new System.Windows.Forms.Padding(0);
            this.tpl_item2.Name = "tpl_item2";
            this.tpl_item2.RowCount = 2;
            this.tpl_item2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tpl_item2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tpl_item2.Size = new System.Drawing.Size(100, 114);
            this.tpl_item2.TabIndex = 13;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel4.Controls.Add(this.lbl_fev1T, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.lbl_fvcT, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.lbl_fev1, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.lbl_fvc, 1, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 20);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(100, 94);
            this.tableLayoutPanel4.TabIndex = 16;
            // 
            // lbl_fev1T
            // 
            this.lbl_fev1T.AutoSize = true;
            this.lbl_fev1T.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_fev1T.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_fev1T.Location = new System.Drawing.Point(0, 0);
            this.lbl_fev1T.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_fev1T.Name = "lbl_fev1T";
            this.lbl_fev1T.Size = new System.Drawing.Size(60, 47);
            this.lbl_fev1T.TabIndex = 11;
            this.lbl_fev1T.Text = "FEV1:";
            this.lbl_fev1T.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_fvcT
            // 
            this.lbl_fvcT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_fvcT.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_fvcT.Location = new System.Drawing.Point(0, 47);
            this.lbl_fvcT.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_fvcT.Name = "lbl_fvcT";
            this.lbl_fvcT.Size = new System.Drawing.Size(60, 47);
            this.lbl_fvcT.TabIndex = 12;
            this.lbl_fvcT.Text = "FVC:";
            this.lbl_fvcT.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_fev1
            // 
            this.lbl_fev1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_fev1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_fev1.Location = new System.Drawing.Point(60, 0);
            this.lbl_fev1.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_fev1.Name = "lbl_fev1";
            this.lbl_fev1.Size = new System.Drawing.Size(40, 47);
            this.lbl_fev1.TabIndex = 13;
            this.lbl_fev1.Text = "F";
            this.lbl_fev1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_fvc
            // 
            this.lbl_fvc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_fvc.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_fvc.Location = new System.Drawing.Point(60, 47);
            this.lbl_fvc.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_fvc.Name = "lbl_fvc";
            this.lbl_fvc.Size = new System.Drawing.Size(40, 47);
            this.lbl_fvc.TabIndex = 14;
            this.lbl_fvc.Text = "F";
            this.lbl_fvc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_title2
            // 
            this.lbl_title2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_title2.Font = ResourceCulture.GetFont(9F);
            this.lbl_title2.Location = new System.Drawing.Point(0, 0);
            this.lbl_title2.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_title2.Name = "lbl_title2";
            this.lbl_title2.Size = new System.Drawing.Size(100, 20);
            this.lbl_title2.TabIndex = 17;
            this.lbl_title2.Text = "检查质量";
            this.lbl_title2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tpl_item3
            // 
            this.tpl_item3.ColumnCount = 1;
            this.tpl_item3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tpl_item3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tpl_item3.Controls.Add(this.lbl_fev1per, 0, 1);
            this.tpl_item3.Controls.Add(this.lbl_title3, 0, 0);
            this.tpl_item3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpl_item3.Location = new System.Drawing.Point(218, 0);
            this.tpl_item3.Margin = new System.Windows.Forms.Padding(0);
            this.tpl_item3.Name = "tpl_item3";
            this.tpl_item3.RowCount = 2;
            this.tpl_item3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tpl_item3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tpl_item3.Size = new System.Drawing.Size(101, 114);
            this.tpl_item3.TabIndex = 14;
            // 
            // lbl_fev1per
            // 
            this.lbl_fev1per.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_fev1per.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_fev1per.Location = new System.Drawing.Point(0, 20);
            this.lbl_fev1per.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_fev1per.Name = "lbl_fev1per";
            this.lbl_fev1per.Size = new System.Drawing.Size(101, 94);
            this.lbl_fev1per.TabIndex = 18;
            this.lbl_fev1per.Text = "--";
            this.lbl_fev1per.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_title3
            // 
            this.lbl_title3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_title3.Font = ResourceCulture.GetFont(9F);
            this.lbl_title3.Location = new System.Drawing.Point(0, 0);
            this.lbl_title3.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_title3.Name = "lbl_title3";
            this.lbl_title3.Size = new System.Drawing.Size(101, 20);
            this.lbl_title3.TabIndex = 19;
            this.lbl_title3.Text = "FEV1/FVC";
            this.lbl_title3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ExtremeSpeedSubItemPatientControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tpl_content);
            this.Name = "ExtremeSpeedSubItemPatientControl";
            this.Size = new System.Drawing.Size(359, 355);
            this.tpl_content.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_icon)).EndInit();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_data)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tpl_item1.ResumeLayout(false);
            this.tpl_item2.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tpl_item3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tpl_content;
        private System.Windows.Forms.Panel panel5;
        private DetectionSystem.Views.Control.AlertButton btn_detail;
        private OtherSystem.BorderButton btn_end;
        private System.Windows.Forms.Panel panel2;
        private DetectionSystem.Control.DALabel lbl_name;
        private DetectionSystem.Control.DALabel lbl_number;
        private System.Windows.Forms.PictureBox pb_icon;
        private System.Windows.Forms.Panel panel4;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgv_data;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tpl_item1;
        private System.Windows.Forms.TableLayoutPanel tpl_item2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tpl_item3;
        private DetectionSystem.Control.DALabel lbl_title1;
        private DetectionSystem.Control.DALabel lbl_times;
        private DetectionSystem.Control.DALabel lbl_fev1per;
        private DetectionSystem.Control.DALabel lbl_fev1T;
        private DetectionSystem.Control.DALabel lbl_fvcT;
        private DetectionSystem.Control.DALabel lbl_fev1;
        private DetectionSystem.Control.DALabel lbl_fvc;
        private DetectionSystem.Control.DALabel lbl_title2;
        private DetectionSystem.Control.DALabel lbl_title3;
    }
}
