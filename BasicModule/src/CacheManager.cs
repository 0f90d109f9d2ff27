using System.Collections.Generic;

namespace BasicModule
{
    /// <summary>
    /// 会话缓存：values kept for the life of the process by kind, such as the operator name that
    /// a later login in the same run keeps.
    /// </summary>
    public class CacheManager
    {
        public enum CacheType
        {
            CacheTypeOperatorName
        }

        private static CacheManager _cacheManager = new CacheManager();

        private Dictionary<CacheType, object> _caches = new Dictionary<CacheType, object>();

        public static CacheManager GetInstance()
        {
            return _cacheManager;
        }

        public object GetCache(CacheType type)
        {
            object value;
            return _caches.TryGetValue(type, out value) ? value : null;
        }

        public bool ExistCache(CacheType type)
        {
            return _caches.ContainsKey(type);
        }

        public void SaveCahce(object value, CacheType type)
        {
            _caches[type] = value;
        }
    }
}
