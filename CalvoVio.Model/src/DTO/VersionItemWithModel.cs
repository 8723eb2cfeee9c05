/*
 * Flattens one item of a quote version together with its item, group-kind and unit-of-measure
 * details, so a single row carries both the IDs and their display names.
 */
namespace CalvoVio.Model.DTO
{
    public class VersionItemWithModel
    {
        public int QuoteVersionItemID { get; set; }
        public int QuoteVersionID { get; set; }
        public int ItemID { get; set; }
        public int? ItemGroupKindID { get; set; }
        public int? Amount { get; set; }
        public string ItemDescription { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// Both prices are nullable decimals, and ItemPriceExternal is stored on its own rather
        /// than derived from ItemPrice.
        /// </summary>
        public decimal? ItemPrice { get; set; }
        public decimal? ItemPriceExternal { get; set; }
        public int? UnitOfMeasureID { get; set; }
        public string ItemGroupKindName { get; set; }
        public string UnitOfMeasureName { get; set; }
        public bool? CashPayoff { get; set; }
        public bool? IsIncludeRecurrentPriceCalculation { get; set; }
    }
}
