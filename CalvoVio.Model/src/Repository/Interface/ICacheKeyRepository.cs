/*
 * Contract to list all cache-key records and update one from a model.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface ICacheKeyRepository
    {
        IList<CacheKeyModel> GetAllCacheKey();
        bool UpdateCachekey(CacheKeyModel cachekeyModel);
    }
}
