/*
 * Describes one item line on a policy version: its item group, unit of measure, internal and
 * external prices, amount and position index.
 */
namespace CalvoVio.Model.DTO
{
    public class PolicyVersionItemMappingDataModel
    {
        /// <summary>
        /// Both IDs are nullable, so a row can be built without them.
        /// </summary>
        public int? PolicyVersionItemMappingID { get; set; }
        public int? PolicyVersionID { get; set; }
        public int ItemID { get; set; }
        public int ItemGroupID { get; set; }
        public int? ItemGroupKindID { get; set; }
        public int? Amount { get; set; }
        public string ItemDescription { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public decimal ItemPrice { get; set; }
        public decimal ItemPriceExternal { get; set; }
        public int UnitOfMeasureID { get; set; }
        public string ItemGroupName { get; set; }
        public string UnitOfMeasureName { get; set; }
        /// <summary>
        /// IndexOfItem is a plain int and reads as 0 when it has not been set.
        /// </summary>
        public int IndexOfItem { get; set; }
    }
}
