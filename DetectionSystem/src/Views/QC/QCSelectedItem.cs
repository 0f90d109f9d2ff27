/*
 * Builds a fixed 165 by 50 clickable tile with a 50-pixel icon strip on the left and a caption
 * filling the rest. Clicks on the icon, the caption or the tile itself all go to one handler,
 * which re-raises them as QCSelectedItemClick. Icon and Content are write-only and pass straight
 * to the child controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Control;

namespace DetectionSystem.Views.QC
{
    /// <summary>
    /// A QC hub tile: icon and caption. A click anywhere on it raises QCSelectedItemClick with the
    /// tile as sender, so the handler reads the tile's Tag.
    /// </summary>
    public class QCSelectedItem : UserControl
    {
        private PictureBox pb_icon;

        private DALabel lbl_content;

        public event EventHandler QCSelectedItemClick;

        public Image Icon
        {
            set { pb_icon.Image = value; }
        }

        public string Content
        {
            set { lbl_content.Text = value; }
        }

        public QCSelectedItem()
        {
            pb_icon = new PictureBox { Dock = DockStyle.Left, Width = 50, SizeMode = PictureBoxSizeMode.CenterImage };
            lbl_content = new DALabel { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Font = ResourceCulture.GetFont(10.5F) };
            // The label is added before the icon so the icon, later in the collection, docks first
            // and takes its 50 pixels before Fill takes the remaining width.
            Controls.Add(lbl_content);
            Controls.Add(pb_icon);
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
            Cursor = Cursors.Hand;
            Size = new Size(165, 50);
            // Child controls do not pass clicks to their parent, so each one is wired to the same
            // handler.
            pb_icon.Click += Item_Click;
            lbl_content.Click += Item_Click;
            Click += Item_Click;
        }

        private void Item_Click(object sender, EventArgs e)
        {
            if (QCSelectedItemClick != null)
            {
                QCSelectedItemClick(this, e);
            }
        }
    }
}
