/*
 * Stores one version of a quote, linked to its quote by QuoteID, with its dates, comments,
 * equipment choice, price sums, and approval and signing state. Apart from the two int IDs and
 * Priority-free strings, every value here is nullable, so only QuoteVersionID and QuoteID always
 * hold a number.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class QuoteVersion : BaseModel<Nullable<int>>
    {
        [Key]
        public int QuoteVersionID { get; set; }
        /// <summary>
        /// QuoteID is a non-nullable int, so a new instance carries 0 until it is assigned.
        /// </summary>
        public int QuoteID { get; set; }
        public Nullable<System.DateTime> QuoteVersionDate { get; set; }
        public string ExternalReferenceVersion { get; set; }
        public string PublicComments { get; set; }
        public string ItemsComments { get; set; }
        public Nullable<int> QuoteKindID { get; set; }
        public Nullable<int> NewPrimaryEquipmentID { get; set; }
        public Nullable<int> NewPrimaryEquipmentSituationID { get; set; }
        public Nullable<int> PriceScaleTypeID { get; set; }
        /// <summary>
        /// Priority is Nullable&lt;bool&gt; here but a plain bool on QuoteVersionItemData, so
        /// copying between the two needs a value for null; GetValueOrDefault(), for example, gives
        /// false.
        /// </summary>
        public Nullable<bool> Priority { get; set; }
        public Nullable<decimal> ManualDiscount { get; set; }
        public Nullable<decimal> SumItems { get; set; }
        public Nullable<decimal> SumPlans { get; set; }
        public Nullable<decimal> SumPackage { get; set; }
        public Nullable<decimal> SumPrice { get; set; }
        public string QuoteVersionName { get; set; }
        public Nullable<decimal> CashPayOff { get; set; }
        public Nullable<decimal> SumItemsAdditions { get; set; }
        public Nullable<decimal> SumItemsDeductions { get; set; }
        public Nullable<decimal> NewPrimaryEquipmentPrice { get; set; }
        public Nullable<bool> IsApproved { get; set; }
        public Nullable<bool> IsSigned { get; set; }
        /// <summary>
        /// SignaturePath is a string kept beside IsSigned, and the class does not keep the two in
        /// step, so a signed version may have no path and an unsigned one may have a path.
        /// </summary>
        public string SignaturePath { get; set; }
        public Nullable<bool> AssignedToPolicy { get; set; }
        public Nullable<decimal> NewPrimaryEquipmentInvestmentPrice { get; set; }
        public Nullable<decimal> SumItemsAdditionsRecurring { get; set; }
        public Nullable<decimal> SumItemsAdditionsNotRecurring { get; set; }
        public string QuoteVersionSignee { get; set; }
        public string Remark { get; set; }
        public Nullable<int> PeriodID { get; set; }
        public Nullable<bool> IsFixed { get; set; }
    }
}
