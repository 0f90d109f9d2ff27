/*
 * Keeps records in process memory, reached through one lazily created shared instance. It has
 * three separate stores: one unkeyed apply-record slot, a keyed apply-record dictionary and a
 * keyed patient-data dictionary. Setters overwrite what is there, getters return null for a
 * missing key instead of throwing, and removing a missing key does nothing. A patient-data lookup
 * also requires the caller's old name to match the cached name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tool;
using DataSync;
using System.Data.Common;
using Model;
using Newtonsoft.Json;

using BasicModule.SqlData.Model;
using BasicModule.SqlData;
using BasicModule.Client.Third.Model;

namespace BasicModule
{
    public class DataCacheManager
    {
        public static DataCacheManager _dataCacheManager;
        public DataCacheManager()
        {
        }

        public static DataCacheManager GetInstance()
        {
            if (_dataCacheManager == null)
            {
                _dataCacheManager = new DataCacheManager();
            }

            return _dataCacheManager;
        }

        /// <summary>
        /// Independent of the keyed dictionary: the two SetApiApplyRecordCache overloads never
        /// touch each other's store.
        /// </summary>
        private ViewPftestApplyRecord _apiApplyRecordCache;
        public void SetApiApplyRecordCache(ViewPftestApplyRecord data)
        {
            _apiApplyRecordCache = data;
        }

        public ViewPftestApplyRecord GetApiApplyRecord()
        {
            return _apiApplyRecordCache;
        }

        /// <summary>
        /// 移除缓存
        /// </summary>
        public void RemoveApiApplyRecord()
        {
            _apiApplyRecordCache = null;
        }

        private Dictionary<string, BasicModule.SqlData.Model.ViewPftestApplyRecord> _apiApplyRecordCaches = new Dictionary<string, ViewPftestApplyRecord>();
        public void SetApiApplyRecordCache(string key, ViewPftestApplyRecord data)
        {
            // The indexer adds the key or replaces its entry, so setting the same key twice keeps
            // the later record.
            _apiApplyRecordCaches[key] = data;
        }

        /// <summary>
        /// 获取缓存
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ViewPftestApplyRecord GetApiApplyRecord(string key)
        {
            ViewPftestApplyRecord result = null;

            if (_apiApplyRecordCaches.Keys.Contains(key))
            {
                result = _apiApplyRecordCaches[key];
            }

            return result;
        }

        /// <summary>
        /// 移除缓存
        /// </summary>
        public void RemoveApiApplyRecord(string key)
        {
            if (_apiApplyRecordCaches.Keys.Contains(key))
            {
                _apiApplyRecordCaches.Remove(key);
            }
        }

        private Dictionary<string, ObnezaPatientData> _obnezaPatientDataCaches = new Dictionary<string, ObnezaPatientData>();

        public void ClearObnezaPatientDataCache()
        {
            _obnezaPatientDataCaches.Clear();
        }

        public void SetObnezaPatientDataCache(string key, ObnezaPatientData data)
        {
            _obnezaPatientDataCaches[key] = data;
        }

        /// <summary>
        /// Returns the cached entry only when its Name equals oldName. For example, a cached Name
        /// "A" looked up with oldName "B" returns null even though the key exists.
        /// </summary>
        public ObnezaPatientData GetObnezaPatientDataCache(string key, string oldName)
        {
            ObnezaPatientData result = null;
            if (_obnezaPatientDataCaches.Keys.Contains(key))
            {
                ObnezaPatientData y = _obnezaPatientDataCaches[key];

                if (oldName == y.Name)//判断是否同一个名字 同一个名字说明用户可能修改过其他属性
                {
                    result = y;
                }
            }

            return result;
        }
    }
}
