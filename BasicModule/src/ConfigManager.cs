/*
 * Loads the system-integration XML file from the executable's config folder into one cached Config
 * and a list of dictionary items, and keeps both on the instance that Getstance hands out.
 * GetLocalConfigs checks that the file exists, creates the Config, calls ReadInterface and then
 * ReadDictionary, and then runs checks that depend on the interface kind. Whenever a check or the
 * parse fails, it clears the cache and sets an error message. ReadInterface picks a layout from
 * the name attribute and walks element children into Input and Output objects, using
 * GetAttributesClass, SetAttributesValue and GetTableStructures to match XML element and attribute
 * names to properties through ToolManager's name conversions. Both readers write straight into the
 * instance fields, so they rely on GetLocalConfigs having created _localConfig first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using Tool;
using System.Reflection;

namespace BasicModule
{
    /// <summary>
    /// Parses and caches one configuration per instance. No constructor is declared, so C# supplies
    /// a public parameterless one, and code can create separate instances with their own caches
    /// besides the one from Getstance.
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// Lower-case database kind names, exposed as public constants alongside the configuration.
        /// </summary>
        public const string SQLSERVER = "sqlserver";
        public const string ORACLE = "oracle";
        public const string MYSQL = "mysql";
        /// <summary>
        /// Backing field for the shared instance. It is only ever assigned once, so after the first
        /// Getstance call the same instance and its caches live for the rest of the process.
        /// </summary>
        private static ConfigManager _configManager;

        /// <summary>
        /// The cached configuration. Null means either nothing has been loaded yet or the last load
        /// was rejected; GetLocalConfigs treats both cases the same way and parses the file again.
        /// </summary>
        private Config _localConfig;
        /// <summary>
        /// Entries read from the dictionary element. It stays null until ReadDictionary finds at
        /// least one element child, and it is filled whether or not the configuration itself is
        /// later accepted.
        /// </summary>
        private List<DictionaryItem> _dictionaryItemList;

        /// <summary>
        /// Lazily creates the single shared instance. There is no locking, so two threads calling
        /// at once may each create their own instance.
        /// </summary>
        public static ConfigManager Getstance()
        {
            if (_configManager == null)
            {
                _configManager = new ConfigManager();
            }
            return _configManager;
        }

        /// <summary>
        /// Creates a throwaway T and reads the property whose name ToolManager derives from the XML
        /// element name. Callers rely on the lazily created default, for example
        /// Config.InputInterface, to get a fresh Input or Output; a name that maps to no property
        /// yields null.
        /// </summary>
        private object GetAttributesClass<T>(string name)
        {
            object objReturn = null;
            Type type = typeof(T);
            // A fresh T is built on every call, so the returned object belongs to that throwaway
            // instance and not to the cached Config. Each ReadInterface branch stores the filled
            // object back itself.
            object obj = Activator.CreateInstance(type);
            // ToolManager turns the XML element name into a property name; the lookup that follows
            // succeeds only when that result matches a public property name exactly.
            string attributesName = ToolManager.GetAttributesName(name, 0);
            // Type.GetProperty with only a name searches public properties and matches
            // case-sensitively, so a converted name that differs only in letter case finds nothing
            // and leaves pi null.
            PropertyInfo pi = type.GetProperty(attributesName);
            if (pi != null)
            {
                // Reading the property runs its getter, which for Config.InputInterface and
                // Config.OutputInterface creates the empty object that the caller then fills.
                objReturn = pi.GetValue(obj, null);
            }
            // Null when no property matched. Callers cast the result with as, so a property of the
            // wrong type also reaches them as null.
            return objReturn;
        }

        /// <summary>
        /// Writes content into the property of t whose mapped name equals the XML element name, and
        /// stops at the first match.
        /// </summary>
        private void SetAttributesValue<T>(T t, string name, object content)
        {
            // GetType returns the runtime type rather than T, so a call made as
            // SetAttributesValue<Put> with an Input still sees every Input property.
            Type type = t.GetType();
            // Each public property is tried in the order reflection returns them, and the first
            // property whose mapped name matches is the one written.
            PropertyInfo[] piList = type.GetProperties();
            foreach (PropertyInfo pi in piList)
            {
                string piName = pi.Name;
                if (!string.IsNullOrEmpty(piName))
                {
                    // ToolManager derives an XML-style name from the property name, using "-" as
                    // the joining character. The comparisons below against name are exact and
                    // case-sensitive.
                    string appendColumn = ToolManager.GetAppendColumnName(piName, "-");
                    // A property mapped to "data" is treated as the nested DataSource of a Put, so
                    // data-source children land on that child object instead of on t itself. This
                    // assumes t is a Put; other types reaching this branch would fail the cast.
                    if (appendColumn == "data")
                    {
                        Put putParent = t as Put;
                        // Reads the data property back off the same object. For a Put this runs
                        // the lazy Data getter, so objParent is a DataSource even when none was
                        // assigned before.
                        object objParent = putParent.GetType().GetProperty(piName).GetValue(putParent, null);
                        Type typeChild = objParent.GetType();
                        PropertyInfo[] piChildList = typeChild.GetProperties();
                        // Each DataSource property is compared with the element name through the
                        // same conversion as the outer loop.
                        foreach (PropertyInfo piChild in piChildList)
                        {
                            string childAppendColumn = ToolManager.GetAppendColumnName(piChild.Name, "-");
                            if (childAppendColumn == name)
                            {
                                // The nested value is assigned as given, with no type conversion,
                                // so these properties must accept the raw string.
                                piChild.SetValue(objParent, content, null);
                                // This break leaves only the inner loop. The outer loop keeps
                                // scanning, so a name that also matches a later top-level property
                                // is written there too. A top-level match that comes before the
                                // data property stops the scan before the DataSource is checked.
                                break;
                            }
                        }
                    }
                    else if (appendColumn == name)
                    {
                        // Top-level values pass through ToolManager.GetDataByType so that strings
                        // from the XML can fill typed properties such as bool.
                        object objRcontent = ToolManager.GetDataByType(pi.PropertyType.FullName, content);
                        // SetValue throws when the converted value does not fit the property type.
                        // That exception propagates out of ReadInterface, and GetLocalConfigs
                        // reports it as a malformed file.
                        pi.SetValue(t, objRcontent, null);
                        // Only the first matching property is written; any later property that
                        // maps to the same name is left untouched.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the cached configuration or builds it from disk. On success errorStr is empty.
        /// On a rejection or a parse failure the method returns null with an error message in
        /// errorStr, because every rejection path nulls the cache before the cache is returned.
        /// </summary>
        public Config GetLocalConfigs(out string errorStr)
        {
            // Cleared up front, so a successful call, including a cache hit, leaves an empty
            // string behind.
            errorStr = "";
            // The file always lives under the executable's config folder; its absence is the only
            // failure reported before anything is cached.
            string xmlPath = Path.Combine(Application.StartupPath, "config", "sys-integration-config.xml");
            // The existence check runs before the cache lookup. If the file is deleted after a
            // successful load, later calls fail with this message even though a configuration is
            // still cached, and that cache is left in place.
            if (!File.Exists(xmlPath))
            {
                errorStr = "配置文件不存在";
                return null;
            }
            // The first successful call builds and caches the configuration; later calls return
            // that same instance without rereading the file, so edits on disk are not seen until
            // the cache is cleared.
            if (_localConfig == null)
            {
                // The Config is assigned to the field before parsing because ReadInterface and
                // ReadDictionary write straight into _localConfig instead of returning values.
                _localConfig = new Config();
            }
            else
            {
                // A cache hit skips every check below. That is consistent because a rejected or
                // failed parse never stays cached, so any cached instance already passed them.
                return _localConfig;
            }
            try
            {
                XmlDocument xDoc = new XmlDocument();
                // Malformed XML makes Load throw an XmlException, which the catch below turns into
                // the generic format message.
                xDoc.Load(xmlPath);
                XmlElement xRoot = xDoc.DocumentElement;
                // GetElementsByTagName searches all descendants in document order, not only the
                // root's direct children, so an interface element nested deeper still counts.
                // ReadInterface uses only the first one found.
                XmlNodeList xInterface = xRoot.GetElementsByTagName("interface");
                // The same descendant search for dictionary elements; ReadDictionary reads only
                // the first.
                XmlNodeList xDictionary = xRoot.GetElementsByTagName("dictionary");
                // Interface parsing must run first: Config.Name sets InterfaceName, and every
                // branch check below depends on it.
                ReadInterface(xInterface);
                // Runs only when ReadInterface returned normally, so an interface error leaves the
                // dictionary list as the previous parse left it.
                ReadDictionary(xDictionary);
                // Api and webservice configs accept a single report type only; a comma-separated
                // list such as "a,b" splits into two entries and the whole configuration is
                // discarded.
                if (_localConfig.InterfaceName == InterfaceName.InterfaceNameApi ||
                    _localConfig.InterfaceName == InterfaceName.InterfaceNameWebservice
                    )
                {
                    // OutputInterface creates an empty Output when the file defined none, so this
                    // read does not fail on a missing output element, and a null ReportType skips
                    // the check.
                    string reportType = _localConfig.OutputInterface.ReportType;
                    if (reportType != null)
                    {
                        // Split keeps empty entries, so "x,y,z" gives three entries and is
                        // rejected, and a trailing comma as in "x," already gives two.
                        string[] reportTypes = reportType.Split(',');
                        if (reportTypes.Count() > 1)
                        {
                            errorStr = "本地配置文件格式不正确。";
                            // Clearing the cache means the next call reparses the file rather than
                            // returning a rejected configuration.
                            _localConfig = null;
                        }
                    }
                }
                else if (_localConfig.InterfaceName == InterfaceName.InterfaceNameTijian)
                {
                    // Exam configs need version 2.0 or later; a missing or unparseable version
                    // counts as 1.0 and is rejected here.
                    if (_localConfig.ConfigVersion.CompareTo(new System.Version("2.0")) < 0)
                    {
                        // Reached when ConfigVersion is below 2.0. Version compares field by field
                        // as numbers, so "1.10" is rejected as major 1, while "2.0.1" passes as
                        // greater than 2.0.
                        errorStr = "配置文件版本过低，请更新。";
                        // The dictionary entries read during this parse stay in the list even
                        // though the configuration is dropped. For example, a rejected file with
                        // three entries that is read twice leaves six items.
                        _localConfig = null;
                    }
                    else if (_localConfig.InputInterface.ApplyUiSetting == null)
                    {
                        // The exam layout sets ApplyUiSetting only when an apply-ui-setting
                        // element appears inside input-interface, so a file without that element
                        // is rejected here even at version 2.0 or later.
                        errorStr = "本地配置文件格式不正确。";
                        _localConfig = null;
                    }
                }
                // After any rejection above _localConfig is already null, so the return value
                // alone tells success from failure.
                return _localConfig;
            }
            catch (Exception)
            {
                // Every exception from loading or parsing ends here. That includes null references
                // from missing attributes, from failed positional lookups and from property
                // lookups that produced no Input or Output. The details are discarded and the
                // single format message is reported.
                errorStr = "本地配置文件格式不正确。";
                // Ensures that a half-filled Config from the failed parse is never served from the
                // cache.
                _localConfig = null;
                return null;
            }

        }

        /// <summary>
        /// Reads only the first interface element. The name attribute has to be set before the
        /// branch choice, since setting it decides InterfaceName. A missing name or version
        /// attribute throws, and the caller reports that as a malformed file.
        /// </summary>
        private void ReadInterface(XmlNodeList xnList)
        {
            // With no interface element nothing is read and Name is never set, so InterfaceName
            // keeps its default enum value, and GetLocalConfigs validates against that value.
            if (xnList != null && xnList.Count > 0)
            {
                XmlNode xnInterface = xnList[0];
                // The Name setter chooses InterfaceName immediately, so the branch tests below see
                // the value derived from this attribute.
                _localConfig.Name = xnInterface.Attributes["name"].Value;
                // Kept as the raw attribute text; ConfigVersion parses it only when the property
                // is read.
                _localConfig.Version = xnInterface.Attributes["version"].Value;
                // Exam layout: an input-interface element, plus any other element child treated as
                // an output interface and stored on Config by element name.
                if (_localConfig.InterfaceName == InterfaceName.InterfaceNameTijian)
                {
                    // ChildNodes also contains whitespace and comment nodes, and the NodeType test
                    // drops them.
                    foreach (XmlNode xn in xnInterface.ChildNodes)
                    {
                        if (xn.NodeType == XmlNodeType.Element)
                        {
                            // Element names are compared case-sensitively, so only the lower-case
                            // input-interface takes this path; every other element name goes to
                            // the output branch.
                            if (xn.Name == "input-interface")
                            {
                                // Resolved through the Config property named after the element, so
                                // the element name must map to InputInterface.
                                Input inputObj = GetAttributesClass<Config>(xn.Name) as Input;
                                foreach (XmlNode xnChild in xn.ChildNodes)
                                {
                                    if (xn.NodeType == XmlNodeType.Element)
                                    {
                                        // data-source children are routed through
                                        // SetAttributesValue, whose data branch places matching
                                        // names on the Input's DataSource.
                                        if (xnChild.Name == "data-source")
                                        {
                                            foreach (XmlNode xnChildChild in xnChild.ChildNodes)
                                            {
                                                // InnerText is the concatenated text of the child
                                                // and all its descendants, so a nested child
                                                // contributes everything below it as one string.
                                                SetAttributesValue<Input>(inputObj, xnChildChild.Name, xnChildChild.InnerText);
                                            }
                                        }
                                        else if (xnChild.Name == "apply-ui-setting")
                                        {
                                            // A new ApplyUiSetting replaces any earlier one, so a
                                            // second apply-ui-setting element discards what the
                                            // first one set.
                                            inputObj.ApplyUiSetting = new ApplyUiSetting();
                                            foreach (XmlNode xnChildChild in xnChild.ChildNodes)
                                            {
                                                if (xnChildChild.NodeType == XmlNodeType.Element)
                                                {
                                                    object content = null;
                                                    // query-result becomes a column list; every other
                                                    // setting child is passed on as its text.
                                                    if (xnChildChild.Name == "query-result")
                                                    {
                                                        List<TableStructure> queryResults = new List<TableStructure>();
                                                        foreach (XmlNode xnChildChildChild in xnChildChild.ChildNodes)
                                                        {
                                                            if (xnChildChildChild.NodeType == XmlNodeType.Element)
                                                            {
                                                                TableStructure applyQueryResult = new TableStructure();
                                                                // The element name and its text form the pair. For
                                                                // example, a child <patient-id>Patient
                                                                // ID</patient-id> gives SourceName "patient-id" and
                                                                // TargetName "Patient ID".
                                                                applyQueryResult.SourceName = xnChildChildChild.Name;
                                                                applyQueryResult.TargetName = xnChildChildChild.InnerText;
                                                                // Each attribute on a column element is copied onto
                                                                // the TableStructure property of the matching mapped
                                                                // name; unknown attributes are ignored. Values are
                                                                // assigned as strings.
                                                                if (xnChildChildChild.Attributes != null && xnChildChildChild.Attributes.Count > 0)
                                                                {
                                                                    for (int i = 0; i < xnChildChildChild.Attributes.Count; ++i)
                                                                    {
                                                                        XmlAttribute attribute = xnChildChildChild.Attributes[i];
                                                                        if (attribute != null)
                                                                        {
                                                                            // Attribute names go through the same ToolManager
                                                                            // conversion as element names before the property
                                                                            // lookup, and a name with no matching property is
                                                                            // skipped.
                                                                            string attributeName = ToolManager.GetAttributesName(attribute.Name, 0);
                                                                            PropertyInfo pi = applyQueryResult.GetType().GetProperty(attributeName);
                                                                            if (pi != null)
                                                                            {
                                                                                // SetValue with a string works only for a
                                                                                // string-typed property. A non-string TableStructure
                                                                                // property reached here would throw and fail the
                                                                                // whole load.
                                                                                pi.SetValue(applyQueryResult, attribute.Value, null);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                // Columns keep the document order of their elements.
                                                                queryResults.Add(applyQueryResult);
                                                            }
                                                        }
                                                        content = queryResults;
                                                    }
                                                    else
                                                    {
                                                        content = xnChildChild.InnerText;
                                                    }
                                                    // The list or the text goes through
                                                    // SetAttributesValue, so the element name decides
                                                    // which ApplyUiSetting property receives it; a name
                                                    // with no match is silently dropped.
                                                    SetAttributesValue<ApplyUiSetting>(inputObj.ApplyUiSetting, xnChildChild.Name, content);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other child of input-interface is set as a
                                            // top-level Input property by its element name.
                                            SetAttributesValue<Input>(inputObj, xnChild.Name, xnChild.InnerText);
                                        }
                                    }
                                }
                                // The input is stored on Config by reflection using the element
                                // name, unlike the other branches, which assign the property
                                // directly.
                                SetAttributesValue<Config>(_localConfig, xn.Name, inputObj);
                            }
                            else
                            {
                                // If the element name maps to no Output-typed Config property,
                                // outpuntObj is null. The first child handed to SetAttributesValue
                                // then throws, and GetLocalConfigs reports that as a malformed
                                // file.
                                Output outpuntObj = GetAttributesClass<Config>(xn.Name) as Output;
                                foreach (XmlNode xnChild in xn.ChildNodes)
                                {
                                    if (xn.NodeType == XmlNodeType.Element)
                                    {
                                        if (xnChild.Name == "data-source")
                                        {
                                            foreach (XmlNode xnChildChild in xnChild.ChildNodes)
                                            {
                                                // The same data-source routing as on the input side,
                                                // applied to the Output's DataSource.
                                                SetAttributesValue<Output>(outpuntObj, xnChildChild.Name, xnChildChild.InnerText);
                                            }
                                        }
                                        else if (xnChild.Name == "db-table")
                                        {
                                            // db-table children are written into the Output's
                                            // Table object, not onto the Output itself.
                                            foreach (XmlNode xnChildChild in xnChild.ChildNodes)
                                            {
                                                if (xnChildChild.NodeType == XmlNodeType.Element)
                                                {
                                                    object content = null;
                                                    // Any child whose name ends in table-structure
                                                    // becomes a column list; every other child is stored
                                                    // as plain text.
                                                    if (xnChildChild.Name.EndsWith("table-structure"))
                                                    {
                                                        List<TableStructure> tableStructure = new List<TableStructure>();
                                                        foreach (XmlNode xnChildChildChild in xnChildChild.ChildNodes)
                                                        {
                                                            if (xnChildChildChild.NodeType == XmlNodeType.Element)
                                                            {
                                                                TableStructure table = new TableStructure();
                                                                // The same name-and-text pair rule as query-result
                                                                // columns. Attributes are copied below in the same
                                                                // way.
                                                                table.SourceName = xnChildChildChild.Name;
                                                                table.TargetName = xnChildChildChild.InnerText;
                                                                if (xnChildChildChild.Attributes != null && xnChildChildChild.Attributes.Count > 0)
                                                                {
                                                                    for (int i = 0; i < xnChildChildChild.Attributes.Count; ++i)
                                                                    {
                                                                        XmlAttribute attribute = xnChildChildChild.Attributes[i];
                                                                        if (attribute != null)
                                                                        {
                                                                            string attributeName = ToolManager.GetAttributesName(attribute.Name, 0);
                                                                            PropertyInfo pi = table.GetType().GetProperty(attributeName);
                                                                            if (pi != null)
                                                                            {
                                                                                pi.SetValue(table, attribute.Value, null);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                // Columns keep document order within each
                                                                // table-structure element.
                                                                tableStructure.Add(table);
                                                            }
                                                        }
                                                        content = tableStructure;
                                                    }
                                                    else
                                                    {
                                                        content = xnChildChild.InnerText;
                                                    }
                                                    // This writes into Output.Table, so that property
                                                    // must already be non-null when the Output is
                                                    // created.
                                                    SetAttributesValue<DbTable>(outpuntObj.Table, xnChildChild.Name, content);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other child of the output element is set as a
                                            // top-level Output property by element name.
                                            SetAttributesValue<Output>(outpuntObj, xnChild.Name, xnChild.InnerText);
                                        }
                                    }
                                }
                                // Stored back on Config under the property that the element name
                                // maps to, so each output element whose name maps to its own
                                // property fills that property.
                                SetAttributesValue<Config>(_localConfig, xn.Name, outpuntObj);
                            }
                        }
                    }
                }
                else if (_localConfig.InterfaceName == InterfaceName.InterfaceNameObneza)
                {
                    // Hospital-link layout: every element child is read as an input interface, and
                    // the last one read replaces the earlier ones.
                    foreach (XmlNode xn in xnInterface.ChildNodes)
                    {
                        if (xn.NodeType == XmlNodeType.Element)//input-interface
                        {
                            // Every element child is cast to Input, so each child's name must map
                            // to an Input-typed Config property. Any other name yields null, and
                            // using it then throws.
                            Input inputObj = GetAttributesClass<Config>(xn.Name) as Input;
                            foreach (XmlNode xnChild in xn.ChildNodes)
                            {
                                if (xnChild.NodeType == XmlNodeType.Element)
                                {
                                    // GetTableStructures turns the parameter elements into a fresh
                                    // list, so a second interface-params element replaces the
                                    // first list.
                                    if (xnChild.Name == "interface-params")
                                    {
                                        inputObj.InterfaceParams = GetTableStructures(xnChild.ChildNodes);
                                    }
                                    else if (xnChild.Name == "interface-response")
                                    {
                                        inputObj.InterfaceResponse = new InterfaceResponse();
                                        // Positional access: the response element's first child
                                        // must be the format type, and its second child must hold
                                        // data-info, then patient-data, as first children.
                                        // Comments or whitespace nodes at those positions shift
                                        // the indices and break the lookup.
                                        inputObj.InterfaceResponse.FormatType = xnChild.ChildNodes[0].InnerText;
                                        inputObj.InterfaceResponse.FormatData = new FormatData();
                                        inputObj.InterfaceResponse.FormatData.DataInfo =new DataInfo();
                                        // A data-info element without a name attribute leaves
                                        // Attributes["name"] null and throws here. The same holds
                                        // for patient-data two steps later.
                                        inputObj.InterfaceResponse.FormatData.DataInfo.Name = xnChild.ChildNodes[1].ChildNodes[0].Attributes["name"].Value;
                                        inputObj.InterfaceResponse.FormatData.DataInfo.PatientData = new PatientData();
                                        inputObj.InterfaceResponse.FormatData.DataInfo.PatientData.Name = xnChild.ChildNodes[1].ChildNodes[0].ChildNodes[0].Attributes["name"].Value;
                                        // patient-data's own element children become the column
                                        // list, using the same pair rule as interface-params.
                                        inputObj.InterfaceResponse.FormatData.DataInfo.PatientData.PatientDatas = GetTableStructures(xnChild.ChildNodes[1].ChildNodes[0].ChildNodes[0].ChildNodes);
                                    }
                                    else
                                    {
                                        // The remaining children become top-level Input properties
                                        // by element name.
                                        SetAttributesValue<Input>(inputObj, xnChild.Name, xnChild.InnerText);
                                    }
                                }
                            }
                            // Assigned directly instead of through SetAttributesValue, so Config
                            // receives the object itself without any ToolManager conversion.
                            _localConfig.InputInterface = inputObj;

                        }
                    }
                }
                else if (_localConfig.InterfaceName == InterfaceName.InterfaceNameLis)
                {
                    foreach (XmlNode xn in xnInterface.ChildNodes)
                    {

                        if (xn.NodeType == XmlNodeType.Element)
                        {
                            if (xn.Name == "input-interface")
                            {
                                // The same element-name lookup as in the exam layout, so
                                // input-interface must resolve to an Input-typed Config property.
                                Input inputObj = GetAttributesClass<Config>(xn.Name) as Input;
                                foreach (XmlNode xnChild in xn.ChildNodes)
                                {
                                    if (xnChild.NodeType == XmlNodeType.Element)
                                    {
                                        if (xnChild.Name == "data-source")
                                        {
                                            foreach (XmlNode xnChildChild in xnChild.ChildNodes)
                                            {
                                                // Setting through Put lets data-source children
                                                // reach the nested DataSource.
                                                SetAttributesValue<Put>(inputObj, xnChildChild.Name, xnChildChild.InnerText);
                                            }
                                        }
                                        else if (xnChild.Name == "apply-ui-setting")
                                        {
                                            // Reset for each apply-ui-setting element, so only the
                                            // last one's values survive.
                                            inputObj.ApplyUiSetting = new ApplyUiSetting();
                                            foreach (XmlNode xnChildChild in xnChild.ChildNodes)
                                            {
                                                if (xnChildChild.NodeType == XmlNodeType.Element)
                                                {
                                                    object content = null;
                                                    // query-result becomes a column list and the other
                                                    // setting children stay text, as in the exam layout.
                                                    if (xnChildChild.Name == "query-result")
                                                    {
                                                        List<TableStructure> queryResults = new List<TableStructure>();
                                                        foreach (XmlNode xnChildChildChild in xnChildChild.ChildNodes)
                                                        {
                                                            if (xnChildChildChild.NodeType == XmlNodeType.Element)
                                                            {
                                                                TableStructure applyQueryResult = new TableStructure();
                                                                applyQueryResult.SourceName = xnChildChildChild.Name;
                                                                applyQueryResult.TargetName = xnChildChildChild.InnerText;
                                                                if (xnChildChildChild.Attributes != null && xnChildChildChild.Attributes.Count > 0)
                                                                {
                                                                    for (int i = 0; i < xnChildChildChild.Attributes.Count; ++i)
                                                                    {
                                                                        XmlAttribute attribute = xnChildChildChild.Attributes[i];
                                                                        if (attribute != null)
                                                                        {
                                                                            string attributeName = ToolManager.GetAttributesName(attribute.Name, 0);
                                                                            PropertyInfo pi = applyQueryResult.GetType().GetProperty(attributeName);
                                                                            if (pi != null)
                                                                            {
                                                                                pi.SetValue(applyQueryResult, attribute.Value, null);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                queryResults.Add(applyQueryResult);
                                                            }
                                                        }
                                                        content = queryResults;
                                                    }
                                                    else
                                                    {
                                                        content = xnChildChild.InnerText;
                                                    }
                                                    // The element name picks the ApplyUiSetting property
                                                    // that receives the list or the text.
                                                    SetAttributesValue<ApplyUiSetting>(inputObj.ApplyUiSetting, xnChildChild.Name, content);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Called with Put as the type argument, but the
                                            // runtime Input type means every Input property is
                                            // still matched.
                                            SetAttributesValue<Put>(inputObj, xnChild.Name, xnChild.InnerText);
                                        }
                                    }
                                }
                                // The filled Input replaces whatever InputInterface held,
                                // including the empty default.
                                _localConfig.InputInterface = inputObj;
                            }
                            else
                            {
                                // Any element other than input-interface is treated as an output,
                                // so its name must map to an Output-typed Config property.
                                Output outputObj = GetAttributesClass<Config>(xn.Name) as Output;
                                foreach (XmlNode xnChild in xn.ChildNodes)
                                {
                                    if (xnChild.NodeType == XmlNodeType.Element)
                                    {
                                        // Only a flat layout is read here. Each child becomes one
                                        // property by element name, and nested elements contribute
                                        // only their combined text.
                                        SetAttributesValue<Output>(outputObj, xnChild.Name, xnChild.InnerText);
                                    }
                                }
                                // With several non-input elements, Config keeps the last one
                                // assigned.
                                _localConfig.OutputInterface = outputObj;
                            }
                        }
                    }
                }
                else if (_localConfig.InterfaceName == InterfaceName.InterfaceNameApi)
                {
                    foreach (XmlNode xn in xnInterface.ChildNodes)
                    {
                        if (xn.NodeType == XmlNodeType.Element)
                        {
                            if (xn.Name == "input-interface")
                            {
                                // The same lookup as the other layouts. In the api layout the
                                // input side has apply-ui-setting and interface-params but no
                                // data-source handling of its own.
                                Input inputObj = GetAttributesClass<Config>(xn.Name) as Input;
                                foreach (XmlNode xnChild in xn.ChildNodes)
                                {
                                    if (xnChild.NodeType == XmlNodeType.Element)
                                    {
                                        if (xnChild.Name == "apply-ui-setting")
                                        {
                                            inputObj.ApplyUiSetting = new ApplyUiSetting();
                                            foreach (XmlNode xnChildChild in xnChild.ChildNodes)
                                            {
                                                if (xnChildChild.NodeType == XmlNodeType.Element)
                                                {
                                                    object content = null;
                                                    if (xnChildChild.Name == "query-result")
                                                    {
                                                        List<TableStructure> queryResults = new List<TableStructure>();
                                                        foreach (XmlNode xnChildChildChild in xnChildChild.ChildNodes)
                                                        {
                                                            if (xnChildChildChild.NodeType == XmlNodeType.Element)
                                                            {
                                                                TableStructure applyQueryResult = new TableStructure();
                                                                applyQueryResult.SourceName = xnChildChildChild.Name;
                                                                applyQueryResult.TargetName = xnChildChildChild.InnerText;
                                                                if (xnChildChildChild.Attributes != null && xnChildChildChild.Attributes.Count > 0)
                                                                {
                                                                    for (int i = 0; i < xnChildChildChild.Attributes.Count; ++i)
                                                                    {
                                                                        XmlAttribute attribute = xnChildChildChild.Attributes[i];
                                                                        if (attribute != null)
                                                                        {
                                                                            string attributeName = ToolManager.GetAttributesName(attribute.Name, 0);
                                                                            PropertyInfo pi = applyQueryResult.GetType().GetProperty(attributeName);
                                                                            if (pi != null)
                                                                            {
                                                                                pi.SetValue(applyQueryResult, attribute.Value, null);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                queryResults.Add(applyQueryResult);
                                                            }
                                                        }
                                                        content = queryResults;
                                                    }
                                                    else
                                                    {
                                                        content = xnChildChild.InnerText;
                                                    }
                                                    SetAttributesValue<ApplyUiSetting>(inputObj.ApplyUiSetting, xnChildChild.Name, content);
                                                }
                                            }
                                        }
                                        else if (xnChild.Name == "interface-params")
                                        {
                                            // A fresh list from GetTableStructures, so a repeated
                                            // interface-params element overwrites the earlier one.
                                            inputObj.InterfaceParams = GetTableStructures(xnChild.ChildNodes);
                                        }
                                        else
                                        {
                                            // Other children become top-level Input properties by
                                            // element name.
                                            SetAttributesValue<Input>(inputObj, xnChild.Name, xnChild.InnerText);
                                        }

                                    }
                                }
                                // Replaces the default InputInterface with the filled object.
                                _localConfig.InputInterface = inputObj;
                            }
                            else
                            {
                                // Non-input elements map to an Output-typed Config property, as in
                                // the Lis layout.
                                Output outputObj = GetAttributesClass<Config>(xn.Name) as Output;
                                foreach (XmlNode xnChild in xn.ChildNodes)
                                {
                                    if (xnChild.NodeType == XmlNodeType.Element)
                                    {
                                        // Each interface element adds one entry to the list, so
                                        // several output endpoints can be configured.
                                        if (xnChild.Name == "interface")
                                        {
                                            // Created only on the first interface element, so an
                                            // output with none leaves InterfaceList null for
                                            // readers to handle.
                                            if (outputObj.InterfaceList == null)
                                            {
                                                outputObj.InterfaceList = new List<Interface>();
                                            }
                                            // Each interface element gets its own object, so the
                                            // list holds the endpoints in document order.
                                            Interface interfaceObj = new Interface();
                                            foreach (XmlNode interfaceNode in xnChild.ChildNodes)
                                            {
                                                if (interfaceNode.NodeType == XmlNodeType.Element)
                                                {
                                                    if (interfaceNode.Name == "interface-params")
                                                    {
                                                        // interface-params and interface-body-params fill
                                                        // two separate column lists on the same Interface.
                                                        interfaceObj.InterfaceParams = GetTableStructures(interfaceNode.ChildNodes);
                                                    }
                                                    else if (interfaceNode.Name == "interface-body-params")
                                                    {
                                                        interfaceObj.InterfaceBodyParams = GetTableStructures(interfaceNode.ChildNodes);
                                                    }
                                                    else
                                                    {
                                                        // Other children of an interface element are set on
                                                        // the Interface by element name.
                                                        SetAttributesValue<Interface>(interfaceObj, interfaceNode.Name, interfaceNode.InnerText);
                                                    }
                                                }

                                            }
                                            outputObj.InterfaceList.Add(interfaceObj);
                                        }
                                        else
                                        {
                                            // Children of the output element other than interface
                                            // are set directly on the Output.
                                            SetAttributesValue<Output>(outputObj, xnChild.Name, xnChild.InnerText);
                                        }

                                    }
                                }
                                // The last non-input element read is the one Config keeps.
                                _localConfig.OutputInterface = outputObj;
                            }
                        }
                    }
                }
                else if (_localConfig.InterfaceName == InterfaceName.InterfaceNameGfy || _localConfig.InterfaceName == InterfaceName.FolderInterface || _localConfig.InterfaceName == InterfaceName.FolderOutputInterface)
                {
                    // The report-file outputs carry only an output-interface, as Gfy does.
                    foreach (XmlNode xn in xnInterface.ChildNodes)
                    {
                        // Only output-interface elements are read. input-interface and any other
                        // sibling are ignored in these layouts.
                        if (xn.NodeType == XmlNodeType.Element && xn.Name == "output-interface")
                        {
                            // Resolved through the Config property that the output-interface name
                            // maps to.
                            Output outputObj = GetAttributesClass<Config>(xn.Name) as Output;
                            foreach (XmlNode xnChild in xn.ChildNodes)
                            {
                                if (xn.NodeType == XmlNodeType.Element)
                                {

                                    // Each child becomes one Output property by element name;
                                    // these layouts have no data-source or db-table nesting.
                                    SetAttributesValue<Output>(outputObj, xnChild.Name, xnChild.InnerText);
                                }
                            }
                            // Stored through reflection by element name, like the exam layout's
                            // outputs.
                            SetAttributesValue<Config>(_localConfig, xn.Name, outputObj);
                        }
                    }
                }
                else if (_localConfig.InterfaceName == InterfaceName.InterfaceNameWebservice)
                {
                    foreach (XmlNode xn in xnInterface.ChildNodes)
                    {
                        if (xn.NodeType == XmlNodeType.Element)
                        {
                            if (xn.Name == "input-interface")
                            {
                                // Same input lookup as the api layout. This layout differs only in
                                // the empty InterfaceMethod defaults.
                                Input inputObj = GetAttributesClass<Config>(xn.Name) as Input;
                                // An empty default keeps InterfaceMethodEnum from failing on null
                                // when the XML omits the method.
                                inputObj.InterfaceMethod = "";
                                foreach (XmlNode xnChild in xn.ChildNodes)
                                {
                                    if (xnChild.NodeType == XmlNodeType.Element)
                                    {
                                        // The apply-ui-setting handling matches the other layouts,
                                        // and each element resets the settings object.
                                        if (xnChild.Name == "apply-ui-setting")
                                        {
                                            inputObj.ApplyUiSetting = new ApplyUiSetting();
                                            foreach (XmlNode xnChildChild in xnChild.ChildNodes)
                                            {
                                                if (xnChildChild.NodeType == XmlNodeType.Element)
                                                {
                                                    object content = null;
                                                    if (xnChildChild.Name == "query-result")
                                                    {
                                                        List<TableStructure> queryResults = new List<TableStructure>();
                                                        foreach (XmlNode xnChildChildChild in xnChildChild.ChildNodes)
                                                        {
                                                            if (xnChildChildChild.NodeType == XmlNodeType.Element)
                                                            {
                                                                TableStructure applyQueryResult = new TableStructure();
                                                                applyQueryResult.SourceName = xnChildChildChild.Name;
                                                                applyQueryResult.TargetName = xnChildChildChild.InnerText;
                                                                if (xnChildChildChild.Attributes != null && xnChildChildChild.Attributes.Count > 0)
                                                                {
                                                                    for (int i = 0; i < xnChildChildChild.Attributes.Count; ++i)
                                                                    {
                                                                        XmlAttribute attribute = xnChildChildChild.Attributes[i];
                                                                        if (attribute != null)
                                                                        {
                                                                            string attributeName = ToolManager.GetAttributesName(attribute.Name, 0);
                                                                            PropertyInfo pi = applyQueryResult.GetType().GetProperty(attributeName);
                                                                            if (pi != null)
                                                                            {
                                                                                pi.SetValue(applyQueryResult, attribute.Value, null);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                queryResults.Add(applyQueryResult);
                                                            }
                                                        }
                                                        content = queryResults;
                                                    }
                                                    else
                                                    {
                                                        content = xnChildChild.InnerText;
                                                    }
                                                    SetAttributesValue<ApplyUiSetting>(inputObj.ApplyUiSetting, xnChildChild.Name, content);
                                                }
                                            }
                                        }
                                        else if (xnChild.Name == "interface-params")
                                        {
                                            // A fresh parameter list; a repeated element replaces
                                            // the earlier one.
                                            inputObj.InterfaceParams = GetTableStructures(xnChild.ChildNodes);
                                        }
                                        else
                                        {
                                            // Other children become top-level Input properties, so
                                            // an InterfaceMethod element here overwrites the empty
                                            // default.
                                            SetAttributesValue<Input>(inputObj, xnChild.Name, xnChild.InnerText);
                                        }

                                    }
                                }
                                // Replaces the default InputInterface with the filled object.
                                _localConfig.InputInterface = inputObj;
                            }
                            else
                            {
                                // Every non-input element is read as an output through the Config
                                // property its name maps to.
                                Output outputObj = GetAttributesClass<Config>(xn.Name) as Output;
                                foreach (XmlNode xnChild in xn.ChildNodes)
                                {
                                    if (xnChild.NodeType == XmlNodeType.Element)
                                    {
                                        if (xnChild.Name == "interface")
                                        {
                                            // Created on the first interface element only, so an
                                            // output without one leaves InterfaceList null.
                                            if (outputObj.InterfaceList == null)
                                            {
                                                outputObj.InterfaceList = new List<Interface>();
                                            }
                                            Interface interfaceObj = new Interface();
                                            // Same empty default per interface entry, for the same
                                            // reason.
                                            interfaceObj.InterfaceMethod = "";
                                            foreach (XmlNode interfaceNode in xnChild.ChildNodes)
                                            {
                                                if (interfaceNode.NodeType == XmlNodeType.Element)
                                                {
                                                    if (interfaceNode.Name == "interface-params")
                                                    {
                                                        interfaceObj.InterfaceParams = GetTableStructures(interfaceNode.ChildNodes);
                                                    }
                                                    else if (interfaceNode.Name == "interface-body-params")
                                                    {
                                                        interfaceObj.InterfaceBodyParams = GetTableStructures(interfaceNode.ChildNodes);
                                                    }
                                                    else
                                                    {
                                                        // A method element inside the interface overwrites
                                                        // the empty default set above.
                                                        SetAttributesValue<Interface>(interfaceObj, interfaceNode.Name, interfaceNode.InnerText);
                                                    }
                                                }
                                            }
                                            // Endpoints are appended in document order.
                                            outputObj.InterfaceList.Add(interfaceObj);
                                        }
                                        else
                                        {
                                            SetAttributesValue<Output>(outputObj, xnChild.Name, xnChild.InnerText);
                                        }

                                    }
                                }
                                // The last non-input element read is the one Config keeps.
                                _localConfig.OutputInterface = outputObj;
                            }
                        }
                    }
                }
                else
                {
                    // Caught by GetLocalConfigs and reported as a malformed file.
                    throw new Exception("interface无接口类型");
                }
            }
        }

        /// <summary>
        /// Turns each element child into a source-name to target-name column pair, with its
        /// attributes mapped onto TableStructure properties. Returns an empty list when there are
        /// no element children.
        /// </summary>
        private List<TableStructure> GetTableStructures(XmlNodeList list)
        {
            // Built fresh on each call, so assigning the result always replaces a previous list
            // instead of adding to it.
            List<TableStructure> tableStructures = new List<TableStructure>();
            // Only element children are used; text and comment nodes are skipped.
            foreach (XmlNode xn in list)
            {
                if (xn.NodeType == XmlNodeType.Element)
                {
                    TableStructure table = new TableStructure();
                    // For example, <id>PatientId</id> gives SourceName "id" and TargetName
                    // "PatientId".
                    table.SourceName = xn.Name;
                    table.TargetName = xn.InnerText;
                    if (xn.Attributes != null && xn.Attributes.Count > 0)
                    {
                        for (int i = 0; i < xn.Attributes.Count; ++i)
                        {
                            XmlAttribute attribute = xn.Attributes[i];
                            if (attribute != null)
                            {
                                // The attribute name goes through the same ToolManager conversion
                                // used for elements, and unmatched attributes are skipped.
                                string attributeName = ToolManager.GetAttributesName(attribute.Name, 0);
                                PropertyInfo pi = table.GetType().GetProperty(attributeName);
                                if (pi != null)
                                {
                                    // Assigned as a string, so only string-typed TableStructure
                                    // properties can be filled this way without SetValue throwing.
                                    pi.SetValue(table, attribute.Value, null);
                                }
                            }
                        }
                    }
                    // Columns keep the order of their elements.
                    tableStructures.Add(table);
                }
            }
            return tableStructures;
        }

        /// <summary>
        /// Appends one DictionaryItem per element child of the first dictionary element. The list
        /// is never cleared, so a second parse appends duplicates.
        /// </summary>
        private void ReadDictionary(XmlNodeList xnList)
        {
            if (xnList != null && xnList.Count > 0)
            {
                // Only the first dictionary element found anywhere in the document is read.
                XmlNode xnDictionary = xnList[0];
                foreach (XmlNode xn in xnDictionary.ChildNodes)
                {
                    if (xn.NodeType == XmlNodeType.Element)
                    {
                        // One item per element child. Its attributes fill matching properties
                        // first, and the element text is applied afterwards.
                        DictionaryItem item = new DictionaryItem();
                        if (xn.Attributes != null && xn.Attributes.Count > 0)
                        {
                            foreach (XmlAttribute item1 in xn.Attributes)
                            {
                                if (item1 != null)
                                {
                                    // Attribute names are mapped to DictionaryItem property names
                                    // through ToolManager, and names with no property are ignored.
                                    string attributeName = ToolManager.GetAttributesName(item1.Name, 0);
                                    PropertyInfo p = item.GetType().GetProperty(attributeName);
                                    if (p != null)
                                    {
                                        // Assigned as raw strings, so the matched DictionaryItem
                                        // properties must be string-typed.
                                        p.SetValue(item, item1.Value, null);
                                    }
                                }
                            }
                        }
                        // Element text becomes Content after the attributes are applied, so an
                        // attribute that maps to Content is overwritten.
                        item.Content = xn.InnerText;
                        // Created on the first entry, so a dictionary element without element
                        // children leaves the list null.
                        if (_dictionaryItemList == null)
                        {
                            _dictionaryItemList = new List<DictionaryItem>();
                        }
                        // Appended to the instance-wide list, which later parses keep adding to.
                        _dictionaryItemList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the file has no dictionary entries.
        /// </summary>
        public List<DictionaryItem> GetDictionaryItemList()
        {
            // Returns the field itself, not a copy, so changes a caller makes to the list are
            // visible to every later caller. It stays null until GetLocalConfigs has parsed a file
            // containing dictionary entries.
            return _dictionaryItemList;
        }
    }
}
