/*
 * Plain data holder for one item attachment: its stored path and name, its attachment type as id
 * and name, the item's id and name, and nullable creation and update stamps.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ItemAttachmentModel
    {
        public int ItemAttachmentID { get; set; }
        public int ItemID { get; set; }
        public string ItemAttachmentPath { get; set; }
        public string AttachmentName { get; set; }
        public int AttachmentTypeID { get; set; }
        public string AttachmentTypeName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public string ItemName { get; set; }
    }
}
