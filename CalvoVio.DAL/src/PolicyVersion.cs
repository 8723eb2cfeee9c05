/*
 * Three entity shapes describe a policy version and its item lines. PolicyVersion holds the
 * version header with its totals and its approval and signing flags. PolicyVersionItem holds one
 * item line, linked to its version by PolicyVersionID. PolicyVersionItemWithOtherData flattens an
 * item line together with the item's code, name, prices, group kind name and unit name. Only
 * PolicyVersion derives from BaseModel<int?>.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class PolicyVersion : BaseModel<int?>
    {
        [Key]
        public int PolicyVersionID { get; set; }
        public int? PolicyID { get; set; }
        public DateTime? PolicyVersionDate { get; set; }
        public string PublicComments { get; set; }
        public string ItemsComments { get; set; }
        public int? QuoteKindID { get; set; }
        /// <summary>
        /// The sum fields are decimal?, so adding them together gives null if any one is null:
        /// SumItems 100m plus a null SumItemsAdditions gives null, not 100m, unless each value is
        /// coalesced first.
        /// </summary>
        public decimal? SumItems { get; set; }
        public string PolicyVersionName { get; set; }
        public decimal? ManualDiscount { get; set; }
        public decimal? SumItemsAdditions { get; set; }
        public decimal? SumItemsDeductions { get; set; }
        public decimal? SumFlatPrice { get; set; }
        public bool? IsApproved { get; set; }
        public string SignaturePath { get; set; }
        public bool? IsSigned { get; set; }
        public decimal? SumRecurrentPrice { get; set; }

    }

    public class PolicyVersionItem
    {
        [Key]
        public int PolicyVersionItemID { get; set; }
        public int? PolicyVersionID { get; set; }
        public int? ItemID { get; set; }
        public int? Amount { get; set; }
        public int? ItemGroupKindID { get; set; }
        public decimal? ItemPrice { get; set; }
        public string ItemDescription { get; set; }
    }

    public class PolicyVersionItemWithOtherData
    {
        [Key]
        public int PolicyVersionItemID { get; set; }
        /// <summary>
        /// Unlike PolicyVersionItem, PolicyVersionID and ItemID are non-nullable here, so Entity
        /// Framework cannot load a row with null in either column into this shape.
        /// </summary>
        public int PolicyVersionID { get; set; }
        public int ItemID { get; set; }
        public int? ItemGroupKindID { get; set; }
        public int? Amount { get; set; }
        public string ItemDescription { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public decimal? ItemPrice { get; set; }
        public decimal? ItemPriceExternal { get; set; }
        public int? UnitOfMeasureID { get; set; }
        public string ItemGroupKindName { get; set; }
        public string UnitOfMeasureName { get; set; }
    }
}
