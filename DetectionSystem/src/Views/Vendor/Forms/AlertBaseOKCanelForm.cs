using System;
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Control;

namespace DetectionSystem.Views.Vendor.Forms
{
    /// <summary>
    /// AlertBaseOKForm with two buttons. The buttons do not close the dialog: the caller's Click
    /// handlers do.
    /// </summary>
    public class AlertBaseOKCanelForm : AlertBaseForm
    {
        public DALabel contentLabel;
        public PictureBox iconPicture;
        public OtherSystem.BorderButton LeftButton;
        public OtherSystem.DAButton RightButton;
        private Panel buttonPanel;

        public string NormalError
        {
            set
            {
                Title = ResourceCulture.GetString("mainFormNoteTitle");
                contentLabel.Text = value;
                iconPicture.Image = global::DetectionSystem.Properties.Resources.caveat_red;
            }
        }

        public AlertBaseOKCanelForm()
        {
            iconPicture = new PictureBox { Dock = DockStyle.Top, Height = 100, SizeMode = PictureBoxSizeMode.CenterImage, BackColor = Color.White };
            contentLabel = new DALabel { Dock = DockStyle.Fill, TextAlign = ContentAlignment.TopCenter, Font = ResourceCulture.GetFont(10.5F) };
            LeftButton = new OtherSystem.BorderButton { Size = new Size(130, 30), Font = ResourceCulture.GetFont(10.5F) };
            LeftButton.DefaultColor = CommonColor.MainColorWithJaldeVexBlue;
            RightButton = new OtherSystem.DAButton { Size = new Size(130, 30), Font = ResourceCulture.GetFont(10.5F), BackColor = CommonColor.MainColorWithJaldeVexBlue, ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
            RightButton.FlatAppearance.BorderSize = 0;
            buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 50 };
            buttonPanel.Controls.Add(LeftButton);
            buttonPanel.Controls.Add(RightButton);
            buttonPanel.SizeChanged += (s, e) => ReloadButtonLocationAndSize();
            Controls.Add(contentLabel);
            Controls.Add(iconPicture);
            Controls.Add(buttonPanel);
            ClientSize = new Size(334, 241);
            KeyPreview = true;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
        }

        /// <summary>Widens both buttons to their texts and centres them side by side.</summary>
        public void ReloadButtonLocationAndSize()
        {
            using (Graphics g = CreateGraphics())
            {
                int width = 130;
                foreach (Button button in new Button[] { LeftButton, RightButton })
                {
                    width = Math.Max(width, (int)g.MeasureString(button.Text ?? "", button.Font).Width + 30);
                }
                LeftButton.Width = RightButton.Width = width;
            }
            int left = (buttonPanel.Width - 2 * LeftButton.Width - 20) / 2;
            LeftButton.Location = new Point(left, 10);
            RightButton.Location = new Point(left + LeftButton.Width + 20, 10);
        }

        private Timer closeRetry;

        /// <summary>
        /// Under Mono a Close that arrives while another modal dialog is the active form (the
        /// callers close this one from dialogs opened by its buttons) is dropped, and the dialog
        /// would stay up; it is tried again until the dialog closes.
        /// </summary>
        public new void Close()
        {
            base.Close();
            if (Visible && closeRetry == null)
            {
                closeRetry = new Timer { Interval = 200 };
                closeRetry.Tick += (s, e) => base.Close();
                FormClosed += (s, e) => closeRetry.Stop();
                closeRetry.Start();
            }
        }
    }
}
