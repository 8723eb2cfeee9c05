/*
 * Carries one quote version item joined with readable data. This covers item code, name and
 * description, item group kind name, unit of measure name, prices and two nullable flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class VersionItemWithOtherData
    {

        #region Other Database columns
        [Key]
        public int QuoteVersionItemID { get; set; }
        public int QuoteVersionID { get; set; }
        public int ItemID { get; set; }
        public Nullable<int> ItemGroupKindID { get; set; }
        /// <summary>
        /// Amount is a nullable int, so quantities are whole numbers or unset. ItemPrice,
        /// ItemPriceExternal and ExternalItemPrice are three separate nullable decimals.
        /// </summary>
        public Nullable<int> Amount { get; set; }
        public string ItemDescription { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public Nullable<decimal> ItemPrice { get; set; }
        public Nullable<decimal> ItemPriceExternal { get; set; }
        public Nullable<int> UnitOfMeasureID { get; set; }
        public string ItemGroupKindName { get; set; }
        public string UnitOfMeasureName { get; set; }
        public Nullable<bool> CashPayoff { get; set; }
        public Nullable<bool> IsIncludeRecurrentPriceCalculation { get; set; }
        public Nullable<decimal> ExternalItemPrice { get; set; }
        #endregion

    }
}
