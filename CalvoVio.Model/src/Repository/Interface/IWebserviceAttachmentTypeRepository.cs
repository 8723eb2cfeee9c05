/*
 * Declares read-only access to web service attachment types: the full list, or one by an int id.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebserviceAttachmentTypeRepository
    {
        IList<WebserviceAttachmentTypeModel> GetAllWebserviceAttachmentType();
        WebserviceAttachmentTypeModel GetWebserviceAttachmentTypeByWebserviceAttachmentTypeID(int webserviceAttachmentType);
    }
}
