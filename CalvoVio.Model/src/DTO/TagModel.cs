/*
 * Holds one tag with its category ID and name, flags, audit fields and a count.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TagModel
    {
        public int TagID { get; set; }
        public string TagName { get; set; }
        public int TagCategoryID { get; set; }
        public string TagCategoryName { get; set; }
        public bool IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        /// <summary>
        /// Plain int set by the caller; this class does not compute it, and it defaults to 0.
        /// </summary>
        public int TagCount { get; set; }
    }
}
