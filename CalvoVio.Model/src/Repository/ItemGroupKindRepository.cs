/*
 * Reads item group kinds through the inherited database context. One method returns every kind as
 * a model sorted by name and may cache that list under a fixed key. The other finds one kind's ID
 * from its name, ignoring case and surrounding spaces. Both log any exception through
 * ErrorLogHandling and then rethrow it.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Linq;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository
{
    public class ItemGroupKindRepository : BaseRepository<ItemGroupKind, CalvoVioDBContext>, IItemGroupKindRepository
    {
        private CacheProvider cacheProvider = new CacheProvider();

        public IList<ItemGroupKindModel> GetAllItemGroupKind()
        {
            try
            {
                List<ItemGroupKindModel> objList = new List<ItemGroupKindModel>();
                string CachedKey = "";
                // This key is used for caching and is also searched for inside the
                // DisableCacheByKey setting.
                CachedKey = "GetAllItemGroupKind";
                bool DisableCache = CommanMethods.IsDisableCache();
                string DisabledCacheKey = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                {

                    // The rows are projected into models, sorted by ItemGroupKindName and loaded
                    // into a list before any caching step runs.
                    objList = (from igk in dataContext.ItemGroupKinds
                               select new ItemGroupKindModel()
                               {
                                   ItemGroupDescription = igk.ItemGroupDescription,
                                   ItemGroupKindID = igk.ItemGroupKindID,
                                   ItemGroupKindName = igk.ItemGroupKindName,
                                   CreatedUser = igk.CreatedUser,
                                   UpdatedUser = igk.UpdatedUser,
                                   CreatedAt = igk.CreatedAt,
                                   UpdatedAt = igk.UpdatedAt

                               }).OrderBy(igk => igk.ItemGroupKindName).ToList();

                    // The list is cached only when caching is not disabled overall and the setting
                    // does not contain the key, compared in lowercase. For example, a setting of
                    // "GetAllItemGroupKind" blocks caching here.
                    if (!DisableCache && !DisabledCacheKey.ToLower().Contains(CachedKey.ToLower()))
                    {
                        // The list is stored for 1440, in the units CacheProvider uses.
                        cacheProvider.Set(CachedKey, objList, 1440);
                    }

                }

                return objList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                string errorOccuredAt = "ItemGroupKindRepository/GetAllItemGroupKind";
                // The stack trace and message are logged with this method's location before
                // rethrowing, so callers still see the failure.
                err.SaveError("", "System", errorOccuredAt, ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Item Group Kind");
                throw ex;
            }
        }

        public Int32 GetItemGroupKind(String ItemGroupKindName)
        {
            try
            {
                // Both sides are lowercased and trimmed, so " Tools " matches "tools". When no row
                // matches, FirstOrDefault yields 0.
                var arb = dataContext.ItemGroupKinds.Where(c => c.ItemGroupKindName.ToLower().Trim() == ItemGroupKindName.ToLower().Trim())
                    .Select(c => c.ItemGroupKindID).FirstOrDefault();
                return arb;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                string errorOccuredAt = "ItemGroupKindRepository/GetItemGroupKindId";
                err.SaveError("", "System", errorOccuredAt, ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Item Group Kind Id");
                throw ex;
            }
        }
    }
}
