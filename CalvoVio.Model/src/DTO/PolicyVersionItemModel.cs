/*
 * Holds one item on a policy version (item, amount, item group kind, price and description), and
 * every field except the row ID is optional.
 */
namespace CalvoVio.Model.DTO
{
    public class PolicyVersionItemModel
    {
        public int PolicyVersionItemID { get; set; }
        public int? PolicyVersionID { get; set; }
        public int? ItemID { get; set; }
        public int? Amount { get; set; }
        public int? ItemGroupKindID { get; set; }
        public decimal? ItemPrice { get; set; }
        public string ItemDescription { get; set; }
    }
}
