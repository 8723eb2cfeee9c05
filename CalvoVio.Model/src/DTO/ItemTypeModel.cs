/*
 * Plain data holder for one item type: its id, name, description, active flag, external reference
 * and nullable creation and update stamps.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ItemTypeModel
    {
        public int ItemTypeID { get; set; }
        public string ItemTypeName { get; set; }
        public bool IsActive { get; set; }
        public string ItemTypeDescription { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public string ExternalReference { get; set; }
    }
}
