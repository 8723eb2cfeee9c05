/*
 * Price scale type record keyed by PriceScaleTypeID, with a nullable PeriodID, an int Duration and
 * a PeriodName.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetPriceScaleTypeByEquipmentIdData
    {
        [Key]
        public int PriceScaleTypeID { get; set; }

        public int? PeriodID { get; set; }

        public int Duration { get; set; }

        public string PeriodName { get; set; }
    }
}
