namespace DetectionSystem.Vendor.Model
{
    /// <summary>
    /// The patient-form settings of the account, kept as JSON in sys_patient_info_setting.conf
    /// (written at login from the account's user info). No field of it is read yet.
    /// </summary>
    public class PatientInfoSetting
    {
    }
}
