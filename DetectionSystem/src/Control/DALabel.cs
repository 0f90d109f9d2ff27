/*
 * Label preset with centred text and a 10.5 pt font from ResourceCulture, set in the constructor
 * so later property assignments can override it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Control
{
    public class DALabel: Label
    {
        public DALabel()
        {
            InitializeComponent();
            this.TextAlign = ContentAlignment.MiddleCenter;

            this.Font = ResourceCulture.GetFont(10.5f);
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
            this.SuspendLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
    }
}
