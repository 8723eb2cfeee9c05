/*
 * Entity for an equipment type with name, description, active flag and an external reference
 * string.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class EquipmentType:BaseModel<int?>
    {
        #region Properties

        [Key]
        public int EquipmentTypeID { get; set; }
        public string EquipmentTypeName { get; set; }
        public string EquipmentTypeDescription { get; set; }
        public bool IsActive { get; set; }
        public string ExternalReference { get; set; }

        #endregion
    }
}
