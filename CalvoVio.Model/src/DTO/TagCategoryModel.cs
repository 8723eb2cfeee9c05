/*
 * Holds one tag category with name, description, active and deleted flags, and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TagCategoryModel
    {
        public int TagCategoryID { get; set; }
        public string TagCategoryName { get; set; }
        public string TagCategoryDescription { get; set; }
        /// <summary>
        /// Nullable, unlike IsActive, so a category can have no deleted value at all.
        /// </summary>
        public Nullable<bool> IsDeleted { get; set; }
        public bool IsActive { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
    }
}
