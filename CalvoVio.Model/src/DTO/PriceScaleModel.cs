/*
 * Describes one price scale entry: its type by ID and name, a code, a recurrent price and an
 * amount, an active flag, and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class PriceScaleModel
    {
        public int PriceScaleID { get; set; }
        public int? PriceScaleTypeID { get; set; }
        public string PriceScaleTypeName { get; set; }
        public string PriceScaleCode { get; set; }
        /// <summary>
        /// RecurrentPrice and Amount are nullable, so null is a separate state from 0.
        /// </summary>
        public decimal? RecurrentPrice { get; set; }
        public decimal? Amount { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
