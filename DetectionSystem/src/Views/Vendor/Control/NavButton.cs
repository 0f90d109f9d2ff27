/*
 * Clickable navigation item made of a colored marker panel, an icon and a title label, with a 1 px
 * divider on the right. Checked paints the marker and title in the main blue or resets them, and
 * hovering shades the title and icon. A click applies the checked look and, if a handler is set,
 * reports the item by parsing the control's Tag into NavLabelType.
 */
using DetectionSystem.Control;
using DetectionSystem.Views.Control;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Views.Vendor.Control
{
    public class NavButton: UserControl
    {
        public enum NavLabelType
        {
            /// <summary>
            /// Values start at 1000 and rise by one, so a Tag of "1000" or "NavLabelTypeLung" both
            /// parse to this entry.
            /// </summary>
            NavLabelTypeLung = 1000,
            NavLabelTypePatientInfo,
            NavLabelTypeInspection,
            NavLabelTypeReportHistory,
            NavLabelTypeQuestionnaire,
            NavLabelTypeBronchial,
            NavLabelTypeInspectionReport,
            NavLabelTypeDeviceManager,
            NavLabelTypeAnnotationReport,
            NavLabelTypeMessageCenter
        } 

        public delegate void OnClickHandler(NavLabelType type);

        public OnClickHandler OnLabelClick;
        public NavButton()
        {
            InitializeComponent();

            this.Checked = false;

            // Set after InitializeComponent, so it replaces the font the designer code gives
            // titleLabel.
            this.titleLabel.Font = ResourceCulture.GetFont(11.25f, FontStyle.Bold);
        }

        /// <summary>
        /// Write-only: the state lives only in the colors, so callers cannot read it back.
        /// </summary>
        public Boolean Checked
        {
            set { 
                if (value)
                {
                    colorPanel.BackColor = CommonColor.MainColorWithJaldeVexBlue;
                    titleLabel.ForeColor = CommonColor.MainColorWithJaldeVexBlue;
                }
                else
                {
                    // When unchecked, the marker takes the control's own background and blends in.
                    colorPanel.BackColor = this.BackColor;
                    titleLabel.ForeColor = Color.Black;
                }
                
            }
        }

        public String Title
        {
            set { titleLabel.Text = value; }
        }

        public Image IconImage
        {
            set { pictureBox1.Image = value; }
        }

        private void titleLabel_MouseEnter(object sender, EventArgs e)
        {
            titleLabel.BackColor = CommonColor.ButtonColorWithBreathDarkGray;
            pictureBox1.BackColor = CommonColor.ButtonColorWithBreathDarkGray;
        }

        private void titleLabel_MouseLeave(object sender, EventArgs e)
        {
            titleLabel.BackColor = this.BackColor;
            pictureBox1.BackColor = this.BackColor;
        }

        private void titleLabel_Click(object sender, EventArgs e)
        {
            // Sets only this item's checked look; other items are left as they are.
            colorPanel.BackColor = CommonColor.MainColorWithJaldeVexBlue;
            titleLabel.ForeColor = CommonColor.MainColorWithJaldeVexBlue;
            if (OnLabelClick != null)
            {
                // Tag must be non-null and its text must name or number a NavLabelType member, or
                // this line throws.
                NavLabelType type = (NavLabelType)Enum.Parse(typeof(NavLabelType), this.Tag.ToString());
                OnLabelClick(type);
            }
        }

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
            this.colorPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.linePanel1 = new DetectionSystem.Views.Control.LinePanel();
            this.titleLabel = new DetectionSystem.Control.DALabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // colorPanel
            // 
            this.colorPanel.BackColor = System.Drawing.SystemColors.Control;
            this.colorPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.colorPanel.Location = new System.Drawing.Point(0, 0);
            this.colorPanel.Margin = new System.Windows.Forms.Padding(0);
            this.colorPanel.Name = "colorPanel";
            this.colorPanel.Size = new System.Drawing.Size(0, 43);
            this.colorPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.linePanel1);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.pictureBox1);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(369, 43);
            this.contentPanel.TabIndex = 1;
            // 
            // linePanel1
            // 
            this.linePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.linePanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.linePanel1.Location = new System.Drawing.Point(368, 0);
            this.linePanel1.Name = "linePanel1";
            this.linePanel1.Size = new System.Drawing.Size(1, 43);
            this.linePanel1.TabIndex = 2;
            // 
            // titleLabel
            // 
            this.titleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titleLabel.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(369, 43);
            this.titleLabel.TabIndex = 1;
            this.titleLabel.Text = "daLabel1";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.titleLabel.Click += new System.EventHandler(this.titleLabel_Click);
            this.titleLabel.MouseEnter += new System.EventHandler(this.titleLabel_MouseEnter);
            this.titleLabel.MouseLeave += new System.EventHandler(this.titleLabel_MouseLeave);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(0, 43);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // NavButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.colorPanel);
            this.Name = "NavButton";
            this.Size = new System.Drawing.Size(369, 43);
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel colorPanel;
        private System.Windows.Forms.Panel contentPanel;
        private DetectionSystem.Control.DALabel titleLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private LinePanel linePanel1;
    }
}
