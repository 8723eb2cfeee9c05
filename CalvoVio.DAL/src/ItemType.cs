/*
 * Holds one item type that Item rows may reference through ItemTypeID, with name, description,
 * external reference and active flag.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class ItemType : BaseModel<Nullable<int>>
    {
        [Key]
        public int ItemTypeID { get; set; }
        public string ItemTypeName { get; set; }
        public string ItemTypeDescription { get; set; }
        public bool IsActive { get; set; }
        public string ExternalReference { get; set; }
    }

}
