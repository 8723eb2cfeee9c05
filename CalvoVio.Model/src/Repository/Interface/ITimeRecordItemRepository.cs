/*
 * Declares the storage contract for time record items: a list by parent time record id, a single
 * lookup, add, update and delete, plus a grouped read that returns a different model.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface ITimeRecordItemRepository
    {
        IList<TimeRecordItemModel> GetAllTimeRecordItemByTimeRecordId(int timeRecordId);
        /// <summary>
        /// Returns one model for the given item id, not a list.
        /// </summary>
        TimeRecordItemModel GetAllTimeRecordItemByTimeRecordItemId(int timeRecordItemId);
        int AddNewTimeRecordItem(TimeRecordItemModel timeRecordItemModel);
        bool UpdateTimeRecordItem(TimeRecordItemModel timeRecordItemModel);
        bool DeleteTimeRecordItem(int timeRecordItemId);

        IList<ItemDataWithOtherDataModel> GetAllItemByTimeRecordItemGroup();
    }
}
