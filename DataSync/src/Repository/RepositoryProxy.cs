using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Messaging;

using DataSync.DataSource;
using DataSync.RealDataSource.QueryCondition;
using DataSync.Attribute;

namespace DataSync.Repository
{
    /// <summary>
    /// Turns calls on the repository interface T into data-source queries by parsing the called
    /// method's name. Each distinct method name without QueryAttribute is parsed once and its
    /// parsed form is kept in _dataSourceCallMsgList for later calls.
    /// </summary>
    class RepositoryProxy<T> : RealProxy
    {
        /// <summary>
        /// Keywords looked for with a case-sensitive StartsWith on whatever is left of the method
        /// name, so where one keyword begins another (Or and OrderBy, Not and NotNull) the order of
        /// the tests decides which one wins.
        /// </summary>
        private const string GET = "Get";
        private const string UPDATE = "Update";
        private const string DELETE = "Delete";
        private const string ADD = "Add";
        private const string COUNT = "Count";
        private const string LIST = "List";
        private const string BY = "By";
        private const string AND = "And";
        private const string OR = "Or";
        private const string ORDER_BY = "OrderBy";
        private const string LIMIT = "Limit";
        private const string NOT = "Not";
        private const string IS_NULL = "IsNull";
        private const string NOT_NULL = "NotNull";
        private const string TRUE = "True";
        private const string FALSE = "False";
        private const string STARTING_WITH = "StartingWith";
        private const string ENDING_WITH = "EndingWith";
        private const string CONTAINING = "Containing";
        private const string LIKE = "Like";
        private const string BETWEEN = "Between";
        private const string OFFSET = "Offset";
        private const string EQUALS_TO = "EqualsTo";
        private const string UNEQUALS_TO = "UnequalsTo";
        private const string LARGER_THAN = "LargerThan";
        private const string LESS_THAN = "LessThan";
        private const string LARGER_THAN_OR_EQUALS_TO = "LargerThanOrEqualsTo";
        private const string LESS_THAN_OR_EQUALS_TO = "LessThanOrEqualsTo";
        private const string ASC = "Asc";
        private const string DESC = "Desc";

        /// <summary>
        /// ORINGAL_SQL covers both GetByOriginalSql and CountByOriginalSql; Invoke tells them apart
        /// by the Count prefix of the method name. A name with no verb keeps the enum default, GET.
        /// </summary>
        private enum MethodType { GET, GET_LIST, UPDATE, DELETE, ADD, COUNT ,ORINGAL_SQL, TABLE_NAME }
        /// <summary>
        /// Names the keyword that opened one segment of a parsed method name.
        /// </summary>
        private enum Preposition { BY, AND, OR, NOT, ORDER_BY, LIMIT, }
        /// <summary>
        /// The operation parsed after a segment's property; DEFAULT means no operation keyword
        /// followed it. NOT is set both by "Not" and by "UnequalsTo".
        /// </summary>
        private enum QueryOperation
        {
            DEFAULT, BETWEEN, OFFSET, EQUALS_TO, LARGER_THAN, LESS_THAN,
            LARGE_THAN_OR_EQUALS_TO, LESS_THAN_OR_EQUALS_TO, AFTER, BEFORE,
            IS_NULL, NOT_NULL, LIKE, NOT_LIKE, STARTING_WITH, ENDING_WITH, CONTAINING,
            ORDER_BY, NOT, NOT_IN, TRUE, FALSE, ASC, DESC
        }

        /// <summary>
        /// Parsed form of one repository method. For name-parsed methods it is cached and reused
        /// for every later call with the same name, so its conditions hold ParamTemplates in place
        /// of argument values.
        /// </summary>
        private class DataSourceCallMsg
        {
            /// <summary>
            /// Cache key; matching uses the method name alone, not the parameter list.
            /// </summary>
            public string _methodName;
            public MethodType _type;
            /// <summary>
            /// Segments in the order they appear in the name; BuildDataSourceCall replays them in
            /// this same order.
            /// </summary>
            public List<PrepositionMsg> _prepositionMsgList = new List<PrepositionMsg>();
            /// <summary>
            /// Null when the name has no condition segments, for example "GetUsers", which
            /// BuildDataSourceCall turns into a query with no filter.
            /// </summary>
            public IQueryCondition _queryCondition;
            /// <summary>
            /// Set by an OrderBy segment or, for QueryAttribute methods, taken from the second
            /// argument.
            /// </summary>
            public IOrderCondition _orderCondition;
            /// <summary>
            /// Set by a Limit segment or, for QueryAttribute methods, taken from the third
            /// argument.
            /// </summary>
            public ILimitCondition _limitCondition;
            /// <summary>
            /// One template per argument index, created through GetParamTemplate and shared by
            /// every condition that uses that argument.
            /// </summary>
            public List<ParamTemplate> _paramTemplateList = new List<ParamTemplate>();

            /// <summary>
            /// Assigns the given call to each registered template's MethodCall. Invoke calls it
            /// before querying, and the GET branch calls it again with null afterwards.
            /// </summary>
            public void SetMethodCallMsg(IMethodCallMessage methodCall)
            {
                for (int ii = 0; ii < _paramTemplateList.Count; ii++)
                {
                    _paramTemplateList.ElementAt(ii).MethodCall = methodCall;
                }
            }
        }
        /// <summary>
        /// One segment of a parsed name. The parameter indexes are positions in the method's
        /// declared parameter list and stay -1 until buildParameters or the Limit handling sets
        /// them.
        /// </summary>
        private class PrepositionMsg
        {
            public Preposition _prepositon;
            public string _property;
            public QueryOperation _operation;
            public int _paramIndex1 = -1;
            public int _paramIndex2 = -1;
            /// <summary>
            /// How many arguments the segment uses: 0 for OrderBy, IsNull, NotNull, True and False;
            /// 2 for Between, and for Limit with Offset when no named offset parameter was found;
            /// otherwise 1.
            /// </summary>
            public int _parameterCnt = 1;
        }
        /// <summary>
        /// Sorts properties longest name first, so FindPropertyByMethodName prefers the longest
        /// match. With properties "Age" and "AgeGroup", the remainder "AgeGroupLargerThan" matches
        /// AgeGroup instead of Age, which would leave "GroupLargerThan". Names of equal length
        /// compare as 0, so their relative order is whatever Array.Sort gives.
        /// </summary>
        private class PropertyNameComparer : IComparer<PropertyInfo>
        {
            public int Compare(PropertyInfo x, PropertyInfo y)
            {
                if (x.Name.Length > y.Name.Length)
                {
                    return -1;
                }
                else if (x.Name.Length < y.Name.Length)
                {
                    return 1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Same longest-first ordering as PropertyNameComparer, but each parameter is measured by
        /// its ParamAttribute name when it has one and by its declared name otherwise, matching the
        /// name FindParametersByMethodName tests against.
        /// </summary>
        private class ParameterNameComparator : IComparer<ParameterInfo>
        {
            public int Compare(ParameterInfo x, ParameterInfo y)
            {
                ParamAttribute paramAttr = null;
                object[] attrObjs = x.GetCustomAttributes(typeof(ParamAttribute), false);
                if (attrObjs.Count() > 0)
                {
                    paramAttr = attrObjs[0] as ParamAttribute;
                }
                string xName = x.Name;
                if (paramAttr != null)
                {
                    xName = paramAttr.Name;
                }

                paramAttr = null;
                attrObjs = y.GetCustomAttributes(typeof(ParamAttribute), false);
                if (attrObjs.Count() > 0)
                {
                    paramAttr = attrObjs[0] as ParamAttribute;
                }
                string yName = y.Name;
                if (paramAttr != null)
                {
                    yName = paramAttr.Name;
                }

                // Only lengths are compared: a longer name sorts earlier and equal lengths tie.
                if (xName.Length > yName.Length)
                {
                    return -1;
                }
                else if (xName.Length < yName.Length)
                {
                    return 1;
                }
                return 0;
            }
        }


        /// <summary>
        /// Receives every query, count, add, delete and update made through the proxy.
        /// </summary>
        private IDataSource _dataSource;
        /// <summary>
        /// Entity type from RepositoryAttribute; its Name must follow the verb in parsed names, and
        /// its properties are the names a segment can match.
        /// </summary>
        private Type _dataType;

        /// <summary>
        /// Cache of parsed name-based methods, searched linearly by method name on every call.
        /// </summary>
        private List<DataSourceCallMsg> _dataSourceCallMsgList = new List<DataSourceCallMsg>();

        /// <summary>
        /// base(typeof(T)) creates the proxy for interface T; the data source is kept for all later
        /// calls.
        /// </summary>
        public RepositoryProxy(IDataSource dataSource)
            :
            base(typeof(T))
        {
            _dataSource = dataSource;
            // Only attributes declared directly on T are read (inherit is false), and the first
            // element is taken by index, so T must carry RepositoryAttribute.
            RepositoryAttribute dataTypeAttr = typeof(T).GetCustomAttributes(typeof(RepositoryAttribute), false)[0] as RepositoryAttribute;
            if (dataTypeAttr == null)
            {
                throw new Exception("Can not found RepositoryAttribute");
            }
            _dataType = dataTypeAttr.DataType;
        }

        /// <summary>
        /// Copies the rows into a new list of the given list type.
        /// </summary>
        private static object CopyToList(Type listType, List<object> records)
        {
            // The list type needs a public parameterless constructor; its "Add" method is found by
            // name and invoked once per row, keeping the row order.
            object list = Activator.CreateInstance(listType);
            MethodInfo addListItemMethodInfo = listType.GetMethod(ADD);
            foreach (var r in records)
            {
                addListItemMethodInfo.Invoke(list, new object[] { r });
            }
            return list;
        }

        /// <summary>
        /// Dispatches on the parsed MethodType. Every branch returns a ReturnMessage with the data
        /// source's result and no out arguments.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage methodCall = msg as IMethodCallMessage;
            DataSourceCallMsg dataSourceCallMsg = GetDataSourceCallMsg(methodCall);
            switch (dataSourceCallMsg._type)
            {
                case MethodType.ORINGAL_SQL:
                    {
                        // The first argument is the SQL text. Names starting with "Count" return
                        // the data source's count; all others return rows.
                        string oSql = methodCall.Args[0] as string;
                        if (methodCall.MethodName.StartsWith(COUNT))
                        {
                            long count = _dataSource.Count(oSql);
                            return new ReturnMessage(count, null, 0, methodCall.LogicalCallContext, methodCall);
                        }
                        else
                        {
                            // The list type comes from the entity type, not from the declared
                            // return type: for an entity User this is List<User>.
                            Type listType = typeof(List<>).MakeGenericType(new Type[] { _dataType });
                            object returnListObj = CopyToList(listType, _dataSource.QueryByOriginalSql<object>(oSql));
                            return new ReturnMessage(returnListObj, null, 0, methodCall.LogicalCallContext, methodCall);
                        }
                    }
                case MethodType.TABLE_NAME:
                    {
                        string tableName = _dataSource.TableName();
                        return new ReturnMessage(tableName, null, 0, methodCall.LogicalCallContext, methodCall);
                    }
                case MethodType.GET:
                    {
                        // The cached condition holds argument indexes, so it is bound to this call
                        // before querying and unbound afterwards.
                        dataSourceCallMsg.SetMethodCallMsg(methodCall);
                        object returnObj = _dataSource.Query(dataSourceCallMsg._queryCondition);
                        dataSourceCallMsg.SetMethodCallMsg(null);
                        return new ReturnMessage(returnObj, null, 0, methodCall.LogicalCallContext, methodCall);
                    }
                case MethodType.GET_LIST:
                    {
                        // Order and limit conditions are passed along with the query condition;
                        // any of them may be null when the name has no such segment.
                        dataSourceCallMsg.SetMethodCallMsg(methodCall);
                        List<object> returnList = _dataSource.QueryList(dataSourceCallMsg._queryCondition,
    dataSourceCallMsg._orderCondition, dataSourceCallMsg._limitCondition);
                        // A List<object> declaration takes the rows as they are; a List<_dataType>
                        // declaration gets them copied into a list of that type.
                        Type listType = (methodCall.MethodBase as MethodInfo).ReturnType;
                        object returnListObj = listType.IsInstanceOfType(returnList) ? returnList : CopyToList(listType, returnList);
                        return new ReturnMessage(returnListObj, null, 0, methodCall.LogicalCallContext, methodCall);
                    }
                case MethodType.ADD:
                    {
                        // TransMethodType has already required exactly one parameter of the entity
                        // type, so argument 0 is the entity; the int result comes from the data
                        // source.
                        int result = _dataSource.Add(methodCall.GetArg(0));
                        return new ReturnMessage(result, null, 0, methodCall.LogicalCallContext, methodCall);
                    }
                case MethodType.DELETE:
                    {
                        // Same one-entity rule as Add; argument 0 is handed over as is.
                        int result = _dataSource.Delete(methodCall.GetArg(0));
                        return new ReturnMessage(result, null, 0, methodCall.LogicalCallContext, methodCall);
                    }
                case MethodType.UPDATE:
                    {
                        // Same one-entity rule as Add; argument 0 is handed over as is.
                        int result = _dataSource.Update(methodCall.GetArg(0));
                        return new ReturnMessage(result, null, 0, methodCall.LogicalCallContext, methodCall);
                    }
                case MethodType.COUNT:
                    {
                        // Only the query condition is used; order and limit segments parsed from a
                        // Count name have no effect on the count.
                        dataSourceCallMsg.SetMethodCallMsg(methodCall);
                        long cnt = _dataSource.Count(dataSourceCallMsg._queryCondition);
                        return new ReturnMessage(cnt, null, 0, methodCall.LogicalCallContext, methodCall);
                    }
                default:
                    {
                        throw new SystemException("unsupport method: " + methodCall.MethodName);
                    }
            }
        }

        /// <summary>
        /// Returns the cached message for this method name when there is one; otherwise it parses
        /// the call, builds the condition for read methods, and caches the result unless the method
        /// has QueryAttribute.
        /// </summary>
        private DataSourceCallMsg GetDataSourceCallMsg(IMethodCallMessage methodCall)
        {
            string methodName = methodCall.MethodName;
            for (int ii = 0; ii < _dataSourceCallMsgList.Count; ii++)
            {
                if (_dataSourceCallMsgList.ElementAt(ii)._methodName.Equals(methodName))
                {
                    return _dataSourceCallMsgList.ElementAt(ii);
                }
            }

            //get method
            IEnumerable<QueryAttribute> queryAttrs = methodCall.MethodBase.GetCustomAttributes(typeof(QueryAttribute), false) as IEnumerable<QueryAttribute>;

            DataSourceCallMsg dataSourceCallMsg;
            bool userDefindMethod = false;
            // TransMethodType still runs for QueryAttribute methods, so their names are still
            // checked for verb, entity name and, for Add, Delete and Update, the parameter rules.
            if (queryAttrs.Count() > 0)
            {
                string remainName = null;
                // Such a message is not cached, so each call reads the condition objects of its
                // own arguments.
                dataSourceCallMsg = TransMethodType(methodCall, out remainName);
                // Conditions come from arguments by position: argument 0 is the query, 1 the order
                // and 2 the limit. The "as" casts leave a field null when an argument has another
                // type.
                if (methodCall.InArgCount >= 1)
                {
                    dataSourceCallMsg._queryCondition = methodCall.InArgs[0] as IQueryCondition;
                }
                if (methodCall.InArgCount >= 2)
                {
                    dataSourceCallMsg._orderCondition = methodCall.InArgs[1] as IOrderCondition;
                }
                if (methodCall.InArgCount >= 3)
                {
                    dataSourceCallMsg._limitCondition = methodCall.InArgs[2] as ILimitCondition;
                }

                userDefindMethod = true;
            }
            else
            {
                // No QueryAttribute: the whole name is parsed into segments with argument
                // positions.
                dataSourceCallMsg = TransMethodName(methodCall);
            }

            dataSourceCallMsg._methodName = methodName;

            if (userDefindMethod == false)
            {
                // Only read types get a condition. The original-SQL and table-name types leave an
                // empty remainder, and Add, Delete and Update must have one, so those types have
                // no segments.
                if (dataSourceCallMsg._type == MethodType.GET ||
                    dataSourceCallMsg._type == MethodType.GET_LIST ||
                    dataSourceCallMsg._type == MethodType.COUNT)
                {
                    // Built once per method name; BuildDataSourceCall also sets _orderCondition
                    // and _limitCondition as a side effect.
                    dataSourceCallMsg._queryCondition = BuildDataSourceCall(dataSourceCallMsg);
                }
            }

            if (!userDefindMethod)
            {
                // Added only after parsing succeeds, so a name that throws during parsing is
                // parsed again, and throws again, on every call.
                _dataSourceCallMsgList.Add(dataSourceCallMsg);
            }

            return dataSourceCallMsg;
        }

        /// <summary>
        /// With no segments it returns null, meaning no filter. Otherwise each segment is fed to
        /// one builder in name order; OrderBy and Limit segments do not touch the builder and
        /// instead set fields on dataSourceCall.
        /// </summary>
        private IQueryCondition BuildDataSourceCall(DataSourceCallMsg dataSourceCall)
        {
            if (dataSourceCall._prepositionMsgList.Count == 0)
            {
                return null;
            }
            QueryConditionBuilder builder = new QueryConditionBuilder();
            foreach (PrepositionMsg prepositionMsg in dataSourceCall._prepositionMsgList)
            {
                BuildPrepositionMsg(prepositionMsg, builder, dataSourceCall);
            }
            return builder.Build();
        }

        /// <summary>
        /// By starts a comparison directly; And, Or and Not first add their combinator to the
        /// builder. A segment with a null property adds only the combinator.
        /// </summary>
        private void BuildPrepositionMsg(PrepositionMsg prepositionMsg, DataSync.RealDataSource.QueryCondition.QueryConditionBuilder conditionBuilder, DataSourceCallMsg callMsg)
        {
            switch (prepositionMsg._prepositon)
            {
                case Preposition.BY:
                    {
                        // The property is null when no entity property followed the keyword. For
                        // example, "ByNotName" parses as a By segment with no property, then a Not
                        // segment on Name, giving Not() followed by Equals(Name, argument).
                        if (prepositionMsg._property != null)
                        {
                            BuilderQueryOperation(prepositionMsg, conditionBuilder, callMsg);
                        }
                        break;
                    }
                case Preposition.AND:
                    {
                        conditionBuilder.And();
                        if (prepositionMsg._property != null)
                        {
                            BuilderQueryOperation(prepositionMsg, conditionBuilder, callMsg);
                        }
                        break;
                    }
                case Preposition.OR:
                    {
                        conditionBuilder.Or();
                        if (prepositionMsg._property != null)
                        {
                            BuilderQueryOperation(prepositionMsg, conditionBuilder, callMsg);
                        }
                        break;
                    }
                case Preposition.NOT:
                    {
                        conditionBuilder.Not();
                        if (prepositionMsg._property != null)
                        {
                            BuilderQueryOperation(prepositionMsg, conditionBuilder, callMsg);
                        }
                        break;
                    }
                case Preposition.ORDER_BY:
                    {
                        // Desc after the property sorts descending; Asc or no keyword sorts
                        // ascending. Only one order condition is kept, so a later OrderBy segment
                        // replaces an earlier one.
                        bool desc = prepositionMsg._operation == QueryOperation.DESC;
                        callMsg._orderCondition = new RealDataSource.QueryCondition.OrderBy(prepositionMsg._property, desc);
                        break;
                    }
                case Preposition.LIMIT:
                    {
                        // Without an Offset keyword the offset is 0, so "GetUsersLimit(int n)"
                        // yields Limit(0, argument 0).
                        object offset = 0;
                        // These ParamTemplates are registered in _paramTemplateList, so
                        // SetMethodCallMsg binds them to each call.
                        object limit = GetParamTemplate(prepositionMsg._paramIndex1, callMsg);
                        if (prepositionMsg._operation == QueryOperation.OFFSET)
                        {
                            offset = GetParamTemplate(prepositionMsg._paramIndex2, callMsg);
                        }
                        callMsg._limitCondition = new RealDataSource.QueryCondition.Limit(offset, limit);
                        break;
                    }
            }
        }

        /// <summary>
        /// Maps the parsed operation to one builder call on the segment's property. Argument-based
        /// values are shared ParamTemplates; True, False, IsNull and NotNull use constant values.
        /// Operations with no case here, such as Asc after a By property, add no comparison.
        /// </summary>
        private void BuilderQueryOperation(PrepositionMsg prepositionMsg, DataSync.RealDataSource.QueryCondition.QueryConditionBuilder conditionBuilder, DataSourceCallMsg callMsg)
        {
            switch (prepositionMsg._operation)
            {
                case QueryOperation.DEFAULT:
                    {
                        // No operation keyword means equality with the bound argument.
                        conditionBuilder.Equals(prepositionMsg._property, GetParamTemplate(prepositionMsg._paramIndex1, callMsg));
                        break;
                    }
                case QueryOperation.NOT:
                    {
                        // Reached from both "Not" and "UnequalsTo" after the property.
                        conditionBuilder.Unequals(prepositionMsg._property, GetParamTemplate(prepositionMsg._paramIndex1, callMsg));
                        break;
                    }
                case QueryOperation.TRUE:
                    {
                        conditionBuilder.Equals(prepositionMsg._property, true);
                        break;
                    }
                case QueryOperation.FALSE:
                    {
                        conditionBuilder.Equals(prepositionMsg._property, false);
                        break;
                    }
                case QueryOperation.EQUALS_TO:
                    {
                        conditionBuilder.Equals(prepositionMsg._property, GetParamTemplate(prepositionMsg._paramIndex1, callMsg));
                        break;
                    }
                case QueryOperation.LARGER_THAN:
                    {
                        conditionBuilder.LargerThan(prepositionMsg._property, GetParamTemplate(prepositionMsg._paramIndex1, callMsg));
                        break;
                    }
                case QueryOperation.LARGE_THAN_OR_EQUALS_TO:
                    {
                        conditionBuilder.LargerThanOrEquals(prepositionMsg._property, GetParamTemplate(prepositionMsg._paramIndex1, callMsg));
                        break;
                    }
                case QueryOperation.LESS_THAN:
                    {
                        conditionBuilder.LessThan(prepositionMsg._property, GetParamTemplate(prepositionMsg._paramIndex1, callMsg));
                        break;
                    }
                case QueryOperation.LESS_THAN_OR_EQUALS_TO:
                    {
                        conditionBuilder.LessThanOrEquals(prepositionMsg._property, GetParamTemplate(prepositionMsg._paramIndex1, callMsg));
                        break;
                    }
                case QueryOperation.BEFORE:
                    {
                        conditionBuilder.LessThan(prepositionMsg._property, new ParamTemplate(prepositionMsg._paramIndex1));
                        break;
                    }
                case QueryOperation.AFTER:
                    {
                        conditionBuilder.LargerThan(prepositionMsg._property, new ParamTemplate(prepositionMsg._paramIndex1));
                        break;
                    }
                case QueryOperation.BETWEEN:
                    {
                        // Both bounds are templates; the indexes come from buildParameters, either
                        // the next two positions or two named parameters joined by "And".
                        conditionBuilder.Between(prepositionMsg._property,
                            GetParamTemplate(prepositionMsg._paramIndex1, callMsg),
                            GetParamTemplate(prepositionMsg._paramIndex2, callMsg)
                            );
                        break;
                    }
                case QueryOperation.LIKE:
                    {
                        conditionBuilder.Like(prepositionMsg._property, GetParamTemplate(prepositionMsg._paramIndex1, callMsg));
                        break;
                    }
                case QueryOperation.STARTING_WITH:
                    {
                        conditionBuilder.StartingWith(prepositionMsg._property, GetParamTemplate(prepositionMsg._paramIndex1, callMsg));
                        break;
                    }
                case QueryOperation.ENDING_WITH:
                    {
                        conditionBuilder.EndingWith(prepositionMsg._property, GetParamTemplate(prepositionMsg._paramIndex1, callMsg));
                        break;
                    }
                case QueryOperation.CONTAINING:
                    {
                        conditionBuilder.Containing(prepositionMsg._property, GetParamTemplate(prepositionMsg._paramIndex1, callMsg));
                        break;
                    }
                case QueryOperation.IS_NULL:
                    {
                        // IsNull is expressed as equality with null and NotNull as inequality with
                        // null; neither uses an argument.
                        conditionBuilder.Equals(prepositionMsg._property, null);
                        break;
                    }
                case QueryOperation.NOT_NULL:
                    {
                        conditionBuilder.Unequals(prepositionMsg._property, null);
                        break;
                    }
            }
        }

        /// <summary>
        /// Parses the name after the verb and entity name into segments. paramIndex is the next
        /// argument position not yet taken. Example: "GetUsersByNameAndAgeLargerThan(string name,
        /// int age)" becomes GET_LIST with remainder "ByNameAndAgeLargerThan". By Name takes
        /// argument 0 and And Age LargerThan takes argument 1, because the lowercase parameter
        /// names never prefix the capitalized remainder.
        /// </summary>
        private DataSourceCallMsg TransMethodName(IMethodCallMessage methodCall)
        {
            //先解析方法类型（方法类型决定了如何组织sql）
            string methodName = null;
            DataSourceCallMsg callMsg = TransMethodType(methodCall, out methodName);
            string remainName = methodName;
            int paramIndex = 0;
            // Each TransPreposition call removes at least its keyword or throws, so the remainder
            // shrinks on every pass and the loop ends when it is empty.
            while (remainName.Length > 0)
            {
                int nextParamIdx;
                string newRemainName;
                PrepositionMsg prepositionMsg = TransPreposition(methodCall, remainName, out newRemainName, paramIndex, out nextParamIdx);
                remainName = newRemainName;
                paramIndex = nextParamIdx;

                // The check runs after each preposition, so a name needing more positional
                // arguments than the method takes fails while parsing. For example,
                // "GetFooByAAndB" with one argument throws after reading "AndB".
                if (paramIndex > methodCall.InArgCount)
                {
                    throw new Exception("method arguments count is less: " + methodCall.InArgCount + " is less than parameters count");
                }

                callMsg._prepositionMsgList.Add(prepositionMsg);
            }
            return callMsg;
        }

        /// <summary>
        /// Strips the verb and, for Get, Add, Delete and Update, the entity type name, and returns
        /// the remainder through remainMethodName. The special names are tested first because
        /// "GetByOriginalSql" and "GetTableName" also start with "Get".
        /// </summary>
        private DataSourceCallMsg TransMethodType(IMethodCallMessage methodCall, out string remainMethodName)
        {
            DataSourceCallMsg callMsg = new DataSourceCallMsg();
            string methodName = methodCall.MethodName;
            if (methodName.StartsWith("GetByOriginalSql"))
            {
                callMsg._type = MethodType.ORINGAL_SQL;
                methodName = "";
            }
            else if (methodName.StartsWith("CountByOriginalSql"))
            {
                callMsg._type = MethodType.ORINGAL_SQL;
                methodName = "";
            }
            else if (methodName.StartsWith("GetTableName"))
            {
                callMsg._type = MethodType.TABLE_NAME;
                methodName = "";
            }
            else if (methodName.StartsWith(GET))
            {
                callMsg._type = MethodType.GET;
                methodName = methodName.Substring(GET.Length);
            }
            else if (methodName.StartsWith(UPDATE))
            {
                callMsg._type = MethodType.UPDATE;
                methodName = methodName.Substring(UPDATE.Length);
            }
            else if (methodName.StartsWith(DELETE))
            {
                callMsg._type = MethodType.DELETE;
                methodName = methodName.Substring(DELETE.Length);
            }
            else if (methodName.StartsWith(ADD))
            {
                callMsg._type = MethodType.ADD;
                methodName = methodName.Substring(ADD.Length);
            }
            else if (methodName.StartsWith(COUNT))
            {
                callMsg._type = MethodType.COUNT;
                methodName = methodName.Substring(COUNT.Length);
            }

            // Count is not in this list, so Count names go straight to prepositions, as in
            // "CountByAge", while Get needs the entity name: for entity User, "GetUserByName"
            // leaves "ByName" and "GetUsersByName" leaves "sByName".
            string dataTypeName = _dataType.Name;
            if (callMsg._type == MethodType.GET
                || callMsg._type == MethodType.GET_LIST
                || callMsg._type == MethodType.ADD
                || callMsg._type == MethodType.DELETE
                || callMsg._type == MethodType.UPDATE)
            {
                if (!methodName.StartsWith(dataTypeName))
                {
                    throw new SystemException("method name is not invalid: " + methodCall.MethodName + ", near: " + methodName);
                }
                methodName = methodName.Substring(dataTypeName.Length);
            }
            switch (callMsg._type)
            {
                case MethodType.UPDATE:
                case MethodType.DELETE:
                case MethodType.ADD:
                    {
                        // Add, Delete and Update must be exactly verb plus entity name, as in
                        // "AddUser(User user)"; anything after the entity name is rejected.
                        if (methodName.Length > 0)
                        {
                            throw new SystemException("method name is not invalid: " + methodCall.MethodName + ", near: " + methodName);
                        }

                        ParameterInfo[] parameterInfos = methodCall.MethodBase.GetParameters();
                        if (parameterInfos.Count() != 1)
                        {
                            throw new SystemException("method parameters count must be 1 only");
                        }
                        if (parameterInfos[0].ParameterType != _dataType)
                        {
                            throw new SystemException("method parameter type must be " + _dataType.Name);
                        }
                        remainMethodName = methodName;
                        return callMsg;
                    }
                default:
                    {
                        bool isList = false;
                        // A lowercase "s" or "List" after the entity name marks a list read;
                        // "GetUserListByAge" and "GetUsersByAge" both leave "ByAge". The test is
                        // case-sensitive, so it never takes the "B" of "By".
                        if (methodName.StartsWith("s"))
                        {
                            isList = true;
                            methodName = methodName.Substring(1);
                        }
                        else if (methodName.StartsWith(LIST))
                        {
                            isList = true;
                            methodName = methodName.Substring(LIST.Length);
                        }
                        // Only Get becomes GET_LIST; a Count name with "s" keeps COUNT and simply
                        // loses the "s".
                        if (callMsg._type == MethodType.GET)
                        {
                            if (isList)
                            {
                                callMsg._type = MethodType.GET_LIST;
                            }
                        }
                        remainMethodName = methodName;
                        return callMsg;
                    }
            }
        }

        /// <summary>
        /// Reads one segment from the front of methodName: a preposition keyword, then an entity
        /// property (or, for Limit, an optional named parameter), then an operation keyword, then
        /// its arguments through buildParameters. OrderBy is tested before Or because "OrderBy"
        /// starts with "Or".
        /// </summary>
        private PrepositionMsg TransPreposition(IMethodCallMessage methodCall, string methodName, out string remainMethodName, int paramIndex, out int nextParamIndex)
        {
            PrepositionMsg prepositionMsg = new PrepositionMsg();
            if (methodName.StartsWith(BY))
            {
                prepositionMsg._prepositon = Preposition.BY;
                methodName = methodName.Substring(BY.Length);
            }
            else if (methodName.StartsWith(NOT))
            {
                prepositionMsg._prepositon = Preposition.NOT;
                methodName = methodName.Substring(NOT.Length);
            }
            else if (methodName.StartsWith(AND))
            {
                prepositionMsg._prepositon = Preposition.AND;
                methodName = methodName.Substring(AND.Length);
            }
            else if (methodName.StartsWith(ORDER_BY))
            {
                prepositionMsg._prepositon = Preposition.ORDER_BY;
                methodName = methodName.Substring(ORDER_BY.Length);
                // OrderBy uses no argument; its property and Asc or Desc come from the name alone.
                prepositionMsg._parameterCnt = 0;
            }
            else if (methodName.StartsWith(OR))
            {
                prepositionMsg._prepositon = Preposition.OR;
                methodName = methodName.Substring(OR.Length);
            }
            else if (methodName.StartsWith(LIMIT))
            {
                prepositionMsg._prepositon = Preposition.LIMIT;
                methodName = methodName.Substring(LIMIT.Length);
            }
            else
            {
                // Thrown when the remainder starts with no preposition, for example a leftover
                // that is not a property name or a keyword.
                throw new Exception("Can not found correct preposition in method name: " + methodCall.MethodName + ", near: " + methodName);
            }

            if (prepositionMsg._prepositon != Preposition.LIMIT)
            {
                //get property
                PropertyInfo propertyInfo = FindPropertyByMethodName(methodName);
                if (propertyInfo == null)
                {
                    remainMethodName = methodName;
                    nextParamIndex = paramIndex;
                    return prepositionMsg;
                }
                prepositionMsg._property = propertyInfo.Name;
                methodName = methodName.Substring(prepositionMsg._property.Length);

            }
            else
            {
                int offsetParamIdex;
                string paramName;
                // A parameter whose effective name comes right after "Limit" is stored in
                // _paramIndex2 and its name is removed from the remainder.
                ParameterInfo offsetParamInfo = FindParametersByMethodName(methodName, methodCall, out offsetParamIdex, out paramName);
                if (offsetParamInfo != null)
                {
                    //get offset param
                    prepositionMsg._paramIndex2 = offsetParamIdex;
                    methodName = methodName.Substring(paramName.Length);
                }
            }

            // Longer operation keywords must be tested before their prefixes.
            // "LargerThanOrEqualsTo" is tested before "LargerThan", and "Not" is not taken when
            // the name continues with "NotNull", so "NotNull" is read as the not-null operation.
            if (methodName.StartsWith(NOT) && !methodName.StartsWith(NOT_NULL))
            {
                prepositionMsg._operation = QueryOperation.NOT;
                methodName = methodName.Substring(NOT.Length);
            }
            else if (methodName.StartsWith(LARGER_THAN_OR_EQUALS_TO))
            {
                prepositionMsg._operation = QueryOperation.LARGE_THAN_OR_EQUALS_TO;
                methodName = methodName.Substring(LARGER_THAN_OR_EQUALS_TO.Length);
            }
            else if (methodName.StartsWith(LESS_THAN_OR_EQUALS_TO))
            {
                prepositionMsg._operation = QueryOperation.LESS_THAN_OR_EQUALS_TO;
                methodName = methodName.Substring(LESS_THAN_OR_EQUALS_TO.Length);
            }
            else if (methodName.StartsWith(LARGER_THAN))
            {
                prepositionMsg._operation = QueryOperation.LARGER_THAN;
                methodName = methodName.Substring(LARGER_THAN.Length);
            }
            else if (methodName.StartsWith(LESS_THAN))
            {
                prepositionMsg._operation = QueryOperation.LESS_THAN;
                methodName = methodName.Substring(LESS_THAN.Length);
            }
            else if (methodName.StartsWith(EQUALS_TO))
            {
                prepositionMsg._operation = QueryOperation.EQUALS_TO;
                methodName = methodName.Substring(EQUALS_TO.Length);
            }
            else if (methodName.StartsWith(UNEQUALS_TO))
            {
                prepositionMsg._operation = QueryOperation.NOT;
                methodName = methodName.Substring(UNEQUALS_TO.Length);
            }
            else if (methodName.StartsWith(IS_NULL))
            {
                prepositionMsg._operation = QueryOperation.IS_NULL;
                prepositionMsg._parameterCnt = 0;
                methodName = methodName.Substring(IS_NULL.Length);
            }
            else if (methodName.StartsWith(NOT_NULL))
            {
                prepositionMsg._operation = QueryOperation.NOT_NULL;
                prepositionMsg._parameterCnt = 0;
                methodName = methodName.Substring(NOT_NULL.Length);
            }
            else if (methodName.StartsWith(TRUE))
            {
                prepositionMsg._operation = QueryOperation.TRUE;
                prepositionMsg._parameterCnt = 0;
                methodName = methodName.Substring(TRUE.Length);
            }
            else if (methodName.StartsWith(FALSE))
            {
                prepositionMsg._operation = QueryOperation.FALSE;
                prepositionMsg._parameterCnt = 0;
                methodName = methodName.Substring(FALSE.Length);
            }
            else if (methodName.StartsWith(STARTING_WITH))
            {
                prepositionMsg._operation = QueryOperation.STARTING_WITH;
                methodName = methodName.Substring(STARTING_WITH.Length);
            }
            else if (methodName.StartsWith(ENDING_WITH))
            {
                prepositionMsg._operation = QueryOperation.ENDING_WITH;
                methodName = methodName.Substring(ENDING_WITH.Length);
            }
            else if (methodName.StartsWith(CONTAINING))
            {
                prepositionMsg._operation = QueryOperation.CONTAINING;
                methodName = methodName.Substring(CONTAINING.Length);
            }
            else if (methodName.StartsWith(LIKE))
            {
                prepositionMsg._operation = QueryOperation.LIKE;
                methodName = methodName.Substring(LIKE.Length);
            }
            else if (methodName.StartsWith(BETWEEN))
            {
                prepositionMsg._operation = QueryOperation.BETWEEN;
                prepositionMsg._parameterCnt = 2;
                methodName = methodName.Substring(BETWEEN.Length);
            }
            else if (methodName.StartsWith(ASC))
            {
                prepositionMsg._operation = QueryOperation.ASC;
                methodName = methodName.Substring(ASC.Length);
            }
            else if (methodName.StartsWith(DESC))
            {
                prepositionMsg._operation = QueryOperation.DESC;
                methodName = methodName.Substring(DESC.Length);
            }
            else if (methodName.StartsWith(OFFSET))
            {
                prepositionMsg._operation = QueryOperation.OFFSET;
                methodName = methodName.Substring(OFFSET.Length);
                // With no named parameter after Limit, two positional arguments are used: the
                // first becomes the limit and the second the offset, so "GetUsersLimitOffset(int
                // limit, int offset)" yields Limit(argument 1, argument 0) in (offset, limit)
                // order.
                if (prepositionMsg._paramIndex2 == -1)
                {
                    prepositionMsg._parameterCnt = 2;
                }
                else if (prepositionMsg._paramIndex2 == paramIndex)
                {
                    paramIndex++;
                }
            }
            else
            {
                if(prepositionMsg._operation == QueryOperation.OFFSET)
                {
                    throw new SystemException("limit operation need an offset in method: " + methodCall.MethodName + " near by: " + methodName);
                }
                // No operation keyword: equality for condition segments, ascending for OrderBy,
                // and a plain limit with offset 0 for Limit.
                prepositionMsg._operation = QueryOperation.DEFAULT;
            }

            buildParameters(methodCall, prepositionMsg, methodName, paramIndex, out remainMethodName, out nextParamIndex);
            // In Limit with Offset and one named parameter, the two indexes are swapped. The
            // parameter named after Limit ends up in _paramIndex1, which BuildPrepositionMsg uses
            // as the limit, and the positional one in _paramIndex2, used as the offset.
            if (prepositionMsg._prepositon == Preposition.LIMIT && prepositionMsg._operation == QueryOperation.OFFSET && prepositionMsg._parameterCnt == 1)
            {
                int limitParamIndex = prepositionMsg._paramIndex2;
                prepositionMsg._paramIndex2 = prepositionMsg._paramIndex1;
                prepositionMsg._paramIndex1 = limitParamIndex;
            }
            return prepositionMsg;
        }

        /// <summary>
        /// Binds the arguments a segment uses and removes any parameter names it reads from the
        /// name. With one argument, a parameter whose effective name starts the remainder is bound
        /// by name; otherwise the next positional argument is taken. With two, either both are
        /// positional or two named parameters must be joined by "And".
        /// </summary>
        private void buildParameters(IMethodCallMessage methodCall, PrepositionMsg prepositionMsg, string methodName, int paramIndex, out string remainMethodName, out int nextParamIndex)
        {
            if (prepositionMsg._parameterCnt == 0)
            {
                nextParamIndex = paramIndex;
            }
            else if (prepositionMsg._parameterCnt == 1)
            {
                int paramIdx;
                string paramName;
                ParameterInfo param = FindParametersByMethodName(methodName, methodCall, out paramIdx, out paramName);
                if (param != null)
                {
                    prepositionMsg._paramIndex1 = paramIdx;
                    methodName = methodName.Substring(paramName.Length);
                    // A named argument at the next position is passed over by the positional
                    // counter, so a later unnamed condition does not bind it again.
                    if (paramIdx == paramIndex)
                    {
                        paramIndex++;
                    }
                }
                else
                {
                    // Takes the current position and advances the counter: from 0 this binds
                    // argument 0 and returns 1.
                    prepositionMsg._paramIndex1 = paramIndex++;
                }
            }
            else if (prepositionMsg._parameterCnt == 2)
            {
                int paramIdx;
                string paramName;
                ParameterInfo paramInfo = FindParametersByMethodName(methodName, methodCall, out paramIdx, out paramName);
                if (paramInfo == null)
                {
                    // Two consecutive positions: from 1 this binds arguments 1 and 2 and returns
                    // 3.
                    prepositionMsg._paramIndex1 = paramIndex++;
                    prepositionMsg._paramIndex2 = paramIndex++;
                }
                else
                {
                    // Example: "ByAgeBetweenminAndmax(int min, int max)" reads "min" as index 0,
                    // requires "And", then reads "max" as index 1; the counter moves from 0 to 1
                    // and then to 2.
                    prepositionMsg._paramIndex1 = paramIdx;
                    methodName = methodName.Substring(paramName.Length);
                    if (methodName.StartsWith(AND))
                    {
                        methodName = methodName.Substring(AND.Length);
                    }
                    else
                    {
                        throw new Exception("can not build method in method name: " + methodCall.MethodName + ", near: " + methodName);
                    }
                    int paramIdx2;
                    string paramName2;
                    paramInfo = FindParametersByMethodName(methodName, methodCall, out paramIdx2, out paramName2);
                    if (paramInfo == null)
                    {
                        throw new Exception("can not build method int method name: " + methodCall.MethodName + ", near: " + methodName);
                    }
                    prepositionMsg._paramIndex2 = paramIdx2;
                    methodName = methodName.Substring(paramName2.Length);
                    // The first index is tested before the second, so named indexes (0, 1) advance
                    // the counter to 2, while (1, 0) advance it only to 1.
                    if (paramIdx == paramIndex)
                    {
                        paramIndex++;
                    }
                    if (paramIdx2 == paramIndex)
                    {
                        paramIndex++;
                    }
                }
            }

            // Returns what is left of the name after any parameter names, and the next free
            // argument position.
            nextParamIndex = paramIndex;
            remainMethodName = methodName;
        }

        /// <summary>
        /// Returns the longest public property of the entity type whose name is a case-sensitive
        /// prefix of methodName, or null. The properties are re-read and re-sorted on each call,
        /// which happens only while a name is being parsed.
        /// </summary>
        private PropertyInfo FindPropertyByMethodName(string methodName)
        {
            PropertyInfo[] propertyInfos = _dataType.GetProperties();
            Array.Sort(propertyInfos, new PropertyNameComparer());
            foreach (PropertyInfo propInfo in propertyInfos)
            {
                if (methodName.StartsWith(propInfo.Name))
                {
                    return propInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the longest effective parameter name that prefixes methodName and returns that
        /// parameter, its position and the name matched, or null with index -1. The position comes
        /// from a fresh, unsorted GetParameters array, because sorting reordered the first one.
        /// </summary>
        private ParameterInfo FindParametersByMethodName(string methodName, IMethodCallMessage methodCall, out int paramIndex, out string paramName)
        {
            ParameterInfo[] paramInfos = methodCall.MethodBase.GetParameters();
            Array.Sort(paramInfos, new ParameterNameComparator());

            ParameterInfo paramInfo = null;
            string invokeName = null;
            foreach (ParameterInfo param in paramInfos)
            {
                string paramName0 = param.Name;
                ParamAttribute paramAttr = null;
                object[] attrObjs = param.GetCustomAttributes(typeof(ParamAttribute), false);
                if (attrObjs.Count() > 0)
                {
                    paramAttr = attrObjs[0] as ParamAttribute;
                }
                if (paramAttr != null)
                {
                    paramName0 = paramAttr.Name;
                }

                // Case-sensitive: a parameter declared as "age" matches only "age" in the method
                // name, not "Age", unless ParamAttribute gives it another name.
                if (methodName.StartsWith(paramName0))
                {
                    paramInfo = param;
                    invokeName = paramName0;
                    break;
                }
            }

            if (paramInfo != null)
            {
                paramInfos = methodCall.MethodBase.GetParameters();
                paramIndex = Array.IndexOf(paramInfos, paramInfo);
                paramName = invokeName;
            }
            else
            {
                paramIndex = -1;
                paramName = null;
            }
            return paramInfo;
        }

        /// <summary>
        /// Returns the message's template for this argument index, creating and registering it on
        /// first use, so an argument used by several conditions shares one template and
        /// SetMethodCallMsg reaches every template that was registered.
        /// </summary>
        private ParamTemplate GetParamTemplate(int paramIndex, DataSourceCallMsg callMsg)
        {
            foreach (ParamTemplate paramTemplate in callMsg._paramTemplateList)
            {
                if (paramIndex == paramTemplate.ParameterIndex)
                {
                    return paramTemplate;
                }
            }
            ParamTemplate newParamTemplate = new ParamTemplate(paramIndex);
            callMsg._paramTemplateList.Add(newParamTemplate);
            return newParamTemplate;
        }
        

    }
}
