using DetectionSystem.Views.Vendor.Forms;

namespace DetectionSystem.Views.QC
{
    /// <summary>
    /// Shown by the QC hub in place of capacity calibration or linear verification when the
    /// PF680's firmware cannot run QC from the program (below 1.0.2.4).
    /// </summary>
    public class AlertCalibrationGuidanceForm : AlertBaseOKForm
    {
        public AlertCalibrationGuidanceForm()
        {
            NormalError = ResourceCulture.GetString("qcDataListFormVersionErrorTitle");
            OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
        }
    }
}
