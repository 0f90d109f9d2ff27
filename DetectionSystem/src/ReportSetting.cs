/*
 * Models report display settings for the LVTR and BDTR sheets. Each sheet has a TRTemplate with up
 * to four ContentSetting slots, and the slot whose Selected flag is set decides which options
 * apply. The lookup methods check the slots in a fixed order, so the first selected slot wins.
 * DefaultReportSetting fills the slots with per-sheet defaults and picks the selected one from the
 * current role's permissions. The converter maps an ObsoleteReportSetting's numeric template
 * choices and flags onto those defaults. TestItemSetting is a separate pair of text values.
 */
using System;
using BasicModule;
using Tool;

namespace DetectionSystem
{
    /// <summary>
    /// 报告设置
    /// </summary>
    [Obsolete]
    public class ObsoleteReportSetting
    {
        /// <summary>
        /// 只显示最佳曲线
        /// </summary>
        public bool OnlyShowBestCurve { get; set; }
        /// <summary>
        /// 显示未选择的指针
        /// </summary>
        public bool ShowUncheckedIndicator { get; set; }
        /// <summary>
        /// 使用LVTR模板
        /// </summary>
        /// <remarks>1 国际标准模板，2 正常人模板，3 自定义模板</remarks>
        public int LVTRTemplate { get; set; }
        /// <summary>
        /// 显示LVTR质量评估
        /// </summary>
        public bool ShowLVTRQualityAssessment { get; set; }
        /// <summary>
        /// 使用BDTR模板
        /// </summary>
        /// <remarks>1 国际标准模板，2 正常人模板，3 自定义模板</remarks>
        public int BDTRTemplate { get; set; }
        /// <summary>
        /// 显示BDTR质量评估
        /// </summary>
        public bool ShowBDTRQualityAssessment { get; set; }
    }
    /// <summary>
    /// TR模板
    /// </summary>
    public class TRTemplate
    {
        /// <summary>
        /// 常规模板
        /// </summary>
        public ContentSetting Regular { get; set; }
        /// <summary>
        /// 标准模板
        /// </summary>
        public ContentSetting Standard { get; set; }
        /// <summary>
        /// 自定义模板1
        /// </summary>
        public ContentSetting Custorm1 { get; set; }
        /// <summary>
        /// 自定义模板2
        /// </summary>
        public ContentSetting Custorm2 { get; set; }
        /// <summary>
        /// Checks slots in the order Regular, Standard, Custorm1, Custorm2 and returns the first
        /// selected one, or null when none is selected or every slot is null.
        /// </summary>
        public ContentSetting GetSelectedContentSetting()
        {
            if (Regular != null && Regular.Selected)
                return Regular;
            if (Standard != null && Standard.Selected)
                return Standard;
            if (Custorm1 != null && Custorm1.Selected)
                return Custorm1;
            if (Custorm2 != null && Custorm2.Selected)
                return Custorm2;
            return null;
        }
        /// <summary>
        /// Uses the same order but returns a code: Standard 1, Regular 2, Custorm1 3, Custorm2 4,
        /// and 0 when nothing is selected. Codes 1 to 3 match the old numeric template values.
        /// </summary>
        public int GetTemplateType()
        {
            if (Regular != null && Regular.Selected)
                return 2;
            if (Standard != null && Standard.Selected)
                return 1;
            if (Custorm1 != null && Custorm1.Selected)
                return 3;
            if (Custorm2 != null && Custorm2.Selected)
                return 4;
            return 0;
        }
    }
    /// <summary>
    /// 报告设置
    /// </summary>
    public class ReportSettingVer100 : ICloneable
    {
        /// <summary>
        /// 当前版本
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// LVTR模板
        /// </summary>
        public TRTemplate LVTRTemplate { get; set; }
        /// <summary>
        /// BDTR模板
        /// </summary>
        public TRTemplate BDTRTemplate { get; set; }
        public ReportSettingVer100 Clone()
        {
            // MemberwiseClone is shallow: the copy shares the same TRTemplate objects, so changing
            // a ContentSetting through the clone also changes the original.
            return (ReportSettingVer100)this.MemberwiseClone();
        }
        object ICloneable.Clone()
        {
            return Clone();
        }
        /// <summary>
        /// 默认报告设置
        /// </summary>
        /// <returns></returns>
        public static ReportSettingVer100 DefaultReportSetting()
        {
            var rs = new ReportSettingVer100();
            rs.Version = "1.0.0";
            rs.LVTRTemplate = new TRTemplate();
            rs.BDTRTemplate = new TRTemplate();
            // LVTR gets three slots and no Custorm2, while BDTR gets all four;
            // GetDefaultContentSetting leaves every slot unselected.
            rs.LVTRTemplate.Standard = rs.GetDefaultContentSetting(1, 1);
            rs.LVTRTemplate.Regular = rs.GetDefaultContentSetting(1, 2);
            rs.LVTRTemplate.Custorm1 = rs.GetDefaultContentSetting(1, 3);
            rs.BDTRTemplate.Standard = rs.GetDefaultContentSetting(2, 1);
            rs.BDTRTemplate.Regular = rs.GetDefaultContentSetting(2, 2);
            rs.BDTRTemplate.Custorm1 = rs.GetDefaultContentSetting(2, 3);
            rs.BDTRTemplate.Custorm2 = rs.GetDefaultContentSetting(2, 4);
            // The role decides the initial choice. With custom template 1 allowed, both sheets
            // select Custorm1; otherwise LVTR selects Standard and BDTR selects Custorm2 or
            // Standard, depending on the second permission. Exactly one slot per sheet ends up
            // selected.
            var canUseCustomFrom1 = ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.UseCustomReportTemplate1);
            if (canUseCustomFrom1)
            {
                rs.LVTRTemplate.Custorm1.Selected = true;
                rs.BDTRTemplate.Custorm1.Selected = true;
            }
            else
            {
                rs.LVTRTemplate.Standard.Selected = true;
                var canUseCustomFrom2 = ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.UseCustomReportTemplate2);
                if (canUseCustomFrom2)
                {
                    rs.BDTRTemplate.Custorm2.Selected = true;
                }
                else
                {
                    rs.BDTRTemplate.Standard.Selected = true;
                }
            }

            return rs;
        }
        /// <summary>
        /// sheetType 1 is LVTR and 2 is BDTR; template 1 to 4 are standard, regular, custom 1 and
        /// custom 2. This method reads no instance state. Any other pair, such as (1, 4), leaves
        /// all four options null.
        /// </summary>
        public ContentSetting GetDefaultContentSetting(int sheetType, int template)
        {
            var cs = new ContentSetting();
            if (sheetType == 1)//LVTR
            {
                if (template == 1)//标准模板
                {
                    cs.OnlyShowBestCurve = false;
                    // The options are nullable bools, and null is kept as a distinct value from
                    // false.
                    cs.ShowAfterMedicateTime = null;
                    cs.ShowPredictedPfm = false;
                    cs.ShowQualityLevel = true;
                }
                else if (template == 2)//常规模板
                {
                    cs.OnlyShowBestCurve = false;
                    cs.ShowAfterMedicateTime = null;
                    cs.ShowPredictedPfm = null;
                    cs.ShowQualityLevel = true;
                }
                else if (template == 3)//自定义模板1
                {
                    cs.OnlyShowBestCurve = false;
                    cs.ShowAfterMedicateTime = null;
                    cs.ShowPredictedPfm = null;
                    cs.ShowQualityLevel = true;
                }
            }
            else if (sheetType == 2)//BDTR
            {
                if (template == 1)//标准模板
                {
                    cs.OnlyShowBestCurve = false;
                    cs.ShowAfterMedicateTime = true;
                    cs.ShowPredictedPfm = null;
                    cs.ShowQualityLevel = true;
                }
                else if (template == 2)//常规模板
                {
                    cs.OnlyShowBestCurve = null;
                    cs.ShowAfterMedicateTime = true;
                    cs.ShowPredictedPfm = null;
                    cs.ShowQualityLevel = true;
                }
                else if (template == 3)//自定义模板1
                {
                    cs.OnlyShowBestCurve = false;
                    cs.ShowAfterMedicateTime = true;
                    cs.ShowPredictedPfm = null;
                    cs.ShowQualityLevel = true;
                }
                else if (template == 4)//自定义模板2
                {
                    // For BDTR custom template 2, every option stays null.
                    cs.OnlyShowBestCurve = null;
                    cs.ShowAfterMedicateTime = null;
                    cs.ShowPredictedPfm = null;
                    cs.ShowQualityLevel = null;
                }
            }
            // Selection is always left to the caller.
            cs.Selected = false;
            return cs;
        }
        /// <summary>
        /// 将旧版报告设置转换为1.0.0版本配置
        /// </summary>
        /// <param name="oldRs"></param>
        /// <returns></returns>
        public static ReportSettingVer100 ReportSettingToReportSettingVer100(ObsoleteReportSetting oldRs)
        {
            // The result starts from the role-based defaults, so a null oldRs returns those
            // defaults unchanged.
            var newRs = DefaultReportSetting();
            if (oldRs != null)
            {
                // The single old best-curve flag goes to all three LVTR slots, and the LVTR
                // quality flag goes to their ShowQualityLevel. ShowPredictedPfm and
                // ShowAfterMedicateTime keep their defaults.
                newRs.LVTRTemplate.Regular.OnlyShowBestCurve = oldRs.OnlyShowBestCurve;
                newRs.LVTRTemplate.Regular.ShowQualityLevel = oldRs.ShowLVTRQualityAssessment;
                newRs.LVTRTemplate.Standard.OnlyShowBestCurve = oldRs.OnlyShowBestCurve;
                newRs.LVTRTemplate.Standard.ShowQualityLevel = oldRs.ShowLVTRQualityAssessment;
                newRs.LVTRTemplate.Custorm1.OnlyShowBestCurve = oldRs.OnlyShowBestCurve;
                newRs.LVTRTemplate.Custorm1.ShowQualityLevel = oldRs.ShowLVTRQualityAssessment;
                // Selection follows the old code. An old value outside 1 to 3, such as 0, selects
                // no LVTR slot, and GetTemplateType then returns 0.
                newRs.LVTRTemplate.Standard.Selected = oldRs.LVTRTemplate == 1;
                newRs.LVTRTemplate.Regular.Selected = oldRs.LVTRTemplate == 2;
                newRs.LVTRTemplate.Custorm1.Selected = oldRs.LVTRTemplate == 3;

                newRs.BDTRTemplate.Regular.OnlyShowBestCurve = oldRs.OnlyShowBestCurve;
                newRs.BDTRTemplate.Regular.ShowQualityLevel = oldRs.ShowBDTRQualityAssessment;
                newRs.BDTRTemplate.Standard.OnlyShowBestCurve = oldRs.OnlyShowBestCurve;
                newRs.BDTRTemplate.Standard.ShowQualityLevel = oldRs.ShowBDTRQualityAssessment;
                newRs.BDTRTemplate.Custorm1.OnlyShowBestCurve = oldRs.OnlyShowBestCurve;
                newRs.BDTRTemplate.Custorm1.ShowQualityLevel = oldRs.ShowBDTRQualityAssessment;
                // Only three BDTR slots are reassigned; Custorm2 keeps its default Selected value.
                // If both Standard and Custorm2 end up selected, GetSelectedContentSetting returns
                // Standard because it is checked first.
                newRs.BDTRTemplate.Standard.Selected = oldRs.BDTRTemplate == 1;
                newRs.BDTRTemplate.Regular.Selected = oldRs.BDTRTemplate == 2;
                newRs.BDTRTemplate.Custorm1.Selected = oldRs.BDTRTemplate == 3;
            }
            return newRs;
        }
    }
    /// <summary>
    /// 内容设置
    /// </summary>
    public class ContentSetting
    {
        /// <summary>
        /// 只显示最佳曲线
        /// </summary>
        public bool? OnlyShowBestCurve { get; set; }
        /// <summary>
        /// 显示预期峰流速
        /// </summary>
        public bool? ShowPredictedPfm { get; set; }
        /// <summary>
        /// 显示质量评估
        /// </summary>
        public bool? ShowQualityLevel { get; set; }
        /// <summary>
        /// 显示用药后时间
        /// </summary>
        public bool? ShowAfterMedicateTime { get; set; }
        /// <summary>
        /// 选中圆按钮
        /// </summary>
        public bool Selected { get; set; }
    }
    /// <summary>
    /// 测试项目设置。
    /// </summary>
    public class TestItemSetting
    {
        /// <summary>
        /// 测试项目的比率。
        /// </summary>
        public string Rate { get; set; }

        /// <summary>
        /// 测试项目的名称。
        /// </summary>
        public string Name { get; set; }
    }
}
