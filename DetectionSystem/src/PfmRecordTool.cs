/*
 * Static helpers for FVC, VC and MVV records: column layouts, units and result-name constants
 * shared by tables and reports; best-trial selection with quality and repeatability grades; chart
 * axis ranges, advice text, GOLD grades and reversibility; patient data and predicted values
 * pushed to two device drivers; and questionnaire JSON rendered as sentences. Measured values
 * mostly travel as integer text, so their stored scale runs through every threshold. Several sheet
 * readers ask DetectionClient whether a reference exists for the sheet Id. If one does,
 * pre-medication data come from it and post-medication data from the sheet's FVC item; otherwise
 * items are split by MedicationState.
 */
using BasicModule;
using BasicModule.Client.Investigation.Model;
using BasicModule.Investigation.Model;
using BasicModule.Patient.Model;
using DetectionSystem.Views.LungFuncation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Pfm680Driver;
using Pfm680Driver.DevData;
using PfmDevicesPool;
using PfmDevicesPool.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Tool;

namespace DetectionSystem
{
    /// <summary>
    /// Every member is static, so the class holds no instance state. Static field initializers run
    /// once, when the type is first used. The ResourceCulture header text in the layout arrays is
    /// read at that moment and kept for every later call.
    /// </summary>
    public class PfmRecordTool
    {

        #region 数据配置
        /// <summary>
        /// 图形颜色列表
        /// </summary>
        public static List<Color> Colors = new List<Color>() { Color.FromArgb(0, 141, 255), 
                Color.FromArgb(251, 48, 21), Color.FromArgb(1, 144, 25), Color.FromArgb(251, 140, 21), 
                Color.FromArgb(121, 166, 0), Color.FromArgb(0, 183, 205), Color.FromArgb(255, 76, 118),
                Color.FromArgb(100, 0, 224), Color.FromArgb(137, 103, 0), Color.FromArgb(204, 0, 192), 
                Color.FromArgb(0, 98, 99), Color.FromArgb(164, 0, 0), Color.FromArgb(0, 13, 134), 
                Color.FromArgb(106, 57, 6), Color.FromArgb(0, 78, 162)};
        /// <summary>
        /// 默认测试项目单位
        /// </summary>
        public static Dictionary<string, string> _defultColumnUnit = new Dictionary<string, string>() 
            {{FVCNAME,"L"},
            {FEV1NAME,"L"},
            {PEFNAME,"L/s"},
            {FEF25NAME,"L/s"},
            {FEF50NAME,"L/s"},
            {FEF75NAME,"L/s"},
            {MMEFNAME,"L/s"},
            {FETNAME,"s"},
            {VEXPNAME,"L"},
            {FEV6NAME,"L"},
            {RRNAME,"1/min"},
            {VTNAME,"L"},
            {MVVNAME,"L/min"},
            {VCNAME,"L"},
            {IRVNAME,"L"},
            {ERVNAME,"L"},
            {ICVNAME,"L"},};

        /// <summary>
        /// 表格样式类型
        /// </summary>
        public enum ChartType
        {
            /// <summary>
            /// 流速时间型表格
            /// </summary>
            ChartTypeFT,
            /// <summary>
            /// 流速容积型表格
            /// </summary>
            ChartTypeFV,
            /// <summary>
            /// 容积时间表格
            /// </summary>
            ChartTypeVT
        }

        /// <summary>
        /// 种族
        /// </summary>
        public enum Ethnicity
        {
            /// <summary>
            /// 高加索人
            /// </summary>
            Caucasian,

            /// <summary>
            /// 非洲裔美国人
            /// </summary>
            AfrAm,

            /// <summary>
            /// 亚洲东部人
            /// </summary>
            NEastAsia,

            /// <summary>
            /// 亚洲南部人
            /// </summary>
            SEastAsia,

            /// <summary>
            /// 其它
            /// </summary>
            Other,
        }

        /// <summary>
        /// 报告类型
        /// </summary>
        public enum ReportType
        {
            /// <summary>
            /// 肺功
            /// </summary>
            ReportTypeFvc,
            /// <summary>
            /// 校准
            /// </summary>
            ReportTypeCalibration
        }

        /// <summary>
        /// 标题类型
        /// </summary>
        public enum TitleType
        {
            /// <summary>
            /// 标题
            /// </summary>
            TitleTypeHead,
            /// <summary>
            /// 副标题
            /// </summary>
            TitleTypeSubHead
        }

        /// <summary>
        /// Private enum with ten members: one male and one female entry for each of FVC, FEV1,
        /// FEV1Per, PEF and MMEF.
        /// </summary>
        private enum SplineType
        {
            /// <summary>
            /// 男FVC堆砌
            /// </summary>
            SplineTypeFVCMale,
            /// <summary>
            /// 女FVC堆砌
            /// </summary>
            SplineTypeFVCFemale,
            /// <summary>
            /// 男FEV1堆砌
            /// </summary>
            SplineTypeFEV1Male,
            /// <summary>
            /// 女FEV1堆砌
            /// </summary>
            SplineTypeFEV1Female,
            /// <summary>
            /// 男FEV1Per堆砌
            /// </summary>
            SplineTypeFEV1PerMale,
            /// <summary>
            /// 女FEV1Per堆砌
            /// </summary>
            SplineTypeFEV1PerFemale,
            /// <summary>
            /// 男PEF堆砌
            /// </summary>
            SplineTypePEFMale,
            /// <summary>
            /// 女PEF堆砌
            /// </summary>
            SplineTypePEFFemale,
            /// <summary>
            /// 男MMEF堆砌
            /// </summary>
            SplineTypeMMEFMale,
            /// <summary>
            /// 女MMEF堆砌
            /// </summary>
            SplineTypeMMEFFemale
        }

        /// <summary>
        /// 数据类型(FVC)
        /// </summary>
        public static List<string> FvcTargetList = new List<string>() { FVCNAME, FEV1NAME, FEV1PERNAME, PEFNAME, MMEFNAME, FETNAME, VEXPNAME, VCMAXNAME,FEF25NAME,FEF50NAME,FEF75NAME,FEV05NAME,FEV6NAME,FIVCNAME,FIF50PERNAME,PIFNAME,FEV3NAME,FEV3PFVCNAME,FEV1PVCMAXNAME,VEXPPFVCNAME,FEF50PFIF50NAME };


        /// <summary>
        /// 数据类型(在Vc中才用到的数据)
        /// </summary>
        public static List<string> VcTargetList = new List<string>() { "VC", VCVTNAME, "IRV", "ERV", "IC" };

        /// <summary>
        /// 数据类型（在Mvv中才用到的数据）
        /// </summary>
        public static List<string> MvvTargetList = new List<string> { MVVNAME, RRNAME, MVVVTNAME };

        /// <summary>
        /// 一共测试项目
        /// </summary>
        public const string FVCNAME = "FVC";
        /// <summary>
        /// 一共测试项目
        /// </summary>
        public const string FEV1NAME = "FEV1";
        /// <summary>
        /// 一共测试项目
        /// </summary>
        public const string FEV1PERNAME = "FEV1/FVC";
        /// <summary>
        /// These names serve several lookups at once: the display headers in the layout arrays, the
        /// keys of _defultColumnUnit and FvcTargetList, and the input to GetTargetValue, which
        /// turns a header into a model property name. Changing a value changes all of those lookups
        /// together.
        /// </summary>
        public const string PEFNAME = "PEF";
        /// <summary>
        /// Names ending in "%" lose the sign in GetTargetValue and are then title-cased, so
        /// "FEF25%" is read from a property named "Fef25".
        /// </summary>
        public const string FEF25NAME = "FEF25%";
        public const string FEF50NAME = "FEF50%";
        public const string FEF75NAME = "FEF75%";
        /// <summary>
        /// This name also ends with "%", so GetTargetValue maps it to "Mmef" before its generic "%"
        /// rule runs. Under the generic rule it would become "Fef25%-75", which names no property.
        /// </summary>
        public const string MMEFNAME = "FEF25%-75%";
        /// <summary>
        /// GetTargetValue title-cases this to "Fet" and then restores "FET". FvcResultToPfmRecord
        /// renames BestFet to it, and GetCurveTime reads the record's FET property.
        /// </summary>
        public const string FETNAME = "FET";
        public const string VEXPNAME = "Vexp";
        public const string FEV6NAME = "FEV6";
        /// <summary>
        /// GetTargetValue maps this header to the property "VcMax", which GetFvcOptimunPfm fills
        /// from GetVcMax.
        /// </summary>
        public const string VCMAXNAME = "VCmax";
        public const string FEV05NAME = "FEV0.5";
        public const string FIVCNAME = "FIVC";
        public const string FIF50PERNAME = "FIF50%";
        public const string PIFNAME = "PIF";
        public const string RRNAME = "RR";
        public const string VTNAME = "VT";
        public const string MVVNAME = "MVV";
        public const string VCNAME = "VC";
        public const string VCVTNAME = "VC-VT";
        public const string MVVVTNAME = "MVV-VT";
        public const string IRVNAME = "IRV";
        public const string ERVNAME="ERV";
        public const string ICVNAME="IC";
        public const string FEV130NAME = "FEV1*30";
        public const string FEF50PFIF50NAME = "FEF50%/FIF50%";
        /// <summary>
        /// Read through the property "Fev1pvcMax". GetFvcOptimunPfm sets it to Fev1 × 100 / VcMax,
        /// rounded to a whole number.
        /// </summary>
        public const string FEV1PVCMAXNAME = "FEV1/VCmax";
        public const string FEV3NAME = "FEV3";
        /// <summary>
        /// Read through the property "Fev1pfev6". GetFvcOptimunPfm fills it only when the role
        /// check there passes.
        /// </summary>
        public const string FEV1PFEV6NAME = "FEV1/FEV6";
        public const string FEV3PFVCNAME = "FEV3/FVC";
        /// <summary>
        /// Read through the property "Vexppfvc". It is a column in the 101 layout but not in the
        /// 100 layout.
        /// </summary>
        public const string VEXPPFVCNAME = "Vexp/FVC";

        /// <summary>
        /// 列标题键
        /// </summary>
        public const string COLUMNHEADERTEXT = "headerText";
        /// <summary>
        /// 列名键
        /// </summary>
        public const string COLUMNID = "name";
        /// <summary>
        /// 列宽比例键
        /// </summary>
        public const string COLUMNFILLWEIGHT = "fillWeight";


        /// <summary>
        /// Layout used by GetName and by GetTestItemSettings. It has two blank placeholder columns,
        /// then ten test-item columns, then an evaluation column whose header comes from
        /// ResourceCulture. COLUMNFILLWEIGHT holds a relative width as text, and COLUMNID is the id
        /// that GetName returns for a header.
        /// </summary>
        private static Dictionary<string, string>[] _fvcDefultColumns100 = new Dictionary<string, string>[]
        {
            new Dictionary<string, string>(){{COLUMNID,"temp1"},{COLUMNHEADERTEXT,""}, {COLUMNFILLWEIGHT,"24"}},
            new Dictionary<string, string>(){{COLUMNID,"temp2"},{COLUMNHEADERTEXT,""}, {COLUMNFILLWEIGHT,"60"}},
            new Dictionary<string, string>(){{COLUMNID,"fvc"},{COLUMNHEADERTEXT,FVCNAME},{COLUMNFILLWEIGHT,"53"}},
            new Dictionary<string, string>(){{COLUMNID,"fev1"},{COLUMNHEADERTEXT,FEV1NAME},{COLUMNFILLWEIGHT,"53"}},
            new Dictionary<string, string>(){{COLUMNID,"fev1per"},{COLUMNHEADERTEXT,FEV1PERNAME},{COLUMNFILLWEIGHT,"72"}},
            new Dictionary<string, string>(){{COLUMNID,"pef"},{COLUMNHEADERTEXT,PEFNAME},{COLUMNFILLWEIGHT,"52"}},
            new Dictionary<string, string>(){{COLUMNID,"fef25"},{COLUMNHEADERTEXT,FEF25NAME},{COLUMNFILLWEIGHT,"61"}},
            new Dictionary<string, string>(){{COLUMNID,"fef50"},{COLUMNHEADERTEXT,FEF50NAME},{COLUMNFILLWEIGHT,"61"}},
            new Dictionary<string, string>(){{COLUMNID,"fef75"},{COLUMNHEADERTEXT,FEF75NAME},{COLUMNFILLWEIGHT,"61"}},
            new Dictionary<string, string>(){{COLUMNID,"mmef"},{COLUMNHEADERTEXT,MMEFNAME},{COLUMNFILLWEIGHT,"93"}},
            new Dictionary<string, string>(){{COLUMNID,"fet"},{COLUMNHEADERTEXT,FETNAME},{COLUMNFILLWEIGHT,"37"}},
            new Dictionary<string, string>(){{COLUMNID,"vexp"},{COLUMNHEADERTEXT,VEXPNAME},{COLUMNFILLWEIGHT,"42"}},
            new Dictionary<string, string>(){{COLUMNID,"temp3"},{COLUMNHEADERTEXT,ResourceCulture.GetString("pulmonaryScreeningFormEvaluationTitle")},{COLUMNFILLWEIGHT,"36"}},
        };

        /// <summary>
        /// GetFvcColumns returns this layout when no test-item setting is stored, and uses its
        /// first two and last entries to frame a configured layout. It has eleven test-item
        /// columns, including FEV1/VCmax and Vexp/FVC. The 100 layout lacks those two, so GetName
        /// cannot find their ids.
        /// </summary>
        private static Dictionary<string, string>[] _fvcDefultColumns101 = new Dictionary<string, string>[]
        {
            new Dictionary<string, string>(){{COLUMNID,"temp1"},{COLUMNHEADERTEXT,""}, {COLUMNFILLWEIGHT,"14"}},
            new Dictionary<string, string>(){{COLUMNID,"temp2"},{COLUMNHEADERTEXT,""}, {COLUMNFILLWEIGHT,"81"}},
            new Dictionary<string, string>(){{COLUMNID,"fvc"},{COLUMNHEADERTEXT,FVCNAME},{COLUMNFILLWEIGHT,"39"}},
            new Dictionary<string, string>(){{COLUMNID,"fev1"},{COLUMNHEADERTEXT,FEV1NAME},{COLUMNFILLWEIGHT,"66"}},
            new Dictionary<string, string>(){{COLUMNID,"fev1per"},{COLUMNHEADERTEXT,FEV1PERNAME},{COLUMNFILLWEIGHT,"73"}},
            new Dictionary<string, string>(){{COLUMNID,"fev1pvcmax"},{COLUMNHEADERTEXT,FEV1PVCMAXNAME},{COLUMNFILLWEIGHT,"81"}},
            new Dictionary<string, string>(){{COLUMNID,"pef"},{COLUMNHEADERTEXT,PEFNAME},{COLUMNFILLWEIGHT,"66"}},
            new Dictionary<string, string>(){{COLUMNID,"mmef"},{COLUMNHEADERTEXT,MMEFNAME},{COLUMNFILLWEIGHT,"81"}},
            new Dictionary<string, string>(){{COLUMNID,"fef50"},{COLUMNHEADERTEXT,FEF50NAME},{COLUMNFILLWEIGHT,"78"}},
            new Dictionary<string, string>(){{COLUMNID,"fef75"},{COLUMNHEADERTEXT,FEF75NAME},{COLUMNFILLWEIGHT,"78"}},
            new Dictionary<string, string>(){{COLUMNID,"fet"},{COLUMNHEADERTEXT,FETNAME},{COLUMNFILLWEIGHT,"56"}},
            new Dictionary<string, string>(){{COLUMNID,"vexp"},{COLUMNHEADERTEXT,VEXPNAME},{COLUMNFILLWEIGHT,"49"}},
            new Dictionary<string, string>(){{COLUMNID,"vexppfvc"},{COLUMNHEADERTEXT,VEXPPFVCNAME},{COLUMNFILLWEIGHT,"82"}},
            new Dictionary<string, string>(){{COLUMNID,"temp3"},{COLUMNHEADERTEXT,ResourceCulture.GetString("pulmonaryScreeningFormEvaluationTitle")},{COLUMNFILLWEIGHT,"40"}},
        };

        /// <summary>
        /// MVV table layout: the same two placeholders and trailing evaluation column, around RR,
        /// VT and MVV. The VT column has the id "mvvvt" but the header VTNAME.
        /// </summary>
        private static Dictionary<string, string>[] _mvvDefultColumns = new Dictionary<string, string>[]
        {
            new Dictionary<string, string>(){{COLUMNID,"temp1"},{COLUMNHEADERTEXT,""}, {COLUMNFILLWEIGHT,"24"}},
            new Dictionary<string, string>(){{COLUMNID,"temp2"},{COLUMNHEADERTEXT,""}, {COLUMNFILLWEIGHT,"60"}},
            new Dictionary<string, string>(){{COLUMNID,"rr"},{COLUMNHEADERTEXT,RRNAME},{COLUMNFILLWEIGHT,"198"}},
            new Dictionary<string, string>(){{COLUMNID,"mvvvt"},{COLUMNHEADERTEXT,VTNAME},{COLUMNFILLWEIGHT,"197"}},
            new Dictionary<string, string>(){{COLUMNID,"mvv"},{COLUMNHEADERTEXT,MVVNAME},{COLUMNFILLWEIGHT,"197"}},
            new Dictionary<string, string>(){{COLUMNID,"temp3"},{COLUMNHEADERTEXT,ResourceCulture.GetString("pulmonaryScreeningFormEvaluationTitle")},{COLUMNFILLWEIGHT,"40"}},
           
        };

        /// <summary>
        /// VC table layout: the placeholders, five value columns of equal weight 118, and the
        /// evaluation column. The VT column's id is "vcvt" while its header is VTNAME.
        /// </summary>
        private static Dictionary<string, string>[] _vcDefultColumns = new Dictionary<string, string>[]
        {
            new Dictionary<string, string>(){{COLUMNID,"temp1"},{COLUMNHEADERTEXT,""}, {COLUMNFILLWEIGHT,"24"}},
            new Dictionary<string, string>(){{COLUMNID,"temp2"},{COLUMNHEADERTEXT,""}, {COLUMNFILLWEIGHT,"60"}},
            new Dictionary<string, string>(){{COLUMNID,"vc"},{COLUMNHEADERTEXT,VCNAME},{COLUMNFILLWEIGHT,"118"}},
            new Dictionary<string, string>(){{COLUMNID,"vcvt"},{COLUMNHEADERTEXT,VTNAME},{COLUMNFILLWEIGHT,"118"}},
            new Dictionary<string, string>(){{COLUMNID,"irv"},{COLUMNHEADERTEXT,IRVNAME},{COLUMNFILLWEIGHT,"118"}},
            new Dictionary<string, string>(){{COLUMNID,"erv"},{COLUMNHEADERTEXT,ERVNAME},{COLUMNFILLWEIGHT,"118"}},
            new Dictionary<string, string>(){{COLUMNID,"ic"},{COLUMNHEADERTEXT,ICVNAME},{COLUMNFILLWEIGHT,"118"}},
            new Dictionary<string, string>(){{COLUMNID,"temp3"},{COLUMNHEADERTEXT,ResourceCulture.GetString("pulmonaryScreeningFormEvaluationTitle")},{COLUMNFILLWEIGHT,"40"}},
        };
        #endregion


        #region FVC报告单
        /// <summary>
        /// 获取肺活量报告单打印信息
        /// </summary>
        /// <param name="address"> 单位地址</param>
        /// <param name="phone">联系电话</param>
        /// <param name="subHead">副标题（可能含预览/补打/未审核/已审核）</param>
        /// <param name="isSubHeadJson">rsubHead是否是json字符串</param>
        /// <param name="rs">报告单设置</param>
        /// <returns>报告单所需参数</returns>
        public static InspectionSheetAPIModel.SheetReportInfoVer102 GetSheetAccountInfo(int sheetType,String version,String address, String phone, String subHead, bool isSubHeadJson, ReportSettingVer100 rs)
        {
            // Fills a report-info object from the arguments and from the content setting of the
            // chosen template. sheetType 1 reads rs.LVTRTemplate and 2 reads rs.BDTRTemplate. Any
            // other value leaves cs null, so callers pass 1 or 2.
            InspectionSheetAPIModel.SheetReportInfoVer102 info = new InspectionSheetAPIModel.SheetReportInfoVer102();
            //单位地址
            info.ReportAddress = address;
            //联系电话
            info.ReportPhone = phone;
            //检测单副标题，具体描述内容已省略（可能含预览/补打/未审核/已审核等信息）
            if (isSubHeadJson)
            {
                // GetReportTitle reads the "fvc_report_title" entry of the JSON object. An empty
                // subHead or a missing entry gives an empty sub-head.
                info.ReportSubHead = PfmRecordTool.GetReportTitle(subHead, ReportType.ReportTypeFvc, TitleType.TitleTypeSubHead);
            }
            else
            {
                info.ReportSubHead = subHead;
            }

          ContentSetting cs =null;
          int templateType = 0;
          if (sheetType == 1) {
              cs = rs.LVTRTemplate.GetSelectedContentSetting();
              templateType = rs.LVTRTemplate.GetTemplateType();
          } else if (sheetType == 2) {
              cs  =    rs.BDTRTemplate.GetSelectedContentSetting();
              templateType = rs.BDTRTemplate.GetTemplateType();
          }
            //是否只显示最佳曲线
            info.ShowBestCurve =cs.OnlyShowBestCurve;
            //模版类型
            info.TemplateType = templateType;
            //检测类型
            info.SheetType = sheetType;
            //是否显示用药后测试
            info.ShowAfterMedicate = cs.ShowAfterMedicateTime;
            //是否显示预计值
            info.ShowPredicate = cs.ShowPredictedPfm;
            //是否显示质量评级
            info.QualityLevel = cs.ShowQualityLevel;
            //version
            info.Version = version;
            //显示项目信息
            LocalFileManagerTool.ReadReportTestItemSetting();
            // Type 1 makes GetFvcColumns build the layout from the report's test-item setting
            // rather than the on-screen one.
            Dictionary<string, string>[] infos = GetFvcColumns(1);
            List<Dictionary<string, string>> testInfos = new List<Dictionary<string, string>>();
            // Indices 2 to Length-2 skip the two placeholder columns and the trailing evaluation
            // column. With the default 101 layout of 14 entries, this keeps indices 2 to 12, the
            // eleven test items.
            for (int i = 2; i < infos.Length - 1; i++)
            {
                testInfos.Add(infos[i]);
            }
            // Serialized as a JSON array of objects keyed by "name", "headerText" and
            // "fillWeight".
            info.TestItemSetting = JsonConvert.SerializeObject(testInfos);
            return info;
        }
        #endregion

        /// <summary>
        /// 计算最佳曲线的坐标区间
        /// </summary>
        /// <param name="inspectionItem"></param>
        /// <returns></returns>
        public static CoordinateInterval CalFvcCoordinateIntervalByCurve(InspectionSheetAPIModel.InspectionItemAPIModel inspectionItem) {
            // Stays null unless the item has FVC records and its Type is Fvc or FvcAndPef, so
            // callers must handle a null interval.
            CoordinateInterval ci = null;
                    if (inspectionItem != null && inspectionItem.FvcPfmRecordList != null &&
                        inspectionItem.FvcPfmRecordList.Count > 0 && (inspectionItem.Type == (int)PatientInfoPanel.ProjectType.Fvc || inspectionItem.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef))
                    {
                        // Each axis starts from the stored defaults. Only MaxY and MinY are
                        // replaced below; the other fields of those defaults carry through
                        // unchanged.
                        ci = new CoordinateInterval();
                        ci.FvCi = LocalFileManagerTool.GetDefaultCIItem(1);
                        ci.VtCi = LocalFileManagerTool.GetDefaultCIItem(0);
                        List<int> fMaxList = new List<int>();
                        List<int> fMinList = new List<int>();
                        List<int> vtMaxList = new List<int>();
                        List<int> vtMinList = new List<int>();

                        // Reduces a list to its maximum when type is 1 and to its minimum
                        // otherwise. An empty list gives 0, so an axis with no curve data
                        // contributes 0 as its extreme.
                        Func<int, List<int>, int> getMaxAndMin = new Func<int, List<int>, int>((type, list) =>
                        {
                            int resut = 0;
                            if (list.Count > 0)
                            {
                                if (type == 1)
                                {
                                    resut = list.Max();
                                }
                                else
                                {
                                    resut = list.Min();
                                }
                            }
                            return resut;
                        });
                        //1.先展开曲线点所有数据，取其最大值和最小值
                        //   并缩小100倍取整，存入list，以供下一步计算
                        //2.然后取所有曲线点的最大值和最小值
                        Func<int,int> getMaxAdnMin =new Func<int,int>(data => {
                            // Scales a raw curve point by 0.01 and rounds away from zero: 1234
                            // becomes 13, -1234 becomes -13, and 0 stays 0. The scaled extreme
                            // therefore never lies inside the true one.
                            if(data>0){
                                data = (int)Math.Ceiling(data * 0.01);
                            }else{
                                data = (int)Math.Floor(data* 0.01);
                            }
                            return data;
                        });

                        // Grows the stored upper bound in steps of gap until it covers max. With
                        // MaxY 8, gap 2 and max 13, the bound goes 10, 12, 14 and 14 is returned.
                        // A max at or below MaxY returns MaxY itself, so the axis never drops
                        // below the stored bound. The loop relies on a positive gap to end.
                        Func<int, int,CoordinateInterval.CIItem,int > getMax = new Func<int,int,CoordinateInterval.CIItem,int >((max, gap,ciTemp) => {
                            if (max > ciTemp.MaxY)
                            {
                                //最大值向上取整到坐标间距图
                                int maxTemp = ciTemp.MaxY;
                                while (max > maxTemp)
                                {
                                    maxTemp += gap;
                                }
                                max = maxTemp;
                            }
                            else
                            {
                                max = ciTemp.MaxY;
                            }
                            return max;
                        });

                        // Mirror of getMax for the lower bound. MinY -2, gap 2 and min -5 give -4,
                        // then -6, so -6 is returned. A min at or above MinY returns MinY
                        // unchanged.
                        Func<int,int, CoordinateInterval.CIItem, int> getMin = new Func<int, int, CoordinateInterval.CIItem,int>((min, gap, ciTemp) =>
                        {
                            if (min < ciTemp.MinY)
                            {
                                //最小坐标向下取整
                                int minTemp = ciTemp.MinY;
                                while (min < minTemp)
                                {
                                    minTemp -= gap;
                                }
                                min = minTemp;
                            }
                            else
                            {
                                min = ciTemp.MinY;
                            }
                            return min;
                        });

                        // Each record's FvCurve and VtCurve are JSON arrays of ints. An empty
                        // array adds nothing to its lists, so a record without points does not
                        // move the extremes.
                        for (int i = 0; i < inspectionItem.FvcPfmRecordList.Count; i++)
                        {
                            FvcPfmRecordAPIModel itemTemp = inspectionItem.FvcPfmRecordList[i];
                            //曲线数据
                            int[] fvcCurve = JsonConvert.DeserializeObject<int[]>(itemTemp.FvCurve);
                            int[] vtCurve = JsonConvert.DeserializeObject<int[]>(itemTemp.VtCurve);
                            if (fvcCurve.Length > 0)
                            {
                                //曲线最大最小数据
                                fMaxList.Add(getMaxAdnMin(fvcCurve.Max()));
                                fMinList.Add(getMaxAdnMin(fvcCurve.Min()));
                            }
                            if (vtCurve.Length > 0)
                            {
                                vtMaxList.Add(getMaxAdnMin(vtCurve.Max()));
                                vtMinList.Add(getMaxAdnMin(vtCurve.Min()));
                            }
                        }
                        //所有曲线的得出的最大最小数据
                        int FMaxTemp = getMaxAndMin(1, fMaxList);
                        int FMinTemp = getMaxAndMin(0, fMinList);

                        int VtMaxTemp = getMaxAndMin(1, vtMaxList);
                        int VtMinTemp = getMaxAndMin(0, vtMinList);

                        // The step size and the baseline bounds come from the interval saved
                        // through LocalFileManagerTool, not from the defaults that seeded ci. The
                        // axes therefore follow the last saved interval.
                        CoordinateInterval ciLast = LocalFileManagerTool.ReadCoordinateInterval();
                        int FGap = ciLast.FvCi.GapY;
                        int VtGap = ciLast.VtCi.GapY;

                        //流速
                        ci.FvCi.MaxY = getMax(FMaxTemp, FGap, ciLast.FvCi);
                        ci.FvCi.MinY =getMin(FMinTemp , FGap, ciLast.FvCi);
                        //容积
                        ci.VtCi.MaxY = getMax(VtMaxTemp, VtGap, ciLast.VtCi);
                        ci.VtCi.MinY =getMin(VtMinTemp, VtGap, ciLast.VtCi);
                        //判断实验类型设置下坐标区间
                        if (inspectionItem.DeviceType == 1)
                        {
                            // For DeviceType 1, both axes start at 0. This also skips the symmetry
                            // step below, which runs only for a nonzero MinY.
                            ci.FvCi.MinY = 0;
                            ci.VtCi.MinY = 0;
                        }

                        //正负坐标区间对称
                        if (ci.FvCi.MinY != 0)
                        {
                            // Makes the axis symmetric around 0 using the larger magnitude. MaxY
                            // 14 with MinY -6 becomes -14..14, and MaxY 4 with MinY -6 becomes
                            // -6..6.
                            if (Math.Abs(ci.FvCi.MaxY) > Math.Abs(ci.FvCi.MinY))
                            {
                                ci.FvCi.MinY = ci.FvCi.MaxY * -1;
                            }
                            else
                            {
                                ci.FvCi.MaxY = ci.FvCi.MinY * -1;
                            }
                        }

                        // Same symmetry rule for the volume-time axis.
                        if (ci.VtCi.MinY != 0)
                        {
                            if (Math.Abs(ci.VtCi.MaxY) > Math.Abs(ci.VtCi.MinY))
                            {
                                ci.VtCi.MinY = ci.VtCi.MaxY * -1;
                            }
                            else
                            {
                                ci.VtCi.MaxY = ci.VtCi.MinY * -1;
                            }
                        }

                    }
            return ci;
        }
        /// <summary>
        /// 获取推荐意见
        /// </summary>
        /// <param name="bestPfm"></param>
        /// <param name="vcMax"></param>
        /// <param name="inspectionSheet"></param>
        /// <returns></returns>
        public static string GetReferenceAdvice(FvcPfmRecordAPIModel bestPfm, int? vcMax, InspectionSheetAPIModel inspectionSheet){
            // Returns "" unless the sheet has an item of Type 1 or 2. The advice is assembled from
            // ResourceCulture texts and needs both bestPfm and the sheet's PredictedPfmRecord.
            string str = "";
                // GetInspectionSheetTypes returns an empty list for a null sheet, so a null
                // inspectionSheet yields "".
                List<int> types = GetInspectionSheetTypes(inspectionSheet);
                if (types.Contains(1) || types.Contains(2))
                {
                    // Full advice needs both a best record and predicted values. A null bestPfm
                    // reaches the choose-a-curve branch below whether or not predicted values
                    // exist.
                    PredictedPfmAPIModel pre = inspectionSheet.PredictedPfmRecord;
                    if (bestPfm != null && pre != null)
                    {
                        //比较相等
                        Func<string, string, int> compare = new Func<string, string, int>((best, lln) =>
                        {
                            // best is read as an int and divided by 100; lln is read as a double
                            // and left unscaled. Text that fails to parse counts as 0. The result
                            // is 0, 1 or -1, as with CompareTo. With best "700" and lln "7.36",
                            // 7.0 < 7.36 gives -1.
                            int out1 = 0;
                            double out2 = 0;
                            double b = 0;
                            if (int.TryParse(best, out out1))
                            {
                                b = (double)(int.Parse(best) * 0.01);
                            };
                            double c = 0;
                            if(double.TryParse(lln,out out2)){
                                c=double.Parse(lln);
                            }
                            if (b == c)
                                return 0;
                            if (b > c)
                                return 1;
                            return -1;
                        });

                        //重度阻塞还是轻度阻塞
                        Func<FvcPfmRecordAPIModel, PredictedPfmAPIModel,string> fev1SeverityText = new Func<FvcPfmRecordAPIModel,PredictedPfmAPIModel,string>((best,preValue)=>{
                            string temp ="";
                            int out2=0;
                            int a = 0;
                            // With a positive predicted Fev1, a measured Fev1 that is not integer
                            // text counts as 0 and falls through to the most severe text.
                            if (int.TryParse(best.Fev1, out out2))
                            {
                                a = int.Parse(best.Fev1);
                            };
                            int b = preValue.Fev1;
                            // Bands by measured over predicted Fev1. With predicted 300: 250 (at
                            // least 210) gives the mild text, 200 (at least 180) moderate, 160 (at
                            // least 150) moderately severe, 110 (at least 105) severe, and 100
                            // extremely severe. A predicted value of 0 puts any non-negative
                            // measured value in the first band.
                            if (a >= b * 0.7)
                            {
                                temp = ResourceCulture.GetString("pulmonaryScreeningFormMildTitle");
                            }
                            else if (a >= b * 0.6)
                            {
                                temp = ResourceCulture.GetString("pulmonaryScreeningFormModerateTitle");
                            }
                            else if (a >= b * 0.5)
                            {
                                temp = ResourceCulture.GetString("pulmonaryScreeningFormModerateSevereTitle");
                            }
                            else if (a >= b * 0.35)
                            {
                                temp = ResourceCulture.GetString("pulmonaryScreeningFormSevereTitle");
                            }
                            else
                            {
                                temp = ResourceCulture.GetString("pulmonaryScreeningFormExtremelySevereTitle");
                            }
                            // FirstKeyCapitalize runs on every severity text before it is joined
                            // with a space to the pattern text.
                            temp = ToolManager.FirstKeyCapitalize(temp);
                            return temp;
                        });

                        // A stored AlgorithmType of 0 means the locally saved predicted-value type.
                        int type = pre.AlgorithmType;
                        if (type == 0)
                        {
                            type = LocalFileManagerTool.ReadFvcPredicatePfmType();
                        }

                        // Sex must be integer text, and Height and Weight numeric text, since they
                        // go through int.Parse and double.Parse. The strings returned by GetLLNs
                        // are compared directly, without the division by 100 that compare applies
                        // to best.
                        FvcPfmRecordAPIModel Llns =
                            PredictedPfmManager.GetInstance().GetLLNs(int.Parse(inspectionSheet.Sex), ToolManager.GetMoreAccurateAge(inspectionSheet.Birth, inspectionSheet.InspectionTime),
                            double.Parse(inspectionSheet.Height), double.Parse(inspectionSheet.Weight), type, inspectionSheet.Ethnicity);


                        // A missing vcMax becomes "", which compare reads as 0. Against any
                        // positive Llns.Fvc the VC test below is then true, so the mixed or
                        // restriction text is chosen.
                        string vcMaxTemp = vcMax.HasValue ? vcMax.ToString() : "";

                        //FEV1/FVC
                        if (compare(bestPfm.Fev1per, (pre.Fev1per * 0.0092).ToString()) < 0)
                        {
                            //FVC和FEV1均减低，则提示存在重度限制型和阻塞型混合通气功能障碍
                            if (compare(vcMaxTemp, Llns.Fvc) < 0 || compare(vcMaxTemp, (pre.Fvc * 0.008).ToString()) < 0)
                            {
                                // Here FEV1/FVC is below the threshold: best Fev1per "700" against
                                // predicted 800 compares 7.0 with about 7.36. The mixed text
                                // follows when vcMax is below either Llns.Fvc or pre.Fvc × 0.008.
                                // For example, pre.Fvc 400 gives 3.2, and a vcMax of 300 gives
                                // 3.0.
                                str = fev1SeverityText(bestPfm, pre) + " " + ResourceCulture.GetString("pulmonaryScreeningFormMixZhangaiTitle");
                            }
                            else
                            {
                                //若FVC≥80%预计值,则提示阻塞性通气功能障碍
                                str = fev1SeverityText(bestPfm, pre) + " " + ResourceCulture.GetString("pulmonaryScreeningFormTongqiZhangaiTitle");
                            }
                        }
                        else
                        {
                            //若FEV1/FVC≥92%预计值
                            if (compare(vcMaxTemp, Llns.Fvc) < 0 || compare(vcMaxTemp, (pre.Fvc * 0.008).ToString()) < 0)
                            {
                                //若FVC＜80%预计值则高度怀疑有限制性通气功能障碍
                                str = fev1SeverityText(bestPfm, pre) + " " + ResourceCulture.GetString("pulmonaryScreeningFormLimitZhangaiTitle");

                            }
                            else
                            {
                                //若≥80%预计值，再判断FEF25%-75%、FEF50%、FEF75%，如两项以上低于正常下限
                                //则提示小气道通气功能障碍可疑
                                int num = 0;
                                // Counts how many of FEF25%-75%, FEF50% and FEF75% fall below the
                                // GetLLNs values, with best scaled by 1/100 as in compare. Two or
                                // three give the small-airway text. Neither that text nor the
                                // normal text carries a severity prefix.
                                if (compare(bestPfm.Mmef, Llns.Mmef) < 0)
                                    num++;
                                if (compare(bestPfm.Fef50, Llns.Fef50) < 0)
                                    num++;
                                if (compare(bestPfm.Fef75, Llns.Fef75) < 0)
                                    num++;
                                if (num >= 2)
                                {
                                    str = ResourceCulture.GetString("pulmonaryScreeningSmallAirwayZhangaiTitle");
                                }
                                else
                                {
                                    str = ResourceCulture.GetString("pulmonaryScreeningFormNormalTitle");
                                }
                            }

                        }

                    }
                    else if (bestPfm == null)
                    {
                        // With no best record the advice asks for a curve to be chosen. If the
                        // sheet has no type 1 or 2 item, or no predicted values, the method
                        // returns "".
                        str = ResourceCulture.GetString("pulmonaryScreeningFormChooseEvaluationCurveTitle");
                    }
                }
            return str;
        }

        /// <summary>
        /// 判断一个数在一组数中,是否是最接近它的一个数
        /// </summary>
        /// <param name="x">要判断的数</param>
        /// <param name="value">判断的数</param>
        /// <param name="values">一组判定值</param>
        /// <returns></returns>
        public static bool ClosestX(float x, float value, float[] values)
        {
            // Returns false for a null or empty array. Otherwise it finds the element of values
            // nearest x and tests whether it equals value, after both are rounded to two places
            // away from zero.
            List<float> xDifferences = new List<float>();//相差值集合  
            if (values == null || values.Count() <= 0)
                return false;
            for (int i = 0; i < values.Count(); i++)
            {
                float temp = values[i];
                xDifferences.Add(Math.Abs(temp - x));
            }
            //取出相差值集合中最小值的索引，即与期望值最近的值的位置
            int index = xDifferences.IndexOf(xDifferences.Min());
            // On ties, IndexOf returns the first minimum, so the earlier element wins. For
            // example, values {1.0, 1.5, 2.0} with x 1.4 pick 1.5; a value of 1.499 rounds to 1.5,
            // and the result is true.
            return Math.Round(values[index], 2, MidpointRounding.AwayFromZero) == Math.Round(value, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 获取最佳VCmax
        /// medication用药状态的值和InspectionItemAPIModel类里定义的用药状态值相同；
        ///       得到该次Sheet对应的检查项目InspectionItemAPIModel后，从检查项目实体里得到Vcpfm或Fvcpfm列表，比较得到最大Vmax;
        /// Type="4"为Vcpfm记录列表;
        ///       Type="1"或"2"为Fvcpfm记录列表
        /// </summary>
        /// <param name="inspectionSheet">病例</param>
        /// <param name="medication">以Type筛选</param>
        /// <returns>最大VC</returns>
        public static int? GetVcMax(InspectionSheetAPIModel inspectionSheet, int medication = 0) {
            // Both outputs start null, and RefVcMax resets them again anyway.
            int? beforeMax = null, afterMax = null;

            // State 1 makes RefVcMax use only records whose IsSelect equals 1 when it gathers
            // values from records rather than from stored results.
            RefVcMax(inspectionSheet, ref beforeMax, ref afterMax, 1);
            // medication 0 picks the pre-medication maximum; any other value picks the
            // post-medication one.
            int? result = medication == 0 ? beforeMax : afterMax;
            return result;
        }

        /// <summary>
        ///获取肺活量报告单打印信息
        /// </summary>
        /// <param name="address"> 单位地址</param>
        /// <param name="phone">联系电话</param>
        /// <param name="subHead">副标题（可能含预览/补打/未审核/已审核）</param>
        /// <param name="isSubHeadJson">副标题是否为json串</param>
        /// <returns></returns>
        public static InspectionSheetAPIModel.SheetReportInfoVer102 GetSheetAccountInfo(int sheetType, String version, String address, String phone, String subHead, bool isSubHeadJson)
        {
            // Convenience overload that reads the report setting from local storage on every call
            // and forwards to the overload above.
            ReportSettingVer100 rs = LocalFileManagerTool.ReadReportSetting();
            return GetSheetAccountInfo(sheetType, version, address, phone, subHead, isSubHeadJson, rs);
        }

        /// <summary>
        ///获取固定的英文名
        /// </summary>
        /// <param name="key">原始英文名</param>
        /// <returns></returns>
        public static string GetName(string key)
        {
            // Looks the header up in the 100 layout only and returns its column id, so
            // "FEF25%-75%" gives "mmef". A header missing from that layout falls back to its
            // lower-cased text, so "FEV1/VCmax" gives "fev1/vcmax".
            string temp = "";
            foreach (Dictionary<string, string> item in _fvcDefultColumns100)
            {
                if (item[COLUMNHEADERTEXT] == key)
                {
                    temp = item[COLUMNID];
                    break;
                }
            }
            if (string.IsNullOrEmpty(temp))
            {
                temp = key.ToLower();
            }
            return temp;
        }

        /// <summary>
        /// 获取FVC配置项目
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string>[] GetFvcColumns(int type = 0)
        {
            // Builds a column layout from stored test-item settings, framed by the first two and
            // the last entries of the 101 layout.
            Dictionary<string, string>[] settings = null;

            Dictionary<string, string>[] defaultSettings = PfmRecordTool.GetFvcDefultColumns101();
            List<TestItemSetting> items = null;
            // Type 1 reads the report's setting; any other type reads the on-screen setting.
            if (type == 1)
            {
                items = LocalFileManagerTool.ReadReportTestItemSetting();
            }
            else
            {
                items = LocalFileManagerTool.ReadTestItemSetting();
            }
            // Each stored setting becomes a new dictionary in stored order: Name as the header,
            // Rate as the fill weight, and an id from GetName.
            if (items != null && items.Count > 0)
            {
                //名称&id&填充
                List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
                // The placeholder and evaluation entries are the static dictionaries themselves,
                // shared with the 101 array.
                list.Add(defaultSettings[0]);
                list.Add(defaultSettings[1]);
                for (int i = 0; i < items.Count; i++)
                {
                    Dictionary<string, string> dictItem = new Dictionary<string, string>();
                    TestItemSetting item = items[i];
                    dictItem[COLUMNHEADERTEXT] = item.Name;
                    dictItem[COLUMNFILLWEIGHT] = item.Rate;
                    //根据HeaderText 找出id
                    dictItem[COLUMNID] = PfmRecordTool.GetName(item.Name);
                    list.Add(dictItem);
                }
                list.Add(defaultSettings.Last());
                settings = list.ToArray();
            }
            else
            {
                // With no stored settings, the static 101 array itself is returned. A caller that
                // edits the array or its dictionaries changes the defaults for every later call.
                settings = defaultSettings;
            }
            return settings;
        }

        /// <summary>
        /// 获取MVV配置项目
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string>[] GetMvvColumns()
        {
            // Returns the shared static MVV array directly, with no settings applied.
            return PfmRecordTool.GetMvvDefultColumns();
        }



        /// <summary>
        /// 获取VC配置项目
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string>[] GetVcColumns()
        {
            // Returns the shared static VC array directly, with no settings applied.
            return PfmRecordTool.GetVcDefultColumns();
        }


        /// <summary>
        /// 获取默认FVC配置项目
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string>[] GetFvcDefultColumns100()
        {
            // These four getters return the static arrays by reference, so every caller shares
            // them and can alter them.
            return _fvcDefultColumns100;
        }
        /// <summary>
        /// 获取默认FVC配置项目
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string>[] GetFvcDefultColumns101()
        {
            return _fvcDefultColumns101;
        }
        /// <summary>
        /// 获取默认MVV配置项目
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string>[] GetMvvDefultColumns()
        {
            return _mvvDefultColumns;
        }
        /// <summary>
        /// 获取默认VC配置项目
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string>[] GetVcDefultColumns()
        {
            return _vcDefultColumns;
        }

        /// <summary>
        ///获取报告标题/ 副标题
        /// </summary>
        /// <param name="json"></param>
        /// <param name="reportType"></param>
        /// <param name="titleType"></param>
        /// <returns></returns>
        public static string GetReportTitle(string json, ReportType reportType, TitleType titleType)
        {
            // Returns "" for null or empty JSON. The JSON must be an object with string values.
            // The key is the report type's prefix plus "title", so {"fvc_report_title":"X"} with
            // ReportTypeFvc gives "X". A missing key gives "".
            string title = "";
            if (!string.IsNullOrEmpty(json))
            {
                Dictionary<string, string> dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                string reportKey = "";
                if (reportType == ReportType.ReportTypeFvc)
                {
                    reportKey = "fvc_report_";
                }
                else if (reportType == ReportType.ReportTypeCalibration)
                {
                    reportKey = "calibration_report_";
                }
                reportKey = reportKey + "title";
                if (dic.Keys.Contains(reportKey))
                {
                    title = dic[reportKey];
                }
            }
            return title;
        }


        /// <summary>
        /// 计算得出受试者支气管扩张剂治疗与疾病控制测试是否可逆，1为是 0为否 null为数据错误
        /// </summary>
        /// <param name="fev1BeforeStr">测试前FEV1</param>
        /// <param name="fev1AfterStr">测试后FEV1</param>
        /// <param name="fvcBeforeStr">测试前FVC</param>
        /// <param name="fvcAfterStr">测试后FVC</param>
        /// <param name="age">参与人年龄</param>
        /// <returns>是否可逆</returns>
        public static int? GetBronMeasurementResults(string fev1BeforeStr, string fev1AfterStr, string fvcBeforeStr, string fvcAfterStr, int age)
        {
            int temp;//传入值转换类型，没有实际意思。仅仅是防止三个if若不中会因为类型转换异常而卡死程序。
            // All four values must be integer text; any failure returns null before the int.Parse
            // calls below.
            if (!int.TryParse(fev1BeforeStr, out temp) || !int.TryParse(fev1AfterStr, out temp)
                || !int.TryParse(fvcBeforeStr, out temp) || !int.TryParse(fvcAfterStr, out temp))
            {
                return null;
            }
            int fev1Before = int.Parse(fev1BeforeStr);
            int fev1After = int.Parse(fev1AfterStr);
            int fvcBefore = int.Parse(fvcBeforeStr);
            int fvcAfter = int.Parse(fvcAfterStr);
            // Above 14 years, either the FEV1 or the FVC test may pass. At 14 or younger only the
            // FEV1 ratio counts, and no minimum absolute change applies.
            if (age > 14)
            {
                // && binds tighter than ||, so this reads: (FEV1 rise of at least 12% and a change
                // of at least 20) or (the same for FVC). FEV1 200 to 230 gives 0.15 and 30, so 1.
                // FEV1 100 to 115 gives 0.15 but only 15, so FVC decides. A before value of 0
                // makes the ratio infinite when after is larger; when after is also 0 the ratio is
                // NaN and fails the test.
                if ((fev1After - fev1Before) * 1.0 / fev1Before >= 0.12 && (Math.Abs(fev1After - fev1Before)) >= 20
                    || (fvcAfter - fvcBefore) * 1.0 / fvcBefore >= 0.12 && (Math.Abs(fvcAfter - fvcBefore)) >= 20)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                // FEV1 100 to 112 gives exactly 0.12 and returns 1; 100 to 111 returns 0.
                if ((fev1After - fev1Before) * 1.0 / fev1Before >= 0.12)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 计算慢阻肺GOLD分级
        /// </summary>
        /// <param name="bestFev1perStr">FEV1/FVC的值</param>
        /// <param name="bestFev1Str">FEV1的值</param>
        /// <param name="preFev1Str">未用药的预计值FEV1</param>
        /// <returns>GOLD分级值</returns>
        public static string GetGoldLevel(string bestFev1perStr, string bestFev1Str, string preFev1Str)
        {
            // Any of the three values that is not integer text returns "".
            int temp;
            if (!int.TryParse(bestFev1perStr, out temp) || !int.TryParse(bestFev1Str, out temp) || !int.TryParse(preFev1Str, out temp))
            {
                return "";
            }
            int bestFev1per = int.Parse(bestFev1perStr);
            int bestFev1 = int.Parse(bestFev1Str);
            int preFev1 = int.Parse(preFev1Str);
            // A bestFev1per of 700 or more returns "" with no grade; 699 and below go on to
            // grading.
            if (bestFev1per >= 700)
            {
                return "";
            }
            string gold = "";
            // Grades by measured over predicted FEV1: 320/400 = 0.8 gives "1", 250/400 = 0.625
            // gives "2", and 100/400 = 0.25 gives "4". A preFev1 of 0 makes the ratio infinite,
            // giving "1" for a positive FEV1. When both are 0 the ratio is NaN, every test fails,
            // and the grade is "4".
            double temp1 = bestFev1 * 1.0 / preFev1;
            if (temp1 >= 0.8)
            {
                gold = "1";
            }
            else if (temp1 >= 0.5)
            {
                gold = "2";
            }
            else if (temp1 >= 0.3)
            {
                gold = "3";
            }
            else
            {
                gold = "4";
            }
            return gold;
        }


        /// <summary>
        ///获取对应单位
        /// </summary>
        /// <param name="key">字符串</param>
        /// <returns>返回对应单位</returns>
        public static string GetTargetUnit(string key)
        {
            // Keys without an entry, such as FEV1/FVC, return "".
            if (_defultColumnUnit.Keys.Contains(key))
            {
                return _defultColumnUnit[key];
            }

            return "";
        }

        /// <summary>
        ///获取单位列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetUnitDict()
        {
            // Returns the shared dictionary itself, so a caller's edits change GetTargetUnit for
            // everyone.
            return _defultColumnUnit;
        }

        /// <summary>
        /// 根据key获得指定值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="t">继承于FvcpfmBase数据</param>
        /// <returns>属性对应的值</returns>
        public static object GetTargetValue<T>(string key, T t)
        {
            // Turns a header name into a property name, then reads that property by reflection
            // from t's runtime type. A name that matches no property returns null.
            object value = null;
            string key1 = key;
            // The explicit names are tested before the generic "%" rule, so "FEF25%-75%", which
            // also ends with "%", maps to "Mmef".
            if (key == FEV1PERNAME)
            {
                key1 = "Fev1per";
            }
            else if (key == MMEFNAME)
            {
                key1 = "Mmef";
            }
            else if (key.EndsWith("%"))
            {
                // Strips the trailing "%" and upper-cases the rest, so "FEF50%" becomes "FEF50";
                // the case pass below then turns it into "Fef50".
                key1 = key.Remove(key.Length - 1).ToUpper();
            }
            else if (key == FEV1PFEV6NAME)
            {
                key1 = "Fev1pfev6";
            }
            else if (key == VEXPPFVCNAME)
            {
                key1 = "Vexppfvc";
            }
            // Title-cases the name, with the first character upper and the rest lower, so "FVC"
            // becomes "Fvc" and "FEV1" becomes "Fev1".
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < key1.Length; i++)
            {
                if (i == 0)
                {
                    sb.Append(key1[i].ToString().ToUpper());
                }
                else
                {
                    sb.Append(key1[i].ToString().ToLower());
                }
            }
            key1 = sb.ToString();
            // Vexp, FET, FEV1/VCmax and VCmax are restored after the case pass because their
            // property names do not follow the first-letter-only pattern.
            if (key == PfmRecordTool.VEXPNAME)
            {
                key1 = VEXPNAME;
            }
            if (key == PfmRecordTool.FETNAME)
            {
                key1 = FETNAME;
            }
            if (key == FEV1PVCMAXNAME)
            {
                key1 = "Fev1pvcMax";
            }
            if (key == VCMAXNAME)
            {
                key1 = "VcMax";
            }
            // GetProperty matches public properties by exact, case-sensitive name, so the casing
            // produced above must match the model.
            PropertyInfo property = t.GetType().GetProperty(key1);
            if (property != null)
            {
                value = property.GetValue(t, null);
            }
            return value;
        }

        /// <summary>
        /// 判断病历修改
        /// </summary>
        /// <returns></returns>
        public static bool InvestionSheetUp(Model.InspectionSheet sheet)
        {
            // Returns the negation of the value that ToolManager.GetPrivateMethod yields for the
            // sheet's private GetAltered member.
            return !(bool)ToolManager.GetPrivateMethod(sheet, "GetAltered");
           
        }

        /// <summary>
        /// FEV1的质量评级
        /// </summary>
        /// <param name="datas">数据</param>
        public static string GetQualityLevel(List<FvcPfmRecordAPIModel> datas, int age, int type)
        {
            // No records grade "F" and a single record grades "E", before any parsing, because the
            // spread below needs two values.
            if (datas == null || datas.Count == 0)
            {
                return "F";
            }
            if (datas.Count == 1)
            {
                return "E";
            }

            // Type 0 collects Fev1 and type 1 collects Fvc; each value must be integer text.
            List<int> num_list = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                FvcPfmRecordAPIModel temp = datas[i];
                if (type == 0)
                {
                    num_list.Add(int.Parse(temp.Fev1));
                }
                else if (type == 1)
                {
                    num_list.Add(int.Parse(temp.Fvc));
                }
            }

            // The spread is the largest value minus the second largest. Remove drops only the
            // first match, so a repeated maximum leaves a spread of 0: values 300, 300 and 280
            // give 0.
            int max = num_list.Max();
            num_list.Remove(max);
            int secondmax = num_list.Max();

            int result = max - secondmax;
            double resultPer = (result * 1.0) / max;
            // Above 6 years: a spread of at most 15 grades A with three or more records, else B;
            // at most 20 grades C; at most 25 grades D; anything larger grades E. Values 300, 290
            // and 270 give a spread of 10 and, with three records, A.
            if (age > 6)
            {
                if (result <= 15)
                {
                    if (datas.Count >= 3)
                    {
                        return "A";
                    }
                    return "B";
                }
                else if (result <= 20)
                {
                    return "C";
                }
                else if (result <= 25)
                {
                    return "D";
                }
                return "E";
            }
            else
            {
                // Up to 6 years, a spread of at most 10, or of at most 10% of the largest value,
                // grades A or B. Once this test fails, resultPer is above 0.1, so the C and D
                // tests below turn on the spread alone. Values 200, 185 and 180 give 15 and 0.075,
                // so A.
                if (result <= 10 || resultPer <= 0.1)
                {
                    if (datas.Count >= 3)
                    {
                        return "A";
                    }
                    return "B";
                }
                else if (result <= 15 || resultPer <= 0.1)
                {
                    return "C";
                }
                else if (result <= 20 || resultPer <= 0.1)
                {
                    return "D";
                }
                return "E";
            }
        }

        /// <summary>
        /// FEV1 form of GetQualityLevel.
        /// </summary>
        public static string GetFev1QualityLevel(List<FvcPfmRecordAPIModel> datas, int age)
        {
            return GetQualityLevel(datas, age, 0);
        }

        /// <summary>
        /// FVC form of GetQualityLevel.
        /// </summary>
        public static string GetFvcQualityLevel(List<FvcPfmRecordAPIModel> datas, int age)
        {
            return GetQualityLevel(datas, age, 1);
        }

        /// <summary>
        /// FVC和FEV1的重复性评级
        /// </summary>
        /// <param name="datas">数据</param>
        /// <returns>评级</returns>
        public static string GetRepetitiveRating(List<FvcPfmRecordAPIModel> datas)
        {
            List<int> fev1_list = new List<int>();
            List<int> fvc_list = new List<int>();
            // No records grade "F" and a single record grades "D", before any parsing.
            if (datas == null || datas.Count == 0)
            {
                return "F";
            }
            if (datas.Count == 1)
            {
                return "D";
            }
            for (int i = 0; i < datas.Count; i++)
            {
                FvcPfmRecordAPIModel temp = datas[i];
                // Both Fev1 and Fvc must be integer text for every record.
                fev1_list.Add(int.Parse(temp.Fev1));
                fvc_list.Add(int.Parse(temp.Fvc));
            }

            // Each spread is the top value minus the runner-up, and a tied top gives 0.
            int max_fev1 = fev1_list.Max();
            fev1_list.Remove(max_fev1);
            int secondmax_fev1 = fev1_list.Max();

            int result_fev1 = max_fev1 - secondmax_fev1;

            int max_fvc = fvc_list.Max();
            fvc_list.Remove(max_fvc);
            int secondmax_fvc = fvc_list.Max();

            int result_fvc = max_fvc - secondmax_fvc;

            // The grade follows the worse of the two spreads. FEV1 12 with FVC 18 fails A and
            // passes B, and any spread over 25 gives D.
            if (result_fev1 <= 15 && result_fvc <= 15)
            {
                return "A";
            }
            else if (result_fev1 <= 20 && result_fvc <= 20)
            {
                return "B";
            }
            else if (result_fev1 <= 25 && result_fvc <= 25)
            {
                return "C";
            }
            return "D";
        }

        /// <summary>
        /// IEPoint资源路径
        /// </summary>
        public static String SourcesBasePath
        {
            get
            {
                // Builds the path under the application's startup folder and creates the folder on
                // each read if missing, so callers can write into it at once. The value ends with
                // a backslash.
                string path = System.Windows.Forms.Application.StartupPath + @"\Source\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        /// <summary>
        /// 缓存文件默认路径
        /// </summary>
        public static String DataBasePath
        {
            get
            {
                // Same rule for the Data folder.
                string path = System.Windows.Forms.Application.StartupPath + @"\Data\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }


        /// <summary>
        /// 获取FVC最优记录
        /// 排序算法 fev1+fvc > pef
        /// </summary>
        /// <param name="tempList">集合</param>
        /// <param name="inspectionSheet">Sheet</param>
        /// <param name="medication">用药</param>
        /// <returns></returns>
        public static FvcPfmRecordAPIModel GetFvcOptimunPfm(List<FvcPfmRecordAPIModel> tempList, 
              InspectionSheetAPIModel inspectionSheet=null,int medication=0)
        {
            // Returns null for a null or empty list. Otherwise it picks the record with the
            // largest Fev1 + Fvc, breaking ties by the largest Pef. Some of its fields are then
            // overwritten with maxima taken across all records.
            if (tempList == null || tempList.Count == 0)
            {
                return null;
            }
            // Works on Clone() results of the records, and each record taken below comes from a
            // further Clone().
            List<FvcPfmRecordAPIModel> datas = new List<FvcPfmRecordAPIModel>();
            tempList.ForEach(item => {
                datas.Add(item.Clone());
            });
            FvcPfmRecordAPIModel bestTakeFvcPfm = new FvcPfmRecordAPIModel();
            List<int> fev1s = new List<int>();
            List<int> fvcs = new List<int>();
            List<int> fev3s = new List<int>();
            List<int> fev6s = new List<int>();
            List<int> sums = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                FvcPfmRecordAPIModel temp = datas[i].Clone();
                int fev1 = 0, fvc = 0, fev6=0,parsed;
                // TryParse guards here: a null or non-numeric Fev1, Fvc or Fev6 counts as 0. Fev3
                // is collected only when it parses, so fev3s can be shorter than the record list.
                if (temp.Fev1 != null)
                {
                    if (int.TryParse(temp.Fev1, out parsed))
                    {
                        fev1 = int.Parse(temp.Fev1);
                    }
                }
                if (temp.Fvc != null)
                {
                    if (int.TryParse(temp.Fvc, out parsed))
                    {
                        fvc = int.Parse(temp.Fvc);
                    }
                }
                if (temp.Fev6 != null){
                    if (int.TryParse(temp.Fev6, out parsed))
                    {
                        fev6 = int.Parse(temp.Fev6);
                    }
                }
                fev1s.Add(fev1);
                fvcs.Add(fvc);
                fev6s.Add(fev6);
                // sums holds one entry per record in list order, so an index into sums is also an
                // index into datas.
                sums.Add(fev1 + fvc);
                // fev3s gets an entry only for a parseable Fev3, so its maximum covers only those
                // records.
                if (temp.Fev3 != null)
                {
                    if (int.TryParse(temp.Fev3, out parsed))
                    {
                        fev3s.Add(int.Parse(temp.Fev3));
                    }
                }
            }
            // The second pass uses int.Parse, so any non-null Fev1, Fvc or Pef must be integer
            // text.
            int sumMax = sums.Max();
            List<int> fvcsMax = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                FvcPfmRecordAPIModel temp = datas[i].Clone();
                int fev1 = 0, fvc = 0, pef = 0;
                if (temp.Fev1 != null)
                {
                    fev1 = int.Parse(temp.Fev1);
                }
                if (temp.Fvc != null)
                {
                    fvc = int.Parse(temp.Fvc);
                }
                if (temp.Pef != null)
                {
                    pef = int.Parse(temp.Pef);
                }
                int sumTemp = fev1 + fvc;
                // Collects the Pef of every record whose sum equals the top sum; the count tells
                // whether the top sum is unique.
                if (sumTemp == sumMax)
                {
                     fvcsMax.Add(pef);
                }
            }

            FvcPfmRecordAPIModel temp1 = new FvcPfmRecordAPIModel();
            if (fvcsMax.Count == 1)
            {
                // Unique top sum: IndexOf gives the first index holding it.
                temp1 = datas[sums.IndexOf(sumMax)].Clone();
            }
            else
            {
                // Tied top sums: keeps the last record in list order that has both the top sum and
                // the largest Pef among the tied records. Sums 500, 520 and 520, with Pef 300 and
                // 310 for the last two, pick the third record.
                for (int i = 0; i < datas.Count; i++)
                {
                    FvcPfmRecordAPIModel temp = datas[i].Clone();
                    int fev1 = 0;
                    int fvc = 0;
                    int pef = 0;
                    if (temp.Fev1 != null)
                    {
                        fev1 = int.Parse(temp.Fev1);
                    }
                    if (temp.Fvc != null)
                    {
                        fvc = int.Parse(temp.Fvc);
                    }
                    if (temp.Pef != null)
                    {
                        pef = int.Parse(temp.Pef);
                    }
                    if (fev1 + fvc == sumMax && pef == fvcsMax.Max())
                    {
                        temp1 = temp;
                    }
                }
            }
            bestTakeFvcPfm = temp1;

            // Fev1 and Fvc become the maxima over all records, even when they come from different
            // trials. Records (250, 300) and (260, 280) pick the first by sum, which then reports
            // Fev1 "260" and Fvc "300".
            bestTakeFvcPfm.Fev1 = fev1s.Max().ToString();
            bestTakeFvcPfm.Fvc = fvcs.Max().ToString();

            // A chosen record with no Fev1per is replaced by a fresh clone of the first top-sum
            // record. That clone keeps its own Fev1 and Fvc, not the maxima just set.
            if (bestTakeFvcPfm.Fev1per == null)
            {
                bestTakeFvcPfm = datas[sums.IndexOf(sumMax)].Clone();
            }
            // Rounds Fev1per to the nearest ten by scaling down, rounding to two places and
            // scaling back up. For example "756" becomes 0.756, then 0.76, then "760". A null
            // Fev1per is left null.
            if (bestTakeFvcPfm.Fev1per != null)
            {
                bestTakeFvcPfm.Fev1per = (Math.Round(double.Parse(bestTakeFvcPfm.Fev1per) * 0.001, 2, MidpointRounding.AwayFromZero) * 1000).ToString();
            }
            /************* 赋给vcmax**********/
            if (inspectionSheet!=null) {
                // With a sheet, VcMax comes from GetVcMax for the given medication state. For a
                // nonzero vc, Fev1pvcMax is Fev1 × 100 / VcMax rounded away from zero to a whole
                // number: 260 × 100 / 320 = 81.25 gives "81".
                int? vc = PfmRecordTool.GetVcMax(inspectionSheet, medication);
                if (vc != null)
                {
                    bestTakeFvcPfm.VcMax = vc.ToString();
                    if (vc != 0 || vc == null)
                    {
                        bestTakeFvcPfm.Fev1pvcMax = Math.Round(int.Parse(bestTakeFvcPfm.Fev1) * 100.0 / (double)((int)vc), MidpointRounding.AwayFromZero).ToString();
                    }
                }
            }
            /*********************************/
            if(ToolManager.CanOperate(GlobalAttributes.RoleStr,ToolManager.RoleOperate.FVC用药前)){
                // When the current role passes the FVC用药前 check, the ratios are recomputed from
                // column maxima. This overwrites the rounded Fev1per above.
                int fev6max = fev6s.Max();
                int fev1max = fev1s.Max();
                int fvcmax = fvcs.Max();

                bestTakeFvcPfm.Fev6 = fev6max.ToString();

                // Fev3 and Fev3pfvc stay "" when no record had a parseable Fev3. Fev1per and
                // Fev1pfev6 stay "0" when their divisor is 0.
                bestTakeFvcPfm.Fev3pfvc = "";
                bestTakeFvcPfm.Fev3 = "";
                bestTakeFvcPfm.Fev1per = "0";
                bestTakeFvcPfm.Fev1pfev6 = "0";
                if (fev3s.Count > 0)
                {
                    int fev3max = fev3s.Max();
                    bestTakeFvcPfm.Fev3 = fev3max.ToString();
                    if (fvcmax != 0)
                    {
                        // Whole-number percentage: Fev3 270 over FVC 300 gives "90".
                        bestTakeFvcPfm.Fev3pfvc = Math.Round(fev3max * 100.0 / fvcmax, 0, MidpointRounding.AwayFromZero).ToString();
                    }
                }
                
                if (fvcmax != 0)
                {
                    // Rounded percentage times 10: FEV1 260 over FVC 300 is 86.67, rounded to 87
                    // and stored as "870", the same tens scale as the rounding above.
                    bestTakeFvcPfm.Fev1per = (Math.Round(fev1max * 100.0 / fvcmax, 0, MidpointRounding.AwayFromZero) * 10).ToString();
                }

                if (fev6max != 0)
                {
                    // Whole-number percentage: FEV1 260 over FEV6 290 is 89.66, stored as "90".
                    bestTakeFvcPfm.Fev1pfev6 = Math.Round(fev1max * 100.0 / fev6max, 0, MidpointRounding.AwayFromZero).ToString();
                }
                
            }
            return bestTakeFvcPfm;
        }

        /// <summary>
        /// 获取支气管激发试验的 最佳数据
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public static FvcPfmRecordAPIModel GetFvcBestPfm(List<FvcPfmRecordAPIModel> datas) {
            // Same selection as GetFvcOptimunPfm, without clones, field overwrites or VcMax. It
            // returns one of the list's own objects, which VerificationTopThreeFvcBest relies on
            // when it removes the result from its copy. datas must not be null, and any non-null
            // Fev1, Fvc or Pef must be integer text.
            if (datas.Count == 0)
                return null;
            FvcPfmRecordAPIModel bestTakeFvcPfm = new FvcPfmRecordAPIModel();
            List<int> fev1s = new List<int>();
            List<int> fvcs = new List<int>();
            List<int> sums = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                FvcPfmRecordAPIModel temp = datas[i];
                int fev1 = 0, fvc = 0;
                if (temp.Fev1 != null)
                {
                    fev1 = int.Parse(temp.Fev1);
                }
                if (temp.Fvc != null)
                {
                    fvc = int.Parse(temp.Fvc);
                }
                fev1s.Add(fev1);
                fvcs.Add(fvc);
                sums.Add(fev1 + fvc);
            }
            int sumMax = sums.Max();
            List<int> fvcsMax = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                FvcPfmRecordAPIModel temp = datas[i];
                int fev1 = 0, fvc = 0, pef = 0;
                if (temp.Fev1 != null)
                {
                    fev1 = int.Parse(temp.Fev1);
                }
                if (temp.Fvc != null)
                {
                    fvc = int.Parse(temp.Fvc);
                }
                if (temp.Pef != null)
                {
                    pef = int.Parse(temp.Pef);
                }
                int sumTemp = fev1 + fvc;
                if (sumTemp == sumMax)
                {
                    fvcsMax.Add(pef);
                }
            }

            FvcPfmRecordAPIModel temp1 = new FvcPfmRecordAPIModel();
            if (fvcsMax.Count == 1)
            {
                // Unique top sum: the first record holding it.
                temp1 = datas[sums.IndexOf(sumMax)];
            }
            else
            {
                for (int i = 0; i < datas.Count; i++)
                {
                    FvcPfmRecordAPIModel temp = datas[i];
                    int fev1 = 0;
                    int fvc = 0;
                    int pef = 0;
                    if (temp.Fev1 != null)
                    {
                        fev1 = int.Parse(temp.Fev1);
                    }
                    if (temp.Fvc != null)
                    {
                        fvc = int.Parse(temp.Fvc);
                    }
                    if (temp.Pef != null)
                    {
                        pef = int.Parse(temp.Pef);
                    }
                    if (fev1 + fvc == sumMax && pef == fvcsMax.Max())
                    {
                        // Among tied top sums, the last record with the highest Pef wins.
                        temp1 = temp;
                    }
                }
            }
            bestTakeFvcPfm = temp1;
            if (bestTakeFvcPfm.Fev1per == null)
            {
                // Falls back to the first top-sum record when the pick has no Fev1per.
                bestTakeFvcPfm = datas[sums.IndexOf(sumMax)];
            }
            return bestTakeFvcPfm;
        }

        /// <summary>
        /// 获取InspectionSheetAPIModel Types数组
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public static List<int> GetInspectionSheetTypes(InspectionSheetAPIModel sheet) {
            // Item Types in list order, with duplicates kept. A null sheet or one without items
            // gives an empty list, so callers can test Contains without null checks.
            List<int> temp = new List<int>();
            if (sheet == null || sheet.InspectionItemList == null || sheet.InspectionItemList.Count == 0) {
                return temp;
            }
            foreach (InspectionSheetAPIModel.InspectionItemAPIModel item in sheet.InspectionItemList) {
                temp.Add(item.Type);
            }
            return temp;
        }

        /// <summary>
        /// 获取肺活量检查类型电Item
        /// </summary>
        /// <param name="inspectionSheet"></param>
        /// <param name="type">1为肺活量请求,2为用药后肺功能测试请求</param>
        /// <param name="medicationState">0为用药前,1为用药后</param>
        /// <returns></returns>
        public static InspectionSheetAPIModel.InspectionItemAPIModel GetLungInspectionItem(InspectionSheetAPIModel inspectionSheet, int type = 1,int medicationState = 0) {
            // Returns the first item matching both Type and MedicationState, or null, including
            // for a null or empty sheet.
            if (inspectionSheet == null || inspectionSheet.InspectionItemList == null || inspectionSheet.InspectionItemList.Count == 0) {
                return null;
            }
            InspectionSheetAPIModel.InspectionItemAPIModel InspectionItem = null;
            foreach (InspectionSheetAPIModel.InspectionItemAPIModel item in inspectionSheet.InspectionItemList) {
                if (item.Type == type && item.MedicationState == medicationState) {
                    InspectionItem = item;
                    break;
                }
            }
            return InspectionItem;
        }

        /// <summary>
        /// 给健康参数仪配置基本信息
        /// </summary>
        /// <param name="device">设备</param>
        public static void SetPf280HealthInfo(PatientAPIModel patient,PfmDevice device) {
            
            double temp;
            // Does nothing unless both objects exist and Height and Weight are numeric text.
            if (patient == null || device == null || !double.TryParse(patient.Height, out temp) || !double.TryParse(patient.Weight, out temp))
            {
                return;
            }
            /************** 给设备配置健康参数 ***********************************************/
            UserHealthRecord healthRecord = new UserHealthRecord();
            int temp2;
            if (int.TryParse(patient.Sex,out temp2))
            {
                // Sex 0 maps to male and any other integer to female; text that is not an integer
                // defaults to male.
                healthRecord.Sex = int.Parse(patient.Sex)==0?UserHealthRecord.SexEnum.male:UserHealthRecord.SexEnum.female;
            }
            else
            {
                healthRecord.Sex = UserHealthRecord.SexEnum.male;
            }

            double height = double.Parse(patient.Height);
            double weight = double.Parse(patient.Weight); 
            // Height and weight are rounded half away from zero to whole numbers, so 170.5 becomes
            // 171.
            healthRecord.Height = (int)Math.Round(height, 0, MidpointRounding.AwayFromZero);
            healthRecord.Weight = (int)Math.Round(weight, 0, MidpointRounding.AwayFromZero);
            long temp3;
            if (long.TryParse(patient.Birth, out temp3))
            {
                // Birth must be long integer text; anything else becomes 0.
                healthRecord.Birth = long.Parse(patient.Birth);
            }
            else
            {
                healthRecord.Birth = 0;
            }
            // The device receives a newly built health record rather than an edited one.
            device.UserHealthRecord = healthRecord;
            /************** 给设备配置预计值 ***********************************************/
            int type = LocalFileManagerTool.ReadFvcPredicatePfmType();
            PfmDataRecord predictedValue = new PfmDataRecord();
            // Predicted values use the locally saved algorithm type, and Sex goes through
            // int.Parse here. Eight values are copied into the device's PfmDataRecord.
            PredictedPfmAPIModel model=PredictedPfmManager.GetInstance().GetPredicatedPfm(int.Parse(patient.Sex), ToolManager.GetMoreAccurateAge(patient.Birth), height, weight, patient.Id, type, patient.Ethnicity);
            predictedValue.FVC = model.Fvc;
            predictedValue.FEV1 = model.Fev1;
            predictedValue.FEV1Per = model.Fev1per;
            predictedValue.PEF = model.Pef;
            predictedValue.FEF25 = model.Fef25;
            predictedValue.FEF50 = model.Fef50;
            predictedValue.FEF75 = model.Fef75;
            predictedValue.MMEF = model.Mmef;
            device.PredictedValue = predictedValue;
        }

        public static void SetPf280HealthInfo(PatientAPIModel patient) {
            // Uses the PfmDevice of BtDeviceClient's current equipment and returns quietly when
            // there is no equipment, patient or device.
            if (BtDeviceClient.GetInstance().CurrentEquipment == null)
            {
                return;
            }
            PfmDevice device = BtDeviceClient.GetInstance().CurrentEquipment.PfmDevice;
            if (patient == null || device == null)
            {
                return;
            }
            SetPf280HealthInfo(patient,device);
        }

        /// <summary>
        /// 给设备680配置健康参数
        /// </summary>
        public static void SetPf680HealthInfo(InspectionSheetAPIModel sheet) {
            // Acts only when a device is present, the sheet exists, and Weight and Height are
            // numeric text; otherwise nothing changes.
            Pfm680Device device = Pfm680DeviceListenter.GetInstance().Device;
            double temp;
            if (device != null && sheet!=null
                && double.TryParse(sheet.Weight,out temp) && double.TryParse(sheet.Height,out temp))
            {
                DevInspection inspection = new DevInspection();
                inspection.ID = sheet.SheetNumber;
                // Birth, Sex, InspectionTime and Id go through long, int and ulong parsing, so
                // they must be numeric text.
                inspection.Birth = long.Parse(sheet.Birth);
                inspection.Sex = (byte)(int.Parse(sheet.Sex));
                // Weight and height are rounded to one decimal and scaled by 10 to ints: 65.54
                // becomes 65.5, stored as 655.
                inspection.Weight = (int)(Math.Round(double.Parse(sheet.Weight), 1, MidpointRounding.AwayFromZero) * 10);
                inspection.Height = (int)(Math.Round(double.Parse(sheet.Height), 1, MidpointRounding.AwayFromZero) * 10);
                inspection.Name = sheet.Name;
                string remark = "";
                if (sheet.SheetBasicInfo != null)
                {
                    remark=sheet.SheetBasicInfo.ApplyReason;
                }
                inspection.Remark = remark;
                inspection.InspectionSheetTime = long.Parse(sheet.InspectionTime);
                inspection.InspectionSheetId = sheet.Id;
                inspection.InspectionId =ulong.Parse(sheet.Id);
                PredictedPfmAPIModel pre=new PredictedPfmAPIModel();

                int type = LocalFileManagerTool.ReadFvcPredicatePfmType();
                // Uses the locally saved predicted-value type, and passes the sex byte just
                // stored.
                pre = PredictedPfmManager.GetInstance().GetPredicatedPfm(inspection.Sex,ToolManager.GetMoreAccurateAge(sheet.Birth, sheet.InspectionTime),double.Parse(sheet.Height),double.Parse(sheet.Weight),sheet.Id,type,sheet.Ethnicity);

                DevPredictedValues devValues = new DevPredictedValues();
                devValues.FVC = pre.Fvc;
                devValues.FEV1 = pre.Fev1;
                devValues.FEV1pFVC = pre.Fev1per;
                devValues.PEF = pre.Pef;
                devValues.FEF25 = pre.Fef25;
                devValues.FEF50 = pre.Fef50;
                devValues.FEF75 = pre.Fef75;
                devValues.MMEF = pre.Mmef;
                // Nullable predicted values become 0 when absent.
                devValues.VC = pre.Vc == null ? 0 : (int)pre.Vc;
                devValues.VCVT = pre.VcVt == null ? 0 : (int)pre.VcVt;
                devValues.IRV = pre.Irv == null ? 0 : (int)pre.Irv;
                devValues.ERV = pre.Erv == null ? 0 : (int)pre.Erv;
                devValues.IC = pre.Ic == null ? 0 : (int)pre.Ic;
                // MVV is scaled by 0.1 and rounded away from zero, so 1234 becomes 123.
                devValues.MVV = pre.Mvv == null ? 0 : (int)Math.Round((double)pre.Mvv * 0.1, 0, MidpointRounding.AwayFromZero);
                devValues.MVVVT = pre.MvvVt == null ? 0 : (int)pre.MvvVt;
                devValues.RR = pre.Rr == null ? 0 : (int)pre.Rr;
                // Both device properties receive freshly built objects, with the inspection
                // assigned first.
                device.Inspection = inspection;
                device.PredictedValues = devValues;
           }
        }
        #region vc和mvv最佳数据
        /// <summary>
        /// 获取肺活量最优数据
        /// </summary>
        /// <param name="pfmList"></param>
        /// <returns></returns>
        public static VcRawPfmRecordAPIModel GetVcOptimunPfm(List<VcRawPfmRecordAPIModel> pfmList)
        {
            // Returns null for a null or empty list. Otherwise it sorts a copy by Vc descending
            // and returns the first, leaving the caller's list order unchanged. List.Sort is not
            // stable, so which of several equal-Vc records comes first is not fixed.
            List<VcRawPfmRecordAPIModel> temps = new List<VcRawPfmRecordAPIModel>();
            if (pfmList == null || pfmList.Count == 0)
            {
                return null;
            }
            temps.AddRange(pfmList);
            temps.Sort(new Comparison<VcRawPfmRecordAPIModel>((a1, a2) =>
            {
                return a1.Vc.CompareTo(a2.Vc) * -1;
            }));
            return temps.First();
        }

        /// <summary>
        /// 获取最大自主通气量
        /// </summary>
        /// <param name="pfmList"></param>
        /// <returns></returns>
        public static MvvRawPfmRecordAPIModel GetMvvOptimunPfm(List<MvvRawPfmRecordAPIModel> pfmList)
        {
            // Same as GetVcOptimunPfm, ranked by Mvv.
            List<MvvRawPfmRecordAPIModel> temps = new List<MvvRawPfmRecordAPIModel>();
            if (pfmList == null || pfmList.Count == 0)
            {
                return null;
            }
            temps.AddRange(pfmList);
            temps.Sort(new Comparison<MvvRawPfmRecordAPIModel>((a1, a2) =>
            {
                return a1.Mvv.CompareTo(a2.Mvv) * -1;
            }));
            return temps.First();
        }

        /// <summary>
        /// 验证前三名
        /// </summary>
        /// <param name="pfmRecord"></param>
        /// <param name="pfmList"></param>
        /// <returns></returns>
        public static int VerificationTopThreeVcBest(VcRawPfmRecordAPIModel pfmRecord ,List<VcRawPfmRecordAPIModel> pfmList)
        {
            // A null record returns 0. Fewer than three records return 1 without checking whether
            // the record is in the list.
            if (pfmRecord == null)
            {
                return 0;
            }
            if (pfmList == null || pfmList.Count < 3)
            {
                return 1;
            }
            List<VcRawPfmRecordAPIModel> temps = new List<VcRawPfmRecordAPIModel>();

            temps.AddRange(pfmList);
            temps.Sort(new Comparison<VcRawPfmRecordAPIModel>((a1, a2) =>
            {
                return a1.Vc.CompareTo(a2.Vc) * -1;
            }));
            // Otherwise the record is matched with == against the first three of a copy sorted by
            // Vc descending: 1 on a match, else 0.
            if (temps[0] == pfmRecord || pfmRecord == temps[1] || temps[2] == pfmRecord)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// 验证Mvv前三名
        /// </summary>
        /// <param name="pfmRecord"></param>
        /// <param name="pfmList"></param>
        /// <returns></returns>
        public static int VerificationTopThreeMvvBest(MvvRawPfmRecordAPIModel pfmRecord, List<MvvRawPfmRecordAPIModel> pfmList)
        {
            // Mvv counterpart of VerificationTopThreeVcBest, with the same null and short-list
            // rules.
            if (pfmRecord == null)
            {
                return 0;
            }
            if (pfmList == null || pfmList.Count < 3)
            {
                return 1;
            }
            List<MvvRawPfmRecordAPIModel> temps = new List<MvvRawPfmRecordAPIModel>();
            temps.AddRange(pfmList);
            temps.Sort(new Comparison<MvvRawPfmRecordAPIModel>((a1, a2) =>
            {
                return a1.Mvv.CompareTo(a2.Mvv) * -1;
            }));
            if (temps[0] == pfmRecord || pfmRecord == temps[1] || temps[2] == pfmRecord)
            {
                return 1;
            }
            return 0;
        }


        /// <summary>
        /// 获取前三名 Vc 最大值
        /// </summary>
        /// <param name="pfmRecord"></param>
        /// <param name="pfmList"></param>
        /// <returns>1 第一名 2第二名 3第三名 0不是前三</returns>
        public static int VerificationTopVcBest(VcRawPfmRecordAPIModel pfmRecord, List<VcRawPfmRecordAPIModel> pfmList)
        {
                // pfmList must be non-null, since AddRange runs before the checks. A null record
                // or an empty list returns 0.
                List<VcRawPfmRecordAPIModel> temps = new List<VcRawPfmRecordAPIModel>();
                temps.AddRange(pfmList);
                if (pfmRecord == null || temps == null || temps.Count==0)
                {
                    return 0;
                }
                temps.Sort(new Comparison<VcRawPfmRecordAPIModel>((a1, a2) =>
                {
                    return a1.Vc.CompareTo(a2.Vc) * -1;
                }));

                // Takes up to three leaders, so in a list of two the record can rank 1 or 2. Ranks
                // among equal Vc values depend on the unstable sort.
                VcRawPfmRecordAPIModel pfm1 = null;
                VcRawPfmRecordAPIModel pfm2 = null;
                VcRawPfmRecordAPIModel pfm3 = null;
                if (temps.Count > 0)
                {
                    pfm1 = temps.First();
                    temps.RemoveAt(0);
                }
                if (temps.Count > 0)
                {
                    pfm2 = temps.First();
                    temps.RemoveAt(0);
                }
                if (temps.Count > 0)
                {
                    pfm3 = temps.First();
                }
                if (pfm1 == pfmRecord)
                {
                    return 1;
                }
                else if (pfm2 == pfmRecord)
                {
                    return 2;
                }
                else if (pfm3 == pfmRecord)
                {
                    return 3;
                }
                return 0;
        }


        /// <summary>
        ///验证 Mvv 最大值
        /// </summary>
        /// <param name="pfmRecord"></param>
        /// <param name="pfmList"></param>
        /// <returns>1 第一名 2第二名 3第三名 0不是前三</returns>
        public static int VerificationTopMvvBest(MvvRawPfmRecordAPIModel pfmRecord, List<MvvRawPfmRecordAPIModel> pfmList)
        {
            // Same ranking by Mvv. pfmList must be non-null, and the first leader is taken before
            // any further count checks.
            List<MvvRawPfmRecordAPIModel> temps = new List<MvvRawPfmRecordAPIModel>();
            temps.AddRange(pfmList);
            if (pfmRecord == null || temps == null || temps.Count == 0)
            {
                return 0;
            }
            temps.Sort(new Comparison<MvvRawPfmRecordAPIModel>((a1, a2) =>
            {
                return a1.Mvv.CompareTo(a2.Mvv) * -1;
            }));

            MvvRawPfmRecordAPIModel pfm1 = temps.First();
            MvvRawPfmRecordAPIModel pfm2 = null;
            MvvRawPfmRecordAPIModel pfm3 = null;
            temps.RemoveAt(0);
            if (temps.Count > 0)
            {
                pfm2 = temps.First();
                temps.RemoveAt(0);
            }
            if (temps.Count > 0)
            {
                pfm3 = temps.First();
            }
            if (pfm1 == pfmRecord)
            {
                return 1;
            }
            else if (pfm2 == pfmRecord)
            {
                return 2;
            }
            else if (pfm3 == pfmRecord)
            {
                return 3;
            }
            return 0;
        }

        #endregion
        /// <summary>
        /// 验证Fvc 前三名
        /// </summary>
        /// <param name="pfmRecord">FVC实体</param>
        /// <param name="pfmList">最佳整理数组</param>
        /// <returns>返回排名0/1/2/3</returns>
        public static int VerificationTopThreeFvcBest(FvcPfmRecordAPIModel pfmRecord, List<FvcPfmRecordAPIModel> pfmList)
        {
            // Returns 0 for a null record, a record with IsAccept 0, or a null list.
            if (pfmRecord == null || pfmRecord.IsAccept == 0 || pfmList == null)
            {
                return 0;
            }
            //复制值类型数组
            List<FvcPfmRecordAPIModel> tempList = new List<FvcPfmRecordAPIModel>();
            // Works on a copy of the list, so the Remove calls below leave the caller's list
            // intact.
            pfmList.ForEach(item =>
            {
                tempList.Add(item);
            });
            FvcPfmRecordAPIModel bestPfm1 = null;
            FvcPfmRecordAPIModel bestPfm2 = null;
            FvcPfmRecordAPIModel bestPfm3 = null;
            if (tempList.Count != 0)
            {
                // Runs GetFvcBestPfm on the shrinking copy, removing each pick by reference, to
                // get the top three by Fev1 + Fvc with Pef as tie-break. Sums 560, 540, 580 and
                // 520 rank the third record 1, the first 2 and the second 3.
                bestPfm1 = GetFvcBestPfm(tempList);
                tempList.Remove(bestPfm1);
            }
            if (tempList.Count != 0)
            {
                bestPfm2 = GetFvcBestPfm(tempList);
                tempList.Remove(bestPfm2);
            }
            if (tempList.Count != 0)
            {
                bestPfm3 = GetFvcBestPfm(tempList);
            }
            // Rank is found with ==, so the record must be one of the list's own objects. A record
            // outside the top three, or not in the list, returns 0.
            if (pfmRecord == bestPfm1)
            {
                return 1;
            }
            else if (pfmRecord == bestPfm2)
            {
                return 2;
            }
            else if (pfmRecord == bestPfm3)
            {
                return 3;
            }
            return 0;
        }

        /// <summary>
        /// 获取曲线的时间
        /// </summary>
        /// <param name="pfmRecord"></param>
        /// <returns></returns>
        public static float GetCurveTime(FvcPfmRecordAPIModel pfmRecord)
        {
            // Returns 0 for a null record.
            if (pfmRecord == null)
            {
                return 0;
            }
            int tempFetNum;
            // A nonzero integer FET is scaled by 0.001, so "6000" gives about 6.
            if (int.TryParse(pfmRecord.FET, out tempFetNum) && int.Parse(pfmRecord.FET) != 0)
            {
                return float.Parse(pfmRecord.FET) * 0.001f;
            }
            // Otherwise the time is derived from the VtCurve JSON through
            // ToolManager.GetCurveTime.
            int[] vt = ToolManager.JsonToIntList(pfmRecord.VtCurve);
            return ToolManager.GetCurveTime( vt);
        }

        /// <summary>
        /// 时间转换
        /// </summary>
        /// <param name="span"></param>
        /// <returns></returns>
        public static string GetTimeStr(TimeSpan span)
        {
            // Formats a span with ResourceCulture unit texts, and any negative component gives "".
            // Under a day it shows hours and minutes, or only minutes when hours are 0; a day or
            // more shows days and hours without minutes. So 0:45 gives "45" plus the minute text,
            // and 1 day 2 h 30 min gives days and hours only.
            string str = "";
            int day = span.Days;
            int hour = span.Hours;
            int minute = span.Minutes;
            if (day < 0 || hour < 0 || minute < 0)
            {
                str = "";
            }
            else if (day <= 0)
            {
                if (hour <= 0)
                {
                    str = "" + minute + ResourceCulture.GetString("pulmonaryScreeningFormMinTitle");
                }
                else
                {
                    str = hour + ResourceCulture.GetString("pulmonaryScreeningFormHourTitle") + minute + ResourceCulture.GetString("pulmonaryScreeningFormMinTitle");
                }
            }
            else
            {
                str = day + ResourceCulture.GetString("pulmonaryScreeningFormDayTitle") + hour + ResourceCulture.GetString("pulmonaryScreeningFormHourTitle");
            }
            return str;
        }

        /// <summary>
        /// 用药后被选中的最佳pfmRecord 距离用药时间最短的数据(在服药前后都存在此数据的时候)
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public static FvcPfmRecordAPIModel AfterMedicineSelectedPfmMinTime(InspectionSheetAPIModel sheet) {
            //是否服药
            if (sheet == null || sheet.InspectionItemList == null || sheet.InspectionItemList.Count == 0) return null;
            // Uses only the first item whose MedicationState is Medication1 and which has records.
            // If that item has no record whose IsSelect equals PfmSelectedTypeYes, null is
            // returned without looking at later items.
            for (int i = 0; i < sheet.InspectionItemList.Count; i++)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel temp = sheet.InspectionItemList[i];

                if (temp.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1 && temp.FvcPfmRecordList != null && temp.FvcPfmRecordList.Count > 0)
                {
                    //被选中的数据
                    List<FvcPfmRecordAPIModel> tempList = new List<FvcPfmRecordAPIModel>();
                    temp.FvcPfmRecordList.ForEach(temp1 =>
                    {
                        if (temp1.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes)
                        {
                            tempList.Add(temp1);
                        }
                    });
                    //离服药后时间最近的 数据
                    if (tempList.Count > 0)
                    {
                        // Sorts ascending by Time parsed as long, so the earliest record comes
                        // first. If either Time fails to parse, the comparer returns -1.
                        tempList.Sort(new Comparison<FvcPfmRecordAPIModel>((a, b) =>
                        {
                            long time;
                            if (!long.TryParse(a.Time, out time) || !long.TryParse(b.Time, out time))
                            { 
                                return -1;
                            }
                            return long.Parse(a.Time).CompareTo(long.Parse(b.Time));
                        }));
                        return tempList[0];
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 是否存在服药后PFM数据
        /// </summary>
        /// <returns></returns>
        public static bool ExistAfterMedicinePfm(InspectionSheetAPIModel sheet)
        {
            //是否服药
            if (sheet == null || sheet.InspectionItemList == null || sheet.InspectionItemList.Count == 0) return false;
            // Only the first Medication1 item decides: true if it has at least one record, false
            // otherwise, even when a later item has records.
            for (int i = 0; i < sheet.InspectionItemList.Count; i++)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel temp = sheet.InspectionItemList[i];
                if (temp.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1)
                {
                    if (temp.FvcPfmRecordList != null && temp.FvcPfmRecordList.Count > 0)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }


        /// <summary>
        /// 获取检测项目集合
        /// </summary>
        /// <param name="settings">item</param>
        /// <returns>集合</returns>
        public static List<Dictionary<string, string>> GetTestItemSettings(Dictionary<string, string>[] settings)
        {
            // With no settings, the default items are entries 2 to Length-2 of the 100 layout, its
            // ten test-item columns.
            List<Dictionary<string, string>> Settings = new List<Dictionary<string, string>>();
            if (settings == null || settings.Length == 0)
            {
                Dictionary<string, string>[] defultSettings = PfmRecordTool.GetFvcDefultColumns100();
                List<Dictionary<string, string>> temp = new List<Dictionary<string, string>>();
                for (int i = 2; i < defultSettings.Length - 1; i++)
                {
                    temp.Add(defultSettings[i]);
                }
                settings = temp.ToArray();
            }
            foreach (Dictionary<string, string> item in settings)
            {
                Dictionary<string, string> dictItem = new Dictionary<string, string>();
                // A dictionary with a header becomes a new one holding the header text under
                // "name" plus its unit, so {"headerText":"PEF"} gives {"name":"PEF","unit":"L/s"}.
                // The id is the header text itself, not the column id.
                if (item.Keys.Contains(PfmRecordTool.COLUMNHEADERTEXT))
                {
                    dictItem[PfmRecordTool.COLUMNID] = (item[PfmRecordTool.COLUMNHEADERTEXT]);
                    dictItem["unit"] = PfmRecordTool.GetTargetUnit(item[PfmRecordTool.COLUMNHEADERTEXT]);
                }
                else
                {
                    // A dictionary without a header is passed through as the same object.
                    dictItem = item;
                }
                Settings.Add(dictItem);
            }
            return Settings;
        }


        #region 肺功减少接受FvcPfmApiModel 的调用方式
        /// <summary>
        /// FVC检测单
        /// </summary>
        /// <param name="fvc"></param>
        /// <returns></returns>
        private static FvcPfmRecordAPIModel FvcToPfmRecord(InspectionSheetAPIModel.FvcInspectionResultAPIModel fvc)
        {
            // Null in, null out. Each listed Best value is turned into text, with BestEv landing
            // in Vexp and BestFet in FET.
            if (fvc == null)
            {
                return null;
            }
            return new FvcPfmRecordAPIModel()
            {
                Fvc = fvc.BestFvc.ToString(),
                Fev1 = fvc.BestFev1.ToString(),
                Fev1per = fvc.BestFev1per.ToString(),
                Pef = fvc.BestPef.ToString(),
                Mmef = fvc.BestMmef.ToString(),
                Fef25 = fvc.BestFef25.ToString(),
                Fef50 = fvc.BestFef50.ToString(),
                Fef75 = fvc.BestFef75.ToString(),
                FET = fvc.BestFet.ToString(),
                Vexp = fvc.BestEv.ToString(),
                Fev3 = fvc.BestFev3.ToString()
            };
        }

        /// <summary>
        /// Leaves both outputs untouched when the sheet has no items or no Fvc or FvcAndPef item;
        /// otherwise assigns them from stored results.
        /// </summary>
        public static void RefInspectionSheetFvcResult(InspectionSheetAPIModel inspectionSheet, ref InspectionSheetAPIModel.FvcInspectionResultAPIModel beforeFvc, ref InspectionSheetAPIModel.FvcInspectionResultAPIModel afterFvc)
        {
            if (inspectionSheet == null || inspectionSheet.InspectionItemList == null || inspectionSheet.InspectionItemList.Count == 0)
            {
                return;
            }
            InspectionSheetAPIModel.InspectionItemAPIModel item = null;
            foreach (InspectionSheetAPIModel.InspectionItemAPIModel item1 in inspectionSheet.InspectionItemList)
            {
                if (item1.Type == (int)PatientInfoPanel.ProjectType.Fvc
                    || item1.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                {
                    item = item1;
                    break;
                }
            }
            if (item == null)
            {
                return;
            }

            // With a reference, the pre-medication result is the reference item's stored result.
            // The post-medication result is the stored result of this sheet's first FVC-type item,
            // which may be null.
            if (DetectionClient.GetInstance().SyncExistReference(inspectionSheet.Id)) {
                InspectionSheetAPIModel.FvcInspectionResultAPIModel temp = DetectionClient.GetInstance().SyncLoadReferenceInspectionItemAPIModel(inspectionSheet.Id).FvcInspectionResult;
                beforeFvc = temp;
                if (item == null || item.FvcInspectionResult == null)
                {
                    afterFvc = null;
                }
                else
                {
                    afterFvc = item.FvcInspectionResult;
                }
            }else{
                // Without a reference, every item is checked by MedicationState regardless of
                // Type, and a later item with the same state overwrites an earlier one.
                for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel tempItem = inspectionSheet.InspectionItemList[i];
                    if (tempItem.MedicationState == (int)FvcPfmRecordAPIModel.Medication.MedicationNone)
                    {
                        beforeFvc = tempItem.FvcInspectionResult;
                    }
                    else if (tempItem.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1)
                    {
                        afterFvc = tempItem.FvcInspectionResult;
                    }
                }
            }
        }

        /// <summary>
        /// 给病例赋予最佳数据
        /// </summary>
        /// <param name="item"></param>
        /// <param name="pfm"></param>
        private static void RefInspectionItemBestFvcPfmRecord(InspectionSheetAPIModel.InspectionItemAPIModel item, ref FvcPfmRecordAPIModel pfm)
        {
            // A stored result takes precedence. Only when none exists is the best computed, from
            // records whose IsSelect equals PfmSelectedTypeYes; no records, or none selected, give
            // null.
            if (item.FvcInspectionResult == null)
            {
                List<FvcPfmRecordAPIModel> list = item.FvcPfmRecordList;
                if (list == null || list.Count == 0)
                {
                    pfm = null;
                }
                else
                {
                    List<FvcPfmRecordAPIModel> tempList = new List<FvcPfmRecordAPIModel>();
                    list.ForEach(pfmTemp =>
                    {
                        if (pfmTemp.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes)
                        {
                            tempList.Add(pfmTemp);
                        }
                    });
                    // Called without a sheet, so the computed best carries no VcMax.
                    pfm = PfmRecordTool.GetFvcOptimunPfm(tempList);
                }
            }
            else
            {
                // Converted through FvcToPfmRecord, so only its fixed set of fields is filled.
                pfm = FvcToPfmRecord(item.FvcInspectionResult);
            }
        }


        /// <summary>
        /// 获取最佳数据
        /// </summary>
        /// <param name="inspectionSheet"></param>
        /// <param name="beforePfm"></param>
        /// <param name="afterPfm"></param>
        public static void RefInspectionSheetFvcPfmRecord(InspectionSheetAPIModel inspectionSheet, ref FvcPfmRecordAPIModel beforePfm, ref FvcPfmRecordAPIModel afterPfm)
        {
            // Returns early for a sheet without items, leaving both outputs as passed.
            if (inspectionSheet == null || inspectionSheet.InspectionItemList == null || inspectionSheet.InspectionItemList.Count == 0)
            {
                return;
            }

            // With a reference, beforePfm is converted from the reference's stored result, and
            // afterPfm comes from this sheet's first FVC-type item.
            if (DetectionClient.GetInstance().SyncExistReference(inspectionSheet.Id))
            {
               InspectionSheetAPIModel.FvcInspectionResultAPIModel temp = DetectionClient.GetInstance().SyncLoadReferenceInspectionItemAPIModel(inspectionSheet.Id).FvcInspectionResult;
                beforePfm = FvcToPfmRecord(temp);
                InspectionSheetAPIModel.InspectionItemAPIModel item = null;
                foreach (InspectionSheetAPIModel.InspectionItemAPIModel item1 in inspectionSheet.InspectionItemList)
                {
                    if (item1.Type == (int)PatientInfoPanel.ProjectType.Fvc
                        || item1.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                    {
                        item = item1;
                        break;
                    }
                }
                if (item == null)
                {
                    return;
                }
                RefInspectionItemBestFvcPfmRecord(item, ref afterPfm);
            }
            else
            {
                // Without a reference, each item fills beforePfm or afterPfm by MedicationState,
                // regardless of Type, and a later item with the same state overwrites the earlier
                // result.
                for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel tempItem = inspectionSheet.InspectionItemList[i];
                    if (tempItem.MedicationState == (int)FvcPfmRecordAPIModel.Medication.MedicationNone)
                    {
                        RefInspectionItemBestFvcPfmRecord(tempItem, ref beforePfm);
                    }
                    else if (tempItem.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1)
                    {
                        RefInspectionItemBestFvcPfmRecord(tempItem, ref afterPfm);
                    }
                }
            }
        }


        /// <summary>
        /// 获取用药前后的最大VC
        /// </summary>
        /// <param name="inspectionSheet">病历</param>
        /// <param name="beforeVcMax">用药前最大VC</param>
        /// <param name="afterVcMax">用药后最大VC</param>
        /// <param name="state">选中状态，-1为所有</param>
        public static void RefVcMax(InspectionSheetAPIModel inspectionSheet, ref int? beforeVcMax, ref int? afterVcMax, int state)
        {
            // Both outputs are reset to null, so a sheet that yields nothing reports no maximum.
            beforeVcMax = null;
            afterVcMax = null;
            if (inspectionSheet == null || inspectionSheet.InspectionItemList == null)
            {
                return;
            }
            int sheetType = inspectionSheet.SheetType;

            List<int> types = PfmRecordTool.GetInspectionSheetTypes(inspectionSheet);

            // A sheet type of 0 is inferred from the items: 2 if any item has Type 2, else 1.
            if (sheetType == 0)
            {
                if (types.Contains(2))
                {
                    sheetType = 2;
                }
                else
                {
                    sheetType = 1;
                }
            }
            // Returns with both outputs null when there are no items, or when the only item has
            // Type 3.
            if (types.Count == 0 || (types.Count==1&&types[0]==3))
            {
                return;
            }
            // Sheet type 1 never sets afterVcMax.
            if (sheetType == 1)
            {
                afterVcMax = null;

                // With SheetStatus 0, the maximum is taken from records. Any other status reads
                // BestVcMax from the first Fvc or Vc item that has a stored result.
                if (inspectionSheet.SheetStatus == 0)
                {
                    #region 最大值
                    List<int> list = new List<int>();
                    foreach (InspectionSheetAPIModel.InspectionItemAPIModel item in inspectionSheet.InspectionItemList)
                    {
                        if (item.Type == (int)PatientInfoPanel.ProjectType.Fvc)
                        {
                            #region 处理FVC
                            Action<FvcPfmRecordAPIModel> eachPfm = null;
                            List<FvcPfmRecordAPIModel> tempList = new List<FvcPfmRecordAPIModel>();
                            if (item.FvcPfmRecordList != null)
                            {
                                // State -1 takes every record; any other state keeps records whose
                                // IsSelect equals it.
                                if (state == -1)
                                {
                                    tempList.AddRange(item.FvcPfmRecordList);
                                }
                                else
                                {
                                    item.FvcPfmRecordList.ForEach(eachPfm = new Action<FvcPfmRecordAPIModel>(pfm =>
                                        {
                                            if (pfm.IsSelect == state)
                                            {
                                                tempList.Add(pfm);
                                            }
                                        }));
                                }
                            }
                            for (int i = 0; i < tempList.Count; i++)
                            {
                                FvcPfmRecordAPIModel temp1 = tempList[i];
                                int temp;
                                // Both Fvc and Fic of each record join the pool when they parse.
                                // Records with Fvc 320, Fic 335 and Fvc 310 give 335.
                                if (int.TryParse(temp1.Fvc, out temp))
                                {
                                    list.Add(int.Parse(temp1.Fvc));
                                }

                                if (int.TryParse(temp1.Fic, out temp))
                                {
                                    list.Add(int.Parse(temp1.Fic));
                                }

                            }
                            #endregion

                        }
                        else if (item.Type == (int)PatientInfoPanel.ProjectType.Vc)
                        {
                            #region 处理VC值
                            Action<VcRawPfmRecordAPIModel> eachPfm = null;
                            List<VcRawPfmRecordAPIModel> tempList = new List<VcRawPfmRecordAPIModel>();
                            if (item.VcPfmRecordList != null)
                            {
                                if (state == -1)
                                {
                                    tempList.AddRange(item.VcPfmRecordList);
                                }
                                else
                                {
                                    item.VcPfmRecordList.ForEach(eachPfm = new Action<VcRawPfmRecordAPIModel>(pfm =>
                                    {
                                        if (pfm.IsSelect == state)
                                        {
                                            tempList.Add(pfm);
                                        }
                                    }));
                                }
                            }
                            for (int i = 0; i < tempList.Count; i++)
                            {
                                VcRawPfmRecordAPIModel temp1 = tempList[i];
                                // Vc records add their Vc, so one pool mixes FVC-derived and VC
                                // values before the maximum is taken.
                                list.Add(temp1.Vc);

                            }
                            #endregion
                        }
                    }
                    #endregion
                    if (list.Count > 0)
                    {
                        beforeVcMax = list.Max();
                    }
                }
                else//已审核
                {
                    foreach (InspectionSheetAPIModel.InspectionItemAPIModel item in inspectionSheet.InspectionItemList)
                    {
                        if (item.Type == (int)PatientInfoPanel.ProjectType.Fvc && item.FvcInspectionResult != null)
                        {
                            beforeVcMax = item.FvcInspectionResult.BestVcMax;
                            break;
                        }
                        else if (item.Type == (int)PatientInfoPanel.ProjectType.Vc && item.VcInspectionResult != null)
                        {
                            beforeVcMax = item.VcInspectionResult.BestVcMax;
                            break;
                        }
                    }

                }
            }
            else if (sheetType == 2)
            {

                //最佳数据
                if (DetectionClient.GetInstance().SyncExistReference(inspectionSheet.Id))
                {

                    // For sheet type 2, a reference's stored BestVcMax seeds beforeVcMax. A
                    // FvcAndPef item with MedicationNone below can replace it.
                    InspectionSheetAPIModel.InspectionItemAPIModel temp = DetectionClient.GetInstance().SyncLoadReferenceInspectionItemAPIModel(inspectionSheet.Id.ToString());
                    if (temp != null&&temp.FvcInspectionResult!=null)
                    {
                        beforeVcMax = temp.FvcInspectionResult.BestVcMax;
                    }
                }
                #region 服药后数据
                List<int> list = new List<int>();
                foreach (InspectionSheetAPIModel.InspectionItemAPIModel item in inspectionSheet.InspectionItemList)
                {
                    if (item.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                    {

                        // The pool is cleared for each item, so each FvcAndPef item yields its own
                        // maximum, assigned by MedicationState. With several items of one state,
                        // the last one with values wins.
                        if (inspectionSheet.SheetStatus == 0)
                        {
                            #region 处理FVC
                            Action<FvcPfmRecordAPIModel> eachPfm = null;
                            List<FvcPfmRecordAPIModel> tempList = new List<FvcPfmRecordAPIModel>();
                            if (item.FvcPfmRecordList != null)
                            {
                                if (state == -1)
                                {
                                    tempList.AddRange(item.FvcPfmRecordList);
                                }
                                else
                                {
                                    item.FvcPfmRecordList.ForEach(eachPfm = new Action<FvcPfmRecordAPIModel>(pfm =>
                                        {
                                            if (pfm.IsSelect == state)
                                            {
                                                tempList.Add(pfm);
                                            }
                                        }));
                                }
                            }
                            list.Clear();
                            for (int i = 0; i < tempList.Count; i++)
                            {
                                FvcPfmRecordAPIModel temp1 = tempList[i];
                                int temp;
                                if (int.TryParse(temp1.Fvc, out temp))
                                {
                                    list.Add(int.Parse(temp1.Fvc));
                                }

                                if (int.TryParse(temp1.Fic, out temp))
                                {
                                    list.Add(int.Parse(temp1.Fic));
                                }
                            }
                            #endregion

                            if (item.MedicationState == (int)FvcPfmRecordAPIModel.Medication.MedicationNone)
                            {
                                if (list.Count > 0)
                                {
                                    beforeVcMax = list.Max();
                                }

                            }
                            else
                            {
                                if (list.Count > 0)
                                {
                                    afterVcMax = list.Max();
                                }
                            }
                        }
                        else
                        {
                            // Other statuses read BestVcMax from each item's stored result
                            // instead.
                            if (item.MedicationState == (int)FvcPfmRecordAPIModel.Medication.MedicationNone)
                            {
                                if (item.FvcInspectionResult != null)
                                {
                                    beforeVcMax = item.FvcInspectionResult.BestVcMax;
                                }
                            }
                            else
                            {
                                if (item.FvcInspectionResult != null)
                                {
                                    afterVcMax = item.FvcInspectionResult.BestVcMax;
                                }

                            }
                        }
                    }
                }
                #endregion
            }

        }

        ///<summary>
        /// 获取所有接受PFM数组
        /// </summary>
        /// <param name="inspectionSheet">病历</param>
        /// <param name="beforeList">服药前集合</param>
        /// <param name="afterList">服药后集合</param>
        /// <returns></returns>
        public static void RefInspectionSheetAcceptFvcPfmRecordList(InspectionSheetAPIModel inspectionSheet, List<FvcPfmRecordAPIModel> beforeList, List<FvcPfmRecordAPIModel> afterList)
        {
            // Returns early for a sheet without items. The lists are filled in place and only by
            // appending, so callers pass the lists they want filled and clear them first if
            // needed.
            if (inspectionSheet == null || inspectionSheet.InspectionItemList == null || inspectionSheet.InspectionItemList.Count == 0)
            {
                return;
            }
            if (beforeList == null)
            {
                beforeList = new List<FvcPfmRecordAPIModel>();
            }
            if (afterList == null)
            {
                afterList = new List<FvcPfmRecordAPIModel>();
            }
            //找出Item
            InspectionSheetAPIModel.InspectionItemAPIModel item = null;
            for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel temp = inspectionSheet.InspectionItemList[i];
                if (temp.Type == (int)PatientInfoPanel.ProjectType.Fvc
                    || temp.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                {
                    item = temp;
                    break;
                }
            }
            if (item == null)
            {
                return;
            }

            // With a reference, accepted records (IsAccept 1) go from the reference list into
            // beforeList. They go from this sheet's first FVC-type item into afterList, whatever
            // that item's MedicationState.
            if (DetectionClient.GetInstance().SyncExistReference(inspectionSheet.Id))
            {
                //最佳数据
                List<FvcPfmRecordAPIModel> temp = DetectionClient.GetInstance().SyncLoadReferencePfmRecordList(inspectionSheet.Id);
                temp.ForEach(t1 =>
                {
                    if (t1.IsAccept == 1)
                    {
                        beforeList.Add(t1.Clone());
                    }
                });
                if (item.FvcPfmRecordList != null && afterList != null)
                {
                    item.FvcPfmRecordList.ForEach(t1 =>
                    {
                        if (t1.IsAccept == 1)
                        {
                            afterList.Add(t1.Clone());
                        }
                    });
                }
            }
            else
            {
                // Without a reference, every FVC-type item contributes by MedicationState, so
                // several items of one state all append to the same list.
                for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel tempItem = inspectionSheet.InspectionItemList[i];
                    if (tempItem.Type == (int)PatientInfoPanel.ProjectType.Fvc
                        || tempItem.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                    {
                        if (tempItem.MedicationState == (int)FvcPfmRecordAPIModel.Medication.MedicationNone)
                        {
                            if (tempItem.FvcPfmRecordList != null)
                            {
                                tempItem.FvcPfmRecordList.ForEach(t1 =>
                                {
                                    if (t1.IsAccept == 1)
                                    {
                                        beforeList.Add(t1.Clone());
                                    }
                                });
                            }
                        }
                        else if (tempItem.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1
                            && tempItem.FvcPfmRecordList != null && afterList != null)
                        {
                            tempItem.FvcPfmRecordList.ForEach(t1 =>
                            {
                                if (t1.IsAccept == 1)
                                {
                                    afterList.Add(t1.Clone());
                                }
                            });
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 获取符合条件的肺功能行
        /// </summary>
        /// <param name="inspectionSheet">病历</param>
        /// <param name="beforeList">服药前集合</param>
        /// <param name="afterList">服药后集合</param>
        /// <param name="state">数据状态0不合格1合格3正在出现-1所有</param>
        public static void RefInspectionSheetFvcPfmRecordList(InspectionSheetAPIModel inspectionSheet, List<FvcPfmRecordAPIModel> beforeList, List<FvcPfmRecordAPIModel> afterList,int state)
        {
            // Same as the accepted-record version, but filters on IsSelect equal to state, or
            // takes all records when state is -1.
            if (inspectionSheet == null || inspectionSheet.InspectionItemList == null || inspectionSheet.InspectionItemList.Count == 0)
            {
                return;
            }
          
            if (beforeList == null)
            {
                beforeList = new List<FvcPfmRecordAPIModel>();
            }
            if (afterList == null)
            {
                afterList = new List<FvcPfmRecordAPIModel>();
            }
            //找出Item
            InspectionSheetAPIModel.InspectionItemAPIModel item = null;
            for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel temp = inspectionSheet.InspectionItemList[i];
                if (temp.Type == (int)PatientInfoPanel.ProjectType.Fvc
                    || temp.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                {
                    item = temp;
                    break;
                }
            }
            if (item == null)
            {
                return;
            }

            if (DetectionClient.GetInstance().SyncExistReference(inspectionSheet.Id))
            {
                //最佳数据
                List<FvcPfmRecordAPIModel> temp = DetectionClient.GetInstance().SyncLoadReferencePfmRecordList(inspectionSheet.Id);
                temp.ForEach(t1 =>
                {
                    if (state == -1)
                    {
                        beforeList.Add(t1.Clone());
                    }
                    else
                    {
                        if (t1.IsSelect == state)
                        {
                            beforeList.Add(t1.Clone());
                        }
                    }
                   
                });
                if (item.FvcPfmRecordList != null && afterList != null)
                {
                    item.FvcPfmRecordList.ForEach(t1 =>
                    {
                        if (state == -1)
                        {
                            afterList.Add(t1.Clone());
                        }
                        else
                        {
                            if (t1.IsSelect == state)
                            {
                                afterList.Add(t1.Clone());
                            }
                        }
                    });
                }
            }
            else
            {
                for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel tempItem = inspectionSheet.InspectionItemList[i];
                    if (tempItem.Type == (int)PatientInfoPanel.ProjectType.Fvc
                        || tempItem.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                    {
                        if (tempItem.MedicationState == (int)FvcPfmRecordAPIModel.Medication.MedicationNone)
                        {
                            if (tempItem.FvcPfmRecordList != null)
                            {
                                tempItem.FvcPfmRecordList.ForEach(t1 =>
                                {
                                    if (state == -1)
                                    {
                                        beforeList.Add(t1.Clone());
                                    }
                                    else
                                    {
                                        if (t1.IsSelect == state)
                                        {
                                            beforeList.Add(t1.Clone());
                                        }
                                    }
                                });
                            }
                        }
                        else if (tempItem.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1
                            && tempItem.FvcPfmRecordList != null && afterList != null)
                        {
                            tempItem.FvcPfmRecordList.ForEach(t1 =>
                            {
                                if (state == -1)
                                {
                                    afterList.Add(t1.Clone());
                                }
                                else
                                {
                                    if (t1.IsSelect == state)
                                    {
                                        afterList.Add(t1.Clone());
                                    }
                                }
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取归属BeforeMedicationState下的InspectionItem
        /// </summary>
        /// <param name="inspectionSheet">病历Sheet</param>
        /// <returns></returns>
        public static InspectionSheetAPIModel.InspectionItemAPIModel GetBeforeInspectionItemAPIModel(InspectionSheetAPIModel inspectionSheet)
        {
            // inspectionSheet must not be null. With a reference, the reference item is returned;
            // otherwise the first FVC-type item with MedicationNone, or null.
            InspectionSheetAPIModel.InspectionItemAPIModel beforeItem;
            if (DetectionClient.GetInstance().SyncExistReference(inspectionSheet.Id))
            {
                beforeItem = DetectionClient.GetInstance().SyncLoadReferenceInspectionItemAPIModel(inspectionSheet.Id);
                return beforeItem;
            }
            var array = from it1 in inspectionSheet.InspectionItemList
                        where it1.MedicationState == (int)FvcPfmRecordAPIModel.Medication.MedicationNone
                        && (it1.Type == (int)PatientInfoPanel.ProjectType.Fvc
                            || it1.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                        select it1;
            if (array == null || array.Count() == 0)
            {
                return null;
            }
            beforeItem = array.ElementAt(0);
            return beforeItem;
        }


        /// <summary>
        /// 获取归属AfterMedicationState下的InspectionItem
        /// </summary>
        /// <param name="inspectionSheet">病历Sheet</param>
        /// <returns></returns>
        public static InspectionSheetAPIModel.InspectionItemAPIModel GetAfterInspectionItemAPIModel(InspectionSheetAPIModel inspectionSheet)
        {
            // With a reference, the sheet's own first FVC-type item counts as the post-medication
            // item, whatever its MedicationState. Otherwise the result is the first FVC-type item
            // with Medication1, or null.
            if (DetectionClient.GetInstance().SyncExistReference(inspectionSheet.Id))
            {
                if (inspectionSheet.InspectionItemList.Count > 0)
                {
                    foreach (InspectionSheetAPIModel.InspectionItemAPIModel item in inspectionSheet.InspectionItemList)
                    {

                        if (item.Type == (int)PatientInfoPanel.ProjectType.Fvc
                            || item.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                        {
                            return item;
                        }
                    }
                }
                return null;
            }
            var array = from it1 in inspectionSheet.InspectionItemList
                        where it1.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1
                        && (it1.Type == (int)PatientInfoPanel.ProjectType.Fvc
                            || it1.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                        select it1;
            if (array == null || array.Count() == 0)
            {
                return null;
            }
            return array.ElementAt(0);
        }
        #endregion

        #region 转换
        #region 转换函数
        /// <summary>
        /// 查找检测结果和PfmRecord 一样的参数 赋值 • ResultRecord转PfmRecord
        /// </summary>
        /// <typeparam name="T1">返回的类型（PfmRecord）</typeparam>
        /// <typeparam name="T2">传参的类型</typeparam>
        /// <param name="result">检测结果</param>
        /// <returns>PfmRecord</returns>
        public static T1 ResultToPfmRecord<T1, T2>(T2 result)
        {
            // Returns default(T1) for a null result. Otherwise a new T1 is created. For each
            // property of result named Best plus a suffix, the T1 property with the suffix name is
            // passed with it to ToolManager.SetModel, so for BestVc the target is Vc.
            T1 record = default(T1);
            if (result != null)
            {
                record = System.Activator.CreateInstance<T1>();
                PropertyInfo[] typeResults = result.GetType().GetProperties();
                foreach (PropertyInfo pt1 in typeResults)
                {
                    //BestPFev
                    if (pt1.Name.StartsWith("Best"))
                    {
                        string a = pt1.Name.Substring("Best".Length);
                        PropertyInfo pt2 = record.GetType().GetProperty(a);
                        ToolManager.SetModel<T1, T2>(pt2, pt1, record, result);
                    }
                }
            }
            return record;
        }

        /// <summary>
        /// 检测结果转换PfmRecord 肺活量
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static VcRawPfmRecordAPIModel VcResultToPfmRecord(InspectionSheetAPIModel.VcInspectionResultAPIModel result)
        {
            return PfmRecordTool.ResultToPfmRecord<VcRawPfmRecordAPIModel, InspectionSheetAPIModel.VcInspectionResultAPIModel>(result);
        }

        /// <summary>
        /// 检测结果转换PfmRecord 最佳通气量
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static MvvRawPfmRecordAPIModel MvvResultToPfmRecord(InspectionSheetAPIModel.MvvInspectionResultAPIModel result)
        {
            return PfmRecordTool.ResultToPfmRecord<MvvRawPfmRecordAPIModel, InspectionSheetAPIModel.MvvInspectionResultAPIModel>(result);
        }

        /// <summary>
        /// FVC检测单
        /// </summary>
        /// <param name="fvc"></param>
        /// <returns></returns>
        public static FvcPfmRecordAPIModel FvcResultToPfmRecord(InspectionSheetAPIModel.FvcInspectionResultAPIModel fvc)
        {
            // Unlike FvcToPfmRecord, a null result gives an empty record rather than null, and
            // every Best property is mapped by name rather than from a fixed list.
            if (fvc == null)
            {
                return new FvcPfmRecordAPIModel();
            }
            FvcPfmRecordAPIModel record = new FvcPfmRecordAPIModel();
            PropertyInfo[] typeResults = fvc.GetType().GetProperties();
            foreach (PropertyInfo pt1 in typeResults)
            {
                if (pt1 == null) continue;
                //BestPFev
                if (pt1.Name.StartsWith("Best"))
                {
                    string fieldName = pt1.Name.Substring("Best".Length);
                    // Two names differ between the models, so BestFet is stored in FET and BestEv
                    // in Vexp.
                    if (fieldName == "Fet")
                    {
                        fieldName = FETNAME;
                    }

                    if (fieldName == "Ev")
                    {
                        fieldName = VEXPNAME;
                    }
                    // A null source value becomes "". The target property receives text, so it
                    // must be string-typed, and names with no matching property are skipped.
                    string fieldValueStr = pt1.GetValue(fvc, null) == null ? "" : pt1.GetValue(fvc, null).ToString();
                    PropertyInfo property = record.GetType().GetProperty(fieldName);
                    if (property != null)
                    {
                        property.SetValue(record, fieldValueStr, null);
                    }
                }
            }
            return record;
        }
        #endregion

        #region Json转数组

        /// <summary>
        /// JSON 转dictionary
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static Dictionary<string,object> GetDictWithJson(string json) {
            // Returns null for empty text, or for text that fails to deserialize as a JSON object,
            // since the exception is swallowed; callers test for null.
            if (string.IsNullOrEmpty(json)) return null;
            try
            {
                return JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
            }
            catch (Exception) { 
            }
            return null;
        }

        /// <summary>
        /// 获取危险因素
        /// </summary>
        /// <param name="jsonStr">jsonStr</param>
        /// <returns></returns>
        public static string GetDangerFactorsStr(string jsonStr){
            // Expects {"question":[...]}, where each element has a "key" and an "answer" object
            // with a "state". Missing top-level data returns "", while a missing inner key throws
            // from the dictionary indexer.
            string str = "";
            Dictionary<string, object> dict = GetDictWithJson(jsonStr);
            if(dict==null||!dict.Keys.Contains("question")){
                return str;
            }
            ArrayList result = JsonConvert.DeserializeObject<ArrayList>(dict["question"].ToString());
            foreach (object item in result)
            {
                Dictionary<string, object> subDict = GetDictWithJson(item.ToString());
                string key = subDict["key"].ToString();
                Dictionary<string, object> subDict1 = GetDictWithJson(subDict["answer"].ToString());
                string state = subDict1["state"].ToString();
                //吸烟
                if (key == "smoking")
                {
                    // Smoking adds nothing for the never-smoked literal. Otherwise it adds the
                    // state, quit years unless still smoking, smoking years and type, and a daily
                    // count only for the cigarette type.
                    if (state != "从不吸烟")
                    {
                        str = str + "是否吸烟-" + state;
                        if (state != "仍在吸烟")
                            {
                                str = str + "，戒烟" + subDict1["noSmokeAge"] + ResourceCulture.GetString("pulmonaryScreeningFormYearTitle");
                        }
                        str = str + "，吸烟" + subDict1["smokeAge"] + ResourceCulture.GetString("pulmonaryScreeningFormYearTitle");
                        str = str + "，吸烟类型-" + subDict1["type"];
                        if (subDict1["type"].ToString() == "卷烟")
                        {
                            str = str + "，每天" + subDict1["count"] + "支";
                        }
                        str += "；";
                    }
                }
                else if (key == "gas")
                {
                    //粉尘
                    if (subDict1["state"].ToString() != ResourceCulture.GetString("workLedgerFormNoTitle"))
                    {
                        // gas, biofuel and any other key add their fixed text when the state
                        // differs from the ResourceCulture "no" text.
                        str += "经常接触粉尘、有害气体；";
                    }
                }
                else if (key == "biofuel")
                {
                    //生物燃料
                    if (subDict1["state"].ToString() != ResourceCulture.GetString("workLedgerFormNoTitle"))
                    {
                        str += "有既往经常暴露于生物燃料烟雾；";
                    }
                }
                else
                {
                    if (subDict1["state"].ToString() != ResourceCulture.GetString("workLedgerFormNoTitle"))
                    {
                        //呼吸道感染
                        str += "有既往（或幼年）反复呼吸道感染或有长期呼吸道症状病史；";
                    }
                }
            }
            // With no factors, the result is the "none" text; otherwise the final "；" becomes "。".
            if (string.IsNullOrEmpty(str))
            {
                //无
                str = "无。";
            }
            else if(str.EndsWith("；")){
                str = str.Remove(str.Length-1, 1);
                str += "。";
            }
            return str;
        }

        /// <summary>
        /// 获取症状
        /// </summary>
        /// <param name="jsonStr">jsonStr</param>
        /// <returns></returns>
        public static string GetDiseaseSymptomStr(string jsonStr)
        {
            // Expects {"question":[...]} elements with "key" and "answer"; an optional "remark" is
            // appended followed by "。".
            string str = "";
            Dictionary<string, object> dict = GetDictWithJson(jsonStr);
            if (dict == null || !dict.Keys.Contains("question"))
            {
                return str;
            }
            ArrayList result = JsonConvert.DeserializeObject<ArrayList>(dict["question"].ToString());

            // title and keyName are parallel arrays: a key's index in keyName picks its title, so
            // both must keep the same order.
            string[] title = new string[] { "反复咳嗽", "反复咳痰", "反复胸闷", "多次喘息", "活动后气促" };
            string[] keyName = new string[] { "cough", "expectoration", "chestTightness", "breathing", "panting" };
            //状态、时间
            Func<int , string, object, string> templeFunc = new Func<int,string, object, string>((index, state, months) =>
            {

                string temp = title[index];
                if (state == "有")
                {
                    if (months != null)
                    {
                        // months is split into years and months, so 30 gives 2 years and 6 months.
                        // A null time adds no duration and no separator.
                        int year = int.Parse(months.ToString()) / 12;
                        int subMonth = int.Parse(months.ToString()) - year * 12;
                        string timeStr = "已持续" + year + ResourceCulture.GetString("pulmonaryScreeningFormYearTitle") + subMonth + "月";
                        temp = temp + "，" + timeStr;
                        // Index 1 ends with "，" because its amount and colour are appended in the
                        // loop below.
                        if (index == 1)
                        {
                            temp += "，";
                        }
                        else
                        {
                            temp += "；";
                        }
                    }
                }
                else
                {
                    temp = "没有" + temp + "；";
                }
                return temp;
            });
            foreach (object item in result)
            {
                Dictionary<string, object> subDict = GetDictWithJson(item.ToString());
                string key = subDict["key"].ToString();
                Dictionary<string, object> subDict1 = GetDictWithJson(subDict["answer"].ToString());
                string state = subDict1["state"].ToString();
                int index = keyName.ToList().IndexOf(key);

                // Only states equal to "有" are written, so absent symptoms add nothing.
                if (state == "有")
                {
                    str += templeFunc(index, state, subDict1["time"]);

                    if (index == 1)
                    {
                        //特有属性
                        str = str + "痰量-" + subDict1["amount"].ToString();
                        str = str + "，颜色-" + subDict1["color"].ToString();
                        str += "；";
                    }
                }
            }
            // A remark ends with "。", so the "；" trim below leaves it alone.
            if (dict.Keys.Contains("remark")&&!string.IsNullOrEmpty(dict["remark"].ToString()))
            {
                str += dict["remark"].ToString();
                str += "。";
            }
            if (string.IsNullOrEmpty(str))
            {
                str = "无。";
            }
            else if (str.EndsWith("；"))
            {
                str = str.Remove(str.Length-1, 1);
                str += "。";
            }
            
            return str;
        }

        /// <summary>
        /// 获取慢阻肺病史
        /// </summary>
        /// <param name="jsonStr">jsonStr</param>
        /// <returns></returns>
        public static string GetCopdHistoryStr(string jsonStr)
        {
            // Same question format. medicalHistory, hormone and any other key each append text
            // when their state is "有".
            string str = "";
            Dictionary<string, object> dict = GetDictWithJson(jsonStr);
            if (dict == null || !dict.Keys.Contains("question"))
            {
                return str;
            }
            ArrayList result = JsonConvert.DeserializeObject<ArrayList>(dict["question"].ToString());
            // isNull latches true at the first "不详" state among sections that wrote nothing. It
            // matters only when nothing was written, choosing between "不详。" and "无。".
            bool isNull = false;
            foreach (object item in result)
            {
                Dictionary<string, object> subDict = GetDictWithJson(item.ToString());
                string key = subDict["key"].ToString();
                Dictionary<string, object> subDict1 = GetDictWithJson(subDict["answer"].ToString());
                string state = subDict1["state"].ToString();
                if (key == "medicalHistory")
                {
                    if (state == "有")
                    {
                        str = str + "过去一年急性加重-" + state;
                        str += "，";
                        str = str + "发生急性加重" + subDict1["aggravateTimes"] + "次";
                        str += "，";
                        str = str + "因加重去当地诊所/门诊" + subDict1["outpatientTimes"] + "次";
                        str += "，";
                        str = str + ResourceCulture.GetString("workLedgerFormNumberType7Title") + subDict1["emergencyTimes"] + "次";
                        str += "，";
                        str = str + ResourceCulture.GetString("workLedgerFormNumberType2Title") + subDict1["inHospitalTime"] + "次";
                        str += "，";
                        str = str + "ICU" + subDict1["ICU"] + "次";
                        str += "；";
                    }
                    else if (!isNull)
                    {
                        isNull = state == "不详";
                    }
                }
                else if (key == "hormone")
                {
                    if (state == "有")
                    {
                        str = str + "需要口服或静脉激素-" + state;
                        str += "；";
                    }
                    else if (!isNull)
                    {
                        isNull = state == "不详";
                    }
                }
                else
                {
                    // This last section ends with "。" rather than "；", so the trailing trim
                    // applies only when it wrote nothing.
                    if (state == "有")
                    {
                        str = str + "需要用抗菌素治疗-" + state;
                        str += "。";
                    }
                    else if (!isNull)
                    {
                        isNull = state == "不详";
                    }
                }
            }
            if (string.IsNullOrEmpty(str))
            {
                if (isNull)
                {
                    str = "不详。";
                }
                else
                {
                    str = "无。";
                }
            }
            else if (str.EndsWith("；"))
            {
                str = str.Remove(str.Length - 1, 1);
                str += "。";
            }
            return str;
        }

        /// <summary>
        /// 就诊情况
        /// </summary>
        /// <param name="jsonStr">jsonStr</param>
        /// <returns></returns>
        public static string GetDiagnosticInfoStr(string jsonStr)
        {
            string str = "";
            Dictionary<string, object> dict = GetDictWithJson(jsonStr);
            if (dict == null || !dict.Keys.Contains("question"))
            {
                return str;
            }
            // Here "question" holds a single object, not a list.
            Dictionary<string, object> subDict = GetDictWithJson(dict["question"].ToString());
            Dictionary<string, object> subDict1 = GetDictWithJson(subDict["answer"].ToString());
            //只有一条
            if (subDict1["state"].ToString() == "不详")
            {
                // A state of "不详" ends the text at once; any other state goes on to the "detail"
                // list.
                str = str + "最近就诊病情-" + subDict1["state"].ToString();
                str += "。";
            }
            else
            {
                str = str + "最近就诊病情-" + subDict1["state"].ToString();
                str += "，";
                ArrayList result = JsonConvert.DeserializeObject<ArrayList>(subDict1["detail"].ToString());
                foreach (object item in result)
                {
                    Dictionary<string, object> subDict2 = GetDictWithJson(item.ToString());
                    Dictionary<string, object> subDict3 = GetDictWithJson(subDict2["answer"].ToString());
                    string state = subDict3["state"].ToString();
                    string key = subDict2["key"].ToString();
                    // The "type" entry writes the disease type and the diagnosis date, converted
                    // by ToolManager.ConvertToDateTime and formatted yyyy-MM-dd.
                    if (key == "type")
                    {
                        if (state == "非慢性阻塞性疾病")
                        {
                            str += "疾病类型-非慢性阻塞性疾病";
                            str += "，";
                        }
                        else
                        {
                            //慢性阻塞性疾病
                            str = str + "疾病类型-慢性阻塞性疾病-" + state;
                            str += "，";
                        }
                        //确诊时间
                        str = str + "确诊时间-" + ToolManager.ConvertToDateTime(subDict3["time"].ToString()).ToString("yyyy-MM-dd");
                        str += "，";
                    }
                    else
                    {
                        // Other entries split state on ", " and join the non-empty parts with "、",
                        // so "A, B" becomes "A、B".
                        string[] strTemp = state.Split(new string[] { ", " }, StringSplitOptions.None);
                        string strTemp1 = "";
                        for (int i = 0; i < strTemp.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(strTemp[i]))
                            {
                                strTemp1 = strTemp1 + strTemp[i] + "、";
                            }
                        }
                        strTemp1 = strTemp1.Remove(strTemp1.Length - 1, 1);
                        // otherRespiratoryDisease ends with "，" and any other key with "。". No
                        // final trim is applied, so the text can end with "，".
                        if (key == "otherRespiratoryDisease")
                        {
                            str = str + "其他呼吸系统疾病-" + strTemp1;
                            str += "，";
                        }
                        else
                        {
                            str = str + "其他非呼吸系统疾病-" + strTemp1;
                            str += "。";
                        }
                    }

                }
            }
            return str;
        }


        /// <summary>
        /// 目前用药
        /// </summary>
        /// <param name="jsonStr">jsonStr</param>
        /// <returns></returns>
        public static string GetMedicineRecordStr(string jsonStr)
        {
            // "question" is a single object. A state of "无" gives "无。"; otherwise the oral,
            // inhalation and other texts are joined with ";", and duration closes with "。".
            string str = "";
            Dictionary<string, object> dict = GetDictWithJson(jsonStr);
            if (dict == null || !dict.Keys.Contains("question"))
            {
                return str;
            }
            Dictionary<string, object> subDict = GetDictWithJson(dict["question"]
                .ToString());
            Dictionary<string, object> subDict1 = GetDictWithJson(subDict["answer"]
                .ToString());
            if (subDict1["state"].ToString() == "无")
            {
                str = "无。";
            }
            else
            {
                if (subDict1.Keys.Contains("oral"))
                {
                    string temp = subDict1["oral"].ToString();
                    // A trailing full-width comma is trimmed before the ASCII ";" is added.
                    if (temp.EndsWith("，"))
                    {
                        temp = temp.Remove(temp.Length - 1);
                    }
                    str = str + temp + ";";
                }
                if (subDict1.Keys.Contains("inhalation"))
                {
                    string temp = subDict1["inhalation"].ToString();
                    if (temp.EndsWith("，"))
                    {
                        temp = temp.Remove(temp.Length - 1);
                    }
                    str = str + temp + ";";
                }
                if (subDict1.Keys.Contains("other"))
                {
                    string temp = subDict1["other"].ToString();
                    if (temp.EndsWith("，"))
                    {
                        temp = temp.Remove(temp.Length - 1);
                    }
                    str = str + temp + ";";
                }
                if (subDict1.Keys.Contains("duration"))
                {
                    str = str + subDict1["duration"].ToString() + "。";
                }
            }

            return str;
        }
        #endregion
        #region Json转实体
        /// <summary>
        /// JSON去掉序列化头之类便于解析 然后返回Model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="json"></param>
        /// <returns></returns>
        public static T JsonToModel<T>(string json) {
            // The text must be a JSON object, since JObject.Parse throws otherwise; empty text is
            // not guarded here.
            JObject obj = JObject.Parse(json);
            JToken jt = obj.Value<JToken>();
            if (jt != null)
            {
               // The token is turned back into text and deserialized into T by JsonConvert.
               return JsonConvert.DeserializeObject<T>(jt.ToString());
            }
            return default(T);
        }

        #region 返回列表
        /// <summary>
        /// JSON去掉序列化头之类便于解析 然后返回Model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="json"></param>
        /// <returns></returns>
        public static List<T> JsonToModelList<T>(string json)
        {
            // Null or empty text returns null.
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            JArray ja = JArray.Parse(json);
            List<T> datas = new List<T>();
            foreach (JToken jt in ja)
            {
                // Each array element is cast to JObject, so a non-object element throws
                // InvalidCastException.
                JObject job = (JObject)jt;
                if (job != null)
                {
                    T model = JsonConvert.DeserializeObject<T>(job.ToString());
                    datas.Add(model);
                }
            }
            // An empty array returns null rather than an empty list.
            if (datas.Count == 0)
            {
                return null;
            }
            return datas;
        }
        #endregion

        #endregion
        #endregion
    }
}
