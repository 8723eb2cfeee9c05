/*
 * Pairs an attachment type ID with its name.
 */
using System.Web;

namespace CalvoVio.Model.DTO
{
    public class WebserviceAttachmentTypeModel
    {
        public int AttachmentTypeID { get; set; }
        public string AttachmentTypeName { get; set; }
    }
}
