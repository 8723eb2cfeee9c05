/*
 * Names and describes one tag category; Tag rows carry the matching TagCategoryID. IsDeleted is
 * nullable, while IsActive is not.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class TagCategory : BaseModel<int?>
    {
        [Key]
        public int TagCategoryID { get; set; }
        public string TagCategoryName { get; set; }
        public string TagCategoryDescription { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public bool IsActive { get; set; }
    }
}
