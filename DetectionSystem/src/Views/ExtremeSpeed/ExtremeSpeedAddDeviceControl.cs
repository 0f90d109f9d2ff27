/*
 * A white tile with one button centred in it. Clicking the button parses the control's Tag as an
 * integer and passes that number to AddDeviceAction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Views.ExtremeSpeed
{
    /// <summary>
    /// 极速测试，无设备时
    /// The tile's add-device prompt (Tag 2000 + slot): its button hands the Tag to AddDeviceAction.
    /// </summary>
    public class ExtremeSpeedAddDeviceControl : UserControl
    {
        public delegate void AddDeviceActionHandler(int tag);
        public AddDeviceActionHandler AddDeviceAction;

        public ExtremeSpeedAddDeviceControl()
        {
            Button btn_add = new OtherSystem.BorderButton { Text = "+ 添加设备", Size = new Size(130, 36), Font = ResourceCulture.GetFont(12F), Anchor = AnchorStyles.None };
            // Tag must hold an integer string by the time of the click. Nothing is invoked while
            // AddDeviceAction is unset.
            btn_add.Click += (s, e) => AddDeviceAction?.Invoke(int.Parse(Tag.ToString()));
            Controls.Add(btn_add);
            BackColor = Color.White;
            // The button is centred only on SizeChanged. For example, a 300×200 tile places the
            // 130×36 button at (85, 82).
            SizeChanged += (s, e) => btn_add.Location = new Point((Width - btn_add.Width) / 2, (Height - btn_add.Height) / 2);
        }
    }
}
