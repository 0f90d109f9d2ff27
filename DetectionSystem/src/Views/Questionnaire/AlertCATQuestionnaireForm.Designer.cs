namespace DetectionSystem.Views.Questionnaire
{
    partial class AlertCATQuestionnaireForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertCATQuestionnaireForm));
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel24 = new System.Windows.Forms.Panel();
            this.tplQuest8 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButton43 = new System.Windows.Forms.RadioButton();
            this.radioButton44 = new System.Windows.Forms.RadioButton();
            this.radioButton45 = new System.Windows.Forms.RadioButton();
            this.radioButton46 = new System.Windows.Forms.RadioButton();
            this.radioButton47 = new System.Windows.Forms.RadioButton();
            this.radioButton48 = new System.Windows.Forms.RadioButton();
            this.panel25 = new System.Windows.Forms.Panel();
            this.daLabel26 = new DetectionSystem.Control.DALabel();
            this.panel26 = new System.Windows.Forms.Panel();
            this.alertQuestion8Label = new DetectionSystem.Control.DALabel();
            this.daLabel28 = new DetectionSystem.Control.DALabel();
            this.panel21 = new System.Windows.Forms.Panel();
            this.tplQuest7 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButton37 = new System.Windows.Forms.RadioButton();
            this.radioButton38 = new System.Windows.Forms.RadioButton();
            this.radioButton39 = new System.Windows.Forms.RadioButton();
            this.radioButton40 = new System.Windows.Forms.RadioButton();
            this.radioButton41 = new System.Windows.Forms.RadioButton();
            this.radioButton42 = new System.Windows.Forms.RadioButton();
            this.panel22 = new System.Windows.Forms.Panel();
            this.daLabel22 = new DetectionSystem.Control.DALabel();
            this.panel23 = new System.Windows.Forms.Panel();
            this.alertQuestion7Label = new DetectionSystem.Control.DALabel();
            this.daLabel25 = new DetectionSystem.Control.DALabel();
            this.panel18 = new System.Windows.Forms.Panel();
            this.tplQuest6 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButton31 = new System.Windows.Forms.RadioButton();
            this.radioButton32 = new System.Windows.Forms.RadioButton();
            this.radioButton33 = new System.Windows.Forms.RadioButton();
            this.radioButton34 = new System.Windows.Forms.RadioButton();
            this.radioButton35 = new System.Windows.Forms.RadioButton();
            this.radioButton36 = new System.Windows.Forms.RadioButton();
            this.panel19 = new System.Windows.Forms.Panel();
            this.daLabel19 = new DetectionSystem.Control.DALabel();
            this.panel20 = new System.Windows.Forms.Panel();
            this.alertQuestion6Label = new DetectionSystem.Control.DALabel();
            this.daLabel21 = new DetectionSystem.Control.DALabel();
            this.panel15 = new System.Windows.Forms.Panel();
            this.tplQuest5 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButton25 = new System.Windows.Forms.RadioButton();
            this.radioButton26 = new System.Windows.Forms.RadioButton();
            this.radioButton27 = new System.Windows.Forms.RadioButton();
            this.radioButton28 = new System.Windows.Forms.RadioButton();
            this.radioButton29 = new System.Windows.Forms.RadioButton();
            this.radioButton30 = new System.Windows.Forms.RadioButton();
            this.panel16 = new System.Windows.Forms.Panel();
            this.daLabel16 = new DetectionSystem.Control.DALabel();
            this.panel17 = new System.Windows.Forms.Panel();
            this.alertQuestion5Label = new DetectionSystem.Control.DALabel();
            this.daLabel18 = new DetectionSystem.Control.DALabel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.tplQuest4 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButton19 = new System.Windows.Forms.RadioButton();
            this.radioButton20 = new System.Windows.Forms.RadioButton();
            this.radioButton21 = new System.Windows.Forms.RadioButton();
            this.radioButton22 = new System.Windows.Forms.RadioButton();
            this.radioButton23 = new System.Windows.Forms.RadioButton();
            this.radioButton24 = new System.Windows.Forms.RadioButton();
            this.panel13 = new System.Windows.Forms.Panel();
            this.daLabel13 = new DetectionSystem.Control.DALabel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.alertQuestion4Label = new DetectionSystem.Control.DALabel();
            this.daLabel15 = new DetectionSystem.Control.DALabel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.tplQuest3 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButton13 = new System.Windows.Forms.RadioButton();
            this.radioButton14 = new System.Windows.Forms.RadioButton();
            this.radioButton15 = new System.Windows.Forms.RadioButton();
            this.radioButton16 = new System.Windows.Forms.RadioButton();
            this.radioButton17 = new System.Windows.Forms.RadioButton();
            this.radioButton18 = new System.Windows.Forms.RadioButton();
            this.panel10 = new System.Windows.Forms.Panel();
            this.daLabel10 = new DetectionSystem.Control.DALabel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.alertQuestion3Label = new DetectionSystem.Control.DALabel();
            this.daLabel12 = new DetectionSystem.Control.DALabel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.tplQuest2 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.radioButton10 = new System.Windows.Forms.RadioButton();
            this.radioButton11 = new System.Windows.Forms.RadioButton();
            this.radioButton12 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.panel7 = new System.Windows.Forms.Panel();
            this.daLabel7 = new DetectionSystem.Control.DALabel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.alertQuestion2Label = new DetectionSystem.Control.DALabel();
            this.daLabel9 = new DetectionSystem.Control.DALabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tplQuest1 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.daLabel6 = new DetectionSystem.Control.DALabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.alertQuestion1Label = new DetectionSystem.Control.DALabel();
            this.daLabel3 = new DetectionSystem.Control.DALabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.daLabel2 = new DetectionSystem.Control.DALabel();
            this.daLabel1 = new DetectionSystem.Control.DALabel();
            this.tplBottom = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.alertDetailLabel = new DetectionSystem.Control.DALabel();
            this.saveButton = new OtherSystem.DAButton();
            this.daLabel5 = new DetectionSystem.Control.DALabel();
            this.linePanel1 = new DetectionSystem.Views.Control.LinePanel();
            this.panel2.SuspendLayout();
            this.panel24.SuspendLayout();
            this.tplQuest8.SuspendLayout();
            this.panel25.SuspendLayout();
            this.panel26.SuspendLayout();
            this.panel21.SuspendLayout();
            this.tplQuest7.SuspendLayout();
            this.panel22.SuspendLayout();
            this.panel23.SuspendLayout();
            this.panel18.SuspendLayout();
            this.tplQuest6.SuspendLayout();
            this.panel19.SuspendLayout();
            this.panel20.SuspendLayout();
            this.panel15.SuspendLayout();
            this.tplQuest5.SuspendLayout();
            this.panel16.SuspendLayout();
            this.panel17.SuspendLayout();
            this.panel12.SuspendLayout();
            this.tplQuest4.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel14.SuspendLayout();
            this.panel9.SuspendLayout();
            this.tplQuest3.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel6.SuspendLayout();
            this.tplQuest2.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tplQuest1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tplBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.panel24);
            this.panel2.Controls.Add(this.panel21);
            this.panel2.Controls.Add(this.panel18);
            this.panel2.Controls.Add(this.panel15);
            this.panel2.Controls.Add(this.panel12);
            this.panel2.Controls.Add(this.panel9);
            this.panel2.Controls.Add(this.panel6);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(824, 995);
            this.panel2.TabIndex = 4;
            // 
            // panel24
            // 
            this.panel24.Controls.Add(this.tplQuest8);
            this.panel24.Controls.Add(this.panel25);
            this.panel24.Controls.Add(this.panel26);
            this.panel24.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel24.Location = new System.Drawing.Point(0, 969);
            this.panel24.Margin = new System.Windows.Forms.Padding(0);
            this.panel24.Name = "panel24";
            this.panel24.Size = new System.Drawing.Size(807, 100);
            this.panel24.TabIndex = 12;
            // 
            // tplQuest8
            // 
            this.tplQuest8.ColumnCount = 11;
            this.tplQuest8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tplQuest8.Controls.Add(this.radioButton43, 0, 1);
            this.tplQuest8.Controls.Add(this.radioButton44, 2, 1);
            this.tplQuest8.Controls.Add(this.radioButton45, 8, 1);
            this.tplQuest8.Controls.Add(this.radioButton46, 4, 1);
            this.tplQuest8.Controls.Add(this.radioButton47, 6, 1);
            this.tplQuest8.Controls.Add(this.radioButton48, 10, 1);
            this.tplQuest8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplQuest8.Location = new System.Drawing.Point(200, 0);
            this.tplQuest8.Margin = new System.Windows.Forms.Padding(0);
            this.tplQuest8.Name = "tplQuest8";
            this.tplQuest8.RowCount = 3;
            this.tplQuest8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplQuest8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest8.Size = new System.Drawing.Size(407, 100);
            this.tplQuest8.TabIndex = 8;
            this.tplQuest8.TabStop = true;
            // 
            // radioButton43
            // 
            this.radioButton43.AutoSize = true;
            this.radioButton43.Font = ResourceCulture.GetFont(12F);
            this.radioButton43.Location = new System.Drawing.Point(0, 40);
            this.radioButton43.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton43.Name = "radioButton43";
            this.radioButton43.Size = new System.Drawing.Size(34, 20);
            this.radioButton43.TabIndex = 2;
            this.radioButton43.TabStop = true;
            this.radioButton43.Text = "0";
            this.radioButton43.UseVisualStyleBackColor = true;
            // 
            // radioButton44
            // 
            this.radioButton44.AutoSize = true;
            this.radioButton44.Font = ResourceCulture.GetFont(12F);
            this.radioButton44.Location = new System.Drawing.Point(72, 40);
            this.radioButton44.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton44.Name = "radioButton44";
            this.radioButton44.Size = new System.Drawing.Size(34, 20);
            this.radioButton44.TabIndex = 4;
            this.radioButton44.TabStop = true;
            this.radioButton44.Text = "1";
            this.radioButton44.UseVisualStyleBackColor = true;
            // 
            // radioButton45
            // 
            this.radioButton45.AutoSize = true;
            this.radioButton45.Font = ResourceCulture.GetFont(12F);
            this.radioButton45.Location = new System.Drawing.Point(288, 40);
            this.radioButton45.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton45.Name = "radioButton45";
            this.radioButton45.Size = new System.Drawing.Size(34, 20);
            this.radioButton45.TabIndex = 6;
            this.radioButton45.TabStop = true;
            this.radioButton45.Text = "4";
            this.radioButton45.UseVisualStyleBackColor = true;
            // 
            // radioButton46
            // 
            this.radioButton46.AutoSize = true;
            this.radioButton46.Font = ResourceCulture.GetFont(12F);
            this.radioButton46.Location = new System.Drawing.Point(144, 40);
            this.radioButton46.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton46.Name = "radioButton46";
            this.radioButton46.Size = new System.Drawing.Size(34, 20);
            this.radioButton46.TabIndex = 3;
            this.radioButton46.TabStop = true;
            this.radioButton46.Text = "2";
            this.radioButton46.UseVisualStyleBackColor = true;
            // 
            // radioButton47
            // 
            this.radioButton47.AutoSize = true;
            this.radioButton47.Font = ResourceCulture.GetFont(12F);
            this.radioButton47.Location = new System.Drawing.Point(216, 40);
            this.radioButton47.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton47.Name = "radioButton47";
            this.radioButton47.Size = new System.Drawing.Size(34, 20);
            this.radioButton47.TabIndex = 5;
            this.radioButton47.TabStop = true;
            this.radioButton47.Text = "3";
            this.radioButton47.UseVisualStyleBackColor = true;
            // 
            // radioButton48
            // 
            this.radioButton48.AutoSize = true;
            this.radioButton48.Font = ResourceCulture.GetFont(12F);
            this.radioButton48.Location = new System.Drawing.Point(360, 40);
            this.radioButton48.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton48.Name = "radioButton48";
            this.radioButton48.Size = new System.Drawing.Size(34, 20);
            this.radioButton48.TabIndex = 7;
            this.radioButton48.TabStop = true;
            this.radioButton48.Text = "5";
            this.radioButton48.UseVisualStyleBackColor = true;
            // 
            // panel25
            // 
            this.panel25.Controls.Add(this.daLabel26);
            this.panel25.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel25.Location = new System.Drawing.Point(607, 0);
            this.panel25.Margin = new System.Windows.Forms.Padding(0);
            this.panel25.Name = "panel25";
            this.panel25.Size = new System.Drawing.Size(200, 100);
            this.panel25.TabIndex = 7;
            // 
            // daLabel26
            // 
            this.daLabel26.AutoSize = true;
            this.daLabel26.Font = ResourceCulture.GetFont(12F);
            this.daLabel26.Location = new System.Drawing.Point(38, 40);
            this.daLabel26.Name = "daLabel26";
            this.daLabel26.Size = new System.Drawing.Size(136, 16);
            this.daLabel26.TabIndex = 1;
            this.daLabel26.Text = "我一点精力都没有";
            this.daLabel26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel26
            // 
            this.panel26.Controls.Add(this.alertQuestion8Label);
            this.panel26.Controls.Add(this.daLabel28);
            this.panel26.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel26.Location = new System.Drawing.Point(0, 0);
            this.panel26.Margin = new System.Windows.Forms.Padding(0);
            this.panel26.Name = "panel26";
            this.panel26.Size = new System.Drawing.Size(200, 100);
            this.panel26.TabIndex = 6;
            // 
            // alertQuestion8Label
            // 
            this.alertQuestion8Label.AutoSize = true;
            this.alertQuestion8Label.Font = ResourceCulture.GetFont(12F);
            this.alertQuestion8Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuestion8Label.Location = new System.Drawing.Point(21, 69);
            this.alertQuestion8Label.Name = "alertQuestion8Label";
            this.alertQuestion8Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuestion8Label.TabIndex = 5;
            this.alertQuestion8Label.Text = "请选择";
            this.alertQuestion8Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuestion8Label.Visible = false;
            // 
            // daLabel28
            // 
            this.daLabel28.AutoSize = true;
            this.daLabel28.Font = ResourceCulture.GetFont(12F);
            this.daLabel28.Location = new System.Drawing.Point(21, 40);
            this.daLabel28.Name = "daLabel28";
            this.daLabel28.Size = new System.Drawing.Size(104, 16);
            this.daLabel28.TabIndex = 0;
            this.daLabel28.Text = "8.我精力旺盛";
            this.daLabel28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel21
            // 
            this.panel21.Controls.Add(this.tplQuest7);
            this.panel21.Controls.Add(this.panel22);
            this.panel21.Controls.Add(this.panel23);
            this.panel21.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel21.Location = new System.Drawing.Point(0, 869);
            this.panel21.Margin = new System.Windows.Forms.Padding(0);
            this.panel21.Name = "panel21";
            this.panel21.Size = new System.Drawing.Size(807, 100);
            this.panel21.TabIndex = 11;
            // 
            // tplQuest7
            // 
            this.tplQuest7.ColumnCount = 11;
            this.tplQuest7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tplQuest7.Controls.Add(this.radioButton37, 0, 1);
            this.tplQuest7.Controls.Add(this.radioButton38, 2, 1);
            this.tplQuest7.Controls.Add(this.radioButton39, 8, 1);
            this.tplQuest7.Controls.Add(this.radioButton40, 4, 1);
            this.tplQuest7.Controls.Add(this.radioButton41, 6, 1);
            this.tplQuest7.Controls.Add(this.radioButton42, 10, 1);
            this.tplQuest7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplQuest7.Location = new System.Drawing.Point(200, 0);
            this.tplQuest7.Margin = new System.Windows.Forms.Padding(0);
            this.tplQuest7.Name = "tplQuest7";
            this.tplQuest7.RowCount = 3;
            this.tplQuest7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplQuest7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest7.Size = new System.Drawing.Size(407, 100);
            this.tplQuest7.TabIndex = 8;
            // 
            // radioButton37
            // 
            this.radioButton37.AutoSize = true;
            this.radioButton37.Font = ResourceCulture.GetFont(12F);
            this.radioButton37.Location = new System.Drawing.Point(0, 40);
            this.radioButton37.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton37.Name = "radioButton37";
            this.radioButton37.Size = new System.Drawing.Size(34, 20);
            this.radioButton37.TabIndex = 2;
            this.radioButton37.TabStop = true;
            this.radioButton37.Text = "0";
            this.radioButton37.UseVisualStyleBackColor = true;
            // 
            // radioButton38
            // 
            this.radioButton38.AutoSize = true;
            this.radioButton38.Font = ResourceCulture.GetFont(12F);
            this.radioButton38.Location = new System.Drawing.Point(72, 40);
            this.radioButton38.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton38.Name = "radioButton38";
            this.radioButton38.Size = new System.Drawing.Size(34, 20);
            this.radioButton38.TabIndex = 4;
            this.radioButton38.TabStop = true;
            this.radioButton38.Text = "1";
            this.radioButton38.UseVisualStyleBackColor = true;
            // 
            // radioButton39
            // 
            this.radioButton39.AutoSize = true;
            this.radioButton39.Font = ResourceCulture.GetFont(12F);
            this.radioButton39.Location = new System.Drawing.Point(288, 40);
            this.radioButton39.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton39.Name = "radioButton39";
            this.radioButton39.Size = new System.Drawing.Size(34, 20);
            this.radioButton39.TabIndex = 6;
            this.radioButton39.TabStop = true;
            this.radioButton39.Text = "4";
            this.radioButton39.UseVisualStyleBackColor = true;
            // 
            // radioButton40
            // 
            this.radioButton40.AutoSize = true;
            this.radioButton40.Font = ResourceCulture.GetFont(12F);
            this.radioButton40.Location = new System.Drawing.Point(144, 40);
            this.radioButton40.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton40.Name = "radioButton40";
            this.radioButton40.Size = new System.Drawing.Size(34, 20);
            this.radioButton40.TabIndex = 3;
            this.radioButton40.TabStop = true;
            this.radioButton40.Text = "2";
            this.radioButton40.UseVisualStyleBackColor = true;
            // 
            // radioButton41
            // 
            this.radioButton41.AutoSize = true;
            this.radioButton41.Font = ResourceCulture.GetFont(12F);
            this.radioButton41.Location = new System.Drawing.Point(216, 40);
            this.radioButton41.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton41.Name = "radioButton41";
            this.radioButton41.Size = new System.Drawing.Size(34, 20);
            this.radioButton41.TabIndex = 5;
            this.radioButton41.TabStop = true;
            this.radioButton41.Text = "3";
            this.radioButton41.UseVisualStyleBackColor = true;
            // 
            // radioButton42
            // 
            this.radioButton42.AutoSize = true;
            this.radioButton42.Font = ResourceCulture.GetFont(12F);
            this.radioButton42.Location = new System.Drawing.Point(360, 40);
            this.radioButton42.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton42.Name = "radioButton42";
            this.radioButton42.Size = new System.Drawing.Size(34, 20);
            this.radioButton42.TabIndex = 7;
            this.radioButton42.TabStop = true;
            this.radioButton42.Text = "5";
            this.radioButton42.UseVisualStyleBackColor = true;
            // 
            // panel22
            // 
            this.panel22.Controls.Add(this.daLabel22);
            this.panel22.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel22.Location = new System.Drawing.Point(607, 0);
            this.panel22.Margin = new System.Windows.Forms.Padding(0);
            this.panel22.Name = "panel22";
            this.panel22.Size = new System.Drawing.Size(200, 100);
            this.panel22.TabIndex = 7;
            // 
            // daLabel22
            // 
            this.daLabel22.AutoSize = true;
            this.daLabel22.Font = ResourceCulture.GetFont(12F);
            this.daLabel22.Location = new System.Drawing.Point(38, 40);
            this.daLabel22.Name = "daLabel22";
            this.daLabel22.Size = new System.Drawing.Size(152, 32);
            this.daLabel22.TabIndex = 1;
            this.daLabel22.Text = "由于我有肺病，我睡\r\n眠相当差";
            this.daLabel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel23
            // 
            this.panel23.Controls.Add(this.alertQuestion7Label);
            this.panel23.Controls.Add(this.daLabel25);
            this.panel23.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel23.Location = new System.Drawing.Point(0, 0);
            this.panel23.Margin = new System.Windows.Forms.Padding(0);
            this.panel23.Name = "panel23";
            this.panel23.Size = new System.Drawing.Size(200, 100);
            this.panel23.TabIndex = 6;
            // 
            // alertQuestion7Label
            // 
            this.alertQuestion7Label.AutoSize = true;
            this.alertQuestion7Label.Font = ResourceCulture.GetFont(12F);
            this.alertQuestion7Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuestion7Label.Location = new System.Drawing.Point(21, 69);
            this.alertQuestion7Label.Name = "alertQuestion7Label";
            this.alertQuestion7Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuestion7Label.TabIndex = 5;
            this.alertQuestion7Label.Text = "请选择";
            this.alertQuestion7Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuestion7Label.Visible = false;
            // 
            // daLabel25
            // 
            this.daLabel25.AutoSize = true;
            this.daLabel25.Font = ResourceCulture.GetFont(12F);
            this.daLabel25.Location = new System.Drawing.Point(21, 40);
            this.daLabel25.Name = "daLabel25";
            this.daLabel25.Size = new System.Drawing.Size(120, 16);
            this.daLabel25.TabIndex = 0;
            this.daLabel25.Text = "7.我睡眠非常好";
            this.daLabel25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.tplQuest6);
            this.panel18.Controls.Add(this.panel19);
            this.panel18.Controls.Add(this.panel20);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel18.Location = new System.Drawing.Point(0, 760);
            this.panel18.Margin = new System.Windows.Forms.Padding(0);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(807, 109);
            this.panel18.TabIndex = 10;
            // 
            // tplQuest6
            // 
            this.tplQuest6.ColumnCount = 11;
            this.tplQuest6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tplQuest6.Controls.Add(this.radioButton31, 0, 1);
            this.tplQuest6.Controls.Add(this.radioButton32, 2, 1);
            this.tplQuest6.Controls.Add(this.radioButton33, 8, 1);
            this.tplQuest6.Controls.Add(this.radioButton34, 4, 1);
            this.tplQuest6.Controls.Add(this.radioButton35, 6, 1);
            this.tplQuest6.Controls.Add(this.radioButton36, 10, 1);
            this.tplQuest6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplQuest6.Location = new System.Drawing.Point(200, 0);
            this.tplQuest6.Margin = new System.Windows.Forms.Padding(0);
            this.tplQuest6.Name = "tplQuest6";
            this.tplQuest6.RowCount = 3;
            this.tplQuest6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplQuest6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest6.Size = new System.Drawing.Size(407, 109);
            this.tplQuest6.TabIndex = 8;
            // 
            // radioButton31
            // 
            this.radioButton31.AutoSize = true;
            this.radioButton31.Font = ResourceCulture.GetFont(12F);
            this.radioButton31.Location = new System.Drawing.Point(0, 44);
            this.radioButton31.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton31.Name = "radioButton31";
            this.radioButton31.Size = new System.Drawing.Size(34, 20);
            this.radioButton31.TabIndex = 2;
            this.radioButton31.TabStop = true;
            this.radioButton31.Text = "0";
            this.radioButton31.UseVisualStyleBackColor = true;
            // 
            // radioButton32
            // 
            this.radioButton32.AutoSize = true;
            this.radioButton32.Font = ResourceCulture.GetFont(12F);
            this.radioButton32.Location = new System.Drawing.Point(72, 44);
            this.radioButton32.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton32.Name = "radioButton32";
            this.radioButton32.Size = new System.Drawing.Size(34, 20);
            this.radioButton32.TabIndex = 4;
            this.radioButton32.TabStop = true;
            this.radioButton32.Text = "1";
            this.radioButton32.UseVisualStyleBackColor = true;
            // 
            // radioButton33
            // 
            this.radioButton33.AutoSize = true;
            this.radioButton33.Font = ResourceCulture.GetFont(12F);
            this.radioButton33.Location = new System.Drawing.Point(288, 44);
            this.radioButton33.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton33.Name = "radioButton33";
            this.radioButton33.Size = new System.Drawing.Size(34, 20);
            this.radioButton33.TabIndex = 6;
            this.radioButton33.TabStop = true;
            this.radioButton33.Text = "4";
            this.radioButton33.UseVisualStyleBackColor = true;
            // 
            // radioButton34
            // 
            this.radioButton34.AutoSize = true;
            this.radioButton34.Font = ResourceCulture.GetFont(12F);
            this.radioButton34.Location = new System.Drawing.Point(144, 44);
            this.radioButton34.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton34.Name = "radioButton34";
            this.radioButton34.Size = new System.Drawing.Size(34, 20);
            this.radioButton34.TabIndex = 3;
            this.radioButton34.TabStop = true;
            this.radioButton34.Text = "2";
            this.radioButton34.UseVisualStyleBackColor = true;
            // 
            // radioButton35
            // 
            this.radioButton35.AutoSize = true;
            this.radioButton35.Font = ResourceCulture.GetFont(12F);
            this.radioButton35.Location = new System.Drawing.Point(216, 44);
            this.radioButton35.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton35.Name = "radioButton35";
            this.radioButton35.Size = new System.Drawing.Size(34, 20);
            this.radioButton35.TabIndex = 5;
            this.radioButton35.TabStop = true;
            this.radioButton35.Text = "3";
            this.radioButton35.UseVisualStyleBackColor = true;
            // 
            // radioButton36
            // 
            this.radioButton36.AutoSize = true;
            this.radioButton36.Font = ResourceCulture.GetFont(12F);
            this.radioButton36.Location = new System.Drawing.Point(360, 44);
            this.radioButton36.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton36.Name = "radioButton36";
            this.radioButton36.Size = new System.Drawing.Size(34, 20);
            this.radioButton36.TabIndex = 7;
            this.radioButton36.TabStop = true;
            this.radioButton36.Text = "5";
            this.radioButton36.UseVisualStyleBackColor = true;
            // 
            // panel19
            // 
            this.panel19.Controls.Add(this.daLabel19);
            this.panel19.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel19.Location = new System.Drawing.Point(607, 0);
            this.panel19.Margin = new System.Windows.Forms.Padding(0);
            this.panel19.Name = "panel19";
            this.panel19.Size = new System.Drawing.Size(200, 109);
            this.panel19.TabIndex = 7;
            // 
            // daLabel19
            // 
            this.daLabel19.AutoSize = true;
            this.daLabel19.Font = ResourceCulture.GetFont(12F);
            this.daLabel19.Location = new System.Drawing.Point(30, 40);
            this.daLabel19.Name = "daLabel19";
            this.daLabel19.Size = new System.Drawing.Size(168, 32);
            this.daLabel19.TabIndex = 1;
            this.daLabel19.Text = "由于我有肺病，对离\r\n家外出一点信心都没有";
            this.daLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel20
            // 
            this.panel20.Controls.Add(this.alertQuestion6Label);
            this.panel20.Controls.Add(this.daLabel21);
            this.panel20.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel20.Location = new System.Drawing.Point(0, 0);
            this.panel20.Margin = new System.Windows.Forms.Padding(0);
            this.panel20.Name = "panel20";
            this.panel20.Size = new System.Drawing.Size(200, 109);
            this.panel20.TabIndex = 6;
            // 
            // alertQuestion6Label
            // 
            this.alertQuestion6Label.AutoSize = true;
            this.alertQuestion6Label.Font = ResourceCulture.GetFont(12F);
            this.alertQuestion6Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuestion6Label.Location = new System.Drawing.Point(20, 85);
            this.alertQuestion6Label.Name = "alertQuestion6Label";
            this.alertQuestion6Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuestion6Label.TabIndex = 5;
            this.alertQuestion6Label.Text = "请选择";
            this.alertQuestion6Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuestion6Label.Visible = false;
            // 
            // daLabel21
            // 
            this.daLabel21.AutoSize = true;
            this.daLabel21.Font = ResourceCulture.GetFont(12F);
            this.daLabel21.Location = new System.Drawing.Point(21, 40);
            this.daLabel21.Name = "daLabel21";
            this.daLabel21.Size = new System.Drawing.Size(152, 32);
            this.daLabel21.TabIndex = 0;
            this.daLabel21.Text = "6.尽管我有肺病，但\r\n我对外出很有信心";
            this.daLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel15
            // 
            this.panel15.Controls.Add(this.tplQuest5);
            this.panel15.Controls.Add(this.panel16);
            this.panel15.Controls.Add(this.panel17);
            this.panel15.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel15.Location = new System.Drawing.Point(0, 629);
            this.panel15.Margin = new System.Windows.Forms.Padding(0);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(807, 131);
            this.panel15.TabIndex = 9;
            // 
            // tplQuest5
            // 
            this.tplQuest5.ColumnCount = 11;
            this.tplQuest5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tplQuest5.Controls.Add(this.radioButton25, 0, 1);
            this.tplQuest5.Controls.Add(this.radioButton26, 2, 1);
            this.tplQuest5.Controls.Add(this.radioButton27, 8, 1);
            this.tplQuest5.Controls.Add(this.radioButton28, 4, 1);
            this.tplQuest5.Controls.Add(this.radioButton29, 6, 1);
            this.tplQuest5.Controls.Add(this.radioButton30, 10, 1);
            this.tplQuest5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplQuest5.Location = new System.Drawing.Point(200, 0);
            this.tplQuest5.Margin = new System.Windows.Forms.Padding(0);
            this.tplQuest5.Name = "tplQuest5";
            this.tplQuest5.RowCount = 3;
            this.tplQuest5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplQuest5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest5.Size = new System.Drawing.Size(407, 131);
            this.tplQuest5.TabIndex = 8;
            // 
            // radioButton25
            // 
            this.radioButton25.AutoSize = true;
            this.radioButton25.Font = ResourceCulture.GetFont(12F);
            this.radioButton25.Location = new System.Drawing.Point(0, 55);
            this.radioButton25.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton25.Name = "radioButton25";
            this.radioButton25.Size = new System.Drawing.Size(34, 20);
            this.radioButton25.TabIndex = 2;
            this.radioButton25.TabStop = true;
            this.radioButton25.Text = "0";
            this.radioButton25.UseVisualStyleBackColor = true;
            // 
            // radioButton26
            // 
            this.radioButton26.AutoSize = true;
            this.radioButton26.Font = ResourceCulture.GetFont(12F);
            this.radioButton26.Location = new System.Drawing.Point(72, 55);
            this.radioButton26.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton26.Name = "radioButton26";
            this.radioButton26.Size = new System.Drawing.Size(34, 20);
            this.radioButton26.TabIndex = 4;
            this.radioButton26.TabStop = true;
            this.radioButton26.Text = "1";
            this.radioButton26.UseVisualStyleBackColor = true;
            // 
            // radioButton27
            // 
            this.radioButton27.AutoSize = true;
            this.radioButton27.Font = ResourceCulture.GetFont(12F);
            this.radioButton27.Location = new System.Drawing.Point(288, 55);
            this.radioButton27.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton27.Name = "radioButton27";
            this.radioButton27.Size = new System.Drawing.Size(34, 20);
            this.radioButton27.TabIndex = 6;
            this.radioButton27.TabStop = true;
            this.radioButton27.Text = "4";
            this.radioButton27.UseVisualStyleBackColor = true;
            // 
            // radioButton28
            // 
            this.radioButton28.AutoSize = true;
            this.radioButton28.Font = ResourceCulture.GetFont(12F);
            this.radioButton28.Location = new System.Drawing.Point(144, 55);
            this.radioButton28.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton28.Name = "radioButton28";
            this.radioButton28.Size = new System.Drawing.Size(34, 20);
            this.radioButton28.TabIndex = 3;
            this.radioButton28.TabStop = true;
            this.radioButton28.Text = "2";
            this.radioButton28.UseVisualStyleBackColor = true;
            // 
            // radioButton29
            // 
            this.radioButton29.AutoSize = true;
            this.radioButton29.Font = ResourceCulture.GetFont(12F);
            this.radioButton29.Location = new System.Drawing.Point(216, 55);
            this.radioButton29.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton29.Name = "radioButton29";
            this.radioButton29.Size = new System.Drawing.Size(34, 20);
            this.radioButton29.TabIndex = 5;
            this.radioButton29.TabStop = true;
            this.radioButton29.Text = "3";
            this.radioButton29.UseVisualStyleBackColor = true;
            // 
            // radioButton30
            // 
            this.radioButton30.AutoSize = true;
            this.radioButton30.Font = ResourceCulture.GetFont(12F);
            this.radioButton30.Location = new System.Drawing.Point(360, 55);
            this.radioButton30.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton30.Name = "radioButton30";
            this.radioButton30.Size = new System.Drawing.Size(34, 20);
            this.radioButton30.TabIndex = 7;
            this.radioButton30.TabStop = true;
            this.radioButton30.Text = "5";
            this.radioButton30.UseVisualStyleBackColor = true;
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.daLabel16);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel16.Location = new System.Drawing.Point(607, 0);
            this.panel16.Margin = new System.Windows.Forms.Padding(0);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(200, 131);
            this.panel16.TabIndex = 7;
            // 
            // daLabel16
            // 
            this.daLabel16.AutoSize = true;
            this.daLabel16.Font = ResourceCulture.GetFont(12F);
            this.daLabel16.Location = new System.Drawing.Point(38, 49);
            this.daLabel16.Name = "daLabel16";
            this.daLabel16.Size = new System.Drawing.Size(152, 32);
            this.daLabel16.TabIndex = 1;
            this.daLabel16.Text = "我在家里的任何活动\r\n都很受慢阻肺的影响";
            this.daLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.alertQuestion5Label);
            this.panel17.Controls.Add(this.daLabel18);
            this.panel17.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel17.Location = new System.Drawing.Point(0, 0);
            this.panel17.Margin = new System.Windows.Forms.Padding(0);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(200, 131);
            this.panel17.TabIndex = 6;
            // 
            // alertQuestion5Label
            // 
            this.alertQuestion5Label.AutoSize = true;
            this.alertQuestion5Label.Font = ResourceCulture.GetFont(12F);
            this.alertQuestion5Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuestion5Label.Location = new System.Drawing.Point(21, 103);
            this.alertQuestion5Label.Name = "alertQuestion5Label";
            this.alertQuestion5Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuestion5Label.TabIndex = 5;
            this.alertQuestion5Label.Text = "请选择";
            this.alertQuestion5Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuestion5Label.Visible = false;
            // 
            // daLabel18
            // 
            this.daLabel18.AutoSize = true;
            this.daLabel18.Font = ResourceCulture.GetFont(12F);
            this.daLabel18.Location = new System.Drawing.Point(21, 40);
            this.daLabel18.Name = "daLabel18";
            this.daLabel18.Size = new System.Drawing.Size(136, 48);
            this.daLabel18.TabIndex = 0;
            this.daLabel18.Text = "5.我在家里的任何\r\n活动都不受慢阻肺\r\n的影响";
            this.daLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.tplQuest4);
            this.panel12.Controls.Add(this.panel13);
            this.panel12.Controls.Add(this.panel14);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel12.Location = new System.Drawing.Point(0, 498);
            this.panel12.Margin = new System.Windows.Forms.Padding(0);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(807, 131);
            this.panel12.TabIndex = 8;
            // 
            // tplQuest4
            // 
            this.tplQuest4.ColumnCount = 11;
            this.tplQuest4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tplQuest4.Controls.Add(this.radioButton19, 0, 1);
            this.tplQuest4.Controls.Add(this.radioButton20, 2, 1);
            this.tplQuest4.Controls.Add(this.radioButton21, 8, 1);
            this.tplQuest4.Controls.Add(this.radioButton22, 4, 1);
            this.tplQuest4.Controls.Add(this.radioButton23, 6, 1);
            this.tplQuest4.Controls.Add(this.radioButton24, 10, 1);
            this.tplQuest4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplQuest4.Location = new System.Drawing.Point(200, 0);
            this.tplQuest4.Margin = new System.Windows.Forms.Padding(0);
            this.tplQuest4.Name = "tplQuest4";
            this.tplQuest4.RowCount = 3;
            this.tplQuest4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplQuest4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest4.Size = new System.Drawing.Size(407, 131);
            this.tplQuest4.TabIndex = 8;
            // 
            // radioButton19
            // 
            this.radioButton19.AutoSize = true;
            this.radioButton19.Font = ResourceCulture.GetFont(12F);
            this.radioButton19.Location = new System.Drawing.Point(0, 55);
            this.radioButton19.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton19.Name = "radioButton19";
            this.radioButton19.Size = new System.Drawing.Size(34, 20);
            this.radioButton19.TabIndex = 2;
            this.radioButton19.TabStop = true;
            this.radioButton19.Text = "0";
            this.radioButton19.UseVisualStyleBackColor = true;
            // 
            // radioButton20
            // 
            this.radioButton20.AutoSize = true;
            this.radioButton20.Font = ResourceCulture.GetFont(12F);
            this.radioButton20.Location = new System.Drawing.Point(72, 55);
            this.radioButton20.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton20.Name = "radioButton20";
            this.radioButton20.Size = new System.Drawing.Size(34, 20);
            this.radioButton20.TabIndex = 4;
            this.radioButton20.TabStop = true;
            this.radioButton20.Text = "1";
            this.radioButton20.UseVisualStyleBackColor = true;
            // 
            // radioButton21
            // 
            this.radioButton21.AutoSize = true;
            this.radioButton21.Font = ResourceCulture.GetFont(12F);
            this.radioButton21.Location = new System.Drawing.Point(288, 55);
            this.radioButton21.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton21.Name = "radioButton21";
            this.radioButton21.Size = new System.Drawing.Size(34, 20);
            this.radioButton21.TabIndex = 6;
            this.radioButton21.TabStop = true;
            this.radioButton21.Text = "4";
            this.radioButton21.UseVisualStyleBackColor = true;
            // 
            // radioButton22
            // 
            this.radioButton22.AutoSize = true;
            this.radioButton22.Font = ResourceCulture.GetFont(12F);
            this.radioButton22.Location = new System.Drawing.Point(144, 55);
            this.radioButton22.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton22.Name = "radioButton22";
            this.radioButton22.Size = new System.Drawing.Size(34, 20);
            this.radioButton22.TabIndex = 3;
            this.radioButton22.TabStop = true;
            this.radioButton22.Text = "2";
            this.radioButton22.UseVisualStyleBackColor = true;
            // 
            // radioButton23
            // 
            this.radioButton23.AutoSize = true;
            this.radioButton23.Font = ResourceCulture.GetFont(12F);
            this.radioButton23.Location = new System.Drawing.Point(216, 55);
            this.radioButton23.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton23.Name = "radioButton23";
            this.radioButton23.Size = new System.Drawing.Size(34, 20);
            this.radioButton23.TabIndex = 5;
            this.radioButton23.TabStop = true;
            this.radioButton23.Text = "3";
            this.radioButton23.UseVisualStyleBackColor = true;
            // 
            // radioButton24
            // 
            this.radioButton24.AutoSize = true;
            this.radioButton24.Font = ResourceCulture.GetFont(12F);
            this.radioButton24.Location = new System.Drawing.Point(360, 55);
            this.radioButton24.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton24.Name = "radioButton24";
            this.radioButton24.Size = new System.Drawing.Size(34, 20);
            this.radioButton24.TabIndex = 7;
            this.radioButton24.TabStop = true;
            this.radioButton24.Text = "5";
            this.radioButton24.UseVisualStyleBackColor = true;
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.daLabel13);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel13.Location = new System.Drawing.Point(607, 0);
            this.panel13.Margin = new System.Windows.Forms.Padding(0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(200, 131);
            this.panel13.TabIndex = 7;
            // 
            // daLabel13
            // 
            this.daLabel13.AutoSize = true;
            this.daLabel13.Font = ResourceCulture.GetFont(12F);
            this.daLabel13.Location = new System.Drawing.Point(38, 40);
            this.daLabel13.Name = "daLabel13";
            this.daLabel13.Size = new System.Drawing.Size(152, 48);
            this.daLabel13.TabIndex = 1;
            this.daLabel13.Text = "当我爬坡或上一层楼\r\n梯时，我感觉非常喘\r\n不过气来";
            this.daLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.alertQuestion4Label);
            this.panel14.Controls.Add(this.daLabel15);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel14.Location = new System.Drawing.Point(0, 0);
            this.panel14.Margin = new System.Windows.Forms.Padding(0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(200, 131);
            this.panel14.TabIndex = 6;
            // 
            // alertQuestion4Label
            // 
            this.alertQuestion4Label.AutoSize = true;
            this.alertQuestion4Label.Font = ResourceCulture.GetFont(12F);
            this.alertQuestion4Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuestion4Label.Location = new System.Drawing.Point(21, 103);
            this.alertQuestion4Label.Name = "alertQuestion4Label";
            this.alertQuestion4Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuestion4Label.TabIndex = 5;
            this.alertQuestion4Label.Text = "请选择";
            this.alertQuestion4Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuestion4Label.Visible = false;
            // 
            // daLabel15
            // 
            this.daLabel15.AutoSize = true;
            this.daLabel15.Font = ResourceCulture.GetFont(12F);
            this.daLabel15.Location = new System.Drawing.Point(21, 40);
            this.daLabel15.Name = "daLabel15";
            this.daLabel15.Size = new System.Drawing.Size(136, 48);
            this.daLabel15.TabIndex = 0;
            this.daLabel15.Text = "4.当我爬坡或上一\r\n层楼梯时，没有气\r\n喘的感觉";
            this.daLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.tplQuest3);
            this.panel9.Controls.Add(this.panel10);
            this.panel9.Controls.Add(this.panel11);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel9.Location = new System.Drawing.Point(0, 389);
            this.panel9.Margin = new System.Windows.Forms.Padding(0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(807, 109);
            this.panel9.TabIndex = 7;
            // 
            // tplQuest3
            // 
            this.tplQuest3.ColumnCount = 11;
            this.tplQuest3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tplQuest3.Controls.Add(this.radioButton13, 0, 1);
            this.tplQuest3.Controls.Add(this.radioButton14, 2, 1);
            this.tplQuest3.Controls.Add(this.radioButton15, 8, 1);
            this.tplQuest3.Controls.Add(this.radioButton16, 4, 1);
            this.tplQuest3.Controls.Add(this.radioButton17, 6, 1);
            this.tplQuest3.Controls.Add(this.radioButton18, 10, 1);
            this.tplQuest3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplQuest3.Location = new System.Drawing.Point(200, 0);
            this.tplQuest3.Margin = new System.Windows.Forms.Padding(0);
            this.tplQuest3.Name = "tplQuest3";
            this.tplQuest3.RowCount = 3;
            this.tplQuest3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplQuest3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest3.Size = new System.Drawing.Size(407, 109);
            this.tplQuest3.TabIndex = 8;
            // 
            // radioButton13
            // 
            this.radioButton13.AutoSize = true;
            this.radioButton13.Font = ResourceCulture.GetFont(12F);
            this.radioButton13.Location = new System.Drawing.Point(0, 44);
            this.radioButton13.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton13.Name = "radioButton13";
            this.radioButton13.Size = new System.Drawing.Size(34, 20);
            this.radioButton13.TabIndex = 2;
            this.radioButton13.TabStop = true;
            this.radioButton13.Text = "0";
            this.radioButton13.UseVisualStyleBackColor = true;
            // 
            // radioButton14
            // 
            this.radioButton14.AutoSize = true;
            this.radioButton14.Font = ResourceCulture.GetFont(12F);
            this.radioButton14.Location = new System.Drawing.Point(72, 44);
            this.radioButton14.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton14.Name = "radioButton14";
            this.radioButton14.Size = new System.Drawing.Size(34, 20);
            this.radioButton14.TabIndex = 4;
            this.radioButton14.TabStop = true;
            this.radioButton14.Text = "1";
            this.radioButton14.UseVisualStyleBackColor = true;
            // 
            // radioButton15
            // 
            this.radioButton15.AutoSize = true;
            this.radioButton15.Font = ResourceCulture.GetFont(12F);
            this.radioButton15.Location = new System.Drawing.Point(288, 44);
            this.radioButton15.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton15.Name = "radioButton15";
            this.radioButton15.Size = new System.Drawing.Size(34, 20);
            this.radioButton15.TabIndex = 6;
            this.radioButton15.TabStop = true;
            this.radioButton15.Text = "4";
            this.radioButton15.UseVisualStyleBackColor = true;
            // 
            // radioButton16
            // 
            this.radioButton16.AutoSize = true;
            this.radioButton16.Font = ResourceCulture.GetFont(12F);
            this.radioButton16.Location = new System.Drawing.Point(144, 44);
            this.radioButton16.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton16.Name = "radioButton16";
            this.radioButton16.Size = new System.Drawing.Size(34, 20);
            this.radioButton16.TabIndex = 3;
            this.radioButton16.TabStop = true;
            this.radioButton16.Text = "2";
            this.radioButton16.UseVisualStyleBackColor = true;
            // 
            // radioButton17
            // 
            this.radioButton17.AutoSize = true;
            this.radioButton17.Font = ResourceCulture.GetFont(12F);
            this.radioButton17.Location = new System.Drawing.Point(216, 44);
            this.radioButton17.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton17.Name = "radioButton17";
            this.radioButton17.Size = new System.Drawing.Size(34, 20);
            this.radioButton17.TabIndex = 5;
            this.radioButton17.TabStop = true;
            this.radioButton17.Text = "3";
            this.radioButton17.UseVisualStyleBackColor = true;
            // 
            // radioButton18
            // 
            this.radioButton18.AutoSize = true;
            this.radioButton18.Font = ResourceCulture.GetFont(12F);
            this.radioButton18.Location = new System.Drawing.Point(360, 44);
            this.radioButton18.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton18.Name = "radioButton18";
            this.radioButton18.Size = new System.Drawing.Size(34, 20);
            this.radioButton18.TabIndex = 7;
            this.radioButton18.TabStop = true;
            this.radioButton18.Text = "5";
            this.radioButton18.UseVisualStyleBackColor = true;
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.daLabel10);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel10.Location = new System.Drawing.Point(607, 0);
            this.panel10.Margin = new System.Windows.Forms.Padding(0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(200, 109);
            this.panel10.TabIndex = 7;
            // 
            // daLabel10
            // 
            this.daLabel10.AutoSize = true;
            this.daLabel10.Font = ResourceCulture.GetFont(12F);
            this.daLabel10.Location = new System.Drawing.Point(38, 40);
            this.daLabel10.Name = "daLabel10";
            this.daLabel10.Size = new System.Drawing.Size(136, 32);
            this.daLabel10.TabIndex = 1;
            this.daLabel10.Text = "我有很严重的胸闷\r\n感觉";
            this.daLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.alertQuestion3Label);
            this.panel11.Controls.Add(this.daLabel12);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Margin = new System.Windows.Forms.Padding(0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(200, 109);
            this.panel11.TabIndex = 6;
            // 
            // alertQuestion3Label
            // 
            this.alertQuestion3Label.AutoSize = true;
            this.alertQuestion3Label.Font = ResourceCulture.GetFont(12F);
            this.alertQuestion3Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuestion3Label.Location = new System.Drawing.Point(20, 85);
            this.alertQuestion3Label.Name = "alertQuestion3Label";
            this.alertQuestion3Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuestion3Label.TabIndex = 5;
            this.alertQuestion3Label.Text = "请选择";
            this.alertQuestion3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuestion3Label.Visible = false;
            // 
            // daLabel12
            // 
            this.daLabel12.AutoSize = true;
            this.daLabel12.Font = ResourceCulture.GetFont(12F);
            this.daLabel12.Location = new System.Drawing.Point(21, 40);
            this.daLabel12.Name = "daLabel12";
            this.daLabel12.Size = new System.Drawing.Size(136, 32);
            this.daLabel12.TabIndex = 0;
            this.daLabel12.Text = "3.我没有任何胸闷\r\n的感觉";
            this.daLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.tplQuest2);
            this.panel6.Controls.Add(this.panel7);
            this.panel6.Controls.Add(this.panel8);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 289);
            this.panel6.Margin = new System.Windows.Forms.Padding(0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(807, 100);
            this.panel6.TabIndex = 6;
            // 
            // tplQuest2
            // 
            this.tplQuest2.ColumnCount = 11;
            this.tplQuest2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tplQuest2.Controls.Add(this.radioButton8, 2, 1);
            this.tplQuest2.Controls.Add(this.radioButton9, 8, 1);
            this.tplQuest2.Controls.Add(this.radioButton10, 4, 1);
            this.tplQuest2.Controls.Add(this.radioButton11, 6, 1);
            this.tplQuest2.Controls.Add(this.radioButton12, 10, 1);
            this.tplQuest2.Controls.Add(this.radioButton7, 0, 1);
            this.tplQuest2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplQuest2.Location = new System.Drawing.Point(200, 0);
            this.tplQuest2.Margin = new System.Windows.Forms.Padding(0);
            this.tplQuest2.Name = "tplQuest2";
            this.tplQuest2.RowCount = 3;
            this.tplQuest2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplQuest2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest2.Size = new System.Drawing.Size(407, 100);
            this.tplQuest2.TabIndex = 8;
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Font = ResourceCulture.GetFont(12F);
            this.radioButton8.Location = new System.Drawing.Point(72, 40);
            this.radioButton8.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new System.Drawing.Size(34, 20);
            this.radioButton8.TabIndex = 4;
            this.radioButton8.TabStop = true;
            this.radioButton8.Text = "1";
            this.radioButton8.UseVisualStyleBackColor = true;
            // 
            // radioButton9
            // 
            this.radioButton9.AutoSize = true;
            this.radioButton9.Font = ResourceCulture.GetFont(12F);
            this.radioButton9.Location = new System.Drawing.Point(288, 40);
            this.radioButton9.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.Size = new System.Drawing.Size(34, 20);
            this.radioButton9.TabIndex = 6;
            this.radioButton9.TabStop = true;
            this.radioButton9.Text = "4";
            this.radioButton9.UseVisualStyleBackColor = true;
            // 
            // radioButton10
            // 
            this.radioButton10.AutoSize = true;
            this.radioButton10.Font = ResourceCulture.GetFont(12F);
            this.radioButton10.Location = new System.Drawing.Point(144, 40);
            this.radioButton10.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton10.Name = "radioButton10";
            this.radioButton10.Size = new System.Drawing.Size(34, 20);
            this.radioButton10.TabIndex = 3;
            this.radioButton10.TabStop = true;
            this.radioButton10.Text = "2";
            this.radioButton10.UseVisualStyleBackColor = true;
            // 
            // radioButton11
            // 
            this.radioButton11.AutoSize = true;
            this.radioButton11.Font = ResourceCulture.GetFont(12F);
            this.radioButton11.Location = new System.Drawing.Point(216, 40);
            this.radioButton11.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton11.Name = "radioButton11";
            this.radioButton11.Size = new System.Drawing.Size(34, 20);
            this.radioButton11.TabIndex = 5;
            this.radioButton11.TabStop = true;
            this.radioButton11.Text = "3";
            this.radioButton11.UseVisualStyleBackColor = true;
            // 
            // radioButton12
            // 
            this.radioButton12.AutoSize = true;
            this.radioButton12.Font = ResourceCulture.GetFont(12F);
            this.radioButton12.Location = new System.Drawing.Point(360, 40);
            this.radioButton12.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton12.Name = "radioButton12";
            this.radioButton12.Size = new System.Drawing.Size(34, 20);
            this.radioButton12.TabIndex = 7;
            this.radioButton12.TabStop = true;
            this.radioButton12.Text = "5";
            this.radioButton12.UseVisualStyleBackColor = true;
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Font = ResourceCulture.GetFont(12F);
            this.radioButton7.Location = new System.Drawing.Point(0, 40);
            this.radioButton7.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(34, 20);
            this.radioButton7.TabIndex = 8;
            this.radioButton7.TabStop = true;
            this.radioButton7.Text = "0";
            this.radioButton7.UseVisualStyleBackColor = true;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.daLabel7);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel7.Location = new System.Drawing.Point(607, 0);
            this.panel7.Margin = new System.Windows.Forms.Padding(0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(200, 100);
            this.panel7.TabIndex = 7;
            // 
            // daLabel7
            // 
            this.daLabel7.AutoSize = true;
            this.daLabel7.Font = ResourceCulture.GetFont(12F);
            this.daLabel7.Location = new System.Drawing.Point(38, 40);
            this.daLabel7.Name = "daLabel7";
            this.daLabel7.Size = new System.Drawing.Size(120, 16);
            this.daLabel7.TabIndex = 1;
            this.daLabel7.Text = "我有很多很多痰";
            this.daLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.alertQuestion2Label);
            this.panel8.Controls.Add(this.daLabel9);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Margin = new System.Windows.Forms.Padding(0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(200, 100);
            this.panel8.TabIndex = 6;
            // 
            // alertQuestion2Label
            // 
            this.alertQuestion2Label.AutoSize = true;
            this.alertQuestion2Label.Font = ResourceCulture.GetFont(12F);
            this.alertQuestion2Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuestion2Label.Location = new System.Drawing.Point(21, 69);
            this.alertQuestion2Label.Name = "alertQuestion2Label";
            this.alertQuestion2Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuestion2Label.TabIndex = 5;
            this.alertQuestion2Label.Text = "请选择";
            this.alertQuestion2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuestion2Label.Visible = false;
            // 
            // daLabel9
            // 
            this.daLabel9.AutoSize = true;
            this.daLabel9.Font = ResourceCulture.GetFont(12F);
            this.daLabel9.Location = new System.Drawing.Point(21, 40);
            this.daLabel9.Name = "daLabel9";
            this.daLabel9.Size = new System.Drawing.Size(136, 16);
            this.daLabel9.TabIndex = 0;
            this.daLabel9.Text = "2.我一点痰也没有";
            this.daLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tplQuest1);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 189);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(807, 100);
            this.panel3.TabIndex = 5;
            // 
            // tplQuest1
            // 
            this.tplQuest1.ColumnCount = 11;
            this.tplQuest1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tplQuest1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplQuest1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tplQuest1.Controls.Add(this.radioButton1, 0, 1);
            this.tplQuest1.Controls.Add(this.radioButton3, 2, 1);
            this.tplQuest1.Controls.Add(this.radioButton5, 8, 1);
            this.tplQuest1.Controls.Add(this.radioButton2, 4, 1);
            this.tplQuest1.Controls.Add(this.radioButton4, 6, 1);
            this.tplQuest1.Controls.Add(this.radioButton6, 10, 1);
            this.tplQuest1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplQuest1.Location = new System.Drawing.Point(200, 0);
            this.tplQuest1.Margin = new System.Windows.Forms.Padding(0);
            this.tplQuest1.Name = "tplQuest1";
            this.tplQuest1.RowCount = 3;
            this.tplQuest1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplQuest1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplQuest1.Size = new System.Drawing.Size(407, 100);
            this.tplQuest1.TabIndex = 8;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Font = ResourceCulture.GetFont(12F);
            this.radioButton1.Location = new System.Drawing.Point(0, 40);
            this.radioButton1.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(34, 20);
            this.radioButton1.TabIndex = 2;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "0";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Font = ResourceCulture.GetFont(12F);
            this.radioButton3.Location = new System.Drawing.Point(72, 40);
            this.radioButton3.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(34, 20);
            this.radioButton3.TabIndex = 4;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "1";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Font = ResourceCulture.GetFont(12F);
            this.radioButton5.Location = new System.Drawing.Point(288, 40);
            this.radioButton5.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(34, 20);
            this.radioButton5.TabIndex = 6;
            this.radioButton5.TabStop = true;
            this.radioButton5.Text = "4";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = ResourceCulture.GetFont(12F);
            this.radioButton2.Location = new System.Drawing.Point(144, 40);
            this.radioButton2.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(34, 20);
            this.radioButton2.TabIndex = 3;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "2";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Font = ResourceCulture.GetFont(12F);
            this.radioButton4.Location = new System.Drawing.Point(216, 40);
            this.radioButton4.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(34, 20);
            this.radioButton4.TabIndex = 5;
            this.radioButton4.TabStop = true;
            this.radioButton4.Text = "3";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Font = ResourceCulture.GetFont(12F);
            this.radioButton6.Location = new System.Drawing.Point(360, 40);
            this.radioButton6.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(34, 20);
            this.radioButton6.TabIndex = 7;
            this.radioButton6.TabStop = true;
            this.radioButton6.Text = "5";
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.daLabel6);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel5.Location = new System.Drawing.Point(607, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(200, 100);
            this.panel5.TabIndex = 7;
            // 
            // daLabel6
            // 
            this.daLabel6.AutoSize = true;
            this.daLabel6.Font = ResourceCulture.GetFont(12F);
            this.daLabel6.Location = new System.Drawing.Point(38, 40);
            this.daLabel6.Name = "daLabel6";
            this.daLabel6.Size = new System.Drawing.Size(88, 16);
            this.daLabel6.TabIndex = 1;
            this.daLabel6.Text = "我总是咳嗽";
            this.daLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.alertQuestion1Label);
            this.panel4.Controls.Add(this.daLabel3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(200, 100);
            this.panel4.TabIndex = 6;
            // 
            // alertQuestion1Label
            // 
            this.alertQuestion1Label.AutoSize = true;
            this.alertQuestion1Label.Font = ResourceCulture.GetFont(12F);
            this.alertQuestion1Label.ForeColor = System.Drawing.Color.Red;
            this.alertQuestion1Label.Location = new System.Drawing.Point(21, 69);
            this.alertQuestion1Label.Name = "alertQuestion1Label";
            this.alertQuestion1Label.Size = new System.Drawing.Size(56, 16);
            this.alertQuestion1Label.TabIndex = 5;
            this.alertQuestion1Label.Text = "请选择";
            this.alertQuestion1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertQuestion1Label.Visible = false;
            // 
            // daLabel3
            // 
            this.daLabel3.AutoSize = true;
            this.daLabel3.Font = ResourceCulture.GetFont(12F);
            this.daLabel3.Location = new System.Drawing.Point(21, 40);
            this.daLabel3.Name = "daLabel3";
            this.daLabel3.Size = new System.Drawing.Size(104, 16);
            this.daLabel3.TabIndex = 0;
            this.daLabel3.Text = "1.我从不咳嗽";
            this.daLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.daLabel2);
            this.panel1.Controls.Add(this.daLabel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(807, 189);
            this.panel1.TabIndex = 4;
            // 
            // daLabel2
            // 
            this.daLabel2.Font = ResourceCulture.GetFont(12F);
            this.daLabel2.Location = new System.Drawing.Point(20, 60);
            this.daLabel2.Name = "daLabel2";
            this.daLabel2.Size = new System.Drawing.Size(744, 130);
            this.daLabel2.TabIndex = 1;
            this.daLabel2.Text = "本调查问卷有助于您和医生评估慢阻肺 (Chronic Obstructive Pulmonary Disease, COPD)对您的健康和\r\n\r\n日常生活的影响。您和医生可利用您的答案、测试分数来更好地管理您的慢阻肺，并帮助您从治疗中获得\r\n\r\n最大的益处。\r\n\r\n请在下列问题的方格中，点击鼠标选出最适合您目前状况的描述。\r\n";
            this.daLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // daLabel1
            // 
            this.daLabel1.AutoSize = true;
            this.daLabel1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.daLabel1.Location = new System.Drawing.Point(20, 20);
            this.daLabel1.Name = "daLabel1";
            this.daLabel1.Size = new System.Drawing.Size(232, 21);
            this.daLabel1.TabIndex = 0;
            this.daLabel1.Text = "慢阻肺评估测试（CAT）";
            this.daLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tplBottom
            // 
            this.tplBottom.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tplBottom.ColumnCount = 7;
            this.tplBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 272F));
            this.tplBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tplBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tplBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplBottom.Controls.Add(this.pictureBox1, 1, 2);
            this.tplBottom.Controls.Add(this.alertDetailLabel, 3, 2);
            this.tplBottom.Controls.Add(this.saveButton, 4, 2);
            this.tplBottom.Controls.Add(this.daLabel5, 5, 2);
            this.tplBottom.Controls.Add(this.linePanel1, 0, 0);
            this.tplBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tplBottom.Location = new System.Drawing.Point(0, 995);
            this.tplBottom.Margin = new System.Windows.Forms.Padding(0);
            this.tplBottom.Name = "tplBottom";
            this.tplBottom.RowCount = 4;
            this.tplBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tplBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tplBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tplBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tplBottom.Size = new System.Drawing.Size(824, 50);
            this.tplBottom.TabIndex = 5;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::DetectionSystem.Properties.Resources.Note;
            this.pictureBox1.Location = new System.Drawing.Point(20, 11);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 29);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // alertDetailLabel
            // 
            this.alertDetailLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertDetailLabel.Font = ResourceCulture.GetFont(12F);
            this.alertDetailLabel.ForeColor = System.Drawing.Color.Red;
            this.alertDetailLabel.Location = new System.Drawing.Point(63, 11);
            this.alertDetailLabel.Name = "alertDetailLabel";
            this.alertDetailLabel.Size = new System.Drawing.Size(266, 29);
            this.alertDetailLabel.TabIndex = 1;
            this.alertDetailLabel.Text = "请填写第2题";
            this.alertDetailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertDetailLabel.Visible = false;
            // 
            // saveButton
            // 
            this.saveButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.saveButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saveButton.FlatAppearance.BorderSize = 0;
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveButton.Font = ResourceCulture.GetFont(12F);
            this.saveButton.ForeColor = System.Drawing.Color.White;
            this.saveButton.Location = new System.Drawing.Point(332, 11);
            this.saveButton.Margin = new System.Windows.Forms.Padding(0);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(120, 29);
            this.saveButton.TabIndex = 2;
            this.saveButton.Text = global::DetectionSystem.ResourceCulture.GetString("qcDataListFormSureTitle");
            this.saveButton.UseVisualStyleBackColor = false;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // daLabel5
            // 
            this.daLabel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.daLabel5.Font = ResourceCulture.GetFont(12F);
            this.daLabel5.ForeColor = System.Drawing.Color.Black;
            this.daLabel5.Location = new System.Drawing.Point(455, 11);
            this.daLabel5.Name = "daLabel5";
            this.daLabel5.Size = new System.Drawing.Size(346, 29);
            this.daLabel5.TabIndex = 3;
            this.daLabel5.Text = "当前：4分/总分：37分";
            this.daLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.daLabel5.Visible = false;
            // 
            // linePanel1
            // 
            this.linePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.tplBottom.SetColumnSpan(this.linePanel1, 7);
            this.linePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linePanel1.Location = new System.Drawing.Point(0, 0);
            this.linePanel1.Margin = new System.Windows.Forms.Padding(0);
            this.linePanel1.Name = "linePanel1";
            this.linePanel1.Size = new System.Drawing.Size(824, 1);
            this.linePanel1.TabIndex = 4;
            // 
            // AlertCATQuestionnaireForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(824, 1045);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tplBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlertCATQuestionnaireForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AlertCATQuestionnaireForm";
            this.Load += new System.EventHandler(this.AlertCATQuestionnaireForm_Load);
            this.panel2.ResumeLayout(false);
            this.panel24.ResumeLayout(false);
            this.tplQuest8.ResumeLayout(false);
            this.tplQuest8.PerformLayout();
            this.panel25.ResumeLayout(false);
            this.panel25.PerformLayout();
            this.panel26.ResumeLayout(false);
            this.panel26.PerformLayout();
            this.panel21.ResumeLayout(false);
            this.tplQuest7.ResumeLayout(false);
            this.tplQuest7.PerformLayout();
            this.panel22.ResumeLayout(false);
            this.panel22.PerformLayout();
            this.panel23.ResumeLayout(false);
            this.panel23.PerformLayout();
            this.panel18.ResumeLayout(false);
            this.tplQuest6.ResumeLayout(false);
            this.tplQuest6.PerformLayout();
            this.panel19.ResumeLayout(false);
            this.panel19.PerformLayout();
            this.panel20.ResumeLayout(false);
            this.panel20.PerformLayout();
            this.panel15.ResumeLayout(false);
            this.tplQuest5.ResumeLayout(false);
            this.tplQuest5.PerformLayout();
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            this.panel17.ResumeLayout(false);
            this.panel17.PerformLayout();
            this.panel12.ResumeLayout(false);
            this.tplQuest4.ResumeLayout(false);
            this.tplQuest4.PerformLayout();
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.tplQuest3.ResumeLayout(false);
            this.tplQuest3.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.tplQuest2.ResumeLayout(false);
            this.tplQuest2.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.tplQuest1.ResumeLayout(false);
            this.tplQuest1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tplBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TableLayoutPanel tplBottom;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DetectionSystem.Control.DALabel alertDetailLabel;
        private OtherSystem.DAButton saveButton;
        private DetectionSystem.Control.DALabel daLabel5;
        private System.Windows.Forms.Panel panel1;
        private DetectionSystem.Control.DALabel daLabel2;
        private DetectionSystem.Control.DALabel daLabel1;
        private DetectionSystem.Control.DALabel daLabel3;
        private DetectionSystem.Control.DALabel daLabel6;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TableLayoutPanel tplQuest1;
        private DetectionSystem.Control.DALabel alertQuestion1Label;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.TableLayoutPanel tplQuest2;
        private System.Windows.Forms.RadioButton radioButton8;
        private System.Windows.Forms.RadioButton radioButton9;
        private System.Windows.Forms.RadioButton radioButton10;
        private System.Windows.Forms.RadioButton radioButton11;
        private System.Windows.Forms.RadioButton radioButton12;
        private System.Windows.Forms.Panel panel7;
        private DetectionSystem.Control.DALabel daLabel7;
        private System.Windows.Forms.Panel panel8;
        private DetectionSystem.Control.DALabel alertQuestion2Label;
        private DetectionSystem.Control.DALabel daLabel9;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.TableLayoutPanel tplQuest3;
        private System.Windows.Forms.RadioButton radioButton13;
        private System.Windows.Forms.RadioButton radioButton14;
        private System.Windows.Forms.RadioButton radioButton15;
        private System.Windows.Forms.RadioButton radioButton16;
        private System.Windows.Forms.RadioButton radioButton17;
        private System.Windows.Forms.RadioButton radioButton18;
        private System.Windows.Forms.Panel panel10;
        private DetectionSystem.Control.DALabel daLabel10;
        private System.Windows.Forms.Panel panel11;
        private DetectionSystem.Control.DALabel alertQuestion3Label;
        private DetectionSystem.Control.DALabel daLabel12;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.TableLayoutPanel tplQuest4;
        private System.Windows.Forms.RadioButton radioButton19;
        private System.Windows.Forms.RadioButton radioButton20;
        private System.Windows.Forms.RadioButton radioButton21;
        private System.Windows.Forms.RadioButton radioButton22;
        private System.Windows.Forms.RadioButton radioButton23;
        private System.Windows.Forms.RadioButton radioButton24;
        private System.Windows.Forms.Panel panel13;
        private DetectionSystem.Control.DALabel daLabel13;
        private System.Windows.Forms.Panel panel14;
        private DetectionSystem.Control.DALabel alertQuestion4Label;
        private DetectionSystem.Control.DALabel daLabel15;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.TableLayoutPanel tplQuest5;
        private System.Windows.Forms.RadioButton radioButton25;
        private System.Windows.Forms.RadioButton radioButton26;
        private System.Windows.Forms.RadioButton radioButton27;
        private System.Windows.Forms.RadioButton radioButton28;
        private System.Windows.Forms.RadioButton radioButton29;
        private System.Windows.Forms.RadioButton radioButton30;
        private System.Windows.Forms.Panel panel16;
        private DetectionSystem.Control.DALabel daLabel16;
        private System.Windows.Forms.Panel panel17;
        private DetectionSystem.Control.DALabel alertQuestion5Label;
        private DetectionSystem.Control.DALabel daLabel18;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.TableLayoutPanel tplQuest6;
        private System.Windows.Forms.RadioButton radioButton31;
        private System.Windows.Forms.RadioButton radioButton32;
        private System.Windows.Forms.RadioButton radioButton33;
        private System.Windows.Forms.RadioButton radioButton34;
        private System.Windows.Forms.RadioButton radioButton35;
        private System.Windows.Forms.RadioButton radioButton36;
        private System.Windows.Forms.Panel panel19;
        private DetectionSystem.Control.DALabel daLabel19;
        private System.Windows.Forms.Panel panel20;
        private DetectionSystem.Control.DALabel alertQuestion6Label;
        private DetectionSystem.Control.DALabel daLabel21;
        private System.Windows.Forms.Panel panel21;
        private System.Windows.Forms.TableLayoutPanel tplQuest7;
        private System.Windows.Forms.RadioButton radioButton37;
        private System.Windows.Forms.RadioButton radioButton38;
        private System.Windows.Forms.RadioButton radioButton39;
        private System.Windows.Forms.RadioButton radioButton40;
        private System.Windows.Forms.RadioButton radioButton41;
        private System.Windows.Forms.RadioButton radioButton42;
        private System.Windows.Forms.Panel panel22;
        private DetectionSystem.Control.DALabel daLabel22;
        private System.Windows.Forms.Panel panel23;
        private DetectionSystem.Control.DALabel alertQuestion7Label;
        private DetectionSystem.Control.DALabel daLabel25;
        private System.Windows.Forms.Panel panel24;
        private System.Windows.Forms.TableLayoutPanel tplQuest8;
        private System.Windows.Forms.RadioButton radioButton43;
        private System.Windows.Forms.RadioButton radioButton44;
        private System.Windows.Forms.RadioButton radioButton45;
        private System.Windows.Forms.RadioButton radioButton46;
        private System.Windows.Forms.RadioButton radioButton47;
        private System.Windows.Forms.RadioButton radioButton48;
        private System.Windows.Forms.Panel panel25;
        private DetectionSystem.Control.DALabel daLabel26;
        private System.Windows.Forms.Panel panel26;
        private DetectionSystem.Control.DALabel alertQuestion8Label;
        private DetectionSystem.Control.DALabel daLabel28;
        private System.Windows.Forms.RadioButton radioButton7;
        private Views.Control.LinePanel linePanel1;
    }
}
