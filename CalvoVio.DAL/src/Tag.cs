/*
 * Names one tag within the category given by TagCategoryID. It has a non-nullable active flag and
 * a nullable deleted flag.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class Tag : BaseModel<int?>
    {
        [Key]
        public int TagID { get; set; }
        public string TagName { get; set; }
        public int TagCategoryID { get; set; }
        public bool IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
