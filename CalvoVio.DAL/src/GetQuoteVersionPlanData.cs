/*
 * Plan counterpart of the package entry, keyed by QuoteVersionPlanID, with a required PlanID and a
 * nullable PlanPrice.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetQuoteVersionPlanData : BaseModel<Int32?>
    {
        [Key]
        public int QuoteVersionPlanID { get; set; }

        public int? QuoteVersionID { get; set; }
        public int PlanID { get; set; }

        public decimal? PlanPrice { get; set; }

        public string PlanDescription { get; set; }
    }
}
