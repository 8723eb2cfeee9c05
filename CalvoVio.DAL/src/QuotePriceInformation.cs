/*
 * Carries the price figures of one quote version, keyed by QuoteVersionID, as a flat shape that
 * does not derive from BaseModel. Most of its fields repeat the sums held on QuoteVersion, with
 * QuoteKindName and EquipmentPrice added beside them.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class QuotePriceInformation
    {
        [Key]
        public int QuoteVersionID { get; set; }
        /// <summary>
        /// Every amount is a nullable decimal, so with C# lifted operators a single null makes a
        /// sum null; for example, 100m + null is null.
        /// </summary>
        public Nullable<decimal> SumItems { get; set; }
        public Nullable<decimal> SumItemsAdditions { get; set; }
        public Nullable<decimal> SumItemsDeductions { get; set; }
        public Nullable<int> QuoteKindID { get; set; }
        public Nullable<decimal> SumPackage { get; set; }
        public Nullable<decimal> SumPlans { get; set; }
        public Nullable<decimal> SumPrice { get; set; }
        public string QuoteKindName { get; set; }
        public Nullable<decimal> EquipmentPrice { get; set; }
        public Nullable<int> NewPrimaryEquipmentID { get; set; }
        public Nullable<decimal> ManualDiscount { get; set; }
        public Nullable<decimal> CashPayOff { get; set; }
        public Nullable<decimal> SumItemsAdditionsRecurring { get; set; }
        public Nullable<decimal> SumItemsAdditionsNotRecurring { get; set; }
    }
}
