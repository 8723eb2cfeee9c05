/*
 * A document group with its name, active flag, and who created or last changed it and when.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class DocumentGroupModel
    {
        public int DocumentGroupID { get; set; }
        public string DocumentGroupName { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
