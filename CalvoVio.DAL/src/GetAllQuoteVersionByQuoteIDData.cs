/*
 * Quote version entity on BaseModel<Int32?>, keyed by QuoteVersionID and tied to its quote by the
 * required QuoteID. Besides ids and comments, it holds the version's money totals as nullable
 * decimals, plus approval, signing and fixed flags.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAllQuoteVersionByQuoteIDData : BaseModel<Int32?>
    {
        [Key]
        public int QuoteVersionID { get; set; }

        public int QuoteID { get; set; }

        /// <summary>
        /// QuoteCategoryID and CategoryName sit side by side, and either may be null.
        /// </summary>
        public int? QuoteCategoryID { get; set; }
        public string CategoryName { get; set; }

        public DateTime? QuoteVersionDate { get; set; }

        public string ExternalReferenceVersion { get; set; }

        public string PublicComments { get; set; }

        public string ItemsComments { get; set; }

        public int? QuoteKindID { get; set; }

        public int? NewPrimaryEquipmentID { get; set; }

        public int? NewPrimaryEquipmentSituationID { get; set; }

        public int? PriceScaleTypeID { get; set; }

        /// <summary>
        /// Priority is a plain bool that defaults to false, while IsApproved, IsSigned and IsFixed
        /// are nullable.
        /// </summary>
        public bool Priority { get; set; }

        /// <summary>
        /// Every sum and price here is a nullable decimal, so null means no value rather than zero,
        /// and callers that add them must handle null.
        /// </summary>
        public decimal? ManualDiscount { get; set; }

        public decimal? SumItems { get; set; }

        public decimal? SumPlans { get; set; }

        public decimal? SumPackage { get; set; }

        public decimal? SumPrice { get; set; }

        public string QuoteVersionName { get; set; }

        public decimal? CashPayOff { get; set; }

        public decimal? SumItemsAdditions { get; set; }

        public decimal? SumItemsDeductions { get; set; }

        public decimal? NewPrimaryEquipmentPrice { get; set; }

        public bool? IsApproved { get; set; }

        public bool? IsSigned { get; set; }

        public string QuoteKindName { get; set; }

        public decimal? NewPrimaryEquipmentInvestmentPrice { get; set; }

        public decimal? SumItemsAdditionsRecurring { get; set; }

        public decimal? SumItemsAdditionsNotRecurring { get; set; }

        public int? PeriodID { get; set; }
        public bool? IsFixed { get; set; }
    }
}
