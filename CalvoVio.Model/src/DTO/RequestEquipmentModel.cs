/*
 * Request data contract for an equipment record, adding equipment fields to
 * BaseRequestWebserviceModel; the related type, brand and VAT rate are named by external reference
 * strings.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract]
    public class RequestEquipmentModel: BaseRequestWebserviceModel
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

        /// <summary>
        /// The three prices are non-nullable decimals, so a value missing from the input stays 0.
        /// </summary>
        [DataMember]
        public decimal EquipmentPrice { get; set; }

        /// <summary>
        /// Plain bool, so a missing value reads as false.
        /// </summary>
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
