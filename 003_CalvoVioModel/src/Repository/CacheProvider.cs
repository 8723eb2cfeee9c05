using System;
using System.Runtime.Caching;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// ICacheProvider over the process-wide MemoryCache. cacheTime is in minutes (callers pass
    /// 1440 or 24 * 60 for one day).
    /// </summary>
    public class CacheProvider : ICacheProvider
    {
        private ObjectCache Cache
        {
            get { return MemoryCache.Default; }
        }

        public object Get(string key)
        {
            return Cache[key];
        }

        public void Set(string key, object data, int cacheTime)
        {
            CacheItemPolicy policy = new CacheItemPolicy();
            policy.AbsoluteExpiration = DateTime.Now + TimeSpan.FromMinutes(cacheTime);
            Cache.Set(key, data, policy);
        }

        public bool IsSet(string key)
        {
            return Cache.Contains(key);
        }

        public void Remove(string key)
        {
            Cache.Remove(key);
        }
    }
}
