/*
 * Holds one indicator category that Indicator rows refer to by IndicatorCategoryID, with name,
 * description, active and optional deleted flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class IndicatorCategory : BaseModel<Nullable<int>>
    {
        [Key]
        public int IndicatorCategoryID { get; set; }
        public string CategoryName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
