/*
 * A gender entry with its name, active and deleted flags, and who created or last changed it and
 * when.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class GenderModel
    {
        public int GenderID { get; set; }
        public string GenderName { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
