namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provide the Quote Price Information fields
    /// </summary>
    public class QuotePriceInformationModel
    {
        /// <summary>
        /// Get and Set the QuoteVersionID
        /// </summary>
        public int QuoteVersionID { get; set; }
        /// <summary>
        /// Get and Set the SumItems
        /// </summary>
        public decimal? SumItems { get; set; }
        /// <summary>
        /// Get and Set the SumItemsAdditions
        /// </summary>
        public decimal? SumItemsAdditions { get; set; }
        /// <summary>
        /// Get and Set the SumItemsDeductions
        /// </summary>
        public decimal? SumItemsDeductions { get; set; }
        /// <summary>
        /// Get and Set the QuoteKindID
        /// </summary>
        public int? QuoteKindID { get; set; }
        /// <summary>
        /// Get and Set the SumPackage
        /// </summary>
        public decimal? SumPackage { get; set; }
        /// <summary>
        /// Get and Set the SumPlans
        /// </summary>
        public decimal? SumPlans { get; set; }
        /// <summary>
        /// Get and Set the SumPrice
        /// </summary>
        public decimal? SumPrice { get; set; }
        /// <summary>
        /// Get and Set the QuoteKindName
        /// </summary>
        public string QuoteKindName { get; set; }
        /// <summary>
        /// Get and Set the EquipmentPrice
        /// </summary>
        public decimal? EquipmentPrice { get; set; }
        /// <summary>
        /// Get and Set the NewPrimaryEquipmentID
        /// </summary>
        public int? NewPrimaryEquipmentID { get; set; }
        /// <summary>
        /// Get and Set the ManualDiscount
        /// </summary>
        public decimal? ManualDiscount { get; set; }
        /// <summary>
        /// Get and Set the CashPayOff
        /// </summary>
        public decimal? CashPayOff { get; set; }
        /// <summary>
        /// Get and Set the SumItemsAdditionsRecurring
        /// </summary>
        public decimal? SumItemsAdditionsRecurring { get; set; }
        /// <summary>
        /// Get and Set the SumItemsAdditionsNotRecurring
        /// </summary>
        public decimal? SumItemsAdditionsNotRecurring { get; set; }
    }
}
