/*
 * Serializes a package price and reference; because of IsRequired, input that lacks
 * PackageReference fails to deserialize.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract(Namespace = "")]
    public class QuoteVersionPackage
    {
        [DataMember]
        public decimal PackagePrice { get; set; }

        [DataMember(IsRequired = true)]
        public string PackageReference { get; set; }

    }
}
