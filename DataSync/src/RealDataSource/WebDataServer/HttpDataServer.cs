/*
 * Client side of an HTTP sync service. It logs in with a user and password to get a token, pushes
 * local records to the server in size-limited JSON batches, and pulls server records page by page
 * back into MetaData objects. The setters must be called first: RefreshToken returns null without
 * a user and password, and every URL starts with the base URL. The token and its expiry are cached
 * in fields, and Push and Pull reuse them until they are close to expiry. Records are mapped to
 * JSON keys through the DBDataSource's property mappers, and every failure is reported by
 * returning null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataSync.DataSource;
using Newtonsoft.Json.Linq;
using DataSync.Synchronizer;
using System.Reflection;
using DataSync.DBConnector;
using Utils;

namespace DataSync.RealDataSource.WebDataServer
{
    public class HttpDataServer :DBConstant, IDataServer
    {
        /// <summary>
        /// Keys read from every server response. errcode must be 0 for success, and data holds the
        /// payload.
        /// </summary>
        private const string ERRCODE = "errcode";
        private const string ERRMSG = "errmsg";
        private const string TOKEN = "token";
        private const string EXPIRED_AT = "expired_at";
        private const string DATA = "data";

        /// <summary>
        /// Request parameter names. timestamp, sys_version and state are also the JSON keys that
        /// carry each record's sync bookkeeping values.
        /// </summary>
        private const string USER = "user";
        private const string PASSWORD = "password";
        private const string TIMESTAMP = "timestamp";
        private const string SYS_VERSION = "sys_version";
        private const string STATE = "state";
        private const string PAGE = "page";
        private const string CLIENT_ID = "client_id";

		private const string CLIENT_VERSION = "client_version";

        /// <summary>
        /// Cached login token and its expiry time. The expiry is compared against
        /// LinuxTimeUtils.GetTimestamp seconds and is set only by RefreshToken.
        /// </summary>
        private string _token;
        private long _expiredAt;
        private string _user;
        private string _password;
		private string _clientVersion;

        private string _baseUrl;
        public void SetUser(string user, string password)
        {
            _user = user;
            _password = password;
        }

		/// <summary>
		/// When a version is set, it is sent with login, push and pull requests; null leaves that
		/// parameter out.
		/// </summary>
		public void setClientVersion(string clientVersion)
		{
			_clientVersion = clientVersion;
		}

        public void SetBaseUrl(string baseUrl)
        {
            _baseUrl = baseUrl;
        }

        /// <summary>
        /// Sends dataList to base/sync/&lt;type_name&gt;/push in batches of about 1 MB of JSON, and
        /// collects the server ids and timestamps returned for each batch in the order sent.
        /// Returns a dictionary holding both lists under ID_LIST and TIMESTAMP_LIST. Returns null
        /// if no token can be obtained or any batch fails, and then nothing is reported for the
        /// batches already sent.
        /// </summary>
        public Dictionary<string, object> Push(List<MetaData> dataList, Type dataType, IDataSource dataSource, string clientId)
        {
            string token = RefreshToken();
            if (token == null)
            {
                return null;
            }

            // The type name becomes a path segment, so type UserInfo gives /sync/user_info/push.
            string url = _baseUrl + "/sync/" + CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(dataType.Name, false) + "/push";

            int maxLength = 1024 * 1024;
            // Works on a copy, so the caller's list is left intact while sent records are removed
            // from the front.
            List<MetaData> restDataList = new List<MetaData>(dataList);
            List<int> idlist = new List<int>(dataList.Count);
            List<long> timestamplist = new List<long>(dataList.Count);
            while (restDataList.Count() > 0)
            {
                int convertedCount;
                // convertedCount tells how many records from the front of restDataList went into
                // this batch.
                string jsonDataList = ConvertMetaData2JsonString(restDataList, dataSource, out convertedCount, maxLength);
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add(TOKEN, token);
                param.Add(CLIENT_ID, clientId);
				if (_clientVersion != null)
				{
					param.Add(CLIENT_VERSION, _clientVersion);
				}
                param.Add(DATA, jsonDataList);

                JObject r = HttpHelper.GetResponse(HttpHelper.CreatePostHttpResponse(url, param, 30000, null));
                if (r == null)
                {
                    return null;
                }
                if (r[ERRCODE] == null)
                {
                    return null;
                }
                if (r[ERRCODE].Value<int>() != 0)
				{
					Logger.Log("Push Request", "http response errcode: " + r[ERRCODE].Value<int>());
                    return null;
                }

                // The server answers with parallel id and timestamp arrays. If either is missing,
                // the whole push is abandoned.
                JArray serverIdList = (r[DATA][ID_LIST]) as JArray;
                JArray timestampList = r[DATA][TIMESTAMP_LIST] as JArray;
                if (serverIdList == null)
                {
                    return null;
                }
                if (timestampList == null)
                {
                    return null;
                }
                foreach (JToken id in serverIdList)
                {
                    idlist.Add(id.Value<int>());
                }
                foreach (JToken timestamp in timestampList)
                {
                    timestamplist.Add(timestamp.Value<long>());
                }

                // Remove the records just sent, so the next pass builds the following batch.
                if (convertedCount > 0)
                {
                    restDataList.RemoveRange(0, convertedCount);
                }
            }

            Dictionary<string, object> ret = new Dictionary<string, object>();
            ret.Add(ID_LIST, idlist);
            ret.Add(TIMESTAMP_LIST, timestamplist);
            return ret;
        }


        /// <summary>
        /// Fetches one page of records changed since timestamp from
        /// base/sync/&lt;type_name&gt;/pull, and converts each JSON object into a new instance of
        /// dataType. Returns null when no token is available or the server reports an error.
        /// </summary>
        public List<MetaData> Pull(long timestamp, int page, Type dataType, IDataSource dataSource, string clientId)
        {
            string token = RefreshToken();
            if (token == null)
            {
                return null;
            }

            string url = _baseUrl + "/sync/" + CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(dataType.Name, false) + "/pull";
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add(TIMESTAMP, timestamp);
            param.Add(PAGE, page);
            param.Add(TOKEN, token);
            param.Add(CLIENT_ID, clientId);
			if (_clientVersion != null)
			{
				param.Add(CLIENT_VERSION, _clientVersion);
			}
            
            JObject r = HttpHelper.GetResponse(HttpHelper.CreatePostHttpResponse(url, param, 30000, null));
            if (r == null)
            {
                return null;
            }
            if (r[ERRCODE] == null)
            {
                return null;
            }
            if (r[ERRCODE].Value<int>() != 0)
			{
				Logger.Log("Pull Request", "http response code: " + r[ERRCODE].Value<int>());
                return null;
            }

            
            // Records arrive under a key equal to the underscore form of the type name, the same
            // string used in the URL. dataSource must be a DBDataSource, because the conversion
            // reads its mappers.
            JArray jsonMetaDataList = (r[DATA][CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(dataType.Name, false)]) as JArray;
            List<MetaData> dataList = new List<MetaData>(jsonMetaDataList.Count);
            foreach (JObject jsonMetaData in jsonMetaDataList)
            {
                dataList.Add(ConvertJObject2MetaData(jsonMetaData, dataType, dataSource as DBDataSource));
            }
            return dataList;
        }

        /// <summary>
        /// Returns the cached token while more than 600 seconds remain before expiry; otherwise it
        /// logs in at base/sync/auth/by_password and caches the new token and expiry. Example: with
        /// an expiry of 10000, a time of 9300 reuses the token and a time of 9400 triggers a new
        /// login. Returns null without credentials or on any failed response, and leaves the old
        /// cache as it was.
        /// </summary>
        private string RefreshToken()
        {
            if (_user == null || _password == null)
            {
                return null;
            }
            
            // On a new instance _expiredAt is still 0, so this test fails and the first call
            // always logs in.
            if (LinuxTimeUtils.GetTimestamp(DateTime.Now) < _expiredAt-600)
            {
                return _token;
            }
            
            string url = _baseUrl + "/sync/auth/by_password";

            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add(USER, _user);
            param.Add(PASSWORD, _password);
			if (_clientVersion != null)
			{
				param.Add(CLIENT_VERSION, _clientVersion);
			}

            JObject r = HttpHelper.GetResponse(HttpHelper.CreatePostHttpResponse(url, param, 10000, null));
            if (r == null)
            {
                return null;
            }
            if (r[ERRCODE] == null)
            {
                return null;
            }
            if (r[ERRCODE].Value<int>() != 0)
            {
                return null;
            }

            // The cache is written only after errcode 0, so a failed login never overwrites it.
            _token = r[DATA][TOKEN].Value<string>();
            _expiredAt = r[DATA][EXPIRED_AT].Value<long>();
            return _token;
        }

        /// <summary>
        /// 将MetaData对象列表转化为json字符串，MetaObject中的属性将转化为json字符串中的key，如果MetaObject的属性与数据库的列名不同，则使用数据库列名。
        /// </summary>
        /// <param name="dataList">MetaData对象列表，修改后的对象为最优先</param>
        /// <param name="dataSource">DBDataSource对象，用于根据列名转化字符串</param>
        /// <param name="convertedCount">返回转化为Json字符串里的MetaData数量，为0时表示MetaData列表中第一个对象过大无法转换</param>
        /// <param name="maxLength">转换后字符串最大长度</param>
        /// <returns></returns>
        private string ConvertMetaData2JsonString(List<MetaData> dataList, IDataSource dataSource, out int convertedCount, int maxLength)
        {
            // Only a DBDataSource carries the property mappers; any other source gives null and a
            // count of 0.
            DBDataSource db = dataSource as DBDataSource;
            if (db == null)
            {
                convertedCount = 0;
                return null;
            }
            PropertyColumnMapper[] mappers = db.GetPropertyMappers();
            JArray jsonArray = new JArray();
            convertedCount = 0;
            int strLen = 0;
            
            foreach (MetaData data in dataList)
            {
                JObject jsonObject = new JObject();
                foreach (PropertyColumnMapper mapper in mappers)
                {
                    // A mapper without a property is a sync bookkeeping column. Its value is read
                    // through the getter method and written under the server's key name, and
                    // bookkeeping columns not listed are left out.
                    if (mapper.Property == null)
                    {
                        switch (mapper.ColumnName)
                        {
                            case COLUMN_ALTERED_TIME:
                                jsonObject.Add(TIMESTAMP, JToken.FromObject(mapper.GetterMethod.Invoke(data, null)));
                                break;
                            case COLUMN_REMOTE_VERSION:
                                jsonObject.Add(SYS_VERSION, JToken.FromObject(mapper.GetterMethod.Invoke(data, null)));
                                break;
                            case COLUMN_STATE:
                                jsonObject.Add(STATE, JToken.FromObject(mapper.GetterMethod.Invoke(data, null)));
                                break;
                        }
                        continue;
                    }

                    object o = mapper.Property.GetValue(data, null);
                    // Null properties are left out of the JSON object entirely. The reverse
                    // conversion turns a missing key back into null or the type's default value.
                    if (o != null)
                    {
                        JToken jt = null;
                        // Integer arrays are flattened to bytes by DBParameter and sent as Base64
                        // strings. ConvertJObject2MetaData reverses each of these types.
                        if (o is byte[])
                        {
                            jt = JToken.FromObject(Convert.ToBase64String((byte[])o));
                        }
                        else if (o is sbyte[])
                        {
                            jt = JToken.FromObject(Convert.ToBase64String(DBParameter.ConvertSBytes2Bytes((sbyte[])o)));
                        }
                        else if (o is short[])
                        {
                            jt = JToken.FromObject(Convert.ToBase64String(DBParameter.ConvertShorts2Bytes((short[])o)));
                        }
                        else if (o is ushort[])
                        {
                            jt = JToken.FromObject(Convert.ToBase64String(DBParameter.ConvertUShorts2Bytes((ushort[])o)));
                        }
                        else if (o is int[])
                        {
                            jt = JToken.FromObject(Convert.ToBase64String(DBParameter.ConvertInts2Bytes((int[])o)));
                        }
                        else if (o is uint[])
                        {
                            jt = JToken.FromObject(Convert.ToBase64String(DBParameter.ConvertUInts2Bytes((uint[])o)));
                        }
                        else if (o is long[])
                        {
                            jt = JToken.FromObject(Convert.ToBase64String(DBParameter.ConvertLongs2Bytes((long[])o)));
                        }
                        else if (o is ulong[])
                        {
                            jt = JToken.FromObject(Convert.ToBase64String(DBParameter.ConvertULongs2Bytes((ulong[])o)));
                        }
                        else
                        {
                            jt = JToken.FromObject(o);
                        }
                        jsonObject.Add(mapper.ColumnName, jt);
                    }
                }

                // Estimated length of the serialized array: 2 for the brackets with the first
                // record, 1 for the comma before each later record, plus the record's own text.
                // Example: records of 500000 and 600000 characters give 500002, then 1100003,
                // which is at least 1048576, so the second record waits for the next batch.
                int localStrLength;
                if (convertedCount == 0)
                {
                    localStrLength = 2;
                }
                else
                {
                    localStrLength = 1;
                }
                localStrLength += jsonObject.ToString().Length;
                
                
                // The first record is always taken, even when it alone exceeds maxLength, so every
                // batch holds at least one record.
                if (convertedCount != 0 && strLen + localStrLength >= maxLength)
                {
                    break;
                }
                jsonArray.Add(jsonObject);
                convertedCount++;
                strLen += localStrLength;
            }
            return jsonArray.ToString();
        }

        /// <summary>
        /// 将json字符串转化为MetaData对象。
        /// </summary>
        /// <param name="jDataObject">待转换的json数据，当数据库表中列名与MetaData对象属性名不一致时，应该通过使用数据库列名</param>
        /// <param name="dataType">MetaData子类的类型</param>
        /// <param name="dataSource">DBDataSource对象，用于映射列名和类成员</param>
        /// <returns></returns>
        private MetaData ConvertJObject2MetaData(JObject jDataObject, Type dataType, DBDataSource dataSource)
        {
            // dataType must have a public parameterless constructor.
            MetaData data = dataType.GetConstructor(new Type[] { }).Invoke(null) as MetaData;
            PropertyColumnMapper[] mappers = dataSource.GetPropertyMappers();
            
            foreach (PropertyColumnMapper mapper in mappers)
            {
                if (mapper.Property == null )
                {
                    switch (mapper.ColumnName)
                    {
                        // Created time and altered time are both filled from the single timestamp
                        // key.
                        case COLUMN_CREATED_TIME :
                            mapper.SetterMethod.Invoke(data, new object[] { jDataObject[TIMESTAMP].Value<long>() }); 
                            break;
                        case COLUMN_ALTERED_TIME :
                            mapper.SetterMethod.Invoke(data, new object[] { jDataObject[TIMESTAMP].Value<long>() });
                            break;
                        case COLUMN_REMOTE_VERSION :
                            // sys_version is optional; continue moves on to the next mapper when
                            // it is absent.
                            if (jDataObject[SYS_VERSION] == null)
                            {
                                continue;
                            }
                            mapper.SetterMethod.Invoke(data, new object[] { jDataObject[SYS_VERSION].Value<int>() });
                            break;
                        case COLUMN_REMOTE_ID :
                            // The remote id is taken from the record's key named by
                            // COLUMN_LOCAL_ID.
                            mapper.SetterMethod.Invoke(data, new object[] { jDataObject[COLUMN_LOCAL_ID].Value<int>() });
                            break;
                        case COLUMN_STATE :
                            mapper.SetterMethod.Invoke(data, new object[] { jDataObject[STATE].Value<int>() });
                            break;
                    }
                    continue;
                }

                // A missing key sets value-type properties to their default, such as 0 or false,
                // and all other properties to null.
                if (jDataObject[mapper.ColumnName] == null)
                {
                    mapper.Property.SetValue(data, 
                                             mapper.Property.PropertyType.IsValueType ? 
													Activator.CreateInstance(mapper.Property.PropertyType) : null, 
                                             null);
                }
                else if (mapper.Property.PropertyType == typeof(int?) || mapper.Property.PropertyType == typeof(int))
                {
                    // Nullable and plain forms share one branch; a non-null int? is unboxed into a
                    // plain int property by reflection.
                    mapper.Property.SetValue(data, jDataObject[mapper.ColumnName].Value<int?>(), null);
                }
                else if (mapper.Property.PropertyType == typeof(long?) || mapper.Property.PropertyType == typeof(long))
                {
                    mapper.Property.SetValue(data, jDataObject[mapper.ColumnName].Value<long?>(), null);
                }
                else if (mapper.Property.PropertyType == typeof(short?) || mapper.Property.PropertyType == typeof(short))
                {
                    mapper.Property.SetValue(data, jDataObject[mapper.ColumnName].Value<short?>(), null);
                }
                else if (mapper.Property.PropertyType == typeof(bool?) || mapper.Property.PropertyType == typeof(bool))
                {
                    mapper.Property.SetValue(data, jDataObject[mapper.ColumnName].Value<bool?>(), null);
                }
                else if (mapper.Property.PropertyType == typeof(string))
                {
                    mapper.Property.SetValue(data, jDataObject[mapper.ColumnName].Value<string>(), null);
                }
                else if (mapper.Property.PropertyType == typeof(byte[]))
                {
                    // A JSON null gives a null string and so a null array. Otherwise the Base64
                    // text is decoded and rebuilt by the DBParameter converter that matches the
                    // array type.
                    string str = jDataObject[mapper.ColumnName].Value<string>();
                    mapper.Property.SetValue(data, str == null ? null : Convert.FromBase64String(str), null);
                }
                else if (mapper.Property.PropertyType == typeof(sbyte[]))
                {
                    
                    string str = jDataObject[mapper.ColumnName].Value<string>();
                    mapper.Property.SetValue(data, str == null ? null : DBParameter.ConvertBytes2SBytes(Convert.FromBase64String(str)), null);
                }
                else if (mapper.Property.PropertyType == typeof(short[]))
                {
                    string str = jDataObject[mapper.ColumnName].Value<string>();
                    mapper.Property.SetValue(data, str == null ? null : DBParameter.ConvertBytes2Shorts(Convert.FromBase64String(str)), null);
                }
                else if (mapper.Property.PropertyType == typeof(ushort[]))
                {
                    string str = jDataObject[mapper.ColumnName].Value<string>();
                    mapper.Property.SetValue(data, str == null ? null : DBParameter.ConvertBytes2UShorts(Convert.FromBase64String(str)), null);
                }
                else if (mapper.Property.PropertyType == typeof(int[]))
                {
                    string str = jDataObject[mapper.ColumnName].Value<string>();
                    mapper.Property.SetValue(data, str == null ? null : DBParameter.ConvertBytes2Ints(Convert.FromBase64String(str)), null);
                }
                else if (mapper.Property.PropertyType == typeof(uint[]))
                {
                    string str = jDataObject[mapper.ColumnName].Value<string>();
                    mapper.Property.SetValue(data, str == null ? null : DBParameter.ConvertBytes2UInts(Convert.FromBase64String(str)), null);
                }
                else if (mapper.Property.PropertyType == typeof(long[]))
                {
                    string str = jDataObject[mapper.ColumnName].Value<string>();
                    mapper.Property.SetValue(data, str == null ? null : DBParameter.ConvertBytes2Longs(Convert.FromBase64String(str)), null);
                }
                else if (mapper.Property.PropertyType == typeof(ulong[]))
                {
                    string str = jDataObject[mapper.ColumnName].Value<string>();
                    mapper.Property.SetValue(data, str == null ? null : DBParameter.ConvertBytes2ULongs(Convert.FromBase64String(str)), null);
                }
                else
                {
                    // A property of any other type is reported on the console and keeps the value
                    // it got from the constructor.
                    Console.WriteLine("UNKNOWN PROPERTY TYPE " + mapper.Property.Name + ", type = " + mapper.Property.PropertyType.Name);
                }
            }
            return data;
        }
    }
}
