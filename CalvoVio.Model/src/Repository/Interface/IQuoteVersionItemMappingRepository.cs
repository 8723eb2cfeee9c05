/*
 * Declares per-version item access: lookup by version id and item type, single delete, list add
 * and update keyed by an item group kind string, and item lookup by group id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteVersionItemMappingRepository
    {
        /// <summary>
        /// Returns the concrete List&lt;T&gt; rather than IList&lt;T&gt;, so callers may rely on
        /// List-only methods of the result.
        /// </summary>
        List<VersionItemWithModel> GetQuoteVersionItemByQuoteVersionID(int quoteversionID, string itemType);
        bool DeleteQuoteVersionItem(int quoteversionitemID);
        bool AddItemMultiple(string itemgroupkind, IList<QuoteVersionItemModel> quoteVersionItemrModel);
        IList<ItemModel> GetAllItemByItemGroupID(int itemGroupId);
        bool UpdateItemMultiple(string itemgroupkind, int quoteversionId, IList<QuoteVersionItemModel> quoteVersionItemrModel);
    }
}
