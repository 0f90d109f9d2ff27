/*
 * Panel filled with the shared light-gray line color, used as a thin divider such as the 1 px
 * right edge inside NavButton.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DetectionSystem.Views.Control
{
    public class LinePanel: Panel
    {
        private System.ComponentModel.IContainer components = null;

        public LinePanel()
        {
            InitializeComponent();
            this.BackColor = CommonColor.LineColorWithLightGray;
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
            this.components = new System.ComponentModel.Container();
        }
    }
}
