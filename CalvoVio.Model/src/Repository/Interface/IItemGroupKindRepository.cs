/*
 * Declares a read-only contract listing item group kinds and resolving a kind name to an int.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;
    public interface IItemGroupKindRepository
    {
        IList<ItemGroupKindModel> GetAllItemGroupKind();
        /// <summary>
        /// Maps a name to an int; callers must decide how to treat a name that matches nothing.
        /// </summary>
        int GetItemGroupKind(string ItemGroupKindName);
    }
}
