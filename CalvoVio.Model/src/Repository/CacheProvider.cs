using System;
using System.Runtime.Caching;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// ICacheProvider over the process-wide MemoryCache. The cache time is in minutes (callers pass
    /// 1440 or 24 * 60 for one day). Set names its parameters as its named-argument callers do.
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

        public void Set(string keyname, object objectname, int minutes)
        {
            CacheItemPolicy policy = new CacheItemPolicy();
            policy.AbsoluteExpiration = DateTime.Now + TimeSpan.FromMinutes(minutes);
            Cache.Set(keyname, objectname, policy);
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
