/*
 * Request data contract for an item, adding item fields to BaseRequestWebserviceModel; its group,
 * VAT rate, unit and item type are named by external reference strings.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract]
    public class RequestItemModel: BaseRequestWebserviceModel
    {
        [DataMember]
        public string ItemName { get; set; }

        [DataMember]
        public string ExternalReference { get; set; }

        [DataMember]
        public string ItemDescription { get; set; }

        [DataMember]
        public string ItemGroupExternalReference { get; set; }

        /// <summary>
        /// Prices are non-nullable decimals and read as 0 when missing.
        /// </summary>
        [DataMember]
        public decimal ItemPrice { get; set; }

        [DataMember]
        public string VATRateExternalReference { get; set; }

        [DataMember]
        public decimal ItemPriceExternal { get; set; }
        
        [DataMember]
        public string UnitOfMeasureExternalReference { get; set; }

        /// <summary>
        /// IsActive and IsShortList are nullable, so a missing value stays null rather than false,
        /// unlike IsActive on the equipment request.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }

        [DataMember]
        public string ItemCode { get; set; }

        [DataMember]
        public string ItemTypeExternalReference { get; set; }

        [DataMember]
        public bool? IsShortList { get; set; }

        [DataMember]
        public string Comments { get; set; }
    }
}
