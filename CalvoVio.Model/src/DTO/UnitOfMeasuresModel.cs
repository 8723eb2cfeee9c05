/*
 * Holds one unit of measure with its name, nullable deleted and active flags, an external
 * reference and audit fields.
 */
using System;
namespace CalvoVio.Model.DTO
{
    public class UnitOfMeasuresModel
    {
        public int UnitOfMeasureID { get; set; }
        public string UnitOfMeasureName { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        /// <summary>
        /// Nullable here, unlike the plain bool IsActive of TagModel.
        /// </summary>
        public Nullable<bool> IsActive { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public string ExternalReference { get; set; }
        public Nullable<int> CreatedUser { get; set; }
    }
}
