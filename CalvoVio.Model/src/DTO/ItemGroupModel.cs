/*
 * Plain data holder for one item group: its name, description, active flag, optional kind id with
 * the kind's name beside it, a nullable GroupItems flag, an external reference and audit stamps.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ItemGroupModel
    {
        public int ItemGroupID { get; set; }
        public string ItemGroupName { get; set; }
        public int? ItemGroupKindID { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool? GroupItems { get; set; }
        public string ExternalReference { get; set; }
        public string ItemGroupKindName { get; set; }
    }
}
