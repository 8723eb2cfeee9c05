/*
 * Plain data holder for one item: its group, type, unit of measure and VAT rate as nullable ids,
 * code, description, two prices, flags, an external reference and audit stamps. The name fields
 * after IsDeleted and ItemGroupKindID carry looked-up values beside those ids.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ItemModel
    {
        public int? ItemGroupID { get; set; }
        public string ItemName { get; set; }
        public string ItemCode { get; set; }
        public int? ItemTypeID { get; set; }
        public int ItemID { get; set; }
        /// <summary>
        /// ItemPrice and ItemPriceExternal are separate nullable prices, so either can be absent on
        /// its own.
        /// </summary>
        public decimal? ItemPrice { get; set; }
        public int? UnitOfMeasureID { get; set; }
        public decimal? ItemPriceExternal { get; set; }
        public int? VATRateID { get; set; }
        public string ItemDescription { get; set; }
        /// <summary>
        /// Every flag in this class is a nullable bool, so a reader must handle null apart from
        /// false.
        /// </summary>
        public bool? IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool? IsShortList { get; set; }
        public string Comments { get; set; }
        public string ExternalReference { get; set; }
        public bool? IsIncludeRecurrentPriceCalculation { get; set; }
        public bool? IsDeleted { get; set; }
        public string ItemTypeName { get; set; }
        public string ItemGroupName { get; set; }
        public string UnitOfMeasureName { get; set; }
        public string VATRateName { get; set; }
        public int? ItemGroupKindID { get; set; }
    }
}
