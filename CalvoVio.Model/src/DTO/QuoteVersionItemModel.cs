using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provice the Quote Version Item Fields
    /// </summary>
    public class QuoteVersionItemModel
    {
        /// <summary>
        /// Get and Set the QuoteVersionItemID
        /// </summary>
        public int? QuoteVersionItemID { get; set; }
        /// <summary>
        /// Get and Set the QuoteVersionID
        /// </summary>
        public int? QuoteVersionID { get; set; }
        /// <summary>
        /// Get and Set the ItemID
        /// </summary>
        public int ItemID { get; set; }
        /// <summary>
        /// Get and Set the ItemGroupKindID
        /// </summary>
        public int? ItemGroupKindID { get; set; }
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
        /// Get and Set the ItemGroupKindName
        /// </summary>
        public string ItemGroupKindName { get; set; }
        /// <summary>
        /// Get and Set the UnitOfMeasureName
        /// </summary>
        public string UnitOfMeasureName { get; set; }
        /// <summary>
        /// Get and Set the CashPayoff
        /// </summary>
        public Nullable<bool> CashPayoff { get; set; }
    }
}
