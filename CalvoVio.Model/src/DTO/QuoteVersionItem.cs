/*
 * Data contract for one quote item: its price, amount, description and reference, plus a cash
 * payoff flag.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract(Namespace = "")]
    public class QuoteVersionItem
    {
        [DataMember]
        public decimal ItemPrice { get; set; }

        /// <summary>
        /// IsRequired makes data-contract deserialization fail if this member is missing from the
        /// input; the same holds for ItemReference.
        /// </summary>
        [DataMember(IsRequired=true)]
        public int Amount { get; set; }

        [DataMember]
        public string ItemDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string ItemReference { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so data-contract serializers skip it.
        /// </summary>
        public bool? CashPayoff { get; set; }

    }
}
