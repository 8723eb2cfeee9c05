/*
 * Holds one item row joined with its group and group kind names; every ID and the price are
 * non-nullable, and it has no base class.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    public class ItemDataWithOtherData
    {
        [Key]
        public int ItemID { get; set; }
        public decimal ItemPrice { get; set; }
        public string ItemName { get; set; }
        public int ItemGroupKindID { get; set; }
        public string ItemGroupKindName { get; set; }
        public int ItemGroupID { get; set; }
        public string ItemGroupName { get; set; }
    }
}
