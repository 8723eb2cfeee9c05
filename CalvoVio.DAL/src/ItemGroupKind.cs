/*
 * Holds one kind that item groups point to through ItemGroupKindID, with a name, description and
 * active flag.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class ItemGroupKind : BaseModel<Nullable<int>>
    {
        [Key]
        public int ItemGroupKindID { get; set; }
        public string ItemGroupKindName { get; set; }
        public string ItemGroupDescription { get; set; }
        public bool IsActive { get; set; }
    }
}
