/*
 * Contract for attachment records: fetch one by id (despite its GetAll prefix it returns a single
 * model), list all, add, update and delete.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IAttachmentRepository
    {
        AttachmentModel GetAllAttachmentByAttachmentID(int attachmentId);
        IList<AttachmentModel> GetAllAttachment();
        int AddNewAttachment(AttachmentModel attachmentModel);
        bool UpdateAttachment(AttachmentModel attachmentModel);
        bool DeleteAttachment(int attachmentId);
    }
}
