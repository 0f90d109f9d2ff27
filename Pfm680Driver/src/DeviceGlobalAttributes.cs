/*
 * Resolves a string by key by invoking a static GetString method, found by reflection, on the Type
 * stored in ObjType. It returns "" when ObjType is not a Type or the call returns null.
 */
using System;

namespace Pfm680Driver
{
    public class DeviceGlobalAttributes
    {
        public static object ObjType;
        public static string GetString(string key)
        {
            if (ObjType is Type)
            {
                Type type = ObjType as Type;
                System.Reflection.MethodInfo mi = type.GetMethod("GetString");
                object conObj = mi.Invoke(null, new object[] { key });

                if (conObj == null) return "";

                return conObj.ToString();
            }
            
            return "";
        }
    }
}
