/*
 * Data contract for a catalogue item, linked to its group, VAT rate, unit of measure and type by
 * external references. Every member is optional and unordered, so elements are expected in
 * alphabetical order.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace CalvoVio.Webservice.Model.DTO
{
    [DataContract(Namespace = "")]
    public class ItemDetailsRequest
    {
        [DataMember]
        public string ItemName { get; set; }

        [DataMember]
        public string ExternalReference { get; set; }

        [DataMember]
        public string ItemDescription { get; set; }

        [DataMember]
        public string ItemGroupExternalReference { get; set; }

        [DataMember]
        public decimal ItemPrice { get; set; }

        [DataMember]
        public string VATRateExternalReference { get; set; }

        [DataMember]
        public decimal ItemPriceExternal { get; set; }

        [DataMember]
        public string UnitOfMeasureExternalReference { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public string ItemCode { get; set; }

        [DataMember]
        public string ItemTypeExternalReference { get; set; }

        /// <summary>
        /// Nullable, so a message can leave IsShortList unset, whereas an absent IsActive reads as
        /// false.
        /// </summary>
        [DataMember]
        public bool? IsShortList { get; set; }

        [DataMember]
        public string Comments { get; set; }

    }

}
