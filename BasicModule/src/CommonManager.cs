/*
 * Builds output file names for inspection sheets and turns single report fields into text by key.
 * GetFilePath uses one of two patterns. The default joins NumberType, HospitalNumber, patient
 * name, first item name and report time. For certain sources, or for completed sheets whose role
 * allows file upload, it instead uses a comma-separated key list from the local config, with each
 * key resolved by GetInspectionData and the pieces joined by hyphens. GetInstance hands out a
 * lazily created single instance, and PrintFvc273PfRecords writes a fixed query result to the
 * console.
 */
using BasicModule.Investigation.Model;
using BasicModule.MySql;
using BasicModule.SqlData;
using System;
using System.Collections.Generic;
using System.Linq;
using Tool;

namespace BasicModule
{
    public class CommonManager
    {
        /// <summary>
        /// Backing field for GetInstance; stays null until the first call.
        /// </summary>
        static CommonManager _commonManager;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static CommonManager GetInstance()
        {
            if (_commonManager == null)
            {
                _commonManager = new CommonManager();
            }
            return _commonManager;
        }

        /// <summary>
        /// Reads the pf_record rows whose id is at least 958 and whose fvc equals 273, maps each
        /// row onto PfRecord, and writes the list object to the console.
        /// </summary>
        public void PrintFvc273PfRecords()
        {
            string sql = "select * from pf_record where id >= 958 and fvc = 273";
            string errMsg;
            var res = MySqlHelper.ExecuteReader(sql, out errMsg, 1);
            var list = DataHelper.GetDataList<PfRecord>(res);
            Console.WriteLine(list);
        }

        /// <summary>
        /// 获取数据文件路径
        /// </summary>
        /// <param name="inspectionSheet"></param>
        /// <returns></returns>
        public string GetFilePath(string basePath, InspectionSheetAPIModel inspectionSheet, string fileSuffix)
        {
            // A null sheet, a null SheetBasicInfo or a null item list all give an empty string, so
            // callers should treat an empty result as no path.
            if (inspectionSheet == null)
            {
                return "";
            }
            InspectionSheetAPIModel.SheetBasicInfoAPIModel sheetBasicInfo = inspectionSheet.SheetBasicInfo;
            if (sheetBasicInfo == null || inspectionSheet.InspectionItemList == null)
            {
                return "";
            }
            //取第一个项目的名称
            string inspectionItemName = "";
            // The loop always breaks after its first pass, so only the first item's name is used,
            // whatever its type; an empty list leaves the name empty.
            for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel item = inspectionSheet.InspectionItemList[i];
                if (item.Type == (int)Investigation.Model.InspectionItemType.BDT)
                {
                    inspectionItemName = item.Name;
                }
                else
                {
                    inspectionItemName = item.Name;
                }
                break;
            }
            // Report time rendered as a fourteen-digit stamp, year through second, used as the
            // last part of the default name.
            string datatime = Tool.ToolManager.ConvertToDateTime(inspectionSheet.ReportTime).ToString("yyyyMMddHHmmss");
            //拼接文件名
            string fullFilePath = "";
            //病人ID，病人姓名，检查日期（自动拼接）
            if (inspectionSheet.Source == (int)InspectionSource.DataPlayer ||
                inspectionSheet.Source == (int)InspectionSource.DeviceAPI ||
                inspectionSheet.Source == (int)InspectionSource.Files ||
                inspectionSheet.Source == (int)InspectionSource.DataImport ||
                (inspectionSheet.SheetType == (int)global::Model.SheetType.Completed && (Tool.ToolManager.CanOperate(GlobalAttributes.RoleStr, Tool.ToolManager.RoleOperate.文件上传))))
            {
                string errorMessage;
                // The config is read on every call; a missing config or an empty
                // ReportFilenameFormat falls back to the default pattern below.
                Config config = ConfigManager.Getstance().GetLocalConfigs(out errorMessage);
                if (config != null && !String.IsNullOrEmpty(config.OutputInterface.ReportFilenameFormat))
                {
                    string reportFilenameFormat = config.OutputInterface.ReportFilenameFormat;
                    if (!String.IsNullOrEmpty(reportFilenameFormat))
                    {
                        // Example: format "reg_type,reg_code" with values OP and 123 builds
                        // basePath + "OP-123-", then the trailing hyphen is cut and the suffix
                        // added, giving basePath + "OP-123" + fileSuffix.
                        string[] keyArr = reportFilenameFormat.Split(',');
                        if (keyArr.Length > 0)
                        {
                            fullFilePath = basePath;
                            for (int i = 0; i < keyArr.Length; i++)
                            {
                                // An unknown key yields an empty piece, so it still adds a hyphen
                                // and leaves an empty segment such as "A--B".
                                fullFilePath += GetInspectionData(inspectionSheet, keyArr[i]) + "-";
                            }
                            // Split always returns at least one element, so there is always a
                            // trailing hyphen to drop here.
                            fullFilePath = fullFilePath.Remove(fullFilePath.Length - 1);
                            fullFilePath += fileSuffix;
                        }
                    }
                }
                else
                {
                    // Same default pattern as the else branch below; null parts such as a missing
                    // Name become empty text in the concatenation.
                    fullFilePath = basePath + sheetBasicInfo.NumberType + "-" + sheetBasicInfo.HospitalNumber + "-" + inspectionSheet.Name + "-" + inspectionItemName + "-" + datatime + fileSuffix;
                }
            }
            else
            {
                // Sources outside the list above, and sheets that are not completed or lack upload
                // rights, always use the default pattern.
                fullFilePath = basePath + sheetBasicInfo.NumberType + "-" + sheetBasicInfo.HospitalNumber + "-" + inspectionSheet.Name + "-" + inspectionItemName + "-" + datatime + fileSuffix;
            }

            return fullFilePath;
        }

        /// <summary>
        /// Maps one key from the configured filename format to text taken from the sheet; an
        /// unknown key, a null sheet, or a null SheetBasicInfo for keys that read it all give an
        /// empty string.
        /// </summary>
        public string GetInspectionData(InspectionSheetAPIModel inspectionSheet, String key)
        {
            string res = "";
            if (inspectionSheet == null)
            {
                return res;
            }
            switch (key)
            {
                case "report_time":
                    // Rendered in the same fourteen-digit form as in GetFilePath, so report_time
                    // matches the default name's last part.
                    DateTime dateTime = Tool.ToolManager.ConvertToDateTime(inspectionSheet.ReportTime);
                    res = dateTime.ToString("yyyyMMddHHmmss");
                    break;
                case "inspection_item_name":
                    if (inspectionSheet.InspectionItemList == null)
                    {
                        break;
                    }
                    // The loop breaks on its first pass, so this yields the first item's name,
                    // matching GetFilePath.
                    foreach (InspectionSheetAPIModel.InspectionItemAPIModel item in inspectionSheet.InspectionItemList)
                    {
                        res = item.Name;
                        break;//第一个项目名称
                    }

                    break;
                case "patient_id":
                    res = inspectionSheet.ThirdPatientId;
                    break;
                case "reg_type":
                    if (inspectionSheet.SheetBasicInfo == null)
                    {
                        break;
                    }
                    res = inspectionSheet.SheetBasicInfo.NumberType;
                    break;
                case "reg_code":
                    if (inspectionSheet.SheetBasicInfo == null)
                    {
                        break;
                    }
                    res = inspectionSheet.SheetBasicInfo.HospitalNumber;
                    break;
                case "patient_name":
                    res = inspectionSheet.Name;
                    break;
                case "sex":
                    res = inspectionSheet.Sex;
                    break;
                case "birthday":
                    res = Tool.ToolManager.ConvertToDateTime(inspectionSheet.Birth).ToString("yyyyMMddHHmmss");
                    break;
                case "height":
                    res = inspectionSheet.Height;
                    break;
                case "weight":
                    res = inspectionSheet.Weight;
                    break;
                case "id_card":
                    // An id card value that starts with "##" is left out, giving an empty piece.
                    if (inspectionSheet.IdCard.StartsWith("##"))
                    {
                        break;
                    }
                    res = inspectionSheet.IdCard;
                    break;
                case "mobile":
                    res = inspectionSheet.Phone;
                    break;
                case "contact_address":
                    // Every ", " sequence is removed, so "A, B" becomes "AB".
                    res = inspectionSheet.Address.Replace(", ", "");
                    break;
                case "occupation":
                    res = inspectionSheet.Position;
                    break;
                case "apply_sheet_id":
                    if (inspectionSheet.SheetBasicInfo == null)
                    {
                        break;
                    }
                    res = inspectionSheet.SheetBasicInfo.ApplySheetNumber;
                    break;
                case "inspection_item_code":
                    // Builds a five-digit code from the item types: FVC adds 10000, CV adds 1000
                    // and DLCO adds 100, while any BDT item sets 20000 and stops the scan,
                    // replacing whatever was summed before it. Example: FVC then DLCO gives 10100,
                    // shown as "10100"; CV alone gives "01000"; no matching items give "00000".
                    int typeCode = 0;
                    if (inspectionSheet.InspectionItemList != null)
                    {
                        foreach (var item in inspectionSheet.InspectionItemList)
                        {
                            if (item.Type == (int)Investigation.Model.InspectionItemType.BDT)
                            {
                                typeCode = 20000;
                                break;
                            }
                            if (item.Type == (int)Investigation.Model.InspectionItemType.FVC)
                            {
                                typeCode += 10000;
                            }
                            else if (item.Type == (int)Investigation.Model.InspectionItemType.CV)
                            {
                                typeCode += 1000;
                            }
                            else if (item.Type == (int)Investigation.Model.InspectionItemType.DLCO)
                            {
                                typeCode += 100;
                            }
                        }
                    }
                    res = typeCode.ToString("00000");
                    break;
                case "apply_dept_name":
                    if (inspectionSheet.SheetBasicInfo == null)
                    {
                        break;
                    }
                    res = inspectionSheet.SheetBasicInfo.ApplyDepartment;
                    break;
                case "apply_doctor_name":
                    if (inspectionSheet.SheetBasicInfo == null)
                    {
                        break;
                    }
                    res = inspectionSheet.SheetBasicInfo.ApplyDoctor;
                    break;
                case "apply_reason":
                    if (inspectionSheet.SheetBasicInfo == null)
                    {
                        break;
                    }
                    res = inspectionSheet.SheetBasicInfo.ApplyReason;
                    break;
                case "smoking_history":
                    if (inspectionSheet.SheetBasicInfo == null)
                    {
                        break;
                    }
                    res = inspectionSheet.SheetBasicInfo.SmokingHistory;
                    break;

                case "medication_history":
                    if (inspectionSheet.SheetBasicInfo == null)
                    {
                        break;
                    }
                    res = inspectionSheet.SheetBasicInfo.MedicationHistory;
                    break;
                case "sp02":
                    if (inspectionSheet.SheetBasicInfo == null)
                    {
                        break;
                    }
                    res = inspectionSheet.SheetBasicInfo.Spo2;
                    break;
                //云HIS独有的内容
                case "apply_doctor_phone":
                    // These keys are recognised but yield an empty string, the same as an unknown
                    // key.
                    break;
                case "apply_content":
                    break;
                case "apply_time":
                    break;
                case "attention_item":
                    break;
                case "diagnosis_code":
                    break;
                case "diagnosis_name":
                    break;
                default:
                    res = "";
                    break;
            }
            return res;
        }

        /// <summary>
        /// Row shape for PrintFvc273PfRecords; Fvc is read as text and FvCurve as an array of
        /// shorts.
        /// </summary>
        public class PfRecord
        {
            public string Fvc { get; set; }

            public short[] FvCurve { get; set; }
        }
    }
}
