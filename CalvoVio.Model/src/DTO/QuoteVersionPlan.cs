/*
 * Serializes a plan price and reference; because of IsRequired, input that lacks PlanReference
 * fails to deserialize.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract(Namespace = "")]
    public class QuoteVersionPlan
    {
        [DataMember]
        public decimal PlanPrice { get; set; }

        [DataMember(IsRequired = true)]
        public string PlanReference { get; set; }
     
    }
}
