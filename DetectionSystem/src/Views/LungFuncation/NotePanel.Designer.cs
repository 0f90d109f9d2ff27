namespace DetectionSystem.Views.LungFuncation
{
    partial class NotePanel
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btn_apply = new DetectionSystem.Views.Control.AlertButton();
            this.btn_viewreport = new OtherSystem.DAButton();
            this.lbl_fev1per = new DetectionSystem.Control.DALabel();
            this.lbl_fev1title = new DetectionSystem.Control.DALabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_Template1 = new OtherSystem.BorderButton();
            this.rtb_note = new System.Windows.Forms.RichTextBox();
            this.linePanel1 = new DetectionSystem.Views.Control.LinePanel();
            this.daLabel1 = new DetectionSystem.Control.DALabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_template = new OtherSystem.BorderButton();
            this.rtb_advice = new System.Windows.Forms.RichTextBox();
            this.linePanel2 = new DetectionSystem.Views.Control.LinePanel();
            this.daLabel2 = new DetectionSystem.Control.DALabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.panel3, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 3, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(834, 100);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.Click += new System.EventHandler(this.tableLayoutPanel1_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btn_apply);
            this.panel3.Controls.Add(this.btn_viewreport);
            this.panel3.Controls.Add(this.lbl_fev1per);
            this.panel3.Controls.Add(this.lbl_fev1title);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(653, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.tableLayoutPanel1.SetRowSpan(this.panel3, 2);
            this.panel3.Size = new System.Drawing.Size(160, 90);
            this.panel3.TabIndex = 1;
            this.panel3.Click += new System.EventHandler(this.panel3_Click);
            // 
            // btn_apply
            // 
            this.btn_apply.BackColor = System.Drawing.SystemColors.Control;
            this.btn_apply.FlatAppearance.BorderSize = 0;
            this.btn_apply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_apply.Font = ResourceCulture.GetFont(9F);
            this.btn_apply.ForeColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_apply.Location = new System.Drawing.Point(19, 64);
            this.btn_apply.Name = "btn_apply";
            this.btn_apply.Size = new System.Drawing.Size(105, 23);
            this.btn_apply.TabIndex = 3;
            this.btn_apply.Text = "申请解读";
            this.btn_apply.UseVisualStyleBackColor = false;
            this.btn_apply.Click += new System.EventHandler(this.btn_apply_Click);
            // 
            // btn_viewreport
            // 
            this.btn_viewreport.BackColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_viewreport.FlatAppearance.BorderSize = 0;
            this.btn_viewreport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_viewreport.Font = ResourceCulture.GetFont(12F);
            this.btn_viewreport.ForeColor = System.Drawing.Color.White;
            this.btn_viewreport.Location = new System.Drawing.Point(19, 34);
            this.btn_viewreport.Name = "btn_viewreport";
            this.btn_viewreport.Size = new System.Drawing.Size(105, 28);
            this.btn_viewreport.TabIndex = 2;
            this.btn_viewreport.Text = ResourceCulture.GetString("lvFormGenerReportTitle");
            this.btn_viewreport.UseVisualStyleBackColor = false;
            this.btn_viewreport.Click += new System.EventHandler(this.btn_viewreport_Click);
            // 
            // lbl_fev1per
            // 
            this.lbl_fev1per.AutoSize = true;
            this.lbl_fev1per.Font = ResourceCulture.GetFont(12F);
            this.lbl_fev1per.Location = new System.Drawing.Point(91, 6);
            this.lbl_fev1per.Name = "lbl_fev1per";
            this.lbl_fev1per.Size = new System.Drawing.Size(48, 16);
            this.lbl_fev1per.TabIndex = 1;
            this.lbl_fev1per.Text = "99.8%";
            this.lbl_fev1per.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_fev1title
            // 
            this.lbl_fev1title.AutoSize = true;
            this.lbl_fev1title.Font = ResourceCulture.GetFont(12F);
            this.lbl_fev1title.Location = new System.Drawing.Point(2, 6);
            this.lbl_fev1title.Name = "lbl_fev1title";
            this.lbl_fev1title.Size = new System.Drawing.Size(80, 16);
            this.lbl_fev1title.TabIndex = 0;
            this.lbl_fev1title.Text = "FEV1/FVC:";
            this.lbl_fev1title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.btn_Template1);
            this.panel1.Controls.Add(this.rtb_note);
            this.panel1.Controls.Add(this.linePanel1);
            this.panel1.Controls.Add(this.daLabel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(20, 10);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(304, 80);
            this.panel1.TabIndex = 0;
            // 
            // btn_Template1
            // 
            this.btn_Template1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Template1.BackColor = System.Drawing.Color.White;
            this.btn_Template1.Checked = false;
            this.btn_Template1.DefaultColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_Template1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_Template1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Template1.Font = ResourceCulture.GetFont(9F);
            this.btn_Template1.ForeColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_Template1.Location = new System.Drawing.Point(248, 0);
            this.btn_Template1.Name = "btn_Template1";
            this.btn_Template1.Size = new System.Drawing.Size(43, 23);
            this.btn_Template1.TabIndex = 6;
            this.btn_Template1.Tag = "1000";
            this.btn_Template1.Text = "模板";
            this.btn_Template1.UseVisualStyleBackColor = false;
            this.btn_Template1.Click += new System.EventHandler(this.btn_template_Click);
            // 
            // rtb_note
            // 
            this.rtb_note.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb_note.Location = new System.Drawing.Point(0, 23);
            this.rtb_note.Margin = new System.Windows.Forms.Padding(0);
            this.rtb_note.MaxLength = 240;
            this.rtb_note.Name = "rtb_note";
            this.rtb_note.Size = new System.Drawing.Size(304, 57);
            this.rtb_note.TabIndex = 2;
            this.rtb_note.Text = "";
            // 
            // linePanel1
            // 
            this.linePanel1.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
            this.linePanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel1.Location = new System.Drawing.Point(0, 22);
            this.linePanel1.Name = "linePanel1";
            this.linePanel1.Size = new System.Drawing.Size(304, 1);
            this.linePanel1.TabIndex = 1;
            // 
            // daLabel1
            // 
            this.daLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.daLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.daLabel1.Font = ResourceCulture.GetFont(12F);
            this.daLabel1.Location = new System.Drawing.Point(0, 0);
            this.daLabel1.Name = "daLabel1";
            this.daLabel1.Size = new System.Drawing.Size(304, 22);
            this.daLabel1.TabIndex = 0;
            this.daLabel1.Text = ResourceCulture.GetString("workLedgerFormOperatorAdviceTitle");
            this.daLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.btn_template);
            this.panel2.Controls.Add(this.rtb_advice);
            this.panel2.Controls.Add(this.linePanel2);
            this.panel2.Controls.Add(this.daLabel2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(364, 10);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(249, 80);
            this.panel2.TabIndex = 1;
            // 
            // btn_template
            // 
            this.btn_template.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_template.BackColor = System.Drawing.Color.White;
            this.btn_template.Checked = false;
            this.btn_template.DefaultColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_template.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_template.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_template.Font = ResourceCulture.GetFont(9F);
            this.btn_template.ForeColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_template.Location = new System.Drawing.Point(195, 0);
            this.btn_template.Name = "btn_template";
            this.btn_template.Size = new System.Drawing.Size(43, 23);
            this.btn_template.TabIndex = 5;
            this.btn_template.Tag = "1001";
            this.btn_template.Text = "模板";
            this.btn_template.UseVisualStyleBackColor = false;
            this.btn_template.Click += new System.EventHandler(this.btn_template_Click);
            // 
            // rtb_advice
            // 
            this.rtb_advice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb_advice.Location = new System.Drawing.Point(0, 23);
            this.rtb_advice.Margin = new System.Windows.Forms.Padding(0);
            this.rtb_advice.MaxLength = 120;
            this.rtb_advice.Name = "rtb_advice";
            this.rtb_advice.Size = new System.Drawing.Size(249, 57);
            this.rtb_advice.TabIndex = 4;
            this.rtb_advice.Text = "";
            // 
            // linePanel2
            // 
            this.linePanel2.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
            this.linePanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel2.Location = new System.Drawing.Point(0, 22);
            this.linePanel2.Name = "linePanel2";
            this.linePanel2.Size = new System.Drawing.Size(249, 1);
            this.linePanel2.TabIndex = 3;
            // 
            // daLabel2
            // 
            this.daLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.daLabel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.daLabel2.Font = ResourceCulture.GetFont(12F);
            this.daLabel2.Location = new System.Drawing.Point(0, 0);
            this.daLabel2.Name = "daLabel2";
            this.daLabel2.Size = new System.Drawing.Size(249, 22);
            this.daLabel2.TabIndex = 2;
            this.daLabel2.Text = ResourceCulture.GetString("workLedgerFormDoctorAdviceTitle");
            this.daLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NotePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "NotePanel";
            this.Size = new System.Drawing.Size(834, 100);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private DetectionSystem.Control.DALabel daLabel1;
        private DetectionSystem.Views.Control.LinePanel linePanel1;
        private DetectionSystem.Views.Control.LinePanel linePanel2;
        private DetectionSystem.Control.DALabel daLabel2;
        private System.Windows.Forms.RichTextBox rtb_note;
        private System.Windows.Forms.RichTextBox rtb_advice;
        private DetectionSystem.Control.DALabel lbl_fev1title;
        private DetectionSystem.Control.DALabel lbl_fev1per;
        private OtherSystem.DAButton btn_viewreport;
        private OtherSystem.BorderButton btn_template;
        private DetectionSystem.Views.Control.AlertButton btn_apply;
        private OtherSystem.BorderButton btn_Template1;
    }
}
