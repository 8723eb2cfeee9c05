/*
 * Entity pairing a cache key name with the IsCache flag under an int key.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CacheKey
    {
        [Key]
        public int CacheKeyID { get; set; }

        public string CacheKeyName { get; set; }

        public bool IsCache { get; set; }
    }
}
