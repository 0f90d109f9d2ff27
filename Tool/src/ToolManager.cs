using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using DataSync.RealDataSource;
using Newtonsoft.Json;

namespace Tool
{
    /// <summary>
    /// 通用工具：时间戳、年龄、角色权限、模型复制、名称转换、JSON、文件与加密
    /// </summary>
    public static class ToolManager
    {
        /// <summary>
        /// Time stamps are whole seconds since the Unix epoch, taken in local time, as the device
        /// drivers and DataSync count them (1970-01-01 08:00 in UTC+8).
        /// </summary>
        private static readonly DateTime _epoch = new DateTime(1970, 1, 1).ToLocalTime();

        #region 时间

        public static long ConvertToTimeStamp(DateTime dateTime)
        {
            return (dateTime.Ticks - _epoch.Ticks) / 10000000L;
        }

        public static DateTime ConvertToDateTime(string timeStamp)
        {
            return _epoch.AddSeconds(long.Parse(timeStamp));
        }

        /// <summary>
        /// Start of today (type 0: the day).
        /// </summary>
        public static long GetDayStartTimestamp(int type)
        {
            return ConvertToTimeStamp(DateTime.Today);
        }

        /// <summary>
        /// Last second of today.
        /// </summary>
        public static long GetDayEndTimestamp(int type)
        {
            return ConvertToTimeStamp(DateTime.Today.AddDays(1)) - 1;
        }

        /// <summary>
        /// Start of the day that holds the time stamp.
        /// </summary>
        public static long GetDayStartTimestamp(string timeStamp, int type)
        {
            return ConvertToTimeStamp(ConvertToDateTime(timeStamp).Date);
        }

        /// <summary>
        /// Last second of the day that holds the time stamp.
        /// </summary>
        public static long GetDayEndTimestamp(string timeStamp, int type)
        {
            return ConvertToTimeStamp(ConvertToDateTime(timeStamp).Date.AddDays(1)) - 1;
        }

        public static int GetWeeks(DateTime start, DateTime end)
        {
            return (end - start).Days / 7;
        }

        #endregion

        #region 年龄

        /// <summary>
        /// Whole years from the birth time stamp to at (now when at is null); a birth in the future gives 0.
        /// </summary>
        public static int GetAge(string birth, string at = null)
        {
            DateTime birthDate = ConvertToDateTime(birth);
            DateTime atDate = string.IsNullOrEmpty(at) ? DateTime.Now : ConvertToDateTime(at);
            int age = atDate.Year - birthDate.Year;
            if (atDate.Month < birthDate.Month || (atDate.Month == birthDate.Month && atDate.Day < birthDate.Day))
            {
                age--;
            }
            return age < 0 ? 0 : age;
        }

        /// <summary>
        /// Age in tenths of a year, as the predicted-value formulas take it (they multiply by 0.1).
        /// </summary>
        public static int GetMoreAccurateAge(string birth, string at = null)
        {
            DateTime birthDate = ConvertToDateTime(birth);
            DateTime atDate = string.IsNullOrEmpty(at) ? DateTime.Now : ConvertToDateTime(at);
            int age = (int)((atDate - birthDate).TotalDays / 365.25 * 10);
            return age < 0 ? 0 : age;
        }

        #endregion

        #region 角色权限

        public enum RoleOperate
        {
            None,
            ExtremeSpeed,
            ChangeCustom2Report,
            ChangeCustom2ReportButNotData,
            FEF_Report,
            ReadReport,
            OperateMergeDatabase,
            OperateCancel,
            ViewAllApplyStatus,
            UseCustomReportTemplate1,
            UseCustomReportTemplate2,
            ShowBestCurve,
            PulmonaryFunction,
            PFMMEASURE,
            OperateGeneratePdfReport,
            OperateGenerateJpgReport,
            OperateGenerateExcelReport,
            OperateApplyForExplain,
            OperateAloneUsedApply,
            MVV_VC_Detection,
            FVC_Detection,
            Editor,
            ConsumablesApply,
            CR5,
            CR6,
            文件上传,
            FVC用药前,
            出具CompleteBro报告,
        }

        public const string PfmAdminRole = "PfmAdmin";

        public const string PfmOperatorRole = "PfmOperator";

        /// <summary>
        /// The customer-specific report variants, which only a role list naming them grants.
        /// </summary>
        private static readonly RoleOperate[] _customOperates =
        {
            RoleOperate.ChangeCustom2Report, RoleOperate.ChangeCustom2ReportButNotData, RoleOperate.UseCustomReportTemplate1,
            RoleOperate.UseCustomReportTemplate2, RoleOperate.CR5, RoleOperate.CR6, RoleOperate.出具CompleteBro报告, RoleOperate.FEF_Report
        };

        private static bool HasRole(string roleStr, string role)
        {
            return roleStr.Split(';').Contains(role);
        }

        /// <summary>
        /// roleStr is the "role1;role2;" list of the signed-in account; an operation is granted when
        /// the list names it. The local administrator has no roles ("") and may do everything but
        /// the customer-specific report variants.
        /// </summary>
        public static bool CanOperate(string roleStr, RoleOperate operate)
        {
            if (string.IsNullOrEmpty(roleStr))
            {
                return !_customOperates.Contains(operate);
            }
            return HasRole(roleStr, operate.ToString());
        }

        /// <summary>
        /// True for the local administrator and for accounts holding both the admin and the operator role.
        /// </summary>
        public static bool PfmAdminAndOperator(string roleStr)
        {
            return string.IsNullOrEmpty(roleStr) || (HasRole(roleStr, PfmAdminRole) && HasRole(roleStr, PfmOperatorRole));
        }

        public static bool OnlyPfmAdmin(string roleStr)
        {
            return !string.IsNullOrEmpty(roleStr) && HasRole(roleStr, PfmAdminRole) && !HasRole(roleStr, PfmOperatorRole);
        }

        #endregion

        #region 模型复制

        private static IEnumerable<PropertyInfo> CopyableProperties(Type type)
        {
            return type.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0);
        }

        /// <summary>
        /// Copies each property of source to the same-named writable property of target, converting
        /// the value when the types differ (for example a long time stamp to its string).
        /// </summary>
        public static void ModelCopy<T1, T2>(T1 source, T2 target)
        {
            if (source == null || target == null)
            {
                return;
            }
            foreach (PropertyInfo sourceProperty in CopyableProperties(source.GetType()))
            {
                SetModel(target.GetType().GetProperty(sourceProperty.Name), sourceProperty, target, source);
            }
        }

        /// <summary>
        /// The same-name copy of ModelCopy: API models hold ids and times as strings where the stored
        /// rows hold numbers, so the values are converted as they are copied.
        /// </summary>
        public static void ModelCopySameName<T1, T2>(T1 source, T2 target)
        {
            ModelCopy(source, target);
        }

        public static T1 GetModel<T1, T2>(T2 source) where T1 : new()
        {
            T1 model = new T1();
            ModelCopy(source, model);
            return model;
        }

        /// <summary>
        /// Sets property on target from text, converted to the property's type.
        /// </summary>
        public static void SetModel<T>(PropertyInfo property, string text, T target)
        {
            SetModel<T, object>(property, text, target, null);
        }

        /// <summary>
        /// Sets targetProperty on target from sourceProperty of source.
        /// </summary>
        public static void SetModel<T1, T2>(PropertyInfo targetProperty, PropertyInfo sourceProperty, T1 target, T2 source)
        {
            if (sourceProperty != null)
            {
                SetModel(targetProperty, sourceProperty.GetValue(source, null), target, source);
            }
        }

        /// <summary>
        /// Sets property on target from value, converted to the property's type; a value that does
        /// not convert leaves the property as it was.
        /// </summary>
        public static void SetModel<T1, T2>(PropertyInfo property, object value, T1 target, T2 source)
        {
            if (property == null || !property.CanWrite)
            {
                return;
            }
            object converted;
            try
            {
                converted = ConvertToType(property.PropertyType, value);
            }
            catch (Exception)
            {
                return;
            }
            if (converted != null || !property.PropertyType.IsValueType || Nullable.GetUnderlyingType(property.PropertyType) != null)
            {
                property.SetValue(target, converted, null);
            }
        }

        /// <summary>
        /// Converts content to the type named by typeName ("System.Int32", "System.Nullable`1[System.Int64]" ...).
        /// Null, DBNull and "" give null for a nullable or reference type and the default of a value type.
        /// </summary>
        public static object GetDataByType(string typeName, object content)
        {
            return ConvertToType(Type.GetType(typeName) ?? (content != null ? content.GetType() : typeof(string)), content);
        }

        private static object ConvertToType(Type type, object content)
        {
            Type valueType = Nullable.GetUnderlyingType(type) ?? type;
            if (content == null || content is DBNull || (valueType != typeof(string) && content.ToString() == ""))
            {
                return type.IsValueType && valueType == type ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(content))
            {
                return content;
            }
            if (valueType == typeof(string))
            {
                return Convert.ToString(content, CultureInfo.InvariantCulture);
            }
            if (valueType.IsEnum)
            {
                return Enum.Parse(valueType, content.ToString());
            }
            return Convert.ChangeType(content, valueType, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Invokes the parameterless instance method name of obj, public or not, declared on its type or a base type.
        /// </summary>
        public static object GetPrivateMethod<T>(T obj, string name)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    return method.Invoke(obj, null);
                }
            }
            return null;
        }

        public static T DeepCopyWithXmlSerializer<T>(T obj)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, obj);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }

        #endregion

        #region 名称转换

        /// <summary>
        /// "input-interface" or "db_host" to the property name "InputInterface" / "DbHost"; type 1,
        /// for the element names of a hospital system's reply, keeps the letters' case and only
        /// capitalizes each part ("patient_id" or "patientId" to "PatientId").
        /// </summary>
        public static string GetAttributesName(string name, int type = 0)
        {
            if (type == 1)
            {
                return string.Concat(name.Split('_', '-').Select(FirstKeyCapitalize));
            }
            return CamelCaseUnderScopeTransUtils.UnderScope2CamelCase(name.Replace('-', '_'), true);
        }

        /// <summary>
        /// "DbHost" to "db_host", or "db-host" with separator "-".
        /// </summary>
        public static string GetAppendColumnName(string name, string separator = "_")
        {
            return CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(name, false).Replace("_", separator);
        }

        public static string FirstKeyCapitalize(string text)
        {
            return string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text.Substring(1);
        }

        public static string RemoveLastCommma(string text)
        {
            return string.IsNullOrEmpty(text) ? text : text.TrimEnd(',', '，');
        }

        /// <summary>
        /// The numbers written in text, in order ("-1 — 8 L" gives -1 and 8).
        /// </summary>
        public static List<double> GetNumbers(string data)
        {
            List<double> datas = new List<double>();
            string tempStr = "";
            double result;
            foreach (char d in data + " ")
            {
                if (d == '-' || d == '.' || (d <= '9' && d >= '0'))
                {
                    tempStr += d.ToString();
                }
                else if (!string.IsNullOrEmpty(tempStr))
                {
                    if (double.TryParse(tempStr, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                    {
                        datas.Add(result);
                    }
                    tempStr = "";
                }
            }
            return datas;
        }

        #endregion

        #region JSON 与曲线

        public static int[] JsonToIntList(string json)
        {
            return string.IsNullOrEmpty(json) ? new int[0] : JsonConvert.DeserializeObject<int[]>(json);
        }

        public static string ConvertToJSON(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Time in seconds of the last sample of a volume-time curve: the first 100 samples are
        /// 0.02 s apart, later ones 0.04 s (as the curve panels draw them).
        /// </summary>
        public static float GetCurveTime(int[] vtCurve)
        {
            if (vtCurve == null || vtCurve.Length == 0)
            {
                return 0;
            }
            int last = vtCurve.Length - 1;
            return last < 100 ? last * 0.02f : (last - 100) * 0.04f + 2f;
        }

        #endregion

        #region 日志、文件、加密

        public static void WriteLog(string msg)
        {
            Utils.Logger.Log("DetectionSystem", msg);
        }

        public static Stream FileToStream(string path)
        {
            return new MemoryStream(File2Bytes(path));
        }

        public static byte[] File2Bytes(string path)
        {
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// "" when path is a folder that exists (or can be made) and can be written to, else the reason.
        /// </summary>
        public static string JudgeFilePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "文件保存路径为空";
            }
            try
            {
                Directory.CreateDirectory(path);
                string testFile = Path.Combine(path, Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllText(testFile, "");
                File.Delete(testFile);
            }
            catch (Exception e)
            {
                return "文件保存路径不可写：" + e.Message;
            }
            return "";
        }

        /// <summary>
        /// Lower-case hex MD5 of the UTF-8 text.
        /// </summary>
        public static string MD5(string text)
        {
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// The machine's id: the MD5 of its name (no hardware query).
        /// </summary>
        public static string GetHDid()
        {
            return MD5(Environment.MachineName).ToUpper();
        }

        private static ICryptoTransform CreateAes(string key, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                return encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
            }
        }

        /// <summary>
        /// AES (ECB, PKCS7) with a 16, 24 or 32 byte key; the result is Base64.
        /// </summary>
        public static string AesEncrypt(string text, string key)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(CreateAes(key, true).TransformFinalBlock(data, 0, data.Length));
        }

        public static string AesDecrypt(string text, string key)
        {
            byte[] data = Convert.FromBase64String(text.Trim());
            if (data.Length == 0)
            {
                // A file written with empty content holds only a line break.
                return "";
            }
            return Encoding.UTF8.GetString(CreateAes(key, false).TransformFinalBlock(data, 0, data.Length));
        }

        #endregion
    }

    public static class ToolExtension
    {
        /// <summary>
        /// ts.ConvertToDateTime(): the same as ToolManager.ConvertToDateTime(ts).
        /// </summary>
        public static DateTime ConvertToDateTime(this string timeStamp)
        {
            return ToolManager.ConvertToDateTime(timeStamp);
        }
    }
}
