/*
 * Holds one term with its name, description, a non-nullable IsActive flag, a nullable IsDeleted
 * flag and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TermModel
    {
        public int TermID { get; set; }
        public string TermName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
    }
}
