using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provice the Quote Version Item Mapping Fields
    /// </summary>
    public class QuoteVersionItemMappingDataModel
    {
        /// <summary>
        /// Get and Set the QuoteVersionItemMappingID
        /// </summary>
        public int? QuoteVersionItemMappingID { get; set; }
        /// <summary>
        /// Get and Set the QuoteVersionID
        /// </summary>
        public int? QuoteVersionID { get; set; }
        /// <summary>
        /// Get and Set the ItemID
        /// </summary>
        public int ItemID { get; set; }
        /// <summary>
        /// Get and Set the ItemGroupID
        /// </summary>
        public int ItemGroupID { get; set; }
        /// <summary>
        /// Get and Set the Amount
        /// </summary>
        public int? Amount { get; set; }
        /// <summary>
        /// Get and Set the ItemDescription
        /// </summary>
        public string ItemDescription { get; set; }
        /// <summary>
        /// Get and Set the ItemCode
        /// </summary>
        public string ItemCode { get; set; }
        /// <summary>
        /// Get and Set the ItemName
        /// </summary>
        public string ItemName { get; set; }
        /// <summary>
        /// Get and Set the ItemPrice
        /// </summary>
        public decimal ItemPrice { get; set; }
        /// <summary>
        /// Get and Set the ItemPriceExternal
        /// </summary>
        public decimal ItemPriceExternal { get; set; }
        /// <summary>
        /// Get and Set the UnitOfMeasureID
        /// </summary>
        public int UnitOfMeasureID { get; set; }
        /// <summary>
        /// Get and Set the ItemGroupName
        /// </summary>
        public string ItemGroupName { get; set; }
        /// <summary>
        /// Get and Set the UnitOfMeasureName
        /// </summary>
        public string UnitOfMeasureName { get; set; }
        /// <summary>
        /// Get and Set the IndexOfItem
        /// </summary>
        public int IndexOfItem { get; set; }
        /// <summary>
        /// Get and Set the CashPayoff
        /// </summary>
        public Nullable<bool> CashPayoff { get; set; }
        /// <summary>
        /// gets and sets the IsIncludeRecurrentPriceCalculation
        /// </summary>
        public Nullable<bool> IsIncludeRecurrentPriceCalculation { get; set; }
    }
}
