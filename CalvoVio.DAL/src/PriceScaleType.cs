/*
 * Two shapes describe price scale types. PriceScaleType is the BaseModel<int?> entity and carries
 * an optional PeriodID. PriceScalesTypesWithOtherData has no PeriodID, adds EquipmentTypeName, and
 * declares its own created and updated user and time fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class PriceScalesTypesWithOtherData
    {
        [Key]
        public int PriceScaleTypeID { get; set; }
        public string PriceScaleTypeName { get; set; }
        public string PriceScaleTypeDescription { get; set; }
        public int EquipmentTypeID { get; set; }
        public string EquipmentTypeName { get; set; }
        public int Duration { get; set; }
        public string PriceScaleTypeCode { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// These audit fields are declared directly in this class, since it has no base type,
        /// unlike PriceScaleType.
        /// </summary>
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }

    public class PriceScaleType : BaseModel<int?>
    {
        [Key]
        public int PriceScaleTypeID { get; set; }
        public string PriceScaleTypeName { get; set; }
        public string PriceScaleTypeDescription { get; set; }
        public int? PeriodID { get; set; }
        public int EquipmentTypeID { get; set; }
        public int Duration { get; set; }
        public string PriceScaleTypeCode { get; set; }
        public bool IsActive { get; set; }
    }
}
