using DetectionSystem.Vendor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace DetectionSystem.Vendor
{
    /// <summary>
    /// SplineBased：二次曲线方程
    /// </summary>
    public abstract class SplineBased
    {
        /// <summary>
        /// 获取初始数据，对数据格式进行修正
        /// </summary>
        /// <param name="age">年龄</param>
        /// <param name="height">身高</param>
        internal static void InitData(ref Double age, ref Double height)
        {
            // Clamps to the range 40 to 810. For example, 25 becomes 40 and 900 becomes 810.
            if (age < 40)
            {
                age = 40;
            }
            else if (age > 810)
            {
                age = 810;
            }
            // Scales after clamping, so the result lies between 4.0 and 81.0. For example, 355
            // becomes 35.5.
            age = (age * 0.1);
            // Rounds to one decimal, with halves rounded away from zero. For example, 170.25
            // becomes 170.3.
            height = Math.Round(height, 1, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// One value for each measure and sex. The switch in GetPredictedPfmSplinePointList maps
        /// each value to its own file name.
        /// </summary>
        internal enum SplineXMLType
        {
            SplineTypeFVCMale,
            SplineTypeFVCFemale,
            SplineTypeFEV1Male,
            SplineTypeFEV1Female,
            SplineTypeFEV1PerMale,
            SplineTypeFEV1PerFemale,
            SplineTypePEFMale,
            SplineTypePEFFemale,
            SplineTypeFEF50Male,
            SplineTypeFEF50Female,
            SplineTypeFEF75Male,
            SplineTypeFEF75Female,
            SplineTypeMMEFMale,
            SplineTypeMMEFFemale
        }

        internal enum EstimatedStandard
        {
            /// <summary>
            /// AJRCCM：1979年的标准
            /// </summary>
            AJRCCM,
            /// <summary>
            /// ERS93：1993年的标准
            /// </summary>
            ERS93,
            /// <summary>
            /// :2012年的标准
            /// </summary>
            GLI2012,
            /// <summary>
            /// JianWH2017: 2017年的标准
            /// </summary>
            JianWH2017
        }

        /// <summary>
        /// 获取预计值列表
        /// </summary>
        /// <param name="type">预计值类型</param>
        /// <returns>返回预计值列表</returns>
        internal static List<PredictedPfmSplinePoint> GetPredictedPfmSplinePointList(SplineXMLType type, EstimatedStandard standard)
        {
            // Only these two standards have table folders. AJRCCM and ERS93 reach the final else
            // and return null.
            if (standard == EstimatedStandard.GLI2012 || standard == EstimatedStandard.JianWH2017)//GLI2012
            {
                string filepath = "";
                if (standard == EstimatedStandard.JianWH2017)
                {
                    filepath = "JianWH2017";
                }
                else
                {
                    filepath = "GLI2012";
                }

                // Paths are relative to the running program's base folder, not the current working
                // directory.
                var path = AppDomain.CurrentDomain.BaseDirectory;
                path += $"\\Data\\XML\\{filepath}";
               
                switch (type)
                {
                    case SplineXMLType.SplineTypeFVCMale: path += "\\FVCMale.xml"; break;
                    case SplineXMLType.SplineTypeFVCFemale: path += "\\FVCFemale.xml"; break;
                    case SplineXMLType.SplineTypeFEV1Male: path += "\\FEV1Male.xml"; break;
                    case SplineXMLType.SplineTypeFEV1Female: path += "\\FEV1Female.xml"; break;
                    case SplineXMLType.SplineTypeFEV1PerMale: path += "\\FEV1PerMale.xml"; break;
                    case SplineXMLType.SplineTypeFEV1PerFemale: path += "\\FEV1PerFemale.xml"; break;
                    case SplineXMLType.SplineTypePEFMale: path += "\\PEFMale.xml"; break;
                    case SplineXMLType.SplineTypePEFFemale: path += "\\PEFFemale.xml"; break;
                    case SplineXMLType.SplineTypeFEF50Male: path += "\\FEF50Male.xml"; break;
                    case SplineXMLType.SplineTypeFEF50Female: path += "\\FEF50Female.xml"; break;
                    case SplineXMLType.SplineTypeFEF75Male: path += "\\FEF75Male.xml"; break;
                    case SplineXMLType.SplineTypeFEF75Female: path += "\\FEF75Female.xml"; break;
                    case SplineXMLType.SplineTypeMMEFMale: path += "\\MMEFMale.xml"; break;
                    case SplineXMLType.SplineTypeMMEFFemale: path += "\\MMEFFemale.xml"; break;
                    // A defined enum value never reaches this case. The empty path fails
                    // File.Exists below, so the method returns null.
                    default:
                        path = ""; break;
                }

                // The path is built with backslashes, then converted to the platform's separator
                // so the same code finds the file on Unix.
                path = path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                if (!System.IO.File.Exists(path))
                {
                    // A missing file gives null rather than an empty list, so callers have to
                    // handle both.
                    return null;
                }
                // The element tag is the file name without its extension. For example,
                // .../FVCMale.xml gives the tag FVCMale.
                var items = path.Split(System.IO.Path.DirectorySeparatorChar);
                var node = items[items.Length - 1];
                node = node.Split('.')[0];
                List<PredictedPfmSplinePoint> predictedPfmSplinePointList = new List<PredictedPfmSplinePoint>();
                XmlDocument xmlDocument = new XmlDocument();
                // XmlDocument.Load throws if the file is not well-formed XML, so no list is
                // returned.
                xmlDocument.Load(path);
                XmlElement fvcRootXmlElement = xmlDocument.DocumentElement;
                // Matches elements with that tag at any depth below the root, in document order.
                XmlNodeList fxmlNodeList = fvcRootXmlElement.GetElementsByTagName(node);
                foreach (XmlNode childXmlNode in fxmlNodeList)
                {
                    PredictedPfmSplinePoint predictedPfmSplinePoint = new PredictedPfmSplinePoint();
                    // The values stay raw strings. GetAttribute gives an empty string for a
                    // missing attribute, and GetSpline parses these values only when they are
                    // looked up.
                    predictedPfmSplinePoint.Age = ((XmlElement)childXmlNode).GetAttribute("age");
                    predictedPfmSplinePoint.M = ((XmlElement)childXmlNode).GetAttribute("M");
                    predictedPfmSplinePoint.S = ((XmlElement)childXmlNode).GetAttribute("S");
                    predictedPfmSplinePoint.L = ((XmlElement)childXmlNode).GetAttribute("L");
                    // Sex is parsed right away. A missing or non-numeric sex attribute throws
                    // FormatException, and the whole load fails.
                    predictedPfmSplinePoint.Sex = Int32.Parse(((XmlElement)childXmlNode).GetAttribute("sex"));
                    predictedPfmSplinePointList.Add(predictedPfmSplinePoint);
                }

                return predictedPfmSplinePointList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取Sspline
        /// </summary>
        /// <param name="age">年龄</param>
        /// <param name="itemList">基础参数列表</param>
        /// <returns>返回Sspline的值</returns>
        public static double GetSspline(int age, List<PredictedPfmSplinePoint> itemList)
        {
            // age is in tenths of the XML Age attribute. For example, 355 selects the row with age
            // 35.5. The M and L wrappers follow the same rule.
            return GetSpline(age, itemList, SplineType.Sspline);
        }

        /// <summary>
        /// 获取Lspline
        /// </summary>
        /// <param name="age">年龄</param>
        /// <param name="itemList">基础参数列表</param>
        /// <returns>返回Lspline的值</returns>  
        public static double GetLspline(int age, List<PredictedPfmSplinePoint> itemList)
        {
            return GetSpline(age, itemList, SplineType.Lspline);
        }

        /// <summary>
        /// 获取Mspline
        /// </summary>
        /// <param name="age">年龄</param>
        /// <param name="itemList">基础参数列表</param>
        /// <returns>返回Mspline的值</returns>  
        public static double GetMspline(int age, List<PredictedPfmSplinePoint> itemList)
        {
            return GetSpline(age, itemList, SplineType.Mspline);
        }

        /// <summary>
        /// 获取Spline
        /// </summary>
        /// <param name="age">年龄</param>
        /// <param name="itemList">基础参数列表</param>
        /// <param name="type">二次曲线方程L,M,S类型</param>
        /// <returns>返回Spline的值</returns>
        private static double GetSpline(int age, List<PredictedPfmSplinePoint> itemList, SplineType type)
        {
            // A null list skips all lookups and returns 0.
            double result = 0f;

            if (itemList != null)
            {

                // Matches when the parsed Age times ten equals age exactly, using double.Parse
                // with the current culture's number format. Where is deferred, so each ToList
                // below runs the filter and the parsing again.
                var saveList = itemList.Where(item => double.Parse(item.Age) * 10 == age);
                // Only exactly one match is used directly. No match, or two or more rows with the
                // same age, falls through to the neighbour average.
                if (saveList.ToList().Count == 1)
                {
                    if (type == SplineType.Lspline)
                    {
                        result = double.Parse(saveList.ToList()[0].L);
                    }
                    else if (type == SplineType.Mspline)
                    {
                        result = double.Parse(saveList.ToList()[0].M);
                    }
                    else
                    {
                        result = double.Parse(saveList.ToList()[0].S);
                    }
                }
                else
                {
                    // Averages the rows one tenth below and above, e.g. 353 uses 35.2 and 35.4. A
                    // missing neighbour is skipped, so one present neighbour of 2.0 gives 2.0.
                    var temp_xmlnode1 = itemList.Where(item => double.Parse(item.Age) * 10 == age - 1);
                    var temp_xmlnode2 = itemList.Where(item => double.Parse(item.Age) * 10 == age + 1);
                    double temp_node_1 = 0, temp_node_2 = 0;

                    if (type == SplineType.Lspline)
                    {
                        // When a neighbour age has several rows, the first one in document order
                        // is used.
                        temp_node_1 = temp_xmlnode1.ToList().Count == 0 ? 0 : double.Parse(temp_xmlnode1.ToList()[0].L);
                        temp_node_2 = temp_xmlnode2.ToList().Count == 0 ? 0 : double.Parse(temp_xmlnode2.ToList()[0].L);
                    }
                    else if (type == SplineType.Mspline)
                    {
                        temp_node_1 = temp_xmlnode1.ToList().Count == 0 ? 0 : double.Parse(temp_xmlnode1.ToList()[0].M);
                        temp_node_2 = temp_xmlnode2.ToList().Count == 0 ? 0 : double.Parse(temp_xmlnode2.ToList()[0].M);
                    }
                    else
                    {
                        temp_node_1 = temp_xmlnode1.ToList().Count == 0 ? 0 : double.Parse(temp_xmlnode1.ToList()[0].S);
                        temp_node_2 = temp_xmlnode2.ToList().Count == 0 ? 0 : double.Parse(temp_xmlnode2.ToList()[0].S);
                    }
                    // Counts the neighbours that exist, so missing ones are left out of the
                    // average. For example, with both present and L values 1.0 and 1.2, the result
                    // is (1.0 + 1.2) / 2 = 1.1.
                    int neighbourCount = (temp_xmlnode1.Any() ? 1 : 0) + (temp_xmlnode2.Any() ? 1 : 0);
                    // With neither neighbour present, the result is 0 rather than a division by
                    // zero.
                    result = neighbourCount == 0 ? 0 : (temp_node_1 + temp_node_2) / neighbourCount;
                }
            }
            return result;
        }

        /// <summary>
        /// Chooses which column GetSpline reads from a row: S, M or L.
        /// </summary>
        private enum SplineType
        {
            /// <summary>
            /// 方法曲线S
            /// </summary>
            Sspline,
            /// <summary>
            /// 方法曲线M
            /// </summary>
            Mspline,
            /// <summary>
            /// 方法曲线L
            /// </summary>
            Lspline
        }
    }
}
