/*
 * Attaches a file path and a name to a package by PackageID, with a required attachment type ID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class PackageAttachment : BaseModel<int?>
    {
        [Key]
        public int PackageAttachmentID { get; set; }
        public string PackageAttachmentPath { get; set; }
        public int PackageID { get; set; }
        public string AttachmentName { get; set; }
        public int AttachmentTypeID { get; set; }
    }
}
