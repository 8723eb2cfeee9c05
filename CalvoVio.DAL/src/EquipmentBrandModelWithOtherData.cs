/*
 * Entity with no base class that widens the Equipment fields with brand name, type name, VAT rate
 * text and created and updated user and time fields; it has no ExternalReference.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class EquipmentBrandModelWithOtherData
    {
        #region Properties

        [Key]
        public int EquipmentID { get; set; }
        /// <summary>
        /// Unlike Equipment, EquipmentBrandID, EquipmentTypeID and VATRateID are plain ints here,
        /// so they cannot hold null.
        /// </summary>
        public int EquipmentBrandID { get; set; }
        public string EquipmentModelName { get; set; }
        public string EquipmentDescription { get; set; }
        public int EquipmentTypeID { get; set; }
        public string EquipmentCode { get; set; }
        public string EquipmentTemplateCode { get; set; }
        public decimal EquipmentPrice { get; set; }
        public string EquipmentBrandName { get; set; }
        public string EquipmentTypeName { get; set; }

        //to handle vatrate
        public string VATRate{ get; set; }
        public int VATRateID { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// Declared directly on this class, which has no base type; all four are nullable.
        /// </summary>
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public decimal? EquipmentPriceExternal { get; set; }
        public string Comments { get; set; }
        public decimal? EquipmentInvestmentPrice { get; set; }
        public bool? IsDeleted { get; set; }




        #endregion
    }
}
