/*
 * A lookup row that pairs an attachment type ID with its name.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WebserviceAttachmentType
    {
        [Key]
        public int AttachmentTypeID { get; set; }
        public string AttachmentTypeName { get; set; }
    }
}
