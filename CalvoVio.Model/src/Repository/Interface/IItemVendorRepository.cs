/*
 * Declares the data-access contract for item vendor links: per-item lists, read by id, add,
 * update, delete and a duplicate check.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IItemVendorRepository
    {
        /// <summary>
        /// Both list calls need an item id; there is no unfiltered vendor list.
        /// </summary>
        IList<ItemVendorModel> GetAllItemVendor(int itemId);
        IList<ItemVendorModel> GetAllActiveItemVendor(int itemId);
        ItemVendorModel GetItemVendorByItemVendorID(int itemvendorId);
        int AddNewItemVendor(ItemVendorModel itemvendorModel);
        bool UpdateItemVendor(ItemVendorModel itemvendorModel);
        bool DeleteItemVendor(int itemvendorId);
        /// <summary>
        /// Takes four values: link id, vendor id, item id and the vendor's reference string.
        /// </summary>
        bool IsItemVendorExists(int itemvendorId,int vendorid,int itemid,string itemvendorreference);
    }
}
