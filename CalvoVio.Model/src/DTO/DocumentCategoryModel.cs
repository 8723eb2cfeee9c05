/*
 * A document category with its name, description, active flag, audit fields and a nullable deleted
 * flag.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class DocumentCategoryModel
    {
        public int DocumentCategoryID { get; set; }
        public string CategoryName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// IsDeleted is nullable, unlike IsActive, so it can be null as well as false.
        /// </summary>
        public bool? IsDeleted { get; set; }
    }
}
