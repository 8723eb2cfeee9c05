/*
 * Data contract for a fixed quote version sent to the service: its totals, approval and signature
 * flags, and lists of items, plans and packages. Its elements are in no XML namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ServiceModel;

namespace CalvoVio.Webservice.Model.DTO
{
    [DataContract(Namespace = "")]
    public class AddFixedQuoteVersionRequest
    {
        /// <summary>
        /// Members without Order are serialized first, in alphabetical order, and ordered members
        /// follow. So QuoteExternalReference (1) and then QuoteKindID (2) are the last two elements
        /// on the wire. A missing required member makes deserialization fail.
        /// </summary>
        [DataMember(IsRequired = true, Order=1)]
        public string QuoteExternalReference { get; set; }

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
        /// This member is required but has no Order, so it takes its alphabetical place between
        /// NewPrimaryEquipmentPrice and NewPrimaryEquipmentSituationID.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string NewPrimaryEquipmentReference { get; set; }

        /// <summary>
        /// A value-type member without IsRequired defaults to 0 or false when absent. Absence and
        /// zero therefore cannot be told apart, unlike with the nullable QuoteVersionDate and
        /// PriceScaleTypeID.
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
        /// Any of these lists that is left out of the message stays null rather than empty.
        /// </summary>
        [DataMember]
        public List<CalvoVio.Model.DTO.FixedQuoteVersionItem> FixedQuoteVersionItems { get; set; }

        [DataMember]
        public List<CalvoVio.Model.DTO.FixedQuoteVersionPlan> FixedQuoteVersionPlans { get; set; }

        [DataMember]
        public List<CalvoVio.Model.DTO.FixedQuoteVersionPackage> FixedQuoteVersionPackages { get; set; }


    }
}
