/*
 * Shows a fixed sample report image, picked by a numeric tag, under a matching title, in a window
 * sized to nearly the full screen height.
 */
using DetectionSystem.Control;
using System.Windows.Forms;

namespace DetectionSystem.Views.Home
{
    public partial class AlertPreviewForm : Vendor.Forms.AlertBaseForm
    {
        public AlertPreviewForm(int tag)
        {
            InitializeComponent();
            // Height is the primary screen's working-area height less 40 pixels; a 1040-pixel
            // working area gives 1000.
            int height = Screen.PrimaryScreen.WorkingArea.Height;
            Height = height - 40;
            string r = "";
            System.Drawing.Image spec = null;
            // Tags 1000, 1001, 1003 and 1004 pick an English image when the language is English
            // and the default image otherwise. Tags 1002 and 1005 use fixed titles and have no
            // English image. Any other tag leaves the title empty and the image null.
            switch (tag)
            {
                case 1000:
                    r = ResourceCulture.GetString("previewFormSpecificationFvcTitle");
                    if (ResourceCulture.language == ResourceCulture.Language.English)
                    {
                        spec = Properties.Resources.Specification_Fvc_en;
                    }
                    else
                    {
                        spec = Properties.Resources.Specification_Fvc;
                    }
                    break;
                case 1001:
                    r = ResourceCulture.GetString("previewFormNormalFvcTitle");
                    if (ResourceCulture.language == ResourceCulture.Language.English)
                    {
                        spec = Properties.Resources.Normal_Fvc_en;
                    }
                    else
                    {
                        spec = Properties.Resources.Normal_Fvc;
                    }
                    break;
                case 1002:
                    r = "【定制版】肺通气功能检查报告";
                    spec = Properties.Resources.Custorm1_Fvc;
                    break;
                case 1003:
                    r = ResourceCulture.GetString("previewFormSpecificationBroTitle");
                    if (ResourceCulture.language == ResourceCulture.Language.English)
                    {
                        spec = Properties.Resources.Specification_Bro_en;
                    }
                    else
                    {
                        spec = Properties.Resources.Specification_Bro;
                    }
                    break;
                case 1004:
                    r = ResourceCulture.GetString("previewFormNormalBroTitle");
                    if (ResourceCulture.language == ResourceCulture.Language.English)
                    {
                        spec = Properties.Resources.Normal_Bro_en;
                    }
                    else
                    {
                        spec = Properties.Resources.Normal_Bro;
                    }
                    break;
                case 1005:
                    // The title is the same either way; the role check only decides which of the
                    // two images is shown.
                    if (Tool.ToolManager.CanOperate(BasicModule.GlobalAttributes.RoleStr, Tool.ToolManager.RoleOperate.出具CompleteBro报告))
                    {
                        r = "【定制版】支气管舒张试验报告";
                        spec = Properties.Resources.Custorm2_Bro;
                    }
                    else
                    {
                        r = "【定制版】支气管舒张试验报告";
                        spec = Properties.Resources.Custorm1_Bro;
                    }
                    break;
            }
            Title = r;
            // For an unknown tag spec is still null, which clears the image the designer set.
            pb_content.Image = spec;
        }
    }
}
