/*
 * Describes a policy version item together with the item's code and name, its unit of measure, its
 * item group kind name, and internal and external prices.
 */
namespace CalvoVio.Model.DTO
{
    public class PolicyVersionItemWithModel
    {
        public int PolicyVersionItemID { get; set; }
        public int PolicyVersionID { get; set; }
        public int ItemID { get; set; }
        public int? ItemGroupKindID { get; set; }
        public int? Amount { get; set; }
        public string ItemDescription { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// Unlike the mapping model, the prices here are nullable decimals, so a missing price
        /// stays null instead of reading as 0.
        /// </summary>
        public decimal? ItemPrice { get; set; }
        public decimal? ItemPriceExternal { get; set; }
        public int? UnitOfMeasureID { get; set; }
        public string ItemGroupKindName { get; set; }
        public string UnitOfMeasureName { get; set; }
    }
}
