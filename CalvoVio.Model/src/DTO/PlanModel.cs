/*
 * Holds a plan's name, description and price, with its VAT rate as both an ID and a name, plus
 * active and deletion flags and audit fields.
 */
namespace CalvoVio.Model.DTO
{
    public class PlanModel
    {
        public int PlanID { get; set; }
        public string PlanName { get; set; }
        public string PlanDescription { get; set; }
        public bool IsActive { get; set; }
        public decimal PlanPrice { get; set; }
        public int VATRateID { get; set; }
        public string VATRateName { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public System.DateTime? CreatedAt { get; set; }
        public System.DateTime? UpdatedAt { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// IsDeleted is nullable, so null is a separate state from false.
        /// </summary>
        public bool? IsDeleted { get; set; }
    }
}
