/*
 * Describes an attachment type by ID and name, with nullable active and deleted flags and nullable
 * audit timestamps and user IDs.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class AttachmentTypeModel
    {
        public int AttachmentTypeID { get; set; }
        public string AttachmentTypeName { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
