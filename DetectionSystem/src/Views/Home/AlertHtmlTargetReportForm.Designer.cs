namespace DetectionSystem.Views.Home
{
    partial class AlertHtmlTargetReportForm
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_paint = new DetectionSystem.Views.Control.AlertButton();
            this.btn_save = new DetectionSystem.Views.Control.AlertButton();
            this.pl_content = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pl_content.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(829, 687);
            this.webBrowser.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pl_content, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(829, 727);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_paint);
            this.panel1.Controls.Add(this.btn_save);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(829, 40);
            this.panel1.TabIndex = 1;
            // 
            // btn_paint
            // 
            this.btn_paint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_paint.BackColor = System.Drawing.Color.White;
            this.btn_paint.FlatAppearance.BorderSize = 0;
            this.btn_paint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_paint.Font = ResourceCulture.GetFont(12f);
            this.btn_paint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_paint.Image = global::DetectionSystem.Properties.Resources.print;
            this.btn_paint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_paint.Location = new System.Drawing.Point(730, 5);
            this.btn_paint.Margin = new System.Windows.Forms.Padding(0);
            this.btn_paint.Name = "btn_paint";
            this.btn_paint.Size = new System.Drawing.Size(67, 30);
            this.btn_paint.TabIndex = 1;
            this.btn_paint.Text = ResourceCulture.GetString("reportHtmlFormPointTitle");
            this.btn_paint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_paint.UseVisualStyleBackColor = false;
            this.btn_paint.Click += new System.EventHandler(this.btn_paint_Click);
            // 
            // btn_save
            // 
            this.btn_save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_save.BackColor = System.Drawing.Color.White;
            this.btn_save.FlatAppearance.BorderSize = 0;
            this.btn_save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_save.Font = ResourceCulture.GetFont(12f);
            this.btn_save.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_save.Image = global::DetectionSystem.Properties.Resources.download;
            this.btn_save.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_save.Location = new System.Drawing.Point(577, 5);
            this.btn_save.Margin = new System.Windows.Forms.Padding(0);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(118, 30);
            this.btn_save.TabIndex = 0;
            this.btn_save.Text = ResourceCulture.GetString("reportHtmlFormSaveAsPdfTitle");
            this.btn_save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_save.UseVisualStyleBackColor = false;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // pl_content
            // 
            this.pl_content.Controls.Add(this.webBrowser);
            this.pl_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_content.Location = new System.Drawing.Point(0, 40);
            this.pl_content.Margin = new System.Windows.Forms.Padding(0);
            this.pl_content.Name = "pl_content";
            this.pl_content.Size = new System.Drawing.Size(829, 687);
            this.pl_content.TabIndex = 2;
            // 
            // AlertHtmlTargetReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(829, 727);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AlertHtmlTargetReportForm";
            this.Text = ResourceCulture.GetString("reportHtmlFormReportDetailTitle");
            this.Title = ResourceCulture.GetString("reportHtmlFormReportDetailTitle");
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pl_content.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private DetectionSystem.Views.Control.AlertButton btn_paint;
        private DetectionSystem.Views.Control.AlertButton btn_save;
        private System.Windows.Forms.Panel pl_content;
    }
}
