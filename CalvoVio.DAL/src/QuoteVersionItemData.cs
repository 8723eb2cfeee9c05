/*
 * Gives a wider read shape of a quote version: it repeats the QuoteVersion fields and adds an
 * equipment brand, an equipment price and an equipment investment price. It has no
 * AssignedToPolicy field, and Priority is a plain bool rather than nullable. Mapping from
 * QuoteVersion therefore needs a rule for a null Priority and drops the policy flag.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class QuoteVersionItemData : BaseModel<Nullable<int>>
    {
        [Key]
        public int QuoteVersionID { get; set; }
        public int QuoteID { get; set; }
        public string QuoteVersionName { get; set; }
        public Nullable<System.DateTime> QuoteVersionDate { get; set; }
        public string ExternalReferenceVersion { get; set; }
        public string PublicComments { get; set; }
        public string ItemsComments { get; set; }
        public Nullable<int> QuoteKindID { get; set; }
        public Nullable<int> NewPrimaryEquipmentID { get; set; }
        public Nullable<int> NewPrimaryEquipmentSituationID { get; set; }
        public Nullable<int> PriceScaleTypeID { get; set; }
        /// <summary>
        /// Because Priority is non-nullable, it reads false both when stored as false and when
        /// never set, so this type cannot tell those two cases apart.
        /// </summary>
        public bool Priority { get; set; }
        public Nullable<decimal> ManualDiscount { get; set; }
        public Nullable<decimal> SumItems { get; set; }
        public Nullable<decimal> SumPlans { get; set; }
        public Nullable<decimal> SumPackage { get; set; }
        public Nullable<decimal> SumPrice { get; set; }
        public Nullable<decimal> CashPayOff { get; set; }
        public Nullable<decimal> SumItemsAdditions { get; set; }
        public Nullable<decimal> SumItemsDeductions { get; set; }
        public Nullable<decimal> NewPrimaryEquipmentPrice { get; set; }
        public Nullable<bool> IsApproved { get; set; }
        public Nullable<bool> IsSigned { get; set; }
        public string SignaturePath { get; set; }
        public Nullable<decimal> NewPrimaryEquipmentInvestmentPrice { get; set; }
        public Nullable<decimal> SumItemsAdditionsRecurring { get; set; }
        public Nullable<decimal> SumItemsAdditionsNotRecurring { get; set; }
        public string QuoteVersionSignee { get; set; }
        public string Remark { get; set; }
        public Nullable<int> PeriodID { get; set; }
        public Nullable<bool> IsFixed { get; set; }
        /// <summary>
        /// EquipmentPrice and EquipmentInvestmentPrice sit beside NewPrimaryEquipmentPrice and
        /// NewPrimaryEquipmentInvestmentPrice, and this class does nothing to relate the two pairs.
        /// </summary>
        public Nullable<int> EquipmentBrandID { get; set; }
        public Nullable<decimal> EquipmentPrice { get; set; }
        public Nullable<decimal> EquipmentInvestmentPrice { get; set; }
    }
}
