using System.Windows.Forms;
using System.Drawing;

namespace OtherSystem
{
    /// <summary>
    /// A flat filled button: blue background, white text, no border. Callers set their own
    /// colours, font and size over these defaults.
    /// </summary>
    public class DAButton : Button
    {
        Color _blue = Color.FromArgb(0,141,255);

        public DAButton()
            : base()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.BackColor = _blue;
            this.ForeColor = Color.White;
            this.FlatAppearance.BorderSize = 0;
            this.UseVisualStyleBackColor = false;
            this.Height = 30;
            this.Font = new System.Drawing.Font("宋体", 12f);
        }
    }
}
