/*
 * Links a user ID to a dimension value ID, with a nullable IsCopyDimensionValue flag.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class UserDimensionValue : BaseModel<int?>
    {
        [Key]
        public int UserDimensionValueID { get; set; }
        public int UserID { get; set; }
        public int DimensionValueID { get; set; }
        public Nullable<bool> IsCopyDimensionValue { get; set; } 
    }
}
