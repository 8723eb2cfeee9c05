/*
 * Flat row holding an item with its group and the group's kind, names beside ids; ItemPrice here
 * is a required decimal, not nullable.
 */
namespace CalvoVio.Model.DTO
{
    public class ItemDataWithOtherDataModel
    {
        public int ItemGroupID { get; set; }
        public int ItemGroupKindID { get; set; }
        public string ItemGroupKindName { get; set; }
        public string ItemGroupName { get; set; }
        public int ItemID { get; set; }
        public string ItemName { get; set; }
        public decimal ItemPrice { get; set; }
    }
}
