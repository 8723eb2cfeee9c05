namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

/// <summary>
/// Holds one item with a code, name, description, internal and external price, and optional type,
/// group, VAT rate and unit of measure references, plus active, short list, recurrent price and
/// deleted flags.
/// </summary>
public class Item : BaseModel<Nullable<int>>
    {
        [Key]
        public int ItemID { get; set; }
        public string ItemName { get; set; }
        public string ItemCode { get; set; }
        public Nullable<int> ItemTypeID { get; set; }
        public string ItemDescription { get; set; }
        public Nullable<int> ItemGroupID { get; set; }
        /// <summary>
        /// ItemPrice and ItemPriceExternal are both nullable decimals, so an item may have neither
        /// price set.
        /// </summary>
        public Nullable<decimal> ItemPrice { get; set; }
        public Nullable<int> VATRateID { get; set; }
        public Nullable<decimal> ItemPriceExternal { get; set; }
        public Nullable<int> UnitOfMeasureID { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsShortList { get; set; }
        public string Comments { get; set; }
        public string ExternalReference { get; set; }
        public Nullable<bool> IsIncludeRecurrentPriceCalculation { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
