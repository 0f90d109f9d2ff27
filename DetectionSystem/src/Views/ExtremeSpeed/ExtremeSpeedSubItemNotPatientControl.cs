/*
 * Fills a tile's detail area with a centred standby image while its slot has a device but no
 * sheet.
 */
using System.Windows.Forms;

namespace DetectionSystem.Views.ExtremeSpeed
{
    /// <summary>
    /// 极速测试，无病人时
    /// </summary>
    public partial class ExtremeSpeedSubItemNotPatientControl : UserControl
    {
        public ExtremeSpeedSubItemNotPatientControl()
        {
            InitializeComponent();
        }
    }
}
