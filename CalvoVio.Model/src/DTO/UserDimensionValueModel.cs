/*
 * Links a user to one dimension value, with the value's name, its dimension ID and title, a copy
 * flag and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class UserDimensionValueModel
    {
        public int UserDimensionValueID { get; set; }
        public int UserID { get; set; }
        public int DimensionValueID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable while DimensionValueID is not, so the dimension may be absent.
        /// </summary>
        public Nullable<int> DimensionID { get; set; }
        public string DimensionTitle { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<bool> IsCopyDimensionValue { get; set; }
    }
}
