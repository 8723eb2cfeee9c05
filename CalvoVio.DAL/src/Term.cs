/*
 * Names and describes one term. It has a non-nullable active flag and a nullable deleted flag that
 * may be unset.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class Term : BaseModel<int?>
    {
        [Key]
        public int TermID { get; set; }
        public string TermName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
