/*
 * Carries one version of a policy: its date and comments, its quote kind, item sums split into
 * additions, deductions, flat and recurrent price, a manual discount, approval and signature
 * state, and two lists of related records.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class PolicyVersionModel
    {
        public int PolicyVersionID { get; set; }
        public int? PolicyID { get; set; }
        public DateTime? PolicyVersionDate { get; set; }
        public string PublicComments { get; set; }
        public string ItemsComments { get; set; }
        public int? QuoteKindID { get; set; }
        /// <summary>
        /// The sums are stored values only; the class neither adds them up nor applies
        /// ManualDiscount.
        /// </summary>
        public decimal? SumItems { get; set; }
        public string PolicyVersionName { get; set; }
        public decimal? ManualDiscount { get; set; }
        public decimal? SumItemsAdditions { get; set; }
        public decimal? SumItemsDeductions { get; set; }
        public decimal? SumFlatPrice { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string QuoteKindName { get; set; }
        public bool? IsApproved { get; set; }
        public string SignaturePath { get; set; }
        public bool? IsSigned { get; set; }
        /// <summary>
        /// Neither list has an initializer, so both stay null until assigned.
        /// </summary>
        public IList<QuoteVersionAssignPolicyModel> assignpolicyModel { get; set; }
        public IList<PolicyVersionSelectDataModel> policyversionselectListModel { get; set; }
        public decimal? SumRecurrentPrice { get; set; }
    }
}
