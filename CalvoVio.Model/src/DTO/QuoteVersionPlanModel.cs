using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provice the Quote Version Plan Fields
    /// </summary>
    public class QuoteVersionPlanModel
    {
        /// <summary>
        /// Get and Set the QuoteVersionPlanID
        /// </summary>
        public int QuoteVersionPlanID { get; set; }
        /// <summary>
        /// Get and Set the QuoteVersionID
        /// </summary>
        public int? QuoteVersionID { get; set; }
        /// <summary>
        /// Get and Set the PlanDescription
        /// </summary>
        public string PlanDescription { get; set; }
        /// <summary>
        /// Get and Set the PlanPrice
        /// </summary>
        public decimal? PlanPrice { get; set; }
        /// <summary>
        /// Get and Set the PlanID
        /// </summary>
        public int PlanID { get; set; }
        /// <summary>
        /// Get and Set the CreatedUser
        /// </summary>
        public int? CreatedUser { get; set; }
        /// <summary>
        /// Get and Set the UpdatedUser
        /// </summary>
        public int? UpdatedUser { get; set; }
        /// <summary>
        /// Get and Set the CreatedAt
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Get and Set the UpdatedAt
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
    }
}
