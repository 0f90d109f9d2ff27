/*
 * Status dialog for data synchronisation, made of a top icon, the message filling the middle, an
 * optional time line and an optional bottom bar holding one button. Content, SycTime,
 * CancelButtonText, ShowTime and ShowBottom write straight through to the child controls, and
 * ImageTypeEnum swaps the icon. The button only invokes CancelBindingLister; it never closes the
 * form itself, so whatever the caller assigns there decides what happens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Control;

namespace DetectionSystem.Views.Vendor.Forms
{
    /// <summary>
    /// Shown while data syncs: an icon (loading or error), the message, the last sync time when
    /// ShowTime, and when ShowBottom a button that calls CancelBindingLister.
    /// </summary>
    public class SycDataLodingForm : AlertBaseForm
    {
        public enum ImageType { ImageTypeLoding, ImageTypeError }

        /// <summary>
        /// Null by default, in which case the button does nothing.
        /// </summary>
        public Action CancelBindingLister;
        private readonly PictureBox iconPicture = new PictureBox();
        private readonly DALabel contentLabel = new DALabel();
        private readonly DALabel timeLabel = new DALabel();
        private readonly Panel bottomPanel = new Panel();
        private readonly OtherSystem.DAButton cancelButton = new OtherSystem.DAButton();
        private ImageType _imageType;

        public SycDataLodingForm()
        {
            iconPicture.Dock = DockStyle.Top;
            iconPicture.Height = 100;
            iconPicture.SizeMode = PictureBoxSizeMode.CenterImage;
            contentLabel.Dock = DockStyle.Fill;
            contentLabel.TextAlign = ContentAlignment.TopCenter;
            contentLabel.Font = ResourceCulture.GetFont(10.5f);
            timeLabel.Dock = DockStyle.Bottom;
            timeLabel.Height = 24;
            timeLabel.TextAlign = ContentAlignment.MiddleCenter;
            timeLabel.ForeColor = CommonColor.TextColorWithBreathDarkGray;
            timeLabel.Font = ResourceCulture.GetFont(9f);
            bottomPanel.Dock = DockStyle.Bottom;
            bottomPanel.Height = 50;
            cancelButton.Size = new Size(150, 30);
            // An x of 92 centres the 150-pixel button in the 334-pixel client width: (334 − 150) /
            // 2 = 92.
            cancelButton.Location = new Point(92, 10);
            cancelButton.BackColor = CommonColor.MainColorWithJaldeVexBlue;
            cancelButton.ForeColor = Color.White;
            cancelButton.FlatStyle = FlatStyle.Flat;
            cancelButton.FlatAppearance.BorderSize = 0;
            cancelButton.Font = ResourceCulture.GetFont(10.5f);
            cancelButton.Click += (s, e) => CancelBindingLister?.Invoke();
            bottomPanel.Controls.Add(cancelButton);
            // Docking is resolved from the last-added control backwards. The bottom panel and the
            // icon claim their edges first, the time label then sits above the bottom panel, and
            // the content label, added first, fills the rest.
            Controls.Add(contentLabel);
            Controls.Add(timeLabel);
            Controls.Add(iconPicture);
            Controls.Add(bottomPanel);
            ClientSize = new Size(334, 241);
            // Defaults are the loading icon with the bottom bar and time line hidden. Setting
            // these through the properties loads the image right away.
            ImageTypeEnum = ImageType.ImageTypeLoding;
            ShowBottom = false;
            ShowTime = false;
        }

        public string Content
        {
            get { return contentLabel.Text; }
            set { contentLabel.Text = value; }
        }

        public string SycTime
        {
            get { return timeLabel.Text; }
            set { timeLabel.Text = value; }
        }

        public string CancelButtonText
        {
            get { return cancelButton.Text; }
            set { cancelButton.Text = value; }
        }

        public bool ShowBottom
        {
            get { return bottomPanel.Visible; }
            set { bottomPanel.Visible = value; }
        }

        public bool ShowTime
        {
            get { return timeLabel.Visible; }
            set { timeLabel.Visible = value; }
        }

        public ImageType ImageTypeEnum
        {
            get { return _imageType; }
            set
            {
                _imageType = value;
                // Any value other than ImageTypeError shows the loading image.
                iconPicture.Image = value == ImageType.ImageTypeError ? global::DetectionSystem.Properties.Resources.caveat_red : global::DetectionSystem.Properties.Resources.loading;
            }
        }
    }
}
