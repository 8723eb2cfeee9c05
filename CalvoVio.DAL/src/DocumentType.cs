/*
 * Entity for a named document type; IsActive and IsDeleted are both nullable, so each can be true,
 * false or null.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class DocumentType : BaseModel<int?>
    {
        [Key]
        public int DocumentTypeID { get; set; }
        public string DocumentTypeName { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsDeleted { get; set; }
    }
}
