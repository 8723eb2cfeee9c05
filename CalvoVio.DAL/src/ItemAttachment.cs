/*
 * Records one file attached to an item, with its path, attachment name, owning ItemID and a
 * required attachment type ID.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class ItemAttachment : BaseModel<Nullable<int>>
    {
        [Key]
        public int ItemAttachmentID { get; set; }
        public string ItemAttachmentPath { get; set; }
        public int ItemID { get; set; }
        public string AttachmentName { get; set; }
        public int AttachmentTypeID { get; set; }
    }
}
