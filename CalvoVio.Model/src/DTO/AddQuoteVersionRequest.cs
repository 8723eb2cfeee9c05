using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// An empty Namespace makes every serialized element unqualified, so the receiving service must
    /// read names without an XML namespace.
    /// </summary>
    [DataContract(Namespace = "")]
    public class AddQuoteVersionRequest : BaseRequestWebserviceModel
    {
        /// <summary>
        /// 1. Required.
        /// The external reference of the quote.
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        public string QuoteExternalReference { get; set; }

        /// <summary>
        /// The external reference of the vendor relation.
        /// </summary>
        [DataMember]
        public string VendorRelationExternalReference { get; set; }

        /// <summary>
        /// The quote version date.
        /// </summary>
        [DataMember]
        public DateTime? QuoteVersionDate { get; set; }

        /// <summary>
        /// 2. Required.
        /// The quote kind ID.
        /// </summary>
        [DataMember(IsRequired = true, Order = 2)]
        public int QuoteKindID { get; set; }

        /// <summary>
        /// This is a reference used to link automatically the lead to the quote.
        /// </summary>
        [DataMember]
        public string ExternalReferenceVersion { get; set; }

        /// <summary>
        /// Comments visible by the customer.
        /// </summary>
        [DataMember]
        public string PublicComments { get; set; }

        /// <summary>
        /// All comments of each item of the quote version.
        /// </summary>
        [DataMember]
        public string ItemsComments { get; set; }

        /// <summary>
        /// 3. Required.
        /// The primary equipment reference new.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string NewPrimaryEquipmentReference { get; set; }

        /// <summary>
        /// The new primary equipment price.
        /// </summary>
        [DataMember]
        public decimal NewPrimaryEquipmentPrice { get; set; }

        /// <summary>
        /// The new primary equipment situation ID.
        /// </summary>
        [DataMember]
        public int NewPrimaryEquipmentSituationID { get; set; }

        /// <summary>
        /// The price scale type ID.
        /// </summary>
        [DataMember]
        public int? PriceScaleTypeID { get; set; }

        /// <summary>
        /// Set true to priority the client in client/policy matching analyze.
        /// </summary>
        [DataMember]
        public bool Priority { get; set; }

        /// <summary>
        /// The manual discount to add to the total in tooltip.
        /// </summary>
        [DataMember]
        public decimal ManualDiscount { get; set; }

        /// <summary>
        /// The cash pay off of the tooltip.
        /// </summary>
        [DataMember]
        public decimal CashPayOff { get; set; }

        /// <summary>
        /// Used for silverlight only, to set the real price of the plan in the quote.
        /// </summary>
        [DataMember]
        public decimal SumPlans { get; set; }

        /// <summary>
        /// Used for silverlight only, to set the real price of the packages in the quote.
        /// </summary>
        [DataMember]
        public decimal SumPackages { get; set; }

        /// <summary>
        /// Used for silverlight only, to set the real price of the items in the quote.
        /// </summary>
        [DataMember]
        public decimal SumItemsAdditions { get; set; }

        /// <summary>
        /// Used for silverlight only, to set the real deduction of the items in the quote.
        /// </summary>
        [DataMember]
        public decimal SumItemsDeductions { get; set; }

        /// <summary>
        /// Used for silverlight only, to set the real total price of the quote.
        /// </summary>
        [DataMember]
        public decimal SumPrice { get; set; }

        /// <summary>
        /// Is the quote approved.
        /// </summary>
        [DataMember]
        public bool IsApproved { get; set; }

        /// <summary>
        /// Is the quote signed?
        /// </summary>
        [DataMember]
        public bool IsSigned { get; set; }

        /// <summary>
        /// Used for silverlight only, is the quote really signed or is it just an approval?
        /// </summary>
        [DataMember]
        public string SignatureData { get; set; }

        /// <summary>
        /// Set to true if it's to assign on the policy.
        /// </summary>
        [DataMember]
        public bool AssignedToPolicy { get; set; }

        /// <summary>
        /// Incoming data that lacks any of these three list elements fails to deserialize. A null
        /// list is still written as an element.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<QuoteVersionItem> QuoteVersionItems { get; set; }
        
        [DataMember(IsRequired = true)]
        public List<QuoteVersionPlan> QuoteVersionPlans { get; set; }

        [DataMember(IsRequired = true)]
        public List<QuoteVersionPackage> QuoteVersionPackages { get; set; }

        [DataMember]
        public List<FixedQuoteVersionItem> FixedQuoteVersionItems { get; set; }

        [DataMember]
        public List<FixedQuoteVersionPlan> FixedQuoteVersionPlans { get; set; }

        [DataMember]
        public List<FixedQuoteVersionPackage> FixedQuoteVersionPackages { get; set; }
    }
}
