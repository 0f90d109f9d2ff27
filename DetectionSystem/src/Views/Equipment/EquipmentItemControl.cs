using System;
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Control;

namespace DetectionSystem.Views.Equipment
{
    /// <summary>
    /// One row of a device list: the device name and a connect/disconnect button. The lists
    /// decide the action by the button text, so the connectable states show exactly the
    /// "deviceListFormConnectTitle" text.
    /// </summary>
    public class EquipmentItemControl : UserControl
    {
        public enum EquipmentState
        {
            EquipmentStateUnLink,
            EquipmentStateHasLink,
            EquipmentStateCannotLink,
            EquipmentStateHasUnLink
        }

        public delegate void OperateButtonActionHandler(int tag, string text);

        /// <summary>
        /// Called on a button click with this row's Tag and the button text. The PF-280 list
        /// attaches its own Click to operateButton instead.
        /// </summary>
        public OperateButtonActionHandler OperateButtonAction;

        public OtherSystem.DAButton operateButton;

        private DALabel lbl_name;

        public string EquipmentName
        {
            set { lbl_name.Text = value; }
        }

        public EquipmentState EquipmentLinkState
        {
            set
            {
                bool linked = value == EquipmentState.EquipmentStateHasLink;
                lbl_name.ForeColor = linked ? CommonColor.TextColorWithBreathBlue : Color.Black;
                operateButton.Text = ResourceCulture.GetString(linked ? "deviceListFormDeviceDisconnectTitle" : "deviceListFormConnectTitle");
                // While another device is linked, this one cannot be connected.
                operateButton.Enabled = value != EquipmentState.EquipmentStateCannotLink;
                operateButton.BackColor = linked ? CommonColor.AdjuvantColorWithBreathRed : (operateButton.Enabled ? CommonColor.MainColorWithJaldeVexBlue : CommonColor.TextColorWithBreathLightGray);
            }
        }

        public EquipmentItemControl()
        {
            // Sized before the anchored children are added, so they keep their places.
            Size = new Size(480, 50);
            lbl_name = new DALabel { Location = new Point(20, 0), Size = new Size(330, 49), TextAlign = ContentAlignment.MiddleLeft, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
            operateButton = new OtherSystem.DAButton { Size = new Size(100, 30), Location = new Point(360, 10), Anchor = AnchorStyles.Right | AnchorStyles.Top };
            operateButton.Font = ResourceCulture.GetFont(10.5F);
            operateButton.Click += operateButton_Click;
            Panel pl_line = new Panel { Dock = DockStyle.Bottom, Height = 1, BackColor = CommonColor.LineColorWithLightGray };
            Controls.Add(lbl_name);
            Controls.Add(operateButton);
            Controls.Add(pl_line);
            BackColor = Color.White;
            EquipmentLinkState = EquipmentState.EquipmentStateUnLink;
        }

        private void operateButton_Click(object sender, EventArgs e)
        {
            if (OperateButtonAction != null)
            {
                OperateButtonAction(Convert.ToInt32(Tag), operateButton.Text);
            }
        }
    }
}
