/*
 * Entity for an equipment item: brand and type links, model name, description, codes, prices, VAT
 * rate link, active and deleted flags, comments and an external reference.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class to handle Equipments
    /// </summary>
    public class Equipment:BaseModel<int?>
    {
        #region Properties

        [Key]
        public int EquipmentID { get; set; }
        /// <summary>
        /// Brand, type and VAT rate links are nullable, so an item can exist without them.
        /// </summary>
        public int? EquipmentBrandID { get; set; }
        public string EquipmentModelName { get; set; }
        public string EquipmentDescription { get; set; }
        public int? EquipmentTypeID { get; set; }
        public string EquipmentCode { get; set; }
        public string EquipmentTemplateCode { get; set; }
        /// <summary>
        /// EquipmentPrice is a plain decimal that starts at 0, while the external and investment
        /// prices below are nullable and start as null.
        /// </summary>
        public decimal EquipmentPrice { get; set; }
        //to handle vatrate
        public int? VATRateID { get; set; }
        public bool IsActive { get; set; }
        public decimal? EquipmentPriceExternal { get; set; }
        public string Comments { get; set; }
        public decimal? EquipmentInvestmentPrice { get; set; }
        public string ExternalReference { get; set; }
        public bool? IsDeleted { get; set; }




        #endregion

    }
}
