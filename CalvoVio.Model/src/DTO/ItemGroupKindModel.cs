/*
 * Plain data holder for one item group kind: its id, name and description text, with nullable
 * creation and update stamps.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ItemGroupKindModel
    {
        public string ItemGroupDescription { get; set; }
        public int ItemGroupKindID { get; set; }
        public string ItemGroupKindName { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
