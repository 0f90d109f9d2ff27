using BasicModule;

namespace DetectionSystem
{
    /// <summary>
    /// InspectionSheet.Source values under the names the report form compares: 0 is a sheet the client
    /// starts itself, the others are the apply-record sources of BasicModule.InspectionSource
    /// (DataSource.FromCloud is a webservice sheet's, which the report upload reads).
    /// </summary>
    public static class EnumManager
    {
        public enum SheetSource
        {
            ClientInitiative = 0,
            FromCloud = InspectionSource.DataPlayer
        }

        public enum DataSource
        {
            FromNewListener = InspectionSource.DeviceAPI,
            FromCloud = InspectionSource.DataImport,
            FromReading = InspectionSource.Files
        }
    }
}
