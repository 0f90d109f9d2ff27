/*
 * Defines a configuration object model. Config holds a name, a version string and lazily created
 * input and output sections. Assigning Name maps the string, ignoring case, onto the read-only
 * InterfaceName value. Input and DataSource access come through Put, whose Data is created on
 * first read. Input turns its method and type strings into enums anew on every read, while
 * InterfaceResponse turns its comma-separated format list into flags only when FormatType is
 * assigned, so Name and FormatType must be set before their enum views mean anything.
 */
using System;
using System.Collections.Generic;

namespace BasicModule
{
    public class Config
    {
        private string _name;
        private Input _inputInterface;
        private Output _outputInterface;
        /// <summary>
        /// Written only by the Name setter, so it keeps the enum's default value until Name is
        /// assigned.
        /// </summary>
        private InterfaceName _interfaceName;
        public InterfaceName InterfaceName
        {
            get{
                return _interfaceName;
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            // The raw value is stored first and then lowercased for matching, so value must not be
            // null; for example "LIS" selects InterfaceNameLis and an unlisted name such as "hl7"
            // falls through to InterfaceNameNone.
            set
            {
                _name = value;
                if (value.ToLower() == "tijian")
                {
                    _interfaceName = InterfaceName.InterfaceNameTijian;
                }
                else if (value.ToLower() == "obneza")
                {
                    _interfaceName = InterfaceName.InterfaceNameObneza;
                }
                else if (value.ToLower() == "lis")
                {
                    _interfaceName = InterfaceName.InterfaceNameLis;
                }
                else if (value.ToLower() == "api")
                {
                    _interfaceName = InterfaceName.InterfaceNameApi;
                }
                else if (value.ToLower() == "gfy")
                {
                    _interfaceName = InterfaceName.InterfaceNameGfy;
                }
                else if (value.ToLower() == "webservice")
                {
                    _interfaceName = InterfaceName.InterfaceNameWebservice;
                }
                else if (value.ToLower() == "folderinterface" || value.ToLower() == "folderoutputinterface")
                {
                    // The report-file outputs the report form writes go by their own names.
                    _interfaceName = (InterfaceName)Enum.Parse(typeof(InterfaceName), value, true);
                }
                else
                {
                    _interfaceName = InterfaceName.InterfaceNameNone;
                }
            }
        }

        /// <summary>
        /// Parsed again on every read rather than cached. Null or empty Version gives 1.0, and
        /// "2.5" gives 2.5. A string that Version cannot parse, such as "2" with a single component
        /// or "abc", raises an exception that is caught, printed to the console and replaced by
        /// 1.0.
        /// </summary>
        public Version ConfigVersion
        {
            get{
                Version reVersion = new Version("1.0");
                if (!string.IsNullOrEmpty(Version))
                {
                    try{
                        reVersion = new Version(Version);
                    }
                    catch (Exception e)
                    {
                        reVersion = new Version("1.0");
                        Console.WriteLine(e.Message);
                    }
                }
                return reVersion;
            }
        }

        public string Version { get; set; }

        /// <summary>
        /// Creates an empty Input on first read, so callers can chain into it without a null check;
        /// assigning null just makes the next read create a fresh one.
        /// </summary>
        public Input InputInterface
        {
            get
            {
                if (_inputInterface == null)
                {
                    _inputInterface = new Input();
                }
                return _inputInterface;
            }
            set
            {
                _inputInterface = value;
            }
        }

        /// <summary>
        /// Same lazy creation as InputInterface, applied to the output section.
        /// </summary>
        public Output OutputInterface
        {
            get
            {
                if (_outputInterface == null)
                {
                    _outputInterface = new Output();
                }
                return _outputInterface;
            }
            set
            {
                _outputInterface = value;
            }
        }


    }

    /// <summary>
    /// Base for Input that supplies a Data property, which is created empty on first read and can
    /// be replaced by assignment.
    /// </summary>
    public class Put
    {
        private DataSource _data;
        public DataSource Data
        {
            get
            {
                if (_data == null)
                {
                    _data = new DataSource();
                }
                return _data;
            }
            set
            {
                _data = value;
            }
        }

    }

    public class Input: Put
    {

        /// <summary>
        /// 应用根路径名称
        /// </summary>
        public string ApplyViewName { get; set; }

        /// <summary>
        /// 接口方法
        /// </summary>
        public string InterfaceMethod { get; set; }
        /// <summary>
        /// Recomputed from InterfaceMethod on every read. "GET" and "Post" match regardless of
        /// case, and any other text yields InterfaceMethodNone; InterfaceMethod must be non-null
        /// because, unlike InterfaceTypeEnum, there is no empty check before ToLower.
        /// </summary>
        public InterfaceMethod InterfaceMethodEnum
        {
            get{
                InterfaceMethod me = BasicModule.InterfaceMethod.InterfaceMethodNone;
                if (InterfaceMethod.ToLower() == "get")
                {
                    me = BasicModule.InterfaceMethod.InterfaceMethodGet;
                }
                else if (InterfaceMethod.ToLower() == "post")
                {
                    me = BasicModule.InterfaceMethod.InterfaceMethodPost;
                }
                return me;
            }
        }

        /// <summary>
        /// 接口类型
        /// webservice,api
        /// </summary>
        public string InterfaceType { get; set; }

        /// <summary>
        /// 接口URL
        /// </summary>
        public string InterfaceUrl { get; set; }

        /// <summary>
        /// 接口参数
        /// </summary>
        public List<TableStructure> InterfaceParams { get; set; }

        /// <summary>
        /// 接口返回值
        /// </summary>
        public InterfaceResponse InterfaceResponse { get; set; }

        /// <summary>
        /// 界面维护相关
        /// </summary>
        public ApplyUiSetting ApplyUiSetting { get; set; }


        public string InterfaceFuncType { get; set; }

        public string InterfaceFuncPwd { get; set; }

        public string InterfaceFuncName { get; set; }
		
        public bool IgnoreInputHeightWeight { get; set; }

        /// <summary>
        /// Null or empty InterfaceType returns InterfaceTypeNone at once. Otherwise the value is
        /// lowercased, so "WebService" gives InterfaceTypeWebservice and "API" gives
        /// InterfaceTypeApi, and any other text stays None.
        /// </summary>
        public InterfaceType InterfaceTypeEnum
        {
            get{
                InterfaceType interfaceType = BasicModule.InterfaceType.InterfaceTypeNone;
                if (string.IsNullOrEmpty(InterfaceType))
                {
                    return interfaceType;
                }
                switch (InterfaceType.ToLower())
                {
                    case "webservice":
                        interfaceType = BasicModule.InterfaceType.InterfaceTypeWebservice;
                        break;
                    case "api":
                        interfaceType = BasicModule.InterfaceType.InterfaceTypeApi;
                        break;
                }
                return interfaceType;
            }
        }
    }


    /// <summary>
    /// Plain holder for query prompt, default condition and result columns used by the interface's
    /// UI settings.
    /// </summary>
    public class ApplyUiSetting
    {
        /// <summary>
        /// 输入查询提示
        /// </summary>
        public string QueryPrompt { get; set; }

        /// <summary>
        /// 默认查询条件
        /// </summary>
        public string QueryCondition { get; set; }

        /// <summary>
        /// 查询显示列
        /// </summary>
        public List<TableStructure> QueryResult { get; set; }

    }


    public class InterfaceResponse
    {
        /// <summary>
        /// Only the FormatType setter changes this field, by OR-ing flags into it, so it acts as an
        /// accumulated flag set.
        /// </summary>
        private FormatTypeEnum _formatTypeEnum;
        private string _formatType;
        public FormatTypeEnum FormatTypeEnum
        {
            get
            {
                return _formatTypeEnum;
            }
        }
        public string FormatType
        {
            get
            {
                return _formatType;
            }
            // Each comma-separated part is lowercased without trimming, so "json,XML" adds only
            // the Xml flag, while " xml" with a leading space adds nothing. A non-empty assignment
            // ORs onto whatever flags are already set rather than starting from None. An empty
            // string resets to FormatTypeNone, and then its single empty part matches nothing. The
            // value must not be null, because Split is still called after the empty check.
            set
            {
                _formatType = value;
                if (string.IsNullOrEmpty(value))
                {
                    _formatTypeEnum = FormatTypeEnum.FormatTypeNone;
                }
                string[] formatTypes = value.Split(',');
                foreach (var format in formatTypes)
                {
                    string formatType = format.ToLower();
                    switch (formatType)
                    {
                        case "xml":
                            _formatTypeEnum = _formatTypeEnum | FormatTypeEnum.FormatTypeXml;
                            break;
                    }
                }
            }
        }
        public FormatData FormatData { get; set; }
    }

    /// <summary>
    /// Together with DataInfo and PatientData, forms the nested path FormatData to DataInfo to
    /// PatientData to a list of TableStructure columns describing the response's patient fields.
    /// </summary>
    public class FormatData
    {
        public DataInfo DataInfo { get; set; }

    }

    public class DataInfo
    {
        public string Name { get; set; }

        public PatientData PatientData { get; set; }
    }

    public class PatientData
    {
        public string Name { get; set; }
        public List<TableStructure> PatientDatas { get; set; }

    }
}
