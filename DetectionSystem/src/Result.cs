namespace DetectionSystem
{
    /// <summary>
    /// What DetectionClient.AddSyncPatientRecord returns for one imported patient.
    /// </summary>
    public enum Result
    {
        FAIL = 0,
        SUCCESS = 1,
        PatientIsExist = -1
    }
}
