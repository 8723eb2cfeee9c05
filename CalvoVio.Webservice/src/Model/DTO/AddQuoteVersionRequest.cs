/*
 * Data contract for a quote version sent to the service. It has the same shape as the fixed-quote
 * request, plus VendorRelationExternalReference, and carries quote version items, plans and
 * packages. Its elements are in no XML namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ServiceModel;

namespace CalvoVio.Webservice.Model.DTO
{
    [DataContract(Namespace = "")]
    public class AddQuoteVersionRequest
    {
        /// <summary>
        /// The ordered members come after all unordered ones, which are sorted alphabetically. For
        /// example, QuoteVersionPlans comes before QuoteExternalReference, which is followed by
        /// QuoteKindID. Omitting either required member makes deserialization fail.
        /// </summary>
        [DataMember(IsRequired = true, Order=1)]
        public string QuoteExternalReference { get; set; }

        [DataMember]
        public string VendorRelationExternalReference { get; set; }

        [DataMember]
        public DateTime? QuoteVersionDate { get; set; }

        [DataMember(IsRequired=true,Order=2)]
        public int QuoteKindID { get; set; }

        [DataMember]
        public string ExternalReferenceVersion { get; set; }

        [DataMember]
        public string PublicComments { get; set; }

        [DataMember]
        public string ItemsComments { get; set; }

        /// <summary>
        /// Required, but with no Order, so it keeps its alphabetical place right after
        /// NewPrimaryEquipmentPrice.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string NewPrimaryEquipmentReference { get; set; }

        /// <summary>
        /// Absent decimals, ints and bools arrive as 0 or false, so only the nullable members can
        /// show that a value was not sent.
        /// </summary>
        [DataMember]
        public decimal NewPrimaryEquipmentPrice { get; set; }

        [DataMember]
        public int NewPrimaryEquipmentSituationID { get; set; }

        [DataMember]
        public int? PriceScaleTypeID { get; set; }

        [DataMember]
        public bool Priority { get; set; }

        [DataMember]
        public decimal ManualDiscount { get; set; }

        [DataMember]
        public decimal CashPayOff { get; set; }

        [DataMember]
        public decimal SumPlans { get; set; }

        [DataMember]
        public decimal SumPackages { get; set; }

        [DataMember]
        public decimal SumItemsAdditions { get; set; }

        [DataMember]
        public decimal SumItemsDeductions { get; set; }

        [DataMember]
        public decimal SumPrice { get; set; }

        [DataMember]
        public bool IsApproved { get; set; }

        [DataMember]
        public bool IsSigned { get; set; }

        [DataMember]
        public string SignatureData { get; set; }

        [DataMember]
        public bool AssignedToPolicy { get; set; }

        /// <summary>
        /// When a list element is absent the property is null, so readers must check for null
        /// before iterating.
        /// </summary>
        [DataMember]
        public List<CalvoVio.Model.DTO.QuoteVersionItem> QuoteVersionItems { get; set; }

        [DataMember]
        public List<CalvoVio.Model.DTO.QuoteVersionPlan> QuoteVersionPlans { get; set; }

        [DataMember]
        public List<CalvoVio.Model.DTO.QuoteVersionPackage> QuoteVersionPackages { get; set; }

    }
}
