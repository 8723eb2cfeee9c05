/*
 * A price scale entity with a code, an optional recurrent price and amount, an active flag, and an
 * optional PriceScaleTypeID link to its type.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class PriceScale : BaseModel<int?>
    {
        [Key]
        public int PriceScaleID { get; set; }
        public int? PriceScaleTypeID { get; set; }
        public string PriceScaleCode { get; set; }
        public decimal? RecurrentPrice { get; set; }
        public decimal? Amount { get; set; }
        public bool IsActive { get; set; }
    }
}
