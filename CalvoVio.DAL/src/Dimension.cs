/*
 * Entity for a dimension with title, description, active and deleted flags, plus two optional
 * switches.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Dimension:BaseModel<int?>
    {
         [Key]
        public int DimensionID { get; set; }
        public string DimensionTitle { get; set; }
        public string DimensionDescription { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Nullable, so null is a third state apart from true and false; AllowUserWizard below
        /// works the same way.
        /// </summary>
        public bool? CopyDimensionValues { get; set; }
        public bool? AllowUserWizard { get; set; }
    }
}
