using System;
using System.Collections.Generic;

namespace BasicModule
{
    /// <summary>
    /// 全局属性：当前登录会话的状态，以及通过界面层登记的类型取多语言字符串
    /// </summary>
    public static class GlobalAttributes
    {
        /// <summary>
        /// Objects the UI layer registers for reflection calls: "predicated" (the predicted-value
        /// manager) and "ResourceCulture" (the Type whose static GetString gives the UI strings).
        /// </summary>
        public static Dictionary<string, object> MethodClassDict = new Dictionary<string, object>();

        /// <summary>
        /// The account's roles, "role1;role2;", "" for the local administrator.
        /// </summary>
        public static string RoleStr = "";
        public static string AccounrId;
        public static string Code;
        public static string OperatorName;
        public static string Institution;
        public static string Account;
        public static string Md5Pwd;
        /// <summary>
        /// Name of the local database file, Data/{DataCode}.sqlite.
        /// </summary>
        public static string DataCode;
        public static DataSyncConfigAdapter ConfigAdapter;
        public static string Version;
        public static bool NewAccount;
        public static int IsDataSync;
        public static int IsShowDataSyncSwitch;
        public static int FvcPredicateType;
        public static FvcReceiveTypeEnum FvcReceiveType;

        public enum FvcReceiveTypeEnum
        {
            FvcReceiveTypeNone = 0,
            FvcReceiveType680OffLineing,
            NoCorrectMode
        }

        /// <summary>
        /// The UI string for key from MethodClassDict["ResourceCulture"]; "" while none is registered.
        /// </summary>
        public static string GetString(string key)
        {
            object objType;
            if (MethodClassDict.TryGetValue("ResourceCulture", out objType) && objType is Type)
            {
                object conObj = ((Type)objType).GetMethod("GetString", new Type[] { typeof(string) }).Invoke(null, new object[] { key });
                return conObj == null ? "" : conObj.ToString();
            }
            return "";
        }
    }
}
