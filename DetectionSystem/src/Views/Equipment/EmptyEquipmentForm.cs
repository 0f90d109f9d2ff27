/*
 * An empty-state form with the icon docked at the top and the message label filling the rest.
 */
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Control;

namespace DetectionSystem.Views.Equipment
{
    /// <summary>The device lists' empty state: an icon over a message, the top of AlertBaseOKForm.</summary>
    public class EmptyEquipmentForm : Form
    {
        public DALabel contentLabel;
        public PictureBox iconPicture;

        public EmptyEquipmentForm()
        {
            BackColor = Color.White;
            iconPicture = new PictureBox { Dock = DockStyle.Top, Height = 120, SizeMode = PictureBoxSizeMode.CenterImage, BackColor = Color.White };
            contentLabel = new DALabel { Dock = DockStyle.Fill, TextAlign = ContentAlignment.TopCenter, Font = ResourceCulture.GetFont(12f) };
            // The label is added before the icon because docking lays out the last-added control
            // first, so the icon takes its 120 pixels and the label fills what remains.
            Controls.Add(contentLabel);
            Controls.Add(iconPicture);
        }
    }
}
