/*
 * Names one cache key and flags whether caching is on for it.
 */
namespace CalvoVio.Model.DTO
{
    public class CacheKeyModel
    {
        public int CacheKeyID { get; set; }
        public string CacheKeyName { get; set; }
        public bool IsCache { get; set; }

    }
}
