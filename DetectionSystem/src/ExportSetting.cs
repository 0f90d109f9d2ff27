/*
 * Plain settings object for one export: a privacy flag, rating flags, and lists of exported and
 * selectable tables.
 */
using System.Collections.Generic;

namespace DetectionSystem
{
    public class ExportSetting
    {
        public bool PatientInformationDesensitization;//是否脱敏
        public bool ResultRating;//是否需要结果评级
        public string ResultRatingStr;
        public List<string> AlreadyList;//已导出列表
        public List<string> OptionalList;//可选择导出的表
    }
}
