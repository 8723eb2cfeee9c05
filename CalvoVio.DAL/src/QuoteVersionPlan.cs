/*
 * Holds one plan entry for a quote version, with its price, name and description.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class QuoteVersionPlan : BaseModel<int?>
    {
        /// <summary>
        /// Marks QuoteVersionPlanID as the entity's primary key.
        /// </summary>
        [Key]
        public int QuoteVersionPlanID { get; set; }
        /// <summary>
        /// Nullable, so a row can exist without a quote version.
        /// </summary>
        public int? QuoteVersionID { get; set; }
        public int PlanID { get; set; }
        public decimal? PlanPrice { get; set; }
        public string PlanName { get; set; }
        public string PlanDescription { get; set; }

    }
}
