/*
 * Holds the configuration of one external interface as plain strings and parameter lists. Three
 * read-only properties turn the name, type and method strings into enum values by case-insensitive
 * match. Any unrecognised text maps to the None member.
 */
using System;
using System.Collections.Generic;

namespace BasicModule
{
	/// <summary>
	///API接口类
	/// </summary>
	public class Interface
	{		
        /// <summary>
        /// API路径
        /// </summary>
        public string InterfaceUrl { get; set; }

        /// <summary>
        /// API名称 枚举
        /// </summary>
        public InterfaceUrlName InterfaceUrlNameEnum
        {
            // Maps "result" to the Result flag and "cancel" to the Cancel flag, ignoring case; any
            // other text gives None. InterfaceName must be set first, because ToLower is called on
            // it directly.
            get
            {
                InterfaceUrlName result = InterfaceUrlName.InterfaceUrlNameNone;

                if (InterfaceName.ToLower() == "result")
                {
                    result |= InterfaceUrlName.InterfaceUrlNameResult;
                }
                else if (InterfaceName.ToLower() == "cancel")
                {
                    result |= InterfaceUrlName.InterfaceUrlNameCancel;
                }

                return result;
            }
        }

        /// <summary>
        /// API名称
        /// </summary>
        public string InterfaceName { get; set; }

        /// <summary>
        /// 接口类型
        /// </summary>
        public InterfaceType InterfaceTypeEnum
        {
            // Null or empty text gives None. Otherwise the match ignores case, so "WebService"
            // maps to Webservice and "API" maps to Api.
            get
            {
                InterfaceType result = BasicModule.InterfaceType.InterfaceTypeNone;

                if (string.IsNullOrEmpty(InterfaceType))
                {
                    return result;
                }

                switch (InterfaceType.ToLower())
                {
                    case "webservice":
                        result = BasicModule.InterfaceType.InterfaceTypeWebservice;
                        break;
                    case "api":
                        result = BasicModule.InterfaceType.InterfaceTypeApi;
                        break;
                }

                return result;
            }
        }
        /// <summary>
        /// This string property has the same name as the InterfaceType enum, so the getter above
        /// names the enum as BasicModule.InterfaceType.
        /// </summary>
        public string InterfaceType { get; set; }

        /// <summary>
        /// 请求方式
        /// </summary>
        public InterfaceMethod InterfaceMethodEnum
        {
            // Maps "get" and "post" case-insensitively, so "POST" maps to Post. InterfaceMethod
            // must be set before this is read.
            get
            {
                InterfaceMethod result = BasicModule.InterfaceMethod.InterfaceMethodNone;

                if (InterfaceMethod.ToLower() == "get")
                {
                    result = BasicModule.InterfaceMethod.InterfaceMethodGet;
                }
                else if (InterfaceMethod.ToLower() == "post")
                {
                    result = BasicModule.InterfaceMethod.InterfaceMethodPost;
                }

                return result;
            }
        }
        /// <summary>
        /// Shares its name with the InterfaceMethod enum, which is why the getter above qualifies
        /// it with BasicModule.
        /// </summary>
        public string InterfaceMethod { get; set; }

        /// <summary>
        /// 方法类型
        /// </summary>
        public string InterfaceFuncType { get; set; }

        /// <summary>
        /// 方法密钥
        /// </summary>
        public string InterfaceFuncPwd { get; set; }

        /// <summary>
        /// 方法名
        /// </summary>
        public string InterfaceFuncName { get; set; }

        /// <summary>
        /// 路径下参数内容
        /// </summary>
        public List<TableStructure> InterfaceParams { set; get; }

        /// <summary>
        /// 技师电子签名
        /// </summary>
        public string TechnicianSignature { get; set; }

        /// <summary>
        /// 医生电子签名
        /// </summary>
        public string DoctorSignature { get; set; }

        /// <summary>
        /// body参数内容
        /// </summary>
        public List<TableStructure> InterfaceBodyParams { set; get; }
    }
}
