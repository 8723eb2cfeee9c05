/*
 * Declares processing item storage: single lookup, a filtered and paged listing, add, update,
 * delete and an existence check. It also reads attachments and sets a selection flag per item.
 */
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IProcessingItemRepository
    {
        ProcessingItemModel GetAllProcessingItemByProcessingItemId(int processingItemId);
        /// <summary>
        /// Filters by final-status flag and name, source, type and status strings. Sorting uses a
        /// bool plus a column name, paging uses page number and count, and results come back as
        /// NewProcessingItemModel.
        /// </summary>
        IList<NewProcessingItemModel> GetAllProcessingItem(bool isFinalStatus, string Name, string Source, string Type, string Status, bool sortOrder, string sortName, int pageNo, int pageCount);
        int AddNewProcessingItem(ProcessingItemModel processingItemModel);
        bool UpdateProcessingItem(ProcessingItemModel processingItemModel);
        bool DeleteProcessingItem(int processingItemId);
        bool ProcessingItemExists(int processingItemId);
        IList<ProcessingItemMailImportAttachmentsModel> GetAllAttachMentsByProcessingItemID(int id);
        bool IsHasAttachment(int id);
        /// <summary>
        /// Takes an item id and the bool value to set; reports a bool.
        /// </summary>
        bool changeSelectedvalue(int id, bool value);
    }
}
