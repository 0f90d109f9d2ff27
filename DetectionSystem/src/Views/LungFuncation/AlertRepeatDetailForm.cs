/*
 * Dialog that shows one localized text in a padded, top-left aligned label filling the client
 * area, under a localized title. It has no logic or callbacks.
 */
using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Views.Vendor.Forms;

namespace DetectionSystem.Views.LungFuncation
{
    /// <summary>
    /// 质量等级说明：PfmRecordTool.GetQualityLevel 的 A–F 分级规则。
    /// </summary>
    public class AlertRepeatDetailForm : AlertBaseForm
    {
        public AlertRepeatDetailForm()
        {
            DetectionSystem.Control.DALabel label = new DetectionSystem.Control.DALabel();
            label.Dock = DockStyle.Fill;
            // Padding of 30 left and right and 20 top and bottom leaves a 500×260 text area inside
            // the 560×300 client size.
            label.Padding = new Padding(30, 20, 30, 20);
            label.Font = ResourceCulture.GetFont(10.5f);
            label.TextAlign = ContentAlignment.TopLeft;
            label.Text = ResourceCulture.GetString("repeatDetailFormContentTitle");
            this.ClientSize = new Size(560, 300);
            this.Controls.Add(label);
            this.Name = "AlertRepeatDetailForm";
            this.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestQuTitle");
            this.Title = this.Text;
        }
    }
}
