/*
 * Declares the data-access contract for ItemModel records: reads, add, update, delete, a duplicate
 * check, a web service add and an external reference check.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IItemRepository
    {
        ItemModel GetItemByItemID(int itemId);
        IList<ItemModel> GetAllItem();
        int AddNewItem(ItemModel itemModel);
        bool UpdateItem(ItemModel itemModel);
        bool DeleteItem(int itemId);
        /// <summary>
        /// Takes the id, name and item code together.
        /// </summary>
        bool IsItemExists(int itemId, string itemName, string ItemCode);
        /// <summary>
        /// Takes a request model and a user id and returns a response model, not the int of
        /// AddNewItem.
        /// </summary>
        ResponseItemWebserviceModel AddNewItemForWebservice(RequestItemModel requestItemModel, int UserId);
        bool IsExternalReferenceExists(string externalReference);
    }
}
