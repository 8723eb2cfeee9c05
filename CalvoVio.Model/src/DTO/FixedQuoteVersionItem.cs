/*
 * Describes one line item of a fixed quote version: its price, quantity, description and
 * reference. Amount and ItemReference are marked required, so deserializing an item that lacks
 * either of them fails.
 */
namespace CalvoVio.Model.DTO
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "")]
    public class FixedQuoteVersionItem
    {
        [DataMember()]
        public decimal ItemPrice { get; set; }

        /// <summary>
        /// Amount is a non-nullable int, but IsRequired means a missing value raises a
        /// serialization error instead of silently becoming 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Amount { get; set; }

        [DataMember()]
        public string ItemDescription { set; get; }
        [DataMember(IsRequired = true)]
        public string ItemReference { get; set; }               
    }
}
