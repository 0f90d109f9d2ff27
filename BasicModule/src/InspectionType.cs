namespace BasicModule
{
    /// <summary>
    /// 检查项目类型：InspectionItem.Type 的取值（1 FVC，2 支气管舒张，3 MVV，4 VC）。
    /// The other item-type enums name the same values and point at these.
    /// </summary>
    public enum InspectionType
    {
        Lung = 1,
        FVC = 1,
        Bronchodilation = 2,
        MVV = 3,
        VC = 4
    }

    public enum PfmTestItem
    {
        FVC = (int)InspectionType.FVC,
        BRO = (int)InspectionType.Bronchodilation,
        MVV = (int)InspectionType.MVV,
        VC = (int)InspectionType.VC
    }

    /// <summary>
    /// 检查项目（人肺功能、犬肺功能、血红蛋白检测、吸入试验），the same values as InspectionType.
    /// </summary>
    public enum TestItemEnum
    {
        PerFat = (int)InspectionType.FVC,
        DogFat = (int)InspectionType.Bronchodilation,
        HemoglobinAnalysis = (int)InspectionType.MVV,
        OxygenInhalation = (int)InspectionType.VC
    }

    /// <summary>
    /// InspectionSheet.Source of sheets made from a third-party apply record (tijian 1, lis 3, api 4,
    /// webservice 5, as ExtremeSpeedHomeItemControl sets them); 0 is a routine sheet.
    /// </summary>
    public enum InspectionSource
    {
        DeviceAPI = 1,
        DataPlayer = 3,
        Files = 4,
        DataImport = 5
    }

    /// <summary>
    /// 患者搜索方式（按姓名或身份证号）
    /// </summary>
    public enum SearchType
    {
        NameOrIdCard = 0
    }

    /// <summary>
    /// 申请单执行状态（execute_status / state of the third-party tables）
    /// </summary>
    public enum ExecuteStatus
    {
        ExecuteStatusIng = 1,
        ExecuteStatusDone = 2,
        TeamorarilyUnsigned = 3
    }
}

namespace BasicModule.Investigation.Model
{
    public enum InspectionItemType
    {
        FVC = (int)InspectionType.FVC,
        BDT = (int)InspectionType.Bronchodilation,
        CV = (int)InspectionType.MVV,
        DLCO = (int)InspectionType.VC
    }
}

namespace Model
{
    public enum PfmInspectinItemType
    {
        FVC = (int)BasicModule.InspectionType.FVC,
        HELP = (int)BasicModule.InspectionType.Bronchodilation,
        MVV = (int)BasicModule.InspectionType.MVV,
        VC = (int)BasicModule.InspectionType.VC
    }

    /// <summary>
    /// InspectionSheet.SheetType: 1 lung function (LVTR), 2 bronchodilation (BDTR).
    /// </summary>
    public enum SheetType
    {
        OTHER = 1,
        Completed = 2
    }

    /// <summary>
    /// InspectionSheet.SheetStatus: 0 open (no report yet, the normal state of a sheet in use; an apply
    /// record whose sheet is open goes on with it), 1 or 2 reported.
    /// </summary>
    public enum SheetStatus
    {
        UNFINISH = 0,
        Normal = 0
    }

    /// <summary>
    /// InspectionSheet.ApplyStatus: 1 applied for interpretation, 2 approved, 4 finished.
    /// </summary>
    public enum ApplySheetStatus
    {
        APPLY = 1,
        APPROVED = 2,
        FINISH = 4
    }

    /// <summary>
    /// RawPfmRecord.Source of trials imported from a handheld device.
    /// </summary>
    public enum HandlerType
    {
        HANDYDEVICE_OFFLINESYNC = 2
    }

    public enum PatientConfirmStatus
    {
        YES = 1
    }

    public enum MeasureDeviceType
    {
        OTHER = 0
    }
}
