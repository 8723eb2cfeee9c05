/*
 * Contract for attachment types: list all, fetch by id, add (returning an int), update, delete,
 * and an existence check on a type name paired with an id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IAttachmentTypeRepository
    {
        IList<AttachmentTypeModel> GetAllAttachmentType();       
        AttachmentTypeModel GetAttachmentTypeByAttachmentTypeID(int attachmentTypeID);
        int AddNewAttachmentType(AttachmentTypeModel attachmentTypeModel);
        bool UpdateAttachmentType(AttachmentTypeModel attachmentTypeModel);
        bool DeleteAttachmentType(int attachmentTypeId);
        bool IsAttachmentTypeExists(int attachmentTypeId, string attachmentTypeName);
    }
}
