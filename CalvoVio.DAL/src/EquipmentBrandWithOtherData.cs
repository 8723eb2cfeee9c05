/*
 * Entity for an equipment brand with name, description, a plain active flag and a nullable deleted
 * flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class to handle equipment brands
    /// </summary>
    public class EquipmentBrandWithOtherData:BaseModel<int?>
    {
        #region Properties

        [Key]
        public int BrandID { get; set; }
        public string BrandName { get; set; }
        public string BrandDescription { get; set; }
        public bool IsActive { get; set; }
        public bool? IsDeleted { get; set; }

        #endregion
    }
}
