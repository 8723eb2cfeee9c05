/*
 * A dimension with its title, description, active and deleted flags, audit fields and two optional
 * options.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class DimensionModel
    {
        public int DimensionID { get; set; }
        public string DimensionTitle { get; set; }
        public string DimensionDescription { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        /// <summary>
        /// These two flags are nullable, so an unset one stays null, which is not the same as
        /// false.
        /// </summary>
        public bool? CopyDimensionValues { get; set; }
        public bool? AllowUserWizard { get; set; }
    }
}
