/*
 * Converts detection records and inspection sheets between their API transport models and their
 * storage models. Detection records arrive with numeric fields as strings. The two RawPfmRecord
 * methods parse those strings into typed records and leave any field they cannot parse at its
 * default. PfmRecordAPIModelToPredictedPfm hands its whole mapping to ToolManager.GetModel.
 * InvestigationModelTransformation goes the other way: it flattens an InspectionSheet, plus
 * optional patient history, predicted values, item list and basic info, into an
 * InspectionSheetAPIModel whose scalar values are strings. None of these methods read shared
 * state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;

using Model;
using BasicModule.Investigation.Model;
using Tool;
using System.Web;
using Newtonsoft.Json.Linq;
using BasicModule.SqlData.Model;
using Newtonsoft.Json;

namespace BasicModule.Investigation
{
    /// <summary>
    /// 调查记录模块业务逻辑层
    /// </summary>
    public partial class InvestigationRecordBLL
    {
        private static Object _obj = new object();

        /// <summary>
        /// 原始型检测记录API对象转模型。
        /// </summary>
        public RawPfmRecord PfmRecordAPIModelToRawPfmRecord(FvcPfmRecordAPIModel apiModel)
        {
            // Each numeric field below follows the same pattern. TryParse guards the int.Parse
            // that follows, so the parse cannot throw. A null, empty, decimal such as "12.5", or
            // out-of-range string leaves the field at whatever RawPfmRecord initializes it to, and
            // no error is raised.
            RawPfmRecord record = new RawPfmRecord();
            int result;
            if (int.TryParse(apiModel.Id, out result))
            {
                record.Id = int.Parse(apiModel.Id);
            }
            if (int.TryParse(apiModel.PatientId, out result))
            {
                record.PatientId = int.Parse(apiModel.PatientId);
            }
            if (int.TryParse(apiModel.ItemId, out result))
            {
                record.ItemId = int.Parse(apiModel.ItemId);
            }
            if (int.TryParse(apiModel.InspectionSheetId, out result))
            {
                record.InspectionSheetId = int.Parse(apiModel.InspectionSheetId);
            }
            record.DeviceSn = string.IsNullOrEmpty(apiModel.DeviceSn) ? "" : apiModel.DeviceSn;
            if (int.TryParse(apiModel.Fvc, out result))
            {
                record.Fvc = int.Parse(apiModel.Fvc);
            }
            if (int.TryParse(apiModel.Fev1, out result))
            {
                record.Fev1 = int.Parse(apiModel.Fev1);
            }
            if (int.TryParse(apiModel.Fev1per, out result))
            {
                record.Fev1per = int.Parse(apiModel.Fev1per);
            }
            if (int.TryParse(apiModel.Fevdot5, out result))
            {
                record.Fevdot5 = int.Parse(apiModel.Fevdot5);
            }
            if (int.TryParse(apiModel.Pef, out result))
            {
                record.Pef = int.Parse(apiModel.Pef);
            }
            if (int.TryParse(apiModel.Fev6, out result))
            {
                record.Fev6 = int.Parse(apiModel.Fev6);
            }
            if (int.TryParse(apiModel.Fef25, out result))
            {
                record.Fef25 = int.Parse(apiModel.Fef25);
            }
            if (int.TryParse(apiModel.Fef50, out result))
            {
                record.Fef50 = int.Parse(apiModel.Fef50);
            }
            if (int.TryParse(apiModel.Fef75, out result))
            {
                record.Fef75 = int.Parse(apiModel.Fef75);
            }
            if (int.TryParse(apiModel.Mmef, out result))
            {
                record.Mmef = int.Parse(apiModel.Mmef);
            }
            if (int.TryParse(apiModel.Pif, out result))
            {
                record.Pif = int.Parse(apiModel.Pif);
            }
            if (int.TryParse(apiModel.Fif50, out result))
            {
                record.Fif50 = int.Parse(apiModel.Fif50);
            }
            if (int.TryParse(apiModel.Fic, out result))
            {
                record.Fic = int.Parse(apiModel.Fic);
            }
            if (int.TryParse(apiModel.VcMax, out result))
            {
                record.VcMax = int.Parse(apiModel.VcMax);
            }
            if (int.TryParse(apiModel.Fev1pvcMax, out result))
            {
                record.Fev1pvcMax = int.Parse(apiModel.Fev1pvcMax);
            }
            if (int.TryParse(apiModel.Fef50pfif50, out result))
            {
                record.Fef50pfif50 = int.Parse(apiModel.Fef50pfif50);
            }
            if (int.TryParse(apiModel.Fev1M30, out result))
            {
                record.Fev1M30 = int.Parse(apiModel.Fev1M30);
            }
            // The API model's Vexp value is stored under the record's EV property, not under a
            // property of the same name.
            if (int.TryParse(apiModel.Vexp, out result))
            {
                record.EV = int.Parse(apiModel.Vexp);
            }
            if (int.TryParse(apiModel.Fef25, out result))
            {
                record.Fef25 = int.Parse(apiModel.Fef25);
            }
            if (int.TryParse(apiModel.Fev1pfev6, out result))
            {
                record.Fev1pfev6 = int.Parse(apiModel.Fev1pfev6);
            }
            if (int.TryParse(apiModel.Vexppfvc, out result))
            {
                record.Vexppfvc = int.Parse(apiModel.Vexppfvc);
            }

            // Fev3 is the only measurement that is explicitly set to null when it does not parse.
            // A missing FEV3 therefore stays distinguishable from a measured zero.
            if (int.TryParse(apiModel.Fev3, out result))
            {
                record.Fev3 = int.Parse(apiModel.Fev3);
            }
            else
            {
                record.Fev3 = null;
            }
            // FET and Time are parsed as long rather than int, so values beyond the int range are
            // kept instead of being dropped.
            long longResult;
            if (long.TryParse(apiModel.FET, out longResult))
            {
                record.FET = long.Parse(apiModel.FET);
            }
            // When Time is missing or not numeric, the current time is converted through
            // ToolManager.ConvertToTimeStamp instead of leaving Time at its default.
            if (long.TryParse(apiModel.Time, out longResult))
            {
                record.Time = long.Parse(apiModel.Time);
            }
            else
            {
               //如果这条检测记录服务端的时间戳是空，说明服务器的检测记录。目前这种情况认为是本地记录。用本地时间作为检测时间
                record.Time = Tool.ToolManager.ConvertToTimeStamp(System.DateTime.Now);
            }
            // These four values are already ints on the API model, so they are copied across
            // unchanged with no parsing.
            record.Source = apiModel.Source;
            record.IsSelect = apiModel.IsSelect;
            record.IsAccept = apiModel.IsAccept;
            record.RecordStatus = apiModel.RecordStatus;
            // A null DeviceId becomes 0, and the three curve strings are normalized to "". The
            // stored record never carries null in these fields.
            record.DeviceId = apiModel.DeviceId.HasValue ? apiModel.DeviceId.Value : 0;
            record.FvCurve = string.IsNullOrEmpty(apiModel.FvCurve) ? "" : apiModel.FvCurve;
            record.VtCurve = string.IsNullOrEmpty(apiModel.VtCurve) ? "" : apiModel.VtCurve;
            record.FtCurve = string.IsNullOrEmpty(apiModel.FtCurve) ? "" : apiModel.FtCurve;
            return record;
        }

        //原始型检测记录API对象转模型
        public RawPfmRecordExt PfmRecordAPIModelToRawPfmRecordExt(FvcPfmRecordAPIModel apiModel)
        {
            // Builds the extended record that holds the raw samples. Only PatientId is parsed,
            // with the same TryParse guard used above. The three Int16 sample arrays are assigned
            // by reference, so the record and the API object share the same arrays.
            RawPfmRecordExt record = new RawPfmRecordExt();
            int result;
          
            if (int.TryParse(apiModel.PatientId, out result))
            {
                record.PatientId = int.Parse(apiModel.PatientId);
            }
            record.DeviceSn = string.IsNullOrEmpty(apiModel.DeviceSn) ? "" : apiModel.DeviceSn;
            record.DeviceId = apiModel.DeviceId.HasValue ? apiModel.DeviceId.Value : 0;
            record.RawFValue = apiModel.RawFValue;
            record.RawVValue = apiModel.RawVValue;
            record.RawTValue = apiModel.RawTValue;
            // Temperature stays a string and defaults to "" when missing. The result start and end
            // times keep their nullable values.
            record.Temperature = string.IsNullOrEmpty(apiModel.Temperature) ? "" : apiModel.Temperature;
            record.ResultStartTime = apiModel.ResultStartTime;
            record.ResultEndTime = apiModel.ResultEndTime;
            return record;
        }

        /// <summary>
        /// 将一个潮气量预估值api对象转为预计值model对象
        /// </summary>
        /// <param name="apiModel">api model</param>
        /// <returns>model</returns>
        public PredictedPfm PfmRecordAPIModelToPredictedPfm(FvcPfmRecordAPIModel apiModel)
        {
            // The field mapping is left entirely to ToolManager.GetModel, with PredictedPfm as the
            // target and the API model as the source. Which values carry over depends on that
            // helper.
            PredictedPfm model = ToolManager.GetModel<PredictedPfm, FvcPfmRecordAPIModel>(apiModel);
            return model;
        }

        /// <summary>
        /// 将调查单的model转换为api model对象，用于提供接口数据
        /// </summary>
        /// <param name="model">model,</param>
        /// <param name="patient">病人信息</param>
        /// <param name="predictedPfmRecord">预计值</param>
        /// <param name="inspectionItemList">调查记录列表</param>
        /// <param name="baseInfo">基本信息</param>
        /// <returns>api model</returns>
        public InspectionSheetAPIModel InvestigationModelTransformation(InspectionSheet model, PatientInquire patient, PredictedPfm predictedPfmRecord, List<InspectionSheetAPIModel.InspectionItemAPIModel> inspectionItemList, SheetBasicInfo baseInfo)
        {

            // Ids, times and numeric personal fields are rendered with ToString. Their text
            // follows the default formatting of their types, for example the current culture's
            // format for a DateTime.
            InspectionSheetAPIModel apiModel = new InspectionSheetAPIModel();
            apiModel.Id = model.Id.ToString();
            apiModel.PatientId = model.PatientId.ToString();
            apiModel.Ethnicity = model.Ethnicity;
            apiModel.Name = string.IsNullOrEmpty(model.Name) ? "" : model.Name;
            apiModel.FirstName = string.IsNullOrEmpty(model.FirstName) ? "" : model.FirstName;
            apiModel.SecondName = string.IsNullOrEmpty(model.SecondName) ? "" : model.SecondName;
            apiModel.IdCard = string.IsNullOrEmpty(model.IdCard) ? "" : model.IdCard;
            apiModel.Number = string.IsNullOrEmpty(model.Number) ? "" : model.Number;
            apiModel.Phone = string.IsNullOrEmpty(model.Phone) ? "" : model.Phone;
            apiModel.InspectionTime = model.InspectionTime.ToString();
            // ReportTime is the only time value checked for null in this method. An absent report
            // time becomes "" instead of whatever ToString would give.
            apiModel.ReportTime = model.ReportTime == null ? "" : model.ReportTime.ToString();
            apiModel.Sex = model.Sex.ToString();
            apiModel.Age = model.Age.ToString();
            apiModel.Birth = model.Birth.ToString();
            apiModel.Height = model.Height.ToString();
            apiModel.Weight = model.Weight.ToString();
            apiModel.WorkAge = model.WorkAge;
            apiModel.AddressType = model.AddressType;
            apiModel.Position = string.IsNullOrEmpty(model.Position) ? "" : model.Position;
            apiModel.Address = string.IsNullOrEmpty(model.Address) ? "" : model.Address;
            apiModel.DoctorName = model.DoctorName;
            apiModel.OperatorName = model.OperatorName;
            apiModel.Institution = model.Institution;
            apiModel.Result = string.IsNullOrEmpty(model.Result) ? "" : model.Result;
            apiModel.Remark = string.IsNullOrEmpty(model.Remark) ? "" : model.Remark;
            apiModel.SheetNumber = model.SheetNumber;
            apiModel.PatientConfirmFlag = model.PatientConfirmFlag;
            apiModel.PositiveTest = model.PositiveTest;
            apiModel.GoldLevel = model.GoldLevel;
            apiModel.SheetType = model.SheetType;
            apiModel.Source = model.Source;
            apiModel.SheetStatus = model.SheetStatus;
            apiModel.CreateId = model.CreateId;
            apiModel.UpdateId = model.UpdateId;
            apiModel.Temperature = model.Temperature;
            apiModel.Nation = model.Nation;
            apiModel.Atmos = model.Atmos;
            apiModel.ApplyStatus = model.ApplyStatus;
            apiModel.ReportInfo = model.ReportInfo;
            apiModel.LocalCreateTime = model.LocalCreateTime;
            apiModel.LocalUpdateTime = model.LocalUpdateTime;
            apiModel.ThirdPatientId = model.ThirdPatientId;
            apiModel.AtmosUnit = model.AtmosUnit;
            apiModel.PushResult = model.PushResult;
            apiModel.ReferenceAdvice = model.ReferenceAdvice;

            // Predicted values are copied only when a record is supplied. The target object is
            // created only if the API model does not already hold one, and ToolManager.ModelCopy
            // then fills it from the predicted record.
            if (predictedPfmRecord != null)
            {
                if (apiModel.PredictedPfmRecord==null)
                {
                    apiModel.PredictedPfmRecord = new PredictedPfmAPIModel();
                }
                ToolManager.ModelCopy(predictedPfmRecord, apiModel.PredictedPfmRecord);
            }

            // Without a patient, the six history fields are left unassigned rather than set to "".
            if (patient != null)
            {
                apiModel.DangerFactors = string.IsNullOrEmpty(patient.DangerFactors) ? "" : patient.DangerFactors;
                apiModel.DiseaseSymptom = string.IsNullOrEmpty(patient.DiseaseSymptom) ? "" : patient.DiseaseSymptom;
                apiModel.CopdHistory = string.IsNullOrEmpty(patient.CopdHistory) ? "" : patient.CopdHistory;
                apiModel.DiagnosticInfo = string.IsNullOrEmpty(patient.DiagnosticInfo) ? "" : patient.DiagnosticInfo;
                apiModel.MedicineRecord = string.IsNullOrEmpty(patient.MedicineRecord) ? "" : patient.MedicineRecord;
                apiModel.FamilyIllness = string.IsNullOrEmpty(patient.FamilyIllness) ? "" : patient.FamilyIllness;
            }
            // The caller's list is attached as given, not copied. A null list stays null, and
            // later changes to the list show up in the API model.
            apiModel.InspectionItemList = inspectionItemList;

            if (baseInfo != null)
            {
                // A fresh SheetBasicInfoAPIModel is built on each call and filled by
                // ToolManager.ModelCopy. When baseInfo is null, SheetBasicInfo is left unset.
                InspectionSheetAPIModel.SheetBasicInfoAPIModel baseInfoModel = new InspectionSheetAPIModel.SheetBasicInfoAPIModel();

                ToolManager.ModelCopy(baseInfo, baseInfoModel);
                apiModel.SheetBasicInfo = baseInfoModel;
            }
            // IsUp is the negation of the value ToolManager.GetPrivateMethod returns for the
            // sheet's private GetAltered. That value is cast to bool, so a non-bool or null result
            // throws here.
            apiModel.IsUp = !(bool)ToolManager.GetPrivateMethod<InspectionSheet>(model, "GetAltered");
            return apiModel;
        }
    }
}
