/*
 * Holds one indicator in an indicator category, with a name, description, a required active flag
 * and an optional deleted flag.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
public class Indicator : BaseModel<Nullable<int>>
    {
        [Key]
        public int IndicatorID { get; set; }
        public int IndicatorCategoryID { get; set; }
        public string IndicatorName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
