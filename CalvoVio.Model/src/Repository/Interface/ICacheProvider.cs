/*
 * Key-based object cache: get, set with an int cache time, test, remove.
 */
namespace CalvoVio.Model.Repository.Interface
{
    public interface ICacheProvider
    {
        object Get(string key);
        void Set(string key, object data, int cacheTime);
        bool IsSet(string key);
        void Remove(string key);
    }
}
