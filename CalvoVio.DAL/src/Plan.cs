/*
 * Defines a plan with name, description and comments, a decimal price, a required VAT rate ID, and
 * active and nullable deleted flags.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Plan : BaseModel<int?>
    {        
        [Key]
        public int PlanID {get; set;}	
        public string PlanName {get; set;}	
        public string PlanDescription {get; set;}	
        public bool IsActive {get; set;}	
        public decimal PlanPrice {get; set;}	
        public int VATRateID {get; set;}	
        public string Comments {get; set;}
        public bool? IsDeleted {get; set;}
    }
}
