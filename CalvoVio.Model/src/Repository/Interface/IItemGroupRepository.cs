/*
 * Declares the data-access contract for item groups: reads, active list, add, update, delete, a
 * name check and an external reference check.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IItemGroupRepository
    {
        ItemGroupModel GetItemGroupByItemGroupID(int itemGroupId);
        IList<ItemGroupModel> GetAllItemGroup();
        int AddNewItemGroup(ItemGroupModel itemGroupModel);
        bool UpdateItemGroup(ItemGroupModel itemGroupModel);
        bool DeleteItemGroup(int itemGroupId);
        /// <summary>
        /// Needs the group id with the name, so checks for new and existing records share one call.
        /// </summary>
        bool IsItemGroupExists(int itemGroupId, string itemGroupName);
        IList<ItemGroupModel> GetAllActiveItemGroup();
        /// <summary>
        /// Takes only the reference string, with no id to leave out.
        /// </summary>
        bool IsExternalReferenceExists(string externalReference);
    }
}
