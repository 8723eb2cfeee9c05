/*
 * Names one unit of measure with an external reference. Both IsActive and IsDeleted are nullable,
 * so either may be unset.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class UnitOfMeasure : BaseModel<int?>
    {
        [Key]
        public int UnitOfMeasureID { get; set; }
        public string UnitOfMeasureName { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public string ExternalReference { get; set; }
    }
}
