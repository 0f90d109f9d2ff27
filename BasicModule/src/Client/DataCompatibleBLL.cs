/*
 * Brings old rows in the local database up to the current fields in one background pass, then
 * reports success or a system error code through the callback. The pass recomputes predicted
 * values that lack an FVC LLN and sets missing sheet types. It then fills FVC z-scores,
 * bronchodilation positive flags and GOLD levels on sheets and results, and rewrites old report
 * JSON. Each step counts matching rows with raw SQL, fetches them by turning count(*) into *, and
 * saves each row through its repository. The calculators are reached by reflection on the two
 * Types in parames. The step order matters: the z-score and GOLD steps read the recomputed
 * predicted rows, and the later sheet steps filter or branch on the sheet type set earlier.
 */
using DataSync.Repository;
using Model;
using Model.IRepository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Tool;

namespace BasicModule.Client
{
    /// <summary>
    /// 处理数据兼容性BLL
    /// </summary>
    public class DataCompatibleBLL
    {
        /// <summary>
        /// 处理数据兼容性
        /// </summary>
        /// <param name="parames"></param>
        /// <param name="serverCallBack"></param>
        internal void DataCompatible(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            // The whole migration runs inside this task. An exception anywhere in it faults the
            // task, and that fault is reported by the continuation attached before Start.
            Task thread = new Task(() =>
            {
                IInspectionItemRespository insItemRep = RepositoryContainer.GetRepository<IInspectionItemRespository>();
                IInspectionSheetRepository insSheRep = RepositoryContainer.GetRepository<IInspectionSheetRepository>();
                IFvcInspectionResultRepository fvcResRep = RepositoryContainer.GetRepository<IFvcInspectionResultRepository>();
                IPredictedPfmRepository prePfmRep = RepositoryContainer.GetRepository<IPredictedPfmRepository>();
                IRawPfmRecordRepository pfmRep = RepositoryContainer.GetRepository<IRawPfmRecordRepository>();
                IVcRawPfmRecordRepository vcRep = RepositoryContainer.GetRepository<IVcRawPfmRecordRepository>();
                ISheetItemReferenceRepository sheIteRefRep = RepositoryContainer.GetRepository<ISheetItemReferenceRepository>();

                // sql and count are reused by every step; each step overwrites both before use.
                string sql = "";
                long count = 0;

                // Turns a nullable int into a string for the reflective calculator calls, with
                // null becoming an empty string; for example 2500 becomes "2500".
                var strWithNull = new Func<int?, string>((data) =>
                {
                    return data == null ? "" : data.ToString();
                });

                // Both keys must be present. A missing key throws inside the task, which ends the
                // run with the system error reported by the continuation.
                Type pType = parames["preType"] as Type;
                Type tType = parames["pfmrecordToolType"] as Type;

                // Selects predicted rows with no fvc_lln and a sys_state of 0; the same filter
                // text is reused below to fetch them.
                sql = "select count(*) from " + prePfmRep.GetTableName() + " where fvc_lln is NULL and sys_state = 0";
                count = prePfmRep.CountByOriginalSql(sql);
                if (count > 0)
                {
                    //更改预测值
                    var tempObject = Activator.CreateInstance(pType);
                    var GetModelPredictedPfm = pType.GetMethod("GetModelPredictedPfm");
                    // Replacing count(*) with * turns the counting query into one returning full
                    // rows with the identical filter.
                    sql = sql.Replace("count(*)", "*");
                    var preList = prePfmRep.GetByOriginalSql(sql);
                    foreach (var pre in preList)
                    {
                        var sheet = insSheRep.GetInspectionSheetById(pre.InspectionSheetId.ToString());
                        // Arguments are passed in this order: sex, age from birth date and
                        // inspection time, height and weight parsed as doubles, patient id, the
                        // row's own algorithm type and ethnicity. Non-numeric height or weight
                        // makes double.Parse throw and faults the task.
                        var recomputedPredicted = (GetModelPredictedPfm.Invoke(tempObject, new object[] { sheet.Sex, Tool.ToolManager.GetMoreAccurateAge(sheet.Birth + "", sheet.InspectionTime + ""), double.Parse(sheet.Height), double.Parse(sheet.Weight), sheet.PatientId.ToString(), pre.AlgorithmType, sheet.Ethnicity }) as PredictedPfm);
                        // The recomputed object keeps the old row's Id and sheet id, so the update
                        // below overwrites that row in place.
                        recomputedPredicted.Id = pre.Id;
                        recomputedPredicted.InspectionSheetId = pre.InspectionSheetId;

                        if (prePfmRep.UpdatePredictedPfm(recomputedPredicted) < 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                            return;
                        }
                    }
                }

                // Sheets still at sheet_type 0 are classified from their items.
                sql = "select count(*) from " + insSheRep.GetTableName() + " where sheet_type = 0 and sys_state = 0";
                count = insSheRep.CountByOriginalSql(sql);
                if (count > 0)
                {
                    //更改检表类型
                    sql = sql.Replace("count(*)", "*");
                    var sheList = insSheRep.GetByOriginalSql(sql);
                    foreach (var she in sheList)
                    {
                        var itemsList = insItemRep.GetInspectionItemsByInspectionSheetId(she.Id.ToString());
                        // The default is 1. A sheet with any Bronchodilation item becomes 2: items
                        // FVC and Bronchodilation give 2, only FVC gives 1, and no items gives 1.
                        int type = 1;
                        foreach (InspectionItem item in itemsList)
                        {
                            if (item.Type == (int)InspectionType.Bronchodilation)
                            {
                                type = 2;
                                break;
                            }
                        }
                        she.SheetType = type;
                        if (insSheRep.UpdateInspectionSheet(she) < 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                            return;
                        }
                    }
                }



                // Results that have a best FVC but no FVC z-score.
                sql = "select count(*) from " + fvcResRep.GetTableName() + " where best_fvc is not null and fvc_zscore is NULL and sys_state = 0";
                count = fvcResRep.CountByOriginalSql(sql);
                if (count > 0)
                {
                    //更改Zscore
                    sql = sql.Replace("count(*)", "*");
                    var resultsWithoutZscore = fvcResRep.GetByOriginalSql(sql);
                    foreach (var item in resultsWithoutZscore)
                    {
                        var ins = insItemRep.GetInspectionItemById(item.InspectionItemId.ToString());
                        var pre = prePfmRep.GetPredictedPfmByInspectionSheetId(ins.InspectionSheetId.ToString());
                        // Without a predicted row the result is skipped and not updated, so it
                        // still matches this filter on a later run.
                        if (pre == null)
                            continue;

                        var properties = pre.GetType().GetProperties();
                        foreach (var property in properties)
                        {
                            // Properties are paired by name. A predicted property like "Fev1Lln"
                            // gives the base "Fev1", which reads the result's "BestFev1" and the
                            // predicted "Fev1" and writes the result's "Fev1Zscore". A pair
                            // missing either read property is skipped.
                            if (property.Name.EndsWith("Lln"))
                            {
                                var strPro = property.Name.Remove(property.Name.Length - "Lln".Length);
                                var fvcPro = item.GetType().GetProperty("Best" + strPro);
                                var praPro = pre.GetType().GetProperty(strPro);

                                if (fvcPro != null && praPro != null)
                                {
                                    var fvcInfo = fvcPro.GetValue(item, null);
                                    var lln = property.GetValue(pre, null);
                                    var value = praPro.GetValue(pre, null);

                                    // All three values must be present and parse as int; totalOut
                                    // only receives the parse results. A value such as "2.5" fails
                                    // and leaves that z-score unset.
                                    if (fvcInfo != null && lln != null && value != null && int.TryParse(fvcInfo.ToString(), out int totalOut) && int.TryParse(value.ToString(), out totalOut) && int.TryParse(lln.ToString(), out totalOut))
                                    {
                                        double strBase = 0;
                                        int fvcInfoTotal = int.Parse(fvcInfo.ToString());
                                        int valueTotal = int.Parse(value.ToString());
                                        int total = 0;

                                        if (strPro == "Fev1per")
                                        {
                                            // For Fev1per the LLN is rounded to the nearest ten.
                                            // With LLN 73, 7.3 rounds to 7, giving a base of 70.
                                            strBase = Math.Round(int.Parse(lln.ToString()) * 0.1, 0, MidpointRounding.AwayFromZero);
                                            // When predicted equals that base, 0.005 is used as
                                            // the divisor instead of zero.
                                            if (valueTotal - (strBase * 10) == 0)
                                            {
                                                total = (int)Math.Round(1645 * (fvcInfoTotal - valueTotal) / 0.005, 0, MidpointRounding.AwayFromZero);
                                            }
                                            else
                                            {
                                                // z = 1645 × (measured − predicted) / (predicted −
                                                // base), rounded away from zero. With predicted 85,
                                                // measured 80 and base 70, the result is −8225/15 =
                                                // −548.3, stored as −548.
                                                total = (int)Math.Round(1645 * (fvcInfoTotal - valueTotal) / (valueTotal - (strBase * 10)), 0, MidpointRounding.AwayFromZero);
                                            }
                                        }
                                        else
                                        {
                                            // Other measures scale the LLN by 0.01 to two decimals
                                            // and multiply back by 100, so the base equals the LLN
                                            // itself.
                                            strBase = Math.Round(int.Parse(lln.ToString()) * 0.01, 2, MidpointRounding.AwayFromZero);
                                            if (valueTotal - (strBase * 100) == 0)
                                            {
                                                total = (int)Math.Round(1645 * (fvcInfoTotal - valueTotal) / 0.005, 0, MidpointRounding.AwayFromZero);
                                            }
                                            else
                                            {
                                                // Example: LLN 2800, predicted 3500, measured 3200
                                                // gives 1645 × −300 / 700 = −705.
                                                total = (int)Math.Round(1645 * (fvcInfoTotal - valueTotal) / (valueTotal - (strBase * 100)), 0, MidpointRounding.AwayFromZero);
                                            }
                                        }
                                        // The result goes into the "<base>Zscore" property only if
                                        // the result type has one.
                                        var fvcZscorPro = item.GetType().GetProperty(strPro + "Zscore");
                                        if (fvcZscorPro != null)
                                        {
                                            fvcZscorPro.SetValue(item, total, null);
                                        }
                                    }

                                }
                            }
                        }

                        // Every fetched result is saved, including ones where no pair produced a
                        // z-score.
                        if (fvcResRep.UpdateFvcInspectionResult(item) < 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                            return;
                        }

                    }
                }


                // Bronchodilation sheets (sheet_type 2, set by the step above) whose status is not
                // 0 and that have no positive_test yet.
                sql = "select count(*) from " + insSheRep.GetTableName() + " sheet where sheet.sheet_type = 2 and sheet.sheet_status != 0 and positive_test is null and sys_state = 0";
                count = insSheRep.CountByOriginalSql(sql);
                if (count > 0)
                {
                    //更改支气管举报阳性根据双方数据
                    sql = sql.Replace("count(*)", "*");
                    var sheList = insSheRep.GetByOriginalSql(sql);
                    foreach (var item in sheList)
                    {
                        var insItemList = insItemRep.GetInspectionItemsByInspectionSheetId(item.Id.ToString());
                        FvcInspectionResult beforFvc = null;
                        FvcInspectionResult laterFvc = null;

                        // A sheet holding a single item with IsReference 1 takes its before result
                        // from the referenced item and its after result from the item itself.
                        if (insItemList.Count == 1 && ((InspectionItem)insItemList[0]).IsReference == 1)
                        {
                            var insItem = insItemList[0] as InspectionItem;
                            var sheItemRef = sheIteRefRep.GetSheetItemReferenceByItemId(insItem.Id.ToString());
                            beforFvc = fvcResRep.GetFvcInspectionResultByInspectionItemId(sheItemRef.ReferenceItemId.ToString());
                            laterFvc = fvcResRep.GetFvcInspectionResultByInspectionItemId(insItem.Id.ToString());
                        }
                        else
                        {
                            // Otherwise MedicationState 0 marks the before result and any other
                            // value the after result. With several items of one kind, the last one
                            // read wins.
                            foreach (InspectionItem insItem in insItemList)
                            {
                                if (insItem.MedicationState == 0)
                                    beforFvc = fvcResRep.GetFvcInspectionResultByInspectionItemId(insItem.Id.ToString());
                                else laterFvc = fvcResRep.GetFvcInspectionResultByInspectionItemId(insItem.Id.ToString());
                            }
                        }

                        // Both results are needed. A sheet missing either is left untouched and
                        // stays selected on later runs.
                        if (laterFvc != null && beforFvc != null)
                        {
                            // Looked up by name as a static method on the tool type; if it is
                            // absent, the sheet is skipped without error.
                            var method = tType.GetMethod("GetBronMeasurementResults");
                            if (method != null)
                            {
                                // Called as a static method with FEV1 before, FEV1 after, FVC
                                // before, FVC after and the age on the sheet, in that order.
                                item.PositiveTest = (int?)method.Invoke(null, new object[] { strWithNull(beforFvc.BestFev1), strWithNull(laterFvc.BestFev1), strWithNull(beforFvc.BestFvc), strWithNull(laterFvc.BestFvc), item.Age });
                                if (insSheRep.UpdateInspectionSheet(item) < 0)
                                {
                                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                                    return;
                                }
                            }
                        }
                    }
                }

                // Looked up once and reused by both GOLD steps, and invoked as static. If it is
                // absent, the failure only surfaces when a row reaches Invoke, faulting the task.
                var pMethod = tType.GetMethod("GetGoldLevel");

                // Sheets with a non-zero status and no GOLD level.
                sql = "select count(*) from " + insSheRep.GetTableName() + " sheet where sheet.sheet_status != 0 and sheet.gold_level is null and sys_state = 0 ";
                count = insSheRep.CountByOriginalSql(sql);
                if (count > 0)
                {
                    //更改GOLD
                    sql = sql.Replace("count(*)", "*");
                    var sheList = insSheRep.GetByOriginalSql(sql);
                    foreach (var item in sheList)
                    {
                        var insItemList = insItemRep.GetInspectionItemsByInspectionSheetId(item.Id.ToString());
                        var pre = prePfmRep.GetPredictedPfmByInspectionSheetId(item.Id.ToString());
                        if (pre != null)
                        {
                            foreach (InspectionItem insItem in insItemList)
                            {
                                string info = "";
                                string strItemId = "";
                                // Only FVC items and Bronchodilation items with MedicationState 1
                                // feed the GOLD level. The sheet is saved after each such item, so
                                // the last qualifying item with a result decides the stored value.
                                if (insItem.Type == (int)InspectionType.FVC)
                                {
                                    strItemId = insItem.Id.ToString();
                                }
                                else if (insItem.Type == (int)InspectionType.Bronchodilation && insItem.MedicationState == 1)
                                {
                                    strItemId = insItem.Id.ToString();
                                }

                                if (!string.IsNullOrEmpty(strItemId))
                                {
                                    var fvc = fvcResRep.GetFvcInspectionResultByInspectionItemId(strItemId);
                                    if (fvc != null)
                                    {
                                        // The arguments are best FEV1, best FVC and the predicted
                                        // FEV1, all as strings; the answer is read back through
                                        // ToString.
                                        info = pMethod.Invoke(null, new object[] { strWithNull(fvc.BestFev1), strWithNull(fvc.BestFvc), pre.Fev1.ToString() }).ToString();
                                        int result;
                                        if (int.TryParse(info, out result))
                                        {
                                            item.GoldLevel = result;
                                        }
                                        else
                                        {
                                            // A non-integer answer stores null, so the sheet still
                                            // matches gold_level is null on the next run.
                                            item.GoldLevel = null;
                                        }
                                        if (insSheRep.UpdateInspectionSheet(item) < 0)
                                        {
                                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // Results with no GOLD level; each one is traced through its item and sheet to the
                // predicted row.
                sql = "select count(*) from " + fvcResRep.GetTableName() + " fvc where fvc.gold_level is null and sys_state = 0 ";
                count = fvcResRep.CountByOriginalSql(sql);
                if (count > 0)
                {
                    //更改Gold
                    sql = sql.Replace("count(*)", "*");
                    var fvcList = fvcResRep.GetByOriginalSql(sql);
                    foreach (var item in fvcList)
                    {
                        var insItem = insItemRep.GetInspectionItemById(item.InspectionItemId.ToString());
                        var insShe = insSheRep.GetInspectionSheetById(insItem.InspectionSheetId.ToString());
                        var pre = prePfmRep.GetPredictedPfmByInspectionSheetId(insShe.Id.ToString());
                        // Results whose sheet has no predicted row are skipped and not saved.
                        if (pre == null)
                            continue;
                        var info = pMethod.Invoke(null, new object[] { strWithNull(item.BestFev1), strWithNull(item.BestFvc), pre.Fev1.ToString() }).ToString();
                        int result;
                        if (int.TryParse(info, out result))
                        {
                            item.GoldLevel = result;
                        }
                        else
                        {
                            // As with sheets, a non-integer answer leaves GoldLevel null.
                            item.GoldLevel = null;
                        }
                        if (fvcResRep.UpdateFvcInspectionResult(item) < 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                            return;
                        }
                    }
                }


                // Sheets whose report_info has no "version" key or is tagged 1.0.1 or 1.0.0, and
                // whose status is not 0.
                sql = "SELECT count(*) FROM " + insSheRep.GetTableName() + " sheet WHERE (sheet.report_info NOT LIKE '%\"version\"%' "
                      + "OR sheet.report_info LIKE '%\"version\":\"1.0.1\"%' OR sheet.report_info LIKE '%\"version\":\"1.0.0\"%') "
                      + "AND sheet.sheet_status != 0 AND sys_state = 0";

                count = insSheRep.CountByOriginalSql(sql);
                if (count > 0)
                {
                    //更改检表报告数据
                    sql = sql.Replace("count(*)", "*");
                    var sheList = insSheRep.GetByOriginalSql(sql);
                    foreach (var item in sheList)
                    {
                        // The same JSON is read into both report shapes; a null report_info is
                        // treated as an empty string.
                        var old = Newtonsoft.Json.JsonConvert.DeserializeObject<BasicModule.Investigation.Model.InspectionSheetAPIModel.SheetReportInfoVer101>(item.ReportInfo ?? "", new Newtonsoft.Json.JsonSerializerSettings() { ContractResolver = new CustormContractResolver(0) });
                        var newReport = Newtonsoft.Json.JsonConvert.DeserializeObject<BasicModule.Investigation.Model.InspectionSheetAPIModel.SheetReportInfoVer102>(item.ReportInfo ?? "", new Newtonsoft.Json.JsonSerializerSettings() { ContractResolver = new CustormContractResolver(0) });

                        if (old == null)
                        {
                            // A null old report is replaced with an empty one, so the property
                            // reads below do not dereference null.
                            old = new BasicModule.Investigation.Model.InspectionSheetAPIModel.SheetReportInfoVer101();
                        }

                        // The overload is matched exactly on (int, four strings, bool). When it is
                        // found, its result replaces the deserialized 1.0.2 report entirely.
                        var method = tType.GetMethod("GetSheetAccountInfo", new Type[] { typeof(int), typeof(string), typeof(string), typeof(string), typeof(string), typeof(bool) });
                        if (method != null)
                        {
                            newReport = (BasicModule.Investigation.Model.InspectionSheetAPIModel.SheetReportInfoVer102)method.Invoke(null, new object[] { item.SheetType, "1.0.2", old.ReportAddress, old.ReportPhone, old.ReportSubHead, false });
                        }

                        // This role check only chooses the default template: 3 if the user may
                        // show the best curve, otherwise 1.
                        bool isHospOrPhys = Tool.ToolManager.CanOperate(GlobalAttributes.RoleStr, Tool.ToolManager.RoleOperate.ShowBestCurve);
                        // Settings are carried over only from 1.0.1 reports. Unversioned and 1.0.0
                        // reports keep exactly what GetSheetAccountInfo returned.
                        if (old.Version == "1.0.1")
                        {
                            newReport.ShowBestCurve = old.ShowBestCurve;
                            if (item.SheetType == 1)
                            {
                                // Sheet type 1 takes the FVC settings and every other type the
                                // bronchodilation ones. For example, a missing FvcTemplateSetting
                                // for a permitted role gives template 3.
                                newReport.TemplateType = old.FvcTemplateSetting ?? (isHospOrPhys ? 3 : 1);
                                newReport.QualityLevel = old.FvcUseQualityLevel;
                            }
                            else
                            {
                                newReport.TemplateType = old.BroTemplateSetting ?? (isHospOrPhys ? 3 : 1);
                                newReport.QualityLevel = old.BroUseQualityLevel;
                            }
                            newReport.TestItemSetting = old.TestItemSetting;
                        }
                        // Written back with default serializer settings, not the contract resolver
                        // used for reading.
                        item.ReportInfo = Newtonsoft.Json.JsonConvert.SerializeObject(newReport);

                        if (insSheRep.UpdateInspectionSheet(item) < 0)
                        {
                            serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null);
                            return;
                        }
                    }
                }

                // Reached only when every step finished without a negative update result; no body
                // is passed back.
                serverCallBack.CallBackCorrect(null, parames);

            });
            // Runs only when the task faults, reporting the same system error code that the update
            // failures use.
            thread.ContinueWith(t => serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString(), "", null), TaskContinuationOptions.OnlyOnFaulted);
            thread.Start();
        }
    }
}
