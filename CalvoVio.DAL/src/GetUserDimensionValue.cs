/*
 * Holds one row pairing a user with a dimension value, with the value's name and the dimension's
 * title and ID; unlike most entities here it has no base class.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class GetUserDimensionValue
    {
        [Key]
        public int UserDimensionValueID { get; set; }
        public int UserID { get; set; }
        public int DimensionValueID { get; set; }
        public string Name { get; set; }
        public string DimensionTitle { get; set; }
        public Nullable<bool> IsCopyDimensionValue { get; set; }
        public Nullable<int> DimensionID { get; set; }
    }
}
