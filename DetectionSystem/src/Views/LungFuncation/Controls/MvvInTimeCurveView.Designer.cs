namespace DetectionSystem.Views.LungFuncation.Controls
{
    partial class MvvInTimeCurveView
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel4 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chartMvvTimeCurve = new DetectionSystem.Views.LungFuncation.Controls.DefCurveChartView();
            this.chartVolumeTimeCurve = new DetectionSystem.Views.LungFuncation.Controls.DefCurveChartView();
            this.linePanel2 = new DetectionSystem.Views.Control.LinePanel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.daLabel2 = new DetectionSystem.Control.DALabel();
            this.panel4.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.tableLayoutPanel1);
            this.panel4.Controls.Add(this.linePanel2);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(649, 520);
            this.panel4.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.chartMvvTimeCurve, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.chartVolumeTimeCurve, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 31);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 68F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(649, 489);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // chartMvvTimeCurve
            // 
            this.chartMvvTimeCurve.BackColor = System.Drawing.Color.White;
            this.chartMvvTimeCurve.Config = null;
            this.chartMvvTimeCurve.Curves = null;
            this.chartMvvTimeCurve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartMvvTimeCurve.Location = new System.Drawing.Point(0, 156);
            this.chartMvvTimeCurve.Margin = new System.Windows.Forms.Padding(0);
            this.chartMvvTimeCurve.Name = "chartMvvTimeCurve";
            this.chartMvvTimeCurve.Size = new System.Drawing.Size(649, 333);
            this.chartMvvTimeCurve.TabIndex = 7;
            // 
            // chartVolumeTimeCurve
            // 
            this.chartVolumeTimeCurve.BackColor = System.Drawing.Color.White;
            this.chartVolumeTimeCurve.Config = null;
            this.chartVolumeTimeCurve.Curves = null;
            this.chartVolumeTimeCurve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartVolumeTimeCurve.Location = new System.Drawing.Point(0, 0);
            this.chartVolumeTimeCurve.Margin = new System.Windows.Forms.Padding(0);
            this.chartVolumeTimeCurve.Name = "chartVolumeTimeCurve";
            this.chartVolumeTimeCurve.Size = new System.Drawing.Size(649, 156);
            this.chartVolumeTimeCurve.TabIndex = 6;
            // 
            // linePanel2
            // 
            this.linePanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.linePanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel2.Location = new System.Drawing.Point(0, 30);
            this.linePanel2.Name = "linePanel2";
            this.linePanel2.Size = new System.Drawing.Size(649, 1);
            this.linePanel2.TabIndex = 2;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.daLabel2);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(649, 30);
            this.panel5.TabIndex = 1;
            // 
            // daLabel2
            // 
            this.daLabel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.daLabel2.Font = ResourceCulture.GetFont(12F);
            this.daLabel2.Location = new System.Drawing.Point(0, 0);
            this.daLabel2.Name = "daLabel2";
            this.daLabel2.Size = new System.Drawing.Size(97, 30);
            this.daLabel2.TabIndex = 0;
            this.daLabel2.Text = "V-T " + ResourceCulture.GetString("systemSettingFormCurveTitle");
            this.daLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MvvInTimeCurveView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel4);
            this.Name = "MvvInTimeCurveView";
            this.Size = new System.Drawing.Size(649, 520);
            this.panel4.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel4;
        private Views.Control.LinePanel linePanel2;
        private System.Windows.Forms.Panel panel5;
        private DetectionSystem.Control.DALabel daLabel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public DefCurveChartView chartVolumeTimeCurve;
        public DefCurveChartView chartMvvTimeCurve;
    }
}
