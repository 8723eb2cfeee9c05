/*
 * Carries one equipment record, mixing its own fields with looked-up names for brand, type and VAT
 * rate, together with an active flag, a nullable deleted flag and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class EquipmentModel
    {
        public int EquipmentID { get; set; }
        public int? EquipmentBrandID { get; set; }
        public string EquipmentModelName { get; set; }
        public string EquipmentDescription { get; set; }
        public int? EquipmentTypeID { get; set; }
        public string EquipmentCode { get; set; }
        public string EquipmentTemplateCode { get; set; }
        /// <summary>
        /// EquipmentPrice is a plain decimal, so an unset price reads as 0, whereas
        /// EquipmentPriceExternal and EquipmentInvestmentPrice are nullable and can tell unset
        /// apart from zero.
        /// </summary>
        public decimal EquipmentPrice { get; set; }
        public string EquipmentBrandName { get; set; }
        public string EquipmentTypeName { get; set; }
        /// <summary>
        /// VATRate is text while VATRateID is a nullable number; nothing in this class keeps the
        /// two in step.
        /// </summary>
        public string VATRate { get; set; }
        public int? VATRateID { get; set; }
        public bool IsActive { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public decimal? EquipmentPriceExternal { get; set; }
        public string Comments { get; set; }
        public decimal? EquipmentInvestmentPrice { get; set; }
        public string ExternalReference { get; set; }
        public bool? IsDeleted { get; set; }


    }
}
