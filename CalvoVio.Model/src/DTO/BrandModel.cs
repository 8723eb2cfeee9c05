/*
 * Describes a brand by name, description and external reference, with a non-nullable active flag,
 * a nullable deleted flag and nullable audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class BrandModel
    {
        public int BrandID { get; set; }
        public string BrandName { get; set; }
        public string BrandDescription { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public string ExternalReference { get; set; }
    }
}
