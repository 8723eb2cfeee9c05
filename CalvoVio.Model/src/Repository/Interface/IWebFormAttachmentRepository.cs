/*
 * Declares web form attachment access: a read keyed by source record, field and form ids together,
 * an add returning an int, and a delete by one id.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebFormAttachmentRepository
    {
        IList<WebFormAttachmentModel> GetWebFormAttachmentByFieldType(int sourceRecordid, int webformfieldid, int webformid);
        int AddNewWebformAttachment(WebFormAttachmentModel webformattachmentModel);
        bool DeleteWebFormAttachmentField(int roleId);
    }
}
