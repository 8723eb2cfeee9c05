/*
 * Describes a plan on a fixed quote version as a decimal price and a reference string, with both
 * members optional.
 */
namespace CalvoVio.Model.DTO
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "")]
    public class FixedQuoteVersionPlan
    {        
        [DataMember()]
        public decimal PlanPrice { get; set; }
        [DataMember()]
        public string PlanReference { get; set; }                       
    }
}
