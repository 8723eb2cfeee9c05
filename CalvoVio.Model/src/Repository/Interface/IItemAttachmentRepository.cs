/*
 * Declares the contract for item attachments: list by item, read one, add, delete, and update a
 * file's export path.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IItemAttachmentRepository
    {
        IList<ItemAttachmentModel> GetItemAttachmentByItemID(int itemId);
        ItemAttachmentModel GetItemAttachmentByItemAttachmentID(int itemAttachmentId);
        int AddNewItemAttachment(ItemAttachmentModel itemAttachmentModel);
        bool DeleteItemAttachment(int itemAttachmentId);
        /// <summary>
        /// Takes a file id and an export path string rather than a model, so only the path can
        /// change.
        /// </summary>
        bool UpdateItemAttachmentFile(int FileId, string exportFilePath);
    }
}
