namespace DetectionSystem
{
    partial class DevToolsForm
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
            this.components = new System.ComponentModel.Container();
            this.btn_drawSample = new System.Windows.Forms.Button();
            this.tb_hiddenKeys = new DetectionSystem.Control.DATextBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelEx1 = new DetectionSystem.Views.Vendor.Control.PanelEx(this.components);
            this.btn_importExcelToResx = new System.Windows.Forms.Button();
            this.btn_exportResxToExcel = new System.Windows.Forms.Button();
            this.pl_curve = new System.Windows.Forms.Panel();
            this.btn_replaceHtmlText = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_drawSample
            // 
            this.btn_drawSample.Location = new System.Drawing.Point(3, 3);
            this.btn_drawSample.Name = "btn_drawSample";
            this.btn_drawSample.Size = new System.Drawing.Size(111, 44);
            this.btn_drawSample.TabIndex = 0;
            this.btn_drawSample.Text = "button1";
            this.btn_drawSample.UseVisualStyleBackColor = true;
            this.btn_drawSample.Click += new System.EventHandler(this.btn_drawSample_Click);
            // 
            // tb_hiddenKeys
            // 
            this.tb_hiddenKeys.Font = new System.Drawing.Font("宋体", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_hiddenKeys.ForeColor = System.Drawing.Color.White;
            this.tb_hiddenKeys.Location = new System.Drawing.Point(3, 319);
            this.tb_hiddenKeys.Multiline = true;
            this.tb_hiddenKeys.Name = "tb_hiddenKeys";
            this.tb_hiddenKeys.Placeholder = null;
            this.tb_hiddenKeys.SecureTextEntry = false;
            this.tb_hiddenKeys.Size = new System.Drawing.Size(111, 15);
            this.tb_hiddenKeys.TabIndex = 1;
            this.tb_hiddenKeys.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_hiddenKeys_KeyDown);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(374, 319);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(113, 15);
            this.richTextBox1.TabIndex = 3;
            this.richTextBox1.Text = "";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btn_drawSample, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_hiddenKeys, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.richTextBox1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panelEx1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 313);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(743, 337);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(374, 161);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(366, 152);
            this.panel1.TabIndex = 6;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // panelEx1
            // 
            this.panelEx1.BorderColor = System.Drawing.Color.Black;
            this.panelEx1.BorderSize = 1;
            this.panelEx1.Controls.Add(this.btn_replaceHtmlText);
            this.panelEx1.Controls.Add(this.btn_importExcelToResx);
            this.panelEx1.Controls.Add(this.btn_exportResxToExcel);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(3, 161);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(365, 152);
            this.panelEx1.TabIndex = 8;
            // 
            // btn_importExcelToResx
            // 
            this.btn_importExcelToResx.Location = new System.Drawing.Point(3, 72);
            this.btn_importExcelToResx.Name = "btn_importExcelToResx";
            this.btn_importExcelToResx.Size = new System.Drawing.Size(143, 44);
            this.btn_importExcelToResx.TabIndex = 8;
            this.btn_importExcelToResx.Text = "excel转成资源文件";
            this.btn_importExcelToResx.UseVisualStyleBackColor = true;
            this.btn_importExcelToResx.Click += new System.EventHandler(this.btn_importExcelToResx_Click);
            // 
            // btn_exportResxToExcel
            // 
            this.btn_exportResxToExcel.Location = new System.Drawing.Point(3, 3);
            this.btn_exportResxToExcel.Name = "btn_exportResxToExcel";
            this.btn_exportResxToExcel.Size = new System.Drawing.Size(143, 44);
            this.btn_exportResxToExcel.TabIndex = 7;
            this.btn_exportResxToExcel.Text = "资源文件转出excel";
            this.btn_exportResxToExcel.UseVisualStyleBackColor = true;
            this.btn_exportResxToExcel.Click += new System.EventHandler(this.btn_exportResxToExcel_Click);
            // 
            // pl_curve
            // 
            this.pl_curve.BackColor = System.Drawing.Color.White;
            this.pl_curve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_curve.Location = new System.Drawing.Point(0, 0);
            this.pl_curve.Name = "pl_curve";
            this.pl_curve.Size = new System.Drawing.Size(743, 313);
            this.pl_curve.TabIndex = 5;
            // 
            // btn_replaceHtmlText
            // 
            this.btn_replaceHtmlText.Location = new System.Drawing.Point(174, 4);
            this.btn_replaceHtmlText.Name = "btn_replaceHtmlText";
            this.btn_replaceHtmlText.Size = new System.Drawing.Size(143, 43);
            this.btn_replaceHtmlText.TabIndex = 9;
            this.btn_replaceHtmlText.Text = "批量替换html中的中文";
            this.btn_replaceHtmlText.UseVisualStyleBackColor = true;
            this.btn_replaceHtmlText.Click += new System.EventHandler(this.btn_replaceHtmlText_Click);
            // 
            // DevToolsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(743, 650);
            this.Controls.Add(this.pl_curve);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DevToolsForm";
            this.Text = "Form5";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DevToolsForm_Paint);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Views.LungFuncation.Controls.SymmetryCurveChartView sampleChart;
        private System.Windows.Forms.Button btn_drawSample;
        private Control.DATextBox tb_hiddenKeys;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pl_curve;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btn_exportResxToExcel;
        private Views.Vendor.Control.PanelEx panelEx1;
        private System.Windows.Forms.Button btn_importExcelToResx;
        private System.Windows.Forms.Button btn_replaceHtmlText;
    }
}
