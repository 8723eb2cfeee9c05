/*
 * Defines a price scale type: its name, description and code, the equipment type it belongs to by
 * ID and name, a duration, an optional period, and an active flag.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class PriceScaleTypeModel
    {
        public int PriceScaleTypeID { get; set; }

        public string PriceScaleTypeName { get; set; }

        public string PriceScaleTypeDescription { get; set; }

        public int EquipmentTypeID { get; set; }

        public string EquipmentTypeName { get; set; }

        /// <summary>
        /// Duration is a plain int with no unit given here; PeriodID and PeriodName are separate
        /// from it and optional.
        /// </summary>
        public int Duration { get; set; }

        public string PriceScaleTypeCode { get; set; }

        public bool IsActive { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public int? PeriodID { get; set; }
        public string PeriodName { get; set; }
    }
}
