namespace DetectionSystem
{
    /// <summary>Curve kind of Pfm680CurvePanel; the values match PatientInfoPanel.ProjectType (Svc the bronchodilation FVC, Mvc the VC).</summary>
    public enum PfmType { Fvc = 1, Svc = 2, Mvv = 3, Mvc = 4 }

    /// <summary>A trial's IsSelect: 1 takes part in the best-trial choice.</summary>
    public enum PfmSelectedType { PfmSelectedTypeNo = 0, PfmSelectedTypeYes = 1 }

    public enum SelectResultEnum { NotSelected = 0, Selected = 1 }

    /// <summary>Sheet source of a reference chosen under a third-party interface; 1 to 4 are the program's own sources.</summary>
    public enum ReportSourceEnum { TalmeRel = 5, JalbeRio = 6, Collection = 7, RallaBexYiYuan = 8 }

    /// <summary>
    /// Device states compared with DeviceState: the QC ones are Pfm680Context's STATE_IDLE,
    /// STATE_CAL_TESTING, STATE_ZEROING and STATE_MOVING; DISCONNECTED is compared with a PF-280
    /// PfmDevice, whose PfmDeviceController.INST_STATE_DISCONNECTED is 6.
    /// </summary>
    public enum PF680DeviceState
    {
        PF680DeviceStateConstVol = 1,
        DISCONNECTED = 6,
        PF680DeviceStateQCVol = 10,
        PF680DeviceStateQCVol2 = 12,
        PF680DeviceStateQCVol3 = 13
    }

    /// <summary>SheetStatus 0 is a sheet still open; RecordStatus 0 is before the bronchodilator, 1 after.</summary>
    public enum FunctionSheetRecordStatus { SheetStatusNoEdit = 0, RecordStatusAdjustBefore = 0, RecordStatusAdjustAfter = 1 }

    public enum FunctionSheetRecordApplyStatus { ApplyStatusOngoing = 1 }

    /// <summary>The removeReport parameter of CancelThirdReport: 1 removes the report.</summary>
    public enum ReportResult { Default = 0, Canceled = 1 }

    /// <summary>InspectionSheet.PushResult; the re-upload list loads the failed ones (2).</summary>
    public enum PushResultState { PushSucess = 1, PushFail = 2, ErrorOccurred = 3 }

    /// <summary>Record source of trials synced from a PF-680.</summary>
    public enum DeviceSourceType { Pft680Pro = (int)global::Model.HandlerType.HANDYDEVICE_OFFLINESYNC }

    /// <summary>The stored FVC predicted-value setting (sys_predicate_type_setting.conf, default 5).</summary>
    public enum PredictTypeEnum { Fvc = 1, Fvc_Pef = 2, Fvc_Fev1_Fev6 = 3 }
}
