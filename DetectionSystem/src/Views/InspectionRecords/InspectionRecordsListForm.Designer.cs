namespace DetectionSystem.Views.InspectionRecords {
    partial class InspectionRecordsListForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pl_content = new System.Windows.Forms.Panel();
            this.dgv_content = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cb_gradedType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.comboItem5 = new DevComponents.Editors.ComboItem();
            this.comboItem6 = new DevComponents.Editors.ComboItem();
            this.daLabel2 = new DetectionSystem.Control.DALabel();
            this.cb_reportType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.reportStateTitleLabel = new DetectionSystem.Control.DALabel();
            this.inspectionId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();

            this.age = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.height = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.weidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reportDate = new System.Windows.Forms.DataGridViewTextBoxColumn();

            this.inspectionDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reportorName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.inspectionProject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.operate = new System.Windows.Forms.DataGridViewLinkColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewLinkColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.pl_content.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_content)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Controls.Add(this.pl_content, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1123, 518);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pl_content
            // 
            this.pl_content.Controls.Add(this.dgv_content);
            this.pl_content.Controls.Add(this.panel2);
            this.pl_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_content.Location = new System.Drawing.Point(40, 0);
            this.pl_content.Margin = new System.Windows.Forms.Padding(0);
            this.pl_content.Name = "pl_content";
            this.pl_content.Size = new System.Drawing.Size(1043, 518);
            this.pl_content.TabIndex = 0;
            // 
            // dgv_content
            // 
            this.dgv_content.AllowUserToAddRows = false;
            this.dgv_content.AllowUserToDeleteRows = false;
            this.dgv_content.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_content.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_content.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.inspectionId,
            this.name,
            this.Column4,
            this.Column5,
            this.age,
            this.height,
            this.weidth,
            this.reportDate,
            this.inspectionDate,
            this.reportorName,
            this.inspectionProject,
            this.Column2,
            this.operate,
            this.Column1});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_content.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_content.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dgv_content.Location = new System.Drawing.Point(0, 50);
            this.dgv_content.Name = "dgv_content";
            this.dgv_content.ReadOnly = true;
            this.dgv_content.RowTemplate.Height = 23;
            this.dgv_content.ScrollBarAppearance = DevComponents.DotNetBar.eScrollBarAppearance.Default;
            this.dgv_content.Size = new System.Drawing.Size(1043, 468);
            this.dgv_content.TabIndex = 2;
            this.dgv_content.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_content_CellClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cb_gradedType);
            this.panel2.Controls.Add(this.daLabel2);
            this.panel2.Controls.Add(this.cb_reportType);
            this.panel2.Controls.Add(this.reportStateTitleLabel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1043, 50);
            this.panel2.TabIndex = 1;
            // 
            // cb_gradedType
            // 
            this.cb_gradedType.DisplayMember = "Text";
            this.cb_gradedType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_gradedType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_gradedType.FormattingEnabled = true;
            this.cb_gradedType.ItemHeight = 15;
            this.cb_gradedType.Items.AddRange(new object[] {
            this.comboItem4,
            this.comboItem5,
            this.comboItem6});
            this.cb_gradedType.Location = new System.Drawing.Point(311, 16);
            this.cb_gradedType.Name = "cb_gradedType";
            this.cb_gradedType.Size = new System.Drawing.Size(120, 21);
            this.cb_gradedType.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_gradedType.TabIndex = 3;
            this.cb_gradedType.SelectedIndexChanged += new System.EventHandler(this.cb_gradedType_SelectedIndexChanged);
            // 
            // daLabel2
            // 
            this.daLabel2.AutoSize = true;
            this.daLabel2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel2.Location = new System.Drawing.Point(227, 16);
            this.daLabel2.Name = "daLabel2";
            this.daLabel2.Size = new System.Drawing.Size(80, 16);
            this.daLabel2.TabIndex = 2;
            this.daLabel2.Text = "分级诊疗:";
            this.daLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cb_reportType
            // 
            this.cb_reportType.DisplayMember = "Text";
            this.cb_reportType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_reportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_reportType.FormattingEnabled = true;
            this.cb_reportType.ItemHeight = 15;
            this.cb_reportType.Location = new System.Drawing.Point(88, 16);
            this.cb_reportType.Name = "cb_reportType";
            this.cb_reportType.Size = new System.Drawing.Size(120, 21);
            this.cb_reportType.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_reportType.TabIndex = 1;
            this.cb_reportType.SelectedIndexChanged += new System.EventHandler(this.cb_reportType_SelectedIndexChanged);
            // 
            // reportStateTitleLabel
            // 
            this.reportStateTitleLabel.AutoSize = true;
            this.reportStateTitleLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.reportStateTitleLabel.Location = new System.Drawing.Point(4, 16);
            this.reportStateTitleLabel.Name = "reportStateTitleLabel";
            this.reportStateTitleLabel.Size = new System.Drawing.Size(16, 16);
            this.reportStateTitleLabel.TabIndex = 0;
            this.reportStateTitleLabel.Text = ":";
            this.reportStateTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // inspectionId
            // 
            this.inspectionId.FillWeight = 84F;
            this.inspectionId.HeaderText = "";
            this.inspectionId.Name = "inspectionId";
            this.inspectionId.ReadOnly = true;
            // 
            // name
            // 
            this.name.FillWeight = 94F;
            this.name.HeaderText = "";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "//";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // age
            // 
            this.age.FillWeight = 50F;
            this.age.HeaderText = "";
            this.age.Name = "age";
            this.age.ReadOnly = true;
            // 
            // height
            // 
            this.height.FillWeight = 50F;
            this.height.HeaderText = "";
            this.height.Name = "height";
            this.height.ReadOnly = true;
            // 
            // weidth
            // 
            this.weidth.FillWeight = 50F;
            this.weidth.HeaderText = "";
            this.weidth.Name = "weidth";
            this.weidth.ReadOnly = true;
            // 
            // reportDate
            // 
            this.reportDate.FillWeight = 129F;
            this.reportDate.HeaderText = "";
            this.reportDate.Name = "reportDate";
            this.reportDate.ReadOnly = true;
            // 
            // inspectionDate
            // 
            this.inspectionDate.FillWeight = 129F;
            this.inspectionDate.HeaderText = "";
            this.inspectionDate.Name = "inspectionDate";
            this.inspectionDate.ReadOnly = true;
            // 
            // reportorName
            // 
            this.reportorName.HeaderText = "";
            this.reportorName.Name = "reportorName";
            this.reportorName.ReadOnly = true;
            // 
            // inspectionProject
            // 
            this.inspectionProject.FillWeight = 278F;
            this.inspectionProject.HeaderText = "";
            this.inspectionProject.Name = "inspectionProject";
            this.inspectionProject.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.FillWeight = 98F;
            this.Column2.HeaderText = "状态";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // operate
            // 
            this.operate.FillWeight = 70F;
            this.operate.HeaderText = "";
            this.operate.Name = "operate";
            this.operate.ReadOnly = true;
            // 
            // Column1
            // 
            this.Column1.FillWeight = 120F;
            this.Column1.HeaderText = "";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // InspectionRecordsListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1123, 518);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "InspectionRecordsListForm";
            this.Text = "InspectionRecordsListForm";
            this.Load += new System.EventHandler(this.InspectionRecordsListForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pl_content.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_content)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pl_content;
        private System.Windows.Forms.Panel panel2;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgv_content;
        private DetectionSystem.Control.DALabel reportStateTitleLabel;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_reportType;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_gradedType;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.Editors.ComboItem comboItem5;
        private DevComponents.Editors.ComboItem comboItem6;
        private DetectionSystem.Control.DALabel daLabel2;
        private System.Windows.Forms.DataGridViewTextBoxColumn inspectionId;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn age;
        private System.Windows.Forms.DataGridViewTextBoxColumn height;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn weidth;
        private System.Windows.Forms.DataGridViewTextBoxColumn reportDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn inspectionDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn reportorName;
        private System.Windows.Forms.DataGridViewTextBoxColumn inspectionProject;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewLinkColumn operate;
        private System.Windows.Forms.DataGridViewLinkColumn Column1;
    }
}
