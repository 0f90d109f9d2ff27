using System;
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Control;

namespace DetectionSystem.Views.ExtremeSpeed
{
    /// <summary>
    /// 极速测试页左侧的仪器位按钮
    /// One device slot on the page's left side (Tag 1000 + slot): its title, and a button, enabled
    /// while the slot's device is free, that hands the slot to UseAction.
    /// </summary>
    public class ExtremeSpeedDeviceItemControl : UserControl
    {
        public delegate void UseActionHandler(int tag);
        public UseActionHandler UseAction;

        private DALabel lbl_title;
        private OtherSystem.DAButton btn_use;

        public string Title
        {
            get { return lbl_title.Text; }
            set { lbl_title.Text = value; }
        }

        public bool BtnEnabled
        {
            get { return btn_use.Enabled; }
            set
            {
                btn_use.Enabled = value;
                btn_use.BackColor = value ? CommonColor.MainColorWithJaldeVexBlue : CommonColor.ButtonColorWithBreathDarkGray;
            }
        }

        public ExtremeSpeedDeviceItemControl()
        {
            lbl_title = new DALabel { Dock = DockStyle.Top, Height = 22 };
            btn_use = new OtherSystem.DAButton { Dock = DockStyle.Fill, Text = "使用", Font = ResourceCulture.GetFont(10.5F) };
            btn_use.Click += (s, e) => UseAction?.Invoke(int.Parse(Tag.ToString()));
            Controls.Add(btn_use);
            Controls.Add(lbl_title);
            Dock = DockStyle.Fill;
            BackColor = Color.White;
        }
    }
}
