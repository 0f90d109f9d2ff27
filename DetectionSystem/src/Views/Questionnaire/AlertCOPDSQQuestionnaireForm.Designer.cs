namespace DetectionSystem.Views.Questionnaire
{
    using System.ComponentModel;

    partial class AlertCOPDSQQuestionnaireForm
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertCOPDSQQuestionnaireForm));
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.linePanel1 = new DetectionSystem.Views.Control.LinePanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.daLabel1 = new DetectionSystem.Control.DALabel();
            this.questPanel1 = new System.Windows.Forms.Panel();
            this.q1Panel = new System.Windows.Forms.Panel();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.daLabel24 = new DetectionSystem.Control.DALabel();
            this.q1AnwserLabel = new DetectionSystem.Control.DALabel();
            this.questPanel2 = new System.Windows.Forms.Panel();
            this.q2Panel = new System.Windows.Forms.Panel();
            this.rbQ2_1 = new System.Windows.Forms.RadioButton();
            this.rbQ2_2 = new System.Windows.Forms.RadioButton();
            this.rbQ2_3 = new System.Windows.Forms.RadioButton();
            this.rbQ2_4 = new System.Windows.Forms.RadioButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.alertQuest2Label = new DetectionSystem.Control.DALabel();
            this.q2AnwserLabel = new DetectionSystem.Control.DALabel();
            this.questPanel2_1 = new System.Windows.Forms.Panel();
            this.q2_1Panel = new System.Windows.Forms.Panel();
            this.rbQ2_1_1 = new System.Windows.Forms.RadioButton();
            this.rbQ2_1_2 = new System.Windows.Forms.RadioButton();
            this.rbQ2_1_3 = new System.Windows.Forms.RadioButton();
            this.rbQ2_1_6 = new System.Windows.Forms.RadioButton();
            this.rbQ2_1_4 = new System.Windows.Forms.RadioButton();
            this.rbQ2_1_5 = new System.Windows.Forms.RadioButton();
            this.questPanel2_2 = new System.Windows.Forms.Panel();
            this.daLabel9 = new DetectionSystem.Control.DALabel();
            this.SecondhandSmokingTextBox = new DetectionSystem.Control.DATextBox();
            this.q2_2AnwserLabel = new DetectionSystem.Control.DALabel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.q2_1AnwserLabel = new DetectionSystem.Control.DALabel();
            this.daLabel7 = new DetectionSystem.Control.DALabel();
            this.questPanel2_3 = new System.Windows.Forms.Panel();
            this.daLabel11 = new DetectionSystem.Control.DALabel();
            this.SecondhandSmokingHistoryTextBox = new DetectionSystem.Control.DATextBox();
            this.q2_3AnwserLabel = new DetectionSystem.Control.DALabel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.questPanel7 = new System.Windows.Forms.Panel();
            this.q7Panel = new System.Windows.Forms.Panel();
            this.radioButton21 = new System.Windows.Forms.RadioButton();
            this.radioButton23 = new System.Windows.Forms.RadioButton();
            this.panel18 = new System.Windows.Forms.Panel();
            this.daLabel22 = new DetectionSystem.Control.DALabel();
            this.daLabel23 = new DetectionSystem.Control.DALabel();
            this.questPanel6 = new System.Windows.Forms.Panel();
            this.q6Panel = new System.Windows.Forms.Panel();
            this.radioButton20 = new System.Windows.Forms.RadioButton();
            this.radioButton22 = new System.Windows.Forms.RadioButton();
            this.panel16 = new System.Windows.Forms.Panel();
            this.daLabel18 = new DetectionSystem.Control.DALabel();
            this.daLabel19 = new DetectionSystem.Control.DALabel();
            this.daLabel20 = new DetectionSystem.Control.DALabel();
            this.questPanel5 = new System.Windows.Forms.Panel();
            this.q5Panel = new System.Windows.Forms.Panel();
            this.radioButton19 = new System.Windows.Forms.RadioButton();
            this.radioButton11 = new System.Windows.Forms.RadioButton();
            this.radioButton12 = new System.Windows.Forms.RadioButton();
            this.panel14 = new System.Windows.Forms.Panel();
            this.daLabel17 = new DetectionSystem.Control.DALabel();
            this.daLabel16 = new DetectionSystem.Control.DALabel();
            this.daLabel15 = new DetectionSystem.Control.DALabel();
            this.questPanel4 = new System.Windows.Forms.Panel();
            this.q4Panel = new System.Windows.Forms.Panel();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.radioButton10 = new System.Windows.Forms.RadioButton();
            this.panel12 = new System.Windows.Forms.Panel();
            this.daLabel21 = new DetectionSystem.Control.DALabel();
            this.q4AnwserLabel = new DetectionSystem.Control.DALabel();
            this.questPanel3 = new System.Windows.Forms.Panel();
            this.BMILabel = new DetectionSystem.Control.DALabel();
            this.alertQuest3Label = new DetectionSystem.Control.DALabel();
            this.weidthTextBox = new DetectionSystem.Control.DATextBox();
            this.daLabel12 = new DetectionSystem.Control.DALabel();
            this.heightTextBox = new DetectionSystem.Control.DATextBox();
            this.daLabel13 = new DetectionSystem.Control.DALabel();
            this.alertQuest2_1Label = new DetectionSystem.Control.DALabel();
            this.saveButton = new OtherSystem.DAButton();
            this.alertQuest2_2Label = new DetectionSystem.Control.DALabel();
            this.alertQuest2_3Label = new DetectionSystem.Control.DALabel();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.questPanel1.SuspendLayout();
            this.q1Panel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.questPanel2.SuspendLayout();
            this.q2Panel.SuspendLayout();
            this.panel5.SuspendLayout();
            this.questPanel2_1.SuspendLayout();
            this.q2_1Panel.SuspendLayout();
            this.questPanel2_2.SuspendLayout();
            this.panel7.SuspendLayout();
            this.questPanel2_3.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.questPanel7.SuspendLayout();
            this.q7Panel.SuspendLayout();
            this.panel18.SuspendLayout();
            this.questPanel6.SuspendLayout();
            this.q6Panel.SuspendLayout();
            this.panel16.SuspendLayout();
            this.questPanel5.SuspendLayout();
            this.q5Panel.SuspendLayout();
            this.panel14.SuspendLayout();
            this.questPanel4.SuspendLayout();
            this.q4Panel.SuspendLayout();
            this.panel12.SuspendLayout();
            this.questPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Controls.Add(this.saveButton, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.linePanel1, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 995);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(947, 50);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // linePanel1
            // 
            this.linePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.tableLayoutPanel3.SetColumnSpan(this.linePanel1, 3);
            this.linePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linePanel1.Location = new System.Drawing.Point(0, 0);
            this.linePanel1.Margin = new System.Windows.Forms.Padding(0);
            this.linePanel1.Name = "linePanel1";
            this.linePanel1.Size = new System.Drawing.Size(947, 1);
            this.linePanel1.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.daLabel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(930, 60);
            this.panel1.TabIndex = 2;
            // 
            // daLabel1
            // 
            this.daLabel1.AutoSize = true;
            this.daLabel1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel1.Location = new System.Drawing.Point(20, 20);
            this.daLabel1.Name = "daLabel1";
            this.daLabel1.Size = new System.Drawing.Size(318, 21);
            this.daLabel1.TabIndex = 0;
            this.daLabel1.Text = "慢阻肺自我筛查问卷（COPD-SQ）";
            this.daLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // questPanel1
            // 
            this.questPanel1.Controls.Add(this.q1Panel);
            this.questPanel1.Controls.Add(this.panel3);
            this.questPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.questPanel1.Location = new System.Drawing.Point(0, 60);
            this.questPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.questPanel1.Name = "questPanel1";
            this.questPanel1.Size = new System.Drawing.Size(930, 200);
            this.questPanel1.TabIndex = 8;
            this.questPanel1.Tag = "1001";
            // 
            // q1Panel
            // 
            this.q1Panel.Controls.Add(this.radioButton1);
            this.q1Panel.Controls.Add(this.radioButton2);
            this.q1Panel.Controls.Add(this.radioButton3);
            this.q1Panel.Controls.Add(this.radioButton4);
            this.q1Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.q1Panel.Location = new System.Drawing.Point(0, 60);
            this.q1Panel.Margin = new System.Windows.Forms.Padding(0);
            this.q1Panel.Name = "q1Panel";
            this.q1Panel.Size = new System.Drawing.Size(930, 140);
            this.q1Panel.TabIndex = 10;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton1.Location = new System.Drawing.Point(24, 0);
            this.radioButton1.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(125, 19);
            this.radioButton1.TabIndex = 5;
            this.radioButton1.Text = "40～49岁（0）";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton2.Location = new System.Drawing.Point(24, 40);
            this.radioButton2.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(125, 19);
            this.radioButton2.TabIndex = 6;
            this.radioButton2.Text = "50～59岁（4）";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton3.Location = new System.Drawing.Point(24, 80);
            this.radioButton3.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(125, 19);
            this.radioButton3.TabIndex = 7;
            this.radioButton3.Text = "60～69岁（8）";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton4.Location = new System.Drawing.Point(24, 121);
            this.radioButton4.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(118, 19);
            this.radioButton4.TabIndex = 8;
            this.radioButton4.Text = "\u003e=70岁（11）";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.daLabel24);
            this.panel3.Controls.Add(this.q1AnwserLabel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(930, 60);
            this.panel3.TabIndex = 9;
            // 
            // daLabel24
            // 
            this.daLabel24.AutoSize = true;
            this.daLabel24.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel24.ForeColor = System.Drawing.Color.Red;
            this.daLabel24.Location = new System.Drawing.Point(112, 20);
            this.daLabel24.Name = "daLabel24";
            this.daLabel24.Size = new System.Drawing.Size(56, 16);
            this.daLabel24.TabIndex = 4;
            this.daLabel24.Text = "请选择";
            this.daLabel24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.daLabel24.Visible = false;
            // 
            // q1AnwserLabel
            // 
            this.q1AnwserLabel.AutoSize = true;
            this.q1AnwserLabel.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.q1AnwserLabel.Location = new System.Drawing.Point(20, 20);
            this.q1AnwserLabel.Name = "q1AnwserLabel";
            this.q1AnwserLabel.Size = new System.Drawing.Size(88, 16);
            this.q1AnwserLabel.TabIndex = 0;
            this.q1AnwserLabel.Text = "1.您的年龄";
            this.q1AnwserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // questPanel2
            // 
            this.questPanel2.Controls.Add(this.q2Panel);
            this.questPanel2.Controls.Add(this.panel5);
            this.questPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.questPanel2.Location = new System.Drawing.Point(0, 260);
            this.questPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.questPanel2.Name = "questPanel2";
            this.questPanel2.Size = new System.Drawing.Size(930, 200);
            this.questPanel2.TabIndex = 9;
            this.questPanel2.Tag = "1002";
            // 
            // q2Panel
            // 
            this.q2Panel.Controls.Add(this.rbQ2_1);
            this.q2Panel.Controls.Add(this.rbQ2_2);
            this.q2Panel.Controls.Add(this.rbQ2_3);
            this.q2Panel.Controls.Add(this.rbQ2_4);
            this.q2Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.q2Panel.Location = new System.Drawing.Point(0, 60);
            this.q2Panel.Margin = new System.Windows.Forms.Padding(0);
            this.q2Panel.Name = "q2Panel";
            this.q2Panel.Size = new System.Drawing.Size(930, 140);
            this.q2Panel.TabIndex = 10;
            // 
            // rbQ2_1
            // 
            this.rbQ2_1.AutoSize = true;
            this.rbQ2_1.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbQ2_1.Location = new System.Drawing.Point(23, 0);
            this.rbQ2_1.Margin = new System.Windows.Forms.Padding(0);
            this.rbQ2_1.Name = "rbQ2_1";
            this.rbQ2_1.Size = new System.Drawing.Size(123, 19);
            this.rbQ2_1.TabIndex = 5;
            this.rbQ2_1.Text = "从不吸烟（0）";
            this.rbQ2_1.UseVisualStyleBackColor = true;
            this.rbQ2_1.CheckedChanged += new System.EventHandler(this.radioButton15_CheckedChanged);
            // 
            // rbQ2_2
            // 
            this.rbQ2_2.AutoSize = true;
            this.rbQ2_2.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbQ2_2.Location = new System.Drawing.Point(23, 40);
            this.rbQ2_2.Margin = new System.Windows.Forms.Padding(0);
            this.rbQ2_2.Name = "rbQ2_2";
            this.rbQ2_2.Size = new System.Drawing.Size(136, 19);
            this.rbQ2_2.TabIndex = 6;
            this.rbQ2_2.Text = "1～14包∙年（2）";
            this.rbQ2_2.UseVisualStyleBackColor = true;
            this.rbQ2_2.CheckedChanged += new System.EventHandler(this.radioButton16_CheckedChanged);
            // 
            // rbQ2_3
            // 
            this.rbQ2_3.AutoSize = true;
            this.rbQ2_3.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbQ2_3.Location = new System.Drawing.Point(23, 80);
            this.rbQ2_3.Margin = new System.Windows.Forms.Padding(0);
            this.rbQ2_3.Name = "rbQ2_3";
            this.rbQ2_3.Size = new System.Drawing.Size(144, 19);
            this.rbQ2_3.TabIndex = 7;
            this.rbQ2_3.Text = "15～29包∙年（4）";
            this.rbQ2_3.UseVisualStyleBackColor = true;
            this.rbQ2_3.CheckedChanged += new System.EventHandler(this.radioButton16_CheckedChanged);
            // 
            // rbQ2_4
            // 
            this.rbQ2_4.AutoSize = true;
            this.rbQ2_4.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbQ2_4.Location = new System.Drawing.Point(23, 121);
            this.rbQ2_4.Margin = new System.Windows.Forms.Padding(0);
            this.rbQ2_4.Name = "rbQ2_4";
            this.rbQ2_4.Size = new System.Drawing.Size(128, 19);
            this.rbQ2_4.TabIndex = 8;
            this.rbQ2_4.Text = "≥30包∙年（5）";
            this.rbQ2_4.UseVisualStyleBackColor = true;
            this.rbQ2_4.CheckedChanged += new System.EventHandler(this.radioButton16_CheckedChanged);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.alertQuest2Label);
            this.panel5.Controls.Add(this.q2AnwserLabel);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(930, 60);
            this.panel5.TabIndex = 9;
            // 
            // alertQuest2Label
            // 
            this.alertQuest2Label.AutoSize = true;
            this.alertQuest2Label.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.alertQuest2Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuest2Label.Location = new System.Drawing.Point(414, 20);
            this.alertQuest2Label.Name = "alertQuest2Label";
            this.alertQuest2Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuest2Label.TabIndex = 4;
            this.alertQuest2Label.Text = "请选择";
            this.alertQuest2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuest2Label.Visible = false;
            // 
            // q2AnwserLabel
            // 
            this.q2AnwserLabel.AutoSize = true;
            this.q2AnwserLabel.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.q2AnwserLabel.Location = new System.Drawing.Point(20, 20);
            this.q2AnwserLabel.Name = "q2AnwserLabel";
            this.q2AnwserLabel.Size = new System.Drawing.Size(396, 16);
            this.q2AnwserLabel.TabIndex = 0;
            this.q2AnwserLabel.Text = "2.您吸烟总量（包∙年）= 每天吸烟（包）×吸烟（年）";
            this.q2AnwserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // questPanel2_1
            // 
            this.questPanel2_1.BackColor = System.Drawing.Color.White;
            this.questPanel2_1.Controls.Add(this.q2_1Panel);
            this.questPanel2_1.Controls.Add(this.questPanel2_2);
            this.questPanel2_1.Controls.Add(this.panel7);
            this.questPanel2_1.Controls.Add(this.questPanel2_3);
            this.questPanel2_1.Dock = System.Windows.Forms.DockStyle.Top;
            this.questPanel2_1.Location = new System.Drawing.Point(0, 460);
            this.questPanel2_1.Margin = new System.Windows.Forms.Padding(0);
            this.questPanel2_1.Name = "questPanel2_1";
            this.questPanel2_1.Size = new System.Drawing.Size(930, 380);
            this.questPanel2_1.TabIndex = 10;
            // 
            // q2_1Panel
            // 
            this.q2_1Panel.Controls.Add(this.rbQ2_1_1);
            this.q2_1Panel.Controls.Add(this.rbQ2_1_2);
            this.q2_1Panel.Controls.Add(this.rbQ2_1_3);
            this.q2_1Panel.Controls.Add(this.rbQ2_1_6);
            this.q2_1Panel.Controls.Add(this.rbQ2_1_4);
            this.q2_1Panel.Controls.Add(this.rbQ2_1_5);
            this.q2_1Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.q2_1Panel.Location = new System.Drawing.Point(0, 60);
            this.q2_1Panel.Margin = new System.Windows.Forms.Padding(0);
            this.q2_1Panel.Name = "q2_1Panel";
            this.q2_1Panel.Size = new System.Drawing.Size(930, 220);
            this.q2_1Panel.TabIndex = 14;
            // 
            // rbQ2_1_1
            // 
            this.rbQ2_1_1.AutoSize = true;
            this.rbQ2_1_1.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbQ2_1_1.Location = new System.Drawing.Point(23, 0);
            this.rbQ2_1_1.Margin = new System.Windows.Forms.Padding(0);
            this.rbQ2_1_1.Name = "rbQ2_1_1";
            this.rbQ2_1_1.Size = new System.Drawing.Size(85, 19);
            this.rbQ2_1_1.TabIndex = 8;
            this.rbQ2_1_1.Text = "几乎每天";
            this.rbQ2_1_1.UseVisualStyleBackColor = true;
            this.rbQ2_1_1.CheckedChanged += new System.EventHandler(this.radioButton8_CheckedChanged);
            // 
            // rbQ2_1_2
            // 
            this.rbQ2_1_2.AutoSize = true;
            this.rbQ2_1_2.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbQ2_1_2.Location = new System.Drawing.Point(23, 40);
            this.rbQ2_1_2.Margin = new System.Windows.Forms.Padding(0);
            this.rbQ2_1_2.Name = "rbQ2_1_2";
            this.rbQ2_1_2.Size = new System.Drawing.Size(146, 19);
            this.rbQ2_1_2.TabIndex = 9;
            this.rbQ2_1_2.Text = "平均每周有4～6天";
            this.rbQ2_1_2.UseVisualStyleBackColor = true;
            this.rbQ2_1_2.CheckedChanged += new System.EventHandler(this.radioButton8_CheckedChanged);
            // 
            // rbQ2_1_3
            // 
            this.rbQ2_1_3.AutoSize = true;
            this.rbQ2_1_3.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbQ2_1_3.Location = new System.Drawing.Point(23, 80);
            this.rbQ2_1_3.Margin = new System.Windows.Forms.Padding(0);
            this.rbQ2_1_3.Name = "rbQ2_1_3";
            this.rbQ2_1_3.Size = new System.Drawing.Size(146, 19);
            this.rbQ2_1_3.TabIndex = 10;
            this.rbQ2_1_3.Text = "平均每周有1～3天";
            this.rbQ2_1_3.UseVisualStyleBackColor = true;
            this.rbQ2_1_3.CheckedChanged += new System.EventHandler(this.radioButton8_CheckedChanged);
            // 
            // rbQ2_1_6
            // 
            this.rbQ2_1_6.AutoSize = true;
            this.rbQ2_1_6.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbQ2_1_6.Location = new System.Drawing.Point(23, 200);
            this.rbQ2_1_6.Margin = new System.Windows.Forms.Padding(0);
            this.rbQ2_1_6.Name = "rbQ2_1_6";
            this.rbQ2_1_6.Size = new System.Drawing.Size(70, 19);
            this.rbQ2_1_6.TabIndex = 13;
            this.rbQ2_1_6.Text = "不知道";
            this.rbQ2_1_6.UseVisualStyleBackColor = true;
            this.rbQ2_1_6.CheckedChanged += new System.EventHandler(this.radioButton13_CheckedChanged);
            // 
            // rbQ2_1_4
            // 
            this.rbQ2_1_4.AutoSize = true;
            this.rbQ2_1_4.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbQ2_1_4.Location = new System.Drawing.Point(23, 121);
            this.rbQ2_1_4.Margin = new System.Windows.Forms.Padding(0);
            this.rbQ2_1_4.Name = "rbQ2_1_4";
            this.rbQ2_1_4.Size = new System.Drawing.Size(116, 19);
            this.rbQ2_1_4.TabIndex = 11;
            this.rbQ2_1_4.Text = "平均每周<1天";
            this.rbQ2_1_4.UseVisualStyleBackColor = true;
            this.rbQ2_1_4.CheckedChanged += new System.EventHandler(this.radioButton8_CheckedChanged);
            // 
            // rbQ2_1_5
            // 
            this.rbQ2_1_5.AutoSize = true;
            this.rbQ2_1_5.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbQ2_1_5.Location = new System.Drawing.Point(23, 160);
            this.rbQ2_1_5.Margin = new System.Windows.Forms.Padding(0);
            this.rbQ2_1_5.Name = "rbQ2_1_5";
            this.rbQ2_1_5.Size = new System.Drawing.Size(55, 19);
            this.rbQ2_1_5.TabIndex = 12;
            this.rbQ2_1_5.Text = "没有";
            this.rbQ2_1_5.UseVisualStyleBackColor = true;
            this.rbQ2_1_5.CheckedChanged += new System.EventHandler(this.radioButton13_CheckedChanged);
            // 
            // questPanel2_2
            // 
            this.questPanel2_2.Controls.Add(this.alertQuest2_2Label);
            this.questPanel2_2.Controls.Add(this.daLabel9);
            this.questPanel2_2.Controls.Add(this.SecondhandSmokingTextBox);
            this.questPanel2_2.Controls.Add(this.q2_2AnwserLabel);
            this.questPanel2_2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.questPanel2_2.Location = new System.Drawing.Point(0, 280);
            this.questPanel2_2.Margin = new System.Windows.Forms.Padding(0);
            this.questPanel2_2.Name = "questPanel2_2";
            this.questPanel2_2.Size = new System.Drawing.Size(930, 60);
            this.questPanel2_2.TabIndex = 12;
            this.questPanel2_2.Visible = false;
            // 
            // daLabel9
            // 
            this.daLabel9.AutoSize = true;
            this.daLabel9.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel9.Location = new System.Drawing.Point(455, 20);
            this.daLabel9.Name = "daLabel9";
            this.daLabel9.Size = new System.Drawing.Size(40, 16);
            this.daLabel9.TabIndex = 2;
            this.daLabel9.Text = "分钟";
            this.daLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SecondhandSmokingTextBox
            // 
            this.SecondhandSmokingTextBox.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.SecondhandSmokingTextBox.Location = new System.Drawing.Point(350, 18);
            this.SecondhandSmokingTextBox.MaxLength = 4;
            this.SecondhandSmokingTextBox.Multiline = true;
            this.SecondhandSmokingTextBox.Name = "SecondhandSmokingTextBox";
            this.SecondhandSmokingTextBox.Placeholder = null;
            this.SecondhandSmokingTextBox.SecureTextEntry = false;
            this.SecondhandSmokingTextBox.Size = new System.Drawing.Size(100, 21);
            this.SecondhandSmokingTextBox.TabIndex = 1;
            this.SecondhandSmokingTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SecondhandSmokingTextBox_KeyPress);
            // 
            // q2_2AnwserLabel
            // 
            this.q2_2AnwserLabel.AutoSize = true;
            this.q2_2AnwserLabel.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.q2_2AnwserLabel.Location = new System.Drawing.Point(20, 20);
            this.q2_2AnwserLabel.Name = "q2_2AnwserLabel";
            this.q2_2AnwserLabel.Size = new System.Drawing.Size(256, 16);
            this.q2_2AnwserLabel.TabIndex = 0;
            this.q2_2AnwserLabel.Text = "2.2您每天接触二手烟的平均时间为";
            this.q2_2AnwserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.alertQuest2_1Label);
            this.panel7.Controls.Add(this.q2_1AnwserLabel);
            this.panel7.Controls.Add(this.daLabel7);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Margin = new System.Windows.Forms.Padding(0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(930, 60);
            this.panel7.TabIndex = 9;
            // 
            // q2_1AnwserLabel
            // 
            this.q2_1AnwserLabel.AutoSize = true;
            this.q2_1AnwserLabel.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.q2_1AnwserLabel.Location = new System.Drawing.Point(20, 20);
            this.q2_1AnwserLabel.Name = "q2_1AnwserLabel";
            this.q2_1AnwserLabel.Size = new System.Drawing.Size(336, 16);
            this.q2_1AnwserLabel.TabIndex = 0;
            this.q2_1AnwserLabel.Text = "2.1通常情况下，您每周接触二手烟的天数是：";
            this.q2_1AnwserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // daLabel7
            // 
            this.daLabel7.AutoSize = true;
            this.daLabel7.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(136)))), ((int)(((byte)(136)))), ((int)(((byte)(141)))));
            this.daLabel7.Location = new System.Drawing.Point(364, 20);
            this.daLabel7.Name = "daLabel7";
            this.daLabel7.Size = new System.Drawing.Size(488, 16);
            this.daLabel7.TabIndex = 1;
            this.daLabel7.Text = "提示：二手烟是指吸烟时，吸烟者呼出的以及卷烟末端散发出的烟雾";
            this.daLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // questPanel2_3
            // 
            this.questPanel2_3.Controls.Add(this.alertQuest2_3Label);
            this.questPanel2_3.Controls.Add(this.daLabel11);
            this.questPanel2_3.Controls.Add(this.SecondhandSmokingHistoryTextBox);
            this.questPanel2_3.Controls.Add(this.q2_3AnwserLabel);
            this.questPanel2_3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.questPanel2_3.Location = new System.Drawing.Point(0, 340);
            this.questPanel2_3.Margin = new System.Windows.Forms.Padding(0);
            this.questPanel2_3.Name = "questPanel2_3";
            this.questPanel2_3.Size = new System.Drawing.Size(930, 40);
            this.questPanel2_3.TabIndex = 13;
            this.questPanel2_3.Visible = false;
            // 
            // daLabel11
            // 
            this.daLabel11.AutoSize = true;
            this.daLabel11.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel11.Location = new System.Drawing.Point(455, 2);
            this.daLabel11.Name = "daLabel11";
            this.daLabel11.Size = new System.Drawing.Size(24, 16);
            this.daLabel11.TabIndex = 4;
            this.daLabel11.Text = global::DetectionSystem.ResourceCulture.GetString("pulmonaryScreeningFormYearTitle");
            this.daLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SecondhandSmokingHistoryTextBox
            // 
            this.SecondhandSmokingHistoryTextBox.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.SecondhandSmokingHistoryTextBox.Location = new System.Drawing.Point(350, 0);
            this.SecondhandSmokingHistoryTextBox.MaxLength = 2;
            this.SecondhandSmokingHistoryTextBox.Multiline = true;
            this.SecondhandSmokingHistoryTextBox.Name = "SecondhandSmokingHistoryTextBox";
            this.SecondhandSmokingHistoryTextBox.Placeholder = null;
            this.SecondhandSmokingHistoryTextBox.SecureTextEntry = false;
            this.SecondhandSmokingHistoryTextBox.Size = new System.Drawing.Size(100, 21);
            this.SecondhandSmokingHistoryTextBox.TabIndex = 3;
            this.SecondhandSmokingHistoryTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SecondhandSmokingTextBox_KeyPress);
            // 
            // q2_3AnwserLabel
            // 
            this.q2_3AnwserLabel.AutoSize = true;
            this.q2_3AnwserLabel.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.q2_3AnwserLabel.Location = new System.Drawing.Point(20, 0);
            this.q2_3AnwserLabel.Name = "q2_3AnwserLabel";
            this.q2_3AnwserLabel.Size = new System.Drawing.Size(288, 16);
            this.q2_3AnwserLabel.TabIndex = 0;
            this.q2_3AnwserLabel.Text = "2.3您像这样接触二手烟的历史，大约有";
            this.q2_3AnwserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // contentPanel
            // 
            this.contentPanel.AutoScroll = true;
            this.contentPanel.Controls.Add(this.questPanel7);
            this.contentPanel.Controls.Add(this.questPanel6);
            this.contentPanel.Controls.Add(this.questPanel5);
            this.contentPanel.Controls.Add(this.questPanel4);
            this.contentPanel.Controls.Add(this.questPanel3);
            this.contentPanel.Controls.Add(this.questPanel2_1);
            this.contentPanel.Controls.Add(this.questPanel2);
            this.contentPanel.Controls.Add(this.questPanel1);
            this.contentPanel.Controls.Add(this.panel1);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(947, 995);
            this.contentPanel.TabIndex = 0;
            // 
            // questPanel7
            // 
            this.questPanel7.Controls.Add(this.q7Panel);
            this.questPanel7.Controls.Add(this.panel18);
            this.questPanel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.questPanel7.Location = new System.Drawing.Point(0, 1345);
            this.questPanel7.Margin = new System.Windows.Forms.Padding(0);
            this.questPanel7.Name = "questPanel7";
            this.questPanel7.Size = new System.Drawing.Size(930, 140);
            this.questPanel7.TabIndex = 18;
            this.questPanel7.Tag = "1007";
            // 
            // q7Panel
            // 
            this.q7Panel.Controls.Add(this.radioButton21);
            this.q7Panel.Controls.Add(this.radioButton23);
            this.q7Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.q7Panel.Location = new System.Drawing.Point(0, 60);
            this.q7Panel.Margin = new System.Windows.Forms.Padding(0);
            this.q7Panel.Name = "q7Panel";
            this.q7Panel.Size = new System.Drawing.Size(930, 80);
            this.q7Panel.TabIndex = 10;
            // 
            // radioButton21
            // 
            this.radioButton21.AutoSize = true;
            this.radioButton21.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton21.Location = new System.Drawing.Point(24, 0);
            this.radioButton21.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton21.Name = "radioButton21";
            this.radioButton21.Size = new System.Drawing.Size(78, 19);
            this.radioButton21.TabIndex = 3;
            this.radioButton21.Text = "是（3）";
            this.radioButton21.UseVisualStyleBackColor = true;
            // 
            // radioButton23
            // 
            this.radioButton23.AutoSize = true;
            this.radioButton23.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton23.Location = new System.Drawing.Point(23, 41);
            this.radioButton23.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton23.Name = "radioButton23";
            this.radioButton23.Size = new System.Drawing.Size(78, 19);
            this.radioButton23.TabIndex = 4;
            this.radioButton23.Text = "否（0）";
            this.radioButton23.UseVisualStyleBackColor = true;
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.daLabel22);
            this.panel18.Controls.Add(this.daLabel23);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel18.Location = new System.Drawing.Point(0, 0);
            this.panel18.Margin = new System.Windows.Forms.Padding(0);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(930, 60);
            this.panel18.TabIndex = 9;
            // 
            // daLabel22
            // 
            this.daLabel22.AutoSize = true;
            this.daLabel22.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel22.ForeColor = System.Drawing.Color.Red;
            this.daLabel22.Location = new System.Drawing.Point(473, 20);
            this.daLabel22.Name = "daLabel22";
            this.daLabel22.Size = new System.Drawing.Size(56, 16);
            this.daLabel22.TabIndex = 4;
            this.daLabel22.Text = "请选择";
            this.daLabel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.daLabel22.Visible = false;
            // 
            // daLabel23
            // 
            this.daLabel23.AutoSize = true;
            this.daLabel23.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel23.Location = new System.Drawing.Point(20, 20);
            this.daLabel23.Name = "daLabel23";
            this.daLabel23.Size = new System.Drawing.Size(456, 16);
            this.daLabel23.TabIndex = 0;
            this.daLabel23.Text = "7.您父母兄弟姐妹及子女是否有人患慢支炎、肺气肿或慢阻肺？";
            this.daLabel23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // questPanel6
            // 
            this.questPanel6.Controls.Add(this.q6Panel);
            this.questPanel6.Controls.Add(this.panel16);
            this.questPanel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.questPanel6.Location = new System.Drawing.Point(0, 1185);
            this.questPanel6.Margin = new System.Windows.Forms.Padding(0);
            this.questPanel6.Name = "questPanel6";
            this.questPanel6.Size = new System.Drawing.Size(930, 160);
            this.questPanel6.TabIndex = 17;
            this.questPanel6.Tag = "1006";
            // 
            // q6Panel
            // 
            this.q6Panel.Controls.Add(this.radioButton20);
            this.q6Panel.Controls.Add(this.radioButton22);
            this.q6Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.q6Panel.Location = new System.Drawing.Point(0, 100);
            this.q6Panel.Margin = new System.Windows.Forms.Padding(0);
            this.q6Panel.Name = "q6Panel";
            this.q6Panel.Size = new System.Drawing.Size(930, 60);
            this.q6Panel.TabIndex = 10;
            // 
            // radioButton20
            // 
            this.radioButton20.AutoSize = true;
            this.radioButton20.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton20.Location = new System.Drawing.Point(24, 41);
            this.radioButton20.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton20.Name = "radioButton20";
            this.radioButton20.Size = new System.Drawing.Size(78, 19);
            this.radioButton20.TabIndex = 12;
            this.radioButton20.Text = "否（0）";
            this.radioButton20.UseVisualStyleBackColor = true;
            // 
            // radioButton22
            // 
            this.radioButton22.AutoSize = true;
            this.radioButton22.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton22.Location = new System.Drawing.Point(23, 0);
            this.radioButton22.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton22.Name = "radioButton22";
            this.radioButton22.Size = new System.Drawing.Size(78, 19);
            this.radioButton22.TabIndex = 11;
            this.radioButton22.Text = "是（1）";
            this.radioButton22.UseVisualStyleBackColor = true;
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.daLabel18);
            this.panel16.Controls.Add(this.daLabel19);
            this.panel16.Controls.Add(this.daLabel20);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel16.Location = new System.Drawing.Point(0, 0);
            this.panel16.Margin = new System.Windows.Forms.Padding(0);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(930, 100);
            this.panel16.TabIndex = 9;
            // 
            // daLabel18
            // 
            this.daLabel18.AutoSize = true;
            this.daLabel18.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel18.ForeColor = System.Drawing.Color.Red;
            this.daLabel18.Location = new System.Drawing.Point(261, 20);
            this.daLabel18.Name = "daLabel18";
            this.daLabel18.Size = new System.Drawing.Size(56, 16);
            this.daLabel18.TabIndex = 3;
            this.daLabel18.Text = "请选择";
            this.daLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.daLabel18.Visible = false;
            // 
            // daLabel19
            // 
            this.daLabel19.AutoSize = true;
            this.daLabel19.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel19.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(136)))), ((int)(((byte)(136)))), ((int)(((byte)(141)))));
            this.daLabel19.Location = new System.Drawing.Point(20, 60);
            this.daLabel19.Name = "daLabel19";
            this.daLabel19.Size = new System.Drawing.Size(456, 16);
            this.daLabel19.TabIndex = 2;
            this.daLabel19.Text = "生物燃料指利用生物体制取的燃料，比如用玉米杆、玉米芯等。";
            this.daLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // daLabel20
            // 
            this.daLabel20.AutoSize = true;
            this.daLabel20.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel20.Location = new System.Drawing.Point(20, 20);
            this.daLabel20.Name = "daLabel20";
            this.daLabel20.Size = new System.Drawing.Size(248, 16);
            this.daLabel20.TabIndex = 0;
            this.daLabel20.Text = "6.您主要使用过生物燃料烹饪吗？";
            this.daLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // questPanel5
            // 
            this.questPanel5.Controls.Add(this.q5Panel);
            this.questPanel5.Controls.Add(this.panel14);
            this.questPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.questPanel5.Location = new System.Drawing.Point(0, 1025);
            this.questPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.questPanel5.Name = "questPanel5";
            this.questPanel5.Size = new System.Drawing.Size(930, 160);
            this.questPanel5.TabIndex = 16;
            this.questPanel5.Tag = "1005";
            // 
            // q5Panel
            // 
            this.q5Panel.Controls.Add(this.radioButton19);
            this.q5Panel.Controls.Add(this.radioButton11);
            this.q5Panel.Controls.Add(this.radioButton12);
            this.q5Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.q5Panel.Location = new System.Drawing.Point(0, 60);
            this.q5Panel.Margin = new System.Windows.Forms.Padding(0);
            this.q5Panel.Name = "q5Panel";
            this.q5Panel.Size = new System.Drawing.Size(930, 100);
            this.q5Panel.TabIndex = 10;
            // 
            // radioButton19
            // 
            this.radioButton19.AutoSize = true;
            this.radioButton19.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton19.Location = new System.Drawing.Point(24, 81);
            this.radioButton19.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton19.Name = "radioButton19";
            this.radioButton19.Size = new System.Drawing.Size(228, 19);
            this.radioButton19.TabIndex = 13;
            this.radioButton19.Text = "平地正常行走时感觉气促（6）";
            this.radioButton19.UseVisualStyleBackColor = true;
            // 
            // radioButton11
            // 
            this.radioButton11.AutoSize = true;
            this.radioButton11.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton11.Location = new System.Drawing.Point(24, 0);
            this.radioButton11.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton11.Name = "radioButton11";
            this.radioButton11.Size = new System.Drawing.Size(123, 19);
            this.radioButton11.TabIndex = 11;
            this.radioButton11.Text = "没有气促（0）";
            this.radioButton11.UseVisualStyleBackColor = true;
            // 
            // radioButton12
            // 
            this.radioButton12.AutoSize = true;
            this.radioButton12.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton12.Location = new System.Drawing.Point(24, 40);
            this.radioButton12.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton12.Name = "radioButton12";
            this.radioButton12.Size = new System.Drawing.Size(273, 19);
            this.radioButton12.TabIndex = 12;
            this.radioButton12.Text = "在平地急行或爬小坡时感觉气促（3）";
            this.radioButton12.UseVisualStyleBackColor = true;
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.daLabel17);
            this.panel14.Controls.Add(this.daLabel16);
            this.panel14.Controls.Add(this.daLabel15);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel14.Location = new System.Drawing.Point(0, 0);
            this.panel14.Margin = new System.Windows.Forms.Padding(0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(930, 60);
            this.panel14.TabIndex = 9;
            // 
            // daLabel17
            // 
            this.daLabel17.AutoSize = true;
            this.daLabel17.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel17.ForeColor = System.Drawing.Color.Red;
            this.daLabel17.Location = new System.Drawing.Point(614, 20);
            this.daLabel17.Name = "daLabel17";
            this.daLabel17.Size = new System.Drawing.Size(56, 16);
            this.daLabel17.TabIndex = 3;
            this.daLabel17.Text = "请选择";
            this.daLabel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.daLabel17.Visible = false;
            // 
            // daLabel16
            // 
            this.daLabel16.AutoSize = true;
            this.daLabel16.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(136)))), ((int)(((byte)(136)))), ((int)(((byte)(141)))));
            this.daLabel16.Location = new System.Drawing.Point(149, 20);
            this.daLabel16.Name = "daLabel16";
            this.daLabel16.Size = new System.Drawing.Size(472, 16);
            this.daLabel16.TabIndex = 2;
            this.daLabel16.Text = "提示：气促表现为呼吸短促（快），注意与痰多引起的喘息区分。";
            this.daLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // daLabel15
            // 
            this.daLabel15.AutoSize = true;
            this.daLabel15.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel15.Location = new System.Drawing.Point(20, 20);
            this.daLabel15.Name = "daLabel15";
            this.daLabel15.Size = new System.Drawing.Size(136, 16);
            this.daLabel15.TabIndex = 0;
            this.daLabel15.Text = "5.您是否有气促？";
            this.daLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // questPanel4
            // 
            this.questPanel4.Controls.Add(this.q4Panel);
            this.questPanel4.Controls.Add(this.panel12);
            this.questPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.questPanel4.Location = new System.Drawing.Point(0, 915);
            this.questPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.questPanel4.Name = "questPanel4";
            this.questPanel4.Size = new System.Drawing.Size(930, 110);
            this.questPanel4.TabIndex = 15;
            this.questPanel4.Tag = "1004";
            // 
            // q4Panel
            // 
            this.q4Panel.Controls.Add(this.radioButton9);
            this.q4Panel.Controls.Add(this.radioButton10);
            this.q4Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.q4Panel.Location = new System.Drawing.Point(0, 49);
            this.q4Panel.Margin = new System.Windows.Forms.Padding(0);
            this.q4Panel.Name = "q4Panel";
            this.q4Panel.Size = new System.Drawing.Size(930, 61);
            this.q4Panel.TabIndex = 10;
            // 
            // radioButton9
            // 
            this.radioButton9.AutoSize = true;
            this.radioButton9.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton9.Location = new System.Drawing.Point(24, 0);
            this.radioButton9.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.Size = new System.Drawing.Size(78, 19);
            this.radioButton9.TabIndex = 3;
            this.radioButton9.Text = "是（5）";
            this.radioButton9.UseVisualStyleBackColor = true;
            // 
            // radioButton10
            // 
            this.radioButton10.AutoSize = true;
            this.radioButton10.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButton10.Location = new System.Drawing.Point(24, 40);
            this.radioButton10.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton10.Name = "radioButton10";
            this.radioButton10.Size = new System.Drawing.Size(78, 19);
            this.radioButton10.TabIndex = 4;
            this.radioButton10.Text = "否（0）";
            this.radioButton10.UseVisualStyleBackColor = true;
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.daLabel21);
            this.panel12.Controls.Add(this.q4AnwserLabel);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel12.Location = new System.Drawing.Point(0, 0);
            this.panel12.Margin = new System.Windows.Forms.Padding(0);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(930, 49);
            this.panel12.TabIndex = 9;
            // 
            // daLabel21
            // 
            this.daLabel21.AutoSize = true;
            this.daLabel21.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel21.ForeColor = System.Drawing.Color.Red;
            this.daLabel21.Location = new System.Drawing.Point(220, 10);
            this.daLabel21.Name = "daLabel21";
            this.daLabel21.Size = new System.Drawing.Size(56, 16);
            this.daLabel21.TabIndex = 4;
            this.daLabel21.Text = "请选择";
            this.daLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.daLabel21.Visible = false;
            // 
            // q4AnwserLabel
            // 
            this.q4AnwserLabel.AutoSize = true;
            this.q4AnwserLabel.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.q4AnwserLabel.Location = new System.Drawing.Point(20, 10);
            this.q4AnwserLabel.Name = "q4AnwserLabel";
            this.q4AnwserLabel.Size = new System.Drawing.Size(216, 16);
            this.q4AnwserLabel.TabIndex = 0;
            this.q4AnwserLabel.Text = "4.没感冒时您是否常有咳嗽？";
            this.q4AnwserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // questPanel3
            // 
            this.questPanel3.Controls.Add(this.BMILabel);
            this.questPanel3.Controls.Add(this.alertQuest3Label);
            this.questPanel3.Controls.Add(this.weidthTextBox);
            this.questPanel3.Controls.Add(this.daLabel12);
            this.questPanel3.Controls.Add(this.heightTextBox);
            this.questPanel3.Controls.Add(this.daLabel13);
            this.questPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.questPanel3.Location = new System.Drawing.Point(0, 840);
            this.questPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.questPanel3.Name = "questPanel3";
            this.questPanel3.Size = new System.Drawing.Size(930, 75);
            this.questPanel3.TabIndex = 14;
            this.questPanel3.Tag = "";
            // 
            // BMILabel
            // 
            this.BMILabel.AutoSize = true;
            this.BMILabel.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.BMILabel.Location = new System.Drawing.Point(21, 53);
            this.BMILabel.Name = "BMILabel";
            this.BMILabel.Size = new System.Drawing.Size(392, 16);
            this.BMILabel.TabIndex = 7;
            this.BMILabel.Text = "您的体重指数（kg/m²）=体重（公斤）/身高²（m²）：";
            this.BMILabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BMILabel.Visible = false;
            // 
            // alertQuest3Label
            // 
            this.alertQuest3Label.AutoSize = true;
            this.alertQuest3Label.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.alertQuest3Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuest3Label.Location = new System.Drawing.Point(575, 23);
            this.alertQuest3Label.Name = "alertQuest3Label";
            this.alertQuest3Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuest3Label.TabIndex = 6;
            this.alertQuest3Label.Text = "请填写";
            this.alertQuest3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuest3Label.Visible = false;
            // 
            // weidthTextBox
            // 
            this.weidthTextBox.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.weidthTextBox.Location = new System.Drawing.Point(458, 20);
            this.weidthTextBox.MaxLength = 3;
            this.weidthTextBox.Multiline = true;
            this.weidthTextBox.Name = "weidthTextBox";
            this.weidthTextBox.Placeholder = null;
            this.weidthTextBox.SecureTextEntry = false;
            this.weidthTextBox.Size = new System.Drawing.Size(100, 21);
            this.weidthTextBox.TabIndex = 5;
            this.weidthTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SecondhandSmokingTextBox_KeyPress);
            // 
            // daLabel12
            // 
            this.daLabel12.AutoSize = true;
            this.daLabel12.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel12.Location = new System.Drawing.Point(332, 23);
            this.daLabel12.Name = "daLabel12";
            this.daLabel12.Size = new System.Drawing.Size(120, 16);
            this.daLabel12.TabIndex = 4;
            this.daLabel12.Text = "您的体重（kg）";
            this.daLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // heightTextBox
            // 
            this.heightTextBox.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.heightTextBox.Location = new System.Drawing.Point(162, 17);
            this.heightTextBox.MaxLength = 3;
            this.heightTextBox.Multiline = true;
            this.heightTextBox.Name = "heightTextBox";
            this.heightTextBox.Placeholder = null;
            this.heightTextBox.SecureTextEntry = false;
            this.heightTextBox.Size = new System.Drawing.Size(100, 21);
            this.heightTextBox.TabIndex = 3;
            this.heightTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SecondhandSmokingTextBox_KeyPress);
            // 
            // daLabel13
            // 
            this.daLabel13.AutoSize = true;
            this.daLabel13.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.daLabel13.Location = new System.Drawing.Point(20, 20);
            this.daLabel13.Name = "daLabel13";
            this.daLabel13.Size = new System.Drawing.Size(136, 16);
            this.daLabel13.TabIndex = 0;
            this.daLabel13.Text = "3.您的身高（cm）";
            this.daLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // alertQuest2_1Label
            // 
            this.alertQuest2_1Label.AutoSize = true;
            this.alertQuest2_1Label.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.alertQuest2_1Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuest2_1Label.Location = new System.Drawing.Point(858, 20);
            this.alertQuest2_1Label.Name = "alertQuest2_1Label";
            this.alertQuest2_1Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuest2_1Label.TabIndex = 5;
            this.alertQuest2_1Label.Text = "请选择";
            this.alertQuest2_1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuest2_1Label.Visible = false;
            // 
            // saveButton
            // 
            this.saveButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.saveButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saveButton.FlatAppearance.BorderSize = 0;
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveButton.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.saveButton.ForeColor = System.Drawing.Color.White;
            this.saveButton.Location = new System.Drawing.Point(413, 11);
            this.saveButton.Margin = new System.Windows.Forms.Padding(0);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(120, 29);
            this.saveButton.TabIndex = 2;
            this.saveButton.Text = global::DetectionSystem.ResourceCulture.GetString("qcDataListFormSureTitle");
            this.saveButton.UseVisualStyleBackColor = false;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // alertQuest2_2Label
            // 
            this.alertQuest2_2Label.AutoSize = true;
            this.alertQuest2_2Label.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.alertQuest2_2Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuest2_2Label.Location = new System.Drawing.Point(501, 21);
            this.alertQuest2_2Label.Name = "alertQuest2_2Label";
            this.alertQuest2_2Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuest2_2Label.TabIndex = 6;
            this.alertQuest2_2Label.Text = "请填写";
            this.alertQuest2_2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuest2_2Label.Visible = false;
            // 
            // alertQuest2_3Label
            // 
            this.alertQuest2_3Label.AutoSize = true;
            this.alertQuest2_3Label.Font = global::DetectionSystem.ResourceCulture.GetFont(12F);
            this.alertQuest2_3Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuest2_3Label.Location = new System.Drawing.Point(501, 5);
            this.alertQuest2_3Label.Name = "alertQuest2_3Label";
            this.alertQuest2_3Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuest2_3Label.TabIndex = 6;
            this.alertQuest2_3Label.Text = "请填写";
            this.alertQuest2_3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuest2_3Label.Visible = false;
            // 
            // AlertCOPDSQQuestionnaireForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(947, 1045);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.tableLayoutPanel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlertCOPDSQQuestionnaireForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AlertCOPDSQQuestionnaireForm";
            this.Load += new System.EventHandler(this.AlertCOPDSQQuestionnaireForm_Load);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.questPanel1.ResumeLayout(false);
            this.q1Panel.ResumeLayout(false);
            this.q1Panel.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.questPanel2.ResumeLayout(false);
            this.q2Panel.ResumeLayout(false);
            this.q2Panel.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.questPanel2_1.ResumeLayout(false);
            this.q2_1Panel.ResumeLayout(false);
            this.q2_1Panel.PerformLayout();
            this.questPanel2_2.ResumeLayout(false);
            this.questPanel2_2.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.questPanel2_3.ResumeLayout(false);
            this.questPanel2_3.PerformLayout();
            this.contentPanel.ResumeLayout(false);
            this.questPanel7.ResumeLayout(false);
            this.q7Panel.ResumeLayout(false);
            this.q7Panel.PerformLayout();
            this.panel18.ResumeLayout(false);
            this.panel18.PerformLayout();
            this.questPanel6.ResumeLayout(false);
            this.q6Panel.ResumeLayout(false);
            this.q6Panel.PerformLayout();
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            this.questPanel5.ResumeLayout(false);
            this.q5Panel.ResumeLayout(false);
            this.q5Panel.PerformLayout();
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.questPanel4.ResumeLayout(false);
            this.q4Panel.ResumeLayout(false);
            this.q4Panel.PerformLayout();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            this.questPanel3.ResumeLayout(false);
            this.questPanel3.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Panel panel1;
        private DetectionSystem.Control.DALabel daLabel1;
        private System.Windows.Forms.Panel questPanel1;
        private System.Windows.Forms.Panel panel3;
        private DetectionSystem.Control.DALabel q1AnwserLabel;
        private System.Windows.Forms.Panel questPanel2;
        private System.Windows.Forms.Panel panel5;
        private DetectionSystem.Control.DALabel q2AnwserLabel;
        private System.Windows.Forms.Panel questPanel2_1;
        private System.Windows.Forms.Panel panel7;
        private DetectionSystem.Control.DALabel q2_1AnwserLabel;
        private DetectionSystem.Control.DALabel daLabel7;
        private System.Windows.Forms.Panel contentPanel;
        private System.Windows.Forms.Panel questPanel2_2;
        private DetectionSystem.Control.DALabel q2_2AnwserLabel;
        private System.Windows.Forms.Panel questPanel2_3;
        private DetectionSystem.Control.DALabel q2_3AnwserLabel;
        private DetectionSystem.Control.DATextBox SecondhandSmokingTextBox;
        private DetectionSystem.Control.DALabel daLabel9;
        private DetectionSystem.Control.DALabel daLabel11;
        private DetectionSystem.Control.DATextBox SecondhandSmokingHistoryTextBox;
        private System.Windows.Forms.Panel questPanel3;
        private DetectionSystem.Control.DATextBox heightTextBox;
        private DetectionSystem.Control.DALabel daLabel13;
        private DetectionSystem.Control.DATextBox weidthTextBox;
        private DetectionSystem.Control.DALabel daLabel12;
        private System.Windows.Forms.Panel questPanel4;
        private System.Windows.Forms.Panel panel12;
        private DetectionSystem.Control.DALabel q4AnwserLabel;
        private System.Windows.Forms.Panel questPanel5;
        private System.Windows.Forms.Panel panel14;
        private DetectionSystem.Control.DALabel daLabel15;
        private DetectionSystem.Control.DALabel daLabel16;
        private DetectionSystem.Control.DALabel daLabel17;
        private System.Windows.Forms.Panel questPanel6;
        private System.Windows.Forms.Panel panel16;
        private DetectionSystem.Control.DALabel daLabel18;
        private DetectionSystem.Control.DALabel daLabel19;
        private DetectionSystem.Control.DALabel daLabel20;
        private System.Windows.Forms.Panel questPanel7;
        private System.Windows.Forms.Panel panel18;
        private DetectionSystem.Control.DALabel daLabel22;
        private DetectionSystem.Control.DALabel daLabel23;
        private DetectionSystem.Control.DALabel daLabel21;
        private DetectionSystem.Control.DALabel daLabel24;
        private DetectionSystem.Control.DALabel alertQuest2Label;
        private DetectionSystem.Control.DALabel alertQuest3Label;
        private DetectionSystem.Views.Control.LinePanel linePanel1;
        private System.Windows.Forms.Panel q1Panel;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.Panel q2Panel;
        private System.Windows.Forms.RadioButton rbQ2_1;
        private System.Windows.Forms.RadioButton rbQ2_2;
        private System.Windows.Forms.RadioButton rbQ2_3;
        private System.Windows.Forms.RadioButton rbQ2_4;
        private System.Windows.Forms.Panel q2_1Panel;
        private System.Windows.Forms.RadioButton rbQ2_1_1;
        private System.Windows.Forms.RadioButton rbQ2_1_2;
        private System.Windows.Forms.RadioButton rbQ2_1_3;
        private System.Windows.Forms.RadioButton rbQ2_1_6;
        private System.Windows.Forms.RadioButton rbQ2_1_4;
        private System.Windows.Forms.RadioButton rbQ2_1_5;
        private System.Windows.Forms.Panel q4Panel;
        private System.Windows.Forms.RadioButton radioButton9;
        private System.Windows.Forms.RadioButton radioButton10;
        private System.Windows.Forms.Panel q5Panel;
        private System.Windows.Forms.RadioButton radioButton19;
        private System.Windows.Forms.RadioButton radioButton11;
        private System.Windows.Forms.RadioButton radioButton12;
        private System.Windows.Forms.Panel q6Panel;
        private System.Windows.Forms.RadioButton radioButton20;
        private System.Windows.Forms.RadioButton radioButton22;
        private System.Windows.Forms.Panel q7Panel;
        private System.Windows.Forms.RadioButton radioButton21;
        private System.Windows.Forms.RadioButton radioButton23;
        private DetectionSystem.Control.DALabel BMILabel;
        private DetectionSystem.Control.DALabel alertQuest2_1Label;
        private OtherSystem.DAButton saveButton;
        private DetectionSystem.Control.DALabel alertQuest2_2Label;
        private DetectionSystem.Control.DALabel alertQuest2_3Label;
    }
}
