/*
 * Holds one item group with a name, description, external reference and optional ItemGroupKindID
 * linking it to an ItemGroupKind, plus active, GroupItems and deleted flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class ItemGroup : CalvoVio.DAL.Entity.BaseModel<Nullable<int>>
    {
        [Key]
        public int ItemGroupID { get; set; }
        public string ItemGroupName { get; set; }
        public Nullable<int> ItemGroupKindID { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public string ExternalReference { get; set; }
        public Nullable<bool> GroupItems { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
