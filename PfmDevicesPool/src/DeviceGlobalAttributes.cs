/*
 * Resolves display text by key through a static GetString method, found by reflection on the Type
 * held in ObjType. It returns an empty string while ObjType holds no Type.
 */
using System;

using System.Reflection;

namespace PfmDevicesPool
{
	public class DeviceGlobalAttributes
	{
		public static Object ObjType = null;
        
		public static string GetString(string key)
		{
            if (ObjType is Type)
            {
                Type type = (Type)ObjType;
                MethodInfo method = type.GetMethod("GetString");

                Object result = method.Invoke(null, new Object[] { key });

                return result == null ? "" : result.ToString();
            }
			return "";
		}
	}
}
