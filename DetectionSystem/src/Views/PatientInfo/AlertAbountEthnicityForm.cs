using System.Drawing;
using System.Windows.Forms;
using DetectionSystem.Control;
using DetectionSystem.Views.Vendor.Forms;

namespace DetectionSystem.Views.PatientInfo
{
    /// <summary>
    /// Help for the ethnicity field of the patient record: the ethnicities to choose from, in the
    /// order of the combo box (stored as 1 to 5).
    /// </summary>
    public class AlertAbountEthnicityForm : AlertBaseForm
    {
        public AlertAbountEthnicityForm()
        {
            Title = ResourceCulture.GetString("editPatientEthnicityFormTitle");
            string[] ethnicitys = new string[] { "caucasiansTsm", "afrAmTsm", "nEastAsiaTsm", "sEastAsiaTsm", "othermixedTsm" };
            string text = "";
            for (int i = 0; i < ethnicitys.Length; i++)
            {
                text += (i + 1) + ". " + ResourceCulture.GetString(ethnicitys[i]) + "\n";
            }
            DALabel label = new DALabel();
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Dock = DockStyle.Fill;
            label.Padding = new Padding(20, 10, 20, 10);
            Controls.Add(label);
            ClientSize = new Size(320, 180);
        }
    }
}
