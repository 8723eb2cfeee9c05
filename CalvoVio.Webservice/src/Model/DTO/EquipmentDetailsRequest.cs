/*
 * Data contract for one piece of equipment. It links to its type, brand and VAT rate by external
 * references and carries internal, external and investment prices. No member is required or
 * ordered, so elements are expected alphabetically, absent decimals and bools arrive as 0 or
 * false, and absent strings stay null.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace CalvoVio.Webservice.Model.DTO
{
    [DataContract(Namespace = "")]
    public class EquipmentDetailsRequest
    {
        [DataMember]
        public string ExternalReference { get; set; }

        [DataMember]
        public string EquipmentTypeExternalReference { get; set; }

        [DataMember]
        public string EquipmentBrandExternalReference { get; set; }

        [DataMember]
        public string EquipmentDescription { get; set; }

        [DataMember]
        public string EquipmentModelName { get; set; }

        [DataMember]
        public string EquipmentCode { get; set; }

        [DataMember]
        public string EquipmentTemplateCode { get; set; }

        [DataMember]
        public string Comments { get; set; }

        [DataMember]
        public decimal EquipmentPrice { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public decimal EquipmentPriceExternal { get; set; }

        [DataMember]
        public decimal EquipmentInvestmentPrice { get; set; }

        [DataMember]
        public string VATRateExternalReference { get; set; }
    }
}
