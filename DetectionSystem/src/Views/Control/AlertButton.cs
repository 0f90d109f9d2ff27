using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Views.Control
{
    /// <summary>A flat borderless button, its image above its text (the quit and tool buttons of the dialogs).</summary>
    public class AlertButton : Button
    {
        public AlertButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            BackColor = Color.White;
            ImageAlign = ContentAlignment.TopCenter;
            TextAlign = ContentAlignment.BottomCenter;
            TextImageRelation = TextImageRelation.ImageAboveText;
            UseVisualStyleBackColor = false;
        }
    }
}
